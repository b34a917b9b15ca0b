#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnAssetContainerModel Class
    #if (!OPCUA_EXCLUDE_PnAssetContainerModel)

    /// <summary>
    /// Stores an instance of the PnAssetContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1021u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnAssetContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnAssetContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnAssetContainerModel(PnAssetContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
