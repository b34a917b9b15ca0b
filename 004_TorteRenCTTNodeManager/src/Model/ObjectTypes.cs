namespace TorteRen.CTT.NodeManager.Model
{				
	using System.CodeDom.Compiler;

	#region ObjectTypes Class
	/// <summary>
	/// A class that declares constants for all ObjectTypes in the Model Design.
	/// </summary>
	[GeneratedCode("UaModeler", "1.6.0")]
	public static class ObjectTypes
	{

		#region Constants
		/// <remarks />
		public const uint FillLevelSensorType = 1002;
		/// <remarks />
		public const uint TemperatureSensorType = 1001;
		/// <remarks />
		public const uint BoilerType = 1003;
		/// <remarks />
		public const uint SampleEventType = 1005;
		/// <remarks />
		public const uint CountdownStateMachineType = 1007;
		/// <remarks />
		public const uint MachineType = 1004;
		#endregion
	}
	#endregion

}
