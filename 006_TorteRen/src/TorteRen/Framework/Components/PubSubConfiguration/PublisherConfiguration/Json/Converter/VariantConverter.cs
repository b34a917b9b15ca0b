/*
 * Converts an OPC UA Variant to and from a JSON object that holds its TypeInfo beside its value.
 * Storing the type lets reading rebuild the value with its exact built-in type instead of whatever
 * JSON type the value resembles.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter
{
    // Writes a Variant as its type info and its value, so the value is read back with its built-in type.
    public class VariantConverter : JsonConverter<Variant>
    {
        public override void WriteJson(JsonWriter writer, Variant value, JsonSerializer serializer)
        {
            // A null Variant becomes JSON null, which ReadJson turns back into Variant.Null.
            if (value.IsNull)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("Type");
            // Serializing through the serializer lets TypeInfoConverter write this property when
            // it is registered with the same serializer.
            serializer.Serialize(writer, value.TypeInfo);
            writer.WritePropertyName("Body");
            serializer.Serialize(writer, value.Value);
            writer.WriteEndObject();
        }

        public override Variant ReadJson(JsonReader reader, Type objectType, Variant existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return Variant.Null;
            }

            var item = JObject.Load(reader);
            var typeInfo = item["Type"].ToObject<TypeInfo>(serializer);
            // The type info is read first because it gives the target type for the body; for
            // example, an Int32 with rank 1 is read as an integer array, not a JArray.
            var body = item["Body"]?.ToObject(TypeUtils.GetSystemType(typeInfo.BuiltInType, typeInfo.ValueRank), serializer);
            return new Variant(body, typeInfo);
        }
    }
}
