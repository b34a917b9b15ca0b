#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnControllerAddInModel Class
    #if (!OPCUA_EXCLUDE_PnControllerAddInModel)

    /// <summary>
    /// Stores an instance of the PnControllerAddInType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1014u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnControllerAddInModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnControllerAddInModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnControllerAddInModel(PnControllerAddInModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
