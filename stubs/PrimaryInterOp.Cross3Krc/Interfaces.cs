// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the service and callback interfaces.
// Enum parameters that the callers fill with their own enums (item types, module parts, edit modes, interpreters)
// are typed System.Enum; the server reads their numbers.
using System;

namespace PrimaryInterOp.Cross3Krc
{
    public interface IKServiceFactory
    {
        object GetService(string bstrProgId, string bstrClientName);
    }

    public interface KrcServiceFactory : IKServiceFactory
    {
    }

    public interface IKSyncError
    {
        TKMessage GetLastError();
    }

    public interface IKCallbackError
    {
        void OnDialog(int nID, ref TKDialog pDialogData);

        void OnError(int nID, ref TKMessage pErrorData);
    }

    public interface IKAsyncError
    {
        void Answer(IKCallbackError pCallback, int nID, int nMessageHandle, short nAnswer);

        void Confirm(IKCallbackError pCallback, int nID, int nMessageHandle);
    }

    public interface ICKSyncVar2
    {
        string ShowVar(string bstrName);

        string ShowVarDP(string bstrPath, string bstrName);

        object ShowMultiVar(string[] varNames);

        void SetVar(string bstrName, string bstrValue);

        void SetVarDP(string bstrPath, string bstrName, string bstrValue);

        void SetMultiVar(string[] varNames, string[] varValues);

        void EditVar(string bstrName, string bstrValue);
    }

    public interface ICKCallbackVar2
    {
        void OnEditVar(int nID);

        void OnSetInfo(int nID, string bstrVal);

        void OnSetMultiVar(int nID);

        void OnSetVar(int nID);

        void OnShowMultiVar(int nID, object varVals);

        void OnShowVar(int nID, string bstrVal);
    }

    public interface ICKAsyncVar2
    {
        void EditVar(ICKCallbackVar2 pCallback, int nID, string bstrName, string bstrValue);

        void SetInfo(ICKCallbackVar2 pCallback, int nID, string bstrName, int nMinRecTime);

        void SetInfoDP(ICKCallbackVar2 pCallback, int nID, string bstrPath, string bstrName, int nMinRecTime);

        void SetMultiVar(ICKCallbackVar2 pCallback, int nID, string[] varNames, string[] varValues);

        void SetVar(ICKCallbackVar2 pCallback, int nID, string bstrName, string bstrValue);

        void SetVarDP(ICKCallbackVar2 pCallback, int nID, string bstrPath, string bstrName, string bstrValue);

        void ShowMultiVar(ICKCallbackVar2 pCallback, int nID, string[] varNames);

        void ShowVar(ICKCallbackVar2 pCallback, int nID, string bstrName);

        void ShowVarDP(ICKCallbackVar2 pCallback, int nID, string bstrPath, string bstrName);

        void Cancel(int nID);
    }

    public interface ICKCallbackMessage
    {
        void OnAnswer(int nID, int nMessageHandle, short nAnswer);

        void OnConfirm(int nID, int nMessageHandle);
    }

    public interface ICKAsyncMessage
    {
        int AddMessage(ICKCallbackMessage pCallback, int nID, ref TKMessage pMessage);

        int AddDialog(ICKCallbackMessage pCallback, int nID, ref TKDialog pDialog);

        void SubMessage(ICKCallbackMessage pCallback, int nID, int nMessageHandle);
    }

    public interface ICKConsumeMessage
    {
        void OnAddDialog(ref TKDialog pDialog);

        void OnAddMessage(ref TKMessage pMessage);

        void OnSubMessage(int nMessageHandle);
    }

    public interface ICKAdviseMessage
    {
        void Advise(ICKConsumeMessage pConsumer, int nFilter);

        void Unadvise();
    }

    public interface ICKSyncFile2
    {
        void Copy(string bstrSource, string bstrDestination, int nFlags);

        object CopyFile2Mem(string bstrSource, int nFlags);

        void CopyMem2File(byte[] varContents, string bstrDestination, int nFlags);

        void Create(string bstrFullName, Enum eItemType, Enum eModulePart, string bstrTemplate, bool bCreateAlways);

        void Delete(string bstrFullName, bool bDeleteAlways);

        string GetFullName(string bstrKrcName);

        string GetKrcName(string bstrFullName);

