/*
 * Deserializes a polymorphic data set entry. The JSON object is loaded once, its Type text picks
 * the concrete data set class, and the serializer then fills that instance from the loaded object.
 * Writing is left to the serializer's default handling.
 */
using System;
using TorteRen.Core.Trace;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter
{
    // Reads a data set of a *.pscj file as the subclass its "Type" names: DataItems, Events, HistoricalEvents, Files or TriggeredFiles.
    public class PubSubDataSetConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false the serializer writes data sets with its default handling, so
        /// WriteJson is never reached.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(PubSubDataSet);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var item = JObject.Load(reader);
            // Both the property name and its value are matched without regard to case, so "type":
            // "DataItems" and "Type": "dataitems" give the same class.
            var type = (string)item.GetValue("Type", StringComparison.OrdinalIgnoreCase);
            PubSubDataSet dataSet = type?.ToLowerInvariant() switch
            {
                "dataitems" => new PubSubDataItemsDataSet(),
                "events" => new PubSubEventsDataSet(),
                "historicalevents" => new PubSubHistoricalEventsDataSet(),
                "files" => new PubSubFilesDataSet(),
                "triggeredfiles" => new PubSubTriggeredFilesDataSet(),
                _ => new PubSubDataSet()
            };
            // A missing or unrecognized Type falls back to the base class, which is still returned
            // with its common properties filled.
            if (dataSet.GetType() == typeof(PubSubDataSet))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"The data set {item["Name"]} has the unknown type \"{type}\" and is not published.");
            }

            // Populate fills the existing instance and does not call this converter for it again,
            // which avoids endless recursion on the same object.
            serializer.Populate(item.CreateReader(), dataSet);
            return dataSet;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
