/*
 * Unwraps a Variant so only its contained value appears in the JSON. A null Value gives JSON null.
 * Any other value is serialized with its runtime type, so any converter for that type, such as the
 * LocalizedText or ExtensionObject ones, takes over.
 */
using System;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class VariantConverter : JsonConverter<Variant>
    {
        public override bool CanRead { get { return false; } }

        public override Variant ReadJson(JsonReader reader, Type objectType, Variant existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, Variant value, JsonSerializer serializer)
        {
            if(value.Value == null)
            {
                writer.WriteNull();
            }
            else
            {
                serializer.Serialize(writer, value.Value, value.Value.GetType());
            }
        }
    }
}
