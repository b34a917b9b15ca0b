namespace TorteRen.CTT.NodeManager.Model
{
	using NormeTra.UaBase;
	using System.CodeDom.Compiler;

	///<summary>
	///Defines constants for the method ids.
	///</summary>
	[GeneratedCode("UaModeler", "1.6.0")]
	public static class MethodIds
	{
		/// <summary>
		/// An identifier for the BoilerType_Fill method.
		/// </summary>
		public static readonly ExpandedNodeId BoilerType_Fill = new ExpandedNodeId(7002u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the BoilerType_Heat method.
		/// </summary>
		public static readonly ExpandedNodeId BoilerType_Heat = new ExpandedNodeId(7001u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the CountdownStateMachineType_Halt method.
		/// </summary>
		public static readonly ExpandedNodeId CountdownStateMachineType_Halt = new ExpandedNodeId(7003u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the CountdownStateMachineType_Reset method.
		/// </summary>
		public static readonly ExpandedNodeId CountdownStateMachineType_Reset = new ExpandedNodeId(7004u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the CountdownStateMachineType_Resume method.
		/// </summary>
		public static readonly ExpandedNodeId CountdownStateMachineType_Resume = new ExpandedNodeId(7005u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the CountdownStateMachineType_Start method.
		/// </summary>
		public static readonly ExpandedNodeId CountdownStateMachineType_Start = new ExpandedNodeId(7006u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the CountdownStateMachineType_Suspend method.
		/// </summary>
		public static readonly ExpandedNodeId CountdownStateMachineType_Suspend = new ExpandedNodeId(7007u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_History_StartLogging method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_History_StartLogging = new ExpandedNodeId("Demo.History.StartLogging", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_History_StopLogging method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_History_StopLogging = new ExpandedNodeId("Demo.History.StopLogging", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_Method_DoSomethingAfter10s method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Method_DoSomethingAfter10s = new ExpandedNodeId("Demo.Method.DoSomethingAfter10s", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_Method_EnumTest method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Method_EnumTest = new ExpandedNodeId("Demo.Method.EnumTest", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_Method_Multiply method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Method_Multiply = new ExpandedNodeId("Demo.Method.Multiply", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_Method_VectorAdd method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Method_VectorAdd = new ExpandedNodeId("Demo.Method.VectorAdd", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_DynamicNodes_CreateDynamicNode method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_DynamicNodes_CreateDynamicNode = new ExpandedNodeId("Demo.DynamicNodes.CreateDynamicNode", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_DynamicNodes_DeleteDynamicNode method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_DynamicNodes_DeleteDynamicNode = new ExpandedNodeId("Demo.DynamicNodes.DeleteDynamicNode", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_BoilerDemo_Boiler1_Fill method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_Fill = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.Fill", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_BoilerDemo_Boiler1_Heat method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_Heat = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.Heat", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_Methods_MethodIO method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Methods_MethodIO = new ExpandedNodeId("Demo.CTT.Methods.MethodIO", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_Methods_MethodNoArgs method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Methods_MethodNoArgs = new ExpandedNodeId("Demo.Method.MethodNoArgs", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_NodeClasses_Method method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_NodeClasses_Method = new ExpandedNodeId("Demo.CTT.NodeClasses.Method", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_References_Has3ForwardReferences2_Method1 method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2_Method1 = new ExpandedNodeId(7010u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_References_Has3ForwardReferences2_Method2 method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2_Method2 = new ExpandedNodeId(7011u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_References_Has3ForwardReferences2_Method3 method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2_Method3 = new ExpandedNodeId(7012u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_CTT_References_Has3ForwardReferences5_ReferencedNode3 method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences5_ReferencedNode3 = new ExpandedNodeId(7013u, "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_Images_Dynamic_SetAnimationSpeed method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Images_Dynamic_SetAnimationSpeed = new ExpandedNodeId("Demo.Images.Dynamic.SetAnimationSpeed", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StateMachines_Program_Halt method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines_Program_Halt = new ExpandedNodeId("Demo.StateMachines.Program.Halt", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StateMachines_Program_Reset method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines_Program_Reset = new ExpandedNodeId("Demo.StateMachines.Program.Reset", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StateMachines_Program_Resume method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines_Program_Resume = new ExpandedNodeId("Demo.StateMachines.Program.Resume", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StateMachines_Program_Start method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines_Program_Start = new ExpandedNodeId("Demo.StateMachines.Program.Start", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StateMachines_Program_Suspend method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines_Program_Suspend = new ExpandedNodeId("Demo.StateMachines.Program.Suspend", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_SetSimulationSpeed method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_SetSimulationSpeed = new ExpandedNodeId("Demo.SetSimulationSpeed", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StartSimulation method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StartSimulation = new ExpandedNodeId("Demo.StartSimulation", "http://www.normetra.com/DemoServer/");
		/// <summary>
		/// An identifier for the Demo_StopSimulation method.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StopSimulation = new ExpandedNodeId("Demo.StopSimulation", "http://www.normetra.com/DemoServer/");
	}
}
