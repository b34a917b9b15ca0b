using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace TorteRen.Profinet.UaPn
{
    #region EthernetEnumLinkState Enumeration
    #if (!OPCUA_EXCLUDE_EthernetEnumLinkState)
    /// <summary>
    /// Stores an instance of the EthernetEnumLinkState OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum EthernetEnumLinkState
    {
        /// <summary>
        /// The Enumeration Value 'UNKNOWN_0'.
        /// </summary>
        [EnumMember(Value = "UNKNOWN_0")]
        UNKNOWN = 0,

        /// <summary>
        /// The Enumeration Value 'UP_1'.
        /// </summary>
        [EnumMember(Value = "UP_1")]
        UP = 1,

        /// <summary>
        /// The Enumeration Value 'DOWN_2'.
        /// </summary>
        [EnumMember(Value = "DOWN_2")]
        DOWN = 2
    }
    #endif
    #endregion

    #region PnEnumARState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumARState)
    /// <summary>
    /// Stores an instance of the PnEnumARState OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumARState
    {
        /// <summary>
        /// The Enumeration Value 'CONNECTED_0'.
        /// </summary>
        [EnumMember(Value = "CONNECTED_0")]
        CONNECTED = 0,

        /// <summary>
        /// The Enumeration Value 'UNCONNECTED_1'.
        /// </summary>
        [EnumMember(Value = "UNCONNECTED_1")]
        UNCONNECTED = 1,

        /// <summary>
        /// The Enumeration Value 'UNCONNECTED_ERR_DEVICE_NOT_FOUND_2'.
        /// </summary>
        [EnumMember(Value = "UNCONNECTED_ERR_DEVICE_NOT_FOUND_2")]
        UNCONNECTED_ERR_DEVICE_NOT_FOUND = 2,

        /// <summary>
        /// The Enumeration Value 'UNCONNECTED_ERR_DUPLICATE_IP_3'.
        /// </summary>
        [EnumMember(Value = "UNCONNECTED_ERR_DUPLICATE_IP_3")]
        UNCONNECTED_ERR_DUPLICATE_IP = 3,

        /// <summary>
        /// The Enumeration Value 'UNCONNECTED_ERR_DUPLICATE_NOS_4'.
        /// </summary>
        [EnumMember(Value = "UNCONNECTED_ERR_DUPLICATE_NOS_4")]
        UNCONNECTED_ERR_DUPLICATE_NOS = 4
    }
    #endif
    #endregion

    #region PnEnumARType Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumARType)
    /// <summary>
    /// Stores an instance of the PnEnumARType OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumARType
    {
        /// <summary>
        /// The Enumeration Value 'IOCARSingle_1'.
        /// </summary>
        [EnumMember(Value = "IOCARSingle_1")]
        IOCARSingle = 1,

        /// <summary>
        /// The Enumeration Value 'IOSAR_6'.
        /// </summary>
        [EnumMember(Value = "IOSAR_6")]
        IOSAR = 6,

        /// <summary>
        /// The Enumeration Value 'IOCARSingleUsingRT_CLASS_3_16'.
        /// </summary>
        [EnumMember(Value = "IOCARSingleUsingRT_CLASS_3_16")]
        IOCARSingleUsingRT_CLASS_3 = 16,

        /// <summary>
        /// The Enumeration Value 'IOCARSR_32'.
        /// </summary>
        [EnumMember(Value = "IOCARSR_32")]
        IOCARSR = 32
    }
    #endif
    #endregion

    #region PnEnumAssetChange Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumAssetChange)
    /// <summary>
    /// Stores an instance of the PnEnumAssetChange OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumAssetChange
    {
        /// <summary>
        /// The Enumeration Value 'INSERTED_0'.
        /// </summary>
        [EnumMember(Value = "INSERTED_0")]
        INSERTED = 0,

        /// <summary>
        /// The Enumeration Value 'REMOVED_1'.
        /// </summary>
        [EnumMember(Value = "REMOVED_1")]
        REMOVED = 1,

        /// <summary>
        /// The Enumeration Value 'CHANGED_2'.
        /// </summary>
        [EnumMember(Value = "CHANGED_2")]
        CHANGED = 2
    }
    #endif
    #endregion

    #region PnEnumAssetType Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumAssetType)
    /// <summary>
    /// Stores an instance of the PnEnumAssetType OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumAssetType
    {
        /// <summary>
        /// The Enumeration Value 'DEVICE_0'.
        /// </summary>
        [EnumMember(Value = "DEVICE_0")]
        DEVICE = 0,

        /// <summary>
        /// The Enumeration Value 'MODULE_1'.
        /// </summary>
        [EnumMember(Value = "MODULE_1")]
        MODULE = 1,

        /// <summary>
        /// The Enumeration Value 'SUBMODULE_2'.
        /// </summary>
        [EnumMember(Value = "SUBMODULE_2")]
        SUBMODULE = 2,

        /// <summary>
        /// The Enumeration Value 'ASSET_3'.
        /// </summary>
        [EnumMember(Value = "ASSET_3")]
        ASSET = 3
    }
    #endif
    #endregion

    #region PnEnumChannelAccumulative Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelAccumulative)
    /// <summary>
    /// Stores an instance of the PnEnumChannelAccumulative OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelAccumulative
    {
        /// <summary>
        /// The Enumeration Value 'SINGLE_0'.
        /// </summary>
        [EnumMember(Value = "SINGLE_0")]
        SINGLE = 0,

        /// <summary>
        /// The Enumeration Value 'ACCUMULATIVE_256'.
        /// </summary>
        [EnumMember(Value = "ACCUMULATIVE_256")]
        ACCUMULATIVE = 256
    }
    #endif
    #endregion

    #region PnEnumChannelDirection Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelDirection)
    /// <summary>
    /// Stores an instance of the PnEnumChannelDirection OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelDirection
    {
        /// <summary>
        /// The Enumeration Value 'MANUFACTURER_SPECIFIC_0'.
        /// </summary>
        [EnumMember(Value = "MANUFACTURER_SPECIFIC_0")]
        MANUFACTURER_SPECIFIC = 0,

        /// <summary>
        /// The Enumeration Value 'INPUT_CHANNEL_8192'.
        /// </summary>
        [EnumMember(Value = "INPUT_CHANNEL_8192")]
        INPUT_CHANNEL = 8192,

        /// <summary>
        /// The Enumeration Value 'OUTPUT_CHANNEL_16384'.
        /// </summary>
        [EnumMember(Value = "OUTPUT_CHANNEL_16384")]
        OUTPUT_CHANNEL = 16384,

        /// <summary>
        /// The Enumeration Value 'BIDIRECTIONAL_CHANNEL_24576'.
        /// </summary>
        [EnumMember(Value = "BIDIRECTIONAL_CHANNEL_24576")]
        BIDIRECTIONAL_CHANNEL = 24576
    }
    #endif
    #endregion

    #region PnEnumChannelMaintenance Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelMaintenance)
    /// <summary>
    /// Stores an instance of the PnEnumChannelMaintenance OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelMaintenance
    {
        /// <summary>
        /// The Enumeration Value 'FAULT_0'.
        /// </summary>
        [EnumMember(Value = "FAULT_0")]
        FAULT = 0,

        /// <summary>
        /// The Enumeration Value 'MAINTENANCE_REQUIRED_512'.
        /// </summary>
        [EnumMember(Value = "MAINTENANCE_REQUIRED_512")]
        MAINTENANCE_REQUIRED = 512,

        /// <summary>
        /// The Enumeration Value 'MAINTENANCE_DEMANDED_1024'.
        /// </summary>
        [EnumMember(Value = "MAINTENANCE_DEMANDED_1024")]
        MAINTENANCE_DEMANDED = 1024,

        /// <summary>
        /// The Enumeration Value 'QUALIFIED_CHANNEL_QUALIFIER_1536'.
        /// </summary>
        [EnumMember(Value = "QUALIFIED_CHANNEL_QUALIFIER_1536")]
        QUALIFIED_CHANNEL_QUALIFIER = 1536
    }
    #endif
    #endregion

    #region PnEnumChannelSpecifier Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelSpecifier)
    /// <summary>
    /// Stores an instance of the PnEnumChannelSpecifier OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelSpecifier
    {
        /// <summary>
        /// The Enumeration Value 'APPEARS_0'.
        /// </summary>
        [EnumMember(Value = "APPEARS_0")]
        APPEARS = 0,

        /// <summary>
        /// The Enumeration Value 'DISAPPEARS_1'.
        /// </summary>
        [EnumMember(Value = "DISAPPEARS_1")]
        DISAPPEARS = 1
    }
    #endif
    #endregion

    #region PnEnumChannelType Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelType)
    /// <summary>
    /// Stores an instance of the PnEnumChannelType OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelType
    {
        /// <summary>
        /// The Enumeration Value 'BITS_0_07_1'.
        /// </summary>
        [EnumMember(Value = "BITS_0_07_1")]
        BITS_0_07 = 1,

        /// <summary>
        /// The Enumeration Value 'ASY_CHAR_8'.
        /// </summary>
        [EnumMember(Value = "ASY_CHAR_8")]
        ASY_CHAR = 8,

        /// <summary>
        /// The Enumeration Value 'BYTE_UNSIGNED8_16'.
        /// </summary>
        [EnumMember(Value = "BYTE_UNSIGNED8_16")]
        BYTE_UNSIGNED8 = 16,

        /// <summary>
        /// The Enumeration Value 'BYTE_INTEGER8_15'.
        /// </summary>
        [EnumMember(Value = "BYTE_INTEGER8_15")]
        BYTE_INTEGER8 = 15,

        /// <summary>
        /// The Enumeration Value 'BYTE_UNSIGNED16_17'.
        /// </summary>
        [EnumMember(Value = "BYTE_UNSIGNED16_17")]
        BYTE_UNSIGNED16 = 17,

        /// <summary>
        /// The Enumeration Value 'BYTE_INTEGER16_20'.
        /// </summary>
        [EnumMember(Value = "BYTE_INTEGER16_20")]
        BYTE_INTEGER16 = 20,

        /// <summary>
        /// The Enumeration Value 'BYTE_UNSIGNED32_18'.
        /// </summary>
        [EnumMember(Value = "BYTE_UNSIGNED32_18")]
        BYTE_UNSIGNED32 = 18,

        /// <summary>
        /// The Enumeration Value 'BYTE_INTEGER32_24'.
        /// </summary>
        [EnumMember(Value = "BYTE_INTEGER32_24")]
        BYTE_INTEGER32 = 24,

        /// <summary>
        /// The Enumeration Value 'BYTE_UNSIGNED8_35'.
        /// </summary>
        [EnumMember(Value = "BYTE_UNSIGNED8_35")]
        BYTE_UNSIGNED8_35 = 35,

        /// <summary>
        /// The Enumeration Value 'BYTE_INTEGER8_30'.
        /// </summary>
        [EnumMember(Value = "BYTE_INTEGER8_30")]
        BYTE_INTEGER8_30 = 30,

        /// <summary>
        /// The Enumeration Value 'BYTE_UNSIGNED16_36'.
        /// </summary>
        [EnumMember(Value = "BYTE_UNSIGNED16_36")]
        BYTE_UNSIGNED16_36 = 36,

        /// <summary>
        /// The Enumeration Value 'BYTE_INTEGER16_3'.
        /// </summary>
        [EnumMember(Value = "BYTE_INTEGER16_3")]
        BYTE_INTEGER16_3 = 3,

        /// <summary>
        /// The Enumeration Value 'BYTE_UNSIGNED32_40'.
        /// </summary>
        [EnumMember(Value = "BYTE_UNSIGNED32_40")]
        BYTE_UNSIGNED32_40 = 40,

        /// <summary>
        /// The Enumeration Value 'BYTE_INTEGER32_7'.
        /// </summary>
        [EnumMember(Value = "BYTE_INTEGER32_7")]
        BYTE_INTEGER32_7 = 7,

        /// <summary>
        /// The Enumeration Value 'NO_RULE_COMPATIBLE_CHANGE_65535'.
        /// </summary>
        [EnumMember(Value = "NO_RULE_COMPATIBLE_CHANGE_65535")]
        NO_RULE_COMPATIBLE_CHANGE = 65535
    }
    #endif
    #endregion

    #region PnEnumDeviceState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumDeviceState)
    /// <summary>
    /// Stores an instance of the PnEnumDeviceState OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumDeviceState
    {
        /// <summary>
        /// The Enumeration Value 'ONLINE_0'.
        /// </summary>
        [EnumMember(Value = "ONLINE_0")]
        ONLINE = 0,

        /// <summary>
        /// The Enumeration Value 'OFFLINE_1'.
        /// </summary>
        [EnumMember(Value = "OFFLINE_1")]
        OFFLINE = 1,

        /// <summary>
        /// The Enumeration Value 'INVALID_Intentionally_666'.
        /// </summary>
        [EnumMember(Value = "INVALID_Intentionally_666")]
        INVALID_Intentionally = 666
    }
    #endif
    #endregion

    #region PnEnumLinkState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumLinkState)
    /// <summary>
    /// Stores an instance of the PnEnumLinkState OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumLinkState
    {
        /// <summary>
        /// The Enumeration Value 'UP_0'.
        /// </summary>
        [EnumMember(Value = "UP_0")]
        UP = 0,

        /// <summary>
        /// The Enumeration Value 'DOWN_1'.
        /// </summary>
        [EnumMember(Value = "DOWN_1")]
        DOWN = 1
    }
    #endif
    #endregion

    #region PnEnumModuleState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumModuleState)
    /// <summary>
    /// Stores an instance of the PnEnumModuleState OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumModuleState
    {
        /// <summary>
        /// The Enumeration Value 'OK_0'.
        /// </summary>
        [EnumMember(Value = "OK_0")]
        OK = 0,

        /// <summary>
        /// The Enumeration Value 'OK_WITHASSETERROR_1'.
        /// </summary>
        [EnumMember(Value = "OK_WITHASSETERROR_1")]
        OK_WITHASSETERROR = 1
    }
    #endif
    #endregion

    #region PnEnumPortState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumPortState)
    /// <summary>
    /// Stores an instance of the PnEnumPortState OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumPortState
    {
        /// <summary>
        /// The Enumeration Value 'OFF_0'.
        /// </summary>
        [EnumMember(Value = "OFF_0")]
        OFF = 0,

        /// <summary>
        /// The Enumeration Value 'BLOCKING_1'.
        /// </summary>
        [EnumMember(Value = "BLOCKING_1")]
        BLOCKING = 1,

        /// <summary>
        /// The Enumeration Value 'FORWARDING_2'.
        /// </summary>
        [EnumMember(Value = "FORWARDING_2")]
        FORWARDING = 2,

        /// <summary>
        /// The Enumeration Value 'INVALID_Intentionally_666'.
        /// </summary>
        [EnumMember(Value = "INVALID_Intentionally_666")]
        INVALID_Intentionally = 666
    }
    #endif
    #endregion

    #region PnEnumSubmoduleAddInfo Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumSubmoduleAddInfo)
    /// <summary>
    /// Stores an instance of the PnEnumSubmoduleAddInfo OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumSubmoduleAddInfo
    {
        /// <summary>
        /// The Enumeration Value 'APPLICATION_READY_4096'.
        /// </summary>
        [EnumMember(Value = "APPLICATION_READY_4096")]
        APPLICATION_READY = 4096,

        /// <summary>
        /// The Enumeration Value 'NO_AR_16384'.
        /// </summary>
        [EnumMember(Value = "NO_AR_16384")]
        NO_AR = 16384,

        /// <summary>
        /// The Enumeration Value 'WRONG_IDENT_32768'.
        /// </summary>
        [EnumMember(Value = "WRONG_IDENT_32768")]
        WRONG_IDENT = 32768,

        /// <summary>
        /// The Enumeration Value 'BLOCKING_2048'.
        /// </summary>
        [EnumMember(Value = "BLOCKING_2048")]
        BLOCKING = 2048,

        /// <summary>
        /// The Enumeration Value 'MISMATCH_8192'.
        /// </summary>
        [EnumMember(Value = "MISMATCH_8192")]
        MISMATCH = 8192,
    }
    #endif
    #endregion

    #region PnEnumSubmoduleARInfo Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumSubmoduleARInfo)
    /// <summary>
    /// Stores an instance of the PnEnumSubmoduleARInfo OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumSubmoduleARInfo
    {
        /// <summary>
        /// The Enumeration Value 'LOCAL_0'.
        /// </summary>
        [EnumMember(Value = "LOCAL_0")]
        LOCAL = 0,

        /// <summary>
        /// The Enumeration Value 'APPLICATION_READY_REQUESTED_1'.
        /// </summary>
        [EnumMember(Value = "APPLICATION_READY_REQUESTED_1")]
        APPLICATION_READY_REQUESTED = 1,

        /// <summary>
        /// The Enumeration Value 'SUBMODULE_DIFF_2'.
        /// </summary>
        [EnumMember(Value = "SUBMODULE_DIFF_2")]
        SUBMODULE_DIFF = 2
    }
    #endif
    #endregion

    #region PnEnumSubmoduleIdentInfo Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumSubmoduleIdentInfo)
    /// <summary>
    /// Stores an instance of the PnEnumSubmoduleIdentInfo OPC-UA Enumeration.
    /// </summary>
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumSubmoduleIdentInfo
    {
        /// <summary>
        /// The Enumeration Value 'OK_0'.
        /// </summary>
        [EnumMember(Value = "OK_0")]
        OK = 0,

        /// <summary>
        /// The Enumeration Value 'SUBMODULE_NOT_PLUGGED_1'.
        /// </summary>
        [EnumMember(Value = "SUBMODULE_NOT_PLUGGED_1")]
        SUBMODULE_NOT_PLUGGED = 1,

        /// <summary>
        /// The Enumeration Value 'WRONG_SUBMODULE_PLUGGED_2'.
        /// </summary>
        [EnumMember(Value = "WRONG_SUBMODULE_PLUGGED_2")]
        WRONG_SUBMODULE_PLUGGED = 2,
    }
    #endif
    #endregion
}
