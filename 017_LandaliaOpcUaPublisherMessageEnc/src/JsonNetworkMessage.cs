using Landalia.OpcUaPublisher.MessageEncoder.Json.Converter;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json
{
    /// <summary>
    /// https://reference.opcfoundation.org/v104/Core/docs/Part14/7.2.4.4.3/
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(NetworkMessageConverter))]
    public class JsonNetworkMessage
    {
        /// <summary>
        /// Content mask and publisher id are fixed at construction; the mask is not serialized
        /// itself.
        /// </summary>
        public JsonNetworkMessage(JsonNetworkMessageContentMask contentMask, string publisherId)
        {
            NetworkMessageContentMask = contentMask;
            PublisherId = publisherId;
        }


        /// <summary>
        /// Header. Identifies the network messages, required.
        /// </summary>
        [DataMember(Name = "MessageId", EmitDefaultValue = false, Order = 1)]
        [JsonProperty("MessageId", Order = 1)]
        public string MessageId { get; set; }

        /// <summary>
        /// Header. Type of the network message, required.
        /// </summary>
        [DataMember(Name = "MessageType", EmitDefaultValue = false, Order = 2)]
        [JsonProperty("MessageType", Order = 2)]
        public string MessageType { get; } = "ua-data";

        /// <summary>
        /// Header. Identifies publisher, required.
        /// </summary>
        [DataMember(Name = "PublisherId", EmitDefaultValue = false, Order = 3)]
        [JsonProperty("PublisherId", Order = 3)]
        public string PublisherId { get; set; }

        /// <summary>
        /// Header. Identifies message type in the Payload field.
        /// </summary>
        [DataMember(Name = "DataSetClassId", EmitDefaultValue = false, Order = 4)]
        [JsonProperty("DataSetClassId", Order = 4)]
        public string DataSetClassId { get; }

        /// <summary>
        /// Payload.
        /// </summary>
        [DataMember(Name = "Messages", EmitDefaultValue = false, Order = 5)]
        [JsonProperty("Messages", Required = Required.Always, Order = 5)]
        public JsonDataSetMessage[] Messages { get; set; }

        /// <summary>
        /// The mask is used by the converter to decide which fields to write, so it stays out of
        /// the JSON.
        /// </summary>
        [JsonIgnore]
        public JsonNetworkMessageContentMask NetworkMessageContentMask { get; }

        /// <summary>
        /// Serialize network message object to  json string.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public virtual string ToJson(JsonSerializerSettings settings)
        {
            // Without settings that include the resolver, the custom type converters are not
            // applied; the attribute converter still is.
            return JsonConvert.SerializeObject(this, settings);
        }

        /// <summary>
        /// Returns network message object serialized to json string.
        /// </summary>
        /// <returns></returns>
        public virtual string ToJson()
        {
            // Uses default settings apart from indentation, so only converters named by attributes
            // take effect.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns network message object serialized to json string without indentation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.None);
        }
    }
}
