/*
 * Converts OPC UA ExtensionObjects to and from JSON objects holding a TypeId text and a Body. The
 * node manager's server namespace table turns namespace indexes into URIs on writing and back on
 * reading. On reading, the TypeId picks the .NET type from the global encodeable factory, and the
 * body is deserialized into it with the same serializer, so converters registered beside this one
 * also apply to the body.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter
{
    // Writes an ExtensionObject as its data type id (with namespace URI) and its body; reads the body back as the type registered for that id.
    public class ExtensionObjectConverter : JsonConverter<ExtensionObject>
    {
        private readonly IFrameworkNodeManager nodeManager;

        public ExtensionObjectConverter(IFrameworkNodeManager nodeManager)
        {
            // The node manager is required because both directions need the server's namespace
            // table.
            this.nodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
        }

        public override void WriteJson(JsonWriter writer, ExtensionObject value, JsonSerializer serializer)
        {
            // A missing ExtensionObject and one without a body are both written as JSON null,
            // which ReadJson turns back into a null ExtensionObject.
            if (value?.Body == null)
            {
                writer.WriteNull();
                return;
            }

            var namespaceUris = nodeManager.Server.NamespaceUris;
            // An encodeable body's own TypeId is preferred over the TypeId stored on the
            // ExtensionObject.
            var typeId = value.Body is IEncodeable encodeable ? encodeable.TypeId : value.TypeId;
            writer.WriteStartObject();
            writer.WritePropertyName("TypeId");
            // The id is written as an ExpandedNodeId carrying the namespace URI instead of the
            // index, so the text stays valid when the reading server numbers its namespaces
            // differently.
            writer.WriteValue(NodeId.ToAbsoluteNodeId(typeId.ToNodeId(namespaceUris), namespaceUris).ToString());
            writer.WritePropertyName("Body");
            serializer.Serialize(writer, value.Body);
            writer.WriteEndObject();
        }

        public override ExtensionObject ReadJson(JsonReader reader, Type objectType, ExtensionObject existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var item = JObject.Load(reader);
            var typeId = ExpandedNodeId.Parse((string)item["TypeId"]);
            // An id that the factory cannot map to a type stops the whole deserialization with an
            // exception instead of yielding an empty object.
            var systemType = EncodeableFactory.GlobalFactory.GetSystemType(typeId, nodeManager.Server.NamespaceUris)
                             ?? throw new JsonSerializationException($"The data type {typeId} of an ExtensionObject is unknown.");
            // A missing Body property yields a null body, which takes the second constructor
            // below.
            var body = item["Body"]?.ToObject(systemType, serializer);
            // Encodeable bodies carry their own type id; any other value is wrapped together with
            // the id that was read.
            return body is IEncodeable encodeable ? new ExtensionObject(encodeable) : new ExtensionObject(typeId, body);
        }
    }
}
