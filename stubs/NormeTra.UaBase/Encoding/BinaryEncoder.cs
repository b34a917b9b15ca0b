// Stand-in for the OPC UA SDK (NormeTra.UaBase): encoder for the OPC UA binary encoding (OPC 10000-6, 5.2).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace NormeTra.UaBase
{
    public class BinaryEncoder : IEncoder, IDisposable
    {
        private static readonly long s_timeBase = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
        private Stream m_stream;
        private BinaryWriter m_writer;
        private readonly Stack<string> m_namespaces = new Stack<string>();

        public BinaryEncoder(MessageContext context) : this(new MemoryStream(), context)
        {
        }

        public BinaryEncoder(byte[] buffer, int start, int count, MessageContext context) : this(new MemoryStream(buffer, start, count, true), context)
        {
        }

        public BinaryEncoder(Stream stream, MessageContext context)
        {
            m_stream = stream ?? throw new ArgumentNullException(nameof(stream));
            m_writer = new BinaryWriter(m_stream, Encoding.UTF8, true);
            Context = context ?? MessageContext.GlobalContext;
        }

        public EncodingType EncodingType
        {
            get { return EncodingType.Binary; }
        }

        public MessageContext Context { get; }

        public int Position
        {
            get
            {
                m_writer.Flush();
                return (int)m_stream.Position;
            }

            set
            {
                m_writer.Flush();
                m_stream.Position = value;
            }
        }

        public static void EncodeMessage(IEncodeable message, Stream stream, MessageContext context)
        {
            using (var encoder = new BinaryEncoder(stream, context))
            {
                encoder.EncodeMessage(message);
            }
        }

        public void EncodeMessage(IEncodeable message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            WriteNodeId(null, ToNodeId(message.BinaryEncodingId));
            message.Encode(this);
        }

        public byte[] CloseAndReturnBuffer()
        {
            m_writer.Flush();
            byte[] bytes = m_stream is MemoryStream memory ? memory.ToArray() : null;
            Dispose();
            return bytes;
        }

        public void Dispose()
        {
            if (m_writer != null)
            {
                m_writer.Flush();
                m_writer.Dispose();
                m_writer = null;
            }
        }

        public void PushNamespace(string namespaceUri)
        {
            m_namespaces.Push(namespaceUri);
        }

        public void PopNamespace()
        {
            m_namespaces.Pop();
        }

        public void WriteBoolean(string fieldName, bool value)
        {
            m_writer.Write(value);
        }

        public void WriteSByte(string fieldName, sbyte value)
        {
            m_writer.Write(value);
        }

        public void WriteByte(string fieldName, byte value)
        {
            m_writer.Write(value);
        }

        public void WriteInt16(string fieldName, short value)
        {
            m_writer.Write(value);
        }

        public void WriteUInt16(string fieldName, ushort value)
        {
            m_writer.Write(value);
        }

        public void WriteInt32(string fieldName, int value)
        {
            m_writer.Write(value);
        }

        public void WriteUInt32(string fieldName, uint value)
        {
            m_writer.Write(value);
        }

        public void WriteInt64(string fieldName, long value)
        {
            m_writer.Write(value);
        }

        public void WriteUInt64(string fieldName, ulong value)
        {
            m_writer.Write(value);
        }

        public void WriteFloat(string fieldName, float value)
        {
            m_writer.Write(value);
        }

        public void WriteDouble(string fieldName, double value)
        {
            m_writer.Write(value);
        }

        public void WriteString(string fieldName, string value)
        {
            WriteByteString(null, value == null ? null : Encoding.UTF8.GetBytes(value));
        }

        public void WriteDateTime(string fieldName, DateTime value)
        {
            if (value.Kind == DateTimeKind.Local)
            {
                value = value.ToUniversalTime();
            }

            if (value.Ticks <= s_timeBase)
            {
                m_writer.Write(0L);
            }
            else if (value == DateTime.MaxValue)
            {
                m_writer.Write(long.MaxValue);
            }
            else
            {
                m_writer.Write(value.Ticks - s_timeBase);
            }
        }

        public void WriteGuid(string fieldName, Uuid value)
        {
            WriteGuid(fieldName, (Guid)value);
        }

        public void WriteGuid(string fieldName, Guid value)
        {
            m_writer.Write(value.ToByteArray());
        }

        public void WriteByteString(string fieldName, byte[] value)
        {
            if (value == null)
            {
                m_writer.Write(-1);
                return;
            }

            m_writer.Write(value.Length);
            m_writer.Write(value);
        }

        public void WriteXmlElement(string fieldName, XmlString value)
        {
            WriteByteString(null, XmlString.IsNull(value) ? null : (byte[])value);
        }

        public void WriteNodeId(string fieldName, NodeId value)
        {
            if (value == null)
            {
                m_writer.Write((byte)0);
                m_writer.Write((byte)0);
                return;
            }

            WriteNodeIdBody(0, value.IdType, value.Identifier, value.NamespaceIndex);
        }

        public void WriteExpandedNodeId(string fieldName, ExpandedNodeId value)
        {
            if (value == null || value.Identifier == null)
            {
                m_writer.Write((byte)0);
                m_writer.Write((byte)0);
                return;
            }

            ushort namespaceIndex = value.NamespaceIndex;
            string namespaceUri = value.NamespaceUri;

            if (!string.IsNullOrEmpty(namespaceUri) && Context.NamespaceUris != null)
            {
                int index = Context.NamespaceUris.IndexOf(namespaceUri);

                if (index >= 0)
                {
                    namespaceIndex = (ushort)index;
                    namespaceUri = null;
                }
            }

            byte flags = 0;

            if (!string.IsNullOrEmpty(namespaceUri))
            {
                flags |= 0x80;
                namespaceIndex = 0;
            }

            if (value.ServerIndex != 0)
            {
                flags |= 0x40;
            }

            WriteNodeIdBody(flags, value.IdType, value.Identifier, namespaceIndex);

            if (!string.IsNullOrEmpty(namespaceUri))
            {
                WriteString(null, namespaceUri);
            }

            if (value.ServerIndex != 0)
            {
                m_writer.Write(value.ServerIndex);
            }
        }

        public void WriteStatusCode(string fieldName, StatusCode value)
        {
            m_writer.Write(value.Code);
        }

        public void WriteDiagnosticInfo(string fieldName, DiagnosticInfo value)
        {
            if (value == null)
            {
                m_writer.Write((byte)0);
                return;
            }

            byte mask = 0;

            if (value.SymbolicId >= 0) mask |= 0x01;
            if (value.NamespaceUri >= 0) mask |= 0x02;
            if (value.LocalizedText >= 0) mask |= 0x04;
            if (value.Locale >= 0) mask |= 0x08;
            if (value.AdditionalInfo != null) mask |= 0x10;
            if (value.InnerStatusCode.Code != 0) mask |= 0x20;
            if (value.InnerDiagnosticInfo != null) mask |= 0x40;

            m_writer.Write(mask);

            if ((mask & 0x01) != 0) m_writer.Write(value.SymbolicId);
            if ((mask & 0x02) != 0) m_writer.Write(value.NamespaceUri);
            if ((mask & 0x08) != 0) m_writer.Write(value.Locale);
            if ((mask & 0x04) != 0) m_writer.Write(value.LocalizedText);
            if ((mask & 0x10) != 0) WriteString(null, value.AdditionalInfo);
            if ((mask & 0x20) != 0) WriteStatusCode(null, value.InnerStatusCode);
            if ((mask & 0x40) != 0) WriteDiagnosticInfo(null, value.InnerDiagnosticInfo);
        }

        public void WriteQualifiedName(string fieldName, QualifiedName value)
        {
            m_writer.Write(value != null ? value.NamespaceIndex : (ushort)0);
            WriteString(null, value?.Name);
        }

        public void WriteLocalizedText(string fieldName, LocalizedText value)
        {
            byte mask = 0;

            if (value != null && value.Locale != null) mask |= 0x01;
            if (value != null && value.Text != null) mask |= 0x02;

            m_writer.Write(mask);

            if ((mask & 0x01) != 0) WriteString(null, value.Locale);
            if ((mask & 0x02) != 0) WriteString(null, value.Text);
        }

        public void WriteVariant(string fieldName, Variant value)
        {
            object body = value.Value;

            if (body == null)
            {
                m_writer.Write((byte)0);
                return;
            }

            TypeInfo typeInfo = value.TypeInfo ?? TypeInfo.Construct(body);
            BuiltInType builtInType = BuiltInCoder.GetEncodedType(typeInfo != null ? typeInfo.BuiltInType : BuiltInType.Null, body);

            if (builtInType == BuiltInType.Null || builtInType > BuiltInType.DiagnosticInfo)
            {
                throw new StatusException(StatusCodes.BadEncodingError, "Cannot encode a Variant with a value of type " + body.GetType().Name + ".");
            }

            if (body is Matrix matrix)
            {
                m_writer.Write((byte)((byte)builtInType | 0xC0));
                BuiltInCoder.WriteArray(this, null, builtInType, matrix.Elements);
                WriteInt32Array(null, matrix.Dimensions);
                return;
            }

            bool isScalarByteString = body is byte[] && builtInType == BuiltInType.ByteString;

            if (!isScalarByteString && (body is Array || body is System.Collections.IList))
            {
                if (builtInType == BuiltInType.Byte && body is byte[])
                {
                    m_writer.Write((byte)((byte)BuiltInType.Byte | 0x80));
                    WriteByteString(null, (byte[])body);
                    return;
                }

                if (body is Array array && array.Rank > 1)
                {
                    int[] dimensions = new int[array.Rank];
                    var flat = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    int ii = 0;

                    for (int dim = 0; dim < array.Rank; dim++)
                    {
                        dimensions[dim] = array.GetLength(dim);
                    }

                    foreach (object element in array)
                    {
                        flat.SetValue(element, ii++);
                    }

                    m_writer.Write((byte)((byte)builtInType | 0xC0));
                    BuiltInCoder.WriteArray(this, null, builtInType, flat);
                    WriteInt32Array(null, dimensions);
                    return;
                }

                m_writer.Write((byte)((byte)builtInType | 0x80));
                BuiltInCoder.WriteArray(this, null, builtInType, body);
                return;
            }

            m_writer.Write((byte)builtInType);
            BuiltInCoder.WriteScalar(this, null, builtInType, body);
        }

        public void WriteDataValue(string fieldName, DataValue value)
        {
            if (value == null)
            {
                m_writer.Write((byte)0);
                return;
            }

            byte mask = 0;

            if (!value.WrappedValue.IsNull) mask |= 0x01;
            if (value.StatusCode.Code != 0) mask |= 0x02;
            if (value.SourceTimestamp != DateTime.MinValue) mask |= 0x04;
            if (value.ServerTimestamp != DateTime.MinValue) mask |= 0x08;
            if (value.SourcePicoseconds != 0) mask |= 0x10;
            if (value.ServerPicoseconds != 0) mask |= 0x20;

            m_writer.Write(mask);

            if ((mask & 0x01) != 0) WriteVariant(null, value.WrappedValue);
            if ((mask & 0x02) != 0) WriteStatusCode(null, value.StatusCode);
            if ((mask & 0x04) != 0) WriteDateTime(null, value.SourceTimestamp);
            if ((mask & 0x10) != 0) WriteUInt16(null, value.SourcePicoseconds);
            if ((mask & 0x08) != 0) WriteDateTime(null, value.ServerTimestamp);
            if ((mask & 0x20) != 0) WriteUInt16(null, value.ServerPicoseconds);
        }

        public void WriteExtensionObject(string fieldName, ExtensionObject value)
        {
            if (value == null || (value.Body == null && (value.TypeId == null || value.TypeId.Identifier == null)))
            {
                WriteNodeId(null, NodeId.Null);
                m_writer.Write((byte)ExtensionObjectEncoding.None);
                return;
            }

            object body = value.Body;

            if (body is IEncodeable encodeable)
            {
                ExpandedNodeId encodingId = encodeable.BinaryEncodingId;

                if (encodingId == null || encodingId.Identifier == null)
                {
                    throw new StatusException(StatusCodes.BadEncodingError, "Cannot encode " + body.GetType().Name + " without a binary encoding id.");
                }

                WriteExpandedNodeIdAsNodeId(encodingId);
                m_writer.Write((byte)ExtensionObjectEncoding.Binary);

                using (var nested = new BinaryEncoder(Context))
                {
                    encodeable.Encode(nested);
                    WriteByteString(null, nested.CloseAndReturnBuffer());
                }

                return;
            }

            WriteExpandedNodeIdAsNodeId(value.TypeId);

            if (body is byte[] bytes)
            {
                m_writer.Write((byte)ExtensionObjectEncoding.Binary);
                WriteByteString(null, bytes);
                return;
            }

            if (body is XmlString || body is XmlElement)
            {
                m_writer.Write((byte)ExtensionObjectEncoding.Xml);
                WriteXmlElement(null, body is XmlElement element ? new XmlString(element) : (XmlString)body);
                return;
            }

            m_writer.Write((byte)ExtensionObjectEncoding.None);
        }

        public void WriteEncodeable(string fieldName, IEncodeable value, Type systemType)
        {
            if (value == null && systemType != null && typeof(IEncodeable).IsAssignableFrom(systemType) && !systemType.IsAbstract)
            {
                value = (IEncodeable)Activator.CreateInstance(systemType);
            }

            if (value == null)
            {
                throw new StatusException(StatusCodes.BadEncodingError, "Cannot encode a null structure.");
            }

            value.Encode(this);
        }

        public void WriteGenericEncodeable(string fieldName, GenericEncodeableObject value, GenericStructureDataType genericType)
        {
            (value ?? new GenericEncodeableObject(genericType)).Encode(this);
        }

        public void WriteEnumerated(string fieldName, Enum value)
        {
            m_writer.Write(value == null ? 0 : Convert.ToInt32(value));
        }

        public void WriteBooleanArray(string fieldName, IList<bool> values)
        {
            if (WriteArrayLength(values)) foreach (bool value in values) WriteBoolean(null, value);
        }

        public void WriteSByteArray(string fieldName, IList<sbyte> values)
        {
            if (WriteArrayLength(values)) foreach (sbyte value in values) WriteSByte(null, value);
        }

        public void WriteByteArray(string fieldName, IList<byte> values)
        {
            if (WriteArrayLength(values)) foreach (byte value in values) WriteByte(null, value);
        }

        public void WriteInt16Array(string fieldName, IList<short> values)
        {
            if (WriteArrayLength(values)) foreach (short value in values) WriteInt16(null, value);
        }

        public void WriteUInt16Array(string fieldName, IList<ushort> values)
        {
            if (WriteArrayLength(values)) foreach (ushort value in values) WriteUInt16(null, value);
        }

        public void WriteInt32Array(string fieldName, IList<int> values)
        {
            if (WriteArrayLength(values)) foreach (int value in values) WriteInt32(null, value);
        }

        public void WriteUInt32Array(string fieldName, IList<uint> values)
        {
            if (WriteArrayLength(values)) foreach (uint value in values) WriteUInt32(null, value);
        }

        public void WriteInt64Array(string fieldName, IList<long> values)
        {
            if (WriteArrayLength(values)) foreach (long value in values) WriteInt64(null, value);
        }

        public void WriteUInt64Array(string fieldName, IList<ulong> values)
        {
            if (WriteArrayLength(values)) foreach (ulong value in values) WriteUInt64(null, value);
        }

        public void WriteFloatArray(string fieldName, IList<float> values)
        {
            if (WriteArrayLength(values)) foreach (float value in values) WriteFloat(null, value);
        }

        public void WriteDoubleArray(string fieldName, IList<double> values)
        {
            if (WriteArrayLength(values)) foreach (double value in values) WriteDouble(null, value);
        }

        public void WriteStringArray(string fieldName, IList<string> values)
        {
            if (WriteArrayLength(values)) foreach (string value in values) WriteString(null, value);
        }

        public void WriteDateTimeArray(string fieldName, IList<DateTime> values)
        {
            if (WriteArrayLength(values)) foreach (DateTime value in values) WriteDateTime(null, value);
        }

        public void WriteGuidArray(string fieldName, IList<Uuid> values)
        {
            if (WriteArrayLength(values)) foreach (Uuid value in values) WriteGuid(null, value);
        }

        public void WriteGuidArray(string fieldName, IList<Guid> values)
        {
            if (WriteArrayLength(values)) foreach (Guid value in values) WriteGuid(null, value);
        }

        public void WriteByteStringArray(string fieldName, IList<byte[]> values)
        {
            if (WriteArrayLength(values)) foreach (byte[] value in values) WriteByteString(null, value);
        }

        public void WriteXmlElementArray(string fieldName, IList<XmlString> values)
        {
            if (WriteArrayLength(values)) foreach (XmlString value in values) WriteXmlElement(null, value);
        }

        public void WriteXmlElementArray(string fieldName, IList<XmlElement> values)
        {
            if (WriteArrayLength(values)) foreach (XmlElement value in values) WriteXmlElement(null, value == null ? null : new XmlString(value));
        }

        public void WriteNodeIdArray(string fieldName, IList<NodeId> values)
        {
            if (WriteArrayLength(values)) foreach (NodeId value in values) WriteNodeId(null, value);
        }

        public void WriteExpandedNodeIdArray(string fieldName, IList<ExpandedNodeId> values)
        {
            if (WriteArrayLength(values)) foreach (ExpandedNodeId value in values) WriteExpandedNodeId(null, value);
        }

        public void WriteStatusCodeArray(string fieldName, IList<StatusCode> values)
        {
            if (WriteArrayLength(values)) foreach (StatusCode value in values) WriteStatusCode(null, value);
        }

        public void WriteDiagnosticInfoArray(string fieldName, IList<DiagnosticInfo> values)
        {
            if (WriteArrayLength(values)) foreach (DiagnosticInfo value in values) WriteDiagnosticInfo(null, value);
        }

        public void WriteQualifiedNameArray(string fieldName, IList<QualifiedName> values)
        {
            if (WriteArrayLength(values)) foreach (QualifiedName value in values) WriteQualifiedName(null, value);
        }

        public void WriteLocalizedTextArray(string fieldName, IList<LocalizedText> values)
        {
            if (WriteArrayLength(values)) foreach (LocalizedText value in values) WriteLocalizedText(null, value);
        }

        public void WriteVariantArray(string fieldName, IList<Variant> values)
        {
            if (WriteArrayLength(values)) foreach (Variant value in values) WriteVariant(null, value);
        }

        public void WriteDataValueArray(string fieldName, IList<DataValue> values)
        {
            if (WriteArrayLength(values)) foreach (DataValue value in values) WriteDataValue(null, value);
        }

        public void WriteExtensionObjectArray(string fieldName, IList<ExtensionObject> values)
        {
            if (WriteArrayLength(values)) foreach (ExtensionObject value in values) WriteExtensionObject(null, value);
        }

        public void WriteEncodeableArray(string fieldName, IList<IEncodeable> values, Type systemType)
        {
            if (WriteArrayLength(values)) foreach (IEncodeable value in values) WriteEncodeable(null, value, systemType);
        }

        public void WriteGenericEncodeableArray(string fieldName, IList<GenericEncodeableObject> values, GenericStructureDataType genericType)
        {
            if (WriteArrayLength(values)) foreach (GenericEncodeableObject value in values) WriteGenericEncodeable(null, value, genericType);
        }

        public void WriteEnumeratedArray(string fieldName, Array values, Type systemType)
        {
            if (values == null)
            {
                m_writer.Write(-1);
                return;
            }

            m_writer.Write(values.Length);

            foreach (object value in values)
            {
                m_writer.Write(Convert.ToInt32(value));
            }
        }

        private bool WriteArrayLength<T>(ICollection<T> values)
        {
            if (values == null)
            {
                m_writer.Write(-1);
                return false;
            }

            m_writer.Write(values.Count);
            return true;
        }

        private void WriteExpandedNodeIdAsNodeId(ExpandedNodeId value)
        {
            WriteNodeId(null, ToNodeId(value));
        }

        private NodeId ToNodeId(ExpandedNodeId value)
        {
            if (value == null || value.Identifier == null)
            {
                return NodeId.Null;
            }

            ushort namespaceIndex = value.NamespaceIndex;

            if (!string.IsNullOrEmpty(value.NamespaceUri))
            {
                int index = Context.NamespaceUris != null ? Context.NamespaceUris.IndexOf(value.NamespaceUri) : -1;

                if (index < 0)
                {
                    throw new StatusException(StatusCodes.BadEncodingError, "The namespace " + value.NamespaceUri + " is not in the namespace table.");
                }

                namespaceIndex = (ushort)index;
            }

            return new NodeId(value.IdType, value.Identifier, namespaceIndex);
        }

        private void WriteNodeIdBody(byte flags, IdType idType, object identifier, ushort namespaceIndex)
        {
            switch (idType)
            {
                case IdType.Numeric:
                {
                    uint number = Convert.ToUInt32(identifier);

                    if (namespaceIndex == 0 && number <= byte.MaxValue)
                    {
                        m_writer.Write((byte)(flags | 0x00));
                        m_writer.Write((byte)number);
                    }
                    else if (namespaceIndex <= byte.MaxValue && number <= ushort.MaxValue)
                    {
                        m_writer.Write((byte)(flags | 0x01));
                        m_writer.Write((byte)namespaceIndex);
                        m_writer.Write((ushort)number);
                    }
                    else
                    {
                        m_writer.Write((byte)(flags | 0x02));
                        m_writer.Write(namespaceIndex);
                        m_writer.Write(number);
                    }

                    break;
                }

                case IdType.String:
                {
                    m_writer.Write((byte)(flags | 0x03));
                    m_writer.Write(namespaceIndex);
                    WriteString(null, (string)identifier);
                    break;
                }

                case IdType.Guid:
                {
                    m_writer.Write((byte)(flags | 0x04));
                    m_writer.Write(namespaceIndex);
                    WriteGuid(null, identifier is Uuid uuid ? (Guid)uuid : (Guid)identifier);
                    break;
                }

                case IdType.Opaque:
                {
                    m_writer.Write((byte)(flags | 0x05));
                    m_writer.Write(namespaceIndex);
                    WriteByteString(null, (byte[])identifier);
                    break;
                }
            }
        }
    }
}