        void GetProperties(string bstrName, int nMask, ref int nItemType, ref string bstrName2, ref int nLowSize, ref int nHighSize,
            ref int nAttributes, ref int nLowTimeCreated, ref int nHighTimeCreated, ref int nBiasCreated, ref int nLowTimeAccess,
            ref int nHighTimeAccess, ref int nBiasAccess, ref int nLowTimeModified, ref int nHighTimeModified, ref int nBiasModified,
            ref int nEditMode);

        void Move(string bstrSource, string bstrDestination, int nFlags);

        void NameList(string bstrPath, int nItemType, int nFlags, ref object varNames, ref object varInfos);

        void Restore(string bstrArchive);

        void SetAttribute(string bstrFullName, int nAttributes, int nMask);

        void SynchronizeMirror();
    }

    public interface ICKCallbackFile
    {
        void OnCopy(int nJobId);

        void OnCopyFile2Mem(int nJobId, object varContents);

        void OnCopyMem2File(int nJobId);

        void OnCreate(int nJobId);

        void OnDelete(int nJobId);

        void OnGetFullName(int nJobId, string bstrFullName);

        void OnGetKrcName(int nJobId, string bstrKrcName);

        void OnGetProperties(int nJobId, int nItemType, string bstrName, int nLowSize, int nHighSize, int nAttributes,
            int nLowTimeCreated, int nHighTimeCreated, int nBiasCreated, int nLowTimeAccess, int nHighTimeAccess, int nBiasAccess,
            int nLowTimeModified, int nHighTimeModified, int nBiasModified, int nEditMode);

        void OnMove(int nJobId);

        void OnNameList(int nJobId, object varNames, object varInfo);

        void OnSetAttribute(int nJobId);
    }

    public interface ICKCallbackFile2
    {
        void OnAnalyseAll(int nJobId);

        void OnRestore(int nJobId);

        void OnSynchronizeMirror(int nJobId);
    }

    public interface ICKAsyncFile3
    {
        void Copy(ICKCallbackFile pCallback, int nJobId, string bstrSource, string bstrDestination, int nFlags);

        void CopyFile2Mem(ICKCallbackFile pCallback, int nJobId, string bstrSource, int nFlags);

        void CopyMem2File(ICKCallbackFile pCallback, int nJobId, byte[] varContents, string bstrDestination, int nFlags);

        void Create(ICKCallbackFile pCallback, int nJobId, string bstrFullName, Enum eItemType, Enum eModulePart, string bstrTemplate,
            bool bCreateAlways);

        void Delete2(ICKCallbackFile pCallback, int nJobId, string bstrFullName, int nFlags);

        void GetFullName(ICKCallbackFile pCallback, int nJobId, string bstrKrcName);

        void GetKrcName(ICKCallbackFile pCallback, int nJobId, string bstrFullName);

        void GetProperties(ICKCallbackFile pCallback, int nJobId, string bstrName, int nMask);

        void Move(ICKCallbackFile pCallback, int nJobId, string bstrSource, string bstrDestination, int nFlags);

        void NameList(ICKCallbackFile pCallback, int nJobId, string bstrPath, int nItemType, int nFlags);

        void Restore(ICKCallbackFile pCallback, int nJobId, string bstrArchive);

        void SetAttribute(ICKCallbackFile pCallback, int nJobId, string bstrFullName, int nAttributes, int nMask);

        void SynchronizeMirror(ICKCallbackFile pCallback, int nJobId);
    }

    public interface ICKSyncEdit2
    {
        void Close(int nHandle, bool bSave);

        void DeleteLines(int nHandle, int nStart, int nCount);

        object GetLines(int nHandle, int nStart, int nCount);

        void GetProperties(int nHandle, ref int nLines, ref EKCodeType eCodeType);

        void InsertLines(int nHandle, int nStart, string[] varLines);

        int Open(string bstrFullName, int nOpenMode, Enum eEditMode, string bstrDBModule, string bstrDBErrorKey);

        void OpenCloseRedeclare(Enum eEditMode, string bstrFileName, string bstrVarName, string bstrVarType, string bstrVarValue);

        void Redeclare(int nHandle, string bstrVarName, string bstrVarType, string bstrVarValue);

        void ReplaceLines(int nHandle, int nStart, int nCount, string[] varLines);

        void SelectLine(int nHandle, int nLine, string bstrOptions);
    }

