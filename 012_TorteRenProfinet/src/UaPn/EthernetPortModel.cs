#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region EthernetPortModel Class
    #if (!OPCUA_EXCLUDE_EthernetPortModel)

    /// <summary>
    /// Stores an instance of the EthernetPortType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1019u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class EthernetPortModel : TorteRen.Profinet.UaPn.NetworkComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public EthernetPortModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public EthernetPortModel(EthernetPortModel template) : base(template)
        {
            if (template != null)
            {
                if (template.PhysAddress != null)
                {
                    this.PhysAddress = template.PhysAddress.Clone() as System.Byte[];
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The physical address of this port
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Byte[] PhysAddress { get; set; }
        #endregion
    }
    #endif
    #endregion
}
