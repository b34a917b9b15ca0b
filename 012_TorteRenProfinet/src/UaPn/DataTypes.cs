namespace TorteRen.Profinet.UaPn
{
    /// <summary>
    /// A class that declares constants for all DataTypes in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class DataTypes
    {
        #region EthernetEnumLinkState DataType Identifiers
        /// <summary>
        /// The identifier for the EthernetEnumLinkState DataTypeNode.
        /// </summary>
        public const uint EthernetEnumLinkState = 3022;
        #endregion

        #region PnEnumARState DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumARState DataTypeNode.
        /// </summary>
        public const uint PnEnumARState = 3021;
        #endregion

        #region PnEnumARType DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumARType DataTypeNode.
        /// </summary>
        public const uint PnEnumARType = 3003;
        #endregion

        #region PnEnumAssetChange DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumAssetChange DataTypeNode.
        /// </summary>
        public const uint PnEnumAssetChange = 3018;
        #endregion

        #region PnEnumAssetType DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumAssetType DataTypeNode.
        /// </summary>
        public const uint PnEnumAssetType = 3017;
        #endregion

        #region PnEnumChannelAccumulative DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumChannelAccumulative DataTypeNode.
        /// </summary>
        public const uint PnEnumChannelAccumulative = 3013;
        #endregion

        #region PnEnumChannelDirection DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumChannelDirection DataTypeNode.
        /// </summary>
        public const uint PnEnumChannelDirection = 3016;
        #endregion

        #region PnEnumChannelMaintenance DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumChannelMaintenance DataTypeNode.
        /// </summary>
        public const uint PnEnumChannelMaintenance = 3014;
        #endregion

        #region PnEnumChannelSpecifier DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumChannelSpecifier DataTypeNode.
        /// </summary>
        public const uint PnEnumChannelSpecifier = 3015;
        #endregion

        #region PnEnumChannelType DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumChannelType DataTypeNode.
        /// </summary>
        public const uint PnEnumChannelType = 3012;
        #endregion

        #region PnEnumDeviceState DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumDeviceState DataTypeNode.
        /// </summary>
        public const uint PnEnumDeviceState = 3020;
        #endregion

        #region PnEnumLinkState DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumLinkState DataTypeNode.
        /// </summary>
        public const uint PnEnumLinkState = 3005;
        #endregion

        #region PnEnumModuleState DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumModuleState DataTypeNode.
        /// </summary>
        public const uint PnEnumModuleState = 3004;
        #endregion

        #region PnEnumPortState DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumPortState DataTypeNode.
        /// </summary>
        public const uint PnEnumPortState = 3006;
        #endregion

        #region PnEnumSubmoduleAddInfo DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumSubmoduleAddInfo DataTypeNode.
        /// </summary>
        public const uint PnEnumSubmoduleAddInfo = 3009;
        #endregion

        #region PnEnumSubmoduleARInfo DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumSubmoduleARInfo DataTypeNode.
        /// </summary>
        public const uint PnEnumSubmoduleARInfo = 3010;
        #endregion

        #region PnEnumSubmoduleIdentInfo DataType Identifiers
        /// <summary>
        /// The identifier for the PnEnumSubmoduleIdentInfo DataTypeNode.
        /// </summary>
        public const uint PnEnumSubmoduleIdentInfo = 3011;
        #endregion

        #region PnOptionSetDeviceRole DataType Identifiers
        /// <summary>
        /// The identifier for the PnOptionSetDeviceRole DataTypeNode.
        /// </summary>
        public const uint PnOptionSetDeviceRole = 3002;
        #endregion

        #region PnDeviceDiagnosis DataType Identifiers
        /// <summary>
        /// The identifier for the PnDeviceDiagnosis DataTypeNode.
        /// </summary>
        public const uint PnDeviceDiagnosis = 3019;
        #endregion

        #region PnI_M5Data DataType Identifiers
        /// <summary>
        /// The identifier for the PnI_M5Data DataTypeNode.
        /// </summary>
        public const uint PnI_M5Data = 3007;
        #endregion
    }
}
