#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnExpectedModuleContainerModel Class
    #if (!OPCUA_EXCLUDE_PnExpectedModuleContainerModel)

    /// <summary>
    /// Stores an instance of the PnExpectedModuleContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1033u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnExpectedModuleContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnExpectedModuleContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnExpectedModuleContainerModel(PnExpectedModuleContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
