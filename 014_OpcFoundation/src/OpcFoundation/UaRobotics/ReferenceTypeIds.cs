namespace OpcFoundation.UaRobotics
{
    using NormeTra.UaBase;
    using NormeTra.UaSchema;
    using NormeTra.UaServer;

    /// <summary>
    /// A class that declares constants for all ReferenceTypes in the model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ReferenceTypeIds
    {
        /// <summary>
        /// The identifier for the Controls ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId Controls = new ExpandedNodeId(4002u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the HasSafetyStates ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId HasSafetyStates = new ExpandedNodeId(18182u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the HasSlave ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId HasSlave = new ExpandedNodeId(18183u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the IsDrivenBy ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId IsDrivenBy = new ExpandedNodeId(18180u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the Moves ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId Moves = new ExpandedNodeId(18178u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the Requires ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId Requires = new ExpandedNodeId(18179u, "http://opcfoundation.org/UA/Robotics/");

        /// <summary>
        /// The identifier for the IsConnectedTo ReferenceType.
        /// </summary>
        public static readonly ExpandedNodeId IsConnectedTo = new ExpandedNodeId(18181u, "http://opcfoundation.org/UA/Robotics/");
    }
}
