using NormeTra.UaBase;

namespace Landalia.UaLandaliaManagement
{
    ///<summary>
    ///A class that declares constants and methods for all OPC UA encodeable type.
    ///</summary>
    public class EncodeableTypes
    {
        ///<summary>
        ///Registers encodeable types in a message context.
        ///</summary>
        ///<param name="context"> The context.</param>
        public static void RegisterEncodeableTypes(MessageContext context)
        {
            // Each structure defined in the management nodeset needs its own line here. A type
            // left out here cannot be decoded from its encoding id into its class. When a
            // structure is added to the nodeset, register its class here too.
            context.Factory.AddEncodeableType(typeof(DeviationDataType));
            context.Factory.AddEncodeableType(typeof(NumberOfOperationsDataType));
            context.Factory.AddEncodeableType(typeof(HistogramBinDataTyp));
            context.Factory.AddEncodeableType(typeof(PartitionInformation));
            context.Factory.AddEncodeableType(typeof(ProcessResource));
            context.Factory.AddEncodeableType(typeof(PublishedHistoricalEventsDataType));
            context.Factory.AddEncodeableType(typeof(PublishedFilesDataType));
            context.Factory.AddEncodeableType(typeof(PublishedTriggeredFilesDataType)); 
            context.Factory.AddEncodeableType(typeof(ServiceResource));  
            context.Factory.AddEncodeableType(typeof(SmartAttribute));  
        }
    }
}
