using NormeTra.UaBase;
using System;
using System.Runtime.Serialization;

namespace Landalia.UaLandaliaManagement
{
    #region PublishedTriggeredFilesDataType Class

    /// <summary>
    /// Generated class for the PublishedTriggeredFilesDataType data type.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class PublishedTriggeredFilesDataType : PublishedDataSetSourceDataType
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedTriggeredFilesDataType"/> class.
        /// </summary>
        public PublishedTriggeredFilesDataType()
        {
            Initialize();
        }

        /// <summary>
        /// Called when the object is created during deserialization.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        private void Initialize(System.Runtime.Serialization.StreamingContext context)
        {
            Initialize();
        }

        /// <summary>
        /// Sets all fields for the object to their default value.
        /// </summary>
        private void Initialize()
        {
            m_StateMachineId = null;
            m_TriggerMethodId = null;
            m_InputArguments = new VariantCollection();
            m_HashAlgorithm = null;
            m_CompressStrategy = CompressionStrategy.None;
            m_ChunkSize = 0;
            m_TriggerInterval = 0;
            m_RetryCount = 0;
            m_RetryDelay = 0;
            m_DeleteAfterTransfer = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the StateMachineId.
        /// </summary>
        [DataMember(Name = "StateMachineId", IsRequired = false, Order = 1)]
        public NodeId StateMachineId
        {
            get { return m_StateMachineId; }
            set { m_StateMachineId = value; }
        }

        /// <summary>
        /// Gets or sets the TriggerMethodId.
        /// </summary>
        [DataMember(Name = "TriggerMethodId", IsRequired = false, Order = 2)]
        public NodeId TriggerMethodId
        {
            get { return m_TriggerMethodId; }
            set { m_TriggerMethodId = value; }
        }

        /// <summary>
        /// Gets or sets the InputArguments.
        /// </summary>
        [DataMember(Name = "InputArguments", IsRequired = false, Order = 3)]
        public VariantCollection InputArguments
        {
            get { return m_InputArguments; }
            set
            {
                m_InputArguments = value;
                if (value == null)
                {
                    m_InputArguments = new VariantCollection();
                }
            }
        }

        /// <summary>
        /// Gets or sets the HashAlgorithm.
        /// </summary>
        [DataMember(Name = "HashAlgorithm", IsRequired = false, Order = 4)]
        public string HashAlgorithm
        {
            get { return m_HashAlgorithm; }
            set { m_HashAlgorithm = value; }
        }

        /// <summary>
        /// Gets or sets the CompressStrategy.
        /// </summary>
        [DataMember(Name = "CompressStrategy", IsRequired = false, Order = 5)]
        public CompressionStrategy CompressStrategy
        {
            get { return m_CompressStrategy; }
            set { m_CompressStrategy = value; }
        }

        /// <summary>
        /// Gets or sets the ChunkSize.
        /// </summary>
        [DataMember(Name = "ChunkSize", IsRequired = false, Order = 6)]
        public int ChunkSize
        {
            get { return m_ChunkSize; }
            set { m_ChunkSize = value; }
        }

        /// <summary>
        /// Gets or sets the TriggerInterval.
        /// </summary>
        [DataMember(Name = "TriggerInterval", IsRequired = false, Order = 7)]
        public double TriggerInterval
        {
            get { return m_TriggerInterval; }
            set { m_TriggerInterval = value; }
        }

        /// <summary>
        /// Gets or sets the RetryCount.
        /// </summary>
        [DataMember(Name = "RetryCount", IsRequired = false, Order = 8)]
        public int RetryCount
        {
            get { return m_RetryCount; }
            set { m_RetryCount = value; }
        }

        /// <summary>
        /// Gets or sets the RetryDelay.
        /// </summary>
        [DataMember(Name = "RetryDelay", IsRequired = false, Order = 9)]
        public double RetryDelay
        {
            get { return m_RetryDelay; }
            set { m_RetryDelay = value; }
        }

        /// <summary>
        /// Gets or sets the DeleteAfterTransfer.
        /// </summary>
        [DataMember(Name = "DeleteAfterTransfer", IsRequired = false, Order = 10)]
        public bool DeleteAfterTransfer
        {
            get { return m_DeleteAfterTransfer; }
            set { m_DeleteAfterTransfer = value; }
        }
        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Gets the type ID.
        /// </summary>
        /// <value>The type ID.</value>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.PublishedTriggeredFilesDataType; }
        }

