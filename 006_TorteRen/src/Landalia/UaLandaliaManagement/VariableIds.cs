namespace Landalia.UaLandaliaManagement
{
    using NormeTra.UaBase;
    
    
    /// <summary>
    /// Defines constants for all variables in the namespace 'http://landalia.com/UA/Management/'.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class VariableIds
    {
        /// <summary>
        /// The initial value for the EnumStrings on the 'CompressionStrategy' enumeration.
        /// </summary>
        public static readonly ExpandedNodeId CompressionStrategy_EnumStrings = new ExpandedNodeId(15704, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the EnumValues on the 'SmartAttributeFlags' enumeration.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeFlags_EnumValues = new ExpandedNodeId(15702, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the OPC binary schema used by the 'http://landalia.com/UA/Management/' namespace.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema = new ExpandedNodeId(15716, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'CounterValueDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_CounterValueDataType = new ExpandedNodeId(15741, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'Deprecated' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_Deprecated = new ExpandedNodeId(15719, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'DeviationDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_DeviationDataType = new ExpandedNodeId(15747, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'HistogramBinDataTyp' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_HistogramBinDataTyp = new ExpandedNodeId(15750, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the NamespaceUri property.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_NamespaceUri = new ExpandedNodeId(15718, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'NumberOfOperationsDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_NumberOfOperationsDataType = new ExpandedNodeId(15744, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PartitionInformation' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_PartitionInformation = new ExpandedNodeId(15726, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'ProcessResource' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_ProcessResource = new ExpandedNodeId(15720, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PublishedFilesDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_PublishedFilesDataType = new ExpandedNodeId(15732, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PublishedHistoricalEventsDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_PublishedHistoricalEventsDataType = new ExpandedNodeId(15735, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PublishedTriggeredFilesDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_PublishedTriggeredFilesDataType = new ExpandedNodeId(15738, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'ServiceResource' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_ServiceResource = new ExpandedNodeId(15723, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'SmartAttribute' structure.
        /// </summary>
        public static readonly ExpandedNodeId OPCBinarySchema_TypeSystem_UaLandaliaManagement_BinarySchema_SmartAttribute = new ExpandedNodeId(15729, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the XML schema used by the 'http://landalia.com/UA/Management/' namespace.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema = new ExpandedNodeId(15764, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'CounterValueDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_CounterValueDataType = new ExpandedNodeId(15789, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'Deprecated' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_Deprecated = new ExpandedNodeId(15767, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'DeviationDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_DeviationDataType = new ExpandedNodeId(15795, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'HistogramBinDataTyp' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_HistogramBinDataTyp = new ExpandedNodeId(15798, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the NamespaceUri property.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_NamespaceUri = new ExpandedNodeId(15766, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'NumberOfOperationsDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_NumberOfOperationsDataType = new ExpandedNodeId(15792, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PartitionInformation' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_PartitionInformation = new ExpandedNodeId(15774, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'ProcessResource' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_ProcessResource = new ExpandedNodeId(15768, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PublishedFilesDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_PublishedFilesDataType = new ExpandedNodeId(15780, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PublishedHistoricalEventsDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_PublishedHistoricalEventsDataType = new ExpandedNodeId(15783, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'PublishedTriggeredFilesDataType' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_PublishedTriggeredFilesDataType = new ExpandedNodeId(15786, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'ServiceResource' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_ServiceResource = new ExpandedNodeId(15771, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Default DataType Node for the 'SmartAttribute' structure.
        /// </summary>
        public static readonly ExpandedNodeId XmlSchema_TypeSystem_UaLandaliaManagement_XmlSchema_SmartAttribute = new ExpandedNodeId(15777, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DataSourceDiagnosticsIdentifier_Enabled' variable.
        /// </summary>
        public static readonly ExpandedNodeId DataSourceDiagnosticsSummaryType_DataSourceDiagnosticsIdentifier_Enabled = new ExpandedNodeId(15476, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Enabled' variable.
        /// </summary>
        public static readonly ExpandedNodeId DataSourceDiagnosticsSummaryType_Enabled = new ExpandedNodeId(15474, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DiagnosticsCounterIdentifier_Enabled' variable.
        /// </summary>
        public static readonly ExpandedNodeId DataSourceDiagnosticsType_DiagnosticsCounterIdentifier_Enabled = new ExpandedNodeId(15584, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DiagnosticsCounterIdentifier_StartTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId DataSourceDiagnosticsType_DiagnosticsCounterIdentifier_StartTime = new ExpandedNodeId(15585, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Enabled' variable.
        /// </summary>
        public static readonly ExpandedNodeId DataSourceDiagnosticsType_Enabled = new ExpandedNodeId(15530, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'HistogramBinNumber' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_HistogramBinNumber = new ExpandedNodeId(15593, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'HistogramRange' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_HistogramRange = new ExpandedNodeId(15592, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Value' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value = new ExpandedNodeId(15594, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Count' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_Count = new ExpandedNodeId(15595, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'EngineeringUnits' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_EngineeringUnits = new ExpandedNodeId(15603, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Histogram' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_Histogram = new ExpandedNodeId(15602, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Max' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_Max = new ExpandedNodeId(15597, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Mean' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_Mean = new ExpandedNodeId(15598, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'MeasurementTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_MeasurementTime = new ExpandedNodeId(15601, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Min' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_Min = new ExpandedNodeId(15596, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StdDeviation' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_StdDeviation = new ExpandedNodeId(15600, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Variance' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationDeviationsCounterType_Value_Variance = new ExpandedNodeId(15599, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Value' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationNumberOfOperationsCounterType_Value = new ExpandedNodeId(15608, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Count' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationNumberOfOperationsCounterType_Value_Count = new ExpandedNodeId(15609, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CountPerSecond' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationNumberOfOperationsCounterType_Value_CountPerSecond = new ExpandedNodeId(15612, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Error' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationNumberOfOperationsCounterType_Value_Error = new ExpandedNodeId(15610, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ErrorPerSecond' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationNumberOfOperationsCounterType_Value_ErrorPerSecond = new ExpandedNodeId(15613, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'MeasurementTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId AggregationNumberOfOperationsCounterType_Value_MeasurementTime = new ExpandedNodeId(15611, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'HistogramBinNumber' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_HistogramBinNumber = new ExpandedNodeId(15620, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'HistogramRange' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_HistogramRange = new ExpandedNodeId(15619, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Value' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value = new ExpandedNodeId(15621, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Count' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_Count = new ExpandedNodeId(15622, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'EngineeringUnits' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_EngineeringUnits = new ExpandedNodeId(15630, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Histogram' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_Histogram = new ExpandedNodeId(15629, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Max' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_Max = new ExpandedNodeId(15624, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Mean' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_Mean = new ExpandedNodeId(15625, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'MeasurementTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_MeasurementTime = new ExpandedNodeId(15628, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Min' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_Min = new ExpandedNodeId(15623, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StdDeviation' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_StdDeviation = new ExpandedNodeId(15627, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Variance' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_Value_Variance = new ExpandedNodeId(15626, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'WindowSize' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageDeviationsCounterType_WindowSize = new ExpandedNodeId(15618, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Value' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_Value = new ExpandedNodeId(15635, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Count' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_Value_Count = new ExpandedNodeId(15636, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CountPerSecond' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_Value_CountPerSecond = new ExpandedNodeId(15639, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Error' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_Value_Error = new ExpandedNodeId(15637, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ErrorPerSecond' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_Value_ErrorPerSecond = new ExpandedNodeId(15640, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'MeasurementTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_Value_MeasurementTime = new ExpandedNodeId(15638, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'WindowSize' variable.
        /// </summary>
        public static readonly ExpandedNodeId AverageNumberOfOperationsCounterType_WindowSize = new ExpandedNodeId(15634, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Enabled' variable.
        /// </summary>
        public static readonly ExpandedNodeId DiagnosticsCounterType_Enabled = new ExpandedNodeId(15587, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StartTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId DiagnosticsCounterType_StartTime = new ExpandedNodeId(15588, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CreationTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId LandaliaFileType_CreationTime = new ExpandedNodeId(15062, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'LastWriteTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId LandaliaFileType_LastWriteTime = new ExpandedNodeId(15063, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByNodeId_InputArguments = new ExpandedNodeId(15412, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId ConfigurationType_FileLocationTypeIdentifier_AddFileLocationByPath_InputArguments = new ExpandedNodeId(15409, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId ConfigurationType_FileLocationTypeIdentifier_DeleteFileLocation_InputArguments = new ExpandedNodeId(15415, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId FileLocationType_AddFileLocationByNodeId_InputArguments = new ExpandedNodeId(15384, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId FileLocationType_AddFileLocationByPath_InputArguments = new ExpandedNodeId(15381, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId FileLocationType_DeleteFileLocation_InputArguments = new ExpandedNodeId(15387, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'VariableIdentifier' variable.
        /// </summary>
        public static readonly ExpandedNodeId VariablesFolderType_VariableIdentifier = new ExpandedNodeId(15813, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DaysToPast' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedHistoricalEventsType_DaysToPast = new ExpandedNodeId(15288, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ChunkSize' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_ChunkSize = new ExpandedNodeId(15201, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CompressStrategy' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_CompressStrategy = new ExpandedNodeId(15200, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DirectoryId' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_DirectoryId = new ExpandedNodeId(15193, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'FileName' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_FileName = new ExpandedNodeId(15194, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'HashAlgorithm' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_HashAlgorithm = new ExpandedNodeId(15199, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TransmissionInterval' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_TransmissionInterval = new ExpandedNodeId(15195, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TransmitAtLeastOnce' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_TransmitAtLeastOnce = new ExpandedNodeId(15197, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TransmitOnlyChanges' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_TransmitOnlyChanges = new ExpandedNodeId(15196, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TransmitOnlyNewestFile' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedFilesType_TransmitOnlyNewestFile = new ExpandedNodeId(15198, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ChunkSize' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_ChunkSize = new ExpandedNodeId(15374, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CompressStrategy' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_CompressStrategy = new ExpandedNodeId(15373, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DeleteAfterTransfer' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_DeleteAfterTransfer = new ExpandedNodeId(15378, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'HashAlgorithm' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_HashAlgorithm = new ExpandedNodeId(15372, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_InputArguments = new ExpandedNodeId(15371, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'RetryCount' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_RetryCount = new ExpandedNodeId(15376, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'RetryDelay' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_RetryDelay = new ExpandedNodeId(15377, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StateMachineId' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_StateMachineId = new ExpandedNodeId(15369, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TriggerInterval' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_TriggerInterval = new ExpandedNodeId(15375, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TriggerMethodId' variable.
        /// </summary>
        public static readonly ExpandedNodeId PublishedTriggeredFilesType_TriggerMethodId = new ExpandedNodeId(15370, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Description' variable.
        /// </summary>
        public static readonly ExpandedNodeId LandaliaSoftwareType_Description = new ExpandedNodeId(15891, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InstallationDate' variable.
        /// </summary>
        public static readonly ExpandedNodeId LandaliaSoftwareType_ParameterSet_InstallationDate = new ExpandedNodeId(15892, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InstalledIntegrated' variable.
        /// </summary>
        public static readonly ExpandedNodeId LandaliaSoftwareType_ParameterSet_InstalledIntegrated = new ExpandedNodeId(15893, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ReleaseDate' variable.
        /// </summary>
        public static readonly ExpandedNodeId LandaliaSoftwareType_ParameterSet_ReleaseDate = new ExpandedNodeId(15894, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Memory' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_Memory = new ExpandedNodeId(15101, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'AvailableMemory' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_AvailableMemory = new ExpandedNodeId(15104, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'IdleTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_IdleTime = new ExpandedNodeId(15105, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InstallationDate' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_InstallationDate = new ExpandedNodeId(15102, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Partitions' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_Partitions = new ExpandedNodeId(15109, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Processes' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_Processes = new ExpandedNodeId(15106, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ReleaseDate' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_ReleaseDate = new ExpandedNodeId(15103, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'SecurityUpdate' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_SecurityUpdate = new ExpandedNodeId(15107, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Services' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_Services = new ExpandedNodeId(15108, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'SystemProcesses' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_SystemProcesses = new ExpandedNodeId(15110, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TotalCpuUsage' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_TotalCpuUsage = new ExpandedNodeId(15111, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'TotalMemoryUse' variable.
        /// </summary>
        public static readonly ExpandedNodeId OperatingSystemType_ParameterSet_TotalMemoryUse = new ExpandedNodeId(15112, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Count' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_Count = new ExpandedNodeId(15681, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'EngineeringUnits' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_EngineeringUnits = new ExpandedNodeId(15689, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Histogram' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_Histogram = new ExpandedNodeId(15688, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Max' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_Max = new ExpandedNodeId(15683, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Mean' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_Mean = new ExpandedNodeId(15684, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'MeasurementTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_MeasurementTime = new ExpandedNodeId(15687, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Min' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_Min = new ExpandedNodeId(15682, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StdDeviation' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_StdDeviation = new ExpandedNodeId(15686, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Variance' variable.
        /// </summary>
        public static readonly ExpandedNodeId DeviationVariableType_Variance = new ExpandedNodeId(15685, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Count' variable.
        /// </summary>
        public static readonly ExpandedNodeId NumberOfOperationsVariableType_Count = new ExpandedNodeId(15675, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CountPerSecond' variable.
        /// </summary>
        public static readonly ExpandedNodeId NumberOfOperationsVariableType_CountPerSecond = new ExpandedNodeId(15678, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Error' variable.
        /// </summary>
        public static readonly ExpandedNodeId NumberOfOperationsVariableType_Error = new ExpandedNodeId(15676, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ErrorPerSecond' variable.
        /// </summary>
        public static readonly ExpandedNodeId NumberOfOperationsVariableType_ErrorPerSecond = new ExpandedNodeId(15679, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'MeasurementTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId NumberOfOperationsVariableType_MeasurementTime = new ExpandedNodeId(15677, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'FileSystem' variable.
        /// </summary>
        public static readonly ExpandedNodeId PartitionInformationType_FileSystem = new ExpandedNodeId(15663, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'FreeSpace' variable.
        /// </summary>
        public static readonly ExpandedNodeId PartitionInformationType_FreeSpace = new ExpandedNodeId(15665, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Name' variable.
        /// </summary>
        public static readonly ExpandedNodeId PartitionInformationType_Name = new ExpandedNodeId(15661, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Size' variable.
        /// </summary>
        public static readonly ExpandedNodeId PartitionInformationType_Size = new ExpandedNodeId(15664, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'VolumeLabel' variable.
        /// </summary>
        public static readonly ExpandedNodeId PartitionInformationType_VolumeLabel = new ExpandedNodeId(15662, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'CpuUsage' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_CpuUsage = new ExpandedNodeId(15642, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Description' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_Description = new ExpandedNodeId(6003, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'FileVersion' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_FileVersion = new ExpandedNodeId(15643, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Memory' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_Memory = new ExpandedNodeId(15644, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ModuleName' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_ModuleName = new ExpandedNodeId(15645, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Name' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_Name = new ExpandedNodeId(15646, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ParentPID' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_ParentPID = new ExpandedNodeId(6002, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'PID' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_PID = new ExpandedNodeId(15647, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ProductName' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_ProductName = new ExpandedNodeId(15648, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'ProductVersion' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_ProductVersion = new ExpandedNodeId(15649, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StartTime' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_StartTime = new ExpandedNodeId(15650, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'User' variable.
        /// </summary>
        public static readonly ExpandedNodeId ProcessResourceType_User = new ExpandedNodeId(15651, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Description' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_Description = new ExpandedNodeId(15653, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'DisplayName' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_DisplayName = new ExpandedNodeId(15654, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Name' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_Name = new ExpandedNodeId(15655, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'PID' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_PID = new ExpandedNodeId(15656, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'StartType' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_StartType = new ExpandedNodeId(15657, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Status' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_Status = new ExpandedNodeId(15658, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'User' variable.
        /// </summary>
        public static readonly ExpandedNodeId ServiceResourceType_User = new ExpandedNodeId(15659, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Current' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_Current = new ExpandedNodeId(15667, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Flags' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_Flags = new ExpandedNodeId(15668, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Id' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_Id = new ExpandedNodeId(15669, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Name' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_Name = new ExpandedNodeId(15670, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'RawValue' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_RawValue = new ExpandedNodeId(15671, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Threshold' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_Threshold = new ExpandedNodeId(15672, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Worst' variable.
        /// </summary>
        public static readonly ExpandedNodeId SmartAttributeType_Worst = new ExpandedNodeId(15673, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_AccessConfigFileLocations_AddFileLocationByNodeId_InputArguments = new ExpandedNodeId(15828, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_AccessConfigFileLocations_AddFileLocationByPath_InputArguments = new ExpandedNodeId(15418, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_AccessConfigFileLocations_DeleteFileLocation_InputArguments = new ExpandedNodeId(15842, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory_InputArguments = new ExpandedNodeId(15818, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'OutputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_CreateDirectory_OutputArguments = new ExpandedNodeId(15819, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_CreateFile_InputArguments = new ExpandedNodeId(15821, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'OutputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_CreateFile_OutputArguments = new ExpandedNodeId(15822, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(15824, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy_InputArguments = new ExpandedNodeId(15826, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'OutputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_AccessConfigurations_MoveOrCopy_OutputArguments = new ExpandedNodeId(15827, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory_InputArguments = new ExpandedNodeId(15830, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'OutputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_CreateDirectory_OutputArguments = new ExpandedNodeId(15831, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_CreateFile_InputArguments = new ExpandedNodeId(15833, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'OutputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_CreateFile_OutputArguments = new ExpandedNodeId(15834, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_DeleteFileSystemObject_InputArguments = new ExpandedNodeId(15836, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy_InputArguments = new ExpandedNodeId(15838, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'OutputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_ConfigurationCache_PubSubConfigurations_MoveOrCopy_OutputArguments = new ExpandedNodeId(15839, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_PubSubConfigFileLocations_AddFileLocationByNodeId_InputArguments = new ExpandedNodeId(15849, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_PubSubConfigFileLocations_AddFileLocationByPath_InputArguments = new ExpandedNodeId(15846, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'InputArguments' variable.
        /// </summary>
        public static readonly ExpandedNodeId Configuration_PubSubConfigFileLocations_DeleteFileLocation_InputArguments = new ExpandedNodeId(15852, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the Value property on the 'Enabled' variable.
        /// </summary>
        public static readonly ExpandedNodeId DataSourceDiagnostics_Enabled = new ExpandedNodeId(6001, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the DefaultAccessRestrictions property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_DefaultAccessRestrictions = new ExpandedNodeId(15033, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the DefaultRolePermissions property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_DefaultRolePermissions = new ExpandedNodeId(15031, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the DefaultUserRolePermissions property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_DefaultUserRolePermissions = new ExpandedNodeId(15032, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the IsNamespaceSubset property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_IsNamespaceSubset = new ExpandedNodeId(15005, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the NamespacePublicationDate property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_NamespacePublicationDate = new ExpandedNodeId(15004, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the NamespaceUri property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_NamespaceUri = new ExpandedNodeId(15002, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the NamespaceVersion property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_NamespaceVersion = new ExpandedNodeId(15003, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the StaticNodeIdTypes property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_StaticNodeIdTypes = new ExpandedNodeId(15006, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the StaticNumericNodeIdRange property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_StaticNumericNodeIdRange = new ExpandedNodeId(15007, "http://landalia.com/UA/Management/");
        
        /// <summary>
        /// The initial value for the StaticStringNodeIdPattern property.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_KUKAMANAGEMENTNamespaceMetadata_StaticStringNodeIdPattern = new ExpandedNodeId(15008, "http://landalia.com/UA/Management/");
    }
}
