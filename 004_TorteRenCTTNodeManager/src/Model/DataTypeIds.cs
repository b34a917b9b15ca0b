namespace TorteRen.CTT.NodeManager.Model
{
	using NormeTra.UaBase;
	using System.CodeDom.Compiler;

	///<summary>
	///Defines constants for the data type ids.
	///</summary>
	[GeneratedCode("UaModeler", "1.6.0")]
	public static class DataTypeIds
	{
		/// <summary>
		/// An identifier for the HeaterStatus data type.
		/// </summary>
		public static readonly ExpandedNodeId HeaterStatus = new ExpandedNodeId(3001u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Priority data type.
		/// </summary>
		public static readonly ExpandedNodeId Priority = new ExpandedNodeId(3005u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the AccessRights data type.
		/// </summary>
		public static readonly ExpandedNodeId AccessRights = new ExpandedNodeId(3008u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the StructureWithOptionalFields data type.
		/// </summary>
		public static readonly ExpandedNodeId StructureWithOptionalFields = new ExpandedNodeId(3007u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the UnionTest data type.
		/// </summary>
		public static readonly ExpandedNodeId UnionTest = new ExpandedNodeId(3006u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Vector data type.
		/// </summary>
		public static readonly ExpandedNodeId Vector = new ExpandedNodeId(3002u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the WorkOrderStatusType data type.
		/// </summary>
		public static readonly ExpandedNodeId WorkOrderStatusType = new ExpandedNodeId(3004u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the WorkOrderType data type.
		/// </summary>
		public static readonly ExpandedNodeId WorkOrderType = new ExpandedNodeId(3003u, "http://www.normetra.com/DemoServer/");
	}
}
