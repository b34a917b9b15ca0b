#pragma warning disable 1591

namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Identifiers for Namespaces.
    /// </summary>
    public static class Namespaces
    {
        /// <summary>
        /// The URI for the OpcUa namespace.
        /// </summary>
        public const string OpcUa = "http://opcfoundation.org/UA/";

        /// <summary>
        /// The URI for the OpcUaXsd namespace.
        /// </summary>
        public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";

        /// <summary>
        /// The URI for the UaDi namespace.
        /// </summary>
        public const string UaDi = "http://opcfoundation.org/UA/DI/";

        /// <summary>
        /// The URI for the UaDiXsd namespace.
        /// </summary>
        public const string UaDiXsd = "http://opcfoundation.org/UA/DI/Types.xsd";

        /// <summary>
        /// The URI for the UaMachinery namespace.
        /// </summary>
        public const string UaMachinery = "http://opcfoundation.org/UA/Machinery/";

        /// <summary>
        /// The URI for the UaMachineryXsd namespace.
        /// </summary>
        public const string UaMachineryXsd = "http://opcfoundation.org/UA/Machinery/Types.xsd";

        /// <summary>
        /// The URI for the UaRobotics namespace.
        /// </summary>
        public const string UaRobotics = "http://opcfoundation.org/UA/Robotics/";

        /// <summary>
        /// The URI for the UaRoboticsXsd namespace.
        /// </summary>
        public const string UaRoboticsXsd = "http://opcfoundation.org/UA/Robotics/Types.xsd";

        /// <summary>
        /// The URI for the UaLandaliaManagement namespace.
        /// </summary>
        public const string UaLandaliaManagement = "http://landalia.com/UA/Management/";

        /// <summary>
        /// The URI for the UaLandaliaManagementXsd namespace.
        /// </summary>
        public const string UaLandaliaManagementXsd = "http://landalia.com/UA/Management/Types.xsd";

        /// <summary>
        /// The URI for the UaLandaliaRobotics namespace.
        /// </summary>
        public const string UaLandaliaRobotics = "http://landalia.com/UA/Robotics/";

        /// <summary>
        /// The URI for the UaLandaliaRoboticsXsd namespace.
        /// </summary>
        public const string UaLandaliaRoboticsXsd = "http://landalia.com/UA/Robotics/Types.xsd";
    }

    #region Method Node Identifiers
    /// <summary>
    /// A class that declares constants for all Methods in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class Methods
    {
        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Start Method.
        /// </summary>
        public const uint KRCDiagStateMachineType_Start = 15701;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Start Method.
        /// </summary>
        public const uint TraceStateMachineType_Start = 15738;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Stop Method.
        /// </summary>
        public const uint TraceStateMachineType_Stop = 15741;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Trigger Method.
        /// </summary>
        public const uint TraceStateMachineType_Trigger = 15744;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory = 19290;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile = 19293;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject = 19296;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy = 19298;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory = 19363;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile = 19366;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject = 19369;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy = 19371;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory = 19314;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile = 19317;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject = 19320;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy = 19322;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory = 19302;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile = 19305;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject = 19308;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy = 19310;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory = 19326;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile = 19329;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject = 19332;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy = 19334;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory = 19339;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile = 19342;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject = 19345;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy = 19347;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory = 19351;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile = 19354;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject = 19357;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy = 19359;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory = 15002;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile = 15005;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject = 15008;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy = 15010;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag_Start Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag_Start = 19389;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Start Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Start = 19457;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Stop Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Stop = 19460;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Trigger Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Trigger = 19463;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_CustomerInfo_Add Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_Add = 18983;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_CustomerInfo_Delete Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_Delete = 18986;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_CustomerInfo_DeleteByNodeId Method.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_DeleteByNodeId = 18989;
    }
    #endregion


    #region ObjectType Node Identifiers
    /// <summary>
    /// A class that declares constants for all ObjectTypes in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ObjectTypes
    {
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType ObjectType.
        /// </summary>
        public const uint AcknowledgeableNotificationType = 1013;

        /// <summary>
        /// The identifier for the NotificationConditionType ObjectType.
        /// </summary>
        public const uint NotificationConditionType = 1001;

        /// <summary>
        /// The identifier for the NotificationType ObjectType.
        /// </summary>
        public const uint NotificationType = 1000;

        /// <summary>
        /// The identifier for the ResultTransitionEventType ObjectType.
        /// </summary>
        public const uint ResultTransitionEventType = 1010;

        /// <summary>
        /// The identifier for the KRCDiagResultTransitionEventType ObjectType.
        /// </summary>
        public const uint KRCDiagResultTransitionEventType = 1011;

        /// <summary>
        /// The identifier for the TraceResultTransitionEventType ObjectType.
        /// </summary>
        public const uint TraceResultTransitionEventType = 1002;

        /// <summary>
        /// The identifier for the FileResultStateMachineType ObjectType.
        /// </summary>
        public const uint FileResultStateMachineType = 1009;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType ObjectType.
        /// </summary>
        public const uint KRCDiagStateMachineType = 1007;

        /// <summary>
        /// The identifier for the TraceStateMachineType ObjectType.
        /// </summary>
        public const uint TraceStateMachineType = 1008;

        /// <summary>
        /// The identifier for the NetworkConnectionPointType ObjectType.
        /// </summary>
        public const uint NetworkConnectionPointType = 1012;

        /// <summary>
        /// The identifier for the IntegrationInfoType ObjectType.
        /// </summary>
        public const uint IntegrationInfoType = 1003;
    }
    #endregion

    #region ProMode Enumeration
