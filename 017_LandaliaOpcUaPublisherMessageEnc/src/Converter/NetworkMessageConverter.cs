/*
 * Serializes a JsonNetworkMessage, shaped by its NetworkMessageContentMask. With
 * NetworkMessageHeader set, the output is an object with MessageId, MessageType, an optional
 * PublisherId and DataSetClassId, and the messages under Messages. Without that flag, the messages
 * alone form the whole output. SingleDataSetMessage decides whether they appear as an array or as
 * one bare message object. Each message is passed back to the serializer with its runtime type, so
 * its own converter applies.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using NetworkMessageContentMask = NormeTra.UaBase.JsonNetworkMessageContentMask;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class NetworkMessageConverter : JsonConverter<JsonNetworkMessage>
    {
        public override bool CanRead { get { return false; } }

        public override JsonNetworkMessage ReadJson(JsonReader reader, Type objectType, JsonNetworkMessage existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, JsonNetworkMessage value, JsonSerializer serializer)
        {
            if(value.NetworkMessageContentMask.HasFlag(NetworkMessageContentMask.NetworkMessageHeader))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("MessageId");
                writer.WriteValue(value.MessageId);
                writer.WritePropertyName("MessageType");
                writer.WriteValue(value.MessageType);
                // Each optional header field needs both its flag and a non-null value. A set flag
                // on a null value writes nothing at all, not a JSON null.
                if(value.NetworkMessageContentMask.HasFlag(NetworkMessageContentMask.PublisherId) && value.PublisherId != null)
                {
                    writer.WritePropertyName("PublisherId");
                    writer.WriteValue(value.PublisherId);
                }
                if(value.NetworkMessageContentMask.HasFlag(NetworkMessageContentMask.DataSetClassId) && value.DataSetClassId != null)
                {
                    writer.WritePropertyName("DataSetClassId");
                    writer.WriteValue(value.DataSetClassId);
                }

                writer.WritePropertyName("Messages");
                WriteDataSetMessages(writer, value, serializer);

                writer.WriteEndObject();
            }
            else
            {
                // Without a header, the top level is the array or the single message itself, for
                // example [ {...}, {...} ] for two messages.
                WriteDataSetMessages(writer, value, serializer);
            }
        }

        private static void WriteDataSetMessageArray(JsonWriter writer, JsonNetworkMessage value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach(var dataSetMessage in value.Messages)
            {
                serializer.Serialize(writer, dataSetMessage, dataSetMessage.GetType());
            }
            writer.WriteEndArray();
        }

        private static void WriteDataSetMessages(JsonWriter writer, JsonNetworkMessage value, JsonSerializer serializer)
        {
            // write messages
            if(!value.NetworkMessageContentMask.HasFlag(NetworkMessageContentMask.SingleDataSetMessage))
            {
                WriteDataSetMessageArray(writer, value, serializer);
            }
            else
            {
                WriteSingleDataSetMessage(writer, value, serializer);
            }
        }

        /// <summary>
        /// Single throws InvalidOperationException unless Messages holds exactly one element, so
        /// the SingleDataSetMessage flag requires exactly one message.
        /// </summary>
        private static void WriteSingleDataSetMessage(JsonWriter writer, JsonNetworkMessage value, JsonSerializer serializer)
        {
            // write the single DataSetMessage instead of an array with the DataSetMessage
            var dataSetMessage = value.Messages.Single();
            serializer.Serialize(writer, dataSetMessage, dataSetMessage.GetType());
        }
    }
}
