namespace TorteRen.Profinet.UaPn
{
    using System;
    using NormeTra.UaSchema;
    using NormeTra.UaBase;

   	/// <summary>
	/// A class that declares constants for all Objects in the model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
	public static class ObjectIds
	{
		/// <summary>
		/// The identifier for the PnOptionSetDeviceRole_Encoding_DefaultXml Object.
		/// </summary>
		public static readonly ExpandedNodeId PnOptionSetDeviceRole_Encoding_DefaultXml = new ExpandedNodeId(5005U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnOptionSetDeviceRole_Encoding_DefaultJson Object.
		/// </summary>
		public static readonly ExpandedNodeId PnOptionSetDeviceRole_Encoding_DefaultJson = new ExpandedNodeId(5006U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnOptionSetDeviceRole_Encoding_DefaultBinary Object.
		/// </summary>
		public static readonly ExpandedNodeId PnOptionSetDeviceRole_Encoding_DefaultBinary = new ExpandedNodeId(5004U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnDeviceDiagnosis_Encoding_DefaultXml Object.
		/// </summary>
		public static readonly ExpandedNodeId PnDeviceDiagnosis_Encoding_DefaultXml = new ExpandedNodeId(5008U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnDeviceDiagnosis_Encoding_DefaultJson Object.
		/// </summary>
		public static readonly ExpandedNodeId PnDeviceDiagnosis_Encoding_DefaultJson = new ExpandedNodeId(5009U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnDeviceDiagnosis_Encoding_DefaultBinary Object.
		/// </summary>
		public static readonly ExpandedNodeId PnDeviceDiagnosis_Encoding_DefaultBinary = new ExpandedNodeId(5007U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnI_M5Data_Encoding_DefaultXml Object.
		/// </summary>
		public static readonly ExpandedNodeId PnI_M5Data_Encoding_DefaultXml = new ExpandedNodeId(5051U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnI_M5Data_Encoding_DefaultJson Object.
		/// </summary>
		public static readonly ExpandedNodeId PnI_M5Data_Encoding_DefaultJson = new ExpandedNodeId(5052U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PnI_M5Data_Encoding_DefaultBinary Object.
		/// </summary>
		public static readonly ExpandedNodeId PnI_M5Data_Encoding_DefaultBinary = new ExpandedNodeId(5050U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Nodes_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Nodes_ = new ExpandedNodeId(5016U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Equipments Object.
		/// </summary>
		public static readonly ExpandedNodeId Equipments = new ExpandedNodeId(5015U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Interfaces_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Interfaces_ = new ExpandedNodeId(5035U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_Interfaces Object.
		/// </summary>
		public static readonly ExpandedNodeId I_Interfaces = new ExpandedNodeId(5034U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the ARs_ Object.
		/// </summary>
		public static readonly ExpandedNodeId ARs_ = new ExpandedNodeId(5043U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I__ARs Object.
		/// </summary>
		public static readonly ExpandedNodeId I__ARs = new ExpandedNodeId(5036U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the ComponentName Object.
		/// </summary>
		public static readonly ExpandedNodeId ComponentName = new ExpandedNodeId(5049U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the FeatureName Object.
		/// </summary>
		public static readonly ExpandedNodeId FeatureName = new ExpandedNodeId(5044U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the PortName Object.
		/// </summary>
		public static readonly ExpandedNodeId PortName = new ExpandedNodeId(5019U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the EthernetCable Object.
		/// </summary>
		public static readonly ExpandedNodeId EthernetCable = new ExpandedNodeId(5012U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_Assets Object.
		/// </summary>
		public static readonly ExpandedNodeId I_Assets = new ExpandedNodeId(5033U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_ARs Object.
		/// </summary>
		public static readonly ExpandedNodeId I_ARs = new ExpandedNodeId(5027U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Alarms Object.
		/// </summary>
		public static readonly ExpandedNodeId Alarms = new ExpandedNodeId(5042U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Assets Object.
		/// </summary>
		public static readonly ExpandedNodeId Assets = new ExpandedNodeId(5045U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_M Object.
		/// </summary>
		public static readonly ExpandedNodeId I_M = new ExpandedNodeId(5046U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Alarms_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Alarms_ = new ExpandedNodeId(5028U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Assets_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Assets_ = new ExpandedNodeId(5002U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_M_ Object.
		/// </summary>
		public static readonly ExpandedNodeId I_M_ = new ExpandedNodeId(5026U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Modules_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Modules_ = new ExpandedNodeId(5001U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Modules Object.
		/// </summary>
		public static readonly ExpandedNodeId Modules = new ExpandedNodeId(5037U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I__Modules Object.
		/// </summary>
		public static readonly ExpandedNodeId I__Modules = new ExpandedNodeId(5047U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Nodes Object.
		/// </summary>
		public static readonly ExpandedNodeId Nodes = new ExpandedNodeId(5048U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I___Modules Object.
		/// </summary>
		public static readonly ExpandedNodeId I___Modules = new ExpandedNodeId(5038U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_Submodules Object.
		/// </summary>
		public static readonly ExpandedNodeId I_Submodules = new ExpandedNodeId(5041U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_Ports Object.
		/// </summary>
		public static readonly ExpandedNodeId I_Ports = new ExpandedNodeId(5030U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the EthernetPort Object.
		/// </summary>
		public static readonly ExpandedNodeId EthernetPort = new ExpandedNodeId(5022U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Statistic Object.
		/// </summary>
		public static readonly ExpandedNodeId Statistic = new ExpandedNodeId(5032U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Submodules Object.
		/// </summary>
		public static readonly ExpandedNodeId Submodules = new ExpandedNodeId(5039U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_Modules Object.
		/// </summary>
		public static readonly ExpandedNodeId I_Modules = new ExpandedNodeId(5014U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the EthernetInterface_ Object.
		/// </summary>
		public static readonly ExpandedNodeId EthernetInterface_ = new ExpandedNodeId(5020U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Ports_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Ports_ = new ExpandedNodeId(5010U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Statistic_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Statistic_ = new ExpandedNodeId(5003U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Submodules_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Submodules_ = new ExpandedNodeId(5024U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Alarms___ Object.
		/// </summary>
		public static readonly ExpandedNodeId Alarms___ = new ExpandedNodeId(5017U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_M___ Object.
		/// </summary>
		public static readonly ExpandedNodeId I_M___ = new ExpandedNodeId(5023U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Submodules__ Object.
		/// </summary>
		public static readonly ExpandedNodeId Submodules__ = new ExpandedNodeId(5021U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the State_ Object.
		/// </summary>
		public static readonly ExpandedNodeId State_ = new ExpandedNodeId(5011U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Alarms__ Object.
		/// </summary>
		public static readonly ExpandedNodeId Alarms__ = new ExpandedNodeId(5029U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the I_M__ Object.
		/// </summary>
		public static readonly ExpandedNodeId I_M__ = new ExpandedNodeId(5013U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the Namespaces_http___opcfoundation_org_UA_PROFINET_ Object.
		/// </summary>
		public static readonly ExpandedNodeId Namespaces_http___opcfoundation_org_UA_PROFINET_ = new ExpandedNodeId(5018U, "http://opcfoundation.org/UA/PROFINET/");
	}
}
