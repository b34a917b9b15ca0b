namespace Landalia.UaLandaliaRobotics
{
    #region Variable Identifiers
    [System.CodeDom.Compiler.GeneratedCode("UaModeler", "1.6.5")]
    public static class Variables
    {
        /// <summary>
        /// The identifier for the EnumStrings Variable.
        /// </summary>
        public const uint ProModeEnum_EnumStrings = 15024;

        /// <summary>
        /// The identifier for the EnumStrings Variable.
        /// </summary>
        public const uint ProStateEnum_EnumStrings = 15013;

        /// <summary>
        /// The identifier for the LANDALIA-ROBOTICS Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema = 16564;

        /// <summary>
        /// The identifier for the ApproachingPointInfo Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_ApproachingPointInfo = 16574;

        /// <summary>
        /// The identifier for the AxisPos Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_AxisPos = 16586;

        /// <summary>
        /// The identifier for the CallStack Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_CallStack = 15048;

        /// <summary>
        /// The identifier for the Deprecated Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_Deprecated = 16567;

        /// <summary>
        /// The identifier for the E3Axis Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_E3Axis = 15036;

        /// <summary>
        /// The identifier for the E3Pos Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_E3Pos = 15030;

        /// <summary>
        /// The identifier for the E6Axis Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_E6Axis = 15039;

        /// <summary>
        /// The identifier for the E6Pos Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_E6Pos = 16583;

        /// <summary>
        /// The identifier for the KrlAxis Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_KrlAxis = 15200;

        /// <summary>
        /// The identifier for the LoadData Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_LoadData = 16595;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_ModuleCallerStackInfo = 16598;

        /// <summary>
        /// The identifier for the ModulePointerInfo Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_ModulePointerInfo = 16601;

        /// <summary>
        /// The identifier for the NamespaceUri Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_NamespaceUri = 16566;

        /// <summary>
        /// The identifier for the Pos Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_Pos = 16580;

        /// <summary>
        /// The identifier for the ProgInfo Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_ProgInfo = 15042;

        /// <summary>
        /// The identifier for the ProIP Variable.
        /// </summary>
        public const uint OPCBinarySchema_TypeSystem_UaLandaliaRobotics_BinarySchema_ProIP = 15045;

        /// <summary>
        /// The identifier for the LANDALIA-ROBOTICS Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema = 16616;

        /// <summary>
        /// The identifier for the ApproachingPointInfo Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_ApproachingPointInfo = 16626;

        /// <summary>
        /// The identifier for the AxisPos Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_AxisPos = 16638;

        /// <summary>
        /// The identifier for the CallStack Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_CallStack = 15076;

        /// <summary>
        /// The identifier for the Deprecated Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_Deprecated = 16619;

        /// <summary>
        /// The identifier for the E3Axis Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_E3Axis = 15064;

        /// <summary>
        /// The identifier for the E3Pos Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_E3Pos = 15058;

        /// <summary>
        /// The identifier for the E6Axis Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_E6Axis = 15067;

        /// <summary>
        /// The identifier for the E6Pos Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_E6Pos = 16635;

        /// <summary>
        /// The identifier for the KrlAxis Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_KrlAxis = 15204;

        /// <summary>
        /// The identifier for the LoadData Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_LoadData = 16647;

        /// <summary>
        /// The identifier for the ModuleCallerStackInfo Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_ModuleCallerStackInfo = 16650;

        /// <summary>
        /// The identifier for the ModulePointerInfo Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_ModulePointerInfo = 16653;

        /// <summary>
        /// The identifier for the NamespaceUri Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_NamespaceUri = 16618;

        /// <summary>
        /// The identifier for the Pos Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_Pos = 16632;

        /// <summary>
        /// The identifier for the ProgInfo Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_ProgInfo = 15070;

        /// <summary>
        /// The identifier for the ProIP Variable.
        /// </summary>
        public const uint XmlSchema_TypeSystem_UaLandaliaRobotics_XmlSchema_ProIP = 15073;

        /// <summary>
        /// The identifier for the BlockReaction Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_BlockReaction = 16441;

        /// <summary>
        /// The identifier for the NotificationCategory Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_NotificationCategory = 16442;

        /// <summary>
        /// The identifier for the NotificationId Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_NotificationId = 16443;

        /// <summary>
        /// The identifier for the Parameter Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_Parameter = 16444;

        /// <summary>
        /// The identifier for the StopReaction Variable.
        /// </summary>
        public const uint AcknowledgeableNotificationType_StopReaction = 16445;

        /// <summary>
        /// The identifier for the BlockReaction Variable.
        /// </summary>
        public const uint NotificationConditionType_BlockReaction = 15196;

        /// <summary>
        /// The identifier for the NotificationCategory Variable.
        /// </summary>
        public const uint NotificationConditionType_NotificationCategory = 15192;

        /// <summary>
        /// The identifier for the NotificationId Variable.
        /// </summary>
        public const uint NotificationConditionType_NotificationId = 15193;

        /// <summary>
        /// The identifier for the Parameter Variable.
        /// </summary>
        public const uint NotificationConditionType_Parameter = 15194;

        /// <summary>
        /// The identifier for the StopReaction Variable.
        /// </summary>
        public const uint NotificationConditionType_StopReaction = 15197;

        /// <summary>
        /// The identifier for the TranslationKey Variable.
        /// </summary>
        public const uint NotificationConditionType_TranslationKey = 15195;

        /// <summary>
        /// The identifier for the NotificationCategory Variable.
        /// </summary>
        public const uint NotificationType_NotificationCategory = 15147;

        /// <summary>
        /// The identifier for the NotificationId Variable.
        /// </summary>
        public const uint NotificationType_NotificationId = 15148;

        /// <summary>
        /// The identifier for the Parameter Variable.
        /// </summary>
        public const uint NotificationType_Parameter = 15149;

        /// <summary>
        /// The identifier for the TranslationKey Variable.
        /// </summary>
        public const uint NotificationType_TranslationKey = 15150;

        /// <summary>
        /// The identifier for the ResultId Variable.
        /// </summary>
        public const uint ResultTransitionEventType_ResultId = 15888;

        /// <summary>
        /// The identifier for the Error-StateNumber Variable.
        /// </summary>
        public const uint FileResultStateMachineType_Error_StateNumber = 15863;

        /// <summary>
        /// The identifier for the Init-StateNumber Variable.
        /// </summary>
        public const uint FileResultStateMachineType_Init_StateNumber = 15860;

        /// <summary>
        /// The identifier for the ErrorToRunning-TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_ErrorToRunning_TransitionNumber = 15873;

        /// <summary>
        /// The identifier for the InitToRunning-TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_InitToRunning_TransitionNumber = 15869;

        /// <summary>
        /// The identifier for the ResultToRunning-TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_ResultToRunning_TransitionNumber = 15871;

        /// <summary>
        /// The identifier for the Running-StateNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_Running_StateNumber = 15695;

        /// <summary>
        /// The identifier for the RunningToError-TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToError_TransitionNumber = 15830;

        /// <summary>
        /// The identifier for the RunningToResult-TransitionNumber Variable.
        /// </summary>
        public const uint KRCDiagStateMachineType_RunningToResult_TransitionNumber = 15875;

        /// <summary>
        /// The identifier for the Result-StateNumber Variable.
        /// </summary>
        public const uint FileResultStateMachineType_Result_StateNumber = 15861;

        /// <summary>
        /// The identifier for the ResultId Variable.
        /// </summary>
        public const uint FileResultStateMachineType_ResultId = 15858;

        /// <summary>
        /// The identifier for the Configuration Variable.
        /// </summary>
        public const uint TraceStateMachineType_Configuration = 15716;

        /// <summary>
        /// The identifier for the CurrentMode Variable.
        /// </summary>
        public const uint TraceStateMachineType_CurrentMode = 15717;

        /// <summary>
        /// The identifier for the DropFolderName Variable.
        /// </summary>
        public const uint TraceStateMachineType_DropFolderName = 15718;

        /// <summary>
        /// The identifier for the ErrorToWait-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_ErrorToWait_TransitionNumber = 15697;

        /// <summary>
        /// The identifier for the InitToWait-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_InitToWait_TransitionNumber = 15883;

        /// <summary>
        /// The identifier for the Name Variable.
        /// </summary>
        public const uint TraceStateMachineType_Name = 15719;

        /// <summary>
        /// The identifier for the ResultToWait-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_ResultToWait_TransitionNumber = 15885;

        /// <summary>
        /// The identifier for the Start-InputArguments Variable.
        /// </summary>
        public const uint TraceStateMachineType_Start_InputArguments = 15739;

        /// <summary>
        /// The identifier for the Triggered-StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Triggered_StateNumber = 15723;

        /// <summary>
        /// The identifier for the TriggeredToInit-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToInit_TransitionNumber = 15729;

        /// <summary>
        /// The identifier for the TriggeredToWriting-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_TriggeredToWriting_TransitionNumber = 15731;

        /// <summary>
        /// The identifier for the Wait-StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Wait_StateNumber = 15725;

        /// <summary>
        /// The identifier for the WaitToError-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToError_TransitionNumber = 15721;

        /// <summary>
        /// The identifier for the WaitToInit-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToInit_TransitionNumber = 15699;

        /// <summary>
        /// The identifier for the WaitToTriggered-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToTriggered_TransitionNumber = 15733;

        /// <summary>
        /// The identifier for the WaitToWriting-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WaitToWriting_TransitionNumber = 15735;

        /// <summary>
        /// The identifier for the Writing-StateNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_Writing_StateNumber = 15727;

        /// <summary>
        /// The identifier for the WritingToError-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WritingToError_TransitionNumber = 15693;

        /// <summary>
        /// The identifier for the WritingToResult-TransitionNumber Variable.
        /// </summary>
        public const uint TraceStateMachineType_WritingToResult_TransitionNumber = 15887;

        /// <summary>
        /// The identifier for the DHCPEnabled Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_DHCPEnabled = 16367;

        /// <summary>
        /// The identifier for the DNSServer Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_DNSServer = 16368;

        /// <summary>
        /// The identifier for the HostName Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_HostName = 16370;

        /// <summary>
        /// The identifier for the IpAddress Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_IpAddress = 16371;

        /// <summary>
        /// The identifier for the MacAddress Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_MacAddress = 16372;

        /// <summary>
        /// The identifier for the OpenPorts Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_OpenPorts = 16373;

        /// <summary>
        /// The identifier for the SocketName Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_SocketName = 16374;

        /// <summary>
        /// The identifier for the StandardGateway Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_StandardGateway = 16670;

        /// <summary>
        /// The identifier for the SubNetMask Variable.
        /// </summary>
        public const uint NetworkConnectionPointType_ParameterSet_SubNetMask = 16671;

        /// <summary>
        /// The identifier for the Name Variable.
        /// </summary>
        public const uint IntegrationInfoType_Name = 15324;

        /// <summary>
        /// The identifier for the DeviceRootFrame Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame = 15325;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates = 17221;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_X = 17228;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Y = 17229;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_CartesianCoordinates_Z = 17230;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation = 17223;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_A = 17231;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_B = 17232;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_DeviceRootFrame_Orientation_C = 17233;

        /// <summary>
        /// The identifier for the ToolCenterPoint Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint = 15334;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates = 17234;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_X = 17241;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Y = 17242;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_CartesianCoordinates_Z = 17243;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation = 17236;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_A = 17244;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_B = 17245;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCenterPoint_Orientation_C = 17246;

        /// <summary>
        /// The identifier for the ToolCoordinateSystem Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem = 15343;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates = 17247;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_X = 17254;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Y = 17255;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_CartesianCoordinates_Z = 17256;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation = 17249;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_A = 17257;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_B = 17258;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolCoordinateSystem_Orientation_C = 17259;

        /// <summary>
        /// The identifier for the ToolMountingPosition Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_ToolMountingPosition = 15352;

        /// <summary>
        /// The identifier for the WorkpieceBaseFrame Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame = 15353;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates = 17260;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_X = 17267;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Y = 17268;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_CartesianCoordinates_Z = 17269;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation = 17262;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_A = 17270;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_B = 17271;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint IntegrationInfoType_ParameterSet_WorkpieceBaseFrame_Orientation_C = 17272;

        /// <summary>
        /// The identifier for the Name Variable.
        /// </summary>
        public const uint ApproachingPointInfoType_Name = 16516;

        /// <summary>
        /// The identifier for the State Variable.
        /// </summary>
        public const uint ApproachingPointInfoType_State = 16517;

        /// <summary>
        /// The identifier for the Axis Variable.
        /// </summary>
        public const uint AxisPosType_Axis = 16507;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates = 15920;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates_X = 15922;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates_Y = 15923;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint AxisPosType_CartesianCoordinates_Z = 15924;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint AxisPosType_Orientation = 15927;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint AxisPosType_Orientation_A = 15929;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint AxisPosType_Orientation_B = 15930;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint AxisPosType_Orientation_C = 15931;

        /// <summary>
        /// The identifier for the Status Variable.
        /// </summary>
        public const uint AxisPosType_Status = 16106;

        /// <summary>
        /// The identifier for the Turn Variable.
        /// </summary>
        public const uint AxisPosType_Turn = 16142;

        /// <summary>
        /// The identifier for the A1 Variable.
        /// </summary>
        public const uint E3AxisType_A1 = 15094;

        /// <summary>
        /// The identifier for the A2 Variable.
        /// </summary>
        public const uint E3AxisType_A2 = 15095;

        /// <summary>
        /// The identifier for the A3 Variable.
        /// </summary>
        public const uint E3AxisType_A3 = 15096;

        /// <summary>
        /// The identifier for the A4 Variable.
        /// </summary>
        public const uint E3AxisType_A4 = 15097;

        /// <summary>
        /// The identifier for the A5 Variable.
        /// </summary>
        public const uint E3AxisType_A5 = 15098;

        /// <summary>
        /// The identifier for the A6 Variable.
        /// </summary>
        public const uint E3AxisType_A6 = 15099;

        /// <summary>
        /// The identifier for the E1 Variable.
        /// </summary>
        public const uint E3AxisType_E1 = 15100;

        /// <summary>
        /// The identifier for the E2 Variable.
        /// </summary>
        public const uint E3AxisType_E2 = 15101;

        /// <summary>
        /// The identifier for the E3 Variable.
        /// </summary>
        public const uint E3AxisType_E3 = 15102;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates = 15117;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates_X = 15119;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates_Y = 15120;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint E3PosType_CartesianCoordinates_Z = 15121;

        /// <summary>
        /// The identifier for the E1 Variable.
        /// </summary>
        public const uint E3PosType_E1 = 15129;

        /// <summary>
        /// The identifier for the E2 Variable.
        /// </summary>
        public const uint E3PosType_E2 = 15130;

        /// <summary>
        /// The identifier for the E3 Variable.
        /// </summary>
        public const uint E3PosType_E3 = 15131;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint E3PosType_Orientation = 15122;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint E3PosType_Orientation_A = 15124;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint E3PosType_Orientation_B = 15125;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint E3PosType_Orientation_C = 15126;

        /// <summary>
        /// The identifier for the Status Variable.
        /// </summary>
        public const uint E3PosType_Status = 15127;

        /// <summary>
        /// The identifier for the Turn Variable.
        /// </summary>
        public const uint E3PosType_Turn = 15128;

        /// <summary>
        /// The identifier for the A1 Variable.
        /// </summary>
        public const uint E6AxisType_A1 = 15104;

        /// <summary>
        /// The identifier for the A2 Variable.
        /// </summary>
        public const uint E6AxisType_A2 = 15105;

        /// <summary>
        /// The identifier for the A3 Variable.
        /// </summary>
        public const uint E6AxisType_A3 = 15106;

        /// <summary>
        /// The identifier for the A4 Variable.
        /// </summary>
        public const uint E6AxisType_A4 = 15107;

        /// <summary>
        /// The identifier for the A5 Variable.
        /// </summary>
        public const uint E6AxisType_A5 = 15108;

        /// <summary>
        /// The identifier for the A6 Variable.
        /// </summary>
        public const uint E6AxisType_A6 = 15109;

        /// <summary>
        /// The identifier for the E1 Variable.
        /// </summary>
        public const uint E6AxisType_E1 = 15110;

        /// <summary>
        /// The identifier for the E2 Variable.
        /// </summary>
        public const uint E6AxisType_E2 = 15111;

        /// <summary>
        /// The identifier for the E3 Variable.
        /// </summary>
        public const uint E6AxisType_E3 = 15112;

        /// <summary>
        /// The identifier for the E4 Variable.
        /// </summary>
        public const uint E6AxisType_E4 = 15113;

        /// <summary>
        /// The identifier for the E5 Variable.
        /// </summary>
        public const uint E6AxisType_E5 = 15114;

        /// <summary>
        /// The identifier for the E6 Variable.
        /// </summary>
        public const uint E6AxisType_E6 = 15115;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates = 15932;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates_X = 15934;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates_Y = 15935;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint E6PosType_CartesianCoordinates_Z = 15936;

        /// <summary>
        /// The identifier for the E1 Variable.
        /// </summary>
        public const uint E6PosType_E1 = 16509;

        /// <summary>
        /// The identifier for the E2 Variable.
        /// </summary>
        public const uint E6PosType_E2 = 16510;

        /// <summary>
        /// The identifier for the E3 Variable.
        /// </summary>
        public const uint E6PosType_E3 = 16511;

        /// <summary>
        /// The identifier for the E4 Variable.
        /// </summary>
        public const uint E6PosType_E4 = 16512;

        /// <summary>
        /// The identifier for the E5 Variable.
        /// </summary>
        public const uint E6PosType_E5 = 16513;

        /// <summary>
        /// The identifier for the E6 Variable.
        /// </summary>
        public const uint E6PosType_E6 = 16514;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint E6PosType_Orientation = 15937;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint E6PosType_Orientation_A = 15939;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint E6PosType_Orientation_B = 15940;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint E6PosType_Orientation_C = 15941;

        /// <summary>
        /// The identifier for the Status Variable.
        /// </summary>
        public const uint E6PosType_Status = 16151;

        /// <summary>
        /// The identifier for the Turn Variable.
        /// </summary>
        public const uint E6PosType_Turn = 16152;

        /// <summary>
        /// The identifier for the A1 Variable.
        /// </summary>
        public const uint KrlAxisType_A1 = 15133;

        /// <summary>
        /// The identifier for the A2 Variable.
        /// </summary>
        public const uint KrlAxisType_A2 = 15134;

        /// <summary>
        /// The identifier for the A3 Variable.
        /// </summary>
        public const uint KrlAxisType_A3 = 15135;

        /// <summary>
        /// The identifier for the A4 Variable.
        /// </summary>
        public const uint KrlAxisType_A4 = 15136;

        /// <summary>
        /// The identifier for the A5 Variable.
        /// </summary>
        public const uint KrlAxisType_A5 = 15137;

        /// <summary>
        /// The identifier for the A6 Variable.
        /// </summary>
        public const uint KrlAxisType_A6 = 15151;

        /// <summary>
        /// The identifier for the CenterOfMass Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass = 16489;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates = 18354;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates_X = 18361;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates_Y = 18362;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_CartesianCoordinates_Z = 18363;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation = 18356;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation_A = 18364;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation_B = 18365;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint LoadDataType_CenterOfMass_Orientation_C = 18366;

        /// <summary>
        /// The identifier for the Inertia Variable.
        /// </summary>
        public const uint LoadDataType_Inertia = 16498;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint LoadDataType_Inertia_X = 16499;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint LoadDataType_Inertia_Y = 16500;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint LoadDataType_Inertia_Z = 16501;

        /// <summary>
        /// The identifier for the Mass Variable.
        /// </summary>
        public const uint LoadDataType_Mass = 16483;

        /// <summary>
        /// The identifier for the EngineeringUnits Variable.
        /// </summary>
        public const uint LoadDataType_Mass_EngineeringUnits = 16488;

        /// <summary>
        /// The identifier for the Interrupt Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Interrupt = 16478;

        /// <summary>
        /// The identifier for the Pointer Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Pointer = 16474;

        /// <summary>
        /// The identifier for the Line Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Pointer_Line = 16476;

        /// <summary>
        /// The identifier for the Module Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Pointer_Module = 16475;

        /// <summary>
        /// The identifier for the Visible Variable.
        /// </summary>
        public const uint ModuleCallerStackInfoType_Visible = 16477;

        /// <summary>
        /// The identifier for the Line Variable.
        /// </summary>
        public const uint ModulePointerInfoType_Line = 16481;

        /// <summary>
        /// The identifier for the Module Variable.
        /// </summary>
        public const uint ModulePointerInfoType_Module = 16480;

        /// <summary>
        /// The identifier for the CartesianCoordinates Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates = 15662;

        /// <summary>
        /// The identifier for the X Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates_X = 15773;

        /// <summary>
        /// The identifier for the Y Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates_Y = 15857;

        /// <summary>
        /// The identifier for the Z Variable.
        /// </summary>
        public const uint PosType_CartesianCoordinates_Z = 15891;

        /// <summary>
        /// The identifier for the Orientation Variable.
        /// </summary>
        public const uint PosType_Orientation = 15892;

        /// <summary>
        /// The identifier for the A Variable.
        /// </summary>
        public const uint PosType_Orientation_A = 15894;

        /// <summary>
        /// The identifier for the B Variable.
        /// </summary>
        public const uint PosType_Orientation_B = 15895;

        /// <summary>
        /// The identifier for the C Variable.
        /// </summary>
        public const uint PosType_Orientation_C = 15896;

        /// <summary>
        /// The identifier for the Status Variable.
        /// </summary>
        public const uint PosType_Status = 16504;

        /// <summary>
        /// The identifier for the Turn Variable.
        /// </summary>
        public const uint PosType_Turn = 16505;

        /// <summary>
        /// The identifier for the IsInput Variable.
        /// </summary>
        public const uint SignalVariableType_IsInput = 16525;

        /// <summary>
        /// The identifier for the Length Variable.
        /// </summary>
        public const uint SignalDigitalVariableType_Length = 16530;

        /// <summary>
        /// The identifier for the StartIndex Variable.
        /// </summary>
        public const uint SignalVariableType_StartIndex = 16526;

        /// <summary>
        /// The identifier for the Level Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_CurrentUser_Level = 19108;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory_InputArguments = 19291;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateDirectory_OutputArguments = 19292;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile_InputArguments = 19294;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_CreateFile_OutputArguments = 19295;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_DeleteFileSystemObject_InputArguments = 19297;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy_InputArguments = 19299;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Config_User_MoveOrCopy_OutputArguments = 19300;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory_InputArguments = 19364;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateDirectory_OutputArguments = 19365;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile_InputArguments = 19367;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_CreateFile_OutputArguments = 19368;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_DeleteFileSystemObject_InputArguments = 19370;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy_InputArguments = 19372;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Histograms_MoveOrCopy_OutputArguments = 19373;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory_InputArguments = 19315;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateDirectory_OutputArguments = 19316;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile_InputArguments = 19318;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_CreateFile_OutputArguments = 19319;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_DeleteFileSystemObject_InputArguments = 19321;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy_InputArguments = 19323;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Krc_MoveOrCopy_OutputArguments = 19324;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory_InputArguments = 19303;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateDirectory_OutputArguments = 19304;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile_InputArguments = 19306;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_CreateFile_OutputArguments = 19307;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_DeleteFileSystemObject_InputArguments = 19309;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy_InputArguments = 19311;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_KRCDiag_MoveOrCopy_OutputArguments = 19312;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory_InputArguments = 19327;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateDirectory_OutputArguments = 19328;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile_InputArguments = 19330;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_CreateFile_OutputArguments = 19331;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_DeleteFileSystemObject_InputArguments = 19333;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy_InputArguments = 19335;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_LogFiles_MoveOrCopy_OutputArguments = 19336;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory_InputArguments = 19340;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateDirectory_OutputArguments = 19341;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile_InputArguments = 19343;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_CreateFile_OutputArguments = 19344;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_DeleteFileSystemObject_InputArguments = 19346;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy_InputArguments = 19348;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Definitions_MoveOrCopy_OutputArguments = 19349;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory_InputArguments = 19352;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateDirectory_OutputArguments = 19353;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile_InputArguments = 19355;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_CreateFile_OutputArguments = 19356;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_DeleteFileSystemObject_InputArguments = 19358;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy_InputArguments = 19360;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_Trace_Traces_MoveOrCopy_OutputArguments = 19361;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory_InputArguments = 15003;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateDirectory_OutputArguments = 15004;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile_InputArguments = 15006;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_CreateFile_OutputArguments = 15007;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_DeleteFileSystemObject_InputArguments = 15009;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy_InputArguments = 15011;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_FileSystem_USER_MoveOrCopy_OutputArguments = 15012;

        /// <summary>
        /// The identifier for the CurrentState Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag_CurrentState = 19375;

        /// <summary>
        /// The identifier for the Id Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag_CurrentState_Id = 19376;

        /// <summary>
        /// The identifier for the ResultId Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_KRCDiag_ResultId = 19388;

        /// <summary>
        /// The identifier for the Manufacturer Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Manufacturer = 19093;

        /// <summary>
        /// The identifier for the Model Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Model = 19095;

        /// <summary>
        /// The identifier for the ControllerUpTime Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_ParameterSet_ControllerUpTime = 19466;

        /// <summary>
        /// The identifier for the ProductCode Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_ProductCode = 19099;

        /// <summary>
        /// The identifier for the SerialNumber Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_SerialNumber = 19102;

        /// <summary>
        /// The identifier for the Configuration Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Configuration = 19453;

        /// <summary>
        /// The identifier for the CurrentMode Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_CurrentMode = 19454;

        /// <summary>
        /// The identifier for the CurrentState Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_CurrentState = 19439;

        /// <summary>
        /// The identifier for the Id Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_CurrentState_Id = 19440;

        /// <summary>
        /// The identifier for the DropFolderName Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_DropFolderName = 19455;

        /// <summary>
        /// The identifier for the Name Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Name = 19456;

        /// <summary>
        /// The identifier for the ResultId Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_ResultId = 19452;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace_Start_InputArguments = 19458;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_Add_InputArguments = 18984;

        /// <summary>
        /// The identifier for the OutputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_Add_OutputArguments = 18985;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_Delete_InputArguments = 18987;

        /// <summary>
        /// The identifier for the InputArguments Variable.
        /// </summary>
        public const uint DeviceSet_MotionDeviceSystem_CustomerInfo_DeleteByNodeId_InputArguments = 18990;

        /// <summary>
        /// The identifier for the DefaultAccessRestrictions Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_DefaultAccessRestrictions = 15806;

        /// <summary>
        /// The identifier for the DefaultRolePermissions Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_DefaultRolePermissions = 15804;

        /// <summary>
        /// The identifier for the DefaultUserRolePermissions Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_DefaultUserRolePermissions = 15805;

        /// <summary>
        /// The identifier for the IsNamespaceSubset Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_IsNamespaceSubset = 15778;

        /// <summary>
        /// The identifier for the NamespacePublicationDate Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_NamespacePublicationDate = 15777;

        /// <summary>
        /// The identifier for the NamespaceUri Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_NamespaceUri = 15775;

        /// <summary>
        /// The identifier for the NamespaceVersion Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_NamespaceVersion = 15776;

        /// <summary>
        /// The identifier for the StaticNodeIdTypes Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_StaticNodeIdTypes = 15779;

        /// <summary>
        /// The identifier for the StaticNumericNodeIdRange Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_StaticNumericNodeIdRange = 15780;

        /// <summary>
        /// The identifier for the StaticStringNodeIdPattern Variable.
        /// </summary>
        public const uint Namespaces_KUKAROBOTICSNamespaceMetadata_StaticStringNodeIdPattern = 15781;
    }
    #endregion
}
