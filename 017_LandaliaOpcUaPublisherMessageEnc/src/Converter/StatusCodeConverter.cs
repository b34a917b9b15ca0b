/*
 * Writes a StatusCode as an object with its numeric Code and the Symbol name from GetCodeName.
 * This is the same shape DataSetMessageFieldConverter writes for a field's Status. Reading is not
 * supported, and ReadJson throws if called directly.
 */
using System;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class StatusCodeConverter : JsonConverter<StatusCode>
    {
        public override bool CanRead { get { return false; } }

        public override StatusCode ReadJson(JsonReader reader, Type objectType, StatusCode existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, StatusCode value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Code");
            writer.WriteValue(value.Code);
            writer.WritePropertyName("Symbol");
            writer.WriteValue(value.GetCodeName());
            writer.WriteEndObject();
        }
    }
}
