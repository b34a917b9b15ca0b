using System;
using System.CodeDom.Compiler;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace OpcFoundation.UaMachinery
{		
    /// <summary>
    /// The identifiers for all Object nodes defined in the Opc.Ua.Machinery namespace.
    /// </summary>
    /// <exclude />
	[GeneratedCodeAttribute("UaModeler", "1.6.5")]
	public static class ObjectIds
	{
		public static readonly ExpandedNodeId MachineComponentsType_Component = new ExpandedNodeId(5002, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineComponentsType_Component_Identification = new ExpandedNodeId(5003, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Machines = new ExpandedNodeId(1001, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery_ = new ExpandedNodeId(5001, "http://opcfoundation.org/UA/Machinery/");
    } 

    /// <summary>
    /// The identifiers for all ObjectType nodes defined in the Opc.Ua.Machinery namespace.
    /// </summary>
    /// <exclude />
	[GeneratedCodeAttribute("UaModeler", "1.6.5")]
	public static class ObjectTypeIds
	{
		public static readonly ExpandedNodeId IMachineTagNameplateType = new ExpandedNodeId(1011, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineryItemVendorNameplateType = new ExpandedNodeId(1003, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineVendorNameplateType = new ExpandedNodeId(1010, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType = new ExpandedNodeId(1004, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineIdentificationType = new ExpandedNodeId(1012, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryComponentIdentificationType = new ExpandedNodeId(1005, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineComponentsType = new ExpandedNodeId(1006, "http://opcfoundation.org/UA/Machinery/");
    } 

    /// <summary>
    /// The identifiers for all Variable nodes defined in the Opc.Ua.Machinery namespace.
    /// </summary>
    /// <exclude />
	[GeneratedCodeAttribute("UaModeler", "1.6.5")]
	public static class VariableIds
	{
		public static readonly ExpandedNodeId IMachineTagNameplateType_Location = new ExpandedNodeId(6028, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineVendorNameplateType_ProductInstanceUri = new ExpandedNodeId(6023, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineryItemVendorNameplateType_InitialOperationDate = new ExpandedNodeId(6027, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineryItemVendorNameplateType_Manufacturer = new ExpandedNodeId(6022, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineryItemVendorNameplateType_MonthOfConstruction = new ExpandedNodeId(6026, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineryItemVendorNameplateType_SerialNumber = new ExpandedNodeId(6024, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId IMachineryItemVendorNameplateType_YearOfConstruction = new ExpandedNodeId(6025, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_AssetId = new ExpandedNodeId(6013, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_ComponentName = new ExpandedNodeId(6014, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_DeviceClass = new ExpandedNodeId(6012, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_HardwareRevision = new ExpandedNodeId(6010, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_InitialOperationDate = new ExpandedNodeId(6006, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineIdentificationType_DefaultInstanceBrowseName = new ExpandedNodeId(6030, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineIdentificationType_Location = new ExpandedNodeId(6029, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineIdentificationType_ProductInstanceUri = new ExpandedNodeId(6015, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryComponentIdentificationType_DefaultInstanceBrowseName = new ExpandedNodeId(6016, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryComponentIdentificationType_DeviceRevision = new ExpandedNodeId(6017, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_Manufacturer = new ExpandedNodeId(6002, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_ManufacturerUri = new ExpandedNodeId(6007, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_Model = new ExpandedNodeId(6008, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_MonthOfConstruction = new ExpandedNodeId(6005, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_ProductCode = new ExpandedNodeId(6009, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_ProductInstanceUri = new ExpandedNodeId(6001, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_SerialNumber = new ExpandedNodeId(6003, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_SoftwareRevision = new ExpandedNodeId(6011, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineryItemIdentificationType_YearOfConstruction = new ExpandedNodeId(6004, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineComponentsType_Component_Identification_Manufacturer = new ExpandedNodeId(6019, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineComponentsType_Component_Identification_SerialNumber = new ExpandedNodeId(6020, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId MachineComponentsType_DefaultInstanceBrowseName = new ExpandedNodeId(6018, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__IsNamespaceSubset = new ExpandedNodeId(6031, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__NamespacePublicationDate = new ExpandedNodeId(6032, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__NamespaceUri = new ExpandedNodeId(6033, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__NamespaceVersion = new ExpandedNodeId(6034, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__StaticNodeIdTypes = new ExpandedNodeId(6035, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__StaticNumericNodeIdRange = new ExpandedNodeId(6036, "http://opcfoundation.org/UA/Machinery/");
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_Machinery__StaticStringNodeIdPattern = new ExpandedNodeId(6037, "http://opcfoundation.org/UA/Machinery/");
    } 
}
