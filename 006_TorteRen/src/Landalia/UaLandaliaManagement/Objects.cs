namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// A class that declares constants for all Objects in the namespace used by the model design.
    /// </summary>
    /// <remarks>
    /// Every Object has a unique identifier which is used to access the metadata for the object in the model design.
    /// </remarks>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class Objects
    {
        /// <summary>The identifier for the CounterValueDataType_Encoding_DefaultBinary Object.</summary>
        public const uint CounterValueDataType_Encoding_DefaultBinary = 15712;

        /// <summary>The identifier for the CounterValueDataType_Encoding_DefaultJson Object.</summary>
        public const uint CounterValueDataType_Encoding_DefaultJson = 15808;

        /// <summary>The identifier for the CounterValueDataType_Encoding_DefaultXml Object.</summary>
        public const uint CounterValueDataType_Encoding_DefaultXml = 15760;

        /// <summary>The identifier for the DeviationDataType_Encoding_DefaultBinary Object.</summary>
        public const uint DeviationDataType_Encoding_DefaultBinary = 15714;

        /// <summary>The identifier for the DeviationDataType_Encoding_DefaultJson Object.</summary>
        public const uint DeviationDataType_Encoding_DefaultJson = 15810;

        /// <summary>The identifier for the DeviationDataType_Encoding_DefaultXml Object.</summary>
        public const uint DeviationDataType_Encoding_DefaultXml = 15762;

        /// <summary>The identifier for the NumberOfOperationsDataType_Encoding_DefaultBinary Object.</summary>
        public const uint NumberOfOperationsDataType_Encoding_DefaultBinary = 15713;

        /// <summary>The identifier for the NumberOfOperationsDataType_Encoding_DefaultJson Object.</summary>
        public const uint NumberOfOperationsDataType_Encoding_DefaultJson = 15809;

        /// <summary>The identifier for the NumberOfOperationsDataType_Encoding_DefaultXml Object.</summary>
        public const uint NumberOfOperationsDataType_Encoding_DefaultXml = 15761;

        /// <summary>The identifier for the HistogramBinDataTyp_Encoding_DefaultBinary Object.</summary>
        public const uint HistogramBinDataTyp_Encoding_DefaultBinary = 15715;

        /// <summary>The identifier for the HistogramBinDataTyp_Encoding_DefaultJson Object.</summary>
        public const uint HistogramBinDataTyp_Encoding_DefaultJson = 15811;

        /// <summary>The identifier for the HistogramBinDataTyp_Encoding_DefaultXml Object.</summary>
        public const uint HistogramBinDataTyp_Encoding_DefaultXml = 15763;

        /// <summary>The identifier for the PartitionInformation_Encoding_DefaultBinary Object.</summary>
        public const uint PartitionInformation_Encoding_DefaultBinary = 15707;

        /// <summary>The identifier for the PartitionInformation_Encoding_DefaultJson Object.</summary>
        public const uint PartitionInformation_Encoding_DefaultJson = 15803;

        /// <summary>The identifier for the PartitionInformation_Encoding_DefaultXml Object.</summary>
        public const uint PartitionInformation_Encoding_DefaultXml = 15755;

        /// <summary>The identifier for the ProcessResource_Encoding_DefaultBinary Object.</summary>
        public const uint ProcessResource_Encoding_DefaultBinary = 15705;

        /// <summary>The identifier for the ProcessResource_Encoding_DefaultJson Object.</summary>
        public const uint ProcessResource_Encoding_DefaultJson = 15801;

        /// <summary>The identifier for the ProcessResource_Encoding_DefaultXml Object.</summary>
        public const uint ProcessResource_Encoding_DefaultXml = 15753;

        /// <summary>The identifier for the PublishedHistoricalEventsDataType_Encoding_DefaultBinary Object.</summary>
        public const uint PublishedHistoricalEventsDataType_Encoding_DefaultBinary = 15710;

        /// <summary>The identifier for the PublishedHistoricalEventsDataType_Encoding_DefaultJson Object.</summary>
        public const uint PublishedHistoricalEventsDataType_Encoding_DefaultJson = 15806;

        /// <summary>The identifier for the PublishedHistoricalEventsDataType_Encoding_DefaultXml Object.</summary>
        public const uint PublishedHistoricalEventsDataType_Encoding_DefaultXml = 15758;

        /// <summary>The identifier for the PublishedFilesDataType_Encoding_DefaultBinary Object.</summary>
        public const uint PublishedFilesDataType_Encoding_DefaultBinary = 15709;

        /// <summary>The identifier for the PublishedFilesDataType_Encoding_DefaultJson Object.</summary>
        public const uint PublishedFilesDataType_Encoding_DefaultJson = 15805;

        /// <summary>The identifier for the PublishedFilesDataType_Encoding_DefaultXml Object.</summary>
        public const uint PublishedFilesDataType_Encoding_DefaultXml = 15757;

        /// <summary>The identifier for the PublishedTriggeredFilesDataType_Encoding_DefaultBinary Object.</summary>
        public const uint PublishedTriggeredFilesDataType_Encoding_DefaultBinary = 15711;

        /// <summary>The identifier for the PublishedTriggeredFilesDataType_Encoding_DefaultJson Object.</summary>
        public const uint PublishedTriggeredFilesDataType_Encoding_DefaultJson = 15807;

        /// <summary>The identifier for the PublishedTriggeredFilesDataType_Encoding_DefaultXml Object.</summary>
        public const uint PublishedTriggeredFilesDataType_Encoding_DefaultXml = 15759;

        /// <summary>The identifier for the ServiceResource_Encoding_DefaultBinary Object.</summary>
        public const uint ServiceResource_Encoding_DefaultBinary = 15706;

        /// <summary>The identifier for the ServiceResource_Encoding_DefaultJson Object.</summary>
        public const uint ServiceResource_Encoding_DefaultJson = 15802;

        /// <summary>The identifier for the ServiceResource_Encoding_DefaultXml Object.</summary>
        public const uint ServiceResource_Encoding_DefaultXml = 15754;

        /// <summary>The identifier for the SmartAttribute_Encoding_DefaultBinary Object.</summary>
        public const uint SmartAttribute_Encoding_DefaultBinary = 15708;

        /// <summary>The identifier for the SmartAttribute_Encoding_DefaultJson Object.</summary>
        public const uint SmartAttribute_Encoding_DefaultJson = 15804;

        /// <summary>The identifier for the SmartAttribute_Encoding_DefaultXml Object.</summary>
        public const uint SmartAttribute_Encoding_DefaultXml = 15756;

        /// <summary>The identifier for the ConfigurationType_FileLocationTypeIdentifier Object.</summary>
        public const uint ConfigurationType_FileLocationTypeIdentifier = 15407;

        /// <summary>The identifier for the DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier Object.</summary>
        public const uint DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier = 15475;

        /// <summary>The identifier for the DataSourceDiagnosticsType_DiagnosticsCounterIdentifier Object.</summary>
        public const uint DataSourceDiagnosticsType_DiagnosticsCounterIdentifier = 15583;

        /// <summary>The identifier for the VariablesFolderType_SubFolder Object.</summary>
        public const uint VariablesFolderType_SubFolder = 15814;

        /// <summary>The identifier for the LandaliaSoftwareType_ParameterSet Object.</summary>
        public const uint LandaliaSoftwareType_ParameterSet = 15855;

        /// <summary>The identifier for the OperatingSystemType_ParameterSet Object.</summary>
        public const uint OperatingSystemType_ParameterSet = 15065;

        /// <summary>The identifier for the Configuration Object.</summary>
        public const uint Configuration = 5000;

        /// <summary>The identifier for the Configuration_AccessConfigFileLocations Object.</summary>
        public const uint Configuration_AccessConfigFileLocations = 6100;

        /// <summary>The identifier for the Configuration_ConfigurationCache Object.</summary>
        public const uint Configuration_ConfigurationCache = 5100;

        /// <summary>The identifier for the Configuration_ConfigurationCache_AccessConfigurations Object.</summary>
        public const uint Configuration_ConfigurationCache_AccessConfigurations = 5101;

        /// <summary>The identifier for the Configuration_ConfigurationCache_PubSubConfigurations Object.</summary>
        public const uint Configuration_ConfigurationCache_PubSubConfigurations = 5102;

        /// <summary>The identifier for the Configuration_PubSubConfigFileLocations Object.</summary>
        public const uint Configuration_PubSubConfigFileLocations = 6101;

        /// <summary>The identifier for the DataSourceDiagnostics Object.</summary>
        public const uint DataSourceDiagnostics = 6000;

        /// <summary>The identifier for the Namespaces_KUKAMANAGEMENTNamespaceMetadata Object.</summary>
        public const uint Namespaces_KUKAMANAGEMENTNamespaceMetadata = 15001;
    }
}
