namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using Opc.Ua;

    #region Methods

    public delegate Opc.Ua.ServiceResult StartMethodStateMethodCallHandler(
        Opc.Ua.ISystemContext context,
        Opc.Ua.MethodState method,
        Opc.Ua.NodeId objectId,
        string name,
        string configurationFileName,
        string dropFolderName);
    #endregion

    #region DataType Identifiers

    /// <remarks />
    [DataContractAttribute(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    [CodeGeneratorAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public enum ProModeEnum
    {
        /// <remarks />
        [EnumMember(Value="Unknown_0")]
        Unknown = 0,

        /// <remarks />
        [EnumMember(Value="IStep_1")]
        IStep = 1,

        /// <remarks />
        [EnumMember(Value="PStep_2")]
        PStep = 2,

        /// <remarks />
        [EnumMember(Value="MStep_3")]
        MStep = 3,

        /// <remarks />
        [EnumMember(Value="CStep_4")]
        CStep = 4,

        /// <remarks />
        [EnumMember(Value="GO_5")]
        GO = 5,

        /// <remarks />
        [EnumMember(Value="BStep_6")]
        BStep = 6,
    }

    /// <remarks />
    [DataContractAttribute(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    [CodeGeneratorAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public enum ProStateEnum
    {
        /// <remarks />
        [EnumMember(Value="Unknown_0")]
        Unknown = 0,

        /// <remarks />
        [EnumMember(Value="Free_1")]
        Free = 1,

        /// <remarks />
        [EnumMember(Value="Reset_2")]
        Reset = 2,

        /// <remarks />
        [EnumMember(Value="Active_3")]
        Active = 3,

        /// <remarks />
        [EnumMember(Value="Stop_4")]
        Stop = 4,

        /// <remarks />
        [EnumMember(Value="End_5")]
        End = 5,

        /// <remarks />
        [EnumMember(Value="StopBP_6")]
        StopBP = 6,
    }
    #endregion

    #region Object Node Identifiers

    /// <summary>
    /// A class that declares constants for all Objects in the Model Design.
    /// </summary>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Objects
    {
        /// <summary>
        /// The identifier for the LandaliaRoboticsNamespaceMetadata Object.
        /// </summary>
        public const uint KUKAROBOTICSNamespaceMetadata = 15774;

        /// <summary>
        /// The identifier for the MotionDeviceSystem Object.
        /// </summary>
        public const uint MotionDeviceSystem = 5000;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_MotionDevices Object.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices = 5001;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_ParameterSet = 16276;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes Object.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes = 16323;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_Axes_AxisIdentifier_ParameterSet = 16350;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains Object.
        /// </summary>
        public const uint MotionDeviceSystem_MotionDevices_MotionDeviceIdentifier_PowerTrains = 18653;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers = 5002;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_ControllerIdentifier_CurrentUser Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_CurrentUser = 18787;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_ControllerIdentifier_Software Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_Software = 18826;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls = 18862;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_ControllerIdentifier_TaskControls_TaskControlIdentifier_ParameterSet = 18864;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_SafetyStates Object.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates = 5005;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_SafetyStates_SafetyStateIdentifier_ParameterSet = 18936;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC = 5100;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ParameterSet = 5110;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_CurrentUser Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_CurrentUser = 5101;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_Software Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Software = 5103;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_TaskControls Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls = 5104;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_TaskControls_TaskControlIdentifier_ParameterSet = 19184;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_ControllerConnects Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects = 5105;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_ParameterSet = 19256;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_NetworkAddress Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_ControllerConnects_ControllerConnect_NetworkAddress = 19276;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem = 5106;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Config Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config = 5200;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User = 5210;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag = 5201;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Krc Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Krc = 5202;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles = 5203;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Trace Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace = 5204;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions = 5221;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces = 5220;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms = 5205;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_FileSystem_USER Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_FileSystem_USER = 5206;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_KRCDiag Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_KRCDiag = 5107;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_OperatingSystems Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems = 5108;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_OperatingSystems_OperatingSystem_ParameterSet = 19392;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Controllers_KRC_Trace Object.
        /// </summary>
        public const uint MotionDeviceSystem_Controllers_KRC_Trace = 5109;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_CustomerInfo Object.
        /// </summary>
        public const uint MotionDeviceSystem_CustomerInfo = 5003;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_ProcessData Object.
        /// </summary>
        public const uint MotionDeviceSystem_ProcessData = 5004;

        /// <summary>
        /// The identifier for the MotionDeviceSystem_Diagnosis Object.
        /// </summary>
        public const uint MotionDeviceSystem_Diagnosis = 5006;

        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet Object.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet = 15302;

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Init Object.
        /// </summary>
        public const uint FileResultStateMachineType_Init = 15859;

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Result Object.
        /// </summary>
        public const uint FileResultStateMachineType_Result = 15821;

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Error Object.
        /// </summary>
        public const uint FileResultStateMachineType_Error = 15862;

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
        /// The identifier for the KRCDiagStateMachineType_ErrorToRunning Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_ErrorToRunning = 15872;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToResult Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToResult = 15874;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToError Object.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToError = 15829;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Wait Object.
        /// </summary>
        public const uint TraceStateMachineType_Wait = 15724;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Triggered Object.
        /// </summary>
        public const uint TraceStateMachineType_Triggered = 15722;

        /// <summary>
        /// The identifier for the TraceStateMachineType_Writing Object.
        /// </summary>
        public const uint TraceStateMachineType_Writing = 15726;

        /// <summary>
        /// The identifier for the TraceStateMachineType_InitToWait Object.
        /// </summary>
        public const uint TraceStateMachineType_InitToWait = 15882;

        /// <summary>
        /// The identifier for the TraceStateMachineType_ResultToWait Object.
        /// </summary>
        public const uint TraceStateMachineType_ResultToWait = 15884;

        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToWriting Object.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToWriting = 15730;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToTriggered Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToTriggered = 15732;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToWriting Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToWriting = 15734;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToResult Object.
        /// </summary>
        public const uint TraceStateMachineType_WritingToResult = 15886;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToError Object.
        /// </summary>
        public const uint TraceStateMachineType_WritingToError = 15692;

        /// <summary>
        /// The identifier for the TraceStateMachineType_ErrorToWait Object.
        /// </summary>
        public const uint TraceStateMachineType_ErrorToWait = 15696;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToInit Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToInit = 15698;

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToError Object.
        /// </summary>
        public const uint TraceStateMachineType_WaitToError = 15720;

        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToInit Object.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToInit = 15728;

        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet Object.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet = 16326;

        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkAddress Object.
        /// </summary>
        public const uint NetworkConnectionPointType_NetworkAddress = 16348;

        #region Binary Encodings

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ApproachingPointInfo_Encoding_DefaultBinary = 16554;

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint Pos_Encoding_DefaultBinary = 16556;

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E3Pos_Encoding_DefaultBinary = 15023;

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E6Pos_Encoding_DefaultBinary = 16557;

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint KrlAxis_Encoding_DefaultBinary = 15199;

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E3Axis_Encoding_DefaultBinary = 15025;

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint E6Axis_Encoding_DefaultBinary = 15026;

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint AxisPos_Encoding_DefaultBinary = 16558;

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint LoadData_Encoding_DefaultBinary = 16561;

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ProgInfo_Encoding_DefaultBinary = 15027;

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ProIP_Encoding_DefaultBinary = 15028;

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint CallStack_Encoding_DefaultBinary = 15029;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ModuleCallerStackInfo_Encoding_DefaultBinary = 16562;

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint ModulePointerInfo_Encoding_DefaultBinary = 16563;
        #endregion

        #region Xml Encodings

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ApproachingPointInfo_Encoding_DefaultXml = 16606;

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint Pos_Encoding_DefaultXml = 16608;

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E3Pos_Encoding_DefaultXml = 15051;

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E6Pos_Encoding_DefaultXml = 16609;

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint KrlAxis_Encoding_DefaultXml = 15203;

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E3Axis_Encoding_DefaultXml = 15053;

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint E6Axis_Encoding_DefaultXml = 15054;

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultXml Object.
        /// </summary>
        public const uint AxisPos_Encoding_DefaultXml = 16610;

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultXml Object.
        /// </summary>
        public const uint LoadData_Encoding_DefaultXml = 16613;

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ProgInfo_Encoding_DefaultXml = 15055;

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ProIP_Encoding_DefaultXml = 15056;

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultXml Object.
        /// </summary>
        public const uint CallStack_Encoding_DefaultXml = 15057;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ModuleCallerStackInfo_Encoding_DefaultXml = 16614;

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultXml Object.
        /// </summary>
        public const uint ModulePointerInfo_Encoding_DefaultXml = 16615;
        #endregion

        #region Json Encodings

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ApproachingPointInfo_Encoding_DefaultJson = 16658;

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint Pos_Encoding_DefaultJson = 16660;

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E3Pos_Encoding_DefaultJson = 15079;

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E6Pos_Encoding_DefaultJson = 16661;

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint KrlAxis_Encoding_DefaultJson = 15207;

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E3Axis_Encoding_DefaultJson = 15081;

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint E6Axis_Encoding_DefaultJson = 15082;

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultJson Object.
        /// </summary>
        public const uint AxisPos_Encoding_DefaultJson = 16662;

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultJson Object.
        /// </summary>
        public const uint LoadData_Encoding_DefaultJson = 16665;

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ProgInfo_Encoding_DefaultJson = 15083;

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ProIP_Encoding_DefaultJson = 15084;

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultJson Object.
        /// </summary>
        public const uint CallStack_Encoding_DefaultJson = 15085;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ModuleCallerStackInfo_Encoding_DefaultJson = 16666;

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultJson Object.
        /// </summary>
        public const uint ModulePointerInfo_Encoding_DefaultJson = 16667;
        #endregion
    }
    #endregion

    #region Variable Node Identifiers

    /// <summary>
    /// A class that declares constants for all Variables in the Model Design.
    /// </summary>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class VariableTypes
    {
        /// <summary>
        /// The identifier for the ModuleCallerStackInfoType Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType = 16473;

        /// <summary>
        /// The identifier for the ModulePointerInfoType Variable.
        /// </summary>
        public const uint ModulePointerInfoType = 16479;

        /// <summary>
        /// The identifier for the LoadDataType Variable.
        /// </summary>
        public const uint LoadDataType = 16482;

        /// <summary>
        /// The identifier for the PosType Variable.
        /// </summary>
        public const uint PosType = 16503;

        /// <summary>
        /// The identifier for the AxisPosType Variable.
        /// </summary>
        public const uint AxisPosType = 16506;

        /// <summary>
        /// The identifier for the KrlAxisType Variable.
        /// </summary>
        public const uint KrlAxisType = 15132;

        /// <summary>
        /// The identifier for the E3AxisType Variable.
        /// </summary>
        public const uint E3AxisType = 15093;

        /// <summary>
        /// The identifier for the E6AxisType Variable.
        /// </summary>
        public const uint E6AxisType = 15103;

        /// <summary>
        /// The identifier for the E3PosType Variable.
        /// </summary>
        public const uint E3PosType = 15116;

        /// <summary>
        /// The identifier for the E6PosType Variable.
        /// </summary>
        public const uint E6PosType = 16508;

        /// <summary>
        /// The identifier for the ApproachingPointInfoType Variable.
        /// </summary>
        public const uint ApproachingPointInfoType = 16515;

        /// <summary>
        /// The identifier for the SignalVariableType Variable.
        /// </summary>
        public const uint SignalVariableType = 16524;

        /// <summary>
        /// The identifier for the SignalDigitalVariableType Variable.
        /// </summary>
        public const uint SignalDigitalVariableType = 16527;

        /// <summary>
        /// The identifier for the SignalBinaryVariableType Variable.
        /// </summary>
        public const uint SignalBinaryVariableType = 16531;

        /// <summary>
        /// The identifier for the SignalAnalogVariableType Variable.
        /// </summary>
        public const uint SignalAnalogVariableType = 16534;
    }
    #endregion
}
