/*
 * Converts a browse path, a QualifiedNameCollection, to and from a JSON array of strings, one per
 * qualified name in path order.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter
{
    // Writes a browse path as an array of "index:Name" texts.
    public class QualifiedNameCollectionConverter : JsonConverter<QualifiedNameCollection>
    {
        public override void WriteJson(JsonWriter writer, QualifiedNameCollection value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartArray();
            foreach (var name in value)
            {
                // Each name is written in its ToString form, such as "2:Motor" for index 2 and
                // name Motor; a null entry becomes a JSON null.
                writer.WriteValue(name?.ToString());
            }

            writer.WriteEndArray();
        }

        public override QualifiedNameCollection ReadJson(JsonReader reader, Type objectType, QualifiedNameCollection existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Each array element is parsed back with QualifiedName.Parse, keeping the order of the
            // array.
            return new QualifiedNameCollection(JArray.Load(reader).Select(name => QualifiedName.Parse((string)name)));
        }
    }
}
