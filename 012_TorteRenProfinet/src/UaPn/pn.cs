#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    using System;
    using System.Runtime.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class ReferenceTypes
    {
        
        public const uint HasPnApplicationRelation = 4005;
        
        public const uint HasPnAsset = 4004;
        
        public const uint HasPnExpectedModule = 4006;
        
        public const uint HasPnExpectedSubmodule = 4007;
        
        public const uint HasPnInterface = 4001;
        
        public const uint HasPnPort = 4016;
        
        public const uint HasPnRealModule = 4002;
        
        public const uint HasPnRealSubmodule = 4003;
        
        public const uint CommLinkTo = 4013;
        
        public const uint IsPnApplicationRelationControllerInterface = 4017;
        
        public const uint IsPnApplicationRelationDeviceInterface = 4010;
        
        public const uint IsPnInterface = 4011;
        
        public const uint IsPnPort = 4012;
        
        public const uint IsPnRealModule = 4008;
        
        public const uint IsPnRealSubmodule = 4009;
    }
    
    #region PnEnumChannelSpecifier Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelSpecifier)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelSpecifier
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="ALL_DISAPPEARS_0")]
        ALL_DISAPPEARS = 0,
        
        /// <summary>
        /// The value is set to 2048.
        /// </summary>
        [EnumMember(Value="APPEARS_2048")]
        APPEARS = 2048,
        
        /// <summary>
        /// The value is set to 4096.
        /// </summary>
        [EnumMember(Value="DISAPPEARS_4096")]
        DISAPPEARS = 4096,
        
        /// <summary>
        /// The value is set to 6144.
        /// </summary>
        [EnumMember(Value="DISAPPEARS_OTHER_REMAIN_6144")]
        DISAPPEARS_OTHER_REMAIN = 6144,
    }
    #endif
    #endregion
    
    #region PnEnumChannelType Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumChannelType)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumChannelType
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="UNSPECIFIC_0")]
        UNSPECIFIC = 0,
        
        /// <summary>
        /// The value is set to 1.
        /// </summary>
        [EnumMember(Value="S1BIT_1")]
        S1BIT = 1,
        
        /// <summary>
        /// The value is set to 2.
        /// </summary>
        [EnumMember(Value="S2BIT_2")]
        S2BIT = 2,
        
        /// <summary>
        /// The value is set to 3.
        /// </summary>
        [EnumMember(Value="S4BIT_3")]
        S4BIT = 3,
        
        /// <summary>
        /// The value is set to 4.
        /// </summary>
        [EnumMember(Value="S8BIT_4")]
        S8BIT = 4,
        
        /// <summary>
        /// The value is set to 5.
        /// </summary>
        [EnumMember(Value="S16BIT_5")]
        S16BIT = 5,
        
        /// <summary>
        /// The value is set to 6.
        /// </summary>
        [EnumMember(Value="S32BIT_6")]
        S32BIT = 6,
        
        /// <summary>
        /// The value is set to 7.
        /// </summary>
        [EnumMember(Value="S64BIT_7")]
        S64BIT = 7,
    }
    #endif
    #endregion
    
    #region PnEnumDeviceState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumDeviceState)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumDeviceState
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="OFFLINE_0")]
        OFFLINE = 0,
        
        /// <summary>
        /// The value is set to 1.
        /// </summary>
        [EnumMember(Value="OFFLINE_DOCKING_1")]
        OFFLINE_DOCKING = 1,
        
        /// <summary>
        /// The value is set to 2.
        /// </summary>
        [EnumMember(Value="ONLINE_2")]
        ONLINE = 2,
        
        /// <summary>
        /// The value is set to 3.
        /// </summary>
        [EnumMember(Value="ONLINE_DOCKING_3")]
        ONLINE_DOCKING = 3,
    }
    #endif
    #endregion
    
    #region PnEnumLinkState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumLinkState)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumLinkState
    {
        
        /// <summary>
        /// The value is set to 1.
        /// </summary>
        [EnumMember(Value="UP_1")]
        UP = 1,
        
        /// <summary>
        /// The value is set to 2.
        /// </summary>
        [EnumMember(Value="DOWN_2")]
        DOWN = 2,
        
        /// <summary>
        /// The value is set to 3.
        /// </summary>
        [EnumMember(Value="TESTING_3")]
        TESTING = 3,
        
        /// <summary>
        /// The value is set to 4.
        /// </summary>
        [EnumMember(Value="UNKNOWN_4")]
        UNKNOWN = 4,
        
        /// <summary>
        /// The value is set to 5.
        /// </summary>
        [EnumMember(Value="DORMANT_5")]
        DORMANT = 5,
        
        /// <summary>
        /// The value is set to 6.
        /// </summary>
        [EnumMember(Value="NOT_PRESENT_6")]
        NOT_PRESENT = 6,
        
        /// <summary>
        /// The value is set to 7.
        /// </summary>
        [EnumMember(Value="LOWER_LAYER_DOWN_7")]
        LOWER_LAYER_DOWN = 7,
    }
    #endif
    #endregion
    
    #region PnEnumModuleState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumModuleState)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumModuleState
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="NO_MODULE_0")]
        NO_MODULE = 0,
        
        /// <summary>
        /// The value is set to 1.
        /// </summary>
        [EnumMember(Value="WRONG_MODULE_1")]
        WRONG_MODULE = 1,
        
        /// <summary>
        /// The value is set to 2.
        /// </summary>
        [EnumMember(Value="PROPER_MODULE_2")]
        PROPER_MODULE = 2,
        
        /// <summary>
        /// The value is set to 3.
        /// </summary>
        [EnumMember(Value="SUBSTITUTE_3")]
        SUBSTITUTE = 3,
        
        /// <summary>
        /// The value is set to 4.
        /// </summary>
        [EnumMember(Value="GOOD_4")]
        GOOD = 4,
    }
    #endif
    #endregion
    
    #region PnEnumPortState Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumPortState)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumPortState
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="UNKNOWN_0")]
        UNKNOWN = 0,
        
        /// <summary>
        /// The value is set to 1.
        /// </summary>
        [EnumMember(Value="DISABLED_DISCARDING_1")]
        DISABLED_DISCARDING = 1,
        
        /// <summary>
        /// The value is set to 2.
        /// </summary>
        [EnumMember(Value="BLOCKING_2")]
        BLOCKING = 2,
        
        /// <summary>
        /// The value is set to 3.
        /// </summary>
        [EnumMember(Value="LISTENING_3")]
        LISTENING = 3,
    }
    #endif
    #endregion
    
    #region PnEnumSubmoduleARInfo Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumSubmoduleARInfo)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumSubmoduleARInfo
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="OWN_0")]
        OWN = 0,
        
        /// <summary>
        /// The value is set to 128.
        /// </summary>
        [EnumMember(Value="APPLICATION_READY_PENDING_128")]
        APPLICATION_READY_PENDING = 128,
        
        /// <summary>
        /// The value is set to 256.
        /// </summary>
        [EnumMember(Value="SUPERORDINATED_LOCKED_256")]
        SUPERORDINATED_LOCKED = 256,
        
        /// <summary>
        /// The value is set to 384.
        /// </summary>
        [EnumMember(Value="LOCKED_BY_IO_CONTROLLER_384")]
        LOCKED_BY_IO_CONTROLLER = 384,
        
        /// <summary>
        /// The value is set to 512.
        /// </summary>
        [EnumMember(Value="LOCKED_BY_IO_SUPERVISOR_512")]
        LOCKED_BY_IO_SUPERVISOR = 512,
    }
    #endif
    #endregion
    
    #region PnEnumSubmoduleAddInfo Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumSubmoduleAddInfo)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumSubmoduleAddInfo
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="NO_ADD_INFO_0")]
        NO_ADD_INFO = 0,
        
        /// <summary>
        /// The value is set to 1.
        /// </summary>
        [EnumMember(Value="TAKEOVER_NOT_ALLOWED_1")]
        TAKEOVER_NOT_ALLOWED = 1,
    }
    #endif
    #endregion
    
    #region PnEnumSubmoduleIdentInfo Enumeration
    #if (!OPCUA_EXCLUDE_PnEnumSubmoduleIdentInfo)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    public enum PnEnumSubmoduleIdentInfo
    {
        
        /// <summary>
        /// The value is set to 0.
        /// </summary>
        [EnumMember(Value="OK_0")]
        OK = 0,
        
        /// <summary>
        /// The value is set to 2048.
        /// </summary>
        [EnumMember(Value="SUBSTITUTE_2048")]
        SUBSTITUTE = 2048,
        
        /// <summary>
        /// The value is set to 4096.
        /// </summary>
        [EnumMember(Value="WRONG_4096")]
        WRONG = 4096,
        
        /// <summary>
        /// The value is set to 6144.
        /// </summary>
        [EnumMember(Value="NO_SUBMODULE_6144")]
        NO_SUBMODULE = 6144,
    }
    #endif
    #endregion
    
    #region PnOptionSetDeviceRole Enumeration
    #if (!OPCUA_EXCLUDE_PnOptionSetDeviceRole)
    [DataContract(Namespace="http://opcfoundation.org/UA/PROFINET/")]
    [Flags()]
    public enum PnOptionSetDeviceRoleFlags : byte
    {
        
        /// <summary>
        /// No bit is set.
        /// </summary>
        [EnumMember(Value="None_0")]
        None = 0,
        
        /// <summary>
        /// The bit is set to 1 (position 0).
        /// </summary>
        [EnumMember(Value="IO_DEVICE_1")]
        IO_DEVICE = 1,
        
        /// <summary>
        /// The bit is set to 2 (position 1).
        /// </summary>
        [EnumMember(Value="IO_CONTROLLER_2")]
        IO_CONTROLLER = 2,
        
        /// <summary>
        /// The bit is set to 4 (position 2).
        /// </summary>
        [EnumMember(Value="IO_MULTIDEVICE_4")]
        IO_MULTIDEVICE = 4,
        
        /// <summary>
        /// The bit is set to 8 (position 3).
        /// </summary>
        [EnumMember(Value="IO_SUPERVISOR_8")]
        IO_SUPERVISOR = 8,
        
        /// <summary>
        /// The bit is set to 16 (position 4).
        /// </summary>
        [EnumMember(Value="IO_CIM_16")]
        IO_CIM = 16,
    }
    #endif
    #endregion
}

#pragma warning restore 1591