#if (!OPCUA_EXCLUDE_ProModeEnum)
    /// <summary>
    /// Describes the DataType ProModeEnum.
    /// </summary>
    [DataContract(Namespace = Namespaces.UaLandaliaRoboticsXsd)]
    public enum ProModeEnum
    {
        /// <summary>
        /// The identifier for the 'Unknown' field.
        /// </summary>
        [EnumMember(Value = "Unknown_0")]
        Unknown = 0,

        /// <summary>
        /// The identifier for the 'IStep' field.
        /// </summary>
        [EnumMember(Value = "IStep_1")]
        IStep = 1,

        /// <summary>
        /// The identifier for the 'PStep' field.
        /// </summary>
        [EnumMember(Value = "PStep_2")]
        PStep = 2,

        /// <summary>
        /// The identifier for the 'MStep' field.
        /// </summary>
        [EnumMember(Value = "MStep_3")]
        MStep = 3,

        /// <summary>
        /// The identifier for the 'CStep' field.
        /// </summary>
        [EnumMember(Value = "CStep_4")]
        CStep = 4,

        /// <summary>
        /// The identifier for the 'GO' field.
        /// </summary>
        [EnumMember(Value = "GO_5")]
        GO = 5,

        /// <summary>
        /// The identifier for the 'BStep' field.
        /// </summary>
        [EnumMember(Value = "BStep_6")]
        BStep = 6
    }
#endif
    #endregion

    #region ProState Enumeration
#if (!OPCUA_EXCLUDE_ProStateEnum)
    /// <summary>
    /// Describes the DataType ProStateEnum.
    /// </summary>
    [DataContract(Namespace = Namespaces.UaLandaliaRoboticsXsd)]
    public enum ProStateEnum
    {
        /// <summary>
        /// The identifier for the 'Unknown' field.
        /// </summary>
        [EnumMember(Value = "Unknown_0")]
        Unknown = 0,

        /// <summary>
        /// The identifier for the 'P_Free' field.
        /// </summary>
        [EnumMember(Value = "P_Free_1")]
        P_Free = 1,

        /// <summary>
        /// The identifier for the 'P_Reset' field.
        /// </summary>
        [EnumMember(Value = "P_Reset_2")]
        P_Reset = 2,

        /// <summary>
        /// The identifier for the 'P_Active' field.
        /// </summary>
        [EnumMember(Value = "P_Active_3")]
        P_Active = 3,

        /// <summary>
        /// The identifier for the 'P_Stop' field.
        /// </summary>
        [EnumMember(Value = "P_Stop_4")]
        P_Stop = 4,

        /// <summary>
        /// The identifier for the 'P_End' field.
        /// </summary>
        [EnumMember(Value = "P_End_5")]
        P_End = 5,

        /// <summary>
        /// The identifier for the 'P_StopBP' field.
        /// </summary>
        [EnumMember(Value = "P_StopBP_6")]
        P_StopBP = 6
    }
