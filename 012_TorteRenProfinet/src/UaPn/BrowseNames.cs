/*
 * Maps C# identifiers to the literal browse-name strings of the PROFINET information model, so
 * other code can name objects, variables, types and references without repeating string literals.
 * Every member is a const string, so C# copies each value into any assembly that uses it at
 * compile time, and changing a value means rebuilding those callers as well. The class holds no
 * state and has no methods, so there is no call order to respect. The list is sorted ordinally by
 * value. Bracketed names come first because '<' sorts before letters, and uppercase sorts before
 * lowercase.
 */
using System;

namespace TorteRen.Profinet.UaPn
{  
    /// <summary>
    /// Defines constants for Objects and Variables with well known BrowsePaths using the default BrowseName at index 0.
    /// </summary>
    public static class BrowseNames
    {   
        /// <summary>
        /// I__ARs holds the bracketed text "&lt;ARs&gt;", while I_ARs below holds plain "ARs".
        /// These are different names, so a lookup with one never matches a node named with the
        /// other.
        /// </summary>
        public const string I__ARs = "<ARs>";
        /// <summary>
        /// I_Assets is "&lt;Assets&gt;" and Assets is "Assets". Whether a leading I_ goes with the
        /// bracketed form varies across the class, so check the value rather than the identifier.
        /// </summary>
        public const string I_Assets = "<Assets>";
        /// <summary>
        /// ComponentName, FeatureName and PortName carry no prefix, yet their values are bracketed.
        /// The value, not the identifier, decides which node a lookup finds.
        /// </summary>
        public const string ComponentName = "<ComponentName>";
        public const string Equipments = "<Equipments>";
        public const string FeatureName = "<FeatureName>";
        /// <summary>
        /// I_Interfaces ("&lt;Interfaces&gt;") is paired with Interfaces_ ("Interfaces"). The
        /// trailing underscore is only there to keep the two identifiers apart and is not part of
        /// the text.
        /// </summary>
        public const string I_Interfaces = "<Interfaces>";
        /// <summary>
        /// Modules holds "&lt;Modules&gt;", while I__Modules holds plain "Modules", so the
        /// unprefixed identifier here is the bracketed one.
        /// </summary>
        public const string Modules = "<Modules>";
        public const string PortName = "<PortName>";
        public const string I_Ports = "<Ports>";
        /// <summary>
        /// Submodules holds "&lt;Submodules&gt;"; the plain form is Submodules__, and the two
        /// underscores are not part of the value.
        /// </summary>
        public const string Submodules = "<Submodules>";
        /// <summary>
        /// Ordinal order puts "API" and "ARInfo" before "ARs", and all three before "Accumulative",
        /// because uppercase letters sort ahead of lowercase ones. New entries should be placed by
        /// the same rule to keep the order.
        /// </summary>
        public const string API = "API";
        public const string ARInfo = "ARInfo";
        public const string I_ARs = "ARs";
        public const string Accumulative = "Accumulative";
        public const string AddInfo = "AddInfo";
        /// <summary>
        /// Objects declares four separate node identifiers named Alarms, Alarms_, Alarms__ and
        /// Alarms___, and all of them share this single browse name. A browse name alone therefore
        /// does not pick out one node.
        /// </summary>
        public const string Alarms = "Alarms";
        public const string Annotation = "Annotation";
        public const string AssetChange = "AssetChange";
        public const string AssetType = "AssetType";
        public const string Assets = "Assets";
        public const string ChannelErrorType = "ChannelErrorType";
        public const string ChannelNumber = "ChannelNumber";
        public const string CommLinkTo = "CommLinkTo";
        public const string DataHoldFactor = "DataHoldFactor";
        public const string Date = "Date";
        public const string DefaultGateways = "DefaultGateways";
        public const string Description = "Description";
        public const string Descriptor = "Descriptor";
        public const string DeviceId = "DeviceId";
        public const string DeviceInstance = "DeviceInstance";
        public const string DeviceRole = "DeviceRole";
        public const string DeviceSubId = "DeviceSubId";
        public const string DeviceVendor = "DeviceVendor";
        public const string DhcpEnabled = "DhcpEnabled";
        public const string DiagInfo = "DiagInfo";
        public const string Diagnosis = "Diagnosis";
        public const string Direction = "Direction";
        public const string Enabled = "Enabled";
        public const string EthernetCable = "EthernetCable";
        public const string EthernetCableType = "EthernetCableType";
        public const string EthernetEnumLinkState = "EthernetEnumLinkState";
        /// <summary>
        /// The identifier ends in an underscore, but the value is exactly "EthernetInterface".
        /// </summary>
        public const string EthernetInterface_ = "EthernetInterface";
        public const string EthernetInterfaceType = "EthernetInterfaceType";
        public const string EthernetPort = "EthernetPort";
        public const string EthernetPortType = "EthernetPortType";
        public const string ExtChannelAddValue = "ExtChannelAddValue";
        public const string ExtChannelErrorType = "ExtChannelErrorType";
        public const string HardwareRevision = "HardwareRevision";
        /// <summary>
        /// The HasPn and IsPn names come in matching pairs: Interface, Port, RealModule and
        /// RealSubmodule each have both. HasPnApplicationRelation instead pairs with two IsPn
        /// names, one for the controller interface and one for the device interface. HasPnAsset,
        /// HasPnExpectedModule and HasPnExpectedSubmodule have no IsPn partner.
        /// </summary>
        public const string HasPnApplicationRelation = "HasPnApplicationRelation";
        public const string HasPnAsset = "HasPnAsset";
        public const string HasPnExpectedModule = "HasPnExpectedModule";
        public const string HasPnExpectedSubmodule = "HasPnExpectedSubmodule";
        public const string HasPnInterface = "HasPnInterface";
        public const string HasPnPort = "HasPnPort";
        public const string HasPnRealModule = "HasPnRealModule";
        public const string HasPnRealSubmodule = "HasPnRealSubmodule";
        public const string HelpText = "HelpText";
        /// <summary>
        /// '&amp;' cannot appear in a C# identifier, so I_M stands for "I&amp;M". The same
        /// substitution is used in I_M5 and PnI_M5Data. Objects has four node identifiers, from I_M
        /// to I_M___, that all carry this one name.
        /// </summary>
        public const string I_M = "I&M";
        public const string I_M5 = "I&M5";
        public const string IPnControllerType = "IPnControllerType";
        public const string IPnDeviceType = "IPnDeviceType";
        public const string IPnDomainType = "IPnDomainType";
        public const string IPnEquipmentType = "IPnEquipmentType";
        public const string IPnExpectedModuleType = "IPnExpectedModuleType";
        public const string IPnExpectedSubmoduleType = "IPnExpectedSubmoduleType";
        public const string IPnInterfaceType = "IPnInterfaceType";
        public const string IPnModuleType = "IPnModuleType";
        public const string IPnRealModuleType = "IPnRealModuleType";
        public const string IPnRealSubmoduleType = "IPnRealSubmoduleType";
        public const string IPnSubmoduleType = "IPnSubmoduleType";
        public const string IPv4FeatureType = "IPv4FeatureType";
        public const string Id = "Id";
        public const string IdentInfo = "IdentInfo";
        public const string IdentNumber = "IdentNumber";
        /// <summary>
        /// The In counters here and the Out counters further down use matching suffixes: Discards,
        /// Errors and Octets.
        /// </summary>
        public const string InDiscards = "InDiscards";
        public const string InErrors = "InErrors";
        public const string InOctets = "InOctets";
        /// <summary>
        /// Interfaces_ is the plain counterpart of I_Interfaces, which holds "&lt;Interfaces&gt;".
        /// </summary>
        public const string Interfaces_ = "Interfaces";
        public const string IpAddress = "IpAddress";
        public const string IsPnApplicationRelationControllerInterface = "IsPnApplicationRelationControllerInterface";
        public const string IsPnApplicationRelationDeviceInterface = "IsPnApplicationRelationDeviceInterface";
        public const string IsPnInterface = "IsPnInterface";
        public const string IsPnPort = "IsPnPort";
        public const string IsPnRealModule = "IsPnRealModule";
        public const string IsPnRealSubmodule = "IsPnRealSubmodule";
        public const string LinkState = "LinkState";
        public const string Location = "Location";
        public const string MacAddress = "MacAddress";
        public const string Maintenance = "Maintenance";
        public const string MaintenanceDemanded = "MaintenanceDemanded";
        public const string MaintenanceRequired = "MaintenanceRequired";
        /// <summary>
        /// I__Modules holds plain "Modules", the reverse of what its prefix suggests when compared
        /// with I__ARs.
        /// </summary>
        public const string I__Modules = "Modules";
        public const string Name = "Name";
        public const string NameOfStation = "NameOfStation";
        public const string NetworkComponentFeatureType = "NetworkComponentFeatureType";
        public const string NetworkComponentType = "NetworkComponentType";
        /// <summary>
        /// Objects lists Nodes and Nodes_ as two node identifiers, and both use this one name.
        /// </summary>
        public const string Nodes = "Nodes";
        public const string OEMDeviceId = "OEMDeviceId";
        public const string OrderId = "OrderId";
        public const string Organization = "Organization";
        public const string OutDiscards = "OutDiscards";
        public const string OutErrors = "OutErrors";
        public const string OutOctets = "OutOctets";
        public const string PhysAddress = "PhysAddress";
        public const string PnApplicationRelationContainerType = "PnApplicationRelationContainerType";
        public const string PnApplicationRelationType = "PnApplicationRelationType";
        public const string PnAssetChangedEventType = "PnAssetChangedEventType";
        public const string PnAssetContainerType = "PnAssetContainerType";
        public const string PnAssetType = "PnAssetType";
        public const string PnControllerAddInType = "PnControllerAddInType";
        public const string PnDeviceAddInType = "PnDeviceAddInType";
        public const string PnDeviceDiagnosis = "PnDeviceDiagnosis";
        public const string PnDiagnosisAlarmType = "PnDiagnosisAlarmType";
        public const string PnDomainAddInType = "PnDomainAddInType";
        public const string PnEnumARState = "PnEnumARState";
        public const string PnEnumARType = "PnEnumARType";
        public const string PnEnumAssetChange = "PnEnumAssetChange";
        public const string PnEnumAssetType = "PnEnumAssetType";
        public const string PnEnumChannelAccumulative = "PnEnumChannelAccumulative";
        public const string PnEnumChannelDirection = "PnEnumChannelDirection";
        public const string PnEnumChannelMaintenance = "PnEnumChannelMaintenance";
        public const string PnEnumChannelSpecifier = "PnEnumChannelSpecifier";
        public const string PnEnumChannelType = "PnEnumChannelType";
        public const string PnEnumDeviceState = "PnEnumDeviceState";
        public const string PnEnumLinkState = "PnEnumLinkState";
        public const string PnEnumModuleState = "PnEnumModuleState";
        public const string PnEnumPortState = "PnEnumPortState";
        public const string PnEnumSubmoduleARInfo = "PnEnumSubmoduleARInfo";
        public const string PnEnumSubmoduleAddInfo = "PnEnumSubmoduleAddInfo";
        public const string PnEnumSubmoduleIdentInfo = "PnEnumSubmoduleIdentInfo";
        public const string PnEquipmentContainerType = "PnEquipmentContainerType";
        public const string PnExpectedModuleContainerType = "PnExpectedModuleContainerType";
        public const string PnExpectedSubmoduleContainerType = "PnExpectedSubmoduleContainerType";
        /// <summary>
        /// "PnI&amp;M5Data" sorts before "PnIdentificationType" because '&amp;' comes before every
        /// letter in ordinal order.
        /// </summary>
        public const string PnI_M5Data = "PnI&M5Data";
        public const string PnIdentificationType = "PnIdentificationType";
        public const string PnInterfaceContainerType = "PnInterfaceContainerType";
        public const string PnOptionSetDeviceRole = "PnOptionSetDeviceRole";
        public const string PnPortContainerType = "PnPortContainerType";
        public const string PnPortStatisticType = "PnPortStatisticType";
        public const string PnPortType = "PnPortType";
        public const string PnRealModuleContainerType = "PnRealModuleContainerType";
        public const string PnRealSubmoduleContainerType = "PnRealSubmoduleContainerType";
        public const string PnSubmoduleStateType = "PnSubmoduleStateType";
        public const string PnTopologyChangedEventType = "PnTopologyChangedEventType";
        public const string PortState = "PortState";
        /// <summary>
        /// Ports_ is the plain "Ports"; I_Ports holds "&lt;Ports&gt;". Ordinally, "PortState" comes
        /// before "Ports" because 'S' sorts before 's'.
        /// </summary>
        public const string Ports_ = "Ports";
        public const string ProfileId = "ProfileId";
        public const string ProfileSpecificType = "ProfileSpecificType";
        public const string QualifiedChannelQualifier = "QualifiedChannelQualifier";
        public const string QualifiedInfo = "QualifiedInfo";
        public const string ReductionRatio = "ReductionRatio";
        public const string SendClockFactor = "SendClockFactor";
        public const string SerialNumber = "SerialNumber";
        /// <summary>
        /// Methods defines two method identifiers, ShowLocation and ShowLocation_, and both use
        /// this one browse name. Their numeric identifiers are what tell them apart.
        /// </summary>
        public const string ShowLocation = "ShowLocation";
        public const string Signature = "Signature";
        public const string Slot = "Slot";
        public const string SoftwareRevision = "SoftwareRevision";
        public const string Specifier = "Specifier";
        public const string State = "State";
        /// <summary>
        /// Objects has Statistic and Statistic_ as separate node identifiers, and both share this
        /// name.
        /// </summary>
        public const string Statistic = "Statistic";
        /// <summary>
        /// Submodules__ is the plain "Submodules" and pairs with Submodules, which holds the
        /// bracketed form.
        /// </summary>
        public const string Submodules__ = "Submodules";
        public const string SubnetMask = "SubnetMask";
        public const string Subslot = "Subslot";
        public const string TagFunction = "TagFunction";
        public const string TagLocation = "TagLocation";
        public const string Type = "Type";
        public const string TypeIdentification = "TypeIdentification";
        public const string UniqueIdentifier = "UniqueIdentifier";
        public const string UserStructureIdentifier = "UserStructureIdentifier";
        public const string Vendor = "Vendor";
        public const string VendorId = "VendorId";
        public const string Version = "Version";
        /// <summary>
        /// The identifier is the URI with ':', '/' and '.' each replaced by '_'. The value is the
        /// same text as Namespaces.UaPn and as the DataContract namespace on the enumerations.
        /// </summary>
        public const string http___opcfoundation_org_UA_PROFINET_ = "http://opcfoundation.org/UA/PROFINET/";
        /// <summary>
        /// This is the short text "opcuapn", not the namespace URI. Code that needs the full URI
        /// must use the constant above or Namespaces.UaPn.
        /// </summary>
        public const string opcuapn_XmlSchema = "opcuapn";
    }
}
