using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Landalia.UaLandaliaManagement
{
    #region BrowseNames Class
    #if !BROWSENAMES_EXCLUDE
    /// <summary>
    /// A class that declares constants for all BrowseNames in the Model Design.
    /// </summary>
    /// <remarks>
    /// All BrowseNames specified in the Model Design are declared here as constants.
    /// In addition any standard BrowseNames used by the classes which follow the OPC UA
    /// programming model for .NET are defined here.
    /// Attributes are not expressed directly in the Model Design but are
    /// implied by the use of a BrowseName in a particular context, e.g. a Property.
    /// The datatype and ValueRank for Attributes are defined in Opc.Ua.VariableTypes.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class BrowseNames
    {
        /// <remarks />
        public const string AccessConfigFileLocations = "AccessConfigFileLocations";
        /// <remarks />
        public const string AddFileLocationByNodeId = "AddFileLocationByNodeId";
        /// <remarks />
        public const string AddFileLocationByNodeIdType = "AddFileLocationByNodeIdType";
        /// <remarks />
        public const string AddFileLocationByPath = "AddFileLocationByPath";
        /// <remarks />
        public const string AddFileLocationByPathType = "AddFileLocationByPathType";
        /// <remarks />
        public const string AddType = "AddType";
        /// <remarks />
        public const string AggregationDeviationsCounterType = "AggregationDeviationsCounterType";
        /// <remarks />
        public const string AggregationNumberOfOperationsCounterType = "AggregationNumberOfOperationsCounterType";
        /// <remarks />
        public const string AverageDeviationsCounterType = "AverageDeviationsCounterType";
        /// <remarks />
        public const string AverageNumberOfOperationsCounterType = "AverageNumberOfOperationsCounterType";
        /// <remarks />
        public const string ChunkSize = "ChunkSize";
        /// <remarks />
        public const string CompressionStrategy = "CompressionStrategy";
        /// <remarks />
        public const string CompressStrategy = "CompressStrategy";
        /// <remarks />
        public const string Configuration = "Configuration";
        /// <remarks />
        public const string ConfigurationCache = "ConfigurationCache";
        /// <remarks />
        public const string ConfigurationType = "ConfigurationType";
        /// <remarks />
        public const string Count = "Count";
        /// <remarks />
        public const string CounterValueDataType = "CounterValueDataType";
        /// <remarks />
        public const string CountPerSecond = "CountPerSecond";
        /// <remarks />
        public const string CpuUsage = "CpuUsage";
        /// <remarks />
        public const string CreationTime = "CreationTime";
        /// <remarks />
        public const string Current = "Current";
        /// <remarks />
        public const string DataSourceDiagnostics = "DataSourceDiagnostics";
        /// <remarks />
        public const string DataSourceDiagnosticsIdentifier = "<DataSourceDiagnosticsIdentifier>";
        /// <remarks />
        public const string DataSourceDiagnosticsSummaryType = "DataSourceDiagnosticsSummaryType";
        /// <remarks />
        public const string DataSourceDiagnosticsType = "DataSourceDiagnosticsType";
        /// <remarks />
        public const string DaysToPast = "DaysToPast";
        /// <remarks />
        public const string DeleteAfterTransfer = "DeleteAfterTransfer";
        /// <remarks />
        public const string DeleteByNodeIdType = "DeleteByNodeIdType";
        /// <remarks />
        public const string DeleteFileLocation = "DeleteFileLocation";
        /// <remarks />
        public const string DeleteFileLocationType = "DeleteFileLocationType";
        /// <remarks />
        public const string DeleteType = "DeleteType";
        /// <remarks />
        public const string Description = "Description";
        /// <remarks />
        public const string DeviationDataType = "DeviationDataType";
        /// <remarks />
        public const string DeviationVariableType = "DeviationVariableType";
        /// <remarks />
        public const string DiagnosticsCounterIdentifier = "<DiagnosticsCounterIdentifier>";
        /// <remarks />
        public const string DiagnosticsCounterType = "DiagnosticsCounterType";
        /// <remarks />
        public const string DirectoryId = "DirectoryId";
        /// <remarks />
        public const string DisplayName = "DisplayName";
        /// <remarks />
        public const string Enabled = "Enabled";
        /// <remarks />
        public const string EngineeringUnits = "EngineeringUnits";
        /// <remarks />
        public const string Error = "Error";
        /// <remarks />
        public const string ErrorPerSecond = "ErrorPerSecond";
        /// <remarks />
        public const string FileLocationType = "FileLocationType";
        /// <remarks />
        public const string FileLocationTypeIdentifier = "<FileLocationTypeIdentifier>";
        /// <remarks />
        public const string FileName = "FileName";
        /// <remarks />
        public const string FileSystem = "FileSystem";
        /// <remarks />
        public const string FileVersion = "FileVersion";
        /// <remarks />
        public const string Flags = "Flags";
        /// <remarks />
        public const string FreeSpace = "FreeSpace";
        /// <remarks />
        public const string HashAlgorithm = "HashAlgorithm";
        /// <remarks />
        public const string Histogram = "Histogram";
        /// <remarks />
        public const string HistogramBinDataTyp = "HistogramBinDataTyp";
        /// <remarks />
        public const string HistogramBinNumber = "HistogramBinNumber";
        /// <remarks />
        public const string HistogramRange = "HistogramRange";
        /// <remarks />
        public const string Id = "Id";
        /// <remarks />
        public const string InputArguments = "InputArguments";
        /// <remarks />
        public const string LandaliaFileType = "LandaliaFileType";
        /// <remarks />
        public const string KUKAMANAGEMENTNamespaceMetadata = "http://landalia.com/UA/Management/";
        /// <remarks />
        public const string LandaliaSoftwareType = "LandaliaSoftwareType";
        /// <remarks />
        public const string LastWriteTime = "LastWriteTime";
        /// <remarks />
        public const string Max = "Max";
        /// <remarks />
        public const string Mean = "Mean";
        /// <remarks />
        public const string MeasurementTime = "MeasurementTime";
        /// <remarks />
        public const string Memory = "Memory";
        /// <remarks />
        public const string Min = "Min";
        /// <remarks />
        public const string ModuleName = "ModuleName";
        /// <remarks />
        public const string Name = "Name";
        /// <remarks />
        public const string NumberOfOperationsDataType = "NumberOfOperationsDataType";
        /// <remarks />
        public const string NumberOfOperationsVariableType = "NumberOfOperationsVariableType";
        /// <remarks />
        public const string OperatingSystemType = "OperatingSystemType";
        /// <remarks />
        public const string PartitionInformation = "PartitionInformation";
        /// <remarks />
        public const string PartitionInformationType = "PartitionInformationType";
        /// <remarks />
        public const string PID = "PID";
        /// <remarks />
        public const string ProcessResource = "ProcessResource";
        /// <remarks />
        public const string ProcessResourceType = "ProcessResourceType";
        /// <remarks />
        public const string ProductName = "ProductName";
        /// <remarks />
        public const string ProductVersion = "ProductVersion";
        /// <remarks />
        public const string PublishedFilesDataType = "PublishedFilesDataType";
        /// <remarks />
        public const string PublishedFilesType = "PublishedFilesType";
        /// <remarks />
        public const string PublishedHistoricalEventsDataType = "PublishedHistoricalEventsDataType";
        /// <remarks />
        public const string PublishedHistoricalEventsType = "PublishedHistoricalEventsType";
        /// <remarks />
        public const string PublishedTriggeredFilesDataType = "PublishedTriggeredFilesDataType";
        /// <remarks />
        public const string PublishedTriggeredFilesType = "PublishedTriggeredFilesType";
        /// <remarks />
        public const string PubSubConfigFileLocations = "PubSubConfigFileLocations";
        /// <remarks />
        public const string RawValue = "RawValue";
        /// <remarks />
        public const string Reset = "Reset";
        /// <remarks />
        public const string RetryCount = "RetryCount";
        /// <remarks />
        public const string RetryDelay = "RetryDelay";
        /// <remarks />
        public const string ServiceResource = "ServiceResource";
        /// <remarks />
        public const string ServiceResourceType = "ServiceResourceType";
        /// <remarks />
        public const string Size = "Size";
        /// <remarks />
        public const string SmartAttribute = "SmartAttribute";
        /// <remarks />
        public const string SmartAttributeFlags = "SmartAttributeFlags";
        /// <remarks />
        public const string SmartAttributeType = "SmartAttributeType";
        /// <remarks />
        public const string StartTime = "StartTime";
        /// <remarks />
        public const string StartType = "StartType";
        /// <remarks />
        public const string StateMachineId = "StateMachineId";
        /// <remarks />
        public const string Status = "Status";
        /// <remarks />
        public const string StdDeviation = "StdDeviation";
        /// <remarks />
        public const string SubFolder = "<SubFolder>";
        /// <remarks />
        public const string Threshold = "Threshold";
        /// <remarks />
        public const string TransmissionInterval = "TransmissionInterval";
        /// <remarks />
        public const string TransmitAtLeastOnce = "TransmitAtLeastOnce";
        /// <remarks />
        public const string TransmitOnlyChanges = "TransmitOnlyChanges";
        /// <remarks />
        public const string TransmitOnlyNewestFile = "TransmitOnlyNewestFile";
        /// <remarks />
        public const string TriggerInterval = "TriggerInterval";
        /// <remarks />
        public const string TriggerMethodId = "TriggerMethodId";
        /// <remarks />
        public const string UaLandaliaManagement_BinarySchema = "Landalia.UaLandaliaManagement";
        /// <remarks />
        public const string UaLandaliaManagement_XmlSchema = "Landalia.UaLandaliaManagement";
        /// <remarks />
        public const string User = "User";
        /// <remarks />
        public const string Value = "Value";
        /// <remarks />
        public const string VariableIdentifier = "VariableIdentifier";
        /// <remarks />
        public const string VariablesFolderType = "VariablesFolderType";
        /// <remarks />
        public const string Variance = "Variance";
        /// <remarks />
        public const string VolumeLabel = "VolumeLabel";
        /// <remarks />
        public const string WindowSize = "WindowSize";
        /// <remarks />
        public const string Worst = "Worst";
    }
    #endif
    #endregion

    #region Namespaces Class
    #if !NAMESPACES_EXCLUDE
    /// <summary>
    /// A class that declares constants for all Namespaces referenced by the model design.
    /// </summary>
    /// <remarks>
    /// These constants are used to initalize the NamespaceUris collection in a EncodeableFactory.
    /// They can also be used to lookup the current Namespace index for a Namespace in the EncodeableFactory.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Namespaces
    {
        /// <remarks />
        public const string UaLandaliaManagement = "http://landalia.com/UA/Management/";

        /// <remarks />
        public const string UaLandaliaManagementXsd = "http://landalia.com/UA/Management/Types.xsd";

        /// <remarks />
        public const string OpcUaDi = "http://opcfoundation.org/UA/DI/";

        /// <remarks />
        public const string OpcUaDiXsd = "http://opcfoundation.org/UA/DI/Types.xsd";

        /// <remarks />
        public const string OpcUa = "http://opcfoundation.org/UA/";

        /// <remarks />
        public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";
    }
    #endif
    #endregion

    #region ObjectTypes Class
    #if !OBJECTTYPES_EXCLUDE
    /// <summary>
    /// A class that declares constants for all ObjectTypes in the Model Design.
    /// </summary>
    /// <remarks>
    /// All ObjectTypes specified in the Model Design are declared here as constants.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class ObjectTypes
    {
        /// <remarks />
        public const uint VariablesFolderType = 1003;

        /// <remarks />
        public const uint LandaliaFileType = 1002;

        /// <remarks />
        public const uint LandaliaSoftwareType = 1004;

        /// <remarks />
        public const uint OperatingSystemType = 1001;

        /// <remarks />
        public const uint PublishedFilesType = 1101;

        /// <remarks />
        public const uint PublishedHistoricalEventsType = 1102;

        /// <remarks />
        public const uint PublishedTriggeredFilesType = 1103;

        /// <remarks />
        public const uint FileLocationType = 1005;

        /// <remarks />
        public const uint ConfigurationType = 1006;

        /// <remarks />
        public const uint DataSourceDiagnosticsSummaryType = 1050;

        /// <remarks />
        public const uint DataSourceDiagnosticsType = 1051;

        /// <remarks />
        public const uint DiagnosticsCounterType = 1052;

        /// <remarks />
        public const uint AggregationDeviationsCounterType = 1053;

        /// <remarks />
        public const uint AggregationNumberOfOperationsCounterType = 1054;

        /// <remarks />
        public const uint AverageDeviationsCounterType = 1055;

        /// <remarks />
        public const uint AverageNumberOfOperationsCounterType = 1056;
    }
    #endif
    #endregion

    #region VariableTypes Class
    #if !VARIABLETYPES_EXCLUDE
    /// <summary>
    /// A class that declares constants for all VariableTypes in the Model Design.
    /// </summary>
    /// <remarks>
    /// All VariableTypes specified in the Model Design are declared here as constants.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class VariableTypes
    {
        /// <remarks />
        public const uint ProcessResourceType = 15641;

        /// <remarks />
        public const uint ServiceResourceType = 15652;

        /// <remarks />
        public const uint PartitionInformationType = 15660;

        /// <remarks />
        public const uint SmartAttributeType = 15666;

        /// <remarks />
        public const uint NumberOfOperationsVariableType = 15674;

        /// <remarks />
        public const uint DeviationVariableType = 15680;
    }
    #endif
    #endregion

    #region ObjectIds Class
    #if !OBJECTIDS_EXCLUDE
    /// <summary>
    /// A class that declares constants for all Objects in the Model Design.
    /// </summary>
    /// <remarks>
    /// All Objects specified in the Model Design are declared here as constants.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Objects
    {
        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata = 15001;

        /// <remarks />
        public const uint AccessConfigFileLocations = 6100;

        /// <remarks />
        public const uint PubSubConfigFileLocations = 6101;

        /// <remarks />
        public const uint VariablesFolderType_SubFolder = 15814;

        /// <remarks />
        public const uint LandaliaSoftwareType_ParameterSet = 15855;

        /// <remarks />
        public const uint OperatingSystemType_ParameterSet = 15065;

        /// <remarks />
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Status = 15121;

        /// <remarks />
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters = 15139;

        /// <remarks />
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues = 15170;

        /// <remarks />
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Status = 15210;

        /// <remarks />
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters = 15228;

        /// <remarks />
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues = 15259;

        /// <remarks />
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Status = 15297;

        /// <remarks />
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters = 15315;

        /// <remarks />
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues = 15346;

        /// <remarks />
        public const uint Configuration = 5000;

        /// <remarks />
        public const uint Configuration_ConfigurationCache = 5100;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_AccessConfigurations = 5101;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_PubSubConfigurations = 5102;

        /// <remarks />
        public const uint ConfigurationType_FileLocationTypeIdentifier = 15407;

        /// <remarks />
        public const uint DataSourceDiagnostics = 6000;

        /// <remarks />
        public const uint DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier = 15475;

        /// <remarks />
        public const uint DataSourceDiagnosticsType_DiagnosticsCounterIdentifier = 15583;

        /// <remarks />
        public const uint ProcessResource_Encoding_DefaultBinary = 15705;

        /// <remarks />
        public const uint ServiceResource_Encoding_DefaultBinary = 15706;

        /// <remarks />
        public const uint PartitionInformation_Encoding_DefaultBinary = 15707;

        /// <remarks />
        public const uint SmartAttribute_Encoding_DefaultBinary = 15708;

        /// <remarks />
        public const uint PublishedFilesDataType_Encoding_DefaultBinary = 15709;

        /// <remarks />
        public const uint PublishedHistoricalEventsDataType_Encoding_DefaultBinary = 15710;

        /// <remarks />
        public const uint PublishedTriggeredFilesDataType_Encoding_DefaultBinary = 15711;

        /// <remarks />
        public const uint CounterValueDataType_Encoding_DefaultBinary = 15712;

        /// <remarks />
        public const uint NumberOfOperationsDataType_Encoding_DefaultBinary = 15713;

        /// <remarks />
        public const uint DeviationDataType_Encoding_DefaultBinary = 15714;

        /// <remarks />
        public const uint HistogramBinDataTyp_Encoding_DefaultBinary = 15715;

        /// <remarks />
        public const uint ProcessResource_Encoding_DefaultXml = 15753;

        /// <remarks />
        public const uint ServiceResource_Encoding_DefaultXml = 15754;

        /// <remarks />
        public const uint PartitionInformation_Encoding_DefaultXml = 15755;

        /// <remarks />
        public const uint SmartAttribute_Encoding_DefaultXml = 15756;

        /// <remarks />
        public const uint PublishedFilesDataType_Encoding_DefaultXml = 15757;

        /// <remarks />
        public const uint PublishedHistoricalEventsDataType_Encoding_DefaultXml = 15758;

        /// <remarks />
        public const uint PublishedTriggeredFilesDataType_Encoding_DefaultXml = 15759;

        /// <remarks />
        public const uint CounterValueDataType_Encoding_DefaultXml = 15760;

        /// <remarks />
        public const uint NumberOfOperationsDataType_Encoding_DefaultXml = 15761;

        /// <remarks />
        public const uint DeviationDataType_Encoding_DefaultXml = 15762;

        /// <remarks />
        public const uint HistogramBinDataTyp_Encoding_DefaultXml = 15763;

        /// <remarks />
        public const uint ProcessResource_Encoding_DefaultJson = 15801;

        /// <remarks />
        public const uint ServiceResource_Encoding_DefaultJson = 15802;

        /// <remarks />
        public const uint PartitionInformation_Encoding_DefaultJson = 15803;

        /// <remarks />
        public const uint SmartAttribute_Encoding_DefaultJson = 15804;

        /// <remarks />
        public const uint PublishedFilesDataType_Encoding_DefaultJson = 15805;

        /// <remarks />
        public const uint PublishedHistoricalEventsDataType_Encoding_DefaultJson = 15806;

        /// <remarks />
        public const uint PublishedTriggeredFilesDataType_Encoding_DefaultJson = 15807;

        /// <remarks />
        public const uint CounterValueDataType_Encoding_DefaultJson = 15808;

        /// <remarks />
        public const uint NumberOfOperationsDataType_Encoding_DefaultJson = 15809;

        /// <remarks />
        public const uint DeviationDataType_Encoding_DefaultJson = 15810;

        /// <remarks />
        public const uint HistogramBinDataTyp_Encoding_DefaultJson = 15811;
    }
    #endif
    #endregion

    #region Methods Class
    #if !METHODS_EXCLUDE
    /// <summary>
    /// A class that declares constants for all Methods in the Model Design.
    /// </summary>
    /// <remarks>
    /// All Methods specified in the Model Design are declared here as constants.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Methods
    {
        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Open = 15015;

        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Close = 15018;

        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Read = 15020;

        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_Write = 15023;

        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_GetPosition = 15025;

        /// <remarks />
        public const uint KUKAMANAGEMENTNamespaceMetadata_NamespaceFile_SetPosition = 15028;

        /// <remarks />
        public const uint AccessConfigFileLocations_AddFileLocationByPath = 15417;

        /// <remarks />
        public const uint AccessConfigFileLocations_AddFileLocationByNodeId = 15816;

        /// <remarks />
        public const uint AccessConfigFileLocations_DeleteFileLocation = 15841;

        /// <remarks />
        public const uint PubSubConfigFileLocations_AddFileLocationByPath = 15845;

        /// <remarks />
        public const uint PubSubConfigFileLocations_AddFileLocationByNodeId = 15848;

        /// <remarks />
        public const uint PubSubConfigFileLocations_DeleteFileLocation = 15851;

        /// <remarks />
        public const uint AddType = 15034;

        /// <remarks />
        public const uint DeleteType = 15037;

        /// <remarks />
        public const uint DeleteByNodeIdType = 15039;

        /// <remarks />
        public const uint LandaliaSoftwareType_Lock_InitLock = 15868;

        /// <remarks />
        public const uint LandaliaSoftwareType_Lock_RenewLock = 15871;

        /// <remarks />
        public const uint LandaliaSoftwareType_Lock_ExitLock = 15873;

        /// <remarks />
        public const uint LandaliaSoftwareType_Lock_BreakLock = 15875;

        /// <remarks />
        public const uint OperatingSystemType_Lock_InitLock = 15078;

        /// <remarks />
        public const uint OperatingSystemType_Lock_RenewLock = 15081;

        /// <remarks />
        public const uint OperatingSystemType_Lock_ExitLock = 15083;

        /// <remarks />
        public const uint OperatingSystemType_Lock_BreakLock = 15085;

        /// <remarks />
        public const uint PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Reset = 15137;

        /// <remarks />
        public const uint PublishedFilesType_ExtensionFields_AddExtensionField = 15188;

        /// <remarks />
        public const uint PublishedFilesType_ExtensionFields_RemoveExtensionField = 15191;

        /// <remarks />
        public const uint PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Reset = 15226;

        /// <remarks />
        public const uint PublishedHistoricalEventsType_ExtensionFields_AddExtensionField = 15277;

        /// <remarks />
        public const uint PublishedHistoricalEventsType_ExtensionFields_RemoveExtensionField = 15280;

        /// <remarks />
        public const uint PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Reset = 15313;

        /// <remarks />
        public const uint PublishedTriggeredFilesType_ExtensionFields_AddExtensionField = 15364;

        /// <remarks />
        public const uint PublishedTriggeredFilesType_ExtensionFields_RemoveExtensionField = 15367;

        /// <remarks />
        public const uint FileLocationType_AddFileLocationByPath = 15380;

        /// <remarks />
        public const uint FileLocationType_AddFileLocationByNodeId = 15383;

        /// <remarks />
        public const uint FileLocationType_DeleteFileLocation = 15386;

        /// <remarks />
        public const uint AddFileLocationByPathType = 15389;

        /// <remarks />
        public const uint AddFileLocationByNodeIdType = 15391;

        /// <remarks />
        public const uint DeleteFileLocationType = 15393;

        /// <remarks />
        public const uint Configuration_FileLocationTypeIdentifier_AddFileLocationByPath = 15397;

        /// <remarks />
        public const uint Configuration_FileLocationTypeIdentifier_AddFileLocationByNodeId = 15400;

        /// <remarks />
        public const uint Configuration_FileLocationTypeIdentifier_DeleteFileLocation = 15403;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory = 15817;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_AccessConfigurations_CreateFile = 15820;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_AccessConfigurations_DeleteFileSystemObject = 15823;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy = 15825;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory = 15829;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_CreateFile = 15832;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_DeleteFileSystemObject = 15835;

        /// <remarks />
        public const uint Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy = 15837;

        /// <remarks />
        public const uint ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByPath = 15408;

        /// <remarks />
        public const uint ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByNodeId = 15411;

        /// <remarks />
        public const uint ConfigurationType_FileLocationTypeIdentifier_DeleteFileLocation = 15414;

        /// <remarks />
        public const uint AggregationDeviationsCounterType_Reset = 15604;

        /// <remarks />
        public const uint AggregationNumberOfOperationsCounterType_Reset = 15614;
    }
    #endif
    #endregion

    #region DataTypeIds Class
    #if !DATATYPES_EXCLUDE
    /// <summary>
    /// A class that declares constants for all DataTypes in the Model Design.
    /// </summary>
    /// <remarks>
    /// All DataTypes specified in the Model Design are declared here as constants.
    /// </remarks>
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class DataTypes
    {
        /// <remarks />
        public const uint ProcessResource = 15690;

        /// <remarks />
        public const uint ServiceResource = 15691;

        /// <remarks />
        public const uint PartitionInformation = 15692;

        /// <remarks />
        public const uint SmartAttribute = 15693;

        /// <remarks />
        public const uint PublishedFilesDataType = 15694;

        /// <remarks />
        public const uint PublishedHistoricalEventsDataType = 15695;

        /// <remarks />
        public const uint PublishedTriggeredFilesDataType = 15696;

        /// <remarks />
        public const uint CounterValueDataType = 15697;

        /// <remarks />
        public const uint NumberOfOperationsDataType = 15698;

        /// <remarks />
        public const uint DeviationDataType = 15699;

        /// <remarks />
        public const uint HistogramBinDataTyp = 15700;

        /// <remarks />
        public const uint SmartAttributeFlags = 15701;

        /// <remarks />
        public const uint CompressionStrategy = 15703;
    }
    #endif
    #endregion

    #region Enumeration Values
    #region SmartAttributeFlags Enumeration
    #if (!OPCUA_EXCLUDE_SmartAttributeFlags)
    /// <summary>
    /// Declares the possible values for the SmartAttributeFlags DataType.
    /// </summary>
    [DataContract(Namespace="http://landalia.com/UA/Management/Types.xsd")]
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public enum SmartAttributeFlags
    {
        /// <remarks />
        [EnumMember(Value = "None_0")]
        None = 0,

        /// <remarks />
        [EnumMember(Value = "PreFail_1")]
        PreFail = 1,

        /// <remarks />
        [EnumMember(Value = "OnlineCollection_2")]
        OnlineCollection = 2,

        /// <remarks />
        [EnumMember(Value = "PerformanceRelated_4")]
        PerformanceRelated = 4,

        /// <remarks />
        [EnumMember(Value = "ErrorRate_8")]
        ErrorRate = 8,

        /// <remarks />
        [EnumMember(Value = "EventsCount_16")]
        EventsCount = 16,

        /// <remarks />
        [EnumMember(Value = "SelfPreserving_32")]
        SelfPreserving = 32
    }
    #endif
    #endregion

    #region CompressionStrategy Enumeration
    #if (!OPCUA_EXCLUDE_CompressionStrategy)
    /// <summary>
    /// Declares the possible values for the CompressionStrategy DataType.
    /// </summary>
    [DataContract(Namespace="http://landalia.com/UA/Management/Types.xsd")]
    [GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public enum CompressionStrategy
    {
        /// <remarks />
        [EnumMember(Value = "None_0")]
        None = 0,

        /// <remarks />
        [EnumMember(Value = "Auto_1")]
        Auto = 1,

        /// <remarks />
        [EnumMember(Value = "Never_2")]
        Never = 2,

        /// <remarks />
        [EnumMember(Value = "Always_3")]
        Always = 3
    }
    #endif
    #endregion
    #endregion

    #region MethodState Classes
    #if (!OPCUA_EXCLUDE_DeleteFileLocationMethodState)
    /// <remarks />
    public delegate Opc.Ua.ServiceResult DeleteFileLocationMethodStateMethodCallHandler(
        Opc.Ua.ISystemContext context,
        Opc.Ua.MethodState method,
        Opc.Ua.NodeId objectId,
        string locationName);
    #endif

    #if (!OPCUA_EXCLUDE_DeleteMethodState)
    /// <remarks />
    public delegate Opc.Ua.ServiceResult DeleteMethodStateMethodCallHandler(
        Opc.Ua.ISystemContext context,
        Opc.Ua.MethodState method,
        Opc.Ua.NodeId objectId,
        string path,
        string name);
    #endif

    #if (!OPCUA_EXCLUDE_DeleteByNodeIdMethodState)
    /// <remarks />
    public delegate Opc.Ua.ServiceResult DeleteByNodeIdMethodStateMethodCallHandler(
        Opc.Ua.ISystemContext context,
        Opc.Ua.MethodState method,
        Opc.Ua.NodeId objectId,
        Opc.Ua.NodeId nodeId);
    #endif
    #endregion
}
