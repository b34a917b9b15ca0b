namespace TorteRen.Profinet.UaPn
{
    using NormeTra.UaSchema;
    using NormeTra.UaBase;

   	/// <summary>
	/// A class that declares constants for all ReferenceTypes in the model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
	public static class ReferenceTypeIds
	{
		/// <summary>
		/// The identifier for the HasPnApplicationRelation ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnApplicationRelation = new ExpandedNodeId(4005U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnAsset ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnAsset = new ExpandedNodeId(4004U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnExpectedModule ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnExpectedModule = new ExpandedNodeId(4006U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnExpectedSubmodule ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnExpectedSubmodule = new ExpandedNodeId(4007U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnInterface ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnInterface = new ExpandedNodeId(4001U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnPort ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnPort = new ExpandedNodeId(4016U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnRealModule ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnRealModule = new ExpandedNodeId(4002U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the HasPnRealSubmodule ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId HasPnRealSubmodule = new ExpandedNodeId(4003U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the CommLinkTo ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId CommLinkTo = new ExpandedNodeId(4013U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IsPnApplicationRelationControllerInterface ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId IsPnApplicationRelationControllerInterface = new ExpandedNodeId(4017U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IsPnApplicationRelationDeviceInterface ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId IsPnApplicationRelationDeviceInterface = new ExpandedNodeId(4010U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IsPnInterface ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId IsPnInterface = new ExpandedNodeId(4011U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IsPnPort ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId IsPnPort = new ExpandedNodeId(4012U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IsPnRealModule ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId IsPnRealModule = new ExpandedNodeId(4008U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the IsPnRealSubmodule ReferenceType.
		/// </summary>
		public static readonly ExpandedNodeId IsPnRealSubmodule = new ExpandedNodeId(4009U, "http://opcfoundation.org/UA/PROFINET/");
	}
}
