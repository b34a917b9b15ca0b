using System;

namespace Landalia.UaLandaliaManagement
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    #region ObjectIds Class
    public static class ObjectIds
    {
        #region Namespace Metadata
        #pragma warning disable 1591
        public static readonly Opc.Ua.ExpandedNodeId KUKAMANAGEMENTNamespaceMetadata = new Opc.Ua.ExpandedNodeId((uint)15001, "http://landalia.com/UA/Management/");
        #pragma warning restore 1591
        #endregion

        #region Object Identifiers
        #pragma warning disable 1591
        public static readonly Opc.Ua.ExpandedNodeId AccessConfigFileLocations = new Opc.Ua.ExpandedNodeId((uint)6100, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PubSubConfigFileLocations = new Opc.Ua.ExpandedNodeId((uint)6101, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId VariablesFolderType_SubFolder = new Opc.Ua.ExpandedNodeId((uint)15814, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId LandaliaSoftwareType_ParameterSet = new Opc.Ua.ExpandedNodeId((uint)15855, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId OperatingSystemType_ParameterSet = new Opc.Ua.ExpandedNodeId((uint)15065, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesType_DataSetWriterName_Placeholder_Status = new Opc.Ua.ExpandedNodeId((uint)15121, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters = new Opc.Ua.ExpandedNodeId((uint)15139, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues = new Opc.Ua.ExpandedNodeId((uint)15170, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Status = new Opc.Ua.ExpandedNodeId((uint)15210, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_Counters = new Opc.Ua.ExpandedNodeId((uint)15228, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsType_DataSetWriterName_Placeholder_Diagnostics_LiveValues = new Opc.Ua.ExpandedNodeId((uint)15259, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Status = new Opc.Ua.ExpandedNodeId((uint)15297, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_Counters = new Opc.Ua.ExpandedNodeId((uint)15315, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesType_DataSetWriterName_Placeholder_Diagnostics_LiveValues = new Opc.Ua.ExpandedNodeId((uint)15346, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId Configuration = new Opc.Ua.ExpandedNodeId((uint)5000, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId Configuration_ConfigurationCache = new Opc.Ua.ExpandedNodeId((uint)5100, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations = new Opc.Ua.ExpandedNodeId((uint)5101, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations = new Opc.Ua.ExpandedNodeId((uint)5102, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ConfigurationType_FileLocationTypeIdentifier = new Opc.Ua.ExpandedNodeId((uint)15407, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DataSourceDiagnostics = new Opc.Ua.ExpandedNodeId((uint)6000, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier = new Opc.Ua.ExpandedNodeId((uint)15475, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DataSourceDiagnosticsType_DiagnosticsCounterIdentifier = new Opc.Ua.ExpandedNodeId((uint)15583, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ProcessResource_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15705, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ServiceResource_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15706, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PartitionInformation_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15707, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId SmartAttribute_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15708, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesDataType_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15709, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsDataType_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15710, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesDataType_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15711, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId CounterValueDataType_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15712, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId NumberOfOperationsDataType_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15713, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DeviationDataType_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15714, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId HistogramBinDataTyp_Encoding_DefaultBinary = new Opc.Ua.ExpandedNodeId((uint)15715, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ProcessResource_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15753, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ServiceResource_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15754, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PartitionInformation_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15755, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId SmartAttribute_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15756, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesDataType_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15757, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsDataType_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15758, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesDataType_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15759, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId CounterValueDataType_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15760, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId NumberOfOperationsDataType_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15761, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DeviationDataType_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15762, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId HistogramBinDataTyp_Encoding_DefaultXml = new Opc.Ua.ExpandedNodeId((uint)15763, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ProcessResource_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15801, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ServiceResource_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15802, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PartitionInformation_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15803, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId SmartAttribute_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15804, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesDataType_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15805, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsDataType_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15806, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesDataType_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15807, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId CounterValueDataType_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15808, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId NumberOfOperationsDataType_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15809, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DeviationDataType_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15810, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId HistogramBinDataTyp_Encoding_DefaultJson = new Opc.Ua.ExpandedNodeId((uint)15811, "http://landalia.com/UA/Management/");
        #pragma warning restore 1591
        #endregion
    }
    #endregion
}
