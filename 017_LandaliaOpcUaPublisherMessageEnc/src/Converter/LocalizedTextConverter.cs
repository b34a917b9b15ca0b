/*
 * Writes a LocalizedText as one JSON string taken from its Format method, not as an object with
 * separate properties; reading is not supported.
 */
using System;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class LocalizedTextConverter : JsonConverter<LocalizedText>
    {
        /// <summary>
        /// With CanRead false, Json.NET never calls ReadJson for this type.
        /// </summary>
        public override bool CanRead { get { return false; } }

        public override LocalizedText ReadJson(JsonReader reader, Type objectType, LocalizedText existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, LocalizedText value, JsonSerializer serializer)
        {
            writer.WriteValue(value.Format());
        }
    }
}
