/*
 * Maps PROFINET interface and object types to model classes, each tied to a numeric NodeId in the
 * PROFINET namespace through UaTypeDefinition. Controller and device models share
 * IPnEquipmentModel as their base. Every class offers a parameterless constructor that chains to a
 * copy constructor taking a null template.
 */
using NormeTra.UaServer;
using NormeTra.UaBase;

#region Namespaces

namespace TorteRen.Profinet.UaPn
{
    [UaTypeDefinition(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/", NodeId = 1011)]
    public class IPnDomainModel : BaseInterfaceModel
    {
        public IPnDomainModel() : this(null)
        {
        }

        public IPnDomainModel(IPnDomainModel template) : base(template)
        {
        }
    }
    [UaTypeDefinition(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/", NodeId = 1023)]
    public class IPnEquipmentModel : BaseInterfaceModel
    {
        public IPnEquipmentModel() : this(null)
        {
        }

        public IPnEquipmentModel(IPnEquipmentModel template) : base(template)
        {
        }
    }
    [UaTypeDefinition(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/", NodeId = 1003)]
    public class IPnControllerModel : IPnEquipmentModel
    {
        public IPnControllerModel() : this(null)
        {
        }

        public IPnControllerModel(IPnControllerModel template) : base(template)
        {
        }
    }
    [UaTypeDefinition(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/", NodeId = 1002)]
    public class IPnDeviceModel : IPnEquipmentModel
    {
        public IPnDeviceModel() : this(null)
        {
        }

        /// <summary>
        /// The copy constructor copies only the device-specific values after the base copies its
        /// own. String.Clone returns the same string instance, and Array.Clone makes a shallow
        /// copy, so the diagnosis elements themselves are shared with the template.
        /// </summary>
        public IPnDeviceModel(IPnDeviceModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Description != null)
                {
                    Description = template.Description.Clone() as string;
                }

                if (template.Diagnosis_ != null)
                {
                    Diagnosis_ = template.Diagnosis_.Clone() as PnDeviceDiagnosis[];
                }

                State = template.State;

                if (template.Vendor != null)
                {
                    Vendor = template.Vendor.Clone() as string;
                }
            }
        }

        #region Properties

        /// <summary>
        /// These four properties carry UaInstanceDeclaration in the PROFINET namespace and stand
        /// for the device type's child instance declarations.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public string Description { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnDeviceDiagnosis[] Diagnosis_ { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumDeviceState State { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public string Vendor { get; set; }

        #endregion

    }

}
#endregion
