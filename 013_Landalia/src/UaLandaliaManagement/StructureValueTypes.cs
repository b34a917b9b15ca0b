using System;
using System.Xml;
using Opc.Ua;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Landalia.UaLandaliaManagement
{
    #region SmartAttributeCollection Class
        #if (!OPCUA_EXCLUDE_SmartAttributeCollection)
        /// <summary>
        /// A collection of SmartAttribute.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
        [CollectionDataContract(Name = "ListOfSmartAttribute", Namespace = "http://vendor.example/UA/Management/Types.xsd", ItemName = "SmartAttribute")]
        public class SmartAttributeCollection : List<SmartAttribute>
        {
            #region Constructors
            /// <summary>
            /// Initializes the collection with default values.
            /// </summary>
            public SmartAttributeCollection()
            {
            }

            /// <summary>
            /// Initializes the collection with the specified capacity.
            /// </summary>
            public SmartAttributeCollection(int capacity) : base(capacity)
            {
            }

            /// <summary>
            /// Initializes the collection with the specified values.
            /// </summary>
            public SmartAttributeCollection(IEnumerable<SmartAttribute> collection) : base(collection)
            {
            }
            #endregion

            #region Static Operators
            /// <summary>
            /// Converts an array to a collection.
            /// </summary>
            public static implicit operator SmartAttributeCollection(SmartAttribute[] values)
            {
                if (values != null)
                {
                    return new SmartAttributeCollection(values);
                }

                return new SmartAttributeCollection();
            }

            /// <summary>
            /// Converts a collection to an array.
            /// </summary>
            public static explicit operator SmartAttribute[](SmartAttributeCollection values)
            {
                if (values != null)
                {
                    return values.ToArray();
                }

                return null;
            }
            #endregion

            #region IList<SmartAttribute> Members
            /// <summary>
            /// Creates a deep copy of the list.
            /// </summary>
            public object MemberwiseClone()
            {
                SmartAttributeCollection clone = new SmartAttributeCollection(this.Count);

                for (int ii = 0; ii < this.Count; ii++)
                {
                    clone.Add((SmartAttribute)Utils.Clone(this[ii]));
                }

              return clone;
            }
            #endregion
        }
        #endif
        #endregion
    #region PublishedFilesDataType Class
    #if (!OPCUA_EXCLUDE_PublishedFilesDataType)
    /// <summary>
    /// A class that describes how the files of a directory are published.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = "http://vendor.example/UA/Management/Types.xsd")]
    public class PublishedFilesDataType : Opc.Ua.PublishedDataSetSourceDataType
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public PublishedFilesDataType()
        {
            Initialize();
        }

        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_directoryId = null;
            m_fileName = null;
            m_hashAlgorithm = null;
            m_compressStrategy = CompressionStrategy.None;
            m_chunkSize = (int)0;
            m_transmissionInterval = (double)0;
            m_transmitAtLeastOnce = (bool)true;
            m_transmitOnlyChanges = (bool)true;
            m_transmitOnlyNewestFile = (bool)true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The DirectoryId.
        /// </summary>
        [DataMember(Name = "DirectoryId", IsRequired = false, Order = 1)]
        public Opc.Ua.NodeId DirectoryId
        {
            get { return m_directoryId; }
            set { m_directoryId = value; }
        }

        /// <summary>
        /// The FileName.
        /// </summary>
        [DataMember(Name = "FileName", IsRequired = false, Order = 2)]
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        /// <summary>
        /// The HashAlgorithm.
        /// </summary>
        [DataMember(Name = "HashAlgorithm", IsRequired = false, Order = 3)]
        public string HashAlgorithm
        {
            get { return m_hashAlgorithm; }
            set { m_hashAlgorithm = value; }
        }

        /// <summary>
        /// The CompressStrategy.
        /// </summary>
        [DataMember(Name = "CompressStrategy", IsRequired = false, Order = 4)]
        public CompressionStrategy CompressStrategy
        {
            get { return m_compressStrategy; }
            set { m_compressStrategy = value; }
        }

        /// <summary>
        /// The ChunkSize.
        /// </summary>
        [DataMember(Name = "ChunkSize", IsRequired = false, Order = 5)]
        public int ChunkSize
        {
            get { return m_chunkSize; }
            set { m_chunkSize = value; }
        }

        /// <summary>
        /// The TransmissionInterval.
        /// </summary>
        [DataMember(Name = "TransmissionInterval", IsRequired = false, Order = 6)]
        public double TransmissionInterval
        {
            get { return m_transmissionInterval; }
            set { m_transmissionInterval = value; }
        }

        /// <summary>
        /// The TransmitAtLeastOnce.
        /// </summary>
        [DataMember(Name = "TransmitAtLeastOnce", IsRequired = false, Order = 7)]
        public bool TransmitAtLeastOnce
        {
            get { return m_transmitAtLeastOnce; }
            set { m_transmitAtLeastOnce = value; }
        }

        /// <summary>
        /// The TransmitOnlyChanges.
        /// </summary>
        [DataMember(Name = "TransmitOnlyChanges", IsRequired = false, Order = 8)]
        public bool TransmitOnlyChanges
        {
            get { return m_transmitOnlyChanges; }
            set { m_transmitOnlyChanges = value; }
        }

        /// <summary>
        /// The TransmitOnlyNewestFile.
        /// </summary>
        [DataMember(Name = "TransmitOnlyNewestFile", IsRequired = false, Order = 9)]
        public bool TransmitOnlyNewestFile
        {
            get { return m_transmitOnlyNewestFile; }
            set { m_transmitOnlyNewestFile = value; }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// The identifier for the data type encoded by this class.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId TypeId => DataTypeIds.PublishedFilesDataType;
        /// <summary>
        /// The identifier for the default Binary encoding for the data type.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedFilesDataType_Encoding_DefaultBinary;
        /// <summary>
        /// The identifier for the default Xml encoding for the data type.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId XmlEncodingId => ObjectIds.PublishedFilesDataType_Encoding_DefaultXml;

        /// <summary>
        /// Encodes this object using the specified encoder.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public override void Encode(Opc.Ua.IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

            encoder.WriteNodeId("DirectoryId", DirectoryId);
            encoder.WriteString("FileName", FileName);
            encoder.WriteString("HashAlgorithm", HashAlgorithm);
            encoder.WriteEnumerated("CompressStrategy", CompressStrategy);
            encoder.WriteInt32("ChunkSize", ChunkSize);
            encoder.WriteDouble("TransmissionInterval", TransmissionInterval);
            encoder.WriteBoolean("TransmitAtLeastOnce", TransmitAtLeastOnce);
            encoder.WriteBoolean("TransmitOnlyChanges", TransmitOnlyChanges);
            encoder.WriteBoolean("TransmitOnlyNewestFile", TransmitOnlyNewestFile);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using the specified decoder.
        /// </summary>
        /// <param name="decoder">The decoder.</param>
        public override void Decode(Opc.Ua.IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

            DirectoryId = decoder.ReadNodeId("DirectoryId");
            FileName = decoder.ReadString("FileName");
            HashAlgorithm = decoder.ReadString("HashAlgorithm");
            CompressStrategy = (CompressionStrategy)decoder.ReadEnumerated("CompressStrategy", typeof(CompressionStrategy));
            ChunkSize = decoder.ReadInt32("ChunkSize");
            TransmissionInterval = decoder.ReadDouble("TransmissionInterval");
            TransmitAtLeastOnce = decoder.ReadBoolean("TransmitAtLeastOnce");
            TransmitOnlyChanges = decoder.ReadBoolean("TransmitOnlyChanges");
            TransmitOnlyNewestFile = decoder.ReadBoolean("TransmitOnlyNewestFile");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if the two objects have identical encodings.
        /// </summary>
        /// <remarks>
        /// If the object being compared is not of this data type then comparisons are done at the NodeId level.
        /// </remarks>
        /// <param name="encodeable">The object to compare.</param>
        public override bool IsEqual(Opc.Ua.IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            PublishedFilesDataType value = encodeable as PublishedFilesDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }
            if (!Utils.IsEqual(m_directoryId, value.m_directoryId)) return false;
            if (!Utils.IsEqual(m_fileName, value.m_fileName)) return false;
            if (!Utils.IsEqual(m_hashAlgorithm, value.m_hashAlgorithm)) return false;
            if (!Utils.IsEqual(m_compressStrategy, value.m_compressStrategy)) return false;
            if (!Utils.IsEqual(m_chunkSize, value.m_chunkSize)) return false;
            if (!Utils.IsEqual(m_transmissionInterval, value.m_transmissionInterval)) return false;
            if (!Utils.IsEqual(m_transmitAtLeastOnce, value.m_transmitAtLeastOnce)) return false;
            if (!Utils.IsEqual(m_transmitOnlyChanges, value.m_transmitOnlyChanges)) return false;
            if (!Utils.IsEqual(m_transmitOnlyNewestFile, value.m_transmitOnlyNewestFile)) return false;

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public new object MemberwiseClone()
        {
            PublishedFilesDataType clone = (PublishedFilesDataType)base.MemberwiseClone();

            clone.m_directoryId = (Opc.Ua.NodeId)Utils.Clone(m_directoryId);
            clone.m_fileName = (string)Utils.Clone(m_fileName);
            clone.m_hashAlgorithm = (string)Utils.Clone(m_hashAlgorithm);
            clone.m_compressStrategy = (CompressionStrategy)Utils.Clone(m_compressStrategy);
            clone.m_chunkSize = (int)Utils.Clone(m_chunkSize);
            clone.m_transmissionInterval = (double)Utils.Clone(m_transmissionInterval);
            clone.m_transmitAtLeastOnce = (bool)Utils.Clone(m_transmitAtLeastOnce);
            clone.m_transmitOnlyChanges = (bool)Utils.Clone(m_transmitOnlyChanges);
            clone.m_transmitOnlyNewestFile = (bool)Utils.Clone(m_transmitOnlyNewestFile);

            return clone;
        }
        #endregion

        #region Private Fields
        private Opc.Ua.NodeId m_directoryId;
        private string m_fileName;
        private string m_hashAlgorithm;
        private CompressionStrategy m_compressStrategy;
        private int m_chunkSize;
        private double m_transmissionInterval;
        private bool m_transmitAtLeastOnce;
        private bool m_transmitOnlyChanges;
        private bool m_transmitOnlyNewestFile;
        #endregion
    }

    #region PublishedFilesDataTypeCollection Class
    /// <summary>
    /// A collection of PublishedFilesDataType objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfPublishedFilesDataType", Namespace = "http://vendor.example/UA/Management/Types.xsd", ItemName = "PublishedFilesDataType")]
    public class PublishedFilesDataTypeCollection : List<PublishedFilesDataType>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public PublishedFilesDataTypeCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public PublishedFilesDataTypeCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with the specified values.
        /// </summary>
        public PublishedFilesDataTypeCollection(IEnumerable<PublishedFilesDataType> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator PublishedFilesDataTypeCollection(PublishedFilesDataType[] values)
        {
            if (values != null)
            {
                return new PublishedFilesDataTypeCollection(values);
            }

            return new PublishedFilesDataTypeCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator PublishedFilesDataType[](PublishedFilesDataTypeCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region IList<PublishedFilesDataType> Members
        /// <summary>
        /// Creates a deep copy of the list.
        /// </summary>
        public new object MemberwiseClone()
        {
            PublishedFilesDataTypeCollection clone = new PublishedFilesDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((PublishedFilesDataType)Utils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
    #endif
    #endregion

    #region PublishedHistoricalEventsDataType Class
    #if (!OPCUA_EXCLUDE_PublishedHistoricalEventsDataType)
    /// <summary>
    /// A class that describes the published events.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = "http://vendor.example/UA/Management/Types.xsd")]
    public class PublishedHistoricalEventsDataType : Opc.Ua.PublishedEventsDataType
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public PublishedHistoricalEventsDataType()
        {
            Initialize();
        }

        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_daysToPast = (int)0;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The DaysToPast.
        /// </summary>
        [DataMember(Name = "DaysToPast", IsRequired = false, Order = 1)]
        public int DaysToPast
        {
            get { return m_daysToPast; }
            set { m_daysToPast = value; }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// The identifier for the data type encoded by this class.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId TypeId => DataTypeIds.PublishedHistoricalEventsDataType;
        /// <summary>
        /// The identifier for the default Binary encoding for the data type.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedHistoricalEventsDataType_Encoding_DefaultBinary;
        /// <summary>
        /// The identifier for the default Xml encoding for the data type.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId XmlEncodingId => ObjectIds.PublishedHistoricalEventsDataType_Encoding_DefaultXml;

        /// <summary>
        /// Encodes this object using the specified encoder.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public override void Encode(Opc.Ua.IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

            encoder.WriteInt32("DaysToPast", DaysToPast);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using the specified decoder.
        /// </summary>
        /// <param name="decoder">The decoder.</param>
        public override void Decode(Opc.Ua.IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

            DaysToPast = decoder.ReadInt32("DaysToPast");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if the two objects have identical encodings.
        /// </summary>
        /// <remarks>
        /// If the object being compared is not of this data type then comparisons are done at the NodeId level.
        /// </remarks>
        /// <param name="encodeable">The object to compare.</param>
        public override bool IsEqual(Opc.Ua.IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            PublishedHistoricalEventsDataType value = encodeable as PublishedHistoricalEventsDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }
            if (!Utils.IsEqual(m_daysToPast, value.m_daysToPast)) return false;

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public new object MemberwiseClone()
        {
            PublishedHistoricalEventsDataType clone = (PublishedHistoricalEventsDataType)base.MemberwiseClone();

            clone.m_daysToPast = (int)Utils.Clone(m_daysToPast);

            return clone;
        }
        #endregion

        #region Private Fields
        private int m_daysToPast;
        #endregion
    }

    #region PublishedHistoricalEventsDataTypeCollection Class
    /// <summary>
    /// A collection of PublishedHistoricalEventsDataType objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfPublishedHistoricalEventsDataType", Namespace = "http://vendor.example/UA/Management/Types.xsd", ItemName = "PublishedHistoricalEventsDataType")]
    public class PublishedHistoricalEventsDataTypeCollection : List<PublishedHistoricalEventsDataType>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public PublishedHistoricalEventsDataTypeCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public PublishedHistoricalEventsDataTypeCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with the specified values.
        /// </summary>
        public PublishedHistoricalEventsDataTypeCollection(IEnumerable<PublishedHistoricalEventsDataType> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator PublishedHistoricalEventsDataTypeCollection(PublishedHistoricalEventsDataType[] values)
        {
            if (values != null)
            {
                return new PublishedHistoricalEventsDataTypeCollection(values);
            }

            return new PublishedHistoricalEventsDataTypeCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator PublishedHistoricalEventsDataType[](PublishedHistoricalEventsDataTypeCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region IList<PublishedHistoricalEventsDataType> Members
        /// <summary>
        /// Creates a deep copy of the list.
        /// </summary>
        public new object MemberwiseClone()
        {
            PublishedHistoricalEventsDataTypeCollection clone = new PublishedHistoricalEventsDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((PublishedHistoricalEventsDataType)Utils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
    #endif
    #endregion

    #region PublishedTriggeredFilesDataType Class
    #if (!OPCUA_EXCLUDE_PublishedTriggeredFilesDataType)
    /// <summary>
    /// A class that describes the method and the input arguments used to transfer files.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = "http://vendor.example/UA/Management/Types.xsd")]
    public class PublishedTriggeredFilesDataType : Opc.Ua.PublishedDataSetSourceDataType
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public PublishedTriggeredFilesDataType()
        {
            Initialize();
        }

        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_stateMachineId = null;
            m_triggerMethodId = null;
            m_inputArguments = new VariantCollection();
            m_hashAlgorithm = null;
            m_compressStrategy = CompressionStrategy.None;
            m_chunkSize = (int)0;
            m_triggerInterval = (double)0;
            m_retryCount = (int)0;
            m_retryDelay = (double)0;
            m_deleteAfterTransfer = (bool)true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The StateMachineId.
        /// </summary>
        [DataMember(Name = "StateMachineId", IsRequired = false, Order = 1)]
        public Opc.Ua.NodeId StateMachineId
        {
            get { return m_stateMachineId; }
            set { m_stateMachineId = value; }
        }

        /// <summary>
        /// The TriggerMethodId.
        /// </summary>
        [DataMember(Name = "TriggerMethodId", IsRequired = false, Order = 2)]
        public Opc.Ua.NodeId TriggerMethodId
        {
            get { return m_triggerMethodId; }
            set { m_triggerMethodId = value; }
        }

        /// <summary>
        /// The InputArguments.
        /// </summary>
        [DataMember(Name = "InputArguments", IsRequired = false, Order = 3)]
        public Opc.Ua.VariantCollection InputArguments
        {
            get { return m_inputArguments; }

            set
            {
                m_inputArguments = value;

                if (value == null)
                {
                    m_inputArguments = new VariantCollection();
                }
            }
        }

        /// <summary>
        /// The HashAlgorithm.
        /// </summary>
        [DataMember(Name = "HashAlgorithm", IsRequired = false, Order = 4)]
        public string HashAlgorithm
        {
            get { return m_hashAlgorithm; }
            set { m_hashAlgorithm = value; }
        }

        /// <summary>
        /// The CompressStrategy.
        /// </summary>
        [DataMember(Name = "CompressStrategy", IsRequired = false, Order = 5)]
        public CompressionStrategy CompressStrategy
        {
            get { return m_compressStrategy; }
            set { m_compressStrategy = value; }
        }

        /// <summary>
        /// The ChunkSize.
        /// </summary>
        [DataMember(Name = "ChunkSize", IsRequired = false, Order = 6)]
        public int ChunkSize
        {
            get { return m_chunkSize; }
            set { m_chunkSize = value; }
        }

        /// <summary>
        /// The TriggerInterval.
        /// </summary>
        [DataMember(Name = "TriggerInterval", IsRequired = false, Order = 7)]
        public double TriggerInterval
        {
            get { return m_triggerInterval; }
            set { m_triggerInterval = value; }
        }

        /// <summary>
        /// The RetryCount.
        /// </summary>
        [DataMember(Name = "RetryCount", IsRequired = false, Order = 8)]
        public int RetryCount
        {
            get { return m_retryCount; }
            set { m_retryCount = value; }
        }

        /// <summary>
        /// The RetryDelay.
        /// </summary>
        [DataMember(Name = "RetryDelay", IsRequired = false, Order = 9)]
        public double RetryDelay
        {
            get { return m_retryDelay; }
            set { m_retryDelay = value; }
        }

        /// <summary>
        /// The DeleteAfterTransfer.
        /// </summary>
        [DataMember(Name = "DeleteAfterTransfer", IsRequired = false, Order = 10)]
        public bool DeleteAfterTransfer
        {
            get { return m_deleteAfterTransfer; }
            set { m_deleteAfterTransfer = value; }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// The identifier for the data type encoded by this class.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId TypeId => DataTypeIds.PublishedTriggeredFilesDataType;
        /// <summary>
        /// The identifier for the default Binary encoding for the data type.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId BinaryEncodingId => ObjectIds.PublishedTriggeredFilesDataType_Encoding_DefaultBinary;
        /// <summary>
        /// The identifier for the default Xml encoding for the data type.
        /// </summary>
        public override Opc.Ua.ExpandedNodeId XmlEncodingId => ObjectIds.PublishedTriggeredFilesDataType_Encoding_DefaultXml;

        /// <summary>
        /// Encodes this object using the specified encoder.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public override void Encode(Opc.Ua.IEncoder encoder)
        {
            base.Encode(encoder);

            encoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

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
        /// Decodes this object using the specified decoder.
        /// </summary>
        /// <param name="decoder">The decoder.</param>
        public override void Decode(Opc.Ua.IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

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
        /// Checks if the two objects have identical encodings.
        /// </summary>
        /// <remarks>
        /// If the object being compared is not of this data type then comparisons are done at the NodeId level.
        /// </remarks>
        /// <param name="encodeable">The object to compare.</param>
        public override bool IsEqual(Opc.Ua.IEncodeable encodeable)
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
            if (!Utils.IsEqual(m_stateMachineId, value.m_stateMachineId)) return false;
            if (!Utils.IsEqual(m_triggerMethodId, value.m_triggerMethodId)) return false;
            if (!Utils.IsEqual(m_inputArguments, value.m_inputArguments)) return false;
            if (!Utils.IsEqual(m_hashAlgorithm, value.m_hashAlgorithm)) return false;
            if (!Utils.IsEqual(m_compressStrategy, value.m_compressStrategy)) return false;
            if (!Utils.IsEqual(m_chunkSize, value.m_chunkSize)) return false;
            if (!Utils.IsEqual(m_triggerInterval, value.m_triggerInterval)) return false;
            if (!Utils.IsEqual(m_retryCount, value.m_retryCount)) return false;
            if (!Utils.IsEqual(m_retryDelay, value.m_retryDelay)) return false;
            if (!Utils.IsEqual(m_deleteAfterTransfer, value.m_deleteAfterTransfer)) return false;

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public new object MemberwiseClone()
        {
            PublishedTriggeredFilesDataType clone = (PublishedTriggeredFilesDataType)base.MemberwiseClone();

            clone.m_stateMachineId = (Opc.Ua.NodeId)Utils.Clone(m_stateMachineId);
            clone.m_triggerMethodId = (Opc.Ua.NodeId)Utils.Clone(m_triggerMethodId);
            clone.m_inputArguments = (Opc.Ua.VariantCollection)Utils.Clone(m_inputArguments);
            clone.m_hashAlgorithm = (string)Utils.Clone(m_hashAlgorithm);
            clone.m_compressStrategy = (CompressionStrategy)Utils.Clone(m_compressStrategy);
            clone.m_chunkSize = (int)Utils.Clone(m_chunkSize);
            clone.m_triggerInterval = (double)Utils.Clone(m_triggerInterval);
            clone.m_retryCount = (int)Utils.Clone(m_retryCount);
            clone.m_retryDelay = (double)Utils.Clone(m_retryDelay);
            clone.m_deleteAfterTransfer = (bool)Utils.Clone(m_deleteAfterTransfer);

            return clone;
        }
        #endregion

        #region Private Fields
        private Opc.Ua.NodeId m_stateMachineId;
        private Opc.Ua.NodeId m_triggerMethodId;
        private Opc.Ua.VariantCollection m_inputArguments;
        private string m_hashAlgorithm;
        private CompressionStrategy m_compressStrategy;
        private int m_chunkSize;
        private double m_triggerInterval;
        private int m_retryCount;
        private double m_retryDelay;
        private bool m_deleteAfterTransfer;
        #endregion
    }

    #region PublishedTriggeredFilesDataTypeCollection Class
    /// <summary>
    /// A collection of PublishedTriggeredFilesDataType objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfPublishedTriggeredFilesDataType", Namespace = "http://vendor.example/UA/Management/Types.xsd", ItemName = "PublishedTriggeredFilesDataType")]
    public class PublishedTriggeredFilesDataTypeCollection : List<PublishedTriggeredFilesDataType>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public PublishedTriggeredFilesDataTypeCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public PublishedTriggeredFilesDataTypeCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with the specified values.
        /// </summary>
        public PublishedTriggeredFilesDataTypeCollection(IEnumerable<PublishedTriggeredFilesDataType> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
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
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator PublishedTriggeredFilesDataType[](PublishedTriggeredFilesDataTypeCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region IList<PublishedTriggeredFilesDataType> Members
        /// <summary>
        /// Creates a deep copy of the list.
        /// </summary>
        public new object MemberwiseClone()
        {
            PublishedTriggeredFilesDataTypeCollection clone = new PublishedTriggeredFilesDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((PublishedTriggeredFilesDataType)Utils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion
    #endif
    #endregion

    #region CounterValueDataType Class
    #if (!OPCUA_EXCLUDE_CounterValueDataType)
    /// <summary>
    /// A class containing a count.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [DataContract(Namespace = "http://vendor.example/UA/Management/Types.xsd")]
    public class CounterValueDataType : Opc.Ua.IEncodeable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public CounterValueDataType()
        {
            Initialize();
        }

        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_count = (long)0;
            m_measurementTime = (double)0;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The Count.
        /// </summary>
        [DataMember(Name = "Count", IsRequired = false, Order = 1)]
        public long Count
        {
            get { return m_count; }
            set { m_count = value; }
        }

        /// <summary>
        /// The MeasurementTime.
        /// </summary>
        [DataMember(Name = "MeasurementTime", IsRequired = false, Order = 2)]
        public double MeasurementTime
        {
            get { return m_measurementTime; }
            set { m_measurementTime = value; }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// The identifier for the data type encoded by this class.
        /// </summary>
        public virtual Opc.Ua.ExpandedNodeId TypeId => DataTypeIds.CounterValueDataType;
        /// <summary>
        /// The identifier for the default Binary encoding for the data type.
        /// </summary>
        public virtual Opc.Ua.ExpandedNodeId BinaryEncodingId => ObjectIds.CounterValueDataType_Encoding_DefaultBinary;
        /// <summary>
        /// The identifier for the default Xml encoding for the data type.
        /// </summary>
        public virtual Opc.Ua.ExpandedNodeId XmlEncodingId => ObjectIds.CounterValueDataType_Encoding_DefaultXml;

        /// <summary>
        /// Encodes this object using the specified encoder.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public virtual void Encode(Opc.Ua.IEncoder encoder)
        {
            encoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

            encoder.WriteInt64("Count", Count);
            encoder.WriteDouble("MeasurementTime", MeasurementTime);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object using the specified decoder.
        /// </summary>
        /// <param name="decoder">The decoder.</param>
        public virtual void Decode(Opc.Ua.IDecoder decoder)
        {
            decoder.PushNamespace("http://vendor.example/UA/Management/Types.xsd");

            Count = decoder.ReadInt64("Count");
            MeasurementTime = decoder.ReadDouble("MeasurementTime");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if the two objects have identical encodings.
        /// </summary>
        /// <remarks>
        /// If the object being compared is not of this data type then comparisons are done at the NodeId level.
        /// </remarks>
        /// <param name="encodeable">The object to compare.</param>
        public virtual bool IsEqual(Opc.Ua.IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            CounterValueDataType value = encodeable as CounterValueDataType;

            if (value == null)
            {
                return false;
            }

            if (!Utils.IsEqual(m_count, value.m_count)) return false;
            if (!Utils.IsEqual(m_measurementTime, value.m_measurementTime)) return false;

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public object MemberwiseClone()
        {
            CounterValueDataType clone = (CounterValueDataType)base.MemberwiseClone();

            clone.m_count = (long)Utils.Clone(m_count);
            clone.m_measurementTime = (double)Utils.Clone(m_measurementTime);

            return clone;
        }
        #endregion

        #region Private Fields
        private long m_count;
        private double m_measurementTime;
        #endregion
    }
    #endif
    #endregion
}
