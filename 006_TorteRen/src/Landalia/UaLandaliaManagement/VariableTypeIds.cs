namespace Landalia.UaLandaliaManagement
{
    #region VariableType Identifiers
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class VariableTypeIds 
    {
        /// <summary>
        /// Identifier for the DeviationVariableType VariableType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId DeviationVariableType = new NormeTra.UaBase.ExpandedNodeId(15680u, "http://landalia.com/UA/Management/");

        /// <summary>
        /// Identifier for the NumberOfOperationsVariableType VariableType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId NumberOfOperationsVariableType = new NormeTra.UaBase.ExpandedNodeId(15674u, "http://landalia.com/UA/Management/");

        /// <summary>
        /// Identifier for the PartitionInformationType VariableType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId PartitionInformationType = new NormeTra.UaBase.ExpandedNodeId(15660u, "http://landalia.com/UA/Management/");

        /// <summary>
        /// Identifier for the ProcessResourceType VariableType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ProcessResourceType = new NormeTra.UaBase.ExpandedNodeId(15641u, "http://landalia.com/UA/Management/");

        /// <summary>
        /// Identifier for the ServiceResourceType VariableType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ServiceResourceType = new NormeTra.UaBase.ExpandedNodeId(15652u, "http://landalia.com/UA/Management/");

        /// <summary>
        /// Identifier for the SmartAttributeType VariableType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId SmartAttributeType = new NormeTra.UaBase.ExpandedNodeId(15666u, "http://landalia.com/UA/Management/");
    }
    #endregion
}
