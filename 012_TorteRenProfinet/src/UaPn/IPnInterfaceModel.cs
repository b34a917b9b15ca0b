#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnInterfaceModel Class
    #if (!OPCUA_EXCLUDE_IPnInterfaceModel)

    /// <summary>
    /// Stores an instance of the IPnInterfaceType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1010u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnInterfaceModel : NormeTra.UaServer.BaseInterfaceModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnInterfaceModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnInterfaceModel(IPnInterfaceModel template) : base(template)
        {
            if (template != null)
            {
                this.DeviceId = template.DeviceId;

                if (template.DeviceInstance != null)
                {
                    this.DeviceInstance = template.DeviceInstance;
                }

                this.DeviceRole = template.DeviceRole == null ? null : template.DeviceRole.Clone() as PnOptionSetDeviceRole;

                this.DeviceVendor = template.DeviceVendor == null ? null : template.DeviceVendor.Clone() as string;

                this.NameOfStation = template.NameOfStation == null ? null : template.NameOfStation.Clone() as string;

                if (template.OEMDeviceId != null)
                {
                    this.OEMDeviceId = template.OEMDeviceId;
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// A vendor specific Device Identifier. [Data Types and Constants of DCE/RPC IO CR Block, 0x0000-0x7fff]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 DeviceId { get; set; }

        /// <summary>
        /// The instance number if this Device. This attribute is used if multiple devices with the same identification exist. [0..8191]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.UInt16> DeviceInstance { get; set; }

        /// <summary>
        /// PNIO Device functional_mode capabilities
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnOptionSetDeviceRole DeviceRole { get; set; }

        /// <summary>
        /// The name of the manufacturer. [1..240 octets]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String DeviceVendor { get; set; }

        /// <summary>
        /// The logical name of the station. [1..240 ASCII characters]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String NameOfStation { get; set; }

        /// <summary>
        /// A vendor specific Vendor String. [0..254 octets]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.UInt16> OEMDeviceId { get; set; }
        #endregion
    }
    #endif
    #endregion
}
