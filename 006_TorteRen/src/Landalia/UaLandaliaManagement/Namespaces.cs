namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// A class that declares constants for all namespaces referenced by the model design.
    /// </summary>
    /// <exclude />
    public static class Namespaces
    {
        /// <summary>
        /// The URI for the OpcUa namespace.
        /// </summary>
        public const string OpcUa = "http://opcfoundation.org/UA/";
        
        /// <summary>
        /// The URI for the OpcUaXsd namespace.
        /// </summary>
        public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";
        
        /// <summary>
        /// The URI for the UaDi namespace.
        /// </summary>
        public const string UaDi = "http://opcfoundation.org/UA/DI/";
        
        /// <summary>
        /// The URI for the UaDiXsd namespace.
        /// </summary>
        public const string UaDiXsd = "http://opcfoundation.org/UA/DI/Types.xsd";
        
        /// <summary>
        /// The URI for the UaRobotics namespace.
        /// </summary>
        public const string UaRobotics = "http://opcfoundation.org/UA/Robotics/";
        
        /// <summary>
        /// The URI for the UaRoboticsXsd namespace.
        /// </summary>
        public const string UaRoboticsXsd = "http://opcfoundation.org/UA/Robotics/Types.xsd";
        
        /// <summary>
        /// The URI for the UaLandaliaManagement namespace.
        /// </summary>
        public const string UaLandaliaManagement = "http://landalia.com/UA/Management/";
        
        /// <summary>
        /// The URI for the UaLandaliaManagementXsd namespace.
        /// </summary>
        public const string UaLandaliaManagementXsd = "http://landalia.com/UA/Management/Types.xsd";
    }
}
