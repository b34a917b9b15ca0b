#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnRealSubmoduleModel Class
    #if (!OPCUA_EXCLUDE_IPnRealSubmoduleModel)

    /// <summary>
    /// Stores an instance of the IPnRealSubmoduleType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1017u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnRealSubmoduleModel : TorteRen.Profinet.UaPn.IPnSubmoduleModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnRealSubmoduleModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnRealSubmoduleModel(IPnRealSubmoduleModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Diagnosis__ != null)
                {
                    this.Diagnosis__ = template.Diagnosis__.Clone() as PnDeviceDiagnosis[];
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The "Diagnosis_ " of this Submodule.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnDeviceDiagnosis[] Diagnosis__ { get; set; }
        #endregion
    }
    #endif
    #endregion
}
