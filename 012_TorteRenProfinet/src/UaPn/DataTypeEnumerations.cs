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
}
