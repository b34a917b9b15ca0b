namespace TorteRen.CTT.NodeManager.Model
{				
	using System.CodeDom.Compiler;

	#region DataTypes Class
	/// <summary>
	/// A class that declares constants for all DataTypes in the Model Design.
	/// </summary>
	[GeneratedCode("UaModeler", "1.6.0")]
	public static class DataTypes
	{
		#region Constants
		/// <remarks />
		public const uint Priority = 3005;
		/// <remarks />
		public const uint Vector = 3002;
		/// <remarks />
		public const uint WorkOrderType = 3003;
		/// <remarks />
		public const uint StructureWithOptionalFields = 3007;
		/// <remarks />
		public const uint UnionTest = 3006;
		/// <remarks />
		public const uint AccessRights = 3008;
		/// <remarks />
		public const uint HeaterStatus = 3001;
		/// <remarks />
		public const uint WorkOrderStatusType = 3004;
		#endregion
	}
	#endregion

}
