namespace TorteRen.CTT.NodeManager.Model
{
	/// <summary>
	/// The browse names of all types defined in the model.
	/// </summary>
	/// <remarks>
	/// Using these constants can be slightly more efficient that specify the name as strings
	/// because they are stored once in the shared string table.
	/// </remarks>
	public static class BrowseNames
	{
        /// <remarks />
        public const string AnalogType = "AnalogType";

        /// <remarks />
        public const string BaseDataType = "BaseDataType";

        /// <remarks />
        public const string BoilerType = "BoilerType";

        /// <remarks />
        public const string CountdownStateMachineType = "CountdownStateMachineType";

        /// <remarks />
        public const string DiscreteType = "DiscreteType";

        /// <remarks />
        public const string FillLevelSensorType = "FillLevelSensorType";

        /// <remarks />
        public const string MachineType = "MachineType";

        /// <remarks />
        public const string MultiStateValueDiscreteType = "MultiStateValueDiscreteType";

        /// <remarks />
        public const string SampleEventType = "SampleEventType";

        /// <remarks />
        public const string TemperatureSensorType = "TemperatureSensorType";

        /// <remarks />
        public const string WorkOrderType = "WorkOrderType";

        /// <remarks />
        public const string AnalogType_Arrays = "AnalogType_Arrays";

        /// <remarks />
        public const string BaseDataVariable = "BaseDataVariable";

        /// <remarks />
        public const string Arrays = "Arrays";

        /// <remarks />
        public const string AssetID = "AssetID";

        /// <remarks />
        public const string Boiler1 = "Boiler1";

        /// <remarks />
        public const string Bool = "Bool";

        /// <remarks />
        public const string ByteWithHistory = "ByteWithHistory";

        /// <remarks />
        public const string DataItem = "DataItem";

        /// <remarks />
        public const string DA_Profile = "DA_Profile";

        /// <remarks />
        public const string DateTime = "DateTime";

        /// <remarks />
        public const string TwoStateDiscrete1 = "TwoStateDiscrete1";

        /// <remarks />
        public const string TwoStateDiscrete2 = "TwoStateDiscrete2";

        /// <remarks />
        public const string TwoStateDiscrete3 = "TwoStateDiscrete3";

        /// <remarks />
        public const string TwoStateDiscrete4 = "TwoStateDiscrete4";

        /// <remarks />
        public const string TwoStateDiscrete5 = "TwoStateDiscrete5";

        /// <remarks />
        public const string Double = "Double";

        /// <remarks />
        public const string DynamicNodes = "DynamicNodes";

        /// <remarks />
        public const string Enumeration = "Enumeration";

        /// <remarks />
        public const string Events = "Events";

        /// <remarks />
        public const string ExpandedNodeId = "ExpandedNodeId";

        /// <remarks />
        public const string Files = "Files";

        /// <remarks />
        public const string HasReferencesWithDifferentParentTypes = "HasReferencesWithDifferentParentTypes";

        /// <remarks />
        public const string HasInverseAndForwardReferences = "HasInverseAndForwardReferences";

        /// <remarks />
        public const string History = "History";

        /// <remarks />
        public const string ImageBMP = "ImageBMP";

        /// <remarks />
        public const string ImageGIF = "ImageGIF";

        /// <remarks />
        public const string ImageJPG = "ImageJPG";

        /// <remarks />
        public const string ImagePNG = "ImagePNG";

        /// <remarks />
        public const string Images = "Images";

        /// <remarks />
        public const string Int16 = "Int16";

        /// <remarks />
        public const string Int32 = "Int32";

        /// <remarks />
        public const string Int64 = "Int64";

        /// <remarks />
        public const string ID = "ID";

        /// <remarks />
        public const string Image = "Image";

        /// <remarks />
        public const string LocalizedText = "LocalizedText";

        /// <remarks />
        public const string Machine = "Machine";

        /// <remarks />
        public const string Matrix = "Matrix";

        /// <remarks />
        public const string Methods = "Methods";

        /// <remarks />
        public const string MethodNoArgs = "MethodNoArgs";

        /// <remarks />
        public const string Method = "Method";

        /// <remarks />
        public const string Method1 = "Method1";

        /// <remarks />
        public const string Method2 = "Method2";

        /// <remarks />
        public const string Method3 = "Method3";

        /// <remarks />
        public const string MethodIO = "MethodIO";

        /// <remarks />
        public const string CTT = "CTT";

        /// <remarks />
        public const string Demo_XmlSchema = "Demo";

