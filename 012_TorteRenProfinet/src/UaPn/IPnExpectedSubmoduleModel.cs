#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnExpectedSubmoduleModel Class
    #if (!OPCUA_EXCLUDE_IPnExpectedSubmoduleModel)

    /// <summary>
    /// Stores an instance of the IPnExpectedSubmoduleType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1016u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnExpectedSubmoduleModel : TorteRen.Profinet.UaPn.IPnSubmoduleModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnExpectedSubmoduleModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnExpectedSubmoduleModel(IPnExpectedSubmoduleModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
