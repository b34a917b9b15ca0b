#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnInterfaceContainerModel Class
    #if (!OPCUA_EXCLUDE_PnInterfaceContainerModel)

    /// <summary>
    /// Stores an instance of the PnInterfaceContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1022u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnInterfaceContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnInterfaceContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnInterfaceContainerModel(PnInterfaceContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