        /// <remarks />
        public const string Fill = "Fill";

        /// <remarks />
        public const string Heat = "Heat";

        /// <remarks />
        public const string CreateDynamicNode = "CreateDynamicNode";

        /// <remarks />
        public const string DeleteDynamicNode = "DeleteDynamicNode";

        /// <remarks />
        public const string DoSomethingAfter10s = "DoSomethingAfter10s";

        /// <remarks />
        public const string EnumTest = "EnumTest";

        /// <remarks />
        public const string Multiply = "Multiply";

        /// <remarks />
        public const string SetSimulationSpeed = "SetSimulationSpeed";

        /// <remarks />
        public const string StartLogging = "StartLogging";

        /// <remarks />
        public const string StartSimulation = "StartSimulation";

        /// <remarks />
        public const string StopLogging = "StopLogging";

        /// <remarks />
        public const string StopSimulation = "StopSimulation";

        /// <remarks />
        public const string VectorAdd = "VectorAdd";

        /// <remarks />
        public const string SetAnimationSpeed = "SetAnimationSpeed";

        /// <remarks />
        public const string Object = "Object";

        /// <remarks />
        public const string NodeId = "NodeId";

        /// <remarks />
        public const string Property = "Property";

        /// <remarks />
        public const string QualifiedName = "QualifiedName";

        /// <remarks />
        public const string References = "References";

        /// <remarks />
        public const string Has3ForwardReferences1 = "Has3ForwardReferences1";

        /// <remarks />
        public const string Has3ForwardReferences2 = "Has3ForwardReferences2";

        /// <remarks />
        public const string ReferencedNode1 = "ReferencedNode1";

        /// <remarks />
        public const string ReferencedNode2 = "ReferencedNode2";

        /// <remarks />
        public const string ReferencedNode3 = "ReferencedNode3";

        /// <remarks />
        public const string Has3ForwardReferences3 = "Has3ForwardReferences3";

        /// <remarks />
        public const string ReferencedNode = "ReferencedNode";

        /// <remarks />
        public const string Has3ForwardReferences4 = "Has3ForwardReferences4";

        /// <remarks />
        public const string ReferencedNode4 = "ReferencedNode4";

        /// <remarks />
        public const string Has3ForwardReferences5 = "Has3ForwardReferences5";

        /// <remarks />
        public const string Massfolder_Dynamic = "Massfolder_Dynamic";

        /// <remarks />
        public const string Massfolder_Static = "Massfolder_Static";

        /// <remarks />
        public const string Has3InverseReferences = "Has3InverseReferences";

        /// <remarks />
        public const string SByte = "SByte";

        /// <remarks />
        public const string SampleEventNotifier = "SampleEventNotifier";

        /// <remarks />
        public const string Scalar = "Scalar";

        /// <remarks />
        public const string SecurityAccess = "SecurityAccess";

        /// <remarks />
        public const string ServerState = "ServerState";

        /// <remarks />
        public const string SlowAsynchronousAPI = "SlowAsynchronousAPI";

        /// <remarks />
        public const string SlowSynchronousAPI = "SlowSynchronousAPI";

        /// <remarks />
        public const string SpecialCharactersInDescription = "SpecialCharactersInDescription";

        /// <remarks />
        public const string SpecialVariables = "SpecialVariables";

        /// <remarks />
        public const string StartTime = "StartTime";

        /// <remarks />
        public const string StateMachines = "StateMachines";

        /// <remarks />
        public const string Static = "Static";

        /// <remarks />
        public const string Float = "Float";

        /// <remarks />
        public const string FillLevelSensor = "FillLevelSensor";

        /// <remarks />
        public const string Temperature = "Temperature";

        /// <remarks />
        public const string Quality_StaticValue = "Quality_StaticValue";

        /// <remarks />
        public const string HeaterSwitch = "HeaterSwitch";

        /// <remarks />
        public const string Quality_DynamicValue = "Quality_DynamicValue";

        /// <remarks />
        public const string TemperatureSensor = "TemperatureSensor";

        /// <remarks />
        public const string Variable = "Variable";

        /// <remarks />
        public const string NumericRange = "NumericRange";

        /// <remarks />
        public const string OptionSet = "OptionSet";

        /// <remarks />
        public const string StructureWithOptionalFields = "StructureWithOptionalFields";

        /// <remarks />
        public const string Value = "Value";

        /// <remarks />
        public const string OptionalFields = "OptionalFields";

