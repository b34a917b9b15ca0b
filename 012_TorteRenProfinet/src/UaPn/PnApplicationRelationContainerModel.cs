#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnApplicationRelationContainerModel Class
    #if (!OPCUA_EXCLUDE_PnApplicationRelationContainerModel)

    /// <summary>
    /// Stores an instance of the PnApplicationRelationContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1024u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnApplicationRelationContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnApplicationRelationContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnApplicationRelationContainerModel(PnApplicationRelationContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
