#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnExpectedSubmoduleContainerModel Class
    #if (!OPCUA_EXCLUDE_PnExpectedSubmoduleContainerModel)

    /// <summary>
    /// Stores an instance of the PnExpectedSubmoduleContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1035u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnExpectedSubmoduleContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnExpectedSubmoduleContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnExpectedSubmoduleContainerModel(PnExpectedSubmoduleContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