        /// <remarks />
        public const string FillLevel = "FillLevel";

        /// <remarks />
        public const string TemperatureSetPoint = "TemperatureSetPoint";

        /// <remarks />
        public const string FillLevelSetPoint = "FillLevelSetPoint";

        /// <remarks />
        public const string MultiStateDiscrete1 = "MultiStateDiscrete1";

        /// <remarks />
        public const string MultiStateDiscrete2 = "MultiStateDiscrete2";

        /// <remarks />
        public const string MultiStateDiscrete3 = "MultiStateDiscrete3";

        /// <remarks />
        public const string MultiStateDiscrete4 = "MultiStateDiscrete4";

        /// <remarks />
        public const string MultiStateDiscrete5 = "MultiStateDiscrete5";

        /// <remarks />
        public const string HeaterStatus = "HeaterStatus";

        /// <remarks />
        public const string folder1 = "folder1";

        /// <remarks />
        public const string folder2 = "folder2";

        /// <remarks />
        public const string folder3 = "folder3";

        /// <remarks />
        public const string folder4 = "folder4";

        /// <remarks />
        public const string folder5 = "folder5";

        /// <remarks />
        public const string folder6 = "folder6";

        /// <remarks />
        public const string folder7 = "folder7";

        /// <remarks />
        public const string folder8 = "folder8";

        /// <remarks />
        public const string folder9 = "folder9";

        /// <remarks />
        public const string folder10 = "folder10";

        /// <remarks />
        public const string Priority = "Priority";

        /// <remarks />
        public const string Program = "Program";

        /// <remarks />
        public const string WorkOrder = "WorkOrder";

        /// <remarks />
        public const string WorkOrderVariable = "WorkOrderVariable";

        /// <remarks />
        public const string WorkOrderStatusType = "WorkOrderStatusType";

        /// <remarks />
        public const string UnionTest = "UnionTest";

        /// <remarks />
        public const string Union = "Union";

        /// <remarks />
        public const string Vector = "Vector";

        /// <remarks />
        public const string XmlElement = "XmlElement";

        /// <remarks />
        public const string SimulationActive = "SimulationActive";

        /// <remarks />
        public const string SimulationSpeed = "SimulationSpeed";

        /// <remarks />
        public const string StatusCode = "StatusCode";

        /// <remarks />
        public const string StatusComments = "StatusComments";

        /// <remarks />
        public const string DataLoggerActive = "DataLoggerActive";

        /// <remarks />
        public const string Paths = "Paths";

        /// <remarks />
        public const string Historian_1 = "Historian_1";

        /// <remarks />
        public const string Historian_2 = "Historian_2";

        /// <remarks />
        public const string Historian_3 = "Historian_3";

        /// <remarks />
        public const string Historian_4 = "Historian_4";

        /// <remarks />
        public const string Duration = "Duration";

        /// <remarks />
        public const string MultiLingualDescription = "MultiLingualDescription";

        /// <remarks />
        public const string Byte = "Byte";

        /// <remarks />
        public const string ByteString = "ByteString";

        /// <remarks />
        public const string Node5016 = "팠퉁팡툒팠퉥팡툐팡툔_팠퉥팡툑팡툡_팡툕팡툂팠퉰팡툅_팠퉴팡툗팠퉣팠퉲팠퉰팡툅_팡툄팡툀팠퉠팠퉵팡툆팡툃팠퉧팡툁팠퉲팠퉰팡툅_팠퉡팡툃팠퉳팠퉶팠퉲,_팠퉤팠퉠_팠퉢팡툓팠퉷팠퉥팠퉱_팡툇팠퉠팡툖";

        /// <remarks />
        public const string DemoNamespace = "http://www.normetra.com/DemoServer/";

        /// <remarks />
        public const string AccessLevel_CurrentRead = "AccessLevel_CurrentRead";

        /// <remarks />
        public const string AccessLevel_CurrentRead_NotCurrentWrite = "AccessLevel_CurrentRead_NotCurrentWrite";

        /// <remarks />
        public const string AccessLevel_CurrentRead_NotUser = "AccessLevel_CurrentRead_NotUser";

        /// <remarks />
        public const string AccessLevel_CurrentWrite = "AccessLevel_CurrentWrite";

        /// <remarks />
        public const string AccessLevel_CurrentWrite_NotCurrentRead = "AccessLevel_CurrentWrite_NotCurrentRead";

        /// <remarks />
        public const string AccessLevel_CurrentWrite_NotUser = "AccessLevel_CurrentWrite_NotUser";

