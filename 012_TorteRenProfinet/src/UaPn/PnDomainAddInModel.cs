#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnDomainAddInModel Class
    #if (!OPCUA_EXCLUDE_PnDomainAddInModel)

    /// <summary>
    /// Stores an instance of the PnDomainAddInType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1039u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnDomainAddInModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnDomainAddInModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnDomainAddInModel(PnDomainAddInModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
