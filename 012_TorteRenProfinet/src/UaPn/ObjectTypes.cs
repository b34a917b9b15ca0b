namespace TorteRen.Profinet.UaPn
{
    /// <summary>
    /// A class that declares constants for all ObjectTypes in the Model Design.
    /// </summary>
    /// <remarks>
    /// Every ObjectType must have:
    /// a unique identifier which is assigned by the UA Binary Encoding. These identifiers are used to read/write instances using the UA services.
    /// a text identifier (browse name) which is used to find instances using the Model Design.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class ObjectTypes
    {
        #region PnApplicationRelationContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnApplicationRelationContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnApplicationRelationContainerType = 1024;
        #endregion

        #region PnApplicationRelationType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnApplicationRelationType ObjectTypeNode.
        /// </summary>
        public const uint PnApplicationRelationType = 1030;
        #endregion

        #region PnAssetChangedEventType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnAssetChangedEventType ObjectTypeNode.
        /// </summary>
        public const uint PnAssetChangedEventType = 1006;
        #endregion

        #region PnAssetContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnAssetContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnAssetContainerType = 1021;
        #endregion

        #region PnAssetType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnAssetType ObjectTypeNode.
        /// </summary>
        public const uint PnAssetType = 1004;
        #endregion

        #region PnControllerAddInType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnControllerAddInType ObjectTypeNode.
        /// </summary>
        public const uint PnControllerAddInType = 1014;
        #endregion

        #region PnDeviceAddInType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnDeviceAddInType ObjectTypeNode.
        /// </summary>
        public const uint PnDeviceAddInType = 1029;
        #endregion

        #region PnDiagnosisAlarmType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType ObjectTypeNode.
        /// </summary>
        public const uint PnDiagnosisAlarmType = 1005;
        #endregion

        #region PnDomainAddInType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnDomainAddInType ObjectTypeNode.
        /// </summary>
        public const uint PnDomainAddInType = 1039;
        #endregion

        #region PnEquipmentContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnEquipmentContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnEquipmentContainerType = 1001;
        #endregion

        #region PnExpectedModuleContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnExpectedModuleContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnExpectedModuleContainerType = 1033;
        #endregion

        #region PnExpectedSubmoduleContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnExpectedSubmoduleContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnExpectedSubmoduleContainerType = 1035;
        #endregion

        #region PnIdentificationType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnIdentificationType ObjectTypeNode.
        /// </summary>
        public const uint PnIdentificationType = 1008;
        #endregion

        #region PnInterfaceContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnInterfaceContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnInterfaceContainerType = 1022;
        #endregion

        #region PnPortContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnPortContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnPortContainerType = 1020;
        #endregion

        #region PnPortStatisticType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnPortStatisticType ObjectTypeNode.
        /// </summary>
        public const uint PnPortStatisticType = 1032;
        #endregion

        #region PnPortType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnPortType ObjectTypeNode.
        /// </summary>
        public const uint PnPortType = 1009;
        #endregion

        #region PnRealModuleContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnRealModuleContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnRealModuleContainerType = 1031;
        #endregion

        #region PnRealSubmoduleContainerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnRealSubmoduleContainerType ObjectTypeNode.
        /// </summary>
        public const uint PnRealSubmoduleContainerType = 1034;
        #endregion

        #region PnSubmoduleStateType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnSubmoduleStateType ObjectTypeNode.
        /// </summary>
        public const uint PnSubmoduleStateType = 1012;
        #endregion

        #region PnTopologyChangedEventType ObjectType Identifiers
        /// <summary>
        /// The identifier for the PnTopologyChangedEventType ObjectTypeNode.
        /// </summary>
        public const uint PnTopologyChangedEventType = 1007;
        #endregion

        #region IPnDomainType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnDomainType ObjectTypeNode.
        /// </summary>
        public const uint IPnDomainType = 1011;
        #endregion

        #region IPnEquipmentType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnEquipmentType ObjectTypeNode.
        /// </summary>
        public const uint IPnEquipmentType = 1023;
        #endregion

        #region IPnControllerType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnControllerType ObjectTypeNode.
        /// </summary>
        public const uint IPnControllerType = 1003;
        #endregion

        #region IPnDeviceType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnDeviceType ObjectTypeNode.
        /// </summary>
        public const uint IPnDeviceType = 1002;
        #endregion

        #region IPnInterfaceType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnInterfaceType ObjectTypeNode.
        /// </summary>
        public const uint IPnInterfaceType = 1010;
        #endregion

        #region IPnModuleType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnModuleType ObjectTypeNode.
        /// </summary>
        public const uint IPnModuleType = 1026;
        #endregion

        #region IPnExpectedModuleType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnExpectedModuleType ObjectTypeNode.
        /// </summary>
        public const uint IPnExpectedModuleType = 1028;
        #endregion

        #region IPnRealModuleType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnRealModuleType ObjectTypeNode.
        /// </summary>
        public const uint IPnRealModuleType = 1027;
        #endregion

        #region IPnSubmoduleType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnSubmoduleType ObjectTypeNode.
        /// </summary>
        public const uint IPnSubmoduleType = 1025;
        #endregion

        #region IPnExpectedSubmoduleType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnExpectedSubmoduleType ObjectTypeNode.
        /// </summary>
        public const uint IPnExpectedSubmoduleType = 1016;
        #endregion

        #region IPnRealSubmoduleType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPnRealSubmoduleType ObjectTypeNode.
        /// </summary>
        public const uint IPnRealSubmoduleType = 1017;
        #endregion

        #region NetworkComponentFeatureType ObjectType Identifiers
        /// <summary>
        /// The identifier for the NetworkComponentFeatureType ObjectTypeNode.
        /// </summary>
        public const uint NetworkComponentFeatureType = 1015;
        #endregion

        #region IPv4FeatureType ObjectType Identifiers
        /// <summary>
        /// The identifier for the IPv4FeatureType ObjectTypeNode.
        /// </summary>
        public const uint IPv4FeatureType = 1041;
        #endregion

        #region NetworkComponentType ObjectType Identifiers
        /// <summary>
        /// The identifier for the NetworkComponentType ObjectTypeNode.
        /// </summary>
        public const uint NetworkComponentType = 1037;
        #endregion

        #region EthernetCableType ObjectType Identifiers
        /// <summary>
        /// The identifier for the EthernetCableType ObjectTypeNode.
        /// </summary>
        public const uint EthernetCableType = 1036;
        #endregion

        #region EthernetInterfaceType ObjectType Identifiers
        /// <summary>
        /// The identifier for the EthernetInterfaceType ObjectTypeNode.
        /// </summary>
        public const uint EthernetInterfaceType = 1018;
        #endregion

        #region EthernetPortType ObjectType Identifiers
        /// <summary>
        /// The identifier for the EthernetPortType ObjectTypeNode.
        /// </summary>
        public const uint EthernetPortType = 1019;
        #endregion
    }
}