        /// <remarks />
        public const string AccessRights = "AccessRights";

        /// <remarks />
        public const string Access_All = "Access_All";

        /// <remarks />
        public const string Access_John = "Access_John";

        /// <remarks />
        public const string Access_Operators = "Access_Operators";

        /// <remarks />
        public const string All_Profiles = "All_Profiles";

        /// <remarks />
        public const string All_RO = "All_RO";

        /// <remarks />
        public const string All_RO_John_RW = "All_RO_John_RW";

        /// <remarks />
        public const string All_RO_Operators_RW = "All_RO_Operators_RW";

        /// <remarks />
        public const string All_RW = "All_RW";

        /// <remarks />
        public const string All_WO = "All_WO";

        /// <remarks />
        public const string All_WO_John_RW = "All_WO_John_RW";

        /// <remarks />
        public const string All_WO_Operators_RW = "All_WO_Operators_RW";

        /// <remarks />
        public const string BoilerDemo = "BoilerDemo";

        /// <remarks />
        public const string Boolean = "Boolean";

        /// <remarks />
        public const string Browse_All = "Browse_All";

        /// <remarks />
        public const string Browse_John = "Browse_John";

        /// <remarks />
        public const string Browse_Operators = "Browse_Operators";

        /// <remarks />
        public const string Die_heisse_Zypernsonne_quaelte_Max_und_Victoria_ja_boese_auf_dem_Weg_bis_zur_Kueste = "Die_hei팃툷e_Zypernsonne_qu팃퉄lte_Max_und_Victoria_ja_b팃퉦se_auf_dem_Weg_bis_zur_K팃퉴ste";

        /// <remarks />
        public const string DoubleWithHistory = "DoubleWithHistory";

        /// <remarks />
        public const string Dynamic = "Dynamic";

        /// <remarks />
        public const string Franz_jagt_im_komplett_verwahrlosten_Taxi_quer_durch_Bayern = "Franz_jagt_im_komplett_verwahrlosten_Taxi_quer_durch_Bayern";

        /// <remarks />
        public const string Guid = "Guid";

        /// <remarks />
        public const string Icon = "Icon";

        /// <remarks />
        public const string Integer = "Integer";

        /// <remarks />
        public const string John_RO = "John_RO";

        /// <remarks />
        public const string John_RW = "John_RW";

        /// <remarks />
        public const string John_WO = "John_WO";

        /// <remarks />
        public const string LongDescription = "LongDescription";

        /// <remarks />
        public const string NodeClasses = "NodeClasses";

        /// <remarks />
        public const string Number = "Number";

        /// <remarks />
        public const string Operators_RO = "Operators_RO";

        /// <remarks />
        public const string Operators_RW = "Operators_RW";

        /// <remarks />
        public const string Operators_WO = "Operators_WO";

        /// <remarks />
        public const string String = "String";

        /// <remarks />
        public const string Structure = "Structure";

        /// <remarks />
        public const string Structures = "Structures";

        /// <remarks />
        public const string The_quick_brown_fox_jumps_over_the_lazy_dog = "The_quick_brown_fox_jumps_over_the_lazy_dog";

        /// <remarks />
        public const string Trigger_BaseEvent = "Trigger_BaseEvent";

        /// <remarks />
        public const string Trigger_SampleEvent = "Trigger_SampleEvent";

        /// <remarks />
        public const string UInt16 = "UInt16";

        /// <remarks />
        public const string UInt32 = "UInt32";

        /// <remarks />
        public const string UInt64 = "UInt64";

        /// <remarks />
        public const string UInteger = "UInteger";

        /// <remarks />
        public const string UnicodeTest = "UnicodeTest";

        /// <remarks />
        public const string UtcTime = "UtcTime";

        /// <remarks />
        public const string VariableWithEngineeringUnits = "VariableWithEngineeringUnits";

        /// <remarks />
        public const string VariableWithInstrumentRange = "VariableWithInstrumentRange";

        /// <remarks />
        public const string Variant = "Variant";

        /// <remarks />
        public const string Voyez_le_brick_g_ant_que_j_examine_pr_s_du_wharf = "Voyez_le_brick_g팃퉑ant_que_j퍂툀툱examine_pr팃퉐s_du_wharf";

        /// <remarks />
        public const string WorkOrderVariable2 = "WorkOrderVariable2";

        /// <remarks />
        public const string WorkOrderVariableType = "WorkOrderVariableType";
    }
}
