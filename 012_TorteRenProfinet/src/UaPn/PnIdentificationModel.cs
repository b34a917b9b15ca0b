#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnIdentificationModel Class
    #if (!OPCUA_EXCLUDE_PnIdentificationModel)

    /// <summary>
    /// Stores an instance of the PnIdentificationType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1008u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnIdentificationModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnIdentificationModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnIdentificationModel(PnIdentificationModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Date != null)
                {
                    this.Date = template.Date;
                }

                if (template.Descriptor != null)
                {
                    this.Descriptor = template.Descriptor.Clone() as System.String;
                }

                this.HardwareRevision = template.HardwareRevision == null ? null : template.HardwareRevision.Clone() as System.String;

                if (template.I_M5 != null)
                {
                    this.I_M5 = template.I_M5.Clone() as PnI_M5Data[];
                }

                this.OrderId = template.OrderId == null ? null : template.OrderId.Clone() as System.String;

                this.ProfileId = template.ProfileId;

                this.ProfileSpecificType = template.ProfileSpecificType;

                this.SerialNumber = template.SerialNumber == null ? null : template.SerialNumber.Clone() as System.String;

                if (template.Signature != null)
                {
                    this.Signature = template.Signature.Clone() as System.Byte[];
                }

                this.SoftwareRevision = template.SoftwareRevision == null ? null : template.SoftwareRevision.Clone() as System.String;

                if (template.TagFunction != null)
                {
                    this.TagFunction = template.TagFunction.Clone() as System.String;
                }

                if (template.TagLocation != null)
                {
                    this.TagLocation = template.TagLocation.Clone() as System.String;
                }

                this.VendorId = template.VendorId;

                this.Version = template.Version == null ? null : template.Version.Clone() as System.String;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The code for the calendar week in which the mechanical/electrical production was completed. This attribute is present only when the product is produced with the shortdate optimized vendor-specific encoding (VendorID != 0x011E). The format is defined as YYWW where YY stands for the year within the century (0-99)); WW stands for the CalendarWeek (0-53). This field is being coded in Binary Coded Decimals and the BaseRegister remains optional as for the LongDate field.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.DateTime> Date { get; set; }

        /// <summary>
        /// A vendor specific device description string e.g. Sub-Category
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Descriptor { get; set; }

        /// <summary>
        /// the value of HardwareRevision [1..64 characters]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String HardwareRevision { get; set; }

        /// <summary>
        /// Free text with support for National Characters containing the vendors name and the Device's product name.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnI_M5Data[] I_M5 { get; set; }

        /// <summary>
        /// The order Id is the unique order id assigned by the vendor. The I1 (Idx 0xaff1) always shows the current order Id of the IO device. The I0 (Idx 0xaff0) always shows the current IO device description.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String OrderId { get; set; }

        /// <summary>
        /// The ProfileTable is the index of the ProfileTable used by the vendor for this device. ProfileTables are released by a OUG during specification and development of a certain device family or based on requirements from a user organisation.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt32 ProfileId { get; set; }

        /// <summary>
        /// Corresponds to a ManufacturerSpecificType
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 ProfileSpecificType { get; set; }

        /// <summary>
        /// A string up to 16 characters consisting of a vendor specific serial or planning number. Its value cannot be altered and is assigned once in production. The value must be unique within the network.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String SerialNumber { get; set; }

        /// <summary>
        /// Electronical IO device signature of the IO device description. An IO supervisor may read out this electronical signature (see 5.11.5.2.3) to find out if an IO device description of an IO device meets the description of the IO device in use.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Byte[] Signature { get; set; }

        /// <summary>
        /// The format of the value is 'V a.b.c' [SW-Version].[SW-Revision]. [1..64].
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String SoftwareRevision { get; set; }

        /// <summary>
        /// The value shall represent TagFunction in IM4 package in up to 20 ASCII characters. IM4 information may be overwritten by write access.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String TagFunction { get; set; }

        /// <summary>
        /// The value shall represent TagLocation in IM4 package in up to 22 ASCII characters. IM4 information may be overwritten by write access
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String TagLocation { get; set; }

        /// <summary>
        /// The VendorId contains the inique vendor id allocated by the IANA which is to be listed under the url ttp://www.iana.org/assignments/enterprise-numbers solely for the use of PROFINET.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 VendorId { get; set; }

        /// <summary>
        /// The format of the value is "V a.b" [Software-Version.Revision]. This shall be the value of the VERSION statement in the IO Device Description [1..64 characters]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Version { get; set; }
        #endregion
    }
    #endif
    #endregion
}
