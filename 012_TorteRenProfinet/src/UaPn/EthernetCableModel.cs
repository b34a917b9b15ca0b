#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region EthernetCableModel Class
    #if (!OPCUA_EXCLUDE_EthernetCableModel)

    /// <summary>
    /// Stores an instance of the EthernetCableType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1036u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class EthernetCableModel : TorteRen.Profinet.UaPn.NetworkComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public EthernetCableModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public EthernetCableModel(EthernetCableModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
