#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnRealModuleModel Class
    #if (!OPCUA_EXCLUDE_IPnRealModuleModel)

    /// <summary>
    /// Stores an instance of the IPnRealModuleType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1027u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnRealModuleModel : TorteRen.Profinet.UaPn.IPnModuleModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnRealModuleModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnRealModuleModel(IPnRealModuleModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Diagnosis_ != null)
                {
                    this.Diagnosis_ = template.Diagnosis_.Clone() as PnDeviceDiagnosis[];
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The "Diagnosis_ " of this Module.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnDeviceDiagnosis[] Diagnosis_ { get; set; }
        #endregion
    }
    #endif
    #endregion
}
