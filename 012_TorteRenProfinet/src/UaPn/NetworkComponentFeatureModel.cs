#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region NetworkComponentFeatureModel Class
    #if (!OPCUA_EXCLUDE_NetworkComponentFeatureModel)

    /// <summary>
    /// Stores an instance of the NetworkComponentFeatureType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1015u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class NetworkComponentFeatureModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public NetworkComponentFeatureModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public NetworkComponentFeatureModel(NetworkComponentFeatureModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
