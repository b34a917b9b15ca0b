namespace TorteRen.CTT.NodeManager.Model
{
	/// <summary>
	/// A class declaring constants for the namespaces used in this NodeSet.
	/// </summary>
	public static class Namespaces
	{
		/// <remarks />
		public const string ModelXsd = "http://www.normetra.com/DemoServer/Types.xsd";

		/// <remarks />
		public const string Model = "http://www.normetra.com/DemoServer/";

		/// <remarks />
		public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";

		/// <remarks />
		public const string OpcUa = "http://opcfoundation.org/UA/";
	}
}
