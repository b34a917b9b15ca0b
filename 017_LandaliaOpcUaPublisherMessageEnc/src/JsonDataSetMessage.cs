/*
 * Represents one JSON dataset message: the header data held by the base DataSetMessage plus a
 * Payload map from field name to encoded field. DataSetMessageConverter serializes it. ToJson with
 * settings uses the caller's options, while the parameterless ToJson gives indented output.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.MessageEncoder.Json.Converter;
using Newtonsoft.Json;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json
{

    [DataContract]
    [JsonConverter(typeof(DataSetMessageConverter))]
    public sealed class JsonDataSetMessage : DataSetMessage
    {

        internal JsonDataSetMessage(ushort writerId, bool hasHeader, MessageParameter messageParameter, TransportParameter transportParameter)
            :base(writerId, hasHeader, messageParameter, transportParameter)
        {
        }

        [DataMember(Name = "Payload", EmitDefaultValue = false, Order = 6)]
        [JsonProperty("Payload", Required = Required.Always, Order = 6)]
        public IDictionary<string, JsonDataSetMessageField> Payload { get; set; }

        public string ToJson(JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(this, settings);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public override string ToString()
        {
            // For example, writer 5 with sequence number 12 and three payload entries gives "5 No:
            // 12 with 3 fields.".
            return $"{DataSetWriterId} No: {SequenceNumber} with {Payload.Count} fields.";
        }
    }

}
