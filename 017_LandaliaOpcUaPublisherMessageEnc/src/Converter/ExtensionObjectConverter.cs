/*
 * Writes an ExtensionObject through its body alone. A missing object or body gives null, a body
 * that is not IEncodeable gets the serializer's normal output, and an IEncodeable body becomes a
 * JSON object filled by its own Encode call.
 */
using System;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    public class ExtensionObjectConverter : JsonConverter<ExtensionObject>
    {
        public override bool CanRead { get { return false; } }

        public override ExtensionObject ReadJson(JsonReader reader, Type objectType, ExtensionObject existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, ExtensionObject value, JsonSerializer serializer)
        {
            if(value?.Body == null)
            {
                writer?.WriteNull();
                return;
            }

            if(!(value.Body is IEncodeable encodeable))
            {
                serializer.Serialize(writer, value.Body);
                return;
            }

            // The braces are opened and closed here. The JsonEncoder shares this writer, so
            // whatever Encode writes lands inside them.
            writer.WriteStartObject();
            encodeable.Encode(new JsonEncoder(writer, serializer));
            writer.WriteEndObject();
        }
    }
}
