#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnExpectedModuleModel Class
    #if (!OPCUA_EXCLUDE_IPnExpectedModuleModel)

    /// <summary>
    /// Stores an instance of the IPnExpectedModuleType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1028u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnExpectedModuleModel : TorteRen.Profinet.UaPn.IPnModuleModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnExpectedModuleModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnExpectedModuleModel(IPnExpectedModuleModel template) : base(template)
        {
            if (template != null)
            {
                this.State = template.State;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The state of module.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumModuleState State { get; set; }
        #endregion
    }
    #endif
    #endregion
}
