using NormeTra.UaBase;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Landalia.UaLandaliaManagement
{
    #region PartitionInformationCollection Class

    /// <summary>
    /// The collection contract maps this list to an XML element named ListOfPartitionInformation,
    /// with each item written as a PartitionInformation element. This contract uses a different
    /// namespace from the Types.xsd namespace that the data types use.
    /// </summary>
    [CollectionDataContract(Name = "ListOfPartitionInformation", Namespace = "http://landalia.com/UA/Management/", ItemName="PartitionInformation")]
    public class PartitionInformationCollection : List<PartitionInformation>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public PartitionInformationCollection() {}

        /// <summary>
        /// Creates an empty collection with the specified capacity.
        /// </summary>
        public PartitionInformationCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public PartitionInformationCollection(IEnumerable<PartitionInformation> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The values.</param>
        public static implicit operator PartitionInformationCollection(PartitionInformation[] values)
        {
            // A null array becomes an empty collection rather than null. The explicit conversion
            // back to an array does the opposite and keeps null as null, so converting there and
            // back again does not preserve null.
            if (values != null)
            {
                return new PartitionInformationCollection(values);
            }

            return new PartitionInformationCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        /// <param name="values">The values.</param>
        public static explicit operator PartitionInformation[](PartitionInformationCollection values)
        {
            // A null collection maps to a null array, while an empty collection maps to an array
            // of length zero.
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
            // The new collection is sized to Count in advance, so the copy loop below does not
            // have to grow it.
            PartitionInformationCollection clone = new PartitionInformationCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                // Each element is cloned through TypeUtils, so changing an item in the clone does
                // not affect the original list. Null elements are passed to that helper unchanged.
                clone.Add((PartitionInformation)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region ProcessResourceCollection Class

    /// <summary>
    /// The list is serialized as ListOfProcessResource, with one ProcessResource element per entry.
    /// The null handling in the conversions and the deep Clone follow the same pattern as the other
    /// collections.
    /// </summary>
    [CollectionDataContract(Name = "ListOfProcessResource", Namespace = "http://landalia.com/UA/Management/", ItemName="ProcessResource")]
    public class ProcessResourceCollection : List<ProcessResource>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public ProcessResourceCollection() {}

        /// <summary>
        /// Creates an empty collection with the specified capacity.
        /// </summary>
        public ProcessResourceCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public ProcessResourceCollection(IEnumerable<ProcessResource> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The values.</param>
        public static implicit operator ProcessResourceCollection(ProcessResource[] values)
        {
            if (values != null)
            {
                return new ProcessResourceCollection(values);
            }

            return new ProcessResourceCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        /// <param name="values">The values.</param>
        public static explicit operator ProcessResource[](ProcessResourceCollection values)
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
            ProcessResourceCollection clone = new ProcessResourceCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((ProcessResource)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PublishedHistoricalEventsDataType Class

    /// <summary>
    /// Contains configuration information for publishing historical events.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class PublishedHistoricalEventsDataType : PublishedEventsDataType
    {
        #region Private Members

        /// <summary>
        /// DaysToPast is an Int32 on the wire, so its range is that of a signed 32-bit integer.
        /// Nothing in this class enforces the non-negative rule stated in the property
        /// documentation.
        /// </summary>
        private Int32 m_DaysToPast;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public PublishedHistoricalEventsDataType()
        {
            Initialize();
        }

        #region IEncodeable Members

        /// <summary>
        /// The serializer creates the object without calling its constructor, so this hook applies
        /// the constructor defaults before any member is read in.
        /// </summary>
        [OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Zero is the default, and it also applies to any XML payload that leaves DaysToPast
            // out.
            DaysToPast = (Int32)0;
        }
        #endregion
        #endregion

        #region Public Properties

        /// <summary>
        /// How many days in the past to read events. Must be non-negative.
        /// </summary>
        [DataMember(Name="DaysToPast", IsRequired=false, Order=1)]
        public Int32 DaysToPast
        {
            get{ return m_DaysToPast; }

            set { m_DaysToPast = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the id of the data.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.PublishedHistoricalEventsDataType; }
        }

        /// <summary>
        /// Gets the id used to identify the DefaultBinary encoding of the type.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.PublishedHistoricalEventsDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the id used to identify the DefaultXml encoding of the type.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.PublishedHistoricalEventsDataType_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encode the object to a stream.
        /// </summary>
        /// <param name="encoder">The m_encoder.</param>
        public override void Encode(IEncoder encoder)
        {
            // The base fields come first, and DaysToPast is written after them. Decode follows the
            // same base-then-derived order, so the two methods have to change together.
            base.Encode(encoder);
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteInt32("DaysToPast", DaysToPast);
            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object from a stream.
        /// </summary>
        /// <param name="decoder">The m_decoder.</param>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");
            // A negative value is not rejected here, even though the property documentation asks
            // for a non-negative count of days. Whatever value the decoder produces is stored
            // unchecked.
            DaysToPast = decoder.ReadInt32("DaysToPast");
            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            PublishedHistoricalEventsDataType value = encodeable as PublishedHistoricalEventsDataType;

            if (value == null)
            {
                return false;
            }

            // A reference to a PublishedHistoricalEventsDataType is compared field by field, first
            // through the base fields and then through DaysToPast. An object of the base type
            // alone fails the cast above and counts as not equal.
            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_DaysToPast, value.m_DaysToPast)) return false;

			return true;
		}

        /// <summary>
        /// Deep clone.
        /// </summary>
        public override object Clone()
        {
            // base.Clone is expected to create an instance of the runtime type, because the cast
            // would throw if it returned a plain base object. Only the fields declared here are
            // copied on top of that result.
            PublishedHistoricalEventsDataType clone = (PublishedHistoricalEventsDataType)base.Clone();
            clone.m_DaysToPast = (Int32)TypeUtils.Clone(this.m_DaysToPast);

            return clone;
        }
        #endregion
    }
    #endregion

    #region PublishedHistoricalEventsDataTypeCollection Class

    /// <summary>
    /// The list maps to ListOfPublishedHistoricalEventsDataType. The conversion from an array turns
    /// null into an empty list, and the conversion to an array keeps null as null.
    /// </summary>
    [CollectionDataContract(Name = "ListOfPublishedHistoricalEventsDataType", Namespace = "http://landalia.com/UA/Management/", ItemName="PublishedHistoricalEventsDataType")]
    public class PublishedHistoricalEventsDataTypeCollection : List<PublishedHistoricalEventsDataType>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public PublishedHistoricalEventsDataTypeCollection() {}

        /// <summary>
        /// Creates an empty collection with the specified capacity.
        /// </summary>
        public PublishedHistoricalEventsDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public PublishedHistoricalEventsDataTypeCollection(IEnumerable<PublishedHistoricalEventsDataType> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The values.</param>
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
        /// <param name="values">The values.</param>
        public static explicit operator PublishedHistoricalEventsDataType[](PublishedHistoricalEventsDataTypeCollection values)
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
            PublishedHistoricalEventsDataTypeCollection clone = new PublishedHistoricalEventsDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((PublishedHistoricalEventsDataType)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PublishedFilesDataType Class

    /// <summary>
    /// Contains configuration information for publishing files.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class PublishedFilesDataType : PublishedDataSetSourceDataType
    {
        #region Private Members

        private NodeId m_DirectoryId;
        private string m_FileName;
        private string m_HashAlgorithm;
        private CompressionStrategy m_CompressStrategy;
        /// <summary>
        /// ChunkSize is sent as an Int32, and its default is 0. No range check is applied when it
        /// is set or decoded.
        /// </summary>
        private int m_ChunkSize;
        /// <summary>
        /// TransmissionInterval is sent as a Double and defaults to 0. The value is stored exactly
        /// as received.
        /// </summary>
        private double m_TransmissionInterval;
        private bool m_TransmitAtLeastOnce;
        private bool m_TransmitOnlyChanges;
        private bool m_TransmitOnlyNewestFile;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public PublishedFilesDataType()
        {
            Initialize();
        }

        #region IEncodeable Members

        /// <summary>
        /// The serializer does not run constructors when it deserializes, so this hook resets the
        /// fields to the same defaults the constructor sets. Members that are missing from the XML
        /// then keep those defaults rather than the runtime's zero values.
        /// </summary>
        [OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // These defaults match a new object, so any field that is absent from an XML payload
            // comes out null, zero, false or None. Note that DirectoryId, FileName and
            // HashAlgorithm can therefore all be null.
            DirectoryId = null;
            FileName = null;
            HashAlgorithm = null;
            CompressStrategy = CompressionStrategy.None;
            ChunkSize = (int)0;
            TransmissionInterval = (Double)0;
            TransmitAtLeastOnce = (bool)false;
            TransmitOnlyChanges = false;
            TransmitOnlyNewestFile = false;
        }
        #endregion
        #endregion

        #region Public Properties

        /// <summary>
        /// The node id of the directory where the files are located
        /// </summary>
        [DataMember(Name="DirectoryId", IsRequired=false, Order=1)]
        public NodeId DirectoryId
        {
            get{ return m_DirectoryId; }

            set { m_DirectoryId = value; }
        }


        /// <summary>
        /// The filename or a wildcard filter to publish multiple files within on file entry.
        /// </summary>
        [DataMember(Name="FileName", IsRequired=false, Order=2)]
        public string FileName
        {
            get{ return m_FileName; }

            set { m_FileName = value; }
        }


        /// <summary>
        /// The hash algorithm. It is an UA cryptography provider type like 'http://www.w3.org/2001/04/xmlenc#sha512'
        /// </summary>
        [DataMember(Name="HashAlgorithm", IsRequired=false, Order=3)]
        public string HashAlgorithm
        {
            get{ return m_HashAlgorithm; }

            set { m_HashAlgorithm = value; }
        }


        /// <summary>
        /// The type of algorithm that is used to compress the file.
        /// </summary>
        [DataMember(Name="CompressStrategy", IsRequired=false, Order=4)]
        public CompressionStrategy CompressStrategy
        {
            get{ return m_CompressStrategy; }

            set { m_CompressStrategy = value; }
        }


        /// <summary>
        /// Defines the chunk size for one DataSetMessage
        /// </summary>
        [DataMember(Name="ChunkSize", IsRequired=false, Order=5)]
        public int ChunkSize
        {
            get{ return m_ChunkSize; }

            set { m_ChunkSize = value; }
        }


        /// <summary>
        /// Defines the minimum time between two files sent
        /// </summary>
        [DataMember(Name="TransmissionInterval", IsRequired=false, Order=6)]
        public double TransmissionInterval
        {
            get{ return m_TransmissionInterval; }

            set { m_TransmissionInterval = value; }
        }


        /// <summary>
        /// Flag to ensure that one DataSetMessage is created even if nothing has changed.
        /// </summary>
        [DataMember(Name="TransmitAtLeastOnce", IsRequired=false, Order=7)]
        public bool TransmitAtLeastOnce
        {
            get{ return m_TransmitAtLeastOnce; }

            set { m_TransmitAtLeastOnce = value; }
        }


        /// <summary>
        /// Flag to create a new file entry only in case the content has changed.
        /// </summary>
        [DataMember(Name="TransmitOnlyChanges", IsRequired=false, Order=8)]
        public bool TransmitOnlyChanges
        {
            get{ return m_TransmitOnlyChanges; }

            set { m_TransmitOnlyChanges = value; }
        }


        /// <summary>
        /// Flag to create only file entries for the newest file available.
        /// </summary>
        [DataMember(Name="TransmitOnlyNewestFile", IsRequired=false, Order=9)]
        public bool TransmitOnlyNewestFile
        {
            get{ return m_TransmitOnlyNewestFile; }

            set { m_TransmitOnlyNewestFile = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the id of the data.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.PublishedFilesDataType; }
        }

        /// <summary>
        /// Gets the id used to identify the DefaultBinary encoding of the type.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.PublishedFilesDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// Gets the id used to identify the DefaultXml encoding of the type.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.PublishedFilesDataType_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encode the object to a stream.
        /// </summary>
        /// <param name="encoder">The m_encoder.</param>
        public override void Encode(IEncoder encoder)
        {
            // The base fields are written first, under the base namespace. The fields of this type
            // follow, inside a namespace scope that is pushed here and popped after the last
            // write, so the XML element names resolve to this type's namespace.
            base.Encode(encoder);
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            // The write order here must match both the read order in Decode and the DataMember
            // Order values 1 to 9. Peers that were built from the same type definition depend on
            // that sequence.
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
        /// Decodes the object from a stream.
        /// </summary>
        /// <param name="decoder">The m_decoder.</param>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");
            DirectoryId = decoder.ReadNodeId("DirectoryId");
            // Decode must read the fields in exactly the order Encode writes them, because the
            // binary encoding is positional and carries no field names. Adding, removing or
            // reordering a field in one method without the other shifts every later value on the
            // wire.
            FileName = decoder.ReadString("FileName");
            HashAlgorithm = decoder.ReadString("HashAlgorithm");
            // The integer value on the wire is cast straight to CompressionStrategy. A value that
            // no member of the enum defines is kept as-is, without an error.
            CompressStrategy = (CompressionStrategy)decoder.ReadEnumerated("CompressStrategy", typeof(CompressionStrategy));
            ChunkSize = decoder.ReadInt32("ChunkSize");
            TransmissionInterval = decoder.ReadDouble("TransmissionInterval");
            TransmitAtLeastOnce = decoder.ReadBoolean("TransmitAtLeastOnce");
            TransmitOnlyChanges = decoder.ReadBoolean("TransmitOnlyChanges");
            TransmitOnlyNewestFile = decoder.ReadBoolean("TransmitOnlyNewestFile");
            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            PublishedFilesDataType value = encodeable as PublishedFilesDataType;

            if (value == null)
            {
                return false;
            }

            // The type test runs before the base comparison, so a plain base-type object never
            // counts as equal to this type, even when all the shared fields match.
            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_DirectoryId, value.m_DirectoryId)) return false;
			if (!TypeUtils.IsEqual(m_FileName, value.m_FileName)) return false;
			if (!TypeUtils.IsEqual(m_HashAlgorithm, value.m_HashAlgorithm)) return false;
			if (!TypeUtils.IsEqual(m_CompressStrategy, value.m_CompressStrategy)) return false;
			if (!TypeUtils.IsEqual(m_ChunkSize, value.m_ChunkSize)) return false;
			// The interval is a double and is compared through TypeUtils. Whatever comparison that
			// helper applies to doubles also decides how NaN is treated here.
			if (!TypeUtils.IsEqual(m_TransmissionInterval, value.m_TransmissionInterval)) return false;
			if (!TypeUtils.IsEqual(m_TransmitAtLeastOnce, value.m_TransmitAtLeastOnce)) return false;
			if (!TypeUtils.IsEqual(m_TransmitOnlyChanges, value.m_TransmitOnlyChanges)) return false;
			if (!TypeUtils.IsEqual(m_TransmitOnlyNewestFile, value.m_TransmitOnlyNewestFile)) return false;

			return true;
		}

        /// <summary>
        /// Deep clone.
        /// </summary>
        public override object Clone()
        {
            // The cast depends on base.Clone creating an object of the runtime type. The remaining
            // lines copy each field declared in this class onto that clone.
            PublishedFilesDataType clone = (PublishedFilesDataType)base.Clone();
            // NodeId is a reference type and is copied through TypeUtils, so the clone does not
            // share it with the original. Strings are immutable, so copying them by reference
            // would give the same result.
            clone.m_DirectoryId = (NodeId)TypeUtils.Clone(this.m_DirectoryId);
            clone.m_FileName = (string)TypeUtils.Clone(this.m_FileName);
            clone.m_HashAlgorithm = (string)TypeUtils.Clone(this.m_HashAlgorithm);
            clone.m_CompressStrategy = (CompressionStrategy)TypeUtils.Clone(this.m_CompressStrategy);
            clone.m_ChunkSize = (Int32)TypeUtils.Clone(this.m_ChunkSize);
            clone.m_TransmissionInterval = (double)TypeUtils.Clone(this.m_TransmissionInterval);
            clone.m_TransmitAtLeastOnce = (bool)TypeUtils.Clone(this.m_TransmitAtLeastOnce);
            clone.m_TransmitOnlyChanges = (bool)TypeUtils.Clone(this.m_TransmitOnlyChanges);
            clone.m_TransmitOnlyNewestFile = (bool)TypeUtils.Clone(this.m_TransmitOnlyNewestFile);

            return clone;
        }
        #endregion
    }
    #endregion

    #region PublishedFilesDataTypeCollection Class

    /// <summary>
    /// The list maps to ListOfPublishedFilesDataType. Clone deep-copies each entry through
    /// TypeUtils, which in turn uses the per-field Clone of PublishedFilesDataType.
    /// </summary>
    [CollectionDataContract(Name = "ListOfPublishedFilesDataType", Namespace = "http://landalia.com/UA/Management/", ItemName="PublishedFilesDataType")]
    public class PublishedFilesDataTypeCollection : List<PublishedFilesDataType>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public PublishedFilesDataTypeCollection() {}

        /// <summary>
        /// Creates an empty collection with the specified capacity.
        /// </summary>
        public PublishedFilesDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public PublishedFilesDataTypeCollection(IEnumerable<PublishedFilesDataType> collection) : base(collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        /// <param name="values">The values.</param>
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
        /// <param name="values">The values.</param>
        public static explicit operator PublishedFilesDataType[](PublishedFilesDataTypeCollection values)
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
            PublishedFilesDataTypeCollection clone = new PublishedFilesDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((PublishedFilesDataType)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

}
