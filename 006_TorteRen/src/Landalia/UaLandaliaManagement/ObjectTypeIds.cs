namespace Landalia.UaLandaliaManagement
{
	#region UaObjectIds

	[System.CodeDom.Compiler.GeneratedCode("UaModeler", "1.6.5")]
	public static class ObjectTypeIds
	{
		public static readonly NormeTra.UaBase.ExpandedNodeId DataSourceDiagnosticsSummaryType = new NormeTra.UaBase.ExpandedNodeId(1050u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId DataSourceDiagnosticsType = new NormeTra.UaBase.ExpandedNodeId(1051u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId DiagnosticsCounterType = new NormeTra.UaBase.ExpandedNodeId(1052u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId AggregationDeviationsCounterType = new NormeTra.UaBase.ExpandedNodeId(1053u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId AggregationNumberOfOperationsCounterType = new NormeTra.UaBase.ExpandedNodeId(1054u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId AverageDeviationsCounterType = new NormeTra.UaBase.ExpandedNodeId(1055u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId AverageNumberOfOperationsCounterType = new NormeTra.UaBase.ExpandedNodeId(1056u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId LandaliaFileType = new NormeTra.UaBase.ExpandedNodeId(1002u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId ConfigurationType = new NormeTra.UaBase.ExpandedNodeId(1006u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId FileLocationType = new NormeTra.UaBase.ExpandedNodeId(1005u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId VariablesFolderType = new NormeTra.UaBase.ExpandedNodeId(1003u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId PublishedHistoricalEventsType = new NormeTra.UaBase.ExpandedNodeId(1102u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId PublishedFilesType = new NormeTra.UaBase.ExpandedNodeId(1101u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId PublishedTriggeredFilesType = new NormeTra.UaBase.ExpandedNodeId(1103u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId LandaliaSoftwareType = new NormeTra.UaBase.ExpandedNodeId(1004u, "http://landalia.com/UA/Management/");
		public static readonly NormeTra.UaBase.ExpandedNodeId OperatingSystemType = new NormeTra.UaBase.ExpandedNodeId(1001u, "http://landalia.com/UA/Management/");
	}

	#endregion
}
