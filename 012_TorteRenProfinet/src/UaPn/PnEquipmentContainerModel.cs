#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnEquipmentContainerModel Class
    #if (!OPCUA_EXCLUDE_PnEquipmentContainerModel)

    /// <summary>
    /// Stores an instance of the PnEquipmentContainerType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1001u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnEquipmentContainerModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnEquipmentContainerModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnEquipmentContainerModel(PnEquipmentContainerModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
}
