namespace TorteRen.Profinet.UaPn
{
    using NormeTra.UaSchema;
    using NormeTra.UaBase;

   	/// <summary>
	/// A class that declares constants for all Methods in the model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
	public static class MethodIds
	{
		/// <summary>
		/// The identifier for the ShowLocation_ Method.
		/// </summary>
		public static readonly ExpandedNodeId ShowLocation_ = new ExpandedNodeId(7001U, "http://opcfoundation.org/UA/PROFINET/");

		/// <summary>
		/// The identifier for the ShowLocation Method.
		/// </summary>
		public static readonly ExpandedNodeId ShowLocation = new ExpandedNodeId(7002U, "http://opcfoundation.org/UA/PROFINET/");
	}
}
