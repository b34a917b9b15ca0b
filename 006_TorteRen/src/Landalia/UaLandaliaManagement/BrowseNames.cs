/*
 * Holds the string browse names of the nodes in the management information model, as compile-time
 * constants, together with some names from the Device Integration and Robotics models it uses. The
 * other classes in this namespace hold the numeric identifiers for the same items, and entries
 * match by name: CompressionStrategy here goes with DataTypes.CompressionStrategy (15703) there.
 * OPC UA compares browse names exactly and case-sensitively, so each value must equal the name in
 * the model character for character. Each member is const, so C# copies its value into every
 * assembly that reads it, and a changed value reaches those callers only after they are rebuilt.
 * The class keeps no state, and call order does not matter.
 */
namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// Defines constants for all of the standard browse names of the information model.
    /// </summary>
    public static class BrowseNames	
    {   
        /// <summary>
        /// By the OPC UA modelling rules, a browse name in angle brackets is declared once on a
        /// type, and each instance created from it gets its own name. A search for this exact text
        /// under an instance therefore finds nothing. The bracketed entries through SubFolder come
        /// before the plain names because '&lt;' sorts before any letter in ordinal order.
        /// </summary>
        public const string AdditionalComponentIdentifier = "<AdditionalComponentIdentifier>";

        public const string AxisIdentifier = "<AxisIdentifier>";

        public const string CPIdentifier = "<CPIdentifier>";

        public const string ComponentIdentifier = "<ComponentIdentifier>";

        public const string ControllerIdentifier = "<ControllerIdentifier>";

        /// <summary>
        /// Objects.DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier (15475) carries
        /// this name under DataSourceDiagnosticsSummaryType, which is ObjectType 1050.
        /// </summary>
        public const string DataSourceDiagnosticsIdentifier = "<DataSourceDiagnosticsIdentifier>";

        /// <summary>
        /// Objects.DataSourceDiagnosticsType_DiagnosticsCounterIdentifier (15583) carries this name
        /// under DataSourceDiagnosticsType, which is ObjectType 1051.
        /// </summary>
        public const string DiagnosticsCounterIdentifier = "<DiagnosticsCounterIdentifier>";

        public const string DocumentIdentifier = "<DocumentIdentifier>";

        public const string DriveIdentifier = "<DriveIdentifier>";

        public const string EmergencyStopFunctionIdentifier = "<EmergencyStopFunctionIdentifier>";

        /// <summary>
        /// Objects.ConfigurationType_FileLocationTypeIdentifier (15407) has this name under
        /// ConfigurationType (1006). Its methods 15408, 15411 and 15414 use the
        /// AddFileLocationByPath, AddFileLocationByNodeId and DeleteFileLocation names defined
        /// further down.
        /// </summary>
        public const string FileLocationTypeIdentifier = "<FileLocationTypeIdentifier>";

        public const string GearIdentifier = "<GearIdentifier>";

        public const string GroupIdentifier = "<GroupIdentifier>";

        public const string ImageIdentifier = "<ImageIdentifier>";

        public const string MethodIdentifier = "<MethodIdentifier>";

        public const string MotionDeviceIdentifier = "<MotionDeviceIdentifier>";

        public const string MotorIdentifier = "<MotorIdentifier>";

        public const string NetworkIdentifier = "<NetworkIdentifier>";

        public const string ObjectIdentifier = "<ObjectIdentifier>";

        public const string ParameterIdentifier = "<ParameterIdentifier>";

        public const string PowerTrainIdentifier = "<PowerTrainIdentifier>";

        public const string ProfileIdentifier = "<ProfileIdentifier>";

        public const string ProtectiveStopFunctionIdentifier = "<ProtectiveStopFunctionIdentifier>";

        public const string ProtocolSupportIdentifier = "<ProtocolSupportIdentifier>";

        public const string SafetyStateIdentifier = "<SafetyStateIdentifier>";

        public const string SafetyStatesIdentifier = "<SafetyStatesIdentifier>";

        public const string SoftwareIdentifier = "<SoftwareIdentifier>";

        /// <summary>
        /// Objects.VariablesFolderType_SubFolder (15814) carries this name under
        /// VariablesFolderType (1003). This is the last bracketed entry, and the plain names begin
        /// after it.
        /// </summary>
        public const string SubFolder = "<SubFolder>";

        public const string TaskControlIdentifier = "<TaskControlIdentifier>";

        /// <summary>
        /// This object is Objects.Configuration_AccessConfigFileLocations (6100), a direct child of
        /// Configuration (5000). Configuration also holds PubSubConfigFileLocations (6101) and,
        /// under ConfigurationCache (5100), AccessConfigurations (5101) and PubSubConfigurations
        /// (5102).
        /// </summary>
        public const string AccessConfigFileLocations = "AccessConfigFileLocations";

        public const string AccessConfigurations = "AccessConfigurations";

        public const string Active = "Active";

        public const string ActualAcceleration = "ActualAcceleration";

        public const string ActualMode = "ActualMode";

        public const string ActualPosition = "ActualPosition";

        public const string ActualSpeed = "ActualSpeed";

        /// <summary>
        /// This name, AddFileLocationByPath and DeleteFileLocation are the three calls that
        /// IFileLocationMethods handles, and each handler returns a StatusCode. The same browse
        /// name is used by several method nodes with different numbers. For this name they are
        /// 15383 under FileLocationType, 15411 under the ConfigurationType declaration, 15816 under
        /// AccessConfigFileLocations and 15848 under PubSubConfigFileLocations.
        /// </summary>
        public const string AddFileLocationByNodeId = "AddFileLocationByNodeId";

        public const string AddFileLocationByPath = "AddFileLocationByPath";

        public const string AdditionalComponents = "AdditionalComponents";

        public const string AdditionalLoad = "AdditionalLoad";

        /// <summary>
        /// This type and the three counter types after it are ObjectTypes 1053 to 1056. Of the
        /// four, only the two Aggregation types have a Reset method in Methods: 15604 and 15614.
        /// </summary>
        public const string AggregationDeviationsCounterType = "AggregationDeviationsCounterType";

        public const string AggregationNumberOfOperationsCounterType = "AggregationNumberOfOperationsCounterType";

        public const string AssetId = "AssetId";

        public const string AuxiliaryComponentType = "AuxiliaryComponentType";

        public const string AvailableMemory = "AvailableMemory";

        public const string AverageDeviationsCounterType = "AverageDeviationsCounterType";

        public const string AverageNumberOfOperationsCounterType = "AverageNumberOfOperationsCounterType";

        public const string Axes = "Axes";

        public const string AxisMotionProfileEnumeration = "AxisMotionProfileEnumeration";

        public const string AxisType = "AxisType";

        public const string BlockType = "BlockType";

        public const string BrakeReleased = "BrakeReleased";

        public const string BreakLock = "BreakLock";

        /// <summary>
        /// From here the plain names run in ordinal, case-sensitive order. CPUFanSpeed therefore
        /// comes before CabinetFanSpeed, because 'P' (0x50) sorts below 'a' (0x61). Likewise
        /// HasSlave comes before HashAlgorithm and OnPath before OnlineAccess. Inserting new names
        /// by the same rule keeps the list easy to scan.
        /// </summary>
        public const string CPUFanSpeed = "CPUFanSpeed";

        public const string CabinetFanSpeed = "CabinetFanSpeed";

        public const string CenterOfMass = "CenterOfMass";

        public const string CheckFunctionAlarmType = "CheckFunctionAlarmType";

        public const string ChunkSize = "ChunkSize";

        public const string ComponentName = "ComponentName";

        public const string ComponentType = "ComponentType";

        public const string Components = "Components";

        /// <summary>
        /// This name and CompressionStrategy below differ only by "ion" and name different things.
        /// CompressionStrategy is the one that matches DataTypes.CompressionStrategy (15703) and
        /// the CompressionStrategy enum, whose None, Auto, Never and Always are 0 to 3. Because
        /// lookups are exact, taking the wrong one of the pair finds another node or none.
        /// </summary>
        public const string CompressStrategy = "CompressStrategy";

        public const string CompressionStrategy = "CompressionStrategy";

        public const string ConfigurableObjectType = "ConfigurableObjectType";

        /// <summary>
        /// This is the name of Objects.Configuration (5000), whose type is presumably
        /// ConfigurationType (ObjectType 1006).
        /// </summary>
        public const string Configuration = "Configuration";

        public const string ConfigurationCache = "ConfigurationCache";

        public const string ConfigurationType = "ConfigurationType";

        public const string ConnectionPointType = "ConnectionPointType";

        public const string ConnectsTo = "ConnectsTo";

        public const string ConnectsToParent = "ConnectsToParent";

        public const string ControllerType = "ControllerType";

        public const string Controllers = "Controllers";

        public const string Controls = "Controls";

        public const string Count = "Count";

        public const string CountPerSecond = "CountPerSecond";

        /// <summary>
        /// CounterValueDataType is DataType 15697, with binary, XML and JSON encoding objects
        /// 15712, 15760 and 15808. In every encoding triple in Objects, the XML identifier is 48
        /// above the binary one and the JSON identifier is 96 above it. The two enumerations,
        /// CompressionStrategy and SmartAttributeFlags, have no encoding objects there.
        /// </summary>
        public const string CounterValueDataType = "CounterValueDataType";

        public const string CpuUsage = "CpuUsage";

        public const string CreationTime = "CreationTime";

        public const string Current = "Current";

        public const string CurrentUser = "CurrentUser";

        /// <summary>
        /// DataSourceDiagnostics is Objects 6000. The two type names after it are ObjectTypes 1050
        /// and 1051.
        /// </summary>
        public const string DataSourceDiagnostics = "DataSourceDiagnostics";

        public const string DataSourceDiagnosticsSummaryType = "DataSourceDiagnosticsSummaryType";

        public const string DataSourceDiagnosticsType = "DataSourceDiagnosticsType";

        public const string DaysToPast = "DaysToPast";

        public const string DeleteAfterTransfer = "DeleteAfterTransfer";

        public const string DeleteFileLocation = "DeleteFileLocation";

        public const string Description = "Description";

        /// <summary>
        /// The DataType suffix names DataType 15699, while DeviationVariableType below is
        /// VariableType 15680. The same split holds for NumberOfOperationsDataType (15698) and
        /// NumberOfOperationsVariableType (15674).
        /// </summary>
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

        public const string DeviceSet = "DeviceSet";

        public const string DeviceTopology = "DeviceTopology";

        public const string DeviceType = "DeviceType";

        public const string DeviceTypeImage = "DeviceTypeImage";

        /// <summary>
        /// DiagnosticsCounterType is ObjectType 1052. The numbering sits right between the two
        /// DataSource diagnostics types and the four counter types 1053 to 1056.
        /// </summary>
        public const string DiagnosticsCounterType = "DiagnosticsCounterType";

        public const string DirectoryId = "DirectoryId";

        public const string DisplayName = "DisplayName";

        public const string Documentation = "Documentation";

        public const string DriveType = "DriveType";

        public const string EffectiveLoadRate = "EffectiveLoadRate";

        public const string EmergencyStop = "EmergencyStop";

        public const string EmergencyStopFunctionType = "EmergencyStopFunctionType";

        public const string EmergencyStopFunctions = "EmergencyStopFunctions";

        public const string Enabled = "Enabled";

        public const string EngineeringUnits = "EngineeringUnits";

        public const string Error = "Error";

        public const string ErrorPerSecond = "ErrorPerSecond";

        public const string ExecutionMode = "ExecutionMode";

        public const string ExecutionModeEnumeration = "ExecutionModeEnumeration";

        public const string ExitLock = "ExitLock";

        public const string FailureAlarmType = "FailureAlarmType";

        public const string FetchResultDataType = "FetchResultDataType";

        public const string FetchTransferResultData = "FetchTransferResultData";

        public const string FileLocationType = "FileLocationType";

        public const string FileName = "FileName";

        public const string FileSystem = "FileSystem";

        public const string FileVersion = "FileVersion";

        public const string Flags = "Flags";

        public const string FlangeLoad = "FlangeLoad";

        public const string FreeSpace = "FreeSpace";

        public const string FunctionalGroupType = "FunctionalGroupType";

        public const string GearRatio = "GearRatio";

        public const string GearType = "GearType";

        public const string HardwareRevision = "HardwareRevision";

        public const string HasSafetyStates = "HasSafetyStates";

        public const string HasSlave = "HasSlave";

        public const string HashAlgorithm = "HashAlgorithm";

        public const string Histogram = "Histogram";

        /// <summary>
        /// DataTypes (15700) and the encoding objects 15715, 15763 and 15811 use this same
        /// spelling, ending in "Typ". The string has to keep it exactly for a lookup to reach those
        /// nodes.
        /// </summary>
        public const string HistogramBinDataTyp = "HistogramBinDataTyp";

        public const string HistogramBinNumber = "HistogramBinNumber";

        public const string HistogramRange = "HistogramRange";

        public const string IDeviceHealthType = "IDeviceHealthType";

        public const string ISupportInfoType = "ISupportInfoType";

        public const string ITagNameplateType = "ITagNameplateType";

        public const string IVendorNameplateType = "IVendorNameplateType";

        public const string Id = "Id";

        public const string Identification = "Identification";

        public const string IdleTime = "IdleTime";

        public const string ImageSet = "ImageSet";

        public const string InControl = "InControl";

        public const string Inertia = "Inertia";

        public const string InitLock = "InitLock";

        public const string InputArguments = "InputArguments";

        public const string InputVoltage = "InputVoltage";

        public const string InstallationDate = "InstallationDate";

        public const string InstalledIntegrated = "InstalledIntegrated";

        public const string IsConnectedTo = "IsConnectedTo";

        public const string IsDrivenBy = "IsDrivenBy";

        public const string IsOnline = "IsOnline";

        /// <summary>
        /// This is a model or schema name, not a namespace URI. The URI for this model is
        /// Namespaces.UaLandaliaManagement.
        /// </summary>
        public const string UaLandaliaManagement_XmlSchema = "Landalia.UaLandaliaManagement";

        /// <summary>
        /// LandaliaFileType is ObjectType 1002. LandaliaSoftwareType below is 1004, and
        /// OperatingSystemType is 1001.
        /// </summary>
        public const string LandaliaFileType = "LandaliaFileType";

        public const string LandaliaSoftwareType = "LandaliaSoftwareType";

        public const string LastWriteTime = "LastWriteTime";

        public const string Level = "Level";

        public const string LoadType = "LoadType";

        public const string Lock = "Lock";

        public const string Locked = "Locked";

        public const string LockingClient = "LockingClient";

        public const string LockingServicesType = "LockingServicesType";

        public const string LockingUser = "LockingUser";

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

        public const string ModuleName = "ModuleName";

        public const string MotionDeviceCategory = "MotionDeviceCategory";

        public const string MotionDeviceCategoryEnumeration = "MotionDeviceCategoryEnumeration";

        public const string MotionDeviceSystemType = "MotionDeviceSystemType";

        public const string MotionDeviceType = "MotionDeviceType";

        public const string MotionDevices = "MotionDevices";

        public const string MotionProfile = "MotionProfile";

        public const string MotorTemperature = "MotorTemperature";

        public const string MotorType = "MotorType";

        public const string Moves = "Moves";

        public const string Name = "Name";

        public const string NetworkAddress = "NetworkAddress";

        public const string NetworkSet = "NetworkSet";

        public const string NetworkType = "NetworkType";

        public const string NormalMode = "NormalMode";

        public const string NumberOfOperationsDataType = "NumberOfOperationsDataType";

        public const string NumberOfOperationsVariableType = "NumberOfOperationsVariableType";

        public const string OffSpecAlarmType = "OffSpecAlarmType";

        public const string OnPath = "OnPath";

        public const string OnlineAccess = "OnlineAccess";

        /// <summary>
        /// Like UaLandaliaManagement_XmlSchema, this value and the next are dotted model names, not
        /// URIs. The URIs of those models are kept in Namespaces.UaDi and Namespaces.UaRobotics.
        /// </summary>
        public const string OpcUaDi_XmlSchema = "Opc.Ua.Di";

        public const string OpcUaRobotics_XmlSchema = "Opc.Ua.Robotics";

        public const string OperatingSystemType = "OperatingSystemType";

        public const string OperationalMode = "OperationalMode";

        public const string OperationalModeEnumeration = "OperationalModeEnumeration";

        public const string PID = "PID";

        public const string ParameterResultDataType = "ParameterResultDataType";

        /// <summary>
        /// A single browse name is used by two nodes here:
        /// Objects.LandaliaSoftwareType_ParameterSet (15855) and
        /// Objects.OperatingSystemType_ParameterSet (15065). Which one is meant depends on the
        /// parent being browsed.
        /// </summary>
        public const string ParameterSet = "ParameterSet";

        public const string ParentPID = "ParentPID";

        /// <summary>
        /// The bare name is a DataType and the Type suffix is a VariableType. PartitionInformation
        /// is 15692 against 15660, and ProcessResource (15690/15641), ServiceResource (15691/15652)
        /// and SmartAttribute (15693/15666) follow the same rule.
        /// </summary>
        public const string PartitionInformation = "PartitionInformation";

        public const string PartitionInformationType = "PartitionInformationType";

        public const string Partitions = "Partitions";

        public const string PermittedMode = "PermittedMode";

        public const string Pitch = "Pitch";

        public const string PowerTrainType = "PowerTrainType";

        public const string PowerTrains = "PowerTrains";

        public const string ProcessResource = "ProcessResource";

        public const string ProcessResourceType = "ProcessResourceType";

        public const string Processes = "Processes";

        public const string ProductCode = "ProductCode";

        public const string ProductInstanceUri = "ProductInstanceUri";

        public const string ProductName = "ProductName";

        public const string ProductVersion = "ProductVersion";

        public const string ProtectiveStop = "ProtectiveStop";

        public const string ProtectiveStopFunctionType = "ProtectiveStopFunctionType";

        public const string ProtectiveStopFunctions = "ProtectiveStopFunctions";

        public const string ProtocolSupport = "ProtocolSupport";

        public const string ProtocolType = "ProtocolType";

        /// <summary>
        /// This object is Objects.Configuration_PubSubConfigFileLocations (6101). Its cache
        /// counterpart, PubSubConfigurations, is 5102.
        /// </summary>
        public const string PubSubConfigFileLocations = "PubSubConfigFileLocations";

        public const string PubSubConfigurations = "PubSubConfigurations";

        /// <summary>
        /// In the Published group, names ending in DataType are DataTypes 15694 to 15696. The
        /// matching names ending only in Type are ObjectTypes 1101 to 1103. For example,
        /// PublishedFilesDataType is 15694 and PublishedFilesType is 1101.
        /// </summary>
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

        /// <summary>
        /// Reset is the method name for both Methods 15604 and 15614. A call on either is handed to
        /// the Reset of IAggregationDeviationsCounterMethods or
        /// IAggregationNumberOfOperationsCounterMethods, which receives that counter's model and
        /// returns a StatusCode.
        /// </summary>
        public const string Reset = "Reset";

        public const string RetryCount = "RetryCount";

        public const string RetryDelay = "RetryDelay";

        public const string RevisionCounter = "RevisionCounter";

        public const string SafetyStateType = "SafetyStateType";

        public const string SafetyStates = "SafetyStates";

        public const string SecurityUpdate = "SecurityUpdate";

        public const string SerialNumber = "SerialNumber";

        public const string ServiceResource = "ServiceResource";

        public const string ServiceResourceType = "ServiceResourceType";

        public const string Services = "Services";

        public const string Size = "Size";

        public const string SmartAttribute = "SmartAttribute";

        /// <summary>
        /// SmartAttributeFlags is DataType 15701. Apart from None (0), its enum members are single
        /// bits from 1 to 32, so they combine without overlap. For example, PreFail | ErrorRate is
        /// 1 | 8 = 9, and testing that value against 8 finds ErrorRate.
        /// </summary>
        public const string SmartAttributeFlags = "SmartAttributeFlags";

        public const string SmartAttributeType = "SmartAttributeType";

        public const string Software = "Software";

        public const string SoftwareRevision = "SoftwareRevision";

        public const string SoftwareType = "SoftwareType";

        public const string SpeedOverride = "SpeedOverride";

        public const string StartTime = "StartTime";

        public const string StartType = "StartType";

        public const string StartUpTime = "StartUpTime";

        public const string StateMachineId = "StateMachineId";

        public const string Status = "Status";

        public const string StdDeviation = "StdDeviation";

        public const string SupportedTypes = "SupportedTypes";

        public const string SystemProcesses = "SystemProcesses";

        public const string TargetMode = "TargetMode";

        public const string TaskControlType = "TaskControlType";

        public const string TaskControls = "TaskControls";

        public const string TaskProgramLoaded = "TaskProgramLoaded";

        public const string TaskProgramName = "TaskProgramName";

        public const string Temperature = "Temperature";

        public const string Threshold = "Threshold";

        public const string TopologyElementType = "TopologyElementType";

        public const string TotalCpuUsage = "TotalCpuUsage";

        public const string TotalEnergyConsumption = "TotalEnergyConsumption";

        public const string TotalMemoryUse = "TotalMemoryUse";

        public const string TotalPowerOnTime = "TotalPowerOnTime";

        public const string TransferFromDevice = "TransferFromDevice";

        public const string TransferResultDataDataType = "TransferResultDataDataType";

        public const string TransferResultErrorDataType = "TransferResultErrorDataType";

        public const string TransferServicesType = "TransferServicesType";

        public const string TransferToDevice = "TransferToDevice";

        public const string TransmissionInterval = "TransmissionInterval";

        public const string TransmitAtLeastOnce = "TransmitAtLeastOnce";

        public const string TransmitOnlyChanges = "TransmitOnlyChanges";

        public const string TransmitOnlyNewestFile = "TransmitOnlyNewestFile";

        public const string TriggerInterval = "TriggerInterval";

        public const string TriggerMethodId = "TriggerMethodId";

        public const string UIElement = "UIElement";

        public const string UIElementType = "UIElementType";

        public const string UpsState = "UpsState";

        public const string User = "User";

        public const string UserType = "UserType";

        public const string Value = "Value";

        public const string VariableIdentifier = "VariableIdentifier";

        /// <summary>
        /// VariablesFolderType is ObjectType 1003. It declares the bracketed SubFolder child
        /// (15814), so its instances have subfolders under names of their own.
        /// </summary>
        public const string VariablesFolderType = "VariablesFolderType";

        public const string Variance = "Variance";

        public const string VolumeLabel = "VolumeLabel";

        public const string WindowSize = "WindowSize";

        public const string Worst = "Worst";

        /// <summary>
        /// This value must stay equal to Namespaces.UaLandaliaManagement. It names the namespace
        /// metadata object (Objects.Namespaces_KUKAMANAGEMENTNamespaceMetadata, 15001). If the two
        /// differ, clients see a metadata node that does not describe this namespace.
        /// </summary>
        public const string KUKAMANAGEMENTNamespaceMetadata = "http://landalia.com/UA/Management/";

        /// <summary>
        /// This value matches Namespaces.UaDi character for character, and the next matches
        /// Namespaces.UaRobotics, trailing slash included. Changing one side alone leaves two
        /// different strings for the same model.
        /// </summary>
        public const string OPCUADINamespaceMetadata = "http://opcfoundation.org/UA/DI/";

        public const string OPCUAROBOTICSNamespaceMetadata = "http://opcfoundation.org/UA/Robotics/";
    }
}
