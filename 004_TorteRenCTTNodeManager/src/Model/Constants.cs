namespace TorteRen.CTT.NodeManager.Model
{
    using System;
    using System.CodeDom.Compiler;
    
    [GeneratedCode("UaModeler", "1.6.0")]
    public static class Objects
    {
        public const uint AccessRights_Encoding_DefaultBinary = 5007;
        public const uint AccessRights_Encoding_DefaultXml = 5008;
        public const uint StructureWithOptionalFields_Encoding_DefaultBinary = 5005;
        public const uint StructureWithOptionalFields_Encoding_DefaultXml = 5006;
        public const uint UnionTest_Encoding_DefaultBinary = 5003;
        public const uint UnionTest_Encoding_DefaultXml = 5004;
        public const uint Vector_Encoding_DefaultBinary = 5054;
        public const uint Vector_Encoding_DefaultXml = 5055;
        public const uint WorkOrderStatusType_Encoding_DefaultBinary = 5011;
        public const uint WorkOrderStatusType_Encoding_DefaultXml = 5012;
        public const uint WorkOrderType_Encoding_DefaultBinary = 5013;
        public const uint WorkOrderType_Encoding_DefaultXml = 5014;
        public const uint BoilerType_FillLevelSensor = 5002;
        public const uint BoilerType_TemperatureSensor = 5001;
        public const uint MachineType_TemperatureSensor = 5065;
        public const string Demo = "Demo";
        public const string Demo_Static = "Demo.Static";
        public const string Demo_Static_Arrays = "Demo.Static.Arrays";
        public const string Demo_Static_Matrix = "Demo.Static.Matrix";
        public const string Demo_Static_Scalar = "Demo.Static.Scalar";
        public const string Demo_Static_Scalar_Structures = "Demo.Static.Scalar.Structures";
        public const string Demo_Dynamic = "Demo.Dynamic";
        public const string Demo_Dynamic_Arrays = "Demo.Dynamic.Arrays";
        public const string Demo_Dynamic_Scalar = "Demo.Dynamic.Scalar";
        public const string Demo_History = "Demo.History";
        public const string Demo_Method = "Demo.Method";
        public const string Demo_Events = "Demo.Events";
        public const uint Machine = 5066;
        public const uint Machine_TemperatureSensor = 5067;
        public const uint SampleEventNotifier = 5068;
        public const string Demo_AccessRights = "Demo.AccessRights";
        public const string Demo_AccessRights_Access_All = "Demo.AccessRights.Access_All";
        public const string Demo_AccessRights_Access_John = "Demo.AccessRights.Access_John";
        public const string Demo_AccessRights_Access_Operators = "Demo.AccessRights.Access_Operators";
        public const string Demo_AccessRights_Browse_All = "Demo.AccessRights.Browse_All";
        public const string Demo_AccessRights_Browse_John = "Demo.AccessRights.Browse_John";
        public const string Demo_AccessRights_Browse_Operators = "Demo.AccessRights.Browse_Operators";
        public const string Demo_Massfolder_Static = "Demo.Massfolder_Static";
        public const string Demo_Massfolder_Dynamic = "Demo.Massfolder_Dynamic";
        public const string Demo_DynamicNodes = "Demo.DynamicNodes";
        public const string Demo_BoilerDemo = "Demo.BoilerDemo";
        public const string Demo_BoilerDemo_Boiler1 = "Demo.BoilerDemo.Boiler1";
        public const string Demo_BoilerDemo_Boiler1_FillLevelSensor = "Demo.BoilerDemo.Boiler1.FillLevelSensor";
        public const string Demo_BoilerDemo_Boiler1_TemperatureSensor = "Demo.BoilerDemo.Boiler1.TemperatureSensor";
        public const string Demo_CTT = "Demo.CTT";
        public const string Demo_CTT_Methods = "Demo.CTT.Methods";
        public const string Demo_CTT_NodeClasses = "Demo.CTT.NodeClasses";
        public const string Demo_CTT_NodeClasses_Object = "Demo.CTT.NodeClasses.Object";
        public const string Demo_CTT_Paths = "Demo.CTT.Paths";
        public const string Demo_CTT_Paths_folder1 = "Demo.CTT.Paths.folder1";
        public const string Demo_CTT_Paths_folder1_folder2 = "Demo.CTT.Paths.folder1.folder2";
        public const string Demo_CTT_Paths_folder1_folder2_folder3 = "Demo.CTT.Paths.folder1.folder2.folder3";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7.folder8";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8_folder9 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7.folder8.folder9";
        public const string Demo_CTT_Paths_folder1_folder2_folder3_folder4_folder5_folder6_folder7_folder8_folder9_folder10 = "Demo.CTT.Paths.folder1.folder2.folder3.folder4.folder5.folder6.folder7.folder8.folder9.folder10";
        public const string Demo_CTT_References = "Demo.CTT.References";
        public const string Demo_CTT_References_Has3ForwardReferences1 = "Demo.CTT.References.Has3ForwardReferences1";
        public const string Demo_CTT_References_Has3ForwardReferences2 = "Demo.CTT.References.Has3ForwardReferences2";
        public const uint Demo_CTT_References_Has3ForwardReferences2_Object = 5061;
        public const string Demo_CTT_References_Has3ForwardReferences3 = "Demo.CTT.References.Has3ForwardReferences3";
        public const uint Demo_CTT_References_Has3ForwardReferences3_ReferencedNode1 = 5056;
        public const string Demo_CTT_References_Has3ForwardReferences3_ReferencedNode1_Has3InverseReferences = "Demo.CTT.References.Has3InverseReferences";
        public const uint Demo_CTT_References_Has3ForwardReferences3_ReferencedNode2 = 5057;
        public const uint Demo_CTT_References_Has3ForwardReferences3_ReferencedNode3 = 5058;
        public const string Demo_CTT_References_Has3ForwardReferences4 = "Demo.CTT.References.Has3ForwardReferences4";
        public const string Demo_CTT_References_Has3ForwardReferences5 = "Demo.CTT.References.Has3ForwardReferences5";
        public const uint Demo_CTT_References_Has3ForwardReferences5_ReferencedNode1 = 5059;
        public const string Demo_CTT_References_HasInverseAndForwardReferences = "Demo.CTT.References.HasInverseAndForwardReferences";
        public const string Demo_CTT_References_HasReferencesWithDifferentParentTypes = "Demo.CTT.References.HasReferencesWithDifferentParentTypes";
        public const uint Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode4 = 5060;
        public const string Demo_CTT_SecurityAccess = "Demo.CTT.SecurityAccess";
        public const string Demo_CTT_Static = "Demo.CTT.Static";
        public const string Demo_CTT_Static_All_Profiles = "Demo.CTT.Static.AllProfiles";
        public const string Demo_CTT_Static_All_Profiles_Arrays = "Demo.CTT.AllProfiles.Arrays";
        public const string Demo_CTT_Static_All_Profiles_Scalar = "Demo.CTT.AllProfiles.Scalar";
        public const string Demo_CTT_Static_DA_Profile = "Demo.CTT.Static.DAProfile";
        public const string Demo_CTT_Static_DA_Profile_AnalogType = "Demo.CTT.DAProfile.AnalogType";
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays = "Demo.CTT.DAProfile.AnalogTypeArrays";
        public const string Demo_CTT_Static_DA_Profile_DataItem = "Demo.CTT.DAProfile.DataItem";
        public const string Demo_CTT_Static_DA_Profile_DiscreteType = "Demo.CTT.DAProfile.DiscreteType";
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType = "Demo.CTT.DAProfile.MultiStateValueDiscreteType";
        public const string Demo_UnicodeTest = "Demo.UnicodeTest";
        public const uint Demo_UnicodeTest_Die_heisse_Zypernsonne_quaelte_Max_und_Victoria_ja_boese_auf_dem_Weg_bis_zur_Kueste = 5017;
        public const uint Demo_UnicodeTest_Franz_jagt_im_komplett_verwahrlosten_Taxi_quer_durch_Bayern = 5018;
        public const uint Demo_UnicodeTest_The_quick_brown_fox_jumps_over_the_lazy_dog = 5019;
        public const uint Demo_UnicodeTest_Voyez_le_brick_g_ant_que_j_examine_pr_s_du_wharf = 5020;
        public const uint Demo_UnicodeTest_Node5016 = 5016;
        public const string Demo_Icon = "Demo.Icon";
        public const string Demo_Images = "Demo.Images";
        public const string Demo_Images_Dynamic = "Demo.Images.Dynamic";
        public const string Demo_Images_Static = "Demo.Images.Static";
        public const string Demo_Files = "Demo.Files";
        public const string Demo_WorkOrder = "Demo.WorkOrder";
        public const string Demo_StateMachines = "Demo.StateMachines";
        public const string Demo_StateMachines_Program = "Demo.StateMachines.Program";
        public const string Demo_SpecialVariables = "Demo.SpecialVariables";
        public const uint Namespaces_DemoNamespace = 5009;
    }
    
    [GeneratedCode("UaModeler", "1.6.0")]
    public static class VariableTypes
    {
        public const uint WorkOrderVariableType = 2001;
    }
}
