/*
 * Converts a TypeInfo to and from a JSON object with the built-in type's enum name and the value
 * rank. VariantConverter uses it for a Variant's "Type" property.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter
{
    // Writes a TypeInfo as its built-in type name and value rank.
    public class TypeInfoConverter : JsonConverter<TypeInfo>
    {
        public override void WriteJson(JsonWriter writer, TypeInfo value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("BuiltInType");
            // The enum name, such as "Double", is written instead of its number.
            writer.WriteValue(value.BuiltInType.ToString());
            writer.WritePropertyName("ValueRank");
            // As in OPC UA, -1 stands for a scalar and 1 for a one-dimensional array.
            writer.WriteValue(value.ValueRank);
            writer.WriteEndObject();
        }

        public override TypeInfo ReadJson(JsonReader reader, Type objectType, TypeInfo existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var item = JObject.Load(reader);
            // Enum.Parse matches the name with case, so "double" would fail; both properties have
            // to be present for the casts to succeed.
            return new TypeInfo(Enum.Parse<BuiltInType>((string)item["BuiltInType"]), (int)item["ValueRank"]);
        }
    }
}
