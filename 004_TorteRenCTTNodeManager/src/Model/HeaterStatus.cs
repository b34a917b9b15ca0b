namespace TorteRen.CTT.NodeManager.Model
{
	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;

	#region HeaterStatus Enumeration
	/// <remarks />
	[DataContract(Namespace=TorteRen.CTT.NodeManager.Model.Namespaces.Model)]
	public enum HeaterStatus
	{			
		/// <remarks />
		[EnumMember(Value="Off_0")]
		Off = 0,
		
		/// <remarks />
		[EnumMember(Value="Heating_1")]
		Heating = 1,
		
		/// <remarks />
		[EnumMember(Value="Cooling_2")]
		Cooling = 2
	}
	#endregion
}
