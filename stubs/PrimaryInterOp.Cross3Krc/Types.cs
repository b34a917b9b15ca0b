// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the message records and enums.
namespace PrimaryInterOp.Cross3Krc
{
    /// <summary>Message type codes; an advise filter is the OR of the codes it wants.</summary>
    public enum EKMessageType
    {
        ek_MsgType_Info = 0x1,
        ek_MsgType_State = 0x2,
        ek_MsgType_Quitt = 0x4,
        ek_MsgType_Event = 0x10,
        ek_MsgType_Wait = 0x20,
        ek_MsgType_Dialog = 0x100
    }

    /// <summary>Dialog type codes; they carry the EKMessageType values of Dialog and Wait.</summary>
    public enum EKDialogType
    {
    }

    /// <summary>Kind of an opened file's code, numbered as the callers' CodeTypes.</summary>
    public enum EKCodeType
    {
        ek_CodeType_Source = 1,
        ek_CodeType_Data = 2,
        ek_CodeType_RawSource = 3,
        ek_CodeType_RawData = 4,
        ek_CodeType_Text = 5
    }

    /// <summary>Source part of a module, numbered as the callers' SourceTypes.</summary>
    public enum EKSourceType
    {
        ek_SourceType_None = -1,
        ek_SourceType_Src = 0,
        ek_SourceType_Sub = 1
    }

    /// <summary>Channel state of a module, numbered as the callers' ItemStates.</summary>
    public enum EKItemState
    {
        ek_ItemState_Free = 1
    }

    /// <summary>A controller message; the time stamp is a UTC FILETIME in two halves plus the bias in minutes.</summary>
    public struct TKMessage
    {
        public int bDBCause;
        public EKMessageType eMessageType;
        public int nHighTimeStamp;
        public int nLowTimeStamp;
        public int nBiasTimeStamp;
        public int nMessageHandle;
        public string bstrCause;
        public int nMessage;
        public string bstrDBMessage;
        public string bstrDBModule;
        public object varDBParams;
        public object varParams;
    }

    /// <summary>A controller dialog: a message with answers.</summary>
    public struct TKDialog
    {
        public int bDBCause;
        public EKDialogType eDialogType;
        public int nHighTimeStamp;
        public int nLowTimeStamp;
        public int nBiasTimeStamp;
        public int nMessageHandle;
        public string bstrCause;
        public int nMessage;
        public string bstrDBMessage;
        public string bstrDBModule;
        public object varDBParams;
        public object varParams;
        public object varAnswers;
        public object varDBAnswers;
    }
}
