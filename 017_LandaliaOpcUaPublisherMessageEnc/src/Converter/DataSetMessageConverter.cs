/*
 * Writes a data set message either as a header object with its payload under "Payload" or, when it
 * has no header, as the bare payload. Each optional header field is gated by a flag in the message
 * parameter's content mask, and some also need a value to be set. Nested values go back through
 * the same serializer, so converters registered on it still apply.
 */
using Newtonsoft.Json;
using System;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class DataSetMessageConverter : JsonConverter<JsonDataSetMessage>
    {
        public override bool CanRead => false;

        public override JsonDataSetMessage ReadJson(JsonReader reader, Type objectType, JsonDataSetMessage existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, JsonDataSetMessage value, JsonSerializer serializer)
        {
            // With a header, the output is an object; without one, only the payload is written,
            // with no wrapping object.
            if (value.HasHeader)
            {
                // write header
                writer.WriteStartObject();

                writer.WritePropertyName("DataSetWriterId");
                // DataSetWriterId is written whenever a header is present, regardless of the mask.
                writer.WriteValue(value.DataSetWriterId);

                // Flags are tested with a bitwise AND; a mask with only SequenceNumber and Status
                // set yields DataSetWriterId, SequenceNumber, Status and Payload.
                if ((value.MessageParameter.DataSetMessageContentMask & JsonDataSetMessageContentMask.SequenceNumber) != 0)
                {
                    writer.WritePropertyName("SequenceNumber");
                    writer.WriteValue(value.SequenceNumber);
                }
                // A null version is skipped even when its flag is set, since GetType would
                // otherwise be called on null.
                if ((value.MessageParameter.DataSetMessageContentMask & JsonDataSetMessageContentMask.MetaDataVersion) != 0 &&
                    value.MetaDataVersion != null)
                {
                    writer.WritePropertyName("MetaDataVersion");
                    serializer.Serialize(writer, value.MetaDataVersion, value.MetaDataVersion.GetType());
                }
                if ((value.MessageParameter.DataSetMessageContentMask & JsonDataSetMessageContentMask.Timestamp) != 0 &&
                    value.Timestamp != DateTime.MinValue)
                {
                    writer.WritePropertyName("Timestamp");
                    writer.WriteValue(value.Timestamp);
                }
                if ((value.MessageParameter.DataSetMessageContentMask & JsonDataSetMessageContentMask.Status) != 0)
                {
                    // Status becomes a nested object holding the numeric code and its symbolic
                    // name.
                    writer.WritePropertyName("Status");
                    writer.WriteStartObject();

                    writer.WritePropertyName("Code");
                    writer.WriteValue(value.Status.Code);
                    writer.WritePropertyName("Symbol");
                    writer.WriteValue(value.Status.GetCodeName());

                    writer.WriteEndObject();
                }

                // write payload
                writer.WritePropertyName("Payload");
                // The payload is serialized by its runtime type, so the actual class's contract
                // and converter are used.
                serializer.Serialize(writer, value.Payload, value.Payload.GetType());

                writer.WriteEndObject();
            }
            else
            {
                // write only payload
                serializer.Serialize(writer, value.Payload, value.Payload.GetType());
            }
        }
    }
}
