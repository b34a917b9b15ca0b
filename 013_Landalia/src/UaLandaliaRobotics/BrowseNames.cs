using Opc.Ua;

#pragma warning disable 1591

namespace Landalia.UaLandaliaRobotics
{
    #region BrowseName Declarations
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class BrowseNames
    {
        /// <summary>
        /// A1
        /// </summary>
        public const string A1 = "A1";

        /// <summary>
        /// A2
        /// </summary>
        public const string A2 = "A2";

        /// <summary>
        /// A3
        /// </summary>
        public const string A3 = "A3";

        /// <summary>
        /// A4
        /// </summary>
        public const string A4 = "A4";

        /// <summary>
        /// A5
        /// </summary>
        public const string A5 = "A5";

        /// <summary>
        /// A6
        /// </summary>
        public const string A6 = "A6";

        /// <summary>
        /// AcknowledgeableNotificationType
        /// </summary>
        public const string AcknowledgeableNotificationType = "AcknowledgeableNotificationType";

        /// <summary>
        /// ApproachingPointInfo
        /// </summary>
        public const string ApproachingPointInfo = "ApproachingPointInfo";

        /// <summary>
        /// ApproachingPointInfoType
        /// </summary>
        public const string ApproachingPointInfoType = "ApproachingPointInfoType";

        /// <summary>
        /// Axis
        /// </summary>
        public const string Axis = "Axis";

        /// <summary>
        /// AxisPos
        /// </summary>
        public const string AxisPos = "AxisPos";

        /// <summary>
        /// AxisPosType
        /// </summary>
        public const string AxisPosType = "AxisPosType";

        /// <summary>
        /// BlockReaction
        /// </summary>
        public const string BlockReaction = "BlockReaction";

        /// <summary>
        /// CallStack
        /// </summary>
        public const string CallStack = "CallStack";

        /// <summary>
        /// CenterOfMass
        /// </summary>
        public const string CenterOfMass = "CenterOfMass";

        /// <summary>
        /// Configuration
        /// </summary>
        public const string Configuration = "Configuration";

        /// <summary>
        /// CurrentMode
        /// </summary>
        public const string CurrentMode = "CurrentMode";

        /// <summary>
        /// CustomerInfo
        /// </summary>
        public const string CustomerInfo = "CustomerInfo";

        /// <summary>
        /// Diagnosis
        /// </summary>
        public const string Diagnosis = "Diagnosis";

        /// <summary>
        /// DropFolderName
        /// </summary>
        public const string DropFolderName = "DropFolderName";

        /// <summary>
        /// E1
        /// </summary>
        public const string E1 = "E1";

        /// <summary>
        /// E2
        /// </summary>
        public const string E2 = "E2";

        /// <summary>
        /// E3
        /// </summary>
        public const string E3 = "E3";

        /// <summary>
        /// E3Axis
        /// </summary>
        public const string E3Axis = "E3Axis";

        /// <summary>
        /// E3AxisType
        /// </summary>
        public const string E3AxisType = "E3AxisType";

        /// <summary>
        /// E3Pos
        /// </summary>
        public const string E3Pos = "E3Pos";

        /// <summary>
        /// E3PosType
        /// </summary>
        public const string E3PosType = "E3PosType";

        /// <summary>
        /// E4
        /// </summary>
        public const string E4 = "E4";

        /// <summary>
        /// E5
        /// </summary>
        public const string E5 = "E5";

        /// <summary>
        /// E6
        /// </summary>
        public const string E6 = "E6";

        /// <summary>
        /// E6Axis
        /// </summary>
        public const string E6Axis = "E6Axis";

        /// <summary>
        /// E6AxisType
        /// </summary>
        public const string E6AxisType = "E6AxisType";

        /// <summary>
        /// E6Pos
        /// </summary>
        public const string E6Pos = "E6Pos";

        /// <summary>
        /// E6PosType
        /// </summary>
        public const string E6PosType = "E6PosType";

        /// <summary>
        /// Error
        /// </summary>
        public const string Error = "Error";

        /// <summary>
        /// ErrorToRunning
        /// </summary>
        public const string ErrorToRunning = "ErrorToRunning";

        /// <summary>
        /// ErrorToWait
        /// </summary>
        public const string ErrorToWait = "ErrorToWait";

        /// <summary>
        /// FileResultStateMachineType
        /// </summary>
        public const string FileResultStateMachineType = "FileResultStateMachineType";

        /// <summary>
        /// Inertia
        /// </summary>
        public const string Inertia = "Inertia";

        /// <summary>
        /// Init
        /// </summary>
        public const string Init = "Init";

        /// <summary>
        /// InitToRunning
        /// </summary>
        public const string InitToRunning = "InitToRunning";

        /// <summary>
        /// InitToWait
        /// </summary>
        public const string InitToWait = "InitToWait";

        /// <summary>
        /// IntegrationInfoType
        /// </summary>
        public const string IntegrationInfoType = "IntegrationInfoType";

        /// <summary>
        /// Interrupt
        /// </summary>
        public const string Interrupt = "Interrupt";

        /// <summary>
        /// IsInput
        /// </summary>
        public const string IsInput = "IsInput";

        /// <summary>
        /// KRCDiagResultTransitionEventType
        /// </summary>
        public const string KRCDiagResultTransitionEventType = "KRCDiagResultTransitionEventType";

        /// <summary>
        /// KRCDiagStateMachineType
        /// </summary>
        public const string KRCDiagStateMachineType = "KRCDiagStateMachineType";

        /// <summary>
        /// KrlAxis
        /// </summary>
        public const string KrlAxis = "KrlAxis";

        /// <summary>
        /// KrlAxisType
        /// </summary>
        public const string KrlAxisType = "KrlAxisType";

        /// <remarks />
        public const string KUKAROBOTICSNamespaceMetadata = "http://landalia.com/UA/Robotics/";

        /// <summary>
        /// Length
        /// </summary>
        public const string Length = "Length";

        /// <summary>
        /// Line
        /// </summary>
        public const string Line = "Line";

        /// <summary>
        /// LoadData
        /// </summary>
        public const string LoadData = "LoadData";

        /// <summary>
        /// LoadDataType
        /// </summary>
        public const string LoadDataType = "LoadDataType";

        /// <summary>
        /// Mass
        /// </summary>
        public const string Mass = "Mass";

        /// <summary>
        /// Module
        /// </summary>
        public const string Module = "Module";

        /// <summary>
        /// ModuleCallerStackInfo
        /// </summary>
        public const string ModuleCallerStackInfo = "ModuleCallerStackInfo";

        /// <summary>
        /// ModuleCallerStackInfoType
        /// </summary>
        public const string ModuleCallerStackInfoType = "ModuleCallerStackInfoType";

        /// <summary>
        /// ModulePointerInfo
        /// </summary>
        public const string ModulePointerInfo = "ModulePointerInfo";

        /// <summary>
        /// ModulePointerInfoType
        /// </summary>
        public const string ModulePointerInfoType = "ModulePointerInfoType";

        /// <summary>
        /// MotionDeviceSystem
        /// </summary>
        public const string MotionDeviceSystem = "MotionDeviceSystem";

        /// <summary>
        /// Name
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// NetworkConnectionPointType
        /// </summary>
        public const string NetworkConnectionPointType = "NetworkConnectionPointType";

        /// <summary>
        /// NotificationCategory
        /// </summary>
        public const string NotificationCategory = "NotificationCategory";

        /// <summary>
        /// NotificationConditionType
        /// </summary>
        public const string NotificationConditionType = "NotificationConditionType";

        /// <summary>
        /// NotificationId
        /// </summary>
        public const string NotificationId = "NotificationId";

        /// <summary>
        /// NotificationType
        /// </summary>
        public const string NotificationType = "NotificationType";

        /// <summary>
        /// Parameter
        /// </summary>
        public const string Parameter = "Parameter";

        /// <summary>
        /// Pointer
        /// </summary>
        public const string Pointer = "Pointer";

        /// <summary>
        /// Pos
        /// </summary>
        public const string Pos = "Pos";

        /// <summary>
        /// PosType
        /// </summary>
        public const string PosType = "PosType";

        /// <summary>
        /// ProcessData
        /// </summary>
        public const string ProcessData = "ProcessData";

        /// <summary>
        /// ProgInfo
        /// </summary>
        public const string ProgInfo = "ProgInfo";

        /// <summary>
        /// ProIP
        /// </summary>
        public const string ProIP = "ProIP";

        /// <summary>
        /// ProModeEnum
        /// </summary>
        public const string ProModeEnum = "ProModeEnum";

        /// <summary>
        /// ProStateEnum
        /// </summary>
        public const string ProStateEnum = "ProStateEnum";

        /// <summary>
        /// Result
        /// </summary>
        public const string Result = "Result";

        /// <summary>
        /// ResultId
        /// </summary>
        public const string ResultId = "ResultId";

        /// <summary>
        /// ResultToRunning
        /// </summary>
        public const string ResultToRunning = "ResultToRunning";

        /// <summary>
        /// ResultToWait
        /// </summary>
        public const string ResultToWait = "ResultToWait";

        /// <summary>
        /// ResultTransitionEventType
        /// </summary>
        public const string ResultTransitionEventType = "ResultTransitionEventType";

        /// <summary>
        /// Running
        /// </summary>
        public const string Running = "Running";

        /// <summary>
        /// RunningToError
        /// </summary>
        public const string RunningToError = "RunningToError";

        /// <summary>
        /// RunningToResult
        /// </summary>
        public const string RunningToResult = "RunningToResult";

        /// <summary>
        /// SignalAnalogVariableType
        /// </summary>
        public const string SignalAnalogVariableType = "SignalAnalogVariableType";

        /// <summary>
        /// SignalBinaryVariableType
        /// </summary>
        public const string SignalBinaryVariableType = "SignalBinaryVariableType";

        /// <summary>
        /// SignalDigitalVariableType
        /// </summary>
        public const string SignalDigitalVariableType = "SignalDigitalVariableType";

        /// <summary>
        /// SignalVariableType
        /// </summary>
        public const string SignalVariableType = "SignalVariableType";

        /// <summary>
        /// Start
        /// </summary>
        public const string Start = "Start";

        /// <summary>
        /// StartIndex
        /// </summary>
        public const string StartIndex = "StartIndex";

        /// <summary>
        /// StartType
        /// </summary>
        public const string StartType = "StartType";

        /// <summary>
        /// State
        /// </summary>
        public const string State = "State";

        /// <summary>
        /// Status
        /// </summary>
        public const string Status = "Status";

        /// <summary>
        /// Stop
        /// </summary>
        public const string Stop = "Stop";

        /// <summary>
        /// StopReaction
        /// </summary>
        public const string StopReaction = "StopReaction";

        /// <summary>
        /// StopType
        /// </summary>
        public const string StopType = "StopType";

        /// <summary>
        /// TraceResultTransitionEventType
        /// </summary>
        public const string TraceResultTransitionEventType = "TraceResultTransitionEventType";

        /// <summary>
        /// TraceStateMachineType
        /// </summary>
        public const string TraceStateMachineType = "TraceStateMachineType";

        /// <summary>
        /// TranslationKey
        /// </summary>
        public const string TranslationKey = "TranslationKey";

        /// <summary>
        /// Trigger
        /// </summary>
        public const string Trigger = "Trigger";

        /// <summary>
        /// Triggered
        /// </summary>
        public const string Triggered = "Triggered";

        /// <summary>
        /// TriggeredToInit
        /// </summary>
        public const string TriggeredToInit = "TriggeredToInit";

        /// <summary>
        /// TriggeredToWriting
        /// </summary>
        public const string TriggeredToWriting = "TriggeredToWriting";

        /// <summary>
        /// TriggerType
        /// </summary>
        public const string TriggerType = "TriggerType";

        /// <summary>
        /// Turn
        /// </summary>
        public const string Turn = "Turn";

        /// <remarks />
        public const string UaLandaliaRobotics_BinarySchema = "Landalia.UaLandaliaRobotics";

        /// <remarks />
        public const string UaLandaliaRobotics_XmlSchema = "Landalia.UaLandaliaRobotics";

        /// <summary>
        /// Visible
        /// </summary>
        public const string Visible = "Visible";

        /// <summary>
        /// Wait
        /// </summary>
        public const string Wait = "Wait";

        /// <summary>
        /// WaitToError
        /// </summary>
        public const string WaitToError = "WaitToError";

        /// <summary>
        /// WaitToInit
        /// </summary>
        public const string WaitToInit = "WaitToInit";

        /// <summary>
        /// WaitToTriggered
        /// </summary>
        public const string WaitToTriggered = "WaitToTriggered";

        /// <summary>
        /// WaitToWriting
        /// </summary>
        public const string WaitToWriting = "WaitToWriting";

        /// <summary>
        /// Writing
        /// </summary>
        public const string Writing = "Writing";

        /// <summary>
        /// WritingToError
        /// </summary>
        public const string WritingToError = "WritingToError";

        /// <summary>
        /// WritingToResult
        /// </summary>
        public const string WritingToResult = "WritingToResult";
    }
    #endregion
}
#pragma warning restore 1591
