namespace Landalia.UaLandaliaRobotics
{
    #region Object Identifiers
    /// <summary>
    /// A class that declares constants for all Objects in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ObjectIds
    {
        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ApproachingPointInfo_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16554, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ApproachingPointInfo_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16658, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ApproachingPointInfo_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ApproachingPointInfo_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16606, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId CallStack_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15029, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId CallStack_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15085, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the CallStack_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId CallStack_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15057, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId AxisPos_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16558, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId AxisPos_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16662, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the AxisPos_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId AxisPos_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16610, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId Pos_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16556, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId Pos_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16660, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the Pos_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId Pos_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16608, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Pos_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15023, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Pos_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15079, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E3Pos_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Pos_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15051, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Pos_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16557, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Pos_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16661, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E6Pos_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Pos_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16609, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KrlAxis_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15199, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KrlAxis_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15207, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KrlAxis_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KrlAxis_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15203, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Axis_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15025, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Axis_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15081, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E3Axis_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E3Axis_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15053, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Axis_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15026, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Axis_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15082, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the E6Axis_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId E6Axis_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15054, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId LoadData_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16561, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId LoadData_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16665, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the LoadData_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId LoadData_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16613, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ModuleCallerStackInfo_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16562, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ModuleCallerStackInfo_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16666, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ModuleCallerStackInfo_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16614, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ModulePointerInfo_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(16563, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ModulePointerInfo_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(16667, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ModulePointerInfo_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ModulePointerInfo_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(16615, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProgInfo_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15027, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProgInfo_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15083, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProgInfo_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProgInfo_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15055, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultBinary object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProIP_Encoding_DefaultBinary = new NormeTra.UaBase.ExpandedNodeId(15028, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultJson object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProIP_Encoding_DefaultJson = new NormeTra.UaBase.ExpandedNodeId(15084, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ProIP_Encoding_DefaultXml object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProIP_Encoding_DefaultXml = new NormeTra.UaBase.ExpandedNodeId(15056, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the NetworkConnectionPointType_NetworkAddress object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId NetworkConnectionPointType_NetworkAddress = new NormeTra.UaBase.ExpandedNodeId(16348, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the NetworkConnectionPointType_ParameterSet object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId NetworkConnectionPointType_ParameterSet = new NormeTra.UaBase.ExpandedNodeId(16326, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Error object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId FileResultStateMachineType_Error = new NormeTra.UaBase.ExpandedNodeId(15862, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Init object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId FileResultStateMachineType_Init = new NormeTra.UaBase.ExpandedNodeId(15859, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_ErrorToRunning object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType_ErrorToRunning = new NormeTra.UaBase.ExpandedNodeId(15872, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_Running object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType_Running = new NormeTra.UaBase.ExpandedNodeId(15694, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_InitToRunning object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType_InitToRunning = new NormeTra.UaBase.ExpandedNodeId(15868, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_ResultToRunning object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType_ResultToRunning = new NormeTra.UaBase.ExpandedNodeId(15870, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the FileResultStateMachineType_Result object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId FileResultStateMachineType_Result = new NormeTra.UaBase.ExpandedNodeId(15821, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToError object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType_RunningToError = new NormeTra.UaBase.ExpandedNodeId(15829, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType_RunningToResult object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType_RunningToResult = new NormeTra.UaBase.ExpandedNodeId(15874, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_ErrorToWait object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_ErrorToWait = new NormeTra.UaBase.ExpandedNodeId(15696, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_Wait object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_Wait = new NormeTra.UaBase.ExpandedNodeId(15724, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_InitToWait object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_InitToWait = new NormeTra.UaBase.ExpandedNodeId(15882, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_ResultToWait object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_ResultToWait = new NormeTra.UaBase.ExpandedNodeId(15884, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_Triggered object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_Triggered = new NormeTra.UaBase.ExpandedNodeId(15722, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToInit object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_TriggeredToInit = new NormeTra.UaBase.ExpandedNodeId(15728, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_TriggeredToWriting object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_TriggeredToWriting = new NormeTra.UaBase.ExpandedNodeId(15730, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_Writing object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_Writing = new NormeTra.UaBase.ExpandedNodeId(15726, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToError object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_WaitToError = new NormeTra.UaBase.ExpandedNodeId(15720, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToInit object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_WaitToInit = new NormeTra.UaBase.ExpandedNodeId(15698, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToTriggered object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_WaitToTriggered = new NormeTra.UaBase.ExpandedNodeId(15732, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_WaitToWriting object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_WaitToWriting = new NormeTra.UaBase.ExpandedNodeId(15734, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToError object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_WritingToError = new NormeTra.UaBase.ExpandedNodeId(15692, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType_WritingToResult object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType_WritingToResult = new NormeTra.UaBase.ExpandedNodeId(15886, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the IntegrationInfoType_ParameterSet object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId IntegrationInfoType_ParameterSet = new NormeTra.UaBase.ExpandedNodeId(15302, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem = new NormeTra.UaBase.ExpandedNodeId(5000, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers = new NormeTra.UaBase.ExpandedNodeId(5002, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC = new NormeTra.UaBase.ExpandedNodeId(5100, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Components object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_Components = new NormeTra.UaBase.ExpandedNodeId(5102, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_ControllerConnects object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_ControllerConnects = new NormeTra.UaBase.ExpandedNodeId(5105, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_CurrentUser object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_CurrentUser = new NormeTra.UaBase.ExpandedNodeId(5101, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem = new NormeTra.UaBase.ExpandedNodeId(5106, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config = new NormeTra.UaBase.ExpandedNodeId(5200, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User = new NormeTra.UaBase.ExpandedNodeId(5210, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms = new NormeTra.UaBase.ExpandedNodeId(5205, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc = new NormeTra.UaBase.ExpandedNodeId(5202, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag = new NormeTra.UaBase.ExpandedNodeId(5201, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles = new NormeTra.UaBase.ExpandedNodeId(5203, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace = new NormeTra.UaBase.ExpandedNodeId(5204, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions = new NormeTra.UaBase.ExpandedNodeId(5221, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces = new NormeTra.UaBase.ExpandedNodeId(5220, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER = new NormeTra.UaBase.ExpandedNodeId(5206, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag = new NormeTra.UaBase.ExpandedNodeId(5107, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_OperatingSystems object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_OperatingSystems = new NormeTra.UaBase.ExpandedNodeId(5108, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_ParameterSet object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_ParameterSet = new NormeTra.UaBase.ExpandedNodeId(5110, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Software object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_Software = new NormeTra.UaBase.ExpandedNodeId(5103, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_TaskControls object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_TaskControls = new NormeTra.UaBase.ExpandedNodeId(5104, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace = new NormeTra.UaBase.ExpandedNodeId(5109, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_CustomerInfo object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_CustomerInfo = new NormeTra.UaBase.ExpandedNodeId(5003, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_Diagnosis object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_Diagnosis = new NormeTra.UaBase.ExpandedNodeId(5006, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_MotionDevices object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_MotionDevices = new NormeTra.UaBase.ExpandedNodeId(5001, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_ProcessData object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_ProcessData = new NormeTra.UaBase.ExpandedNodeId(5004, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the DeviceSet_MotionDeviceSystem_SafetyStates object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviceSet_MotionDeviceSystem_SafetyStates = new NormeTra.UaBase.ExpandedNodeId(5005, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the Namespaces_KUKAROBOTICSNamespaceMetadata object.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId Namespaces_KUKAROBOTICSNamespaceMetadata = new NormeTra.UaBase.ExpandedNodeId(15774, "http://landalia.com/UA/Robotics/");
    }
    #endregion
}