    public interface ICKCallbackEdit
    {
        void OnClose(int nJobId);

        void OnDeleteLines(int nJobId);

        void OnGetLines(int nJobId, object varLines);

        void OnGetProperties(int nJobId, int nLines, EKCodeType eCodeType);

        void OnInsertLines(int nJobId);

        void OnOpen(int nJobId, int nHandle);

        void OnOpenCloseRedeclare(int nJobId);

        void OnRedeclare(int nJobId);

        void OnReplaceLines(int nJobId);

        void OnSelectLine(int nJobId);
    }

    public interface ICKAsyncEdit2
    {
        void Close(ICKCallbackEdit pCallback, int nJobId, int nHandle, bool bSave);

        void DeleteLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, int nCount);

        void GetLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, int nCount);

        void GetProperties(ICKCallbackEdit pCallback, int nJobId, int nHandle);

        void InsertLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, string[] varLines);

        void Open(ICKCallbackEdit pCallback, int nJobId, string bstrFullName, int nOpenMode, Enum eEditMode, string bstrDBModule,
            string bstrDBErrorKey);

        void OpenCloseRedeclare(ICKCallbackEdit pCallback, int nJobId, Enum eEditMode, string bstrFileName, string bstrVarName,
            string bstrVarType, string bstrVarValue);

        void Redeclare(ICKCallbackEdit pCallback, int nJobId, int nHandle, string bstrVarName, string bstrVarType, string bstrVarValue);

        void ReplaceLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, int nCount, string[] varLines);

        void SelectLine(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nLine, string bstrOptions);
    }

    public interface ICKSyncModule
    {
        void GetProperties(string bstrFullName, int nMask, ref EKSourceType eSourceType, ref int nDataSize, ref int nSourceSize,
            ref int nSonCounter, ref int nRelease, ref bool bPredefined, ref bool bOldParent, ref bool bParent, ref bool bVisible,
            ref bool bReadable, ref bool bErrors, ref bool bChanged, ref bool bHasData, ref string bstrUser, ref string bstrComment,
            ref EKItemState eItemState0, ref EKItemState eItemState1);

        string GetUserAttribute(string bstrFullName, string bstrAttribute);

        object ModuleDependenciesList(Enum eInterpreter);

        void SetProperties(string bstrFullName, int nMask, bool bVisible, bool bReadable, string bstrUser, string bstrComment);

        void SetUserAttribute(string bstrFullName, string bstrAttribute, string bstrValue);

        void UserAttributesList(string bstrFullName, ref object varNames, ref object varValues);
    }

    public interface ICKCallbackModule
    {
        void OnGetProperties(int nJobId, EKSourceType eSourceType, int nDataSize, int nSourceSize, int nSonCounter, int nRelease,
            bool bPredefined, bool bOldParent, bool bParent, bool bVisible, bool bReadable, bool bErrors, bool bChanged, bool bHasData,
            string bstrUser, string bstrComment, EKItemState eItemState0, EKItemState eItemState1);

        void OnGetUserAttribute(int nJobId, string bstrValue);

        void OnModuleDependenciesList(int nJobId, object varDependencies);

        void OnSetProperties(int nJobId);

        void OnSetUserAttribute(int nJobId);

        void OnUserAttributesList(int nJobId, object varNames, object varValues);
    }

    public interface ICKAsyncModule
    {
        void GetProperties(ICKCallbackModule pCallback, int nJobId, string bstrFullName, int nMask);

        void GetUserAttribute(ICKCallbackModule pCallback, int nJobId, string bstrFullName, string bstrAttribute);

        void ModuleDependenciesList(ICKCallbackModule pCallback, int nJobId, Enum eInterpreter);

        void SetProperties(ICKCallbackModule pCallback, int nJobId, string bstrFullName, int nMask, bool bVisible, bool bReadable,
            string bstrUser, string bstrComment);

        void SetUserAttribute(ICKCallbackModule pCallback, int nJobId, string bstrFullName, string bstrAttribute, string bstrValue);

        void UserAttributesList(ICKCallbackModule pCallback, int nJobId, string bstrFullName);
    }

    public interface ICKSyncCodeError
    {
        void List(string bstrFullName, ref object varInfos, ref object varLines, ref object varColumns, ref object varNumbers,
            ref object varMessages);
    }
}
