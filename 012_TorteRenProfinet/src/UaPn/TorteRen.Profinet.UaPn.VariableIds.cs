namespace TorteRen.Profinet.UaPn
{
    using NormeTra.UaBase;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class VariableIds
    {
        public readonly static ExpandedNodeId EthernetEnumLinkState_EnumStrings = new ExpandedNodeId(6116u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumARState_EnumValues = new ExpandedNodeId(6111u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumARType_EnumValues = new ExpandedNodeId(6030u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumAssetChange_EnumValues = new ExpandedNodeId(6112u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumAssetType_EnumValues = new ExpandedNodeId(6044u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumChannelAccumulative_EnumValues = new ExpandedNodeId(6040u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumChannelDirection_EnumValues = new ExpandedNodeId(6043u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumChannelMaintenance_EnumValues = new ExpandedNodeId(6041u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumChannelSpecifier_EnumValues = new ExpandedNodeId(6042u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumChannelType_EnumValues = new ExpandedNodeId(6039u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumDeviceState_EnumValues = new ExpandedNodeId(6063u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumLinkState_EnumValues = new ExpandedNodeId(6081u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumModuleState_EnumValues = new ExpandedNodeId(6031u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumPortState_EnumStrings = new ExpandedNodeId(6033u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumSubmoduleAddInfo_EnumValues = new ExpandedNodeId(6036u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumSubmoduleARInfo_EnumValues = new ExpandedNodeId(6037u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnEnumSubmoduleIdentInfo_EnumValues = new ExpandedNodeId(6038u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnOptionSetDeviceRole_OptionSetValues = new ExpandedNodeId(6023u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_BinarySchema = new ExpandedNodeId(6024u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_BinarySchema_NamespaceUri = new ExpandedNodeId(6025u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_BinarySchema_PnDeviceDiagnosis = new ExpandedNodeId(6046u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_BinarySchema_PnI_M5Data = new ExpandedNodeId(6069u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_BinarySchema_PnOptionSetDeviceRole = new ExpandedNodeId(6028u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_XmlSchema = new ExpandedNodeId(6026u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_XmlSchema_NamespaceUri = new ExpandedNodeId(6027u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_XmlSchema_PnDeviceDiagnosis = new ExpandedNodeId(6047u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_XmlSchema_PnI_M5Data = new ExpandedNodeId(6079u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId opcuapn_XmlSchema_PnOptionSetDeviceRole = new ExpandedNodeId(6029u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Accumulative = new ExpandedNodeId(6058u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_API = new ExpandedNodeId(6048u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_ChannelErrorType = new ExpandedNodeId(6053u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_ChannelNumber = new ExpandedNodeId(6051u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Direction = new ExpandedNodeId(6061u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_ExtChannelAddValue = new ExpandedNodeId(6055u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_ExtChannelErrorType = new ExpandedNodeId(6054u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_HelpText = new ExpandedNodeId(6062u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Maintenance = new ExpandedNodeId(6059u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_QualifiedChannelQualifier = new ExpandedNodeId(6056u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Slot = new ExpandedNodeId(6049u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Specifier = new ExpandedNodeId(6060u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Subslot = new ExpandedNodeId(6050u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_Type = new ExpandedNodeId(6057u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDiagnosisAlarmType_UserStructureIdentifier = new ExpandedNodeId(6052u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetChangedEventType_AssetChange = new ExpandedNodeId(6065u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetChangedEventType_AssetType = new ExpandedNodeId(6064u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnDeviceType_Description = new ExpandedNodeId(6222u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnDeviceType_Diagnosis_ = new ExpandedNodeId(6224u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__Date = new ExpandedNodeId(6210u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__Descriptor = new ExpandedNodeId(6211u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__HardwareRevision = new ExpandedNodeId(6212u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__OrderId = new ExpandedNodeId(6213u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__ProfileId = new ExpandedNodeId(6214u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__ProfileSpecificType = new ExpandedNodeId(6215u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__SerialNumber = new ExpandedNodeId(6216u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__SoftwareRevision = new ExpandedNodeId(6217u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__TagFunction = new ExpandedNodeId(6218u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__TagLocation = new ExpandedNodeId(6219u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__VendorId = new ExpandedNodeId(6220u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M__Version = new ExpandedNodeId(6221u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnDeviceType_State = new ExpandedNodeId(6045u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnDeviceType_Vendor = new ExpandedNodeId(6223u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnInterfaceType_DeviceId = new ExpandedNodeId(6089u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnInterfaceType_DeviceInstance = new ExpandedNodeId(6091u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnInterfaceType_DeviceRole = new ExpandedNodeId(6087u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnInterfaceType_DeviceVendor = new ExpandedNodeId(6088u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId EthernetInterface__MacAddress = new ExpandedNodeId(6016u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnInterfaceType_NameOfStation = new ExpandedNodeId(6085u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnInterfaceType_OEMDeviceId = new ExpandedNodeId(6090u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnModuleType_Description = new ExpandedNodeId(6165u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnModuleType_IdentNumber = new ExpandedNodeId(6163u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnExpectedModuleType_State = new ExpandedNodeId(6174u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnRealModuleType_Diagnosis_ = new ExpandedNodeId(6188u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____Date = new ExpandedNodeId(6176u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____Descriptor = new ExpandedNodeId(6177u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____HardwareRevision = new ExpandedNodeId(6178u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____OrderId = new ExpandedNodeId(6179u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____ProfileId = new ExpandedNodeId(6180u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____ProfileSpecificType = new ExpandedNodeId(6181u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____SerialNumber = new ExpandedNodeId(6182u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____SoftwareRevision = new ExpandedNodeId(6183u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____TagFunction = new ExpandedNodeId(6184u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____TagLocation = new ExpandedNodeId(6185u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____VendorId = new ExpandedNodeId(6186u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M____Version = new ExpandedNodeId(6187u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnModuleType_Name = new ExpandedNodeId(6164u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnModuleType_Slot = new ExpandedNodeId(6162u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnSubmoduleType_API = new ExpandedNodeId(6032u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnSubmoduleType_Description = new ExpandedNodeId(6161u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnSubmoduleType_IdentNumber = new ExpandedNodeId(6159u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnRealSubmoduleType_Diagnosis__ = new ExpandedNodeId(6133u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___Date = new ExpandedNodeId(6121u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___Descriptor = new ExpandedNodeId(6122u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___HardwareRevision = new ExpandedNodeId(6123u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___OrderId = new ExpandedNodeId(6124u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___ProfileId = new ExpandedNodeId(6125u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___ProfileSpecificType = new ExpandedNodeId(6126u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___SerialNumber = new ExpandedNodeId(6127u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___SoftwareRevision = new ExpandedNodeId(6128u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___TagFunction = new ExpandedNodeId(6129u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___TagLocation = new ExpandedNodeId(6130u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___VendorId = new ExpandedNodeId(6131u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M___Version = new ExpandedNodeId(6132u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnSubmoduleType_Name = new ExpandedNodeId(6160u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPnSubmoduleType_Subslot = new ExpandedNodeId(6158u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPv4FeatureType_DefaultGateways = new ExpandedNodeId(6018u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPv4FeatureType_DhcpEnabled = new ExpandedNodeId(6019u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPv4FeatureType_IpAddress = new ExpandedNodeId(6003u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId IPv4FeatureType_SubnetMask = new ExpandedNodeId(6017u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId NetworkComponentType_Enabled = new ExpandedNodeId(6117u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId EthernetInterfaceType_MacAddress = new ExpandedNodeId(6004u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId EthernetPortType_PhysAddress = new ExpandedNodeId(6006u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I__ARs_Id = new ExpandedNodeId(6138u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I__ARs_State = new ExpandedNodeId(6114u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I__ARs_Type = new ExpandedNodeId(6139u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnApplicationRelationType_DataHoldFactor = new ExpandedNodeId(6229u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnApplicationRelationType_Id = new ExpandedNodeId(6225u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnApplicationRelationType_ReductionRatio = new ExpandedNodeId(6228u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnApplicationRelationType_SendClockFactor = new ExpandedNodeId(6227u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnApplicationRelationType_State = new ExpandedNodeId(6113u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnApplicationRelationType_Type = new ExpandedNodeId(6226u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_Annotation = new ExpandedNodeId(6235u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_DeviceId = new ExpandedNodeId(6236u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_DeviceSubId = new ExpandedNodeId(6237u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_Location = new ExpandedNodeId(6238u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_OrderId = new ExpandedNodeId(6239u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_Organization = new ExpandedNodeId(6240u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_SerialNumber = new ExpandedNodeId(6241u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_TypeIdentification = new ExpandedNodeId(6244u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_UniqueIdentifier = new ExpandedNodeId(6245u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_Assets_VendorId = new ExpandedNodeId(6246u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_Annotation = new ExpandedNodeId(6005u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_DeviceId = new ExpandedNodeId(6014u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_DeviceSubId = new ExpandedNodeId(6015u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_HardwareRevision = new ExpandedNodeId(6009u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_Location = new ExpandedNodeId(6002u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_OrderId = new ExpandedNodeId(6007u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_Organization = new ExpandedNodeId(6012u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_SerialNumber = new ExpandedNodeId(6010u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_SoftwareRevision = new ExpandedNodeId(6008u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_TypeIdentification = new ExpandedNodeId(6011u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_UniqueIdentifier = new ExpandedNodeId(6001u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnAssetType_VendorId = new ExpandedNodeId(6013u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDeviceAddInType_Description = new ExpandedNodeId(6108u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDeviceAddInType_Diagnosis = new ExpandedNodeId(6110u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_Date = new ExpandedNodeId(6134u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_Descriptor = new ExpandedNodeId(6135u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_HardwareRevision = new ExpandedNodeId(6136u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_OrderId = new ExpandedNodeId(6137u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_ProfileId = new ExpandedNodeId(6142u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_ProfileSpecificType = new ExpandedNodeId(6143u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_SerialNumber = new ExpandedNodeId(6144u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_SoftwareRevision = new ExpandedNodeId(6148u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_TagFunction = new ExpandedNodeId(6150u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_TagLocation = new ExpandedNodeId(6151u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_VendorId = new ExpandedNodeId(6152u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId I_M_Version = new ExpandedNodeId(6153u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDeviceAddInType_State = new ExpandedNodeId(6154u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnDeviceAddInType_Vendor = new ExpandedNodeId(6155u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_Date = new ExpandedNodeId(6084u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_Descriptor = new ExpandedNodeId(6078u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_HardwareRevision = new ExpandedNodeId(6074u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_I_M5 = new ExpandedNodeId(6080u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_OrderId = new ExpandedNodeId(6071u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_ProfileId = new ExpandedNodeId(6067u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_ProfileSpecificType = new ExpandedNodeId(6070u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_SerialNumber = new ExpandedNodeId(6072u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_Signature = new ExpandedNodeId(6068u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_SoftwareRevision = new ExpandedNodeId(6073u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_TagFunction = new ExpandedNodeId(6076u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_TagLocation = new ExpandedNodeId(6077u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_VendorId = new ExpandedNodeId(6066u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnIdentificationType_Version = new ExpandedNodeId(6075u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortStatisticType_InDiscards = new ExpandedNodeId(6254u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortStatisticType_InErrors = new ExpandedNodeId(6256u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortStatisticType_InOctets = new ExpandedNodeId(6252u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortStatisticType_OutDiscards = new ExpandedNodeId(6255u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortStatisticType_OutErrors = new ExpandedNodeId(6257u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortStatisticType_OutOctets = new ExpandedNodeId(6253u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortType_LinkState = new ExpandedNodeId(6156u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnPortType_PortState = new ExpandedNodeId(6168u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_AddInfo = new ExpandedNodeId(6092u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_ARInfo = new ExpandedNodeId(6097u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_DiagInfo = new ExpandedNodeId(6096u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_IdentInfo = new ExpandedNodeId(6098u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_MaintenanceDemanded = new ExpandedNodeId(6095u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_MaintenanceRequired = new ExpandedNodeId(6094u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId PnSubmoduleStateType_QualifiedInfo = new ExpandedNodeId(6093u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__IsNamespaceSubset = new ExpandedNodeId(6020u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__NamespacePublicationDate = new ExpandedNodeId(6021u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__NamespaceUri = new ExpandedNodeId(6022u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__NamespaceVersion = new ExpandedNodeId(6034u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__StaticNodeIdTypes = new ExpandedNodeId(6035u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__StaticNumericNodeIdRange = new ExpandedNodeId(6082u, "http://opcfoundation.org/UA/PROFINET/");

        public readonly static ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET__StaticStringNodeIdPattern = new ExpandedNodeId(6083u, "http://opcfoundation.org/UA/PROFINET/");
    }
}
