/*
 * Gathers the text names for this information model's nodes into one stateless static class, as
 * public const strings, so other code writes a symbol instead of retyping a literal. There are no
 * methods and no shared state: every value is fixed when the code compiles. C# copies a const
 * value into each assembly that uses it, so an edited value only takes effect in other assemblies
 * after they are rebuilt. Being const, these strings can also serve as switch case labels and
 * attribute arguments. The constants fall into three groups: an angle-bracketed identifier region,
 * a long list whose values mostly repeat their own identifiers, and a closing set of namespace URI
 * strings.
 */
namespace Landalia.UaLandaliaRobotics
{
    /// <summary>
    /// The ids for the Browse names.
    /// </summary>
    public static class BrowseNames
    {
        #region Variable Identifiers
        /// <summary>
        /// Every value in this region is wrapped in angle brackets, so unlike most of the list
        /// below, the value is not the constant's own identifier. A comparison against the bare
        /// word, such as "AxisIdentifier", never matches AxisIdentifier; code has to use the
        /// constant itself. Entries are kept in ordinal order of their values. For example,
        /// "&lt;CPIdentifier&gt;" precedes "&lt;Component&gt;" because uppercase 'P' (80) sorts
        /// before lowercase 'o' (111).
        /// </summary>
        public const string AdditionalComponentIdentifier = "<AdditionalComponentIdentifier>";
        public const string AxisIdentifier = "<AxisIdentifier>";
        public const string CPIdentifier = "<CPIdentifier>";
        /// <summary>
        /// Component and SubFolder are the only two constants in this region whose identifiers do
        /// not end in "Identifier". "&lt;Component&gt;" sorts ahead of
        /// "&lt;ComponentIdentifier&gt;" because the closing '&gt;' (62) has a lower code than 'I'
        /// (73).
        /// </summary>
        public const string Component = "<Component>";
        public const string ComponentIdentifier = "<ComponentIdentifier>";
        public const string ControllerIdentifier = "<ControllerIdentifier>";
        public const string DataSourceDiagnosticsIdentifier = "<DataSourceDiagnosticsIdentifier>";
        public const string DiagnosticsCounterIdentifier = "<DiagnosticsCounterIdentifier>";
        public const string DocumentIdentifier = "<DocumentIdentifier>";
        public const string DriveIdentifier = "<DriveIdentifier>";
        public const string EmergencyStopFunctionIdentifier = "<EmergencyStopFunctionIdentifier>";
        public const string FileLocationTypeIdentifier = "<FileLocationTypeIdentifier>";
        public const string GearIdentifier = "<GearIdentifier>";
        public const string GroupIdentifier = "<GroupIdentifier>";
        public const string ImageIdentifier = "<ImageIdentifier>";
        public const string MotionDeviceIdentifier = "<MotionDeviceIdentifier>";
        public const string MotorIdentifier = "<MotorIdentifier>";
        public const string NetworkIdentifier = "<NetworkIdentifier>";
        public const string ObjectIdentifier = "<ObjectIdentifier>";
        public const string ParameterIdentifier = "<ParameterIdentifier>";
        public const string PowerTrainIdentifier = "<PowerTrainIdentifier>";
        public const string ProfileIdentifier = "<ProfileIdentifier>";
        public const string ProtectiveStopFunctionIdentifier = "<ProtectiveStopFunctionIdentifier>";
        public const string ProtocolSupportIdentifier = "<ProtocolSupportIdentifier>";
        /// <summary>
        /// SafetyStateIdentifier and SafetyStatesIdentifier differ by a single 's'. They are
        /// separate strings, and an exact string match never treats one as the other.
        /// </summary>
        public const string SafetyStateIdentifier = "<SafetyStateIdentifier>";
        public const string SafetyStatesIdentifier = "<SafetyStatesIdentifier>";
        public const string SoftwareIdentifier = "<SoftwareIdentifier>";
        public const string SubFolder = "<SubFolder>";
        public const string TaskControlIdentifier = "<TaskControlIdentifier>";
        #endregion

