// Stand-in for the OPC UA SDK (NormeTra.UaBase): the PubSub configuration data types and enums (OPC UA Part 14).
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    public enum PubSubState
    {
        Disabled = 0,
        Paused = 1,
        Operational = 2,
        Error = 3
    }

    public enum BrokerTransportQualityOfService
    {
        NotSpecified = 0,
        BestEffort = 1,
        AtLeastOnce = 2,
        AtMostOnce = 3,
        ExactlyOnce = 4
    }

    [Flags]
    public enum DataSetFieldContentMask : uint
    {
        None = 0,
        StatusCode = 1,
        SourceTimestamp = 2,
        ServerTimestamp = 4,
        SourcePicoSeconds = 8,
        ServerPicoSeconds = 16,
        RawData = 32
    }

    [Flags]
    public enum DataSetFieldFlags : ushort
    {
        None = 0,
        PromotedField = 1
    }

    [Flags]
    public enum JsonNetworkMessageContentMask : uint
    {
        None = 0,
        NetworkMessageHeader = 1,
        DataSetMessageHeader = 2,
        SingleDataSetMessage = 4,
        PublisherId = 8,
        DataSetClassId = 16,
        ReplyTo = 32
    }

    [Flags]
    public enum JsonDataSetMessageContentMask : uint
    {
        None = 0,
        DataSetWriterId = 1,
        MetaDataVersion = 2,
        SequenceNumber = 4,
        Timestamp = 8,
        Status = 16
    }

    public class KeyValuePair : IEncodeable, ICloneable
    {
        public QualifiedName Key { get; set; }
        public Variant Value { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.KeyValuePair;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.KeyValuePair_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.KeyValuePair_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteQualifiedName("Key", Key);
            encoder.WriteVariant("Value", Value);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Key = decoder.ReadQualifiedName("Key");
            Value = decoder.ReadVariant("Value");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ConfigurationVersionDataType : IEncodeable, ICloneable
    {
        public uint MajorVersion { get; set; }
        public uint MinorVersion { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ConfigurationVersionDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ConfigurationVersionDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ConfigurationVersionDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("MajorVersion", MajorVersion);
            encoder.WriteUInt32("MinorVersion", MinorVersion);
        }

        public virtual void Decode(IDecoder decoder)
        {
            MajorVersion = decoder.ReadUInt32("MajorVersion");
            MinorVersion = decoder.ReadUInt32("MinorVersion");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class FieldMetaData : IEncodeable, ICloneable
    {
        public FieldMetaData()
        {
            ArrayDimensions = new UInt32Collection();
            Properties = new KeyValuePairCollection();
        }

        public string Name { get; set; }
        public LocalizedText Description { get; set; }
        public DataSetFieldFlags FieldFlags { get; set; }
        public byte BuiltInType { get; set; }
        public NodeId DataType { get; set; }
        public int ValueRank { get; set; }
        public UInt32Collection ArrayDimensions { get; set; }
        public uint MaxStringLength { get; set; }
        public Guid DataSetFieldId { get; set; }
        public KeyValuePairCollection Properties { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.FieldMetaData;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.FieldMetaData_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.FieldMetaData_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("Name", Name);
            encoder.WriteLocalizedText("Description", Description);
            encoder.WriteUInt16("FieldFlags", (ushort)FieldFlags);
            encoder.WriteByte("BuiltInType", BuiltInType);
            encoder.WriteNodeId("DataType", DataType);
            encoder.WriteInt32("ValueRank", ValueRank);
            encoder.WriteUInt32Array("ArrayDimensions", ArrayDimensions);
            encoder.WriteUInt32("MaxStringLength", MaxStringLength);
            encoder.WriteGuid("DataSetFieldId", DataSetFieldId);
            encoder.WriteEncodeableArray("Properties", Properties?.ToArray(), typeof(KeyValuePair));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Name = decoder.ReadString("Name");
            Description = decoder.ReadLocalizedText("Description");
            FieldFlags = (DataSetFieldFlags)decoder.ReadUInt16("FieldFlags");
            BuiltInType = decoder.ReadByte("BuiltInType");
            DataType = decoder.ReadNodeId("DataType");
            ValueRank = decoder.ReadInt32("ValueRank");
            ArrayDimensions = decoder.ReadUInt32Array("ArrayDimensions");
            MaxStringLength = decoder.ReadUInt32("MaxStringLength");
            DataSetFieldId = (Guid)decoder.ReadGuid("DataSetFieldId");
            Properties = (KeyValuePair[])decoder.ReadEncodeableArray("Properties", typeof(KeyValuePair));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class FieldMetaDataCollection : CloneableList<FieldMetaData>
    {
        public FieldMetaDataCollection() { }

        public FieldMetaDataCollection(IEnumerable<FieldMetaData> collection) : base(collection) { }

        public static implicit operator FieldMetaDataCollection(FieldMetaData[] values) => values != null ? new FieldMetaDataCollection(values) : new FieldMetaDataCollection();
    }

    public class DataSetMetaDataType : IEncodeable, ICloneable
    {
        public DataSetMetaDataType()
        {
            Namespaces = new StringCollection();
            StructureDataTypes = new StructureDescriptionCollection();
            EnumDataTypes = new EnumDescriptionCollection();
            SimpleDataTypes = new SimpleTypeDescriptionCollection();
            Fields = new FieldMetaDataCollection();
            ConfigurationVersion = new ConfigurationVersionDataType();
        }

        public StringCollection Namespaces { get; set; }
        public StructureDescriptionCollection StructureDataTypes { get; set; }
        public EnumDescriptionCollection EnumDataTypes { get; set; }
        public SimpleTypeDescriptionCollection SimpleDataTypes { get; set; }
        public string Name { get; set; }
        public LocalizedText Description { get; set; }
        public FieldMetaDataCollection Fields { get; set; }
        public Guid DataSetClassId { get; set; }
        public ConfigurationVersionDataType ConfigurationVersion { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.DataSetMetaDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DataSetMetaDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DataSetMetaDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStringArray("Namespaces", Namespaces);
            encoder.WriteEncodeableArray("StructureDataTypes", StructureDataTypes?.ToArray(), typeof(StructureDescription));
            encoder.WriteEncodeableArray("EnumDataTypes", EnumDataTypes?.ToArray(), typeof(EnumDescription));
            encoder.WriteEncodeableArray("SimpleDataTypes", SimpleDataTypes?.ToArray(), typeof(SimpleTypeDescription));
            encoder.WriteString("Name", Name);
            encoder.WriteLocalizedText("Description", Description);
            encoder.WriteEncodeableArray("Fields", Fields?.ToArray(), typeof(FieldMetaData));
            encoder.WriteGuid("DataSetClassId", DataSetClassId);
            encoder.WriteEncodeable("ConfigurationVersion", ConfigurationVersion, typeof(ConfigurationVersionDataType));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Namespaces = decoder.ReadStringArray("Namespaces");
            StructureDataTypes = (StructureDescription[])decoder.ReadEncodeableArray("StructureDataTypes", typeof(StructureDescription));
            EnumDataTypes = (EnumDescription[])decoder.ReadEncodeableArray("EnumDataTypes", typeof(EnumDescription));
            SimpleDataTypes = (SimpleTypeDescription[])decoder.ReadEncodeableArray("SimpleDataTypes", typeof(SimpleTypeDescription));
            Name = decoder.ReadString("Name");
            Description = decoder.ReadLocalizedText("Description");
            Fields = (FieldMetaData[])decoder.ReadEncodeableArray("Fields", typeof(FieldMetaData));
            DataSetClassId = (Guid)decoder.ReadGuid("DataSetClassId");
            ConfigurationVersion = (ConfigurationVersionDataType)decoder.ReadEncodeable("ConfigurationVersion", typeof(ConfigurationVersionDataType));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class PublishedDataSetSourceDataType : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.PublishedDataSetSourceDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedDataSetSourceDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PublishedDataSetSourceDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class PublishedVariableDataType : IEncodeable, ICloneable
    {
        public PublishedVariableDataType()
        {
            MetaDataProperties = new QualifiedNameCollection();
        }

        public NodeId PublishedVariable { get; set; }
        public uint AttributeId { get; set; }
        public double SamplingIntervalHint { get; set; }
        public uint DeadbandType { get; set; }
        public double DeadbandValue { get; set; }
        public string IndexRange { get; set; }
        public Variant SubstituteValue { get; set; }
        public QualifiedNameCollection MetaDataProperties { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.PublishedVariableDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedVariableDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PublishedVariableDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteNodeId("PublishedVariable", PublishedVariable);
            encoder.WriteUInt32("AttributeId", AttributeId);
            encoder.WriteDouble("SamplingIntervalHint", SamplingIntervalHint);
            encoder.WriteUInt32("DeadbandType", DeadbandType);
            encoder.WriteDouble("DeadbandValue", DeadbandValue);
            encoder.WriteString("IndexRange", IndexRange);
            encoder.WriteVariant("SubstituteValue", SubstituteValue);
            encoder.WriteQualifiedNameArray("MetaDataProperties", MetaDataProperties);
        }

        public virtual void Decode(IDecoder decoder)
        {
            PublishedVariable = decoder.ReadNodeId("PublishedVariable");
            AttributeId = decoder.ReadUInt32("AttributeId");
            SamplingIntervalHint = decoder.ReadDouble("SamplingIntervalHint");
            DeadbandType = decoder.ReadUInt32("DeadbandType");
            DeadbandValue = decoder.ReadDouble("DeadbandValue");
            IndexRange = decoder.ReadString("IndexRange");
            SubstituteValue = decoder.ReadVariant("SubstituteValue");
            MetaDataProperties = decoder.ReadQualifiedNameArray("MetaDataProperties");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class PublishedVariableDataTypeCollection : CloneableList<PublishedVariableDataType>
    {
        public PublishedVariableDataTypeCollection() { }

        public PublishedVariableDataTypeCollection(IEnumerable<PublishedVariableDataType> collection) : base(collection) { }

        public static implicit operator PublishedVariableDataTypeCollection(PublishedVariableDataType[] values) => values != null ? new PublishedVariableDataTypeCollection(values) : new PublishedVariableDataTypeCollection();
    }

    public class PublishedDataItemsDataType : PublishedDataSetSourceDataType
    {
        public PublishedDataItemsDataType()
        {
            PublishedData = new PublishedVariableDataTypeCollection();
        }

        public PublishedVariableDataTypeCollection PublishedData { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.PublishedDataItemsDataType;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedDataItemsDataType_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.PublishedDataItemsDataType_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEncodeableArray("PublishedData", PublishedData?.ToArray(), typeof(PublishedVariableDataType));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            PublishedData = (PublishedVariableDataType[])decoder.ReadEncodeableArray("PublishedData", typeof(PublishedVariableDataType));
        }
    }

    public class PublishedEventsDataType : PublishedDataSetSourceDataType
    {
        public PublishedEventsDataType()
        {
            SelectedFields = new SimpleAttributeOperandCollection();
            Filter = new ContentFilter();
        }

        public NodeId EventNotifier { get; set; }
        public SimpleAttributeOperandCollection SelectedFields { get; set; }
        public ContentFilter Filter { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.PublishedEventsDataType;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedEventsDataType_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.PublishedEventsDataType_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteNodeId("EventNotifier", EventNotifier);
            encoder.WriteEncodeableArray("SelectedFields", SelectedFields?.ToArray(), typeof(SimpleAttributeOperand));
            encoder.WriteEncodeable("Filter", Filter, typeof(ContentFilter));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            EventNotifier = decoder.ReadNodeId("EventNotifier");
            SelectedFields = (SimpleAttributeOperand[])decoder.ReadEncodeableArray("SelectedFields", typeof(SimpleAttributeOperand));
            Filter = (ContentFilter)decoder.ReadEncodeable("Filter", typeof(ContentFilter));
        }
    }

    public class PublishedDataSetDataType : IEncodeable, ICloneable
    {
        public PublishedDataSetDataType()
        {
            DataSetFolder = new StringCollection();
            DataSetMetaData = new DataSetMetaDataType();
            ExtensionFields = new KeyValuePairCollection();
        }

        public string Name { get; set; }
        public StringCollection DataSetFolder { get; set; }
        public DataSetMetaDataType DataSetMetaData { get; set; }
        public KeyValuePairCollection ExtensionFields { get; set; }
        public ExtensionObject DataSetSource { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.PublishedDataSetDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedDataSetDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PublishedDataSetDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("Name", Name);
            encoder.WriteStringArray("DataSetFolder", DataSetFolder);
            encoder.WriteEncodeable("DataSetMetaData", DataSetMetaData, typeof(DataSetMetaDataType));
            encoder.WriteEncodeableArray("ExtensionFields", ExtensionFields?.ToArray(), typeof(KeyValuePair));
            encoder.WriteExtensionObject("DataSetSource", DataSetSource);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Name = decoder.ReadString("Name");
            DataSetFolder = decoder.ReadStringArray("DataSetFolder");
            DataSetMetaData = (DataSetMetaDataType)decoder.ReadEncodeable("DataSetMetaData", typeof(DataSetMetaDataType));
            ExtensionFields = (KeyValuePair[])decoder.ReadEncodeableArray("ExtensionFields", typeof(KeyValuePair));
            DataSetSource = decoder.ReadExtensionObject("DataSetSource");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class PublishedDataSetDataTypeCollection : CloneableList<PublishedDataSetDataType>
    {
        public PublishedDataSetDataTypeCollection() { }

        public PublishedDataSetDataTypeCollection(IEnumerable<PublishedDataSetDataType> collection) : base(collection) { }

        public static implicit operator PublishedDataSetDataTypeCollection(PublishedDataSetDataType[] values) => values != null ? new PublishedDataSetDataTypeCollection(values) : new PublishedDataSetDataTypeCollection();
    }

    public class DataSetWriterDataType : IEncodeable, ICloneable
    {
        public DataSetWriterDataType()
        {
            DataSetWriterProperties = new KeyValuePairCollection();
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public ushort DataSetWriterId { get; set; }
        public DataSetFieldContentMask DataSetFieldContentMask { get; set; }
        public uint KeyFrameCount { get; set; }
        public string DataSetName { get; set; }
        public KeyValuePairCollection DataSetWriterProperties { get; set; }
        public ExtensionObject TransportSettings { get; set; }
        public ExtensionObject MessageSettings { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.DataSetWriterDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.DataSetWriterDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.DataSetWriterDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("Name", Name);
            encoder.WriteBoolean("Enabled", Enabled);
            encoder.WriteUInt16("DataSetWriterId", DataSetWriterId);
            encoder.WriteUInt32("DataSetFieldContentMask", (uint)DataSetFieldContentMask);
            encoder.WriteUInt32("KeyFrameCount", KeyFrameCount);
            encoder.WriteString("DataSetName", DataSetName);
            encoder.WriteEncodeableArray("DataSetWriterProperties", DataSetWriterProperties?.ToArray(), typeof(KeyValuePair));
            encoder.WriteExtensionObject("TransportSettings", TransportSettings);
            encoder.WriteExtensionObject("MessageSettings", MessageSettings);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Name = decoder.ReadString("Name");
            Enabled = decoder.ReadBoolean("Enabled");
            DataSetWriterId = decoder.ReadUInt16("DataSetWriterId");
            DataSetFieldContentMask = (DataSetFieldContentMask)decoder.ReadUInt32("DataSetFieldContentMask");
            KeyFrameCount = decoder.ReadUInt32("KeyFrameCount");
            DataSetName = decoder.ReadString("DataSetName");
            DataSetWriterProperties = (KeyValuePair[])decoder.ReadEncodeableArray("DataSetWriterProperties", typeof(KeyValuePair));
            TransportSettings = decoder.ReadExtensionObject("TransportSettings");
            MessageSettings = decoder.ReadExtensionObject("MessageSettings");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class DataSetWriterDataTypeCollection : CloneableList<DataSetWriterDataType>
    {
        public DataSetWriterDataTypeCollection() { }

        public DataSetWriterDataTypeCollection(IEnumerable<DataSetWriterDataType> collection) : base(collection) { }

        public static implicit operator DataSetWriterDataTypeCollection(DataSetWriterDataType[] values) => values != null ? new DataSetWriterDataTypeCollection(values) : new DataSetWriterDataTypeCollection();
    }

    public class PubSubGroupDataType : IEncodeable, ICloneable
    {
        public PubSubGroupDataType()
        {
            SecurityKeyServices = new EndpointDescriptionCollection();
            GroupProperties = new KeyValuePairCollection();
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public MessageSecurityMode SecurityMode { get; set; }
        public string SecurityGroupId { get; set; }
        public EndpointDescriptionCollection SecurityKeyServices { get; set; }
        public uint MaxNetworkMessageSize { get; set; }
        public KeyValuePairCollection GroupProperties { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.PubSubGroupDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PubSubGroupDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PubSubGroupDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("Name", Name);
            encoder.WriteBoolean("Enabled", Enabled);
            encoder.WriteEnumerated("SecurityMode", SecurityMode);
            encoder.WriteString("SecurityGroupId", SecurityGroupId);
            encoder.WriteEncodeableArray("SecurityKeyServices", SecurityKeyServices?.ToArray(), typeof(EndpointDescription));
            encoder.WriteUInt32("MaxNetworkMessageSize", MaxNetworkMessageSize);
            encoder.WriteEncodeableArray("GroupProperties", GroupProperties?.ToArray(), typeof(KeyValuePair));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Name = decoder.ReadString("Name");
            Enabled = decoder.ReadBoolean("Enabled");
            SecurityMode = (MessageSecurityMode)decoder.ReadEnumerated("SecurityMode", typeof(MessageSecurityMode));
            SecurityGroupId = decoder.ReadString("SecurityGroupId");
            SecurityKeyServices = (EndpointDescription[])decoder.ReadEncodeableArray("SecurityKeyServices", typeof(EndpointDescription));
            MaxNetworkMessageSize = decoder.ReadUInt32("MaxNetworkMessageSize");
            GroupProperties = (KeyValuePair[])decoder.ReadEncodeableArray("GroupProperties", typeof(KeyValuePair));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class WriterGroupDataType : PubSubGroupDataType
    {
        public WriterGroupDataType()
        {
            LocaleIds = new StringCollection();
            DataSetWriters = new DataSetWriterDataTypeCollection();
        }

        public ushort WriterGroupId { get; set; }
        public double PublishingInterval { get; set; }
        public double KeepAliveTime { get; set; }
        public byte Priority { get; set; }
        public StringCollection LocaleIds { get; set; }
        public string HeaderLayoutUri { get; set; }
        public ExtensionObject TransportSettings { get; set; }
        public ExtensionObject MessageSettings { get; set; }
        public DataSetWriterDataTypeCollection DataSetWriters { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.WriterGroupDataType;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.WriterGroupDataType_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.WriterGroupDataType_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteUInt16("WriterGroupId", WriterGroupId);
            encoder.WriteDouble("PublishingInterval", PublishingInterval);
            encoder.WriteDouble("KeepAliveTime", KeepAliveTime);
            encoder.WriteByte("Priority", Priority);
            encoder.WriteStringArray("LocaleIds", LocaleIds);
            encoder.WriteString("HeaderLayoutUri", HeaderLayoutUri);
            encoder.WriteExtensionObject("TransportSettings", TransportSettings);
            encoder.WriteExtensionObject("MessageSettings", MessageSettings);
            encoder.WriteEncodeableArray("DataSetWriters", DataSetWriters?.ToArray(), typeof(DataSetWriterDataType));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            WriterGroupId = decoder.ReadUInt16("WriterGroupId");
            PublishingInterval = decoder.ReadDouble("PublishingInterval");
            KeepAliveTime = decoder.ReadDouble("KeepAliveTime");
            Priority = decoder.ReadByte("Priority");
            LocaleIds = decoder.ReadStringArray("LocaleIds");
            HeaderLayoutUri = decoder.ReadString("HeaderLayoutUri");
            TransportSettings = decoder.ReadExtensionObject("TransportSettings");
            MessageSettings = decoder.ReadExtensionObject("MessageSettings");
            DataSetWriters = (DataSetWriterDataType[])decoder.ReadEncodeableArray("DataSetWriters", typeof(DataSetWriterDataType));
        }
    }


    public class WriterGroupDataTypeCollection : CloneableList<WriterGroupDataType>
    {
        public WriterGroupDataTypeCollection() { }

        public WriterGroupDataTypeCollection(IEnumerable<WriterGroupDataType> collection) : base(collection) { }

        public static implicit operator WriterGroupDataTypeCollection(WriterGroupDataType[] values) => values != null ? new WriterGroupDataTypeCollection(values) : new WriterGroupDataTypeCollection();
    }

    /// <summary>
    /// Unlike the OPC UA ReaderGroupDataType, whose fields end with a DataSetReaders array after
    /// MessageSettings, this stub has no DataSetReaders member, so Encode and Decode stop after
    /// MessageSettings.
    /// </summary>
    public class ReaderGroupDataType : PubSubGroupDataType
    {
        public ExtensionObject TransportSettings { get; set; }
        public ExtensionObject MessageSettings { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.ReaderGroupDataType;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.ReaderGroupDataType_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.ReaderGroupDataType_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteExtensionObject("TransportSettings", TransportSettings);
            encoder.WriteExtensionObject("MessageSettings", MessageSettings);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            TransportSettings = decoder.ReadExtensionObject("TransportSettings");
            MessageSettings = decoder.ReadExtensionObject("MessageSettings");
        }
    }


    public class ReaderGroupDataTypeCollection : CloneableList<ReaderGroupDataType>
    {
        public ReaderGroupDataTypeCollection() { }

        public ReaderGroupDataTypeCollection(IEnumerable<ReaderGroupDataType> collection) : base(collection) { }

        public static implicit operator ReaderGroupDataTypeCollection(ReaderGroupDataType[] values) => values != null ? new ReaderGroupDataTypeCollection(values) : new ReaderGroupDataTypeCollection();
    }

    public class PubSubConnectionDataType : IEncodeable, ICloneable
    {
        public PubSubConnectionDataType()
        {
            ConnectionProperties = new KeyValuePairCollection();
            WriterGroups = new WriterGroupDataTypeCollection();
            ReaderGroups = new ReaderGroupDataTypeCollection();
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public Variant PublisherId { get; set; }
        public string TransportProfileUri { get; set; }
        public ExtensionObject Address { get; set; }
        public KeyValuePairCollection ConnectionProperties { get; set; }
        public ExtensionObject TransportSettings { get; set; }
        public WriterGroupDataTypeCollection WriterGroups { get; set; }
        public ReaderGroupDataTypeCollection ReaderGroups { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.PubSubConnectionDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PubSubConnectionDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PubSubConnectionDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("Name", Name);
            encoder.WriteBoolean("Enabled", Enabled);
            encoder.WriteVariant("PublisherId", PublisherId);
            encoder.WriteString("TransportProfileUri", TransportProfileUri);
            encoder.WriteExtensionObject("Address", Address);
            encoder.WriteEncodeableArray("ConnectionProperties", ConnectionProperties?.ToArray(), typeof(KeyValuePair));
            encoder.WriteExtensionObject("TransportSettings", TransportSettings);
            encoder.WriteEncodeableArray("WriterGroups", WriterGroups?.ToArray(), typeof(WriterGroupDataType));
            encoder.WriteEncodeableArray("ReaderGroups", ReaderGroups?.ToArray(), typeof(ReaderGroupDataType));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Name = decoder.ReadString("Name");
            Enabled = decoder.ReadBoolean("Enabled");
            PublisherId = decoder.ReadVariant("PublisherId");
            TransportProfileUri = decoder.ReadString("TransportProfileUri");
            Address = decoder.ReadExtensionObject("Address");
            ConnectionProperties = (KeyValuePair[])decoder.ReadEncodeableArray("ConnectionProperties", typeof(KeyValuePair));
            TransportSettings = decoder.ReadExtensionObject("TransportSettings");
            WriterGroups = (WriterGroupDataType[])decoder.ReadEncodeableArray("WriterGroups", typeof(WriterGroupDataType));
            ReaderGroups = (ReaderGroupDataType[])decoder.ReadEncodeableArray("ReaderGroups", typeof(ReaderGroupDataType));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }


    public class PubSubConnectionDataTypeCollection : CloneableList<PubSubConnectionDataType>
    {
        public PubSubConnectionDataTypeCollection() { }

        public PubSubConnectionDataTypeCollection(IEnumerable<PubSubConnectionDataType> collection) : base(collection) { }

        public static implicit operator PubSubConnectionDataTypeCollection(PubSubConnectionDataType[] values) => values != null ? new PubSubConnectionDataTypeCollection(values) : new PubSubConnectionDataTypeCollection();
    }

    public class PubSubConfigurationDataType : IEncodeable, ICloneable
    {
        public PubSubConfigurationDataType()
        {
            PublishedDataSets = new PublishedDataSetDataTypeCollection();
            Connections = new PubSubConnectionDataTypeCollection();
        }

        public PublishedDataSetDataTypeCollection PublishedDataSets { get; set; }
        public PubSubConnectionDataTypeCollection Connections { get; set; }
        public bool Enabled { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.PubSubConfigurationDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PubSubConfigurationDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PubSubConfigurationDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeableArray("PublishedDataSets", PublishedDataSets?.ToArray(), typeof(PublishedDataSetDataType));
            encoder.WriteEncodeableArray("Connections", Connections?.ToArray(), typeof(PubSubConnectionDataType));
            encoder.WriteBoolean("Enabled", Enabled);
        }

        public virtual void Decode(IDecoder decoder)
        {
            PublishedDataSets = (PublishedDataSetDataType[])decoder.ReadEncodeableArray("PublishedDataSets", typeof(PublishedDataSetDataType));
            Connections = (PubSubConnectionDataType[])decoder.ReadEncodeableArray("Connections", typeof(PubSubConnectionDataType));
            Enabled = decoder.ReadBoolean("Enabled");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class NetworkAddressDataType : IEncodeable, ICloneable
    {
        public string NetworkInterface { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.NetworkAddressDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.NetworkAddressDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.NetworkAddressDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("NetworkInterface", NetworkInterface);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NetworkInterface = decoder.ReadString("NetworkInterface");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class NetworkAddressUrlDataType : NetworkAddressDataType
    {
        public string Url { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.NetworkAddressUrlDataType;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.NetworkAddressUrlDataType_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.NetworkAddressUrlDataType_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteString("Url", Url);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            Url = decoder.ReadString("Url");
        }
    }

    public class BrokerConnectionTransportDataType : IEncodeable, ICloneable
    {
        public string ResourceUri { get; set; }
        public string AuthenticationProfileUri { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrokerConnectionTransportDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrokerConnectionTransportDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrokerConnectionTransportDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("ResourceUri", ResourceUri);
            encoder.WriteString("AuthenticationProfileUri", AuthenticationProfileUri);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ResourceUri = decoder.ReadString("ResourceUri");
            AuthenticationProfileUri = decoder.ReadString("AuthenticationProfileUri");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrokerWriterGroupTransportDataType : IEncodeable, ICloneable
    {
        public string QueueName { get; set; }
        public string ResourceUri { get; set; }
        public string AuthenticationProfileUri { get; set; }
        public BrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrokerWriterGroupTransportDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrokerWriterGroupTransportDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrokerWriterGroupTransportDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("QueueName", QueueName);
            encoder.WriteString("ResourceUri", ResourceUri);
            encoder.WriteString("AuthenticationProfileUri", AuthenticationProfileUri);
            encoder.WriteEnumerated("RequestedDeliveryGuarantee", RequestedDeliveryGuarantee);
        }

        public virtual void Decode(IDecoder decoder)
        {
            QueueName = decoder.ReadString("QueueName");
            ResourceUri = decoder.ReadString("ResourceUri");
            AuthenticationProfileUri = decoder.ReadString("AuthenticationProfileUri");
            RequestedDeliveryGuarantee = (BrokerTransportQualityOfService)decoder.ReadEnumerated("RequestedDeliveryGuarantee", typeof(BrokerTransportQualityOfService));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BrokerDataSetWriterTransportDataType : IEncodeable, ICloneable
    {
        public string QueueName { get; set; }
        public string ResourceUri { get; set; }
        public string AuthenticationProfileUri { get; set; }
        public BrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }
        public string MetaDataQueueName { get; set; }
        public double MetaDataUpdateTime { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.BrokerDataSetWriterTransportDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BrokerDataSetWriterTransportDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BrokerDataSetWriterTransportDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("QueueName", QueueName);
            encoder.WriteString("ResourceUri", ResourceUri);
            encoder.WriteString("AuthenticationProfileUri", AuthenticationProfileUri);
            encoder.WriteEnumerated("RequestedDeliveryGuarantee", RequestedDeliveryGuarantee);
            encoder.WriteString("MetaDataQueueName", MetaDataQueueName);
            encoder.WriteDouble("MetaDataUpdateTime", MetaDataUpdateTime);
        }

        public virtual void Decode(IDecoder decoder)
        {
            QueueName = decoder.ReadString("QueueName");
            ResourceUri = decoder.ReadString("ResourceUri");
            AuthenticationProfileUri = decoder.ReadString("AuthenticationProfileUri");
            RequestedDeliveryGuarantee = (BrokerTransportQualityOfService)decoder.ReadEnumerated("RequestedDeliveryGuarantee", typeof(BrokerTransportQualityOfService));
            MetaDataQueueName = decoder.ReadString("MetaDataQueueName");
            MetaDataUpdateTime = decoder.ReadDouble("MetaDataUpdateTime");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class JsonWriterGroupMessageDataType : IEncodeable, ICloneable
    {
        public JsonNetworkMessageContentMask NetworkMessageContentMask { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.JsonWriterGroupMessageDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.JsonWriterGroupMessageDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.JsonWriterGroupMessageDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("NetworkMessageContentMask", (uint)NetworkMessageContentMask);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NetworkMessageContentMask = (JsonNetworkMessageContentMask)decoder.ReadUInt32("NetworkMessageContentMask");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class JsonDataSetWriterMessageDataType : IEncodeable, ICloneable
    {
        public JsonDataSetMessageContentMask DataSetMessageContentMask { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.JsonDataSetWriterMessageDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.JsonDataSetWriterMessageDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.JsonDataSetWriterMessageDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteUInt32("DataSetMessageContentMask", (uint)DataSetMessageContentMask);
        }

        public virtual void Decode(IDecoder decoder)
        {
            DataSetMessageContentMask = (JsonDataSetMessageContentMask)decoder.ReadUInt32("DataSetMessageContentMask");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
