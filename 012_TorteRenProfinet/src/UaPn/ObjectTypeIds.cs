namespace TorteRen.Profinet.UaPn
{
    using NormeTra.UaSchema;
    using NormeTra.UaBase;

   	/// <summary>
	/// A class that declares constants for all ObjectTypes in the model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
	public static class ObjectTypeIds
	{
		/// <summary>
		/// The identifier for the PnDiagnosisAlarmType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnDiagnosisAlarmType = new ExpandedNodeId(1005U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnAssetChangedEventType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnAssetChangedEventType = new ExpandedNodeId(1006U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnTopologyChangedEventType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnTopologyChangedEventType = new ExpandedNodeId(1007U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnDomainType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnDomainType = new ExpandedNodeId(1011U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnEquipmentType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnEquipmentType = new ExpandedNodeId(1023U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnControllerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnControllerType = new ExpandedNodeId(1003U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnDeviceType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnDeviceType = new ExpandedNodeId(1002U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnInterfaceType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnInterfaceType = new ExpandedNodeId(1010U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnModuleType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnModuleType = new ExpandedNodeId(1026U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnExpectedModuleType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnExpectedModuleType = new ExpandedNodeId(1028U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnRealModuleType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnRealModuleType = new ExpandedNodeId(1027U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnSubmoduleType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnSubmoduleType = new ExpandedNodeId(1025U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnExpectedSubmoduleType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnExpectedSubmoduleType = new ExpandedNodeId(1016U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPnRealSubmoduleType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPnRealSubmoduleType = new ExpandedNodeId(1017U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the NetworkComponentFeatureType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId NetworkComponentFeatureType = new ExpandedNodeId(1015U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IPv4FeatureType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId IPv4FeatureType = new ExpandedNodeId(1041U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the NetworkComponentType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId NetworkComponentType = new ExpandedNodeId(1037U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the EthernetCableType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId EthernetCableType = new ExpandedNodeId(1036U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the EthernetInterfaceType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId EthernetInterfaceType = new ExpandedNodeId(1018U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the EthernetPortType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId EthernetPortType = new ExpandedNodeId(1019U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnApplicationRelationContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnApplicationRelationContainerType = new ExpandedNodeId(1024U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnApplicationRelationType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnApplicationRelationType = new ExpandedNodeId(1030U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnAssetContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnAssetContainerType = new ExpandedNodeId(1021U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnAssetType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnAssetType = new ExpandedNodeId(1004U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnControllerAddInType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnControllerAddInType = new ExpandedNodeId(1014U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnDeviceAddInType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnDeviceAddInType = new ExpandedNodeId(1029U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnDomainAddInType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnDomainAddInType = new ExpandedNodeId(1039U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnEquipmentContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnEquipmentContainerType = new ExpandedNodeId(1001U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnExpectedModuleContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnExpectedModuleContainerType = new ExpandedNodeId(1033U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnExpectedSubmoduleContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnExpectedSubmoduleContainerType = new ExpandedNodeId(1035U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnIdentificationType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnIdentificationType = new ExpandedNodeId(1008U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnInterfaceContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnInterfaceContainerType = new ExpandedNodeId(1022U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnPortContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnPortContainerType = new ExpandedNodeId(1020U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnPortStatisticType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnPortStatisticType = new ExpandedNodeId(1032U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnPortType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnPortType = new ExpandedNodeId(1009U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnRealModuleContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnRealModuleContainerType = new ExpandedNodeId(1031U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnRealSubmoduleContainerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnRealSubmoduleContainerType = new ExpandedNodeId(1034U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnSubmoduleStateType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId PnSubmoduleStateType = new ExpandedNodeId(1012U, "http://opcfoundation.org/UA/PROFINET/");
	}
}