        /// <summary>
        /// From here to YearOfConstruction, each value is the constant's own identifier written as
        /// text; the two *_XmlSchema constants are the only exceptions. The whole run is in ordinal
        /// (character-code) order of the values, not dictionary order, so new entries belong at
        /// their ordinal position. For example, A1 through A6 come before Abort because the digit
        /// '6' (54) sorts below 'b' (98).
        /// </summary>
        public const string A1 = "A1";
        public const string A2 = "A2";
        public const string A3 = "A3";
        public const string A4 = "A4";
        public const string A5 = "A5";
        public const string A6 = "A6";
        /// <summary>
        /// Ordinal comparison is case-sensitive. Any lookup by these names through ordinal string
        /// equality must match the case exactly as written here.
        /// </summary>
        public const string Abort = "Abort";
        public const string AccessConfigFileLocations = "AccessConfigFileLocations";
        public const string AccessConfigurations = "AccessConfigurations";
        public const string AcknowledgeableNotificationType = "AcknowledgeableNotificationType";
        public const string Active = "Active";
        public const string ActualAcceleration = "ActualAcceleration";
        public const string ActualMode = "ActualMode";
        public const string ActualPosition = "ActualPosition";
        public const string ActualSpeed = "ActualSpeed";
        /// <summary>
        /// Add, AddFileLocationByNodeId, AddFileLocationByPath and AdditionalComponents show that a
        /// shorter value comes before the longer values that begin with it. After
        /// "AddFileLocationBy", 'N' (78) orders before 'P' (80), and "AddF" sorts before "Addi"
        /// because 'F' (70) is below 'i' (105).
        /// </summary>
        public const string Add = "Add";
        public const string AddFileLocationByNodeId = "AddFileLocationByNodeId";
        public const string AddFileLocationByPath = "AddFileLocationByPath";
        public const string AdditionalComponents = "AdditionalComponents";
        public const string AdditionalLoad = "AdditionalLoad";
        public const string AggregationDeviationsCounterType = "AggregationDeviationsCounterType";
        public const string AggregationNumberOfOperationsCounterType = "AggregationNumberOfOperationsCounterType";
        /// <summary>
        /// ApproachingPointInfo is one of several names that also exist in DataTypes in the same
        /// namespace, together with CallStack, Pos, AxisPos, E3Pos, E6Pos, KrlAxis, E3Axis, E6Axis,
        /// LoadData, ModuleCallerStackInfo, ModulePointerInfo, ProgInfo, ProIP, ProModeEnum and
        /// ProStateEnum. Here the value is a string; there it is a uint. The class name has to be
        /// written, and passing one where the other is expected fails to compile.
        /// </summary>
        public const string ApproachingPointInfo = "ApproachingPointInfo";
        public const string ApproachingPointInfoType = "ApproachingPointInfoType";
        public const string AssetId = "AssetId";
        public const string AuxiliaryComponentType = "AuxiliaryComponentType";
        public const string AvailableMemory = "AvailableMemory";
        public const string AverageDeviationsCounterType = "AverageDeviationsCounterType";
        public const string AverageNumberOfOperationsCounterType = "AverageNumberOfOperationsCounterType";
        public const string Axes = "Axes";
        public const string Axis = "Axis";
        public const string AxisMotionProfileEnumeration = "AxisMotionProfileEnumeration";
        /// <summary>
        /// AxisPos and AxisPosType, like Axis/AxisType, Pos/PosType and LoadData/LoadDataType,
        /// appear as pairs in which the second value is the first with "Type" appended. Both
        /// members of a pair are separate strings.
        /// </summary>
        public const string AxisPos = "AxisPos";
        public const string AxisPosType = "AxisPosType";
        public const string AxisType = "AxisType";
        public const string BlockReaction = "BlockReaction";
        public const string BlockType = "BlockType";
        public const string BrakeReleased = "BrakeReleased";
        public const string BreakLock = "BreakLock";
        /// <summary>
        /// CPUFanSpeed sorts before CabinetFanSpeed because in ordinal order the uppercase 'P' (80)
        /// is lower than the lowercase 'a' (97). This is why all-caps prefixes land ahead of
        /// mixed-case words that share their first letter.
        /// </summary>
        public const string CPUFanSpeed = "CPUFanSpeed";
        public const string CabinetFanSpeed = "CabinetFanSpeed";
        public const string CachedLoadingType = "CachedLoadingType";
        public const string CallStack = "CallStack";
        public const string CenterOfMass = "CenterOfMass";
        public const string ChangeLogReference = "ChangeLogReference";
        public const string CheckFunctionAlarmType = "CheckFunctionAlarmType";
        public const string ChunkSize = "ChunkSize";
        public const string ComponentName = "ComponentName";
        public const string ComponentType = "ComponentType";
        public const string Components = "Components";
        /// <summary>
        /// CompressStrategy and CompressionStrategy are two distinct values. "CompressS" orders
        /// before "Compressi" because 'S' (83) is below 'i' (105). A name matched against one of
        /// them never matches the other.
        /// </summary>
        public const string CompressStrategy = "CompressStrategy";
        public const string CompressionStrategy = "CompressionStrategy";
        public const string Config = "Config";
        public const string ConfigurableObjectType = "ConfigurableObjectType";
        public const string Configuration = "Configuration";
        public const string ConfigurationCache = "ConfigurationCache";
        public const string ConfigurationType = "ConfigurationType";
        public const string Confirm = "Confirm";
        public const string Confirmation = "Confirmation";
        public const string ConfirmationStateMachineType = "ConfirmationStateMachineType";
        public const string ConfirmationTimeout = "ConfirmationTimeout";
        public const string ConnectionPointType = "ConnectionPointType";
        public const string ConnectsTo = "ConnectsTo";
        public const string ConnectsToParent = "ConnectsToParent";
        public const string ControllerConnects = "ControllerConnects";
        public const string ControllerType = "ControllerType";
        public const string ControllerUpTime = "ControllerUpTime";
        /// <summary>
        /// Controllers comes after ControllerUpTime, not next to Controls' neighbours, because the
        /// plural 's' (115) is higher than any uppercase letter that follows "Controller" in the
        /// other values.
        /// </summary>
        public const string Controllers = "Controllers";
        public const string Controls = "Controls";
        public const string Count = "Count";
        public const string CountPerSecond = "CountPerSecond";
        public const string CounterValueDataType = "CounterValueDataType";
        public const string CpuUsage = "CpuUsage";
        public const string CreationTime = "CreationTime";
        public const string Current = "Current";
        public const string CurrentMode = "CurrentMode";
        public const string CurrentUser = "CurrentUser";
        public const string CurrentVersion = "CurrentVersion";
        public const string CustomerInfo = "CustomerInfo";
        /// <summary>
        /// DHCPEnabled and DNSServer precede DataSourceDiagnostics for the same ordinal reason: 'H'
        /// (72) and 'N' (78) sort below 'a' (97).
        /// </summary>
        public const string DHCPEnabled = "DHCPEnabled";
        public const string DNSServer = "DNSServer";
        public const string DataSourceDiagnostics = "DataSourceDiagnostics";
        public const string DataSourceDiagnosticsSummaryType = "DataSourceDiagnosticsSummaryType";
        public const string DataSourceDiagnosticsType = "DataSourceDiagnosticsType";
        public const string DaysToPast = "DaysToPast";
        public const string Definitions = "Definitions";
        public const string Delete = "Delete";
        public const string DeleteAfterTransfer = "DeleteAfterTransfer";
        public const string DeleteByNodeId = "DeleteByNodeId";
        public const string DeleteFileLocation = "DeleteFileLocation";
        public const string Description = "Description";
        public const string DeviationDataType = "DeviationDataType";
        public const string DeviationVariableType = "DeviationVariableType";
        public const string DeviceClass = "DeviceClass";
        public const string DeviceFeatures = "DeviceFeatures";
        public const string DeviceHealth = "DeviceHealth";
        public const string DeviceHealthAlarms = "DeviceHealthAlarms";
        public const string DeviceHealthDiagnosticAlarmType = "DeviceHealthDiagnosticAlarmType";
        public const string DeviceHealthEnumeration = "DeviceHealthEnumeration";
        public const string DeviceManual = "DeviceManual";
        public const string DeviceRevision = "DeviceRevision";
        public const string DeviceRootFrame = "DeviceRootFrame";
        public const string DeviceSet = "DeviceSet";
        public const string DeviceTopology = "DeviceTopology";
        public const string DeviceType = "DeviceType";
        public const string DeviceTypeImage = "DeviceTypeImage";
        public const string Diagnosis = "Diagnosis";
        public const string DiagnosticsCounterType = "DiagnosticsCounterType";
        public const string DirectLoadingType = "DirectLoadingType";
        public const string DirectoryId = "DirectoryId";
        public const string DisplayName = "DisplayName";
        public const string Documentation = "Documentation";
        public const string DriveType = "DriveType";
        /// <summary>
        /// DropFolderName is the same text as a parameter name of ITraceStateMachineMethods.Start.
        /// The shown code itself makes no link between the constant and the parameter.
        /// </summary>
        public const string DropFolderName = "DropFolderName";
        /// <summary>
        /// E1 to E6 are interleaved with E3Axis, E3AxisType, E3Pos, E3PosType and their E6 forms,
        /// because sorting is by the full value. "E3" is a prefix of "E3Axis" and so comes first,
        /// and "E3PosType" still sorts before "E4" because '3' (51) is below '4' (52).
        /// </summary>
        public const string E1 = "E1";
        public const string E2 = "E2";
        public const string E3 = "E3";
        public const string E3Axis = "E3Axis";
        public const string E3AxisType = "E3AxisType";
        public const string E3Pos = "E3Pos";
        public const string E3PosType = "E3PosType";
        public const string E4 = "E4";
        public const string E5 = "E5";
        public const string E6 = "E6";
        public const string E6Axis = "E6Axis";
        public const string E6AxisType = "E6AxisType";
        public const string E6Pos = "E6Pos";
        public const string E6PosType = "E6PosType";
        public const string EffectiveLoadRate = "EffectiveLoadRate";
        public const string EmergencyStop = "EmergencyStop";
        public const string EmergencyStopFunctionType = "EmergencyStopFunctionType";
        public const string EmergencyStopFunctions = "EmergencyStopFunctions";
        public const string Enabled = "Enabled";
        public const string EngineeringUnits = "EngineeringUnits";
        public const string Error = "Error";
        public const string ErrorMessage = "ErrorMessage";
        public const string ErrorPerSecond = "ErrorPerSecond";
        /// <summary>
        /// ErrorToIdle, ErrorToRunning, ErrorToWait and the other values of the form
        /// &lt;word&gt;To&lt;word&gt; are built from two names that also exist here as their own
        /// constants. ErrorToIdle, for example, joins Error and Idle, and InstallingToError joins
        /// Installing and Error.
        /// </summary>
        public const string ErrorToIdle = "ErrorToIdle";
        public const string ErrorToRunning = "ErrorToRunning";
        public const string ErrorToWait = "ErrorToWait";
        public const string ExecutionMode = "ExecutionMode";
        public const string ExecutionModeEnumeration = "ExecutionModeEnumeration";
        public const string ExitLock = "ExitLock";
        public const string FailureAlarmType = "FailureAlarmType";
        public const string FallbackVersion = "FallbackVersion";
        public const string FetchResultDataType = "FetchResultDataType";
        public const string FetchTransferResultData = "FetchTransferResultData";
        public const string FileLocationType = "FileLocationType";
        public const string FileName = "FileName";
        public const string FileResultStateMachineType = "FileResultStateMachineType";
        public const string FileSystem = "FileSystem";
        public const string FileSystemLoadingType = "FileSystemLoadingType";
        public const string FileTransfer = "FileTransfer";
        public const string FileVersion = "FileVersion";
        public const string Flags = "Flags";
        public const string FlangeLoad = "FlangeLoad";
        public const string FreeSpace = "FreeSpace";
        public const string FunctionalGroupType = "FunctionalGroupType";
        public const string GearRatio = "GearRatio";
        public const string GearType = "GearType";
        public const string GetUpdateBehavior = "GetUpdateBehavior";
        public const string HardwareRevision = "HardwareRevision";
        public const string HasSafetyStates = "HasSafetyStates";
        public const string HasSlave = "HasSlave";
        public const string Hash = "Hash";
        public const string HashAlgorithm = "HashAlgorithm";
        public const string Histogram = "Histogram";
        public const string HistogramBinDataTyp = "HistogramBinDataTyp";
        public const string HistogramBinNumber = "HistogramBinNumber";
        public const string HistogramRange = "HistogramRange";
        public const string Histograms = "Histograms";
        public const string HostName = "HostName";
        /// <summary>
        /// Names that start with "I" followed by an uppercase letter, such as IDeviceHealthType or
        /// IVendorNameplateType, sort before Id and Identification. The second character of those
        /// names ('D' = 68, 'V' = 86) is lower than 'd' (100).
        /// </summary>
        public const string IDeviceHealthType = "IDeviceHealthType";
        public const string IMachineTagNameplateType = "IMachineTagNameplateType";
        public const string IMachineVendorNameplateType = "IMachineVendorNameplateType";
        public const string IMachineryItemVendorNameplateType = "IMachineryItemVendorNameplateType";
        public const string ISupportInfoType = "ISupportInfoType";
        public const string ITagNameplateType = "ITagNameplateType";
        public const string IVendorNameplateType = "IVendorNameplateType";
        public const string Id = "Id";
        public const string Identification = "Identification";
        /// <summary>
        /// Idle, IdleTime, IdleToInstalling and IdleToPreparing share the prefix "Idle". "IdleTi"
        /// sorts before "IdleTo" because 'i' (105) is below 'o' (111).
        /// </summary>
        public const string Idle = "Idle";
        public const string IdleTime = "IdleTime";
        public const string IdleToInstalling = "IdleToInstalling";
        public const string IdleToPreparing = "IdleToPreparing";
        public const string ImageSet = "ImageSet";
        public const string InControl = "InControl";
        public const string Inertia = "Inertia";
        public const string Init = "Init";
        public const string InitLock = "InitLock";
        public const string InitToRunning = "InitToRunning";
        public const string InitToWait = "InitToWait";
        public const string InitialOperationDate = "InitialOperationDate";
        public const string InputArguments = "InputArguments";
        public const string InputVoltage = "InputVoltage";
        public const string InstallFiles = "InstallFiles";
        public const string InstallSoftwarePackage = "InstallSoftwarePackage";
        public const string Installation = "Installation";
        public const string InstallationDate = "InstallationDate";
        public const string InstallationDelay = "InstallationDelay";
        public const string InstallationStateMachineType = "InstallationStateMachineType";
        public const string InstalledIntegrated = "InstalledIntegrated";
        public const string Installing = "Installing";
        public const string InstallingToError = "InstallingToError";
        public const string InstallingToIdle = "InstallingToIdle";
        public const string IntegrationInfoType = "IntegrationInfoType";
        public const string Interrupt = "Interrupt";
        public const string IpAddress = "IpAddress";
        public const string IsConnectedTo = "IsConnectedTo";
        public const string IsDrivenBy = "IsDrivenBy";
        public const string IsInput = "IsInput";
        public const string IsOnline = "IsOnline";
        /// <summary>
        /// KRC and Krc are different strings that differ only in letter case, so any ordinal or
        /// case-sensitive comparison keeps them apart. They sit apart because 'R' (82) orders
        /// before 'r' (114), which places the whole KRCDiag group between them.
        /// </summary>
        public const string KRC = "KRC";
        public const string KRCDiag = "KRCDiag";
        public const string KRCDiagResultTransitionEventType = "KRCDiagResultTransitionEventType";
        public const string KRCDiagStateMachineType = "KRCDiagStateMachineType";
        public const string Krc = "Krc";
        public const string KrlAxis = "KrlAxis";
        public const string KrlAxisType = "KrlAxisType";
        /// <summary>
        /// UaLandaliaRobotics_XmlSchema is one of the two entries in this list whose value is not
        /// its identifier. Its value is the same text as this code's C# namespace, and it is placed
        /// by that value, between KrlAxisType and LandaliaFileType, because the '.' (46) sorts
        /// before 'F' (70).
        /// </summary>
        public const string UaLandaliaRobotics_XmlSchema = "Landalia.UaLandaliaRobotics";
        public const string LandaliaFileType = "LandaliaFileType";
        public const string LandaliaSoftwareType = "LandaliaSoftwareType";
        public const string LastWriteTime = "LastWriteTime";
        public const string Length = "Length";
        public const string Level = "Level";
        public const string Line = "Line";
        public const string LoadData = "LoadData";
        public const string LoadDataType = "LoadDataType";
        public const string LoadType = "LoadType";
        public const string Loading = "Loading";
        public const string Location = "Location";
        public const string Lock = "Lock";
        public const string Locked = "Locked";
        public const string LockingClient = "LockingClient";
        public const string LockingServicesType = "LockingServicesType";
        public const string LockingUser = "LockingUser";
        public const string LogFiles = "LogFiles";
        public const string MacAddress = "MacAddress";
        public const string MachineComponentsType = "MachineComponentsType";
        public const string MachineIdentificationType = "MachineIdentificationType";
        public const string MachineryComponentIdentificationType = "MachineryComponentIdentificationType";
        public const string MachineryItemIdentificationType = "MachineryItemIdentificationType";
        public const string Machines = "Machines";
        public const string MaintenanceRequiredAlarmType = "MaintenanceRequiredAlarmType";
        public const string Manufacturer = "Manufacturer";
        public const string ManufacturerUri = "ManufacturerUri";
        public const string Mass = "Mass";
        public const string Max = "Max";
        public const string MaxInactiveLockTime = "MaxInactiveLockTime";
        public const string Mean = "Mean";
        public const string MeasurementTime = "MeasurementTime";
        public const string Memory = "Memory";
        public const string MethodSet = "MethodSet";
        public const string Min = "Min";
        public const string Model = "Model";
        public const string Module = "Module";
        public const string ModuleCallerStackInfo = "ModuleCallerStackInfo";
        public const string ModuleCallerStackInfoType = "ModuleCallerStackInfoType";
        public const string ModuleName = "ModuleName";
        public const string ModulePointerInfo = "ModulePointerInfo";
        public const string ModulePointerInfoType = "ModulePointerInfoType";
        public const string MonthOfConstruction = "MonthOfConstruction";
        public const string MotionDeviceCategory = "MotionDeviceCategory";
        public const string MotionDeviceCategoryEnumeration = "MotionDeviceCategoryEnumeration";
        public const string MotionDeviceSystem = "MotionDeviceSystem";
        public const string MotionDeviceSystemType = "MotionDeviceSystemType";
        public const string MotionDeviceType = "MotionDeviceType";
        public const string MotionDevices = "MotionDevices";
        public const string MotionProfile = "MotionProfile";
        public const string MotorTemperature = "MotorTemperature";
        public const string MotorType = "MotorType";
        public const string Moves = "Moves";
        public const string Name = "Name";
        public const string NetworkAddress = "NetworkAddress";
        public const string NetworkConnectionPointType = "NetworkConnectionPointType";
        public const string NetworkSet = "NetworkSet";
        public const string NetworkType = "NetworkType";
        public const string NormalMode = "NormalMode";
        public const string NotWaitingForConfirm = "NotWaitingForConfirm";
        /// <summary>
        /// NotWaitingForConfirmToWaitingForConfirm joins NotWaitingForConfirm and
        /// WaitingForConfirm. The reverse join is a separate constant further down, so each
        /// direction has its own string.
        /// </summary>
        public const string NotWaitingForConfirmToWaitingForConfirm = "NotWaitingForConfirmToWaitingForConfirm";
        public const string NotWaitingForPowerCycle = "NotWaitingForPowerCycle";
        /// <summary>
        /// NotWaitingForPowerCycleToWaitingForPowerCycle follows the same pattern with the
        /// PowerCycle names. Its reverse, WaitingForPowerCycleToNotWaitingForPowerCycle, is
        /// likewise its own constant.
        /// </summary>
        public const string NotWaitingForPowerCycleToWaitingForPowerCycle = "NotWaitingForPowerCycleToWaitingForPowerCycle";
        public const string NotificationCategory = "NotificationCategory";
        public const string NotificationConditionType = "NotificationConditionType";
        public const string NotificationId = "NotificationId";
        public const string NotificationType = "NotificationType";
        public const string NumberOfOperationsDataType = "NumberOfOperationsDataType";
        public const string NumberOfOperationsVariableType = "NumberOfOperationsVariableType";
        public const string OffSpecAlarmType = "OffSpecAlarmType";
        public const string OnPath = "OnPath";
        public const string OnlineAccess = "OnlineAccess";
        /// <summary>
        /// OpcUaRobotics_XmlSchema is the other entry whose value is not its identifier. It is a
        /// dotted string that sorts after OnlineAccess and before OpenPorts, because "Opc" precedes
        /// "Ope" ('c' = 99 is below 'e' = 101).
        /// </summary>
        public const string OpcUaRobotics_XmlSchema = "Opc.Ua.Robotics";
        public const string OpenPorts = "OpenPorts";
        public const string OperatingSystemType = "OperatingSystemType";
        public const string OperatingSystems = "OperatingSystems";
        public const string OperationalMode = "OperationalMode";
        public const string OperationalModeEnumeration = "OperationalModeEnumeration";
        /// <summary>
        /// PID and ParentPID are separate values. PID sorts ahead of PackageLoadingType because the
        /// uppercase 'I' (73) is lower than 'a' (97).
        /// </summary>
        public const string PID = "PID";
        public const string PackageLoadingType = "PackageLoadingType";
        public const string Parameter = "Parameter";
        public const string ParameterResultDataType = "ParameterResultDataType";
        public const string ParameterSet = "ParameterSet";
        public const string Parameters = "Parameters";
        public const string ParentPID = "ParentPID";
        public const string PartitionInformation = "PartitionInformation";
        public const string PartitionInformationType = "PartitionInformationType";
        public const string Partitions = "Partitions";
        public const string PatchIdentifiers = "PatchIdentifiers";
        public const string PendingVersion = "PendingVersion";
        public const string PercentComplete = "PercentComplete";
        public const string PermittedMode = "PermittedMode";
        public const string Pitch = "Pitch";
        public const string Pointer = "Pointer";
        public const string Pos = "Pos";
        public const string PosType = "PosType";
        public const string PowerCycle = "PowerCycle";
        public const string PowerCycleStateMachineType = "PowerCycleStateMachineType";
        public const string PowerTrainType = "PowerTrainType";
        public const string PowerTrains = "PowerTrains";
        public const string Prepare = "Prepare";
        public const string PrepareForUpdate = "PrepareForUpdate";
        public const string PrepareForUpdateStateMachineType = "PrepareForUpdateStateMachineType";
        /// <summary>
        /// PreparedForUpdate and Preparing both exist, as do the joins built from them, such as
        /// PreparedForUpdateToResuming and PreparingToPreparedForUpdate. "Prepared" sorts before
        /// "Preparing" because 'e' (101) is below 'i' (105).
        /// </summary>
        public const string PreparedForUpdate = "PreparedForUpdate";
        public const string PreparedForUpdateToResuming = "PreparedForUpdateToResuming";
        public const string Preparing = "Preparing";
        public const string PreparingToIdle = "PreparingToIdle";
        public const string PreparingToPreparedForUpdate = "PreparingToPreparedForUpdate";
        /// <summary>
        /// ProIP, ProModeEnum and ProStateEnum come before ProcessData because their fourth
        /// characters are uppercase, and 'I', 'M' and 'S' all sort below the 'c' of "Proc".
        /// </summary>
        public const string ProIP = "ProIP";
        public const string ProModeEnum = "ProModeEnum";
        public const string ProStateEnum = "ProStateEnum";
        public const string ProcessData = "ProcessData";
        public const string ProcessResource = "ProcessResource";
        public const string ProcessResourceType = "ProcessResourceType";
        public const string Processes = "Processes";
        public const string ProductCode = "ProductCode";
        public const string ProductInstanceUri = "ProductInstanceUri";
        public const string ProductName = "ProductName";
        public const string ProductVersion = "ProductVersion";
        public const string ProgInfo = "ProgInfo";
        public const string ProtectiveStop = "ProtectiveStop";
        public const string ProtectiveStopFunctionType = "ProtectiveStopFunctionType";
        public const string ProtectiveStopFunctions = "ProtectiveStopFunctions";
        public const string ProtocolSupport = "ProtocolSupport";
        public const string ProtocolType = "ProtocolType";
        public const string PubSubConfigFileLocations = "PubSubConfigFileLocations";
        public const string PubSubConfigurations = "PubSubConfigurations";
        public const string PublishedFilesDataType = "PublishedFilesDataType";
        public const string PublishedFilesType = "PublishedFilesType";
        public const string PublishedHistoricalEventsDataType = "PublishedHistoricalEventsDataType";
        public const string PublishedHistoricalEventsType = "PublishedHistoricalEventsType";
        public const string PublishedTriggeredFilesDataType = "PublishedTriggeredFilesDataType";
        public const string PublishedTriggeredFilesType = "PublishedTriggeredFilesType";
        public const string RawValue = "RawValue";
        public const string ReleaseDate = "ReleaseDate";
        public const string RemainingLockTime = "RemainingLockTime";
        public const string RenewLock = "RenewLock";
        public const string Requires = "Requires";
        public const string Reset = "Reset";
        public const string Result = "Result";
        public const string ResultId = "ResultId";
        public const string ResultToRunning = "ResultToRunning";
        public const string ResultToWait = "ResultToWait";
        public const string ResultTransitionEventType = "ResultTransitionEventType";
        public const string Resume = "Resume";
        public const string Resuming = "Resuming";
        public const string ResumingToIdle = "ResumingToIdle";
        public const string RetryCount = "RetryCount";
        public const string RetryDelay = "RetryDelay";
        public const string RevisionCounter = "RevisionCounter";
        public const string Running = "Running";
        public const string RunningToError = "RunningToError";
        public const string RunningToResult = "RunningToResult";
        public const string SafetyStateType = "SafetyStateType";
        public const string SafetyStates = "SafetyStates";
        public const string SecurityUpdate = "SecurityUpdate";
        public const string SerialNumber = "SerialNumber";
        public const string ServiceResource = "ServiceResource";
        public const string ServiceResourceType = "ServiceResourceType";
        public const string Services = "Services";
        public const string SignalAnalogVariableType = "SignalAnalogVariableType";
        public const string SignalBinaryVariableType = "SignalBinaryVariableType";
        public const string SignalDigitalVariableType = "SignalDigitalVariableType";
        public const string SignalVariableType = "SignalVariableType";
        public const string Size = "Size";
        public const string SmartAttribute = "SmartAttribute";
        public const string SmartAttributeFlags = "SmartAttributeFlags";
        public const string SmartAttributeType = "SmartAttributeType";
        public const string SocketName = "SocketName";
        public const string Software = "Software";
        public const string SoftwareLoadingType = "SoftwareLoadingType";
        public const string SoftwareRevision = "SoftwareRevision";
        public const string SoftwareType = "SoftwareType";
        public const string SoftwareUpdateType = "SoftwareUpdateType";
        public const string SoftwareVersionFileType = "SoftwareVersionFileType";
        public const string SoftwareVersionType = "SoftwareVersionType";
        public const string SpeedOverride = "SpeedOverride";
        public const string StandardGateway = "StandardGateway";
        /// <summary>
        /// Start, Stop and Trigger are the same text as the method names declared by
        /// ITraceStateMachineMethods; Start is also declared by IKRCDiagStateMachineMethods. Each
        /// constant here is only a string, and nothing in the shown code ties it to those methods.
        /// </summary>
        public const string Start = "Start";
        public const string StartIndex = "StartIndex";
        public const string StartTime = "StartTime";
        public const string StartType = "StartType";
        public const string StartUpTime = "StartUpTime";
        public const string State = "State";
        /// <summary>
        /// State, StateMachineId and Status sort in that order because "State" is a prefix of
        /// "StateMachineId" and 'e' (101) is below 'u' (117). StdDeviation follows because 'd'
        /// (100) is higher than the 'a' (97) of "Sta".
        /// </summary>
        public const string StateMachineId = "StateMachineId";
        public const string Status = "Status";
        public const string StdDeviation = "StdDeviation";
        public const string Stop = "Stop";
        public const string StopReaction = "StopReaction";
        public const string SubNetMask = "SubNetMask";
        public const string SupportedTypes = "SupportedTypes";
        public const string SystemProcesses = "SystemProcesses";
        public const string TargetMode = "TargetMode";
        public const string TaskControlType = "TaskControlType";
        public const string TaskControls = "TaskControls";
        public const string TaskProgramLoaded = "TaskProgramLoaded";
        public const string TaskProgramName = "TaskProgramName";
        public const string Temperature = "Temperature";
        public const string Threshold = "Threshold";
        public const string ToolCenterPoint = "ToolCenterPoint";
        public const string ToolCoordinateSystem = "ToolCoordinateSystem";
        public const string ToolMountingPosition = "ToolMountingPosition";
        public const string TopologyElementType = "TopologyElementType";
        public const string TotalCpuUsage = "TotalCpuUsage";
        public const string TotalEnergyConsumption = "TotalEnergyConsumption";
        public const string TotalMemoryUse = "TotalMemoryUse";
        public const string TotalPowerOnTime = "TotalPowerOnTime";
        public const string Trace = "Trace";
        public const string TraceResultTransitionEventType = "TraceResultTransitionEventType";
        public const string TraceStateMachineType = "TraceStateMachineType";
        public const string Traces = "Traces";
        public const string TransferFromDevice = "TransferFromDevice";
        public const string TransferResultDataDataType = "TransferResultDataDataType";
        public const string TransferResultErrorDataType = "TransferResultErrorDataType";
        public const string TransferServicesType = "TransferServicesType";
        public const string TransferToDevice = "TransferToDevice";
        public const string TranslationKey = "TranslationKey";
        public const string TransmissionInterval = "TransmissionInterval";
        public const string TransmitAtLeastOnce = "TransmitAtLeastOnce";
        public const string TransmitOnlyChanges = "TransmitOnlyChanges";
        public const string TransmitOnlyNewestFile = "TransmitOnlyNewestFile";
        public const string Trigger = "Trigger";
        public const string TriggerInterval = "TriggerInterval";
        public const string TriggerMethodId = "TriggerMethodId";
        public const string Triggered = "Triggered";
        public const string TriggeredToInit = "TriggeredToInit";
        public const string TriggeredToWriting = "TriggeredToWriting";
        public const string Turn = "Turn";
        public const string UIElement = "UIElement";
        public const string UIElementType = "UIElementType";
        /// <summary>
        /// USER and User are distinct values that differ only in case. USER sorts ahead of
        /// UpdateBehavior because 'S' (83) is below 'p' (112), while User comes after UpsState
        /// because "Up" precedes "Us".
        /// </summary>
        public const string USER = "USER";
        public const string UpdateBehavior = "UpdateBehavior";
        public const string UpdateKey = "UpdateKey";
        public const string UpdateStatus = "UpdateStatus";
        public const string UpsState = "UpsState";
        public const string User = "User";
        public const string UserType = "UserType";
        public const string ValidateFiles = "ValidateFiles";
        public const string Value = "Value";
        /// <summary>
        /// VariableIdentifier ends in "Identifier" but is plain text, unlike the angle-bracketed
        /// values in the region at the top. It sorts before VariablesFolderType because 'I' (73) is
        /// below 's' (115).
        /// </summary>
        public const string VariableIdentifier = "VariableIdentifier";
        public const string VariablesFolderType = "VariablesFolderType";
        public const string Variance = "Variance";
        public const string VendorErrorCode = "VendorErrorCode";
        public const string Visible = "Visible";
        public const string VolumeLabel = "VolumeLabel";
        /// <summary>
        /// Wait and the joins WaitToError, WaitToInit, WaitToTriggered and WaitToWriting sort
        /// before WaitingForConfirm. After "Wait", 'T' (84) is below 'i' (105).
        /// </summary>
        public const string Wait = "Wait";
        public const string WaitToError = "WaitToError";
        public const string WaitToInit = "WaitToInit";
        public const string WaitToTriggered = "WaitToTriggered";
        public const string WaitToWriting = "WaitToWriting";
        public const string WaitingForConfirm = "WaitingForConfirm";
        public const string WaitingForConfirmToNotWaitingForConfirm = "WaitingForConfirmToNotWaitingForConfirm";
        public const string WaitingForPowerCycle = "WaitingForPowerCycle";
        public const string WaitingForPowerCycleToNotWaitingForPowerCycle = "WaitingForPowerCycleToNotWaitingForPowerCycle";
        public const string WindowSize = "WindowSize";
        public const string WorkpieceBaseFrame = "WorkpieceBaseFrame";
        /// <summary>
        /// WorkpieceBaseFrame precedes Worst because "Work" sorts before "Wors" ('k' = 107 is below
        /// 's' = 115). WriteBlockSize follows because 'r' (114) is above 'o' (111).
        /// </summary>
        public const string Worst = "Worst";
        public const string WriteBlockSize = "WriteBlockSize";
        public const string WriteTimeout = "WriteTimeout";
        public const string Writing = "Writing";
        public const string WritingToError = "WritingToError";
        public const string WritingToResult = "WritingToResult";
        public const string YearOfConstruction = "YearOfConstruction";
        /// <summary>
        /// The values from here to the end are namespace URI strings rather than node names, and
        /// none of them equals its identifier. They come last in the ordinal order because they
        /// begin with a lowercase 'h' (104), which sorts after the uppercase first letters used
        /// throughout the list.
        /// </summary>
        public const string KUKAMANAGEMENTNamespaceMetadata = "http://landalia.com/UA/Management/";
        public const string KUKAROBOTICSNamespaceMetadata = "http://landalia.com/UA/Robotics/";
        public const string OPCUADINamespaceMetadata = "http://opcfoundation.org/UA/DI/";
        /// <summary>
        /// Unlike its neighbours, which end in NamespaceMetadata, this identifier is its own URI
        /// value with each ':', '/' and '.' replaced by '_'. Renaming it changes every reference to
        /// it, but not the value.
        /// </summary>
        public const string http___opcfoundation_org_UA_Machinery_ = "http://opcfoundation.org/UA/Machinery/";
        /// <summary>
        /// OPCUAROBOTICSNamespaceMetadata holds a URI, while OpcUaRobotics_XmlSchema holds a dotted
        /// name. The two are different strings and cannot stand in for each other in a comparison.
        /// </summary>
        public const string OPCUAROBOTICSNamespaceMetadata = "http://opcfoundation.org/UA/Robotics/";
    }
}
