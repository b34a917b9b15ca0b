using Opc.Ua;

#pragma warning disable 1591

namespace Landalia.UaLandaliaRobotics
{
    #region Namespace Declarations
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class Namespaces
    {
        /// <summary>
        /// The URI for the UaLandaliaRobotics namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string UaLandaliaRobotics = "http://landalia.com/UA/Robotics/";

        /// <summary>
        /// The URI for the UaLandaliaRoboticsXsd namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string UaLandaliaRoboticsXsd = "http://landalia.com/UA/Robotics/Types.xsd";

        /// <summary>
        /// The URI for the UaLandaliaManagement namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string UaLandaliaManagement = "http://landalia.com/UA/Management/";

        /// <summary>
        /// The URI for the UaLandaliaManagementXsd namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string UaLandaliaManagementXsd = "http://landalia.com/UA/Management/Types.xsd";

        /// <summary>
        /// The URI for the OpcUaRobotics namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string OpcUaRobotics = "http://opcfoundation.org/UA/Robotics/";

        /// <summary>
        /// The URI for the OpcUaRoboticsXsd namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string OpcUaRoboticsXsd = "http://opcfoundation.org/UA/Robotics/Types.xsd";

        /// <summary>
        /// The URI for the OpcUaDi namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string OpcUaDi = "http://opcfoundation.org/UA/DI/";

        /// <summary>
        /// The URI for the OpcUaDiXsd namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string OpcUaDiXsd = "http://opcfoundation.org/UA/DI/Types.xsd";

        /// <summary>
        /// The URI for the OpcUa namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string OpcUa = "http://opcfoundation.org/UA/";

        /// <summary>
        /// The URI for the OpcUaXsd namespace (.NET code namespace is 'Landalia.UaLandaliaRobotics').
        /// </summary>
        public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";
    }
    #endregion
}
#pragma warning restore 1591
