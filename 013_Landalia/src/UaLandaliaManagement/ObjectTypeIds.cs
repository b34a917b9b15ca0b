using System;

namespace Landalia.UaLandaliaManagement
{
    #region ObjectType Identifiers
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    #region ObjectTypeIds Class
    public static class ObjectTypeIds
    {
        #region Object Type Identifiers
        #pragma warning disable 1591
        public static readonly Opc.Ua.ExpandedNodeId VariablesFolderType = new Opc.Ua.ExpandedNodeId((uint)1003, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId LandaliaFileType = new Opc.Ua.ExpandedNodeId((uint)1002, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId LandaliaSoftwareType = new Opc.Ua.ExpandedNodeId((uint)1004, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId OperatingSystemType = new Opc.Ua.ExpandedNodeId((uint)1001, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedFilesType = new Opc.Ua.ExpandedNodeId((uint)1101, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedHistoricalEventsType = new Opc.Ua.ExpandedNodeId((uint)1102, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId PublishedTriggeredFilesType = new Opc.Ua.ExpandedNodeId((uint)1103, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId FileLocationType = new Opc.Ua.ExpandedNodeId((uint)1005, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId ConfigurationType = new Opc.Ua.ExpandedNodeId((uint)1006, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DataSourceDiagnosticsSummaryType = new Opc.Ua.ExpandedNodeId((uint)1050, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DataSourceDiagnosticsType = new Opc.Ua.ExpandedNodeId((uint)1051, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId DiagnosticsCounterType = new Opc.Ua.ExpandedNodeId((uint)1052, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId AggregationDeviationsCounterType = new Opc.Ua.ExpandedNodeId((uint)1053, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId AggregationNumberOfOperationsCounterType = new Opc.Ua.ExpandedNodeId((uint)1054, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId AverageDeviationsCounterType = new Opc.Ua.ExpandedNodeId((uint)1055, "http://landalia.com/UA/Management/");
        public static readonly Opc.Ua.ExpandedNodeId AverageNumberOfOperationsCounterType = new Opc.Ua.ExpandedNodeId((uint)1056, "http://landalia.com/UA/Management/");
        #pragma warning restore 1591
        #endregion
    }
    #endregion
    #endregion
}
