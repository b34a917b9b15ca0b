namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// A class that declares constants for all ObjectTypes in the namespace used by the model design.
    /// </summary>
    /// <remarks>
    /// Every ObjectType has a symbolic identifier which is used to initialize instances of the type.
    /// </remarks>
    /// <exclude />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ObjectTypes
    {
        /// <summary>
        /// The identifier for the DataSourceDiagnosticsSummaryType ObjectType.
        /// </summary>
        public const uint DataSourceDiagnosticsSummaryType = 1050;

        /// <summary>
        /// The identifier for the DataSourceDiagnosticsType ObjectType.
        /// </summary>
        public const uint DataSourceDiagnosticsType = 1051;

        /// <summary>
        /// The identifier for the DiagnosticsCounterType ObjectType.
        /// </summary>
        public const uint DiagnosticsCounterType = 1052;

        /// <summary>
        /// The identifier for the AggregationDeviationsCounterType ObjectType.
        /// </summary>
        public const uint AggregationDeviationsCounterType = 1053;

        /// <summary>
        /// The identifier for the AggregationNumberOfOperationsCounterType ObjectType.
        /// </summary>
        public const uint AggregationNumberOfOperationsCounterType = 1054;

        /// <summary>
        /// The identifier for the AverageDeviationsCounterType ObjectType.
        /// </summary>
        public const uint AverageDeviationsCounterType = 1055;

        /// <summary>
        /// The identifier for the AverageNumberOfOperationsCounterType ObjectType.
        /// </summary>
        public const uint AverageNumberOfOperationsCounterType = 1056;

        /// <summary>
        /// The identifier for the LandaliaFileType ObjectType.
        /// </summary>
        public const uint LandaliaFileType = 1002;

        /// <summary>
        /// The identifier for the ConfigurationType ObjectType.
        /// </summary>
        public const uint ConfigurationType = 1006;

        /// <summary>
        /// The identifier for the FileLocationType ObjectType.
        /// </summary>
        public const uint FileLocationType = 1005;

        /// <summary>
        /// The identifier for the VariablesFolderType ObjectType.
        /// </summary>
        public const uint VariablesFolderType = 1003;

        /// <summary>
        /// The identifier for the PublishedHistoricalEventsType ObjectType.
        /// </summary>
        public const uint PublishedHistoricalEventsType = 1102;

        /// <summary>
        /// The identifier for the PublishedFilesType ObjectType.
        /// </summary>
        public const uint PublishedFilesType = 1101;

        /// <summary>
        /// The identifier for the PublishedTriggeredFilesType ObjectType.
        /// </summary>
        public const uint PublishedTriggeredFilesType = 1103;

        /// <summary>
        /// The identifier for the LandaliaSoftwareType ObjectType.
        /// </summary>
        public const uint LandaliaSoftwareType = 1004;

        /// <summary>
        /// The identifier for the OperatingSystemType ObjectType.
        /// </summary>
        public const uint OperatingSystemType = 1001;
    }
}
