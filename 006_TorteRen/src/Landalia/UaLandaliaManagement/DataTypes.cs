namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// A class that declares constants for all DataTypes in the Landalia.UaLandaliaManagement namespace.
    /// </summary>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class DataTypes
    {
        /// <summary>The identifier for the CompressionStrategy DataType.</summary>
        public const uint CompressionStrategy = 15703;

        /// <summary>The identifier for the SmartAttributeFlags DataType.</summary>
        public const uint SmartAttributeFlags = 15701;

        /// <summary>The identifier for the CounterValueDataType DataType.</summary>
        public const uint CounterValueDataType = 15697;

        /// <summary>The identifier for the DeviationDataType DataType.</summary>
        public const uint DeviationDataType = 15699;

        /// <summary>The identifier for the NumberOfOperationsDataType DataType.</summary>
        public const uint NumberOfOperationsDataType = 15698;

        /// <summary>The identifier for the HistogramBinDataTyp DataType.</summary>
        public const uint HistogramBinDataTyp = 15700;

        /// <summary>The identifier for the PartitionInformation DataType.</summary>
        public const uint PartitionInformation = 15692;

        /// <summary>The identifier for the ProcessResource DataType.</summary>
        public const uint ProcessResource = 15690;

        /// <summary>The identifier for the PublishedHistoricalEventsDataType DataType.</summary>
        public const uint PublishedHistoricalEventsDataType = 15695;

        /// <summary>The identifier for the PublishedFilesDataType DataType.</summary>
        public const uint PublishedFilesDataType = 15694;

        /// <summary>The identifier for the PublishedTriggeredFilesDataType DataType.</summary>
        public const uint PublishedTriggeredFilesDataType = 15696;

        /// <summary>The identifier for the ServiceResource DataType.</summary>
        public const uint ServiceResource = 15691;

        /// <summary>The identifier for the SmartAttribute DataType.</summary>
        public const uint SmartAttribute = 15693;
    }
}
