#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnAssetModel Class
    #if (!OPCUA_EXCLUDE_PnAssetModel)

    /// <summary>
    /// Stores an instance of the PnAssetType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1004u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnAssetModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnAssetModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnAssetModel(PnAssetModel template) : base(template)
        {
            if (template != null)
            {
                this.Annotation = template.Annotation == null ? null : template.Annotation.Clone() as System.String;

                this.DeviceId = template.DeviceId;

                this.DeviceSubId = template.DeviceSubId;

                if (template.HardwareRevision != null)
                {
                    this.HardwareRevision = template.HardwareRevision.Clone() as System.String;
                }

                this.Location = template.Location == null ? null : template.Location.Clone() as System.String;

                this.OrderId = template.OrderId == null ? null : template.OrderId.Clone() as System.String;

                this.Organization = template.Organization;

                this.SerialNumber = template.SerialNumber == null ? null : template.SerialNumber.Clone() as System.String;

                if (template.SoftwareRevision != null)
                {
                    this.SoftwareRevision = template.SoftwareRevision.Clone() as System.String;
                }

                this.TypeIdentification = template.TypeIdentification;

                this.UniqueIdentifier = template.UniqueIdentifier;

                this.VendorId = template.VendorId;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// A free text to tag an asset with maintenance information.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Annotation { get; set; }

        /// <summary>
        /// A vendor specific Device Identifier. [Data Types and Constants of DCE/RPC IO CR Block, 0x0000-0x7fff]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 DeviceId { get; set; }

        /// <summary>
        /// A vendor specific Vendor String.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 DeviceSubId { get; set; }

        /// <summary>
        /// HardwareRevision of this Asset, BLOCK-HW-REVISION with a minimum 1 char and maximum 64 chars
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String HardwareRevision { get; set; }

        /// <summary>
        /// Physical location description of this Asset.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Location { get; set; }

        /// <summary>
        /// OrderId of this Asset
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String OrderId { get; set; }

        /// <summary>
        /// Container for the optional Module blocks of a Device. One Module block containts ModuleIdentNumber, ModuleID and SubslotInfo. This optional block shall be supported if a Device supports modules.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 Organization { get; set; }

        /// <summary>
        /// SerialNumber of this Asset
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String SerialNumber { get; set; }

        /// <summary>
        /// SoftwareRevision of this Asset, BLOCK-SW-REVISION with a minimum 1 char and maximum 64 chars
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String SoftwareRevision { get; set; }

        /// <summary>
        /// A vendor specific Vendor String. [0..254 octets]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 TypeIdentification { get; set; }

        /// <summary>
        /// UUID identifies the NetworkComponent.The UUID shall fullfill the requirements for UUID/GUID according ISO 9834/8 and CCITT X.667; 10 bytes header, 6 bytes as product GUID.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public NormeTra.UaBase.Uuid UniqueIdentifier { get; set; }

        /// <summary>
        /// A vendor specific Vendor String. [0..254 octets]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 VendorId { get; set; }
        #endregion
    }
    #endif
    #endregion
}
