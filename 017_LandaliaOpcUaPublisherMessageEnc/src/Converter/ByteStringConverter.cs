/*
 * Writes a ByteString as plain text by decoding its bytes as UTF-8; it only writes, and reading is
 * refused.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class ByteStringConverter : JsonConverter<ByteString>
    {
        public override bool CanRead => false;

        public override ByteString ReadJson(JsonReader reader, Type objectType, ByteString existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, ByteString value, JsonSerializer serializer)
        {
            // The bytes are decoded as UTF-8 rather than Base64 as ByteArrayConverter does: bytes
            // 72, 105 become "Hi", and invalid UTF-8 sequences become replacement characters.
            writer.WriteValue(Encoding.UTF8.GetString((byte[])value));
        }
    }
}