#endif
    #endregion

    #region Object Node Identifiers
    /// <summary>
    /// A class that declares constants for all Objects in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class Objects
    {
        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ApproachingPointInfo_Encoding_DefaultBinary = 16554;

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ApproachingPointInfo_Encoding_DefaultJson = 16658;

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ApproachingPointInfo_Encoding_DefaultXml = 16606;

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint CallStack_Encoding_DefaultBinary = 15029;

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultJson Object.
        /// </summary>
        public const uint CallStack_Encoding_DefaultJson = 15085;

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultXml Object.
        /// </summary>
        public const uint CallStack_Encoding_DefaultXml = 15057;

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint AxisPos_Encoding_DefaultBinary = 16558;

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint AxisPos_Encoding_DefaultJson = 16662;

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint AxisPos_Encoding_DefaultXml = 16610;

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint Pos_Encoding_DefaultBinary = 16556;

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint Pos_Encoding_DefaultJson = 16660;

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint Pos_Encoding_DefaultXml = 16608;

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E3Pos_Encoding_DefaultBinary = 15023;

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E3Pos_Encoding_DefaultJson = 15079;

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E3Pos_Encoding_DefaultXml = 15051;

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E6Pos_Encoding_DefaultBinary = 16557;

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E6Pos_Encoding_DefaultJson = 16661;

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E6Pos_Encoding_DefaultXml = 16609;

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint KrlAxis_Encoding_DefaultBinary = 15199;

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint KrlAxis_Encoding_DefaultJson = 15207;

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint KrlAxis_Encoding_DefaultXml = 15203;

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E3Axis_Encoding_DefaultBinary = 15025;

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E3Axis_Encoding_DefaultJson = 15081;

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E3Axis_Encoding_DefaultXml = 15053;

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E6Axis_Encoding_DefaultBinary = 15026;

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E6Axis_Encoding_DefaultJson = 15082;

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E6Axis_Encoding_DefaultXml = 15054;

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint LoadData_Encoding_DefaultBinary = 16561;

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultJson Object.
        /// </summary>
        public const uint LoadData_Encoding_DefaultJson = 16665;

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultXml Object.
        /// </summary>
        public const uint LoadData_Encoding_DefaultXml = 16613;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ModuleCallerStackInfo_Encoding_DefaultBinary = 16562;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ModuleCallerStackInfo_Encoding_DefaultJson = 16666;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ModuleCallerStackInfo_Encoding_DefaultXml = 16614;

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ModulePointerInfo_Encoding_DefaultBinary = 16563;

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ModulePointerInfo_Encoding_DefaultJson = 16667;

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ModulePointerInfo_Encoding_DefaultXml = 16615;

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ProgInfo_Encoding_DefaultBinary = 15027;

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ProgInfo_Encoding_DefaultJson = 15083;

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ProgInfo_Encoding_DefaultXml = 15055;

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ProIP_Encoding_DefaultBinary = 15028;

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ProIP_Encoding_DefaultJson = 15084;

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ProIP_Encoding_DefaultXml = 15056;

        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkAddress Object.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkAddress = 16348;

        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet Object.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet = 16326;

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Error Object.
        /// </summary>
        public const uint FileResultStateMachineType_Error = 15862;

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Init Object.
        /// </summary>
        public const uint FileResultStateMachineType_Init = 15859;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_ErrorToRunning Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_ErrorToRunning = 15872;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Running Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_Running = 15694;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_InitToRunning Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_InitToRunning = 15868;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_ResultToRunning Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_ResultToRunning = 15870;

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Result Object.
        /// </summary>
        public const uint FileResultStateMachineType_Result = 15821;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToError Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToError = 15829;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToResult Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToResult = 15874;

        /// <summary>
        /// The identifier for the TraceStateMachineType_ErrorToWait Object.
        /// </summary>
        public const uint TraceStateMachineType_ErrorToWait = 15696;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Wait Object.
        /// </summary>
        public const uint TraceStateMachineType_Wait = 15724;

        /// <summary>
        /// The identifier for the TraceStateMachineType_InitToWait Object.
        /// </summary>
        public const uint TraceStateMachineType_InitToWait = 15882;

        /// <summary>
        /// The identifier for the TraceStateMachineType_ResultToWait Object.
        /// </summary>
        public const uint TraceStateMachineType_ResultToWait = 15884;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Triggered Object.
        /// </summary>
        public const uint TraceStateMachineType_Triggered = 15722;

        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToInit Object.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToInit = 15728;

        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToWriting Object.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToWriting = 15730;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Writing Object.
        /// </summary>
        public const uint TraceStateMachineType_Writing = 15726;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToError Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToError = 15720;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToInit Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToInit = 15698;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToTriggered Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToTriggered = 15732;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToWriting Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToWriting = 15734;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToError Object.
        /// </summary>
        public const uint TraceStateMachineType_WritingToError = 15692;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToResult Object.
        /// </summary>
        public const uint TraceStateMachineType_WritingToResult = 15886;

        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet Object.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet = 15302;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem = 5000;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers = 5002;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC = 5100;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Components Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Components = 5102;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_ControllerConnects Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_ControllerConnects = 5105;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_CurrentUser Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_CurrentUser = 5101;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem = 5106;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config = 5200;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User = 5210;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms = 5205;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc = 5202;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag = 5201;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles = 5203;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace = 5204;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions = 5221;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces = 5220;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER = 5206;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag = 5107;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_OperatingSystems Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_OperatingSystems = 5108;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_ParameterSet Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_ParameterSet = 5110;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Software Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Software = 5103;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_TaskControls Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_TaskControls = 5104;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace = 5109;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_CustomerInfo Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo = 5003;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Diagnosis Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Diagnosis = 5006;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_MotionDevices Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_MotionDevices = 5001;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_ProcessData Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_ProcessData = 5004;

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_SafetyStates Object.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_SafetyStates = 5005;

        /// <summary>
        /// The identifier for the Namespaces_KUKAROBOTICSNamespaceMetadata Object.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata = 15774;
    }
    #endregion

    #region VariableType Node Identifiers
    /// <summary>
    /// A class that declares constants for all VariableTypes in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class VariableTypes
    {
        /// <summary>
        /// The identifier for the ApproachingPointInfoType VariableType.
        /// </summary>
        public const uint ApproachingPointInfoType = 16515;

        /// <summary>
        /// The identifier for the AxisPosType VariableType.
        /// </summary>
        public const uint AxisPosType = 16506;

        /// <summary>
        /// The identifier for the E3AxisType VariableType.
        /// </summary>
        public const uint E3AxisType = 15093;

        /// <summary>
        /// The identifier for the E3PosType VariableType.
        /// </summary>
        public const uint E3PosType = 15116;

        /// <summary>
        /// The identifier for the E6AxisType VariableType.
        /// </summary>
        public const uint E6AxisType = 15103;

        /// <summary>
        /// The identifier for the E6PosType VariableType.
        /// </summary>
        public const uint E6PosType = 16508;

        /// <summary>
        /// The identifier for the KrlAxisType VariableType.
        /// </summary>
        public const uint KrlAxisType = 15132;

        /// <summary>
        /// The identifier for the LoadDataType VariableType.
        /// </summary>
        public const uint LoadDataType = 16482;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType VariableType.
        /// </summary>
        public const uint ModuleCallerStackInfoType = 16473;

        /// <summary>
        /// The identifier for the ModulePointerInfoType VariableType.
        /// </summary>
        public const uint ModulePointerInfoType = 16479;

        /// <summary>
        /// The identifier for the PosType VariableType.
        /// </summary>
        public const uint PosType = 16503;

        /// <summary>
        /// The identifier for the SignalVariableType VariableType.
        /// </summary>
        public const uint SignalVariableType = 16524;

        /// <summary>
        /// The identifier for the SignalAnalogVariableType VariableType.
        /// </summary>
        public const uint SignalAnalogVariableType = 16534;

        /// <summary>
        /// The identifier for the SignalBinaryVariableType VariableType.
        /// </summary>
        public const uint SignalBinaryVariableType = 16531;

        /// <summary>
        /// The identifier for the SignalDigitalVariableType VariableType.
        /// </summary>
        public const uint SignalDigitalVariableType = 16527;
    }
    #endregion
}
#pragma warning restore 1591