        /// <summary>
        /// Gets the binary encoding ID.
        /// </summary>
        /// <value>The binary encoding ID.</value>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.PublishedTriggeredFilesDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the XML encoding ID.
        /// </summary>
        /// <value>The XML encoding ID.</value>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.PublishedTriggeredFilesDataType_Encoding_DefaultXml; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Encodes the object using the specified encoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteNodeId("StateMachineId", StateMachineId);
            encoder.WriteNodeId("TriggerMethodId", TriggerMethodId);
            encoder.WriteVariantArray("InputArguments", InputArguments);
            encoder.WriteString("HashAlgorithm", HashAlgorithm);
            encoder.WriteEnumerated("CompressStrategy", CompressStrategy);
            encoder.WriteInt32("ChunkSize", ChunkSize);
            encoder.WriteDouble("TriggerInterval", TriggerInterval);
            encoder.WriteInt32("RetryCount", RetryCount);
            encoder.WriteDouble("RetryDelay", RetryDelay);
            encoder.WriteBoolean("DeleteAfterTransfer", DeleteAfterTransfer);
            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object using the specified decoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            StateMachineId = decoder.ReadNodeId("StateMachineId");
            TriggerMethodId = decoder.ReadNodeId("TriggerMethodId");
            InputArguments = decoder.ReadVariantArray("InputArguments");
            HashAlgorithm = decoder.ReadString("HashAlgorithm");
            CompressStrategy = (CompressionStrategy)decoder.ReadEnumerated("CompressStrategy", typeof(CompressionStrategy));
            ChunkSize = decoder.ReadInt32("ChunkSize");
            TriggerInterval = decoder.ReadDouble("TriggerInterval");
            RetryCount = decoder.ReadInt32("RetryCount");
            RetryDelay = decoder.ReadDouble("RetryDelay");
            DeleteAfterTransfer = decoder.ReadBoolean("DeleteAfterTransfer");
            decoder.PopNamespace();
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            PublishedTriggeredFilesDataType value = encodeable as PublishedTriggeredFilesDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_StateMachineId, value.m_StateMachineId) ||
                !TypeUtils.IsEqual(m_TriggerMethodId, value.m_TriggerMethodId) ||
                !TypeUtils.IsEqual(m_InputArguments, value.m_InputArguments) ||
                !TypeUtils.IsEqual(m_HashAlgorithm, value.m_HashAlgorithm) ||
                !TypeUtils.IsEqual(m_CompressStrategy, value.m_CompressStrategy) ||
                !TypeUtils.IsEqual(m_ChunkSize, value.m_ChunkSize) ||
                !TypeUtils.IsEqual(m_TriggerInterval, value.m_TriggerInterval) ||
                !TypeUtils.IsEqual(m_RetryCount, value.m_RetryCount) ||
                !TypeUtils.IsEqual(m_RetryDelay, value.m_RetryDelay) ||
                !TypeUtils.IsEqual(m_DeleteAfterTransfer, value.m_DeleteAfterTransfer))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            PublishedTriggeredFilesDataType clone = (PublishedTriggeredFilesDataType)base.Clone();
            clone.m_StateMachineId = (NodeId)TypeUtils.Clone(m_StateMachineId);
            clone.m_TriggerMethodId = (NodeId)TypeUtils.Clone(m_TriggerMethodId);
            clone.m_InputArguments = (VariantCollection)TypeUtils.Clone(m_InputArguments);
            clone.m_HashAlgorithm = (string)TypeUtils.Clone(m_HashAlgorithm);
            clone.m_CompressStrategy = (CompressionStrategy)TypeUtils.Clone(m_CompressStrategy);
            clone.m_ChunkSize = (int)TypeUtils.Clone(m_ChunkSize);
            clone.m_TriggerInterval = (double)TypeUtils.Clone(m_TriggerInterval);
            clone.m_RetryCount = (int)TypeUtils.Clone(m_RetryCount);
            clone.m_RetryDelay = (double)TypeUtils.Clone(m_RetryDelay);
            clone.m_DeleteAfterTransfer = (bool)TypeUtils.Clone(m_DeleteAfterTransfer);
            return clone;
        }
        #endregion

        #region Private Fields
        private NodeId m_StateMachineId;
        private NodeId m_TriggerMethodId;
        private VariantCollection m_InputArguments;
        private string m_HashAlgorithm;
        private CompressionStrategy m_CompressStrategy;
        private int m_ChunkSize;
        private double m_TriggerInterval;
        private int m_RetryCount;
        private double m_RetryDelay;
        private bool m_DeleteAfterTransfer;
        #endregion
    }

    #region PublishedTriggeredFilesDataTypeCollection Class

    /// <summary>
    /// A collection of PublishedTriggeredFilesDataType objects.
    /// </summary>
#if (!OPCUA_EXCLUDE_PublishedTriggeredFilesDataType)
    [CollectionDataContract(Name = "ListOfPublishedTriggeredFilesDataType", Namespace = "http://landalia.com/UA/Management/", ItemName = "PublishedTriggeredFilesDataType")]
#endif
    public class PublishedTriggeredFilesDataTypeCollection : System.Collections.Generic.List<PublishedTriggeredFilesDataType>, ICloneable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public PublishedTriggeredFilesDataTypeCollection() { }

        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public PublishedTriggeredFilesDataTypeCollection(int capacity) : base(capacity) { }

        /// <summary>
        /// Initializes a new instance of the collection object.
        /// </summary>
        public PublishedTriggeredFilesDataTypeCollection(System.Collections.Generic.IEnumerable<PublishedTriggeredFilesDataType> collection) : base(collection) { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implements an implicit conversion of an array to a collection.
        /// </summary>
        public static implicit operator PublishedTriggeredFilesDataTypeCollection(PublishedTriggeredFilesDataType[] values)
        {
            if (values != null)
            {
                return new PublishedTriggeredFilesDataTypeCollection(values);
            }

            return new PublishedTriggeredFilesDataTypeCollection();
        }

        /// <summary>
        /// Implements an explicit conversion of a collection to an array.
        /// </summary>
        public static explicit operator PublishedTriggeredFilesDataType[](PublishedTriggeredFilesDataTypeCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            PublishedTriggeredFilesDataTypeCollection clone = new PublishedTriggeredFilesDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((PublishedTriggeredFilesDataType)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
    #endregion
}
