using System;

namespace TorteRen.Profinet.UaPn
{
    /// <summary>
    /// A class that declares constants for all Objects in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class Objects
    {
        #region PnOptionSetDeviceRole_Encoding_DefaultXml Object Constants
        /// <summary>
        /// The identifier for the PnOptionSetDeviceRole_Encoding_DefaultXml Object.
        /// </summary>
        public const uint PnOptionSetDeviceRole_Encoding_DefaultXml = 5005;
        #endregion

        #region PnOptionSetDeviceRole_Encoding_DefaultJson Object Constants
        /// <summary>
        /// The identifier for the PnOptionSetDeviceRole_Encoding_DefaultJson Object.
        /// </summary>
        public const uint PnOptionSetDeviceRole_Encoding_DefaultJson = 5006;
        #endregion

        #region PnOptionSetDeviceRole_Encoding_DefaultBinary Object Constants
        /// <summary>
        /// The identifier for the PnOptionSetDeviceRole_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint PnOptionSetDeviceRole_Encoding_DefaultBinary = 5004;
        #endregion

        #region PnDeviceDiagnosis_Encoding_DefaultXml Object Constants
        /// <summary>
        /// The identifier for the PnDeviceDiagnosis_Encoding_DefaultXml Object.
        /// </summary>
        public const uint PnDeviceDiagnosis_Encoding_DefaultXml = 5008;
        #endregion

        #region PnDeviceDiagnosis_Encoding_DefaultJson Object Constants
        /// <summary>
        /// The identifier for the PnDeviceDiagnosis_Encoding_DefaultJson Object.
        /// </summary>
        public const uint PnDeviceDiagnosis_Encoding_DefaultJson = 5009;
        #endregion

        #region PnDeviceDiagnosis_Encoding_DefaultBinary Object Constants
        /// <summary>
        /// The identifier for the PnDeviceDiagnosis_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint PnDeviceDiagnosis_Encoding_DefaultBinary = 5007;
        #endregion

        #region PnI_M5Data_Encoding_DefaultXml Object Constants
        /// <summary>
        /// The identifier for the PnI_M5Data_Encoding_DefaultXml Object.
        /// </summary>
        public const uint PnI_M5Data_Encoding_DefaultXml = 5051;
        #endregion

        #region PnI_M5Data_Encoding_DefaultJson Object Constants
        /// <summary>
        /// The identifier for the PnI_M5Data_Encoding_DefaultJson Object.
        /// </summary>
        public const uint PnI_M5Data_Encoding_DefaultJson = 5052;
        #endregion

        #region PnI_M5Data_Encoding_DefaultBinary Object Constants
        /// <summary>
        /// The identifier for the PnI_M5Data_Encoding_DefaultBinary Object.
        /// </summary>
        public const uint PnI_M5Data_Encoding_DefaultBinary = 5050;
        #endregion

        #region Nodes_ Object Constants
        /// <summary>
        /// The identifier for the Nodes_ Object.
        /// </summary>
        public const uint Nodes_ = 5016;
        #endregion

        #region Equipments Object Constants
        /// <summary>
        /// The identifier for the Equipments Object.
        /// </summary>
        public const uint Equipments = 5015;
        #endregion

        #region Interfaces_ Object Constants
        /// <summary>
        /// The identifier for the Interfaces_ Object.
        /// </summary>
        public const uint Interfaces_ = 5035;
        #endregion

        #region I_Interfaces Object Constants
        /// <summary>
        /// The identifier for the I_Interfaces Object.
        /// </summary>
        public const uint I_Interfaces = 5034;
        #endregion

        #region ARs_ Object Constants
        /// <summary>
        /// The identifier for the ARs_ Object.
        /// </summary>
        public const uint ARs_ = 5043;
        #endregion

        #region I__ARs Object Constants
        /// <summary>
        /// The identifier for the I__ARs Object.
        /// </summary>
        public const uint I__ARs = 5036;
        #endregion

        #region ComponentName Object Constants
        /// <summary>
        /// The identifier for the ComponentName Object.
        /// </summary>
        public const uint ComponentName = 5049;
        #endregion

        #region FeatureName Object Constants
        /// <summary>
        /// The identifier for the FeatureName Object.
        /// </summary>
        public const uint FeatureName = 5044;
        #endregion

        #region PortName Object Constants
        /// <summary>
        /// The identifier for the PortName Object.
        /// </summary>
        public const uint PortName = 5019;
        #endregion

        #region EthernetCable Object Constants
        /// <summary>
        /// The identifier for the EthernetCable Object.
        /// </summary>
        public const uint EthernetCable = 5012;
        #endregion

        #region I_Assets Object Constants
        /// <summary>
        /// The identifier for the I_Assets Object.
        /// </summary>
        public const uint I_Assets = 5033;
        #endregion

        #region I_ARs Object Constants
        /// <summary>
        /// The identifier for the I_ARs Object.
        /// </summary>
        public const uint I_ARs = 5027;
        #endregion

        #region Alarms Object Constants
        /// <summary>
        /// The identifier for the Alarms Object.
        /// </summary>
        public const uint Alarms = 5042;
        #endregion

        #region Assets Object Constants
        /// <summary>
        /// The identifier for the Assets Object.
        /// </summary>
        public const uint Assets = 5045;
        #endregion

        #region I_M Object Constants
        /// <summary>
        /// The identifier for the I_M Object.
        /// </summary>
        public const uint I_M = 5046;
        #endregion

        #region Alarms_ Object Constants
        /// <summary>
        /// The identifier for the Alarms_ Object.
        /// </summary>
        public const uint Alarms_ = 5028;
        #endregion

        #region Assets_ Object Constants
        /// <summary>
        /// The identifier for the Assets_ Object.
        /// </summary>
        public const uint Assets_ = 5002;
        #endregion

        #region I_M_ Object Constants
        /// <summary>
        /// The identifier for the I_M_ Object.
        /// </summary>
        public const uint I_M_ = 5026;
        #endregion

        #region Modules_ Object Constants
        /// <summary>
        /// The identifier for the Modules_ Object.
        /// </summary>
        public const uint Modules_ = 5001;
        #endregion

        #region Modules Object Constants
        /// <summary>
        /// The identifier for the Modules Object.
        /// </summary>
        public const uint Modules = 5037;
        #endregion

        #region I__Modules Object Constants
        /// <summary>
        /// The identifier for the I__Modules Object.
        /// </summary>
        public const uint I__Modules = 5047;
        #endregion

        #region Nodes Object Constants
        /// <summary>
        /// The identifier for the Nodes Object.
        /// </summary>
        public const uint Nodes = 5048;
        #endregion

        #region I___Modules Object Constants
        /// <summary>
        /// The identifier for the I___Modules Object.
        /// </summary>
        public const uint I___Modules = 5038;
        #endregion

        #region I_Submodules Object Constants
        /// <summary>
        /// The identifier for the I_Submodules Object.
        /// </summary>
        public const uint I_Submodules = 5041;
        #endregion

        #region I_Ports Object Constants
        /// <summary>
        /// The identifier for the I_Ports Object.
        /// </summary>
        public const uint I_Ports = 5030;
        #endregion

        #region EthernetPort Object Constants
        /// <summary>
        /// The identifier for the EthernetPort Object.
        /// </summary>
        public const uint EthernetPort = 5022;
        #endregion

        #region Statistic Object Constants
        /// <summary>
        /// The identifier for the Statistic Object.
        /// </summary>
        public const uint Statistic = 5032;
        #endregion

        #region Submodules Object Constants
        /// <summary>
        /// The identifier for the Submodules Object.
        /// </summary>
        public const uint Submodules = 5039;
        #endregion

        #region I_Modules Object Constants
        /// <summary>
        /// The identifier for the I_Modules Object.
        /// </summary>
        public const uint I_Modules = 5014;
        #endregion

        #region EthernetInterface_ Object Constants
        /// <summary>
        /// The identifier for the EthernetInterface_ Object.
        /// </summary>
        public const uint EthernetInterface_ = 5020;
        #endregion

        #region Ports_ Object Constants
        /// <summary>
        /// The identifier for the Ports_ Object.
        /// </summary>
        public const uint Ports_ = 5010;
        #endregion

        #region Statistic_ Object Constants
        /// <summary>
        /// The identifier for the Statistic_ Object.
        /// </summary>
        public const uint Statistic_ = 5003;
        #endregion

        #region Submodules_ Object Constants
        /// <summary>
        /// The identifier for the Submodules_ Object.
        /// </summary>
        public const uint Submodules_ = 5024;
        #endregion

        #region Alarms___ Object Constants
        /// <summary>
        /// The identifier for the Alarms___ Object.
        /// </summary>
        public const uint Alarms___ = 5017;
        #endregion

        #region I_M___ Object Constants
        /// <summary>
        /// The identifier for the I_M___ Object.
        /// </summary>
        public const uint I_M___ = 5023;
        #endregion

        #region Submodules__ Object Constants
        /// <summary>
        /// The identifier for the Submodules__ Object.
        /// </summary>
        public const uint Submodules__ = 5021;
        #endregion

        #region State_ Object Constants
        /// <summary>
        /// The identifier for the State_ Object.
        /// </summary>
        public const uint State_ = 5011;
        #endregion

        #region Alarms__ Object Constants
        /// <summary>
        /// The identifier for the Alarms__ Object.
        /// </summary>
        public const uint Alarms__ = 5029;
        #endregion

        #region I_M__ Object Constants
        /// <summary>
        /// The identifier for the I_M__ Object.
        /// </summary>
        public const uint I_M__ = 5013;
        #endregion

        #region Namespaces_http___opcfoundation_org_UA_PROFINET_ Object Constants
        /// <summary>
        /// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET_ Object.
        /// </summary>
        public const uint Namespaces_http___opcfoundation_org_UA_PROFINET_ = 5018;
        #endregion
    }
}
