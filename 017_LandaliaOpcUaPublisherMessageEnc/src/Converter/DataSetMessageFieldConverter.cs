/*
 * Writes one JsonDataSetMessageField as JSON, shaped by its content mask; reading is not
 * supported. WriteJson picks one of three shapes. With RawData set, it writes the bare value. With
 * an empty mask, it writes an object holding either Value or Status. Otherwise it writes an object
 * with Value, a Status for any non-Good code, and the timestamp and picosecond properties the mask
 * asks for. Values go back through the serializer with their runtime type, so any converter for
 * that type applies.
 */
using System;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    internal class DataSetMessageFieldConverter : JsonConverter<JsonDataSetMessageField>
    {
        /// <summary>
        /// With CanRead false, Json.NET never calls ReadJson, so the throw below is only reached by
        /// a direct call.
        /// </summary>
        public override bool CanRead { get { return false; } }

        public override JsonDataSetMessageField ReadJson(JsonReader reader, Type objectType, JsonDataSetMessageField existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, JsonDataSetMessageField value, JsonSerializer serializer)
        {
            DataValue dataValue = value.DataValue;

            // RawData is tested first, so it wins over any other flags set with it. None needs an
            // exact comparison because HasFlag(None) is true for every mask.
            if(value.ContentMask.HasFlag(DataSetFieldContentMask.RawData))
            {
                WriteRawData(writer, serializer, dataValue);
            }
            else if(value.ContentMask == DataSetFieldContentMask.None)
            {
                WriteVariant(writer, serializer, dataValue);
            }
            else
            {
                writer.WriteStartObject();
                writer.WritePropertyName("Value");
                // A bad status hides the value even when one is present, but the Value property is
                // still written, as null.
                if(dataValue.StatusCode.IsBad() || dataValue.WrappedValue.IsNull)
                {
                    writer.WriteNull();
                }
                else
                {
                    serializer.Serialize(writer, dataValue.Value, dataValue.Value.GetType());
                }

                // Status is written for any code other than Good, not only for bad ones. So a
                // non-Good code that IsBad does not reject appears next to its real value.
                if(dataValue.StatusCode.Code != StatusCodes.Good)
                {
                    writer.WritePropertyName("Status");
                    WriteStatusCode(writer, dataValue.StatusCode);
                }

                // Each timestamp needs both its flag and a value other than DateTime.MinValue.
                // Picoseconds are likewise skipped when zero, so a set flag can still yield no
                // property.
                if(value.ContentMask.HasFlag(DataSetFieldContentMask.SourceTimestamp) && dataValue.SourceTimestamp != DateTime.MinValue)
                {
                    writer.WritePropertyName("SourceTimestamp");
                    writer.WriteValue(dataValue.SourceTimestamp);
                }
                if(value.ContentMask.HasFlag(DataSetFieldContentMask.SourcePicoSeconds) && dataValue.SourcePicoseconds != 0)
                {
                    writer.WritePropertyName("SourcePicoseconds");
                    writer.WriteValue(dataValue.SourcePicoseconds);
                }
                if(value.ContentMask.HasFlag(DataSetFieldContentMask.ServerTimestamp) && dataValue.ServerTimestamp != DateTime.MinValue)
                {
                    writer.WritePropertyName("ServerTimestamp");
                    writer.WriteValue(dataValue.ServerTimestamp);
                }
                if(value.ContentMask.HasFlag(DataSetFieldContentMask.ServerPicoSeconds) && dataValue.ServerPicoseconds != 0)
                {
                    writer.WritePropertyName("ServerPicoseconds");
                    writer.WriteValue(dataValue.ServerPicoseconds);
                }

                writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Writes the value with no wrapping object. A bad status gives null. A null value is
        /// replaced by the default that TypeUtils.GetDefaultValue returns for the variant's data
        /// type, and null is written only if that default is null too.
        /// </summary>
        private static void WriteRawData(JsonWriter writer, JsonSerializer serializer, DataValue dataValue)
        {
            if(dataValue.StatusCode.IsBad())
            {
                writer.WriteNull();
                return;
            }

            if(!dataValue.WrappedValue.IsNull)
            {
                serializer.Serialize(writer, dataValue.Value, dataValue.Value.GetType());
            }
            else
            {
                var variant = TypeUtils.GetDefaultValue(dataValue.WrappedValue.DataType);
                if(variant.IsNull)
                {
                    writer.WriteNull();
                }
                else
                {
                    serializer.Serialize(writer, variant.Value, variant.Value.GetType());
                }
            }
        }

        /// <summary>
        /// Writes the same Code and Symbol object as StatusCodeConverter, called directly instead
        /// of through the serializer.
        /// </summary>
        private static void WriteStatusCode(JsonWriter writer, StatusCode statusCode)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Code");
            writer.WriteValue(statusCode.Code);
            writer.WritePropertyName("Symbol");
            writer.WriteValue(statusCode.GetCodeName());
            writer.WriteEndObject();
        }

        /// <summary>
        /// Used only for an empty mask. The object holds exactly one property, never both: Value
        /// for a non-bad status (null when the variant is empty), or Status for a bad one.
        /// </summary>
        private static void WriteVariant(JsonWriter writer, JsonSerializer serializer, DataValue dataValue)
        {
            writer.WriteStartObject();
            if(!dataValue.StatusCode.IsBad())
            {
                writer.WritePropertyName("Value");
                if(dataValue.WrappedValue.IsNull)
                {
                    writer.WriteNull();
                }
                else
                {
                    serializer.Serialize(writer, dataValue.Value, dataValue.Value.GetType());
                }
            }
            else
            {
                writer.WritePropertyName("Status");
                WriteStatusCode(writer, dataValue.StatusCode);
            }
            writer.WriteEndObject();
        }
    }
}
