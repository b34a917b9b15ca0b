/*
 * Pairs a DataValue with the content mask that decides its JSON shape; the attribute routes every
 * serialization of it through DataSetMessageFieldConverter.
 */
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    [JsonConverter(typeof(DataSetMessageFieldConverter))]
    public class JsonDataSetMessageField
    {
        public JsonDataSetMessageField(DataValue dataValue, DataSetFieldContentMask contentMask)
        {
            DataValue = dataValue;
            ContentMask = contentMask;
        }

        public DataSetFieldContentMask ContentMask { get; }
        public DataValue DataValue { get; }
    }
}
