// Stand-in for the OPC UA SDK (NormeTra.UaBase): decoder for the OPC UA binary encoding (OPC 10000-6, 5.2).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NormeTra.UaBase
{
    public class BinaryDecoder : IDecoder, IDisposable
    {
        private const int MaxNestingLevel = 200;
        private static readonly long s_timeBase = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
        private Stream m_stream;
        private BinaryReader m_reader;
        private readonly Stack<string> m_namespaces = new Stack<string>();
        private int m_nestingLevel;

        public BinaryDecoder(byte[] buffer, MessageContext context) : this(buffer, 0, buffer.Length, context)
        {
        }

        public BinaryDecoder(ArraySegment<byte> buffer, MessageContext context) : this(buffer.Array, buffer.Offset, buffer.Count, context)
        {
        }

        public BinaryDecoder(byte[] buffer, int start, int count, MessageContext context) : this(new MemoryStream(buffer, start, count, false), context)
        {
        }

        public BinaryDecoder(Stream stream, MessageContext context)
        {
            m_stream = stream ?? throw new ArgumentNullException(nameof(stream));
            m_reader = new BinaryReader(m_stream, Encoding.UTF8, true);
            Context = context ?? MessageContext.GlobalContext;
        }

        public EncodingType EncodingType
        {
            get { return EncodingType.Binary; }
        }

        public MessageContext Context { get; }

        public int Position
        {
            get { return (int)m_stream.Position; }
        }

        public void Dispose()
        {
            if (m_reader != null)
            {
                m_reader.Dispose();
                m_reader = null;
            }
        }

        public IEncodeable DecodeMessage(Type expectedType)
        {
            NodeId typeId = ReadNodeId(null);
            Type systemType = Context.Factory.GetSystemType(ToExpandedNodeId(typeId), Context.NamespaceUris);

            if (systemType == null)
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode message with type id: " + typeId + ".");
            }

            if (expectedType != null && !expectedType.IsAssignableFrom(systemType))
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Cannot assign message of type " + systemType.Name + " to " + expectedType.Name + ".");
            }

            IEncodeable message = (IEncodeable)Activator.CreateInstance(systemType);
            message.Decode(this);
            return message;
        }

        public void PushNamespace(string namespaceUri)
        {
            m_namespaces.Push(namespaceUri);
        }

        public void PopNamespace()
        {
            m_namespaces.Pop();
        }

        public bool ReadBoolean(string fieldName)
        {
            return Read(1) && m_reader.ReadBoolean();
        }

        public sbyte ReadSByte(string fieldName)
        {
            Read(1);
            return m_reader.ReadSByte();
        }

        public byte ReadByte(string fieldName)
        {
            Read(1);
            return m_reader.ReadByte();
        }

        public short ReadInt16(string fieldName)
        {
            Read(2);
            return m_reader.ReadInt16();
        }

        public ushort ReadUInt16(string fieldName)
        {
            Read(2);
            return m_reader.ReadUInt16();
        }

        public int ReadInt32(string fieldName)
        {
            Read(4);
            return m_reader.ReadInt32();
        }

        public uint ReadUInt32(string fieldName)
        {
            Read(4);
            return m_reader.ReadUInt32();
        }

        public long ReadInt64(string fieldName)
        {
            Read(8);
            return m_reader.ReadInt64();
        }

        public ulong ReadUInt64(string fieldName)
        {
            Read(8);
            return m_reader.ReadUInt64();
        }

        public float ReadFloat(string fieldName)
        {
            Read(4);
            return m_reader.ReadSingle();
        }

        public double ReadDouble(string fieldName)
        {
            Read(8);
            return m_reader.ReadDouble();
        }

        public string ReadString(string fieldName)
        {
            byte[] bytes = ReadByteString(fieldName);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public DateTime ReadDateTime(string fieldName)
        {
            long ticks = ReadInt64(fieldName);

            if (ticks <= 0)
            {
                return DateTime.MinValue;
            }

            if (ticks >= DateTime.MaxValue.Ticks - s_timeBase)
            {
                return DateTime.MaxValue;
            }

            return new DateTime(ticks + s_timeBase, DateTimeKind.Utc);
        }

        public Uuid ReadGuid(string fieldName)
        {
            Read(16);
            return new Uuid(new Guid(m_reader.ReadBytes(16)));
        }

        public byte[] ReadByteString(string fieldName)
        {
            int length = ReadInt32(fieldName);

            if (length < 0)
            {
                return null;
            }

            CheckLength(length);
            return m_reader.ReadBytes(length);
        }

        public XmlString ReadXmlElement(string fieldName)
        {
            byte[] bytes = ReadByteString(fieldName);
            return bytes == null || bytes.Length == 0 ? null : new XmlString(bytes);
        }

        public NodeId ReadNodeId(string fieldName)
        {
            byte encoding = ReadByte(null);
            return ReadNodeIdBody((byte)(encoding & 0x3F));
        }

        public ExpandedNodeId ReadExpandedNodeId(string fieldName)
        {
            byte encoding = ReadByte(null);
            NodeId nodeId = ReadNodeIdBody((byte)(encoding & 0x3F));
            string namespaceUri = (encoding & 0x80) != 0 ? ReadString(null) : null;
            uint serverIndex = (encoding & 0x40) != 0 ? ReadUInt32(null) : 0;

            if (namespaceUri != null)
            {
                return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, namespaceUri, serverIndex);
            }

            return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex, serverIndex);
        }

        public StatusCode ReadStatusCode(string fieldName)
        {
            return new StatusCode(ReadUInt32(fieldName));
        }

        public DiagnosticInfo ReadDiagnosticInfo(string fieldName)
        {
            byte mask = ReadByte(fieldName);

            if (mask == 0)
            {
                return null;
            }

            EnterNesting();

            try
            {
                var value = new DiagnosticInfo();

                if ((mask & 0x01) != 0) value.SymbolicId = ReadInt32(null);
                if ((mask & 0x02) != 0) value.NamespaceUri = ReadInt32(null);
                if ((mask & 0x08) != 0) value.Locale = ReadInt32(null);
                if ((mask & 0x04) != 0) value.LocalizedText = ReadInt32(null);
                if ((mask & 0x10) != 0) value.AdditionalInfo = ReadString(null);
                if ((mask & 0x20) != 0) value.InnerStatusCode = ReadStatusCode(null);
                if ((mask & 0x40) != 0) value.InnerDiagnosticInfo = ReadDiagnosticInfo(null);

                return value;
            }
            finally
            {
                m_nestingLevel--;
            }
        }

        public QualifiedName ReadQualifiedName(string fieldName)
        {
            ushort namespaceIndex = ReadUInt16(null);
            string name = ReadString(null);
            return new QualifiedName(name, namespaceIndex);
        }

        public LocalizedText ReadLocalizedText(string fieldName)
        {
            byte mask = ReadByte(null);
            string locale = (mask & 0x01) != 0 ? ReadString(null) : null;
            string text = (mask & 0x02) != 0 ? ReadString(null) : null;
            return new LocalizedText(locale, text);
        }

        public Variant ReadVariant(string fieldName)
        {
            byte encoding = ReadByte(fieldName);

            if (encoding == 0)
            {
                return Variant.Null;
            }

            var builtInType = (BuiltInType)(encoding & 0x3F);

            if (builtInType > BuiltInType.DiagnosticInfo)
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Invalid built-in type " + (int)builtInType + " in Variant.");
            }

            EnterNesting();

            try
            {
                if ((encoding & 0x80) == 0)
                {
                    object scalar = BuiltInCoder.ReadScalar(this, null, builtInType);
                    return new Variant(scalar, new TypeInfo(builtInType, ValueRanks.Scalar));
                }

                Array array = BuiltInCoder.ReadArray(this, null, builtInType);

                if ((encoding & 0x40) != 0)
                {
                    Int32Collection dimensions = ReadInt32Array(null);
                    int[] dims = dimensions != null ? dimensions.ToArray() : new int[0];
                    long total = 1;

                    foreach (int dim in dims)
                    {
                        total *= dim;
                    }

                    if (dims.Length > 1 && array != null && total == array.Length)
                    {
                        return new Variant(new Matrix(array, builtInType, dims), new TypeInfo(builtInType, dims.Length));
                    }
                }

                return new Variant(array, new TypeInfo(builtInType, ValueRanks.OneDimension));
            }
            finally
            {
                m_nestingLevel--;
            }
        }

        public DataValue ReadDataValue(string fieldName)
        {
            byte mask = ReadByte(fieldName);
            var value = new DataValue();

            if ((mask & 0x01) != 0) value.WrappedValue = ReadVariant(null);
            if ((mask & 0x02) != 0) value.StatusCode = ReadStatusCode(null);
            if ((mask & 0x04) != 0) value.SourceTimestamp = ReadDateTime(null);
            if ((mask & 0x10) != 0) value.SourcePicoseconds = ReadUInt16(null);
            if ((mask & 0x08) != 0) value.ServerTimestamp = ReadDateTime(null);
            if ((mask & 0x20) != 0) value.ServerPicoseconds = ReadUInt16(null);

            return value;
        }

        public ExtensionObject ReadExtensionObject(string fieldName)
        {
            ExpandedNodeId typeId = ToExpandedNodeId(ReadNodeId(null));
            byte encoding = ReadByte(null);

            if (encoding == (byte)ExtensionObjectEncoding.None)
            {
                return new ExtensionObject(typeId);
            }

            if (encoding == (byte)ExtensionObjectEncoding.Xml)
            {
                XmlString xml = ReadXmlElement(null);
                return xml == null ? new ExtensionObject(typeId) : new ExtensionObject(typeId, xml);
            }

            if (encoding != (byte)ExtensionObjectEncoding.Binary)
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Invalid encoding byte " + encoding + " in ExtensionObject.");
            }

            byte[] body = ReadByteString(null) ?? new byte[0];
            Type systemType = Context.Factory.GetSystemType(typeId, Context.NamespaceUris);

            if (systemType != null && typeof(IEncodeable).IsAssignableFrom(systemType))
            {
                EnterNesting();

                try
                {
                    using (var nested = new BinaryDecoder(body, Context))
                    {
                        nested.m_nestingLevel = m_nestingLevel;
                        var encodeable = (IEncodeable)Activator.CreateInstance(systemType);
                        encodeable.Decode(nested);
                        return new ExtensionObject(typeId, encodeable);
                    }
                }
                catch (Exception)
                {
                    // an undecodable body stays available as raw bytes.
                }
                finally
                {
                    m_nestingLevel--;
                }
            }

            return new ExtensionObject(typeId, body);
        }

        public IEncodeable ReadEncodeable(string fieldName, Type systemType)
        {
            if (systemType == null || !typeof(IEncodeable).IsAssignableFrom(systemType))
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode a structure of type " + systemType + ".");
            }

            EnterNesting();

            try
            {
                var encodeable = (IEncodeable)Activator.CreateInstance(systemType);
                encodeable.Decode(this);
                return encodeable;
            }
            finally
            {
                m_nestingLevel--;
            }
        }

        public IEncodeable ReadGenericEncodeable(string fieldName, GenericStructureDataType genericType)
        {
            EnterNesting();

            try
            {
                var value = new GenericEncodeableObject(genericType);
                value.Decode(this);
                return value;
            }
            finally
            {
                m_nestingLevel--;
            }
        }

        public Enum ReadEnumerated(string fieldName, Type enumType)
        {
            return (Enum)Enum.ToObject(enumType, ReadInt32(fieldName));
        }

        public BooleanCollection ReadBooleanArray(string fieldName)
        {
            return ReadArray<BooleanCollection>(() => ReadBoolean(null));
        }

        public SByteCollection ReadSByteArray(string fieldName)
        {
            return ReadArray<SByteCollection>(() => ReadSByte(null));
        }

        public byte[] ReadByteArray(string fieldName)
        {
            return ReadByteString(fieldName);
        }

        public Int16Collection ReadInt16Array(string fieldName)
        {
            return ReadArray<Int16Collection>(() => ReadInt16(null));
        }

        public UInt16Collection ReadUInt16Array(string fieldName)
        {
            return ReadArray<UInt16Collection>(() => ReadUInt16(null));
        }

        public Int32Collection ReadInt32Array(string fieldName)
        {
            return ReadArray<Int32Collection>(() => ReadInt32(null));
        }

        public UInt32Collection ReadUInt32Array(string fieldName)
        {
            return ReadArray<UInt32Collection>(() => ReadUInt32(null));
        }

        public Int64Collection ReadInt64Array(string fieldName)
        {
            return ReadArray<Int64Collection>(() => ReadInt64(null));
        }

        public UInt64Collection ReadUInt64Array(string fieldName)
        {
            return ReadArray<UInt64Collection>(() => ReadUInt64(null));
        }

        public FloatCollection ReadFloatArray(string fieldName)
        {
            return ReadArray<FloatCollection>(() => ReadFloat(null));
        }

        public DoubleCollection ReadDoubleArray(string fieldName)
        {
            return ReadArray<DoubleCollection>(() => ReadDouble(null));
        }

        public StringCollection ReadStringArray(string fieldName)
        {
            return ReadArray<StringCollection>(() => ReadString(null));
        }

        public DateTimeCollection ReadDateTimeArray(string fieldName)
        {
            return ReadArray<DateTimeCollection>(() => ReadDateTime(null));
        }

        public UuidCollection ReadGuidArray(string fieldName)
        {
            return ReadArray<UuidCollection>(() => ReadGuid(null));
        }

        public ByteStringCollection ReadByteStringArray(string fieldName)
        {
            return ReadArray<ByteStringCollection>(() => ReadByteString(null));
        }

        public XmlElementCollection ReadXmlElementArray(string fieldName)
        {
            return ReadArray<XmlElementCollection>(() => ReadXmlElement(null));
        }

        public NodeIdCollection ReadNodeIdArray(string fieldName)
        {
            return ReadArray<NodeIdCollection>(() => ReadNodeId(null));
        }

        public ExpandedNodeIdCollection ReadExpandedNodeIdArray(string fieldName)
        {
            return ReadArray<ExpandedNodeIdCollection>(() => ReadExpandedNodeId(null));
        }

        public StatusCodeCollection ReadStatusCodeArray(string fieldName)
        {
            return ReadArray<StatusCodeCollection>(() => ReadStatusCode(null));
        }

        public DiagnosticInfoCollection ReadDiagnosticInfoArray(string fieldName)
        {
            return ReadArray<DiagnosticInfoCollection>(() => ReadDiagnosticInfo(null));
        }

        public QualifiedNameCollection ReadQualifiedNameArray(string fieldName)
        {
            return ReadArray<QualifiedNameCollection>(() => ReadQualifiedName(null));
        }

        public LocalizedTextCollection ReadLocalizedTextArray(string fieldName)
        {
            return ReadArray<LocalizedTextCollection>(() => ReadLocalizedText(null));
        }

        public VariantCollection ReadVariantArray(string fieldName)
        {
            return ReadArray<VariantCollection>(() => ReadVariant(null));
        }

        public DataValueCollection ReadDataValueArray(string fieldName)
        {
            return ReadArray<DataValueCollection>(() => ReadDataValue(null));
        }

        public ExtensionObjectCollection ReadExtensionObjectArray(string fieldName)
        {
            return ReadArray<ExtensionObjectCollection>(() => ReadExtensionObject(null));
        }

        public Array ReadEncodeableArray(string fieldName, Type systemType)
        {
            int length = ReadArrayLength();

            if (length < 0)
            {
                return null;
            }

            Array values = Array.CreateInstance(systemType, length);

            for (int ii = 0; ii < length; ii++)
            {
                values.SetValue(ReadEncodeable(null, systemType), ii);
            }

            return values;
        }

        public IEncodeable[] ReadGenericEncodeableArray(string fieldName, GenericStructureDataType genericType)
        {
            int length = ReadArrayLength();

            if (length < 0)
            {
                return null;
            }

            var values = new IEncodeable[length];

            for (int ii = 0; ii < length; ii++)
            {
                values[ii] = ReadGenericEncodeable(null, genericType);
            }

            return values;
        }

        private TCollection ReadArray<TCollection>(Func<object> readElement) where TCollection : class, System.Collections.IList, new()
        {
            int length = ReadArrayLength();

            if (length < 0)
            {
                return null;
            }

            var values = new TCollection();

            for (int ii = 0; ii < length; ii++)
            {
                values.Add(readElement());
            }

            return values;
        }

        internal int ReadArrayLength()
        {
            int length = ReadInt32(null);

            if (length >= 0)
            {
                CheckLength(length);
            }

            return length;
        }

        private bool Read(int count)
        {
            if (m_stream.CanSeek && m_stream.Length - m_stream.Position < count)
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Unexpected end of stream.");
            }

            return true;
        }

        private void CheckLength(int length)
        {
            if (m_stream.CanSeek && length > m_stream.Length - m_stream.Position)
            {
                throw new StatusException(StatusCodes.BadDecodingError, "Length " + length + " exceeds the remaining message.");
            }
        }

        private void EnterNesting()
        {
            if (++m_nestingLevel > MaxNestingLevel)
            {
                m_nestingLevel--;
                throw new StatusException(StatusCodes.BadDecodingError, "Maximum nesting level exceeded.");
            }
        }

        private ExpandedNodeId ToExpandedNodeId(NodeId nodeId)
        {
            if (nodeId == null)
            {
                return ExpandedNodeId.Null;
            }

            return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex);
        }

        private NodeId ReadNodeIdBody(byte encoding)
        {
            switch (encoding)
            {
                case 0x00:
                    return new NodeId((uint)ReadByte(null), (ushort)0);
                case 0x01:
                {
                    byte namespaceIndex = ReadByte(null);
                    return new NodeId((uint)ReadUInt16(null), (ushort)namespaceIndex);
                }
                case 0x02:
                {
                    ushort namespaceIndex = ReadUInt16(null);
                    return new NodeId(ReadUInt32(null), namespaceIndex);
                }
                case 0x03:
                {
                    ushort namespaceIndex = ReadUInt16(null);
                    return new NodeId(IdType.String, ReadString(null), namespaceIndex);
                }
                case 0x04:
                {
                    ushort namespaceIndex = ReadUInt16(null);
                    return new NodeId(IdType.Guid, (Guid)ReadGuid(null), namespaceIndex);
                }
                case 0x05:
                {
                    ushort namespaceIndex = ReadUInt16(null);
                    return new NodeId(IdType.Opaque, ReadByteString(null), namespaceIndex);
                }
                default:
                    throw new StatusException(StatusCodes.BadDecodingError, "Invalid NodeId encoding byte " + encoding + ".");
            }
        }
    }
}
