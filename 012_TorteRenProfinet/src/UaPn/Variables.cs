#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class Variables
    {
        
        /// <summary>
        /// The identifier for the EthernetEnumLinkState_EnumStrings.
        /// </summary>
        public const uint EthernetEnumLinkState_EnumStrings = 6116;
        
        /// <summary>
        /// The identifier for the PnEnumARState_EnumValues.
        /// </summary>
        public const uint PnEnumARState_EnumValues = 6111;
        
        /// <summary>
        /// The identifier for the PnEnumARType_EnumValues.
        /// </summary>
        public const uint PnEnumARType_EnumValues = 6030;
        
        /// <summary>
        /// The identifier for the PnEnumAssetChange_EnumValues.
        /// </summary>
        public const uint PnEnumAssetChange_EnumValues = 6112;
        
        /// <summary>
        /// The identifier for the PnEnumAssetType_EnumValues.
        /// </summary>
        public const uint PnEnumAssetType_EnumValues = 6044;
        
        /// <summary>
        /// The identifier for the PnEnumChannelAccumulative_EnumValues.
        /// </summary>
        public const uint PnEnumChannelAccumulative_EnumValues = 6040;
        
        /// <summary>
        /// The identifier for the PnEnumChannelDirection_EnumValues.
        /// </summary>
        public const uint PnEnumChannelDirection_EnumValues = 6043;
        
        /// <summary>
        /// The identifier for the PnEnumChannelMaintenance_EnumValues.
        /// </summary>
        public const uint PnEnumChannelMaintenance_EnumValues = 6041;
        
        /// <summary>
        /// The identifier for the PnEnumChannelSpecifier_EnumValues.
        /// </summary>
        public const uint PnEnumChannelSpecifier_EnumValues = 6042;
        
        /// <summary>
        /// The identifier for the PnEnumChannelType_EnumValues.
        /// </summary>
        public const uint PnEnumChannelType_EnumValues = 6039;
        
        /// <summary>
        /// The identifier for the PnEnumDeviceState_EnumValues.
        /// </summary>
        public const uint PnEnumDeviceState_EnumValues = 6063;
        
        /// <summary>
        /// The identifier for the PnEnumLinkState_EnumValues.
        /// </summary>
        public const uint PnEnumLinkState_EnumValues = 6081;
        
        /// <summary>
        /// The identifier for the PnEnumModuleState_EnumValues.
        /// </summary>
        public const uint PnEnumModuleState_EnumValues = 6031;
        
        /// <summary>
        /// The identifier for the PnEnumPortState_EnumStrings.
        /// </summary>
        public const uint PnEnumPortState_EnumStrings = 6033;
        
        /// <summary>
        /// The identifier for the PnEnumSubmoduleAddInfo_EnumValues.
        /// </summary>
        public const uint PnEnumSubmoduleAddInfo_EnumValues = 6036;
        
        /// <summary>
        /// The identifier for the PnEnumSubmoduleARInfo_EnumValues.
        /// </summary>
        public const uint PnEnumSubmoduleARInfo_EnumValues = 6037;
        
        /// <summary>
        /// The identifier for the PnEnumSubmoduleIdentInfo_EnumValues.
        /// </summary>
        public const uint PnEnumSubmoduleIdentInfo_EnumValues = 6038;
        
        /// <summary>
        /// The identifier for the PnOptionSetDeviceRole_OptionSetValues.
        /// </summary>
        public const uint PnOptionSetDeviceRole_OptionSetValues = 6023;
        
        /// <summary>
        /// The identifier for the opcuapn_BinarySchema.
        /// </summary>
        public const uint opcuapn_BinarySchema = 6024;
        
        /// <summary>
        /// The identifier for the opcuapn_BinarySchema_NamespaceUri.
        /// </summary>
        public const uint opcuapn_BinarySchema_NamespaceUri = 6025;
        
        /// <summary>
        /// The identifier for the opcuapn_BinarySchema_PnDeviceDiagnosis.
        /// </summary>
        public const uint opcuapn_BinarySchema_PnDeviceDiagnosis = 6046;
        
        /// <summary>
        /// The identifier for the opcuapn_BinarySchema_PnI_M5Data.
        /// </summary>
        public const uint opcuapn_BinarySchema_PnI_M5Data = 6069;
        
        /// <summary>
        /// The identifier for the opcuapn_BinarySchema_PnOptionSetDeviceRole.
        /// </summary>
        public const uint opcuapn_BinarySchema_PnOptionSetDeviceRole = 6028;
        
        /// <summary>
        /// The identifier for the opcuapn_XmlSchema.
        /// </summary>
        public const uint opcuapn_XmlSchema = 6026;
        
        /// <summary>
        /// The identifier for the opcuapn_XmlSchema_NamespaceUri.
        /// </summary>
        public const uint opcuapn_XmlSchema_NamespaceUri = 6027;
        
        /// <summary>
        /// The identifier for the opcuapn_XmlSchema_PnDeviceDiagnosis.
        /// </summary>
        public const uint opcuapn_XmlSchema_PnDeviceDiagnosis = 6047;
        
        /// <summary>
        /// The identifier for the opcuapn_XmlSchema_PnI_M5Data.
        /// </summary>
        public const uint opcuapn_XmlSchema_PnI_M5Data = 6079;
        
        /// <summary>
        /// The identifier for the opcuapn_XmlSchema_PnOptionSetDeviceRole.
        /// </summary>
        public const uint opcuapn_XmlSchema_PnOptionSetDeviceRole = 6029;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Accumulative.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Accumulative = 6058;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_API.
        /// </summary>
        public const uint PnDiagnosisAlarmType_API = 6048;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_ChannelErrorType.
        /// </summary>
        public const uint PnDiagnosisAlarmType_ChannelErrorType = 6053;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_ChannelNumber.
        /// </summary>
        public const uint PnDiagnosisAlarmType_ChannelNumber = 6051;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Direction.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Direction = 6061;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_ExtChannelAddValue.
        /// </summary>
        public const uint PnDiagnosisAlarmType_ExtChannelAddValue = 6055;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_ExtChannelErrorType.
        /// </summary>
        public const uint PnDiagnosisAlarmType_ExtChannelErrorType = 6054;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_HelpText.
        /// </summary>
        public const uint PnDiagnosisAlarmType_HelpText = 6062;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Maintenance.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Maintenance = 6059;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_QualifiedChannelQualifier.
        /// </summary>
        public const uint PnDiagnosisAlarmType_QualifiedChannelQualifier = 6056;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Slot.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Slot = 6049;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Specifier.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Specifier = 6060;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Subslot.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Subslot = 6050;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_Type.
        /// </summary>
        public const uint PnDiagnosisAlarmType_Type = 6057;
        
        /// <summary>
        /// The identifier for the PnDiagnosisAlarmType_UserStructureIdentifier.
        /// </summary>
        public const uint PnDiagnosisAlarmType_UserStructureIdentifier = 6052;
        
        /// <summary>
        /// The identifier for the PnAssetChangedEventType_AssetChange.
        /// </summary>
        public const uint PnAssetChangedEventType_AssetChange = 6065;
        
        /// <summary>
        /// The identifier for the PnAssetChangedEventType_AssetType.
        /// </summary>
        public const uint PnAssetChangedEventType_AssetType = 6064;
        
        /// <summary>
        /// The identifier for the IPnDeviceType_Description.
        /// </summary>
        public const uint IPnDeviceType_Description = 6222;
        
        /// <summary>
        /// The identifier for the IPnDeviceType_Diagnosis_.
        /// </summary>
        public const uint IPnDeviceType_Diagnosis_ = 6224;
        
        /// <summary>
        /// The identifier for the I_M__Date.
        /// </summary>
        public const uint I_M__Date = 6210;
        
        /// <summary>
        /// The identifier for the I_M__Descriptor.
        /// </summary>
        public const uint I_M__Descriptor = 6211;
        
        /// <summary>
        /// The identifier for the I_M__HardwareRevision.
        /// </summary>
        public const uint I_M__HardwareRevision = 6212;
        
        /// <summary>
        /// The identifier for the I_M__OrderId.
        /// </summary>
        public const uint I_M__OrderId = 6213;
        
        /// <summary>
        /// The identifier for the I_M__ProfileId.
        /// </summary>
        public const uint I_M__ProfileId = 6214;
        
        /// <summary>
        /// The identifier for the I_M__ProfileSpecificType.
        /// </summary>
        public const uint I_M__ProfileSpecificType = 6215;
        
        /// <summary>
        /// The identifier for the I_M__SerialNumber.
        /// </summary>
        public const uint I_M__SerialNumber = 6216;
        
        /// <summary>
        /// The identifier for the I_M__SoftwareRevision.
        /// </summary>
        public const uint I_M__SoftwareRevision = 6217;
        
        /// <summary>
        /// The identifier for the I_M__TagFunction.
        /// </summary>
        public const uint I_M__TagFunction = 6218;
        
        /// <summary>
        /// The identifier for the I_M__TagLocation.
        /// </summary>
        public const uint I_M__TagLocation = 6219;
        
        /// <summary>
        /// The identifier for the I_M__VendorId.
        /// </summary>
        public const uint I_M__VendorId = 6220;
        
        /// <summary>
        /// The identifier for the I_M__Version.
        /// </summary>
        public const uint I_M__Version = 6221;
        
        /// <summary>
        /// The identifier for the IPnDeviceType_State.
        /// </summary>
        public const uint IPnDeviceType_State = 6045;
        
        /// <summary>
        /// The identifier for the IPnDeviceType_Vendor.
        /// </summary>
        public const uint IPnDeviceType_Vendor = 6223;
        
        /// <summary>
        /// The identifier for the IPnInterfaceType_DeviceId.
        /// </summary>
        public const uint IPnInterfaceType_DeviceId = 6089;
        
        /// <summary>
        /// The identifier for the IPnInterfaceType_DeviceInstance.
        /// </summary>
        public const uint IPnInterfaceType_DeviceInstance = 6091;
        
        /// <summary>
        /// The identifier for the IPnInterfaceType_DeviceRole.
        /// </summary>
        public const uint IPnInterfaceType_DeviceRole = 6087;
        
        /// <summary>
        /// The identifier for the IPnInterfaceType_DeviceVendor.
        /// </summary>
        public const uint IPnInterfaceType_DeviceVendor = 6088;
        
        /// <summary>
        /// The identifier for the EthernetInterface__MacAddress.
        /// </summary>
        public const uint EthernetInterface__MacAddress = 6016;
        
        /// <summary>
        /// The identifier for the IPnInterfaceType_NameOfStation.
        /// </summary>
        public const uint IPnInterfaceType_NameOfStation = 6085;
        
        /// <summary>
        /// The identifier for the IPnInterfaceType_OEMDeviceId.
        /// </summary>
        public const uint IPnInterfaceType_OEMDeviceId = 6090;
        
        /// <summary>
        /// The identifier for the IPnModuleType_Description.
        /// </summary>
        public const uint IPnModuleType_Description = 6165;
        
        /// <summary>
        /// The identifier for the IPnModuleType_IdentNumber.
        /// </summary>
        public const uint IPnModuleType_IdentNumber = 6163;
        
        /// <summary>
        /// The identifier for the IPnExpectedModuleType_State.
        /// </summary>
        public const uint IPnExpectedModuleType_State = 6174;
        
        /// <summary>
        /// The identifier for the IPnRealModuleType_Diagnosis_.
        /// </summary>
        public const uint IPnRealModuleType_Diagnosis_ = 6188;
        
        /// <summary>
        /// The identifier for the I_M____Date.
        /// </summary>
        public const uint I_M____Date = 6176;
        
        /// <summary>
        /// The identifier for the I_M____Descriptor.
        /// </summary>
        public const uint I_M____Descriptor = 6177;
        
        /// <summary>
        /// The identifier for the I_M____HardwareRevision.
        /// </summary>
        public const uint I_M____HardwareRevision = 6178;
        
        /// <summary>
        /// The identifier for the I_M____OrderId.
        /// </summary>
        public const uint I_M____OrderId = 6179;
        
        /// <summary>
        /// The identifier for the I_M____ProfileId.
        /// </summary>
        public const uint I_M____ProfileId = 6180;
        
        /// <summary>
        /// The identifier for the I_M____ProfileSpecificType.
        /// </summary>
        public const uint I_M____ProfileSpecificType = 6181;
        
        /// <summary>
        /// The identifier for the I_M____SerialNumber.
        /// </summary>
        public const uint I_M____SerialNumber = 6182;
        
        /// <summary>
        /// The identifier for the I_M____SoftwareRevision.
        /// </summary>
        public const uint I_M____SoftwareRevision = 6183;
        
        /// <summary>
        /// The identifier for the I_M____TagFunction.
        /// </summary>
        public const uint I_M____TagFunction = 6184;
        
        /// <summary>
        /// The identifier for the I_M____TagLocation.
        /// </summary>
        public const uint I_M____TagLocation = 6185;
        
        /// <summary>
        /// The identifier for the I_M____VendorId.
        /// </summary>
        public const uint I_M____VendorId = 6186;
        
        /// <summary>
        /// The identifier for the I_M____Version.
        /// </summary>
        public const uint I_M____Version = 6187;
        
        /// <summary>
        /// The identifier for the IPnModuleType_Name.
        /// </summary>
        public const uint IPnModuleType_Name = 6164;
        
        /// <summary>
        /// The identifier for the IPnModuleType_Slot.
        /// </summary>
        public const uint IPnModuleType_Slot = 6162;
        
        /// <summary>
        /// The identifier for the IPnSubmoduleType_API.
        /// </summary>
        public const uint IPnSubmoduleType_API = 6032;
        
        /// <summary>
        /// The identifier for the IPnSubmoduleType_Description.
        /// </summary>
        public const uint IPnSubmoduleType_Description = 6161;
        
        /// <summary>
        /// The identifier for the IPnSubmoduleType_IdentNumber.
        /// </summary>
        public const uint IPnSubmoduleType_IdentNumber = 6159;
        
        /// <summary>
        /// The identifier for the IPnRealSubmoduleType_Diagnosis__.
        /// </summary>
        public const uint IPnRealSubmoduleType_Diagnosis__ = 6133;
        
        /// <summary>
        /// The identifier for the I_M___Date.
        /// </summary>
        public const uint I_M___Date = 6121;
        
        /// <summary>
        /// The identifier for the I_M___Descriptor.
        /// </summary>
        public const uint I_M___Descriptor = 6122;
        
        /// <summary>
        /// The identifier for the I_M___HardwareRevision.
        /// </summary>
        public const uint I_M___HardwareRevision = 6123;
        
        /// <summary>
        /// The identifier for the I_M___OrderId.
        /// </summary>
        public const uint I_M___OrderId = 6124;
        
        /// <summary>
        /// The identifier for the I_M___ProfileId.
        /// </summary>
        public const uint I_M___ProfileId = 6125;
        
        /// <summary>
        /// The identifier for the I_M___ProfileSpecificType.
        /// </summary>
        public const uint I_M___ProfileSpecificType = 6126;
        
        /// <summary>
        /// The identifier for the I_M___SerialNumber.
        /// </summary>
        public const uint I_M___SerialNumber = 6127;
        
        /// <summary>
        /// The identifier for the I_M___SoftwareRevision.
        /// </summary>
        public const uint I_M___SoftwareRevision = 6128;
        
        /// <summary>
        /// The identifier for the I_M___TagFunction.
        /// </summary>
        public const uint I_M___TagFunction = 6129;
        
        /// <summary>
        /// The identifier for the I_M___TagLocation.
        /// </summary>
        public const uint I_M___TagLocation = 6130;
        
        /// <summary>
        /// The identifier for the I_M___VendorId.
        /// </summary>
        public const uint I_M___VendorId = 6131;
        
        /// <summary>
        /// The identifier for the I_M___Version.
        /// </summary>
        public const uint I_M___Version = 6132;
        
        /// <summary>
        /// The identifier for the IPnSubmoduleType_Name.
        /// </summary>
        public const uint IPnSubmoduleType_Name = 6160;
        
        /// <summary>
        /// The identifier for the IPnSubmoduleType_Subslot.
        /// </summary>
        public const uint IPnSubmoduleType_Subslot = 6158;
        
        /// <summary>
        /// The identifier for the IPv4FeatureType_DefaultGateways.
        /// </summary>
        public const uint IPv4FeatureType_DefaultGateways = 6018;
        
        /// <summary>
        /// The identifier for the IPv4FeatureType_DhcpEnabled.
        /// </summary>
        public const uint IPv4FeatureType_DhcpEnabled = 6019;
        
        /// <summary>
        /// The identifier for the IPv4FeatureType_IpAddress.
        /// </summary>
        public const uint IPv4FeatureType_IpAddress = 6003;
        
        /// <summary>
        /// The identifier for the IPv4FeatureType_SubnetMask.
        /// </summary>
        public const uint IPv4FeatureType_SubnetMask = 6017;
        
        /// <summary>
        /// The identifier for the NetworkComponentType_Enabled.
        /// </summary>
        public const uint NetworkComponentType_Enabled = 6117;
        
        /// <summary>
        /// The identifier for the EthernetInterfaceType_MacAddress.
        /// </summary>
        public const uint EthernetInterfaceType_MacAddress = 6004;
        
        /// <summary>
        /// The identifier for the EthernetPortType_PhysAddress.
        /// </summary>
        public const uint EthernetPortType_PhysAddress = 6006;
        
        /// <summary>
        /// The identifier for the I__ARs_Id.
        /// </summary>
        public const uint I__ARs_Id = 6138;
        
        /// <summary>
        /// The identifier for the I__ARs_State.
        /// </summary>
        public const uint I__ARs_State = 6114;
        
        /// <summary>
        /// The identifier for the I__ARs_Type.
        /// </summary>
        public const uint I__ARs_Type = 6139;
        
        /// <summary>
        /// The identifier for the PnApplicationRelationType_DataHoldFactor.
        /// </summary>
        public const uint PnApplicationRelationType_DataHoldFactor = 6229;
        
        /// <summary>
        /// The identifier for the PnApplicationRelationType_Id.
        /// </summary>
        public const uint PnApplicationRelationType_Id = 6225;
        
        /// <summary>
        /// The identifier for the PnApplicationRelationType_ReductionRatio.
        /// </summary>
        public const uint PnApplicationRelationType_ReductionRatio = 6228;
        
        /// <summary>
        /// The identifier for the PnApplicationRelationType_SendClockFactor.
        /// </summary>
        public const uint PnApplicationRelationType_SendClockFactor = 6227;
        
        /// <summary>
        /// The identifier for the PnApplicationRelationType_State.
        /// </summary>
        public const uint PnApplicationRelationType_State = 6113;
        
        /// <summary>
        /// The identifier for the PnApplicationRelationType_Type.
        /// </summary>
        public const uint PnApplicationRelationType_Type = 6226;
        
        /// <summary>
        /// The identifier for the I_Assets_Annotation.
        /// </summary>
        public const uint I_Assets_Annotation = 6235;
        
        /// <summary>
        /// The identifier for the I_Assets_DeviceId.
        /// </summary>
        public const uint I_Assets_DeviceId = 6236;
        
        /// <summary>
        /// The identifier for the I_Assets_DeviceSubId.
        /// </summary>
        public const uint I_Assets_DeviceSubId = 6237;
        
        /// <summary>
        /// The identifier for the I_Assets_Location.
        /// </summary>
        public const uint I_Assets_Location = 6238;
        
        /// <summary>
        /// The identifier for the I_Assets_OrderId.
        /// </summary>
        public const uint I_Assets_OrderId = 6239;
        
        /// <summary>
        /// The identifier for the I_Assets_Organization.
        /// </summary>
        public const uint I_Assets_Organization = 6240;
        
        /// <summary>
        /// The identifier for the I_Assets_SerialNumber.
        /// </summary>
        public const uint I_Assets_SerialNumber = 6241;
        
        /// <summary>
        /// The identifier for the I_Assets_TypeIdentification.
        /// </summary>
        public const uint I_Assets_TypeIdentification = 6244;
        
        /// <summary>
        /// The identifier for the I_Assets_UniqueIdentifier.
        /// </summary>
        public const uint I_Assets_UniqueIdentifier = 6245;
        
        /// <summary>
        /// The identifier for the I_Assets_VendorId.
        /// </summary>
        public const uint I_Assets_VendorId = 6246;
        
        /// <summary>
        /// The identifier for the PnAssetType_Annotation.
        /// </summary>
        public const uint PnAssetType_Annotation = 6005;
        
        /// <summary>
        /// The identifier for the PnAssetType_DeviceId.
        /// </summary>
        public const uint PnAssetType_DeviceId = 6014;
        
        /// <summary>
        /// The identifier for the PnAssetType_DeviceSubId.
        /// </summary>
        public const uint PnAssetType_DeviceSubId = 6015;
        
        /// <summary>
        /// The identifier for the PnAssetType_HardwareRevision.
        /// </summary>
        public const uint PnAssetType_HardwareRevision = 6009;
        
        /// <summary>
        /// The identifier for the PnAssetType_Location.
        /// </summary>
        public const uint PnAssetType_Location = 6002;
        
        /// <summary>
        /// The identifier for the PnAssetType_OrderId.
        /// </summary>
        public const uint PnAssetType_OrderId = 6007;
        
        /// <summary>
        /// The identifier for the PnAssetType_Organization.
        /// </summary>
        public const uint PnAssetType_Organization = 6012;
        
        /// <summary>
        /// The identifier for the PnAssetType_SerialNumber.
        /// </summary>
        public const uint PnAssetType_SerialNumber = 6010;
        
        /// <summary>
        /// The identifier for the PnAssetType_SoftwareRevision.
        /// </summary>
        public const uint PnAssetType_SoftwareRevision = 6008;
        
        /// <summary>
        /// The identifier for the PnAssetType_TypeIdentification.
        /// </summary>
        public const uint PnAssetType_TypeIdentification = 6011;
        
        /// <summary>
        /// The identifier for the PnAssetType_UniqueIdentifier.
        /// </summary>
        public const uint PnAssetType_UniqueIdentifier = 6001;
        
        /// <summary>
        /// The identifier for the PnAssetType_VendorId.
        /// </summary>
        public const uint PnAssetType_VendorId = 6013;
        
        /// <summary>
        /// The identifier for the PnDeviceAddInType_Description.
        /// </summary>
        public const uint PnDeviceAddInType_Description = 6108;
        
        /// <summary>
        /// The identifier for the PnDeviceAddInType_Diagnosis.
        /// </summary>
        public const uint PnDeviceAddInType_Diagnosis = 6110;
        
        /// <summary>
        /// The identifier for the I_M_Date.
        /// </summary>
        public const uint I_M_Date = 6134;
        
        /// <summary>
        /// The identifier for the I_M_Descriptor.
        /// </summary>
        public const uint I_M_Descriptor = 6135;
        
        /// <summary>
        /// The identifier for the I_M_HardwareRevision.
        /// </summary>
        public const uint I_M_HardwareRevision = 6136;
        
        /// <summary>
        /// The identifier for the I_M_OrderId.
        /// </summary>
        public const uint I_M_OrderId = 6137;
        
        /// <summary>
        /// The identifier for the I_M_ProfileId.
        /// </summary>
        public const uint I_M_ProfileId = 6142;
        
        /// <summary>
        /// The identifier for the I_M_ProfileSpecificType.
        /// </summary>
        public const uint I_M_ProfileSpecificType = 6143;
        
        /// <summary>
        /// The identifier for the I_M_SerialNumber.
        /// </summary>
        public const uint I_M_SerialNumber = 6144;
        
        /// <summary>
        /// The identifier for the I_M_SoftwareRevision.
        /// </summary>
        public const uint I_M_SoftwareRevision = 6148;
        
        /// <summary>
        /// The identifier for the I_M_TagFunction.
        /// </summary>
        public const uint I_M_TagFunction = 6150;
        
        /// <summary>
        /// The identifier for the I_M_TagLocation.
        /// </summary>
        public const uint I_M_TagLocation = 6151;
        
        /// <summary>
        /// The identifier for the I_M_VendorId.
        /// </summary>
        public const uint I_M_VendorId = 6152;
        
        /// <summary>
        /// The identifier for the I_M_Version.
        /// </summary>
        public const uint I_M_Version = 6153;
        
        /// <summary>
        /// The identifier for the PnDeviceAddInType_State.
        /// </summary>
        public const uint PnDeviceAddInType_State = 6154;
        
        /// <summary>
        /// The identifier for the PnDeviceAddInType_Vendor.
        /// </summary>
        public const uint PnDeviceAddInType_Vendor = 6155;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_Date.
        /// </summary>
        public const uint PnIdentificationType_Date = 6084;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_Descriptor.
        /// </summary>
        public const uint PnIdentificationType_Descriptor = 6078;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_HardwareRevision.
        /// </summary>
        public const uint PnIdentificationType_HardwareRevision = 6074;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_I_M5.
        /// </summary>
        public const uint PnIdentificationType_I_M5 = 6080;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_OrderId.
        /// </summary>
        public const uint PnIdentificationType_OrderId = 6071;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_ProfileId.
        /// </summary>
        public const uint PnIdentificationType_ProfileId = 6067;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_ProfileSpecificType.
        /// </summary>
        public const uint PnIdentificationType_ProfileSpecificType = 6070;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_SerialNumber.
        /// </summary>
        public const uint PnIdentificationType_SerialNumber = 6072;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_Signature.
        /// </summary>
        public const uint PnIdentificationType_Signature = 6068;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_SoftwareRevision.
        /// </summary>
        public const uint PnIdentificationType_SoftwareRevision = 6073;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_TagFunction.
        /// </summary>
        public const uint PnIdentificationType_TagFunction = 6076;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_TagLocation.
        /// </summary>
        public const uint PnIdentificationType_TagLocation = 6077;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_VendorId.
        /// </summary>
        public const uint PnIdentificationType_VendorId = 6066;
        
        /// <summary>
        /// The identifier for the PnIdentificationType_Version.
        /// </summary>
        public const uint PnIdentificationType_Version = 6075;
        
        /// <summary>
        /// The identifier for the PnPortStatisticType_InDiscards.
        /// </summary>
        public const uint PnPortStatisticType_InDiscards = 6254;
        
        /// <summary>
        /// The identifier for the PnPortStatisticType_InErrors.
        /// </summary>
        public const uint PnPortStatisticType_InErrors = 6256;
        
        /// <summary>
        /// The identifier for the PnPortStatisticType_InOctets.
        /// </summary>
        public const uint PnPortStatisticType_InOctets = 6252;
        
        /// <summary>
        /// The identifier for the PnPortStatisticType_OutDiscards.
        /// </summary>
        public const uint PnPortStatisticType_OutDiscards = 6255;
        
        /// <summary>
        /// The identifier for the PnPortStatisticType_OutErrors.
        /// </summary>
        public const uint PnPortStatisticType_OutErrors = 6257;
        
        /// <summary>
        /// The identifier for the PnPortStatisticType_OutOctets.
        /// </summary>
        public const uint PnPortStatisticType_OutOctets = 6253;
        
        /// <summary>
        /// The identifier for the PnPortType_LinkState.
        /// </summary>
        public const uint PnPortType_LinkState = 6156;
        
        /// <summary>
        /// The identifier for the PnPortType_PortState.
        /// </summary>
        public const uint PnPortType_PortState = 6168;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_AddInfo.
        /// </summary>
        public const uint PnSubmoduleStateType_AddInfo = 6092;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_ARInfo.
        /// </summary>
        public const uint PnSubmoduleStateType_ARInfo = 6097;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_DiagInfo.
        /// </summary>
        public const uint PnSubmoduleStateType_DiagInfo = 6096;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_IdentInfo.
        /// </summary>
        public const uint PnSubmoduleStateType_IdentInfo = 6098;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_MaintenanceDemanded.
        /// </summary>
        public const uint PnSubmoduleStateType_MaintenanceDemanded = 6095;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_MaintenanceRequired.
        /// </summary>
        public const uint PnSubmoduleStateType_MaintenanceRequired = 6094;
        
        /// <summary>
        /// The identifier for the PnSubmoduleStateType_QualifiedInfo.
        /// </summary>
        public const uint PnSubmoduleStateType_QualifiedInfo = 6093;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__IsNamespaceSubset.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__IsNamespaceSubset = 6020;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__NamespacePublicationDate.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__NamespacePublicationDate = 6021;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__NamespaceUri.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__NamespaceUri = 6022;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__NamespaceVersion.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__NamespaceVersion = 6034;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__StaticNodeIdTypes.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__StaticNodeIdTypes = 6035;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__StaticNumericNodeIdRange.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__StaticNumericNodeIdRange = 6082;
        
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET__StaticStringNodeIdPattern.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET__StaticStringNodeIdPattern = 6083;
    }
}

#pragma warning restore 1591
