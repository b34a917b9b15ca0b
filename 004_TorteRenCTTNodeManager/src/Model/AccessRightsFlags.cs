namespace TorteRen.CTT.NodeManager.Model
{
	using System;
	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;

	/// <remarks />
	[DataContract(Namespace=Namespaces.Model)]
	[Flags]
	public enum AccessRightsFlags : byte
	{	
		/// <remarks />
		[EnumMember(Value="None_0")]
		None = 0,

		/// <remarks />
		[EnumMember(Value="Read_1")]
		Read = 0x1,

		/// <remarks />
		[EnumMember(Value="Write_2")]
		Write = 0x2,

		/// <remarks />
		[EnumMember(Value="Execute_4")]
		Execute = 0x4
	}
}
