namespace TorteRen.CTT.NodeManager.Model
{				
	using System.CodeDom.Compiler;

	#region Methods Class
	/// <summary>
	/// A class that declares constants for all Methods in the Model Design.
	/// </summary>
	[GeneratedCode("UaModeler", "1.6.0")]
	public static class Methods
	{
		#region Constants
		/// <remarks />
		public const uint Demo_CTT_References_Has3ForwardReferences2_Method2 = 7011;
		/// <remarks />
		public const string Demo_Images_Dynamic_SetAnimationSpeed = "Demo.Images.Dynamic.SetAnimationSpeed";
		/// <remarks />
		public const uint Demo_CTT_References_Has3ForwardReferences2_Method3 = 7012;
		/// <remarks />
		public const uint CountdownStateMachineType_Resume = 7005;
		/// <remarks />
		public const string Demo_DynamicNodes_DeleteDynamicNode = "Demo.DynamicNodes.DeleteDynamicNode";
		/// <remarks />
		public const string Demo_StateMachines_Program_Reset = "Demo.StateMachines.Program.Reset";
		/// <remarks />
		public const uint Demo_CTT_References_Has3ForwardReferences2_Method1 = 7010;
		/// <remarks />
		public const uint CountdownStateMachineType_Suspend = 7007;
		/// <remarks />
		public const string Demo_BoilerDemo_Boiler1_Fill = "Demo.BoilerDemo.Boiler1.Fill";
		/// <remarks />
		public const uint CountdownStateMachineType_Start = 7006;
		/// <remarks />
		public const uint CountdownStateMachineType_Reset = 7004;
		/// <remarks />
		public const string Demo_CTT_Methods_MethodNoArgs = "Demo.Method.MethodNoArgs";
		/// <remarks />
		public const string Demo_StateMachines_Program_Suspend = "Demo.StateMachines.Program.Suspend";
		/// <remarks />
		public const string Demo_Method_DoSomethingAfter10s = "Demo.Method.DoSomethingAfter10s";
		/// <remarks />
		public const string Demo_StartSimulation = "Demo.StartSimulation";
		/// <remarks />
		public const string Demo_StateMachines_Program_Resume = "Demo.StateMachines.Program.Resume";
		/// <remarks />
		public const string Demo_StateMachines_Program_Halt = "Demo.StateMachines.Program.Halt";
		/// <remarks />
		public const string Demo_Method_Multiply = "Demo.Method.Multiply";
		/// <remarks />
		public const string Demo_StateMachines_Program_Start = "Demo.StateMachines.Program.Start";
		/// <remarks />
		public const uint Demo_CTT_References_Has3ForwardReferences5_ReferencedNode3 = 7013;
		/// <remarks />
		public const string Demo_CTT_NodeClasses_Method = "Demo.CTT.NodeClasses.Method";
		/// <remarks />
		public const string Demo_Method_EnumTest = "Demo.Method.EnumTest";
		/// <remarks />
		public const string Demo_BoilerDemo_Boiler1_Heat = "Demo.BoilerDemo.Boiler1.Heat";
		/// <remarks />
		public const string Demo_DynamicNodes_CreateDynamicNode = "Demo.DynamicNodes.CreateDynamicNode";
		/// <remarks />
		public const string Demo_SetSimulationSpeed = "Demo.SetSimulationSpeed";
		/// <remarks />
		public const string Demo_History_StopLogging = "Demo.History.StopLogging";
		/// <remarks />
		public const uint BoilerType_Heat = 7001;
		/// <remarks />
		public const string Demo_StopSimulation = "Demo.StopSimulation";
		/// <remarks />
		public const uint BoilerType_Fill = 7002;
		/// <remarks />
		public const string Demo_CTT_Methods_MethodIO = "Demo.CTT.Methods.MethodIO";
		/// <remarks />
		public const string Demo_History_StartLogging = "Demo.History.StartLogging";
		/// <remarks />
		public const string Demo_Method_VectorAdd = "Demo.Method.VectorAdd";
		/// <remarks />
		public const uint CountdownStateMachineType_Halt = 7003;
		#endregion
	}
	#endregion

}
