#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPv4FeatureModel Class
    #if (!OPCUA_EXCLUDE_IPv4FeatureModel)

    /// <summary>
    /// Stores an instance of the IPv4FeatureType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1041u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPv4FeatureModel : TorteRen.Profinet.UaPn.NetworkComponentFeatureModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPv4FeatureModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPv4FeatureModel(IPv4FeatureModel template) : base(template)
        {
            if (template != null)
            {
                this.DefaultGateways = template.DefaultGateways == null ? null : template.DefaultGateways.Clone() as System.Byte[];

                this.DhcpEnabled = template.DhcpEnabled;

                this.IpAddress = template.IpAddress == null ? null : template.IpAddress.Clone() as System.Byte[];

                this.SubnetMask = template.SubnetMask == null ? null : template.SubnetMask.Clone() as System.Byte[];
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The IP address of routers, options = 0x03. If this option is available, DefaultGateways contains the IP address of at least one default IP router.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Byte[] DefaultGateways { get; set; }

        /// <summary>
        /// This Boolean indicates, if DHCP is enabled for this interface. [True = DHCP is enabled for this interface.]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Boolean DhcpEnabled { get; set; }

        /// <summary>
        /// The first four bytes form the 32-bit IP address value. This is the IP address assigned to this Ethernet interface.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Byte[] IpAddress { get; set; }

        /// <summary>
        /// The first four bytes form the SubnetMask 32-bit value. This is the Subnet mask assigned to this Ethernet interface.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Byte[] SubnetMask { get; set; }
        #endregion
    }
    #endif
    #endregion
}
