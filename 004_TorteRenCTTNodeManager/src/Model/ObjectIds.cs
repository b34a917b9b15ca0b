#pragma warning disable 1591

namespace TorteRen.CTT.NodeManager.Model
{
	using System;
	using System.CodeDom.Compiler;
	using NormeTra.UaBase;

	/// <summary>
	/// A class that declares constants for all ExpandedNodeIds in the DemoNodes_bin.xml file.
	/// </summary>
	[GeneratedCodeAttribute("UaModeler", "1.6.0")]
	public static class ObjectIds
	{
		/// <summary>
		/// The identifier for the AccessRights_Encoding_DefaultBinary Variable.
		/// </summary>
		public static readonly ExpandedNodeId AccessRights_Encoding_DefaultBinary = new ExpandedNodeId(5007, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the AccessRights_Encoding_DefaultXml Variable.
		/// </summary>
		public static readonly ExpandedNodeId AccessRights_Encoding_DefaultXml = new ExpandedNodeId(5008, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the StructureWithOptionalFields_Encoding_DefaultBinary Variable.
		/// </summary>
		public static readonly ExpandedNodeId StructureWithOptionalFields_Encoding_DefaultBinary = new ExpandedNodeId(5005, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the StructureWithOptionalFields_Encoding_DefaultXml Variable.
		/// </summary>
		public static readonly ExpandedNodeId StructureWithOptionalFields_Encoding_DefaultXml = new ExpandedNodeId(5006, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the UnionTest_Encoding_DefaultBinary Variable.
		/// </summary>
		public static readonly ExpandedNodeId UnionTest_Encoding_DefaultBinary = new ExpandedNodeId(5003, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the UnionTest_Encoding_DefaultXml Variable.
		/// </summary>
		public static readonly ExpandedNodeId UnionTest_Encoding_DefaultXml = new ExpandedNodeId(5004, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Vector_Encoding_DefaultBinary Variable.
		/// </summary>
		public static readonly ExpandedNodeId Vector_Encoding_DefaultBinary = new ExpandedNodeId(5054, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Vector_Encoding_DefaultXml Variable.
		/// </summary>
		public static readonly ExpandedNodeId Vector_Encoding_DefaultXml = new ExpandedNodeId(5055, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the WorkOrderStatusType_Encoding_DefaultBinary Variable.
		/// </summary>
		public static readonly ExpandedNodeId WorkOrderStatusType_Encoding_DefaultBinary = new ExpandedNodeId(5011, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the WorkOrderStatusType_Encoding_DefaultXml Variable.
		/// </summary>
		public static readonly ExpandedNodeId WorkOrderStatusType_Encoding_DefaultXml = new ExpandedNodeId(5012, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the WorkOrderType_Encoding_DefaultBinary Variable.
		/// </summary>
		public static readonly ExpandedNodeId WorkOrderType_Encoding_DefaultBinary = new ExpandedNodeId(5013, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the WorkOrderType_Encoding_DefaultXml Variable.
		/// </summary>
		public static readonly ExpandedNodeId WorkOrderType_Encoding_DefaultXml = new ExpandedNodeId(5014, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the BoilerType_FillLevelSensor Object.
		/// </summary>
		public static readonly ExpandedNodeId BoilerType_FillLevelSensor = new ExpandedNodeId(5002, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the BoilerType_TemperatureSensor Object.
		/// </summary>
		public static readonly ExpandedNodeId BoilerType_TemperatureSensor = new ExpandedNodeId(5001, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the MachineType_TemperatureSensor Object.
		/// </summary>
		public static readonly ExpandedNodeId MachineType_TemperatureSensor = new ExpandedNodeId(5065, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo = new ExpandedNodeId("Demo", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Static Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Static = new ExpandedNodeId("Demo.Static", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Static_Arrays Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Static_Arrays = new ExpandedNodeId("Demo.Static.Arrays", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Static_Matrix Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Static_Matrix = new ExpandedNodeId("Demo.Static.Matrix", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Static_Scalar Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Static_Scalar = new ExpandedNodeId("Demo.Static.Scalar", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Static_Scalar_Structures Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Static_Scalar_Structures = new ExpandedNodeId("Demo.Static.Scalar.Structures", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Dynamic Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Dynamic = new ExpandedNodeId("Demo.Dynamic", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Dynamic_Arrays Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Dynamic_Arrays = new ExpandedNodeId("Demo.Dynamic.Arrays", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Dynamic_Scalar Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Dynamic_Scalar = new ExpandedNodeId("Demo.Dynamic.Scalar", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_History Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_History = new ExpandedNodeId("Demo.History", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Method Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Method = new ExpandedNodeId("Demo.Method", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Events Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Events = new ExpandedNodeId("Demo.Events", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Machine Object.
		/// </summary>
		public static readonly ExpandedNodeId Machine = new ExpandedNodeId(5066, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Machine_TemperatureSensor Object.
		/// </summary>
		public static readonly ExpandedNodeId Machine_TemperatureSensor = new ExpandedNodeId(5067, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the SampleEventNotifier Object.
		/// </summary>
		public static readonly ExpandedNodeId SampleEventNotifier = new ExpandedNodeId(5068, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights = new ExpandedNodeId("Demo.AccessRights", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights_Access_All Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights_Access_All = new ExpandedNodeId("Demo.AccessRights.Access_All", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights_Access_John Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights_Access_John = new ExpandedNodeId("Demo.AccessRights.Access_John", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights_Access_Operators Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights_Access_Operators = new ExpandedNodeId("Demo.AccessRights.Access_Operators", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights_Browse_All Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights_Browse_All = new ExpandedNodeId("Demo.AccessRights.Browse_All", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights_Browse_John Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights_Browse_John = new ExpandedNodeId("Demo.AccessRights.Browse_John", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_AccessRights_Browse_Operators Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_AccessRights_Browse_Operators = new ExpandedNodeId("Demo.AccessRights.Browse_Operators", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Massfolder_Static Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Massfolder_Static = new ExpandedNodeId("Demo.Massfolder_Static", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Massfolder_Dynamic Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Massfolder_Dynamic = new ExpandedNodeId("Demo.Massfolder_Dynamic", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_DynamicNodes Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_DynamicNodes = new ExpandedNodeId("Demo.DynamicNodes", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_BoilerDemo Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_BoilerDemo = new ExpandedNodeId("Demo.BoilerDemo", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_BoilerDemo_Boiler1 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1 = new ExpandedNodeId("Demo.BoilerDemo.Boiler1", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_FillLevelSensor = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.FillLevelSensor", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_TemperatureSensor = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.TemperatureSensor", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT = new ExpandedNodeId("Demo.CTT", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Methods Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Methods = new ExpandedNodeId("Demo.CTT.Methods", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_NodeClasses Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_NodeClasses = new ExpandedNodeId("Demo.CTT.NodeClasses", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_NodeClasses_Object Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_NodeClasses_Object = new ExpandedNodeId("Demo.CTT.NodeClasses.Object", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths = new ExpandedNodeId("Demo.CTT.Paths", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1 = new ExpandedNodeId("Demo.CTT.Paths.folder1", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7.folder8", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8_folder9 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8_folder9 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7.folder8.folder9", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8_folder9_folder10 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8_folder9_folder10 = new ExpandedNodeId("Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7.folder8.folder9.folder10", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References = new ExpandedNodeId("Demo.CTT.References", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences1 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences1 = new ExpandedNodeId("Demo.CTT.References.Has3ForwardReferences1", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences2 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2 = new ExpandedNodeId("Demo.CTT.References.Has3ForwardReferences2", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences2_Object Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2_Object = new ExpandedNodeId(5061, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences3 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences3 = new ExpandedNodeId("Demo.CTT.References.Has3ForwardReferences3", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences3_ReferencedNode1 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences3_ReferencedNode1 = new ExpandedNodeId(5056, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences3_ReferencedNode1_Has3InverseReferences Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences3_ReferencedNode1_Has3InverseReferences = new ExpandedNodeId("Demo.CTT.References.Has3InverseReferences", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences3_ReferencedNode2 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences3_ReferencedNode2 = new ExpandedNodeId(5057, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences3_ReferencedNode3 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences3_ReferencedNode3 = new ExpandedNodeId(5058, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences4 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences4 = new ExpandedNodeId("Demo.CTT.References.Has3ForwardReferences4", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences5 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences5 = new ExpandedNodeId("Demo.CTT.References.Has3ForwardReferences5", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_Has3ForwardReferences5_ReferencedNode1 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences5_ReferencedNode1 = new ExpandedNodeId(5059, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_HasInverseAndForwardReferences Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_HasInverseAndForwardReferences = new ExpandedNodeId("Demo.CTT.References.HasInverseAndForwardReferences", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_HasReferencesWithDifferentParentTypes = new ExpandedNodeId("Demo.CTT.References.HasReferencesWithDifferentParentTypes", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode4 Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode4 = new ExpandedNodeId(5060, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_SecurityAccess Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_SecurityAccess = new ExpandedNodeId("Demo.CTT.SecurityAccess", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static = new ExpandedNodeId("Demo.CTT.Static", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_All_Profiles Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles = new ExpandedNodeId("Demo.CTT.Static.AllProfiles", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_All_Profiles_Arrays Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_All_Profiles_Scalar Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_DA_Profile Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile = new ExpandedNodeId("Demo.CTT.Static.DAProfile", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_DA_Profile_DataItem Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_UnicodeTest Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_UnicodeTest = new ExpandedNodeId("Demo.UnicodeTest", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_UnicodeTest_Die_heisse_Zypernsonne_quaelte_Max_und_Victoria_ja_boese_auf_dem_Weg_bis_zur_Kueste Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_UnicodeTest_Die_heisse_Zypernsonne_quaelte_Max_und_Victoria_ja_boese_auf_dem_Weg_bis_zur_Kueste = new ExpandedNodeId(5017, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_UnicodeTest_Franz_jagt_im_komplett_verwahrlosten_Taxi_quer_durch_Bayern Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_UnicodeTest_Franz_jagt_im_komplett_verwahrlosten_Taxi_quer_durch_Bayern = new ExpandedNodeId(5018, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_UnicodeTest_The_quick_brown_fox_jumps_over_the_lazy_dog Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_UnicodeTest_The_quick_brown_fox_jumps_over_the_lazy_dog = new ExpandedNodeId(5019, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_UnicodeTest_Voyez_le_brick_g_ant_que_j_examine_pr_s_du_wharf Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_UnicodeTest_Voyez_le_brick_g_ant_que_j_examine_pr_s_du_wharf = new ExpandedNodeId(5020, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_UnicodeTest_Node5016 Variable.
		/// </summary>
		public static readonly ExpandedNodeId Demo_UnicodeTest_Node5016 = new ExpandedNodeId(5016, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Icon Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Icon = new ExpandedNodeId("Demo.Icon", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Images Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Images = new ExpandedNodeId("Demo.Images", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Images_Dynamic Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Images_Dynamic = new ExpandedNodeId("Demo.Images.Dynamic", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Images_Static Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Images_Static = new ExpandedNodeId("Demo.Images.Static", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_Files Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_Files = new ExpandedNodeId("Demo.Files", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_WorkOrder Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_WorkOrder = new ExpandedNodeId("Demo.WorkOrder", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_StateMachines Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines = new ExpandedNodeId("Demo.StateMachines", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_StateMachines_Program Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_StateMachines_Program = new ExpandedNodeId("Demo.StateMachines.Program", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Demo_SpecialVariables Object.
		/// </summary>
		public static readonly ExpandedNodeId Demo_SpecialVariables = new ExpandedNodeId("Demo.SpecialVariables", "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the Namespaces_DemoNamespace Object.
		/// </summary>
		public static readonly ExpandedNodeId Namespaces_DemoNamespace = new ExpandedNodeId(5009, "http://www.normetra.com/DemoServer/");
	}

	#region ObjectType Identifies
	/// <summary>
	/// A class that declares constants for all ObjectTypes in the DemoNodes_bin.xml file.
	/// </summary>
	[GeneratedCodeAttribute("UaModeler", "1.6.0")]
	public static class ObjectTypeIds
	{
		/// <summary>
		/// The identifier for the SampleEventType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId SampleEventType = new ExpandedNodeId(1005, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the BoilerType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId BoilerType = new ExpandedNodeId(1003, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the FillLevelSensorType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId FillLevelSensorType = new ExpandedNodeId(1002, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the MachineType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId MachineType = new ExpandedNodeId(1004, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the CountdownStateMachineType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId CountdownStateMachineType = new ExpandedNodeId(1007, "http://www.normetra.com/DemoServer/");

		/// <summary>
		/// The identifier for the TemperatureSensorType ObjectType.
		/// </summary>
		public static readonly ExpandedNodeId TemperatureSensorType = new ExpandedNodeId(1001, "http://www.normetra.com/DemoServer/");
	}
	#endregion
}

#pragma warning restore 1591
