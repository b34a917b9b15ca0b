#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region NetworkComponentModel Class
    #if (!OPCUA_EXCLUDE_NetworkComponentModel)

    /// <summary>
    /// Stores an instance of the NetworkComponentType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1037u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class NetworkComponentModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public NetworkComponentModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public NetworkComponentModel(NetworkComponentModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Enabled != null)
                {
                    this.Enabled = template.Enabled;
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// states whether a port is in an allowed state (True) or not in an allowed state (False). This state attribute does not apply to a network component instance.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.Boolean> Enabled { get; set; }
        #endregion
    }
    #endif
    #endregion
}
