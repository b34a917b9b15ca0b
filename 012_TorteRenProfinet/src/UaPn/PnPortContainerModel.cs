#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnPortContainerModel Class
    #if (!OPCUA_EXCLUDE_PnPortContainerModel)

    /// <summary>
    /// Stores an instance of the PnPortContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1020u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnPortContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnPortContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnPortContainerModel(PnPortContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
