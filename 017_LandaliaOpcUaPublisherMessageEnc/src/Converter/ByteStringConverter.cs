/*
 * Serializes ByteString values to JSON through Json.NET as base64 strings, and supports writing
 * only.
 */
using Newtonsoft.Json;
using System;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class ByteStringConverter : JsonConverter<ByteString>
    {
        /// <summary>
        /// Returning false makes Json.NET skip this converter when deserializing, so ReadJson is
        /// not reached through the serializer and throws only if called directly.
        /// </summary>
        public override bool CanRead => false;

        public override ByteString ReadJson(JsonReader reader, Type objectType, ByteString existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, ByteString value, JsonSerializer serializer)
        {
            // The bytes are written as base64, as UA-JSON encodes a ByteString.
            writer.WriteValue(Convert.ToBase64String((byte[])value));
        }
    }
}
