using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json
{
    /// <summary>
    /// Encoder class used to encode raw network messages to json string.
    /// </summary>
    public class JsonEncoder : IEncoder
    {
        /// <summary>
        /// Every Write method assumes this writer is positioned inside an open JSON object, because
        /// each one starts with a property name.
        /// </summary>
        private readonly JsonWriter jsonWriter;
        private readonly JsonSerializer serializer;

        /// <summary>
        /// Create instance from values.
        /// </summary>
        /// <param name="jsonWriter"></param>
        /// <param name="serializer"></param>
        public JsonEncoder(JsonWriter jsonWriter, JsonSerializer serializer)
        {
            // The writer and serializer are shared by all calls, so one encoder instance writes
            // into a single JSON document in call order.
            this.jsonWriter = jsonWriter;
            this.serializer = serializer;
        }

        /// <summary>
        /// Start object
        /// </summary>
        /// <param name="namespaceUri"></param>
        public void PushNamespace(string namespaceUri)
        {
        }

        /// <summary>
        /// End object
        /// </summary>
        public void PopNamespace()
        {
        }

        //=====================enc single===============================
        /// <summary>
        /// Encode boolean value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteBoolean(string fieldName, bool value)
        {
            // Property name first, then value; a Write call with no following value would leave
            // the writer in an invalid state.
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode signed byte value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteSByte(string fieldName, sbyte value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode byte value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteByte(string fieldName, byte value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode signed 16bit integer value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteInt16(string fieldName, short value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode unsigned 16bit integer value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteUInt16(string fieldName, ushort value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode signed 32bit integer value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteInt32(string fieldName, int value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode unsigned 32bit integer value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteUInt32(string fieldName, uint value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode signed 64bit integer value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteInt64(string fieldName, long value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode unsigned 64bit integer value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteUInt64(string fieldName, ulong value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode float value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteFloat(string fieldName, float value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode double value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteDouble(string fieldName, double value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode string
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteString(string fieldName, string value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode date/time value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteDateTime(string fieldName, DateTime value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode guid value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteGuid(string fieldName, Uuid value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            // Uuid is converted to Guid so the writer emits the standard Guid string form instead
            // of serializing the struct.
            this.jsonWriter.WriteValue((Guid)value);
        }

        /// <summary>
        /// Encode guid value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteGuid(string fieldName, Guid value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode byte string value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteByteString(string fieldName, byte[] value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            // A byte[] given to the writer directly is written as a base64 string, not as a JSON
            // array of numbers.
            this.jsonWriter.WriteValue(value);
        }

        /// <summary>
        /// Encode xml element value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteXmlElement(string fieldName, XmlString value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            // Null is written explicitly so the property still appears in the output with a null
            // value.
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            // Cast to object so the writer's general overload handles the XmlString; the typed
            // overloads have no XmlString form.
            this.jsonWriter.WriteValue((object)value);
        }

        /// <summary>
        /// Encode node id value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteNodeId(string fieldName, NodeId value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            // Node ids are written as their formatted string, not as a structured object.
            this.jsonWriter.WriteValue(value.Format());
        }

        /// <summary>
        /// Encode expanded node id value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteExpandedNodeId(string fieldName, ExpandedNodeId value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteValue(value.Format());
        }

        /// <summary>
        /// Encode status code value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteStatusCode(string fieldName, StatusCode value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            // Goes through the serializer so the contract resolver can apply its StatusCode
            // converter.
            this.serializer.Serialize(this.jsonWriter, value, typeof(StatusCode));
        }

        /// <summary>
        /// Encode diagnoistic info value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteDiagnosticInfo(string fieldName, DiagnosticInfo value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            // Calls the private overload, which writes the nested object; the property name is
            // already written.
            WriteDiagnosticInfo(value);
        }

        /// <summary>
        /// Encode qualified name value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteQualifiedName(string fieldName, QualifiedName value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteValue(value.Format());
        }

        /// <summary>
        /// Encode localized text value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteLocalizedText(string fieldName, LocalizedText value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            // Null handling is left to the private overload, which writes null when the text is
            // null.
            WriteLocalizedText(value);
        }

        /// <summary>
        /// Encode variant value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteVariant(string fieldName, Variant value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            // Variant is a struct with no null check here; the private overload checks IsNull
            // instead.
            WriteVariant(value);
        }

        /// <summary>
        /// Encode data value also used as filed value in data messages.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteDataValue(string fieldName, DataValue value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            WriteDataValue(value);
        }

        /// <summary>
        /// Encode extension object
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteExtensionObject(string fieldName, ExtensionObject value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            WriteExtensionObject(value);
        }

        /// <summary>
        /// Encode extension object from value.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <param name="systemType"></param>
        public void WriteEncodeable(string fieldName, IEncodeable value, Type systemType)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            WriteEncodeable(value, systemType);
        }

        /// <summary>
        /// Encode 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <param name="genericType"></param>
        public void WriteGenericEncodeable(string fieldName, GenericEncodeableObject value, GenericStructureDataType genericType)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            WriteGenericEncodeable(value, genericType);
        }

        /// <summary>
        /// Encode enumerated value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void WriteEnumerated(string fieldName, Enum value)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteValue(value.ToString());
        }

        //=====================enc array===============================

        /// <summary>
        /// Encode boolean array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteBooleanArray(string fieldName, IList<bool> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode signed byte array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteSByteArray(string fieldName, IList<sbyte> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode byte array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteByteArray(string fieldName, IList<byte> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            // Only a real byte[] takes the base64 path; any other IList<byte> becomes a JSON array
            // of numbers, so the same bytes can come out in two shapes.
            if (values is byte[] bytes)
            {
                // fast path. writer will serialize byte arrays as base64 string
                this.jsonWriter.WriteValue(bytes);
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode signed 16bit integer array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteInt16Array(string fieldName, IList<short> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode unsigned 16bit integer array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteUInt16Array(string fieldName, IList<ushort> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode signed 32bit integer array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteInt32Array(string fieldName, IList<int> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode unsigned 32bit integer array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteUInt32Array(string fieldName, IList<uint> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode signed 64bit integer array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteInt64Array(string fieldName, IList<long> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode unsigned 64bit integer array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteUInt64Array(string fieldName, IList<ulong> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode float array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteFloatArray(string fieldName, IList<float> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode double array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteDoubleArray(string fieldName, IList<double> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode string array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteStringArray(string fieldName, IList<string> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode data/time array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteDateTimeArray(string fieldName, IList<DateTime> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode guid array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteGuidArray(string fieldName, IList<Uuid> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue((Guid)value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode guid array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteGuidArray(string fieldName, IList<Guid> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Encode byte string array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteByteStringArray(string fieldName, IList<byte[]> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write array of xml elements. Not supported by this encoder.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteXmlElementArray(string fieldName, IList<XmlString> values)
        {
            // This overload throws even for a null list, before any property name is written, so
            // it leaves no dangling name.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Write node id array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteNodeIdArray(string fieldName, IList<NodeId> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                // A null element in the list throws here, because Format is called without a null
                // check; the same holds for the expanded node id and qualified name arrays.
                this.jsonWriter.WriteValue(value.Format());
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write expanded node id array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteExpandedNodeIdArray(string fieldName, IList<ExpandedNodeId> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value.Format());
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write status code array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteStatusCodeArray(string fieldName, IList<StatusCode> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                // Each element goes through the serializer so the StatusCode converter is applied
                // per element.
                this.serializer.Serialize(this.jsonWriter, value, typeof(StatusCode));
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write diagnostic info array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteDiagnosticInfoArray(string fieldName, IList<DiagnosticInfo> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                // A null element reaches the private overload, which dereferences it without a
                // check.
                WriteDiagnosticInfo(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write qualified name array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteQualifiedNameArray(string fieldName, IList<QualifiedName> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                this.jsonWriter.WriteValue(value.Format());
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write localized text array
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteLocalizedTextArray(string fieldName, IList<LocalizedText> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                WriteLocalizedText(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write variant array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteVariantArray(string fieldName, IList<Variant> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                WriteVariant(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write data value array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteDataValueArray(string fieldName, IList<DataValue> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                WriteDataValue(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write extension object array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteExtensionObjectArray(string fieldName, IList<ExtensionObject> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                WriteExtensionObject(value);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write encodeable array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        /// <param name="systemType"></param>
        public void WriteEncodeableArray(string fieldName, IList<IEncodeable> values, Type systemType)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                WriteEncodeable(value, systemType);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write generic encodeable array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        /// <param name="genericType"></param>
        public void WriteGenericEncodeableArray(string fieldName, IList<GenericEncodeableObject> values, GenericStructureDataType genericType)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                WriteGenericEncodeable(value, genericType);
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write enumerated array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        /// <param name="systemType"></param>
        public void WriteEnumeratedArray(string fieldName, Array values, Type systemType)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                // Enum values are written by name, so renaming an enum member changes the output;
                // a null element throws.
                this.jsonWriter.WriteValue(value.ToString());
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Returns encoder binary type.
        /// </summary>
        public EncodingType EncodingType { get; }
        /// <summary>
        /// Returns encoder context.
        /// </summary>
        public MessageContext Context { get; }

        /// <summary>
        /// Write xml element array.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        public void WriteXmlElementArray(string fieldName, IList<System.Xml.XmlElement> values)
        {
            this.jsonWriter.WritePropertyName(fieldName);
            if (values == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }
            this.jsonWriter.WriteStartArray();
            foreach (var value in values)
            {
                // Each element is turned into its own JSON text and written raw, so it is embedded
                // as nested JSON rather than as a quoted string.
                this.jsonWriter.WriteRawValue(JsonConvert.SerializeXmlNode(value));
            }
            this.jsonWriter.WriteEndArray();
        }

        /// <summary>
        /// Write data value.
        /// </summary>
        /// <param name="value"></param>
        private void WriteDataValue(DataValue value)
        {
            // A null data value becomes JSON null rather than an empty object.
            if (value == null)
            {
                this.jsonWriter.WriteNull();
            }
            else
            {
                this.jsonWriter.WriteStartObject();

                // Field order here is the order in the output object; all six fields are always
                // written, including zero picoseconds and default timestamps.
                WriteVariant("Value", value.WrappedValue);
                WriteStatusCode("StatusCode", value.StatusCode);
                WriteDateTime("SourceTimestamp", value.SourceTimestamp);
                WriteUInt16("SourcePicoseconds", value.SourcePicoseconds);
                WriteDateTime("ServerTimestamp", value.ServerTimestamp);
                WriteUInt16("ServerPicoseconds", value.ServerPicoseconds);

                this.jsonWriter.WriteEndObject();
            }
        }

        /// <summary>
        /// Write diagnostic info.
        /// </summary>
        /// <param name="value"></param>
        private void WriteDiagnosticInfo(DiagnosticInfo value)
        {
            // The caller must pass a non-null value; null checks happen only in the field-name
            // overload.
            this.jsonWriter.WriteStartObject();

            WriteInt32("SymbolicId", value.SymbolicId);
            WriteInt32("NamespaceUri", value.NamespaceUri);
            WriteInt32("Locale", value.Locale);
            WriteInt32("LocalizedText", value.LocalizedText);
            WriteString("AdditionalInfo", value.AdditionalInfo);
            WriteStatusCode("InnerStatusCode", value.InnerStatusCode);
            // Recurses through the public overload, which writes null when there is no inner info
            // and so ends the recursion.
            WriteDiagnosticInfo("InnerDiagnosticInfo", value.InnerDiagnosticInfo);

            this.jsonWriter.WriteEndObject();
        }

        /// <summary>
        /// Write encodeable.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="systemType"></param>
        private void WriteEncodeable(IEncodeable value, Type systemType)
        {
            if (value == null)
            {
                this.jsonWriter.WriteNull();
            }
            else
            {
                // check for primitive types.
                if (systemType != null && systemType.IsPrimitive)
                {
                    // do not surround primitive type by { } 
                    value.Encode(this);
                    return;
                }

                // Encode writes named fields through this encoder, so they need an open object to
                // land in.
                this.jsonWriter.WriteStartObject();

                value.Encode(this);

                this.jsonWriter.WriteEndObject();
            }
        }


        /// <summary>
        /// Write extension object. Write body of it to avoid wrapping.
        /// </summary>
        /// <param name="value"></param>
        private void WriteExtensionObject(ExtensionObject value)
        {
            // A missing object and a missing body both give null; otherwise only the body is
            // serialized, with no type id wrapper.
            if (value?.Body == null)
            {
                this.jsonWriter.WriteNull();
            }
            else
            {
                this.serializer.Serialize(this.jsonWriter, value.Body);
            }
        }

        /// <summary>
        /// Write generic encodeable, wrap it if it has no primitive inner data type.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="genericType"></param>
        private void WriteGenericEncodeable(GenericEncodeableObject value, GenericStructureDataType genericType)
        {
            if (value == null)
            {
                this.jsonWriter.WriteNull();
                return;
            }

            // An explicit genericType takes precedence over the value's own definition; if both
            // are null this line throws.
            var typeDefinition = genericType ?? value.TypeDefinition;
            // Union and opaque types write their content directly, so no object braces are added
            // around them.
            if (typeDefinition.TypeClass == GenericDataTypeClass.Union ||
                typeDefinition.TypeClass == GenericDataTypeClass.Opaque)
            {
                // do not wrap union and opaque types
                value.Encode(this);
            }
            else
            {
                this.jsonWriter.WriteStartObject();
                value.Encode(this);
                this.jsonWriter.WriteEndObject();
            }
        }

        /// <summary>
        /// Write localized text, only encode text data with optional locale, not original format of localized text.
        /// </summary>
        /// <param name="value"></param>
        private void WriteLocalizedText(LocalizedText value)
        {
            // A localized text with a locale but no text is written as null, so the locale is
            // dropped.
            if (value?.Text == null)
            {
                this.jsonWriter.WriteNull();
            }
            else
            {
                // With a locale the output is "locale:text", for example "en:Hello"; without one
                // only the formatted text is written.
                this.jsonWriter.WriteValue(string.IsNullOrEmpty(value.Locale)
                    ? value.Format()
                    : value.Locale + ":" + value.Format());
            }
        }

        /// <summary>
        /// Write variant, just write value of variant.
        /// </summary>
        /// <param name="value"></param>
        private void WriteVariant(Variant value)
        {
            if (value.IsNull)
            {
                this.jsonWriter.WriteNull();
            }
            else
            {
                // Only the inner value is serialized, with its runtime type so the resolver's
                // converters for that type apply; the variant's type information is not written.
                this.serializer.Serialize(this.jsonWriter, value.Value, value.Value.GetType());
            }
        }


    }
}
