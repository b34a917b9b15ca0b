#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region EthernetInterfaceModel Class
    #if (!OPCUA_EXCLUDE_EthernetInterfaceModel)

    /// <summary>
    /// Stores an instance of the EthernetInterfaceType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1018u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class EthernetInterfaceModel : TorteRen.Profinet.UaPn.NetworkComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public EthernetInterfaceModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public EthernetInterfaceModel(EthernetInterfaceModel template) : base(template)
        {
            if (template != null)
            {
                this.MacAddress = template.MacAddress == null ? null : template.MacAddress.Clone() as System.Byte[];
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// contains the MAC address assigned to a port, i.e. it is a hardware address according to IEEE 802-2001. This attribute is read-only.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Byte[] MacAddress { get; set; }
        #endregion
    }
    #endif
    #endregion
}
