/*
 * Serializes byte arrays as one Base64 JSON string instead of a JSON array of numbers; it only
 * writes, and deserializing a byte[] through it is refused.
 */
using Newtonsoft.Json;
using System;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    /// <summary>
    /// Returns Base64 encoding for all byte arrays
    /// </summary>
    internal class ByteArrayConverter : JsonConverter<byte[]>
    {
        /// <summary>
        /// With CanRead false, Json.NET does not use this converter when reading, so ReadJson is
        /// not reached in normal deserialization.
        /// </summary>
        public override bool CanRead => false;

        public override byte[] ReadJson(JsonReader reader, Type objectType, byte[] existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, byte[] value, JsonSerializer serializer)
        {
            // For example, the bytes 1, 2, 3 become the string "AQID".
            writer.WriteValue(Convert.ToBase64String(value));
        }
    }
}
