using System.CodeDom.Compiler;
using NormeTra.UaBase;

namespace TorteRen.CTT.NodeManager.Model
{
    /// <summary> 
    /// A list of all Variables defined in the model.
    /// </summary>
    [GeneratedCode("UaModeler", "1.6.0")]
    public static class VariableIds
    {
        /// <summary>
        /// The identifier for the HeaterStatus_EnumStrings variable.
        /// </summary>
        public static readonly ExpandedNodeId HeaterStatus_EnumStrings = new ExpandedNodeId(6028, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Priority_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Priority_EnumValues = new ExpandedNodeId(6033, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the AccessRights_OptionSetValues variable.
        /// </summary>
        public static readonly ExpandedNodeId AccessRights_OptionSetValues = new ExpandedNodeId(6039, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema = new ExpandedNodeId(6181, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_AccessRights variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_AccessRights = new ExpandedNodeId(6040, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_NamespaceUri variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_NamespaceUri = new ExpandedNodeId(6182, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_StructureWithOptionalFields variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_StructureWithOptionalFields = new ExpandedNodeId(6037, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_UnionTest variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_UnionTest = new ExpandedNodeId(6034, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_Vector variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_Vector = new ExpandedNodeId(6185, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_WorkOrderStatusType variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_WorkOrderStatusType = new ExpandedNodeId(6200, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BinarySchema_WorkOrderType variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BinarySchema_WorkOrderType = new ExpandedNodeId(6202, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema = new ExpandedNodeId(6183, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_AccessRights variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_AccessRights = new ExpandedNodeId(6041, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_NamespaceUri variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_NamespaceUri = new ExpandedNodeId(6184, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_StructureWithOptionalFields variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_StructureWithOptionalFields = new ExpandedNodeId(6038, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_UnionTest variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_UnionTest = new ExpandedNodeId(6035, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_Vector variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_Vector = new ExpandedNodeId(6186, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_WorkOrderStatusType variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_WorkOrderStatusType = new ExpandedNodeId(6201, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_XmlSchema_WorkOrderType variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_XmlSchema_WorkOrderType = new ExpandedNodeId(6203, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Boolean variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Boolean = new ExpandedNodeId(6258, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Byte = new ExpandedNodeId(6260, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_ByteString = new ExpandedNodeId(6272, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_DateTime = new ExpandedNodeId(6270, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Double = new ExpandedNodeId(6268, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_ExpandedNodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_ExpandedNodeId = new ExpandedNodeId(6275, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Float = new ExpandedNodeId(6267, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Guid = new ExpandedNodeId(6271, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Int16 = new ExpandedNodeId(6261, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Int32 = new ExpandedNodeId(6263, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_Int64 = new ExpandedNodeId(6265, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_LocalizedText = new ExpandedNodeId(6278, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_NodeId = new ExpandedNodeId(6274, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_QualifiedName = new ExpandedNodeId(6277, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_SByte = new ExpandedNodeId(6259, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_StatusCode variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_StatusCode = new ExpandedNodeId(6276, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_String variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_String = new ExpandedNodeId(6269, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_UInt16 = new ExpandedNodeId(6262, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_UInt32 = new ExpandedNodeId(6264, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_UInt64 = new ExpandedNodeId(6266, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the SampleEventType_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId SampleEventType_XmlElement = new ExpandedNodeId(6273, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_Fill_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_Fill_InputArguments = new ExpandedNodeId(6029, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSensor_FillLevel = new ExpandedNodeId(6019, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_Definition variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSensor_FillLevel_Definition = new ExpandedNodeId(6020, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSensor_FillLevel_EngineeringUnits = new ExpandedNodeId(6021, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSensor_FillLevel_EURange = new ExpandedNodeId(6022, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_InstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSensor_FillLevel_InstrumentRange = new ExpandedNodeId(6023, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_ValuePrecision variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSensor_FillLevel_ValuePrecision = new ExpandedNodeId(6024, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSetPoint variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_FillLevelSetPoint = new ExpandedNodeId(6025, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_Heat_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_Heat_InputArguments = new ExpandedNodeId(6030, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_HeaterStatus variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_HeaterStatus = new ExpandedNodeId(6027, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSensor_Temperature = new ExpandedNodeId(6013, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_Definition variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSensor_Temperature_Definition = new ExpandedNodeId(6014, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSensor_Temperature_EngineeringUnits = new ExpandedNodeId(6015, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSensor_Temperature_EURange = new ExpandedNodeId(6016, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_InstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSensor_Temperature_InstrumentRange = new ExpandedNodeId(6017, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_ValuePrecision variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSensor_Temperature_ValuePrecision = new ExpandedNodeId(6018, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSetPoint variable.
        /// </summary>
        public static readonly ExpandedNodeId BoilerType_TemperatureSetPoint = new ExpandedNodeId(6026, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel variable.
        /// </summary>
        public static readonly ExpandedNodeId FillLevelSensorType_FillLevel = new ExpandedNodeId(6007, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_Definition variable.
        /// </summary>
        public static readonly ExpandedNodeId FillLevelSensorType_FillLevel_Definition = new ExpandedNodeId(6011, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId FillLevelSensorType_FillLevel_EngineeringUnits = new ExpandedNodeId(6008, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId FillLevelSensorType_FillLevel_EURange = new ExpandedNodeId(6009, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_InstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId FillLevelSensorType_FillLevel_InstrumentRange = new ExpandedNodeId(6010, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_ValuePrecision variable.
        /// </summary>
        public static readonly ExpandedNodeId FillLevelSensorType_FillLevel_ValuePrecision = new ExpandedNodeId(6012, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_HeaterSwitch variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_HeaterSwitch = new ExpandedNodeId(6256, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_TemperatureSensor_Temperature = new ExpandedNodeId(6250, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_Definition variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_TemperatureSensor_Temperature_Definition = new ExpandedNodeId(6046, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_TemperatureSensor_Temperature_EngineeringUnits = new ExpandedNodeId(6047, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_TemperatureSensor_Temperature_EURange = new ExpandedNodeId(6251, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_InstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_TemperatureSensor_Temperature_InstrumentRange = new ExpandedNodeId(6048, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_ValuePrecision variable.
        /// </summary>
        public static readonly ExpandedNodeId MachineType_TemperatureSensor_Temperature_ValuePrecision = new ExpandedNodeId(6049, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the CountdownStateMachineType_Value variable.
        /// </summary>
        public static readonly ExpandedNodeId CountdownStateMachineType_Value = new ExpandedNodeId(6057, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature variable.
        /// </summary>
        public static readonly ExpandedNodeId TemperatureSensorType_Temperature = new ExpandedNodeId(6001, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_Definition variable.
        /// </summary>
        public static readonly ExpandedNodeId TemperatureSensorType_Temperature_Definition = new ExpandedNodeId(6005, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId TemperatureSensorType_Temperature_EngineeringUnits = new ExpandedNodeId(6002, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId TemperatureSensorType_Temperature_EURange = new ExpandedNodeId(6003, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_InstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId TemperatureSensorType_Temperature_InstrumentRange = new ExpandedNodeId(6004, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_ValuePrecision variable.
        /// </summary>
        public static readonly ExpandedNodeId TemperatureSensorType_Temperature_ValuePrecision = new ExpandedNodeId(6006, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the WorkOrderVariableType_AssetID variable.
        /// </summary>
        public static readonly ExpandedNodeId WorkOrderVariableType_AssetID = new ExpandedNodeId(6043, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the WorkOrderVariableType_ID variable.
        /// </summary>
        public static readonly ExpandedNodeId WorkOrderVariableType_ID = new ExpandedNodeId(6042, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the WorkOrderVariableType_StartTime variable.
        /// </summary>
        public static readonly ExpandedNodeId WorkOrderVariableType_StartTime = new ExpandedNodeId(6044, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the WorkOrderVariableType_StatusComments variable.
        /// </summary>
        public static readonly ExpandedNodeId WorkOrderVariableType_StatusComments = new ExpandedNodeId(6045, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_BaseDataType variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_BaseDataType = new ExpandedNodeId("Demo.Static.Arrays.BaseDataType", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Boolean variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Boolean = new ExpandedNodeId("Demo.Static.Arrays.Boolean", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Byte = new ExpandedNodeId("Demo.Static.Arrays.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_ByteString = new ExpandedNodeId("Demo.Static.Arrays.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_DateTime = new ExpandedNodeId("Demo.Static.Arrays.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Double = new ExpandedNodeId("Demo.Static.Arrays.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Duration variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Duration = new ExpandedNodeId("Demo.Static.Arrays.Duration", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Enumeration variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Enumeration = new ExpandedNodeId("Demo.Static.Arrays.Enumeration", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ExpandedNodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_ExpandedNodeId = new ExpandedNodeId("Demo.Static.Arrays.ExpandedNodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Float = new ExpandedNodeId("Demo.Static.Arrays.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Guid = new ExpandedNodeId("Demo.Static.Arrays.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ImagePNG variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_ImagePNG = new ExpandedNodeId("Demo.Static.Arrays.ImagePNG", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Int16 = new ExpandedNodeId("Demo.Static.Arrays.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Int32 = new ExpandedNodeId("Demo.Static.Arrays.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Int64 = new ExpandedNodeId("Demo.Static.Arrays.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Integer variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Integer = new ExpandedNodeId("Demo.Static.Arrays.Integer", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_LocalizedText = new ExpandedNodeId("Demo.Static.Arrays.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_NodeId = new ExpandedNodeId("Demo.Static.Arrays.NodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Number variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Number = new ExpandedNodeId("Demo.Static.Arrays.Number", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_NumericRange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_NumericRange = new ExpandedNodeId("Demo.Static.Arrays.NumericRange", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_QualifiedName = new ExpandedNodeId("Demo.Static.Arrays.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_SByte = new ExpandedNodeId("Demo.Static.Arrays.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ServerState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_ServerState = new ExpandedNodeId("Demo.Static.Arrays.ServerState", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_StatusCode variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_StatusCode = new ExpandedNodeId("Demo.Static.Arrays.StatusCode", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_String = new ExpandedNodeId("Demo.Static.Arrays.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Structure variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Structure = new ExpandedNodeId("Demo.Static.Arrays.Structure", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_UInt16 = new ExpandedNodeId("Demo.Static.Arrays.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_UInt32 = new ExpandedNodeId("Demo.Static.Arrays.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_UInt64 = new ExpandedNodeId("Demo.Static.Arrays.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInteger variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_UInteger = new ExpandedNodeId("Demo.Static.Arrays.UInteger", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UtcTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_UtcTime = new ExpandedNodeId("Demo.Static.Arrays.UtcTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Vector variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_Vector = new ExpandedNodeId("Demo.Static.Arrays.Vector", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_WorkOrder variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_WorkOrder = new ExpandedNodeId("Demo.Static.Arrays.WorkOrder", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Arrays_XmlElement = new ExpandedNodeId("Demo.Static.Arrays.XmlElement", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Boolean variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Boolean = new ExpandedNodeId("Demo.Static.Matrix.Boolean", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Byte = new ExpandedNodeId("Demo.Static.Matrix.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_ByteString = new ExpandedNodeId("Demo.Static.Matrix.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_DateTime = new ExpandedNodeId("Demo.Static.Matrix.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Double = new ExpandedNodeId("Demo.Static.Matrix.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_ExpandedNodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_ExpandedNodeId = new ExpandedNodeId("Demo.Static.Matrix.ExpandedNodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Float = new ExpandedNodeId("Demo.Static.Matrix.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Guid = new ExpandedNodeId("Demo.Static.Matrix.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Int16 = new ExpandedNodeId("Demo.Static.Matrix.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Int32 = new ExpandedNodeId("Demo.Static.Matrix.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Int64 = new ExpandedNodeId("Demo.Static.Matrix.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_LocalizedText = new ExpandedNodeId("Demo.Static.Matrix.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_NodeId = new ExpandedNodeId("Demo.Static.Matrix.NodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_QualifiedName = new ExpandedNodeId("Demo.Static.Matrix.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_SByte = new ExpandedNodeId("Demo.Static.Matrix.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_StatusCode variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_StatusCode = new ExpandedNodeId("Demo.Static.Matrix.StatusCode", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_String = new ExpandedNodeId("Demo.Static.Matrix.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_UInt16 = new ExpandedNodeId("Demo.Static.Matrix.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_UInt32 = new ExpandedNodeId("Demo.Static.Matrix.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_UInt64 = new ExpandedNodeId("Demo.Static.Matrix.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Vector variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_Vector = new ExpandedNodeId("Demo.Static.Matrix.Vector", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Matrix_XmlElement = new ExpandedNodeId("Demo.Static.Matrix.XmlElement", "http://www.normetra.com/DemoServer/");
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_BaseDataType variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_BaseDataType = new ExpandedNodeId("Demo.Static.Scalar.BaseDataType", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Boolean variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Boolean = new ExpandedNodeId("Demo.Static.Scalar.Boolean", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Byte = new ExpandedNodeId("Demo.Static.Scalar.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_ByteString = new ExpandedNodeId("Demo.Static.Scalar.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_DateTime = new ExpandedNodeId("Demo.Static.Scalar.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Double = new ExpandedNodeId("Demo.Static.Scalar.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Duration variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Duration = new ExpandedNodeId("Demo.Static.Scalar.Duration", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ExpandedNodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_ExpandedNodeId = new ExpandedNodeId("Demo.Static.Scalar.ExpandedNodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Float = new ExpandedNodeId("Demo.Static.Scalar.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Guid = new ExpandedNodeId("Demo.Static.Scalar.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_HeaterStatus variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_HeaterStatus = new ExpandedNodeId("Demo.Static.Scalar.HeaterStatus", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ImagePNG variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_ImagePNG = new ExpandedNodeId("Demo.Static.Scalar.ImagePNG", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Int16 = new ExpandedNodeId("Demo.Static.Scalar.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Int32 = new ExpandedNodeId("Demo.Static.Scalar.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Int64 = new ExpandedNodeId("Demo.Static.Scalar.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Integer variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Integer = new ExpandedNodeId("Demo.Static.Scalar.Integer", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_LocalizedText = new ExpandedNodeId("Demo.Static.Scalar.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_NodeId = new ExpandedNodeId("Demo.Static.Scalar.NodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Number variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Number = new ExpandedNodeId("Demo.Static.Scalar.Number", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_NumericRange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_NumericRange = new ExpandedNodeId("Demo.Static.Scalar.NumericRange", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Priority variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Priority = new ExpandedNodeId("Demo.Static.Scalar.Priority", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_QualifiedName = new ExpandedNodeId("Demo.Static.Scalar.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_SByte = new ExpandedNodeId("Demo.Static.Scalar.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ServerState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_ServerState = new ExpandedNodeId("Demo.Static.Scalar.ServerState", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_StatusCode variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_StatusCode = new ExpandedNodeId("Demo.Static.Scalar.StatusCode", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_String = new ExpandedNodeId("Demo.Static.Scalar.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_OptionalFields variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Structures_OptionalFields = new ExpandedNodeId("Demo.Static.Scalar.OptionalFields", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_OptionSet variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Structures_OptionSet = new ExpandedNodeId("Demo.Static.Scalar.OptionSet", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_Structure variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Structures_Structure = new ExpandedNodeId("Demo.Static.Scalar.Structure", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_Union variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Structures_Union = new ExpandedNodeId("Demo.Static.Scalar.Union", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_Vector variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Structures_Vector = new ExpandedNodeId("Demo.Static.Scalar.Vector", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_WorkOrder variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_Structures_WorkOrder = new ExpandedNodeId("Demo.Static.Scalar.WorkOrder", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_UInt16 = new ExpandedNodeId("Demo.Static.Scalar.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_UInt32 = new ExpandedNodeId("Demo.Static.Scalar.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_UInt64 = new ExpandedNodeId("Demo.Static.Scalar.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInteger variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_UInteger = new ExpandedNodeId("Demo.Static.Scalar.UInteger", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UtcTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_UtcTime = new ExpandedNodeId("Demo.Static.Scalar.UtcTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Static_Scalar_XmlElement = new ExpandedNodeId("Demo.Static.Scalar.XmlElement", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Boolean variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Boolean = new ExpandedNodeId("Demo.Dynamic.Arrays.Boolean", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Byte = new ExpandedNodeId("Demo.Dynamic.Arrays.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_ByteString = new ExpandedNodeId("Demo.Dynamic.Arrays.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_DateTime = new ExpandedNodeId("Demo.Dynamic.Arrays.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Double = new ExpandedNodeId("Demo.Dynamic.Arrays.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_ExpandedNodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_ExpandedNodeId = new ExpandedNodeId("Demo.Dynamic.Arrays.ExpandedNodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Float = new ExpandedNodeId("Demo.Dynamic.Arrays.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Guid = new ExpandedNodeId("Demo.Dynamic.Arrays.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Int16 = new ExpandedNodeId("Demo.Dynamic.Arrays.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Int32 = new ExpandedNodeId("Demo.Dynamic.Arrays.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_Int64 = new ExpandedNodeId("Demo.Dynamic.Arrays.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_LocalizedText = new ExpandedNodeId("Demo.Dynamic.Arrays.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_NodeId = new ExpandedNodeId("Demo.Dynamic.Arrays.NodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_QualifiedName = new ExpandedNodeId("Demo.Dynamic.Arrays.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_SByte = new ExpandedNodeId("Demo.Dynamic.Arrays.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_StatusCode variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_StatusCode = new ExpandedNodeId("Demo.Dynamic.Arrays.StatusCode", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_String = new ExpandedNodeId("Demo.Dynamic.Arrays.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_UInt16 = new ExpandedNodeId("Demo.Dynamic.Arrays.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_UInt32 = new ExpandedNodeId("Demo.Dynamic.Arrays.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_UInt64 = new ExpandedNodeId("Demo.Dynamic.Arrays.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Arrays_XmlElement = new ExpandedNodeId("Demo.Dynamic.Arrays.XmlElement", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Boolean variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Boolean = new ExpandedNodeId("Demo.Dynamic.Scalar.Boolean", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Byte = new ExpandedNodeId("Demo.Dynamic.Scalar.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_ByteString = new ExpandedNodeId("Demo.Dynamic.Scalar.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_DateTime = new ExpandedNodeId("Demo.Dynamic.Scalar.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Double = new ExpandedNodeId("Demo.Dynamic.Scalar.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_ExpandedNodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_ExpandedNodeId = new ExpandedNodeId("Demo.Dynamic.Scalar.ExpandedNodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Float = new ExpandedNodeId("Demo.Dynamic.Scalar.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Guid = new ExpandedNodeId("Demo.Dynamic.Scalar.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_ImageGIF variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_ImageGIF = new ExpandedNodeId("Demo.Dynamic.Scalar.ImageGIF", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Int16 = new ExpandedNodeId("Demo.Dynamic.Scalar.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Int32 = new ExpandedNodeId("Demo.Dynamic.Scalar.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Int64 = new ExpandedNodeId("Demo.Dynamic.Scalar.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_LocalizedText = new ExpandedNodeId("Demo.Dynamic.Scalar.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_NodeId = new ExpandedNodeId("Demo.Dynamic.Scalar.NodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_QualifiedName = new ExpandedNodeId("Demo.Dynamic.Scalar.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Quality_DynamicValue variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Quality_DynamicValue = new ExpandedNodeId("Demo.Dynamic.Scalar.Quality_DynamicValue", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Quality_StaticValue variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_Quality_StaticValue = new ExpandedNodeId("Demo.Dynamic.Scalar.Quality_StaticValue", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_SByte = new ExpandedNodeId("Demo.Dynamic.Scalar.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_StatusCode variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_StatusCode = new ExpandedNodeId("Demo.Dynamic.Scalar.StatusCode", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_String = new ExpandedNodeId("Demo.Dynamic.Scalar.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_UInt16 = new ExpandedNodeId("Demo.Dynamic.Scalar.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_UInt32 = new ExpandedNodeId("Demo.Dynamic.Scalar.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_UInt64 = new ExpandedNodeId("Demo.Dynamic.Scalar.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Dynamic_Scalar_XmlElement = new ExpandedNodeId("Demo.Dynamic.Scalar.XmlElement", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_ByteWithHistory variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_ByteWithHistory = new ExpandedNodeId("Demo.History.ByteWithHistory", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_DataLoggerActive variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_DataLoggerActive = new ExpandedNodeId("Demo.History.DataLoggerActive", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_DoubleWithHistory variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_DoubleWithHistory = new ExpandedNodeId("Demo.History.DoubleWithHistory", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_Historian_1 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_Historian_1 = new ExpandedNodeId("Demo.History.Historian_1", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_Historian_2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_Historian_2 = new ExpandedNodeId("Demo.History.Historian_2", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_Historian_3 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_Historian_3 = new ExpandedNodeId("Demo.History.Historian_3", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_History_Historian_4 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_History_Historian_4 = new ExpandedNodeId("Demo.History.Historian_4", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Method_EnumTest_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Method_EnumTest_InputArguments = new ExpandedNodeId("Demo.Method.EnumTest.InputArguments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Method_EnumTest_OutputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Method_EnumTest_OutputArguments = new ExpandedNodeId("Demo.Method.EnumTest.OutputArguments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Method_Multiply_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Method_Multiply_InputArguments = new ExpandedNodeId(6176, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Method_Multiply_OutputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Method_Multiply_OutputArguments = new ExpandedNodeId(6177, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Method_VectorAdd_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Method_VectorAdd_InputArguments = new ExpandedNodeId(6187, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Method_VectorAdd_OutputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Method_VectorAdd_OutputArguments = new ExpandedNodeId(6188, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Machine_HeaterSwitch variable.
        /// </summary>
        public static readonly ExpandedNodeId Machine_HeaterSwitch = new ExpandedNodeId(6257, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Machine_TemperatureSensor_Temperature variable.
        /// </summary>
        public static readonly ExpandedNodeId Machine_TemperatureSensor_Temperature = new ExpandedNodeId(6252, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Machine_TemperatureSensor_Temperature_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Machine_TemperatureSensor_Temperature_EURange = new ExpandedNodeId(6253, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Events_Trigger_BaseEvent variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Events_Trigger_BaseEvent = new ExpandedNodeId(6254, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Events_Trigger_SampleEvent variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Events_Trigger_SampleEvent = new ExpandedNodeId(6255, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_All_All_RO variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_All_All_RO = new ExpandedNodeId("Demo.AccessRights.Access_All.All_RO", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_All_All_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_All_All_RW = new ExpandedNodeId("Demo.AccessRights.Access_All.All_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_All_All_WO variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_All_All_WO = new ExpandedNodeId("Demo.AccessRights.Access_All.All_WO", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_All_RO_John_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_John_All_RO_John_RW = new ExpandedNodeId("Demo.AccessRights.Access_John.All_RO_John_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_All_WO_John_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_John_All_WO_John_RW = new ExpandedNodeId("Demo.AccessRights.Access_John.All_WO_John_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_John_RO variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_John_John_RO = new ExpandedNodeId("Demo.AccessRights.Access_John.John_RO", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_John_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_John_John_RW = new ExpandedNodeId("Demo.AccessRights.Access_John.John_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_John_WO variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_John_John_WO = new ExpandedNodeId("Demo.AccessRights.Access_John.John_WO", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_All_RO_Operators_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_Operators_All_RO_Operators_RW = new ExpandedNodeId("Demo.AccessRights.Access_Operators.All_RO_Operators_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_All_WO_Operators_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_Operators_All_WO_Operators_RW = new ExpandedNodeId("Demo.AccessRights.Access_Operators.All_WO_Operators_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_Operators_RO variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_Operators_Operators_RO = new ExpandedNodeId("Demo.AccessRights.Access_Operators.Operators_RO", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_Operators_RW variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_Operators_Operators_RW = new ExpandedNodeId("Demo.AccessRights.Access_Operators.Operators_RW", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_Operators_WO variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_AccessRights_Access_Operators_Operators_WO = new ExpandedNodeId("Demo.AccessRights.Access_Operators.Operators_WO", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_DynamicNodes_NodeVersion variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_DynamicNodes_NodeVersion = new ExpandedNodeId(6031, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_Fill_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_Fill_InputArguments = new ExpandedNodeId(6032, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.FillLevelSensor.FillLevel", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EngineeringUnits = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.FillLevelSensor.FillLevel.EngineeringUnits", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EURange = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.FillLevelSensor.FillLevel.EURange", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSetPoint variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_FillLevelSetPoint = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.FillLevelSetPoint", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_Heat_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_Heat_InputArguments = new ExpandedNodeId(6036, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_HeaterStatus variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_HeaterStatus = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.HeaterStatus", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.TemperatureSensor.Temperature", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EngineeringUnits = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.TemperatureSensor.Temperature.EngineeringUnits", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EURange = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.TemperatureSensor.Temperature.EURange", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSetPoint variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_BoilerDemo_Boiler1_TemperatureSetPoint = new ExpandedNodeId("Demo.BoilerDemo.Boiler1.TemperatureSetPoint", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Methods_MethodIO_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Methods_MethodIO_InputArguments = new ExpandedNodeId("Demo.CTT.Methods.MethodIO.InputArguments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Methods_MethodIO_OutputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Methods_MethodIO_OutputArguments = new ExpandedNodeId("Demo.CTT.Methods.MethodIO.OutputArguments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_NodeClasses_Variable variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_NodeClasses_Variable = new ExpandedNodeId("Demo.CTT.NodeClasses.Variable", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences1_ReferencedNode1 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences1_ReferencedNode1 = new ExpandedNodeId(6223, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences1_ReferencedNode2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences1_ReferencedNode2 = new ExpandedNodeId(6224, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences1_ReferencedNode3 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences1_ReferencedNode3 = new ExpandedNodeId(6225, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences2_BaseDataVariable variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2_BaseDataVariable = new ExpandedNodeId(6234, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences2_Property variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences2_Property = new ExpandedNodeId(6235, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences4_ReferencedNode1 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences4_ReferencedNode1 = new ExpandedNodeId(6226, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences4_ReferencedNode2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences4_ReferencedNode2 = new ExpandedNodeId(6227, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences4_ReferencedNode3 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences4_ReferencedNode3 = new ExpandedNodeId(6228, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences5_ReferencedNode2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_Has3ForwardReferences5_ReferencedNode2 = new ExpandedNodeId(6229, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasInverseAndForwardReferences_ReferencedNode variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_HasInverseAndForwardReferences_ReferencedNode = new ExpandedNodeId(6230, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode1 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode1 = new ExpandedNodeId(6231, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode2 = new ExpandedNodeId(6232, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode3 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode3 = new ExpandedNodeId(6233, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentRead variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_SecurityAccess_AccessLevel_CurrentRead = new ExpandedNodeId("Demo.CTT.SecurityAccess.AccessLevel_CurrentRead", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotCurrentWrite variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotCurrentWrite = new ExpandedNodeId("Demo.CTT.SecurityAccess.AccessLevel_CurrentRead_NotCurrentWrite", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotUser variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotUser = new ExpandedNodeId("Demo.CTT.SecurityAccess.AccessLevel_CurrentRead_NotUser", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite = new ExpandedNodeId("Demo.CTT.SecurityAccess.AccessLevel_CurrentWrite", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotCurrentRead variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotCurrentRead = new ExpandedNodeId("Demo.CTT.SecurityAccess.AccessLevel_CurrentWrite_NotCurrentRead", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotUser variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotUser = new ExpandedNodeId("Demo.CTT.SecurityAccess.AccessLevel_CurrentWrite_NotUser", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Bool variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Bool = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Bool", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Byte = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_ByteString = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_DateTime = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Double = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Duration variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Duration = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Duration", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Float = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Guid = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Int16 = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Int32 = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Int64 = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_LocalizedText = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_QualifiedName = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_SByte = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_String = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_UInt16 = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_UInt32 = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_UInt64 = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Variant variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_Variant = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.Variant", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Arrays_XmlElement = new ExpandedNodeId("Demo.CTT.AllProfiles.Arrays.XmlElement", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Bool variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Bool = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Bool", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Byte = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ByteString variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_ByteString = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.ByteString", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_DateTime = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Double = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Duration variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Duration = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Duration", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Enumeration variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Enumeration = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Enumeration", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Float = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Guid variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Guid = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Guid", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Image variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Image = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Image", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImageBMP variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_ImageBMP = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.ImageBMP", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImageGIF variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_ImageGIF = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.ImageGIF", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImageJPG variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_ImageJPG = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.ImageJPG", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImagePNG variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_ImagePNG = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.ImagePNG", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Int16 = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Int32 = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Int64 = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Integer variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Integer = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Integer", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_LocalizedText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_LocalizedText = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.LocalizedText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_NodeId variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_NodeId = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.NodeId", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Number variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Number = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Number", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_QualifiedName variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_QualifiedName = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.QualifiedName", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_SByte = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_String = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_UInt16 = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_UInt32 = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_UInt64 = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInteger variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_UInteger = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.UInteger", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Variant variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_Variant = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.Variant", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_XmlElement variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_All_Profiles_Scalar_XmlElement = new ExpandedNodeId("Demo.CTT.AllProfiles.Scalar.XmlElement", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Byte = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Byte_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Byte_EURange = new ExpandedNodeId(6102, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Double = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Double_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Double_EURange = new ExpandedNodeId(6086, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Float = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Float_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Float_EURange = new ExpandedNodeId(6088, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Int16 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int16_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Int16_EURange = new ExpandedNodeId(6090, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Int32 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int32_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Int32_EURange = new ExpandedNodeId(6094, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Int64 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int64_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Int64_EURange = new ExpandedNodeId(6098, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_SByte = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_SByte_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_SByte_EURange = new ExpandedNodeId(6104, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_UInt16 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt16_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_UInt16_EURange = new ExpandedNodeId(6092, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_UInt32 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt32_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_UInt32_EURange = new ExpandedNodeId(6096, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_UInt64 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt64_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_UInt64_EURange = new ExpandedNodeId(6100, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.VariableWithEngineeringUnits", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EngineeringUnits variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EngineeringUnits = new ExpandedNodeId(6109, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EURange = new ExpandedNodeId(6106, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogType.VariableWithInstrumentRange", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_EURange = new ExpandedNodeId(6108, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_InstrumentRange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_InstrumentRange = new ExpandedNodeId(6110, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double_EURange = new ExpandedNodeId(6122, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float_EURange = new ExpandedNodeId(6120, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16_EURange = new ExpandedNodeId(6112, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32_EURange = new ExpandedNodeId(6114, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16_EURange = new ExpandedNodeId(6116, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32 = new ExpandedNodeId("Demo.CTT.DAProfile.AnalogTypeArrays.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32_EURange variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32_EURange = new ExpandedNodeId(6118, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_Byte = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_DateTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_DateTime = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.DateTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Double variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_Double = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.Double", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Float variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_Float = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.Float", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_Int16 = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_Int32 = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_Int64 = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_SByte = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_String variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_String = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.String", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_UInt16 = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_UInt32 = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DataItem_UInt64 = new ExpandedNodeId("Demo.CTT.DAProfile.DataItem.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete1", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1_EnumStrings variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1_EnumStrings = new ExpandedNodeId(6124, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete2", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2_EnumStrings variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2_EnumStrings = new ExpandedNodeId(6126, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete3", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3_EnumStrings variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3_EnumStrings = new ExpandedNodeId(6128, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete4", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4_EnumStrings variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4_EnumStrings = new ExpandedNodeId(6130, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete5", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5_EnumStrings variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5_EnumStrings = new ExpandedNodeId(6132, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete1", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_FalseState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_FalseState = new ExpandedNodeId(6134, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_TrueState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_TrueState = new ExpandedNodeId(6135, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete2", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_FalseState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_FalseState = new ExpandedNodeId(6137, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_TrueState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_TrueState = new ExpandedNodeId(6138, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete3", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_FalseState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_FalseState = new ExpandedNodeId(6140, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_TrueState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_TrueState = new ExpandedNodeId(6141, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete4", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_FalseState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_FalseState = new ExpandedNodeId(6143, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_TrueState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_TrueState = new ExpandedNodeId(6144, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5 = new ExpandedNodeId("Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete5", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_FalseState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_FalseState = new ExpandedNodeId(6146, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_TrueState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_TrueState = new ExpandedNodeId(6147, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Byte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Byte.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Byte.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16 = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int16.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int16.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32 = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int32.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int32.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64 = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int64.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int64.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.SByte", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.SByte.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.SByte.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16 = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt16", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt16.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt16.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32 = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt32", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt32.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt32.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64 = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt64", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_EnumValues variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_EnumValues = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt64.EnumValues", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_ValueAsText variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_ValueAsText = new ExpandedNodeId("Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt64.ValueAsText", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_UnicodeTest_LongDescription variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_UnicodeTest_LongDescription = new ExpandedNodeId("Demo.UnicodeTest.LongDescription", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_UnicodeTest_MultiLingualDescription variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_UnicodeTest_MultiLingualDescription = new ExpandedNodeId("Demo.UnicodeTest.MultiLingual", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_UnicodeTest_SpecialCharactersInDescription variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_UnicodeTest_SpecialCharactersInDescription = new ExpandedNodeId("Demo.UnicodeTest.SpecialCharacters", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Icon_Icon variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Icon_Icon = new ExpandedNodeId("Demo.Icon.Icon", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_Images_Dynamic_SetAnimationSpeed_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_Images_Dynamic_SetAnimationSpeed_InputArguments = new ExpandedNodeId("Demo.Images.Dynamic.SetAnimationSpeed.InputArguments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_AssetID variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable_AssetID = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable.AssetID", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_ID variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable_ID = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable.ID", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_StartTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable_StartTime = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable.StartTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_StatusComments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable_StatusComments = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable.StatusComments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2 variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable2 = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable2", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_AssetID variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable2_AssetID = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable2.AssetID", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_ID variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable2_ID = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable2.ID", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_StartTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable2_StartTime = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable2.StartTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_StatusComments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_WorkOrder_WorkOrderVariable2_StatusComments = new ExpandedNodeId("Demo.WorkOrder.WorkOrderVariable2.StatusComments", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_AutoDelete variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_AutoDelete = new ExpandedNodeId("Demo.StateMachines.Program.AutoDelete", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_CurrentState variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_CurrentState = new ExpandedNodeId("Demo.StateMachines.Program.CurrentState", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_CurrentState_Id variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_CurrentState_Id = new ExpandedNodeId("Demo.StateMachines.Program.CurrentState.Id", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_CurrentState_Number variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_CurrentState_Number = new ExpandedNodeId("Demo.StateMachines.Program.CurrentState.Number", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_Deletable variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_Deletable = new ExpandedNodeId("Demo.StateMachines.Program.Deletable", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_LastTransition = new ExpandedNodeId("Demo.StateMachines.Program.LastTransition", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition_Id variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_LastTransition_Id = new ExpandedNodeId("Demo.StateMachines.Program.LastTransition.Id", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition_Number variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_LastTransition_Number = new ExpandedNodeId("Demo.StateMachines.Program.LastTransition.Number", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition_TransitionTime variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_LastTransition_TransitionTime = new ExpandedNodeId("Demo.StateMachines.Program.LastTransition.TransitionTime", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_RecycleCount variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_RecycleCount = new ExpandedNodeId("Demo.StateMachines.Program.RecycleCount", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_Value variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_StateMachines_Program_Value = new ExpandedNodeId("Demo.StateMachines.Program.Value", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_SpecialVariables_SlowAsynchronousAPI variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_SpecialVariables_SlowAsynchronousAPI = new ExpandedNodeId("Demo.SpecialVariables.SlowAsynchronousAPI2", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_SpecialVariables_SlowSynchronousAPI variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_SpecialVariables_SlowSynchronousAPI = new ExpandedNodeId("Demo.SpecialVariables.SlowVariable", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_SetSimulationSpeed_InputArguments variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_SetSimulationSpeed_InputArguments = new ExpandedNodeId(6249, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_SimulationActive variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_SimulationActive = new ExpandedNodeId("Demo.SimulationActive", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Demo_SimulationSpeed variable.
        /// </summary>
        public static readonly ExpandedNodeId Demo_SimulationSpeed = new ExpandedNodeId("Demo.SimulationSpeed", "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_IsNamespaceSubset variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_IsNamespaceSubset = new ExpandedNodeId(6050, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_NamespacePublicationDate variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_NamespacePublicationDate = new ExpandedNodeId(6051, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_NamespaceUri variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_NamespaceUri = new ExpandedNodeId(6052, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_NamespaceVersion variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_NamespaceVersion = new ExpandedNodeId(6053, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_StaticNodeIdIdentifierTypes variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_StaticNodeIdIdentifierTypes = new ExpandedNodeId(6054, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_StaticNumericNodeIdRange variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_StaticNumericNodeIdRange = new ExpandedNodeId(6055, "http://www.normetra.com/DemoServer/"); 
  
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_StaticStringNodeIdPattern variable.
        /// </summary>
        public static readonly ExpandedNodeId Namespaces_DemoNamespace_StaticStringNodeIdPattern = new ExpandedNodeId(6056, "http://www.normetra.com/DemoServer/");
    }
}
