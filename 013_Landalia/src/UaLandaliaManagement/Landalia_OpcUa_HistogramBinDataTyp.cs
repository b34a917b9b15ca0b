using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    #region HistogramBinDataTyp Class
    #if (!OPCUA_EXCLUDE_HistogramBinDataTyp)
    /// <summary>
    /// Stores an instance of the HistogramBinDataTyp DataType.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class HistogramBinDataTyp : IEncodeable
    {
        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public HistogramBinDataTyp()
        {
            Initialize();
        }

        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_representativeValue = (double)0;
            m_interval = new Opc.Ua.Range();
            m_count = (long)0;
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [DataMember(Name = "RepresentativeValue", IsRequired = false, Order = 1)]
        public double RepresentativeValue
        {
            get { return m_representativeValue;  }

            set { m_representativeValue = value;  }
        }

        /// <remarks />
        [DataMember(Name = "Interval", IsRequired = false, Order = 2)]
        public Opc.Ua.Range Interval
        {
            get { return m_interval; }

            set
            {
                m_interval = value;

                if (value == null)
                {
                    m_interval = new Opc.Ua.Range();
                }
            }
        }

        /// <remarks />
        [DataMember(Name = "Count", IsRequired = false, Order = 3)]
        public long Count
        {
            get { return m_count;  }

            set { m_count = value;  }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// The identifier for the DataType.
        /// </summary>
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.HistogramBinDataTyp; }
        }

        /// <summary>
        /// The identifier for the default binary encoding.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.HistogramBinDataTyp_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the default XML encoding.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.HistogramBinDataTyp_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes the object using an IEncoder.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteDouble("RepresentativeValue", RepresentativeValue);

            encoder.WriteEncodeable("Interval", Interval, typeof(Opc.Ua.Range));

            encoder.WriteInt64("Count", Count);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object using an IDecoder.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            RepresentativeValue = decoder.ReadDouble("RepresentativeValue");

            Interval = (Opc.Ua.Range)decoder.ReadEncodeable("Interval", typeof(Opc.Ua.Range));

            Count = decoder.ReadInt64("Count");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if two objects are equal.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            HistogramBinDataTyp value = encodeable as HistogramBinDataTyp;

            if (value == null)
            {
                return false;
            }

            if (!Utils.IsEqual(m_representativeValue, value.m_representativeValue)) return false;
            if (!Utils.IsEqual(m_interval, value.m_interval)) return false;
            if (!Utils.IsEqual(m_count, value.m_count)) return false;

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public new object MemberwiseClone()
        {
            HistogramBinDataTyp clone = (HistogramBinDataTyp)base.MemberwiseClone();

            clone.m_representativeValue = (double)Utils.Clone(this.m_representativeValue);
            clone.m_interval = (Opc.Ua.Range)Utils.Clone(this.m_interval);
            clone.m_count = (long)Utils.Clone(this.m_count);

            return clone;
        }
        #endregion

        #region Private Fields
        private double m_representativeValue;
        private Opc.Ua.Range m_interval;
        private long m_count;
        #endregion
    }
    #endif
    #endregion

    #region HistogramBinDataTypCollection Class
    #if (!OPCUA_EXCLUDE_HistogramBinDataTypCollection)
    /// <summary>
    /// A collection of HistogramBinDataTyp objects.
    /// </summary>
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfHistogramBinDataTyp", Namespace = "http://landalia.com/UA/Management/Types.xsd", ItemName = "HistogramBinDataTyp")]
    public class HistogramBinDataTypCollection : List<HistogramBinDataTyp>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public HistogramBinDataTypCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity.
        /// </summary>
        public HistogramBinDataTypCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public HistogramBinDataTypCollection(IEnumerable<HistogramBinDataTyp> collection) : base(collection) {}
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator HistogramBinDataTypCollection(HistogramBinDataTyp[] values)
        {
            if (values != null)
            {
                return new HistogramBinDataTypCollection(values);
            }

            return new HistogramBinDataTypCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator HistogramBinDataTyp[](HistogramBinDataTypCollection values)
        {
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region IClonable Members

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object MemberwiseClone()
        {
            HistogramBinDataTypCollection clone = new HistogramBinDataTypCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((HistogramBinDataTyp)Utils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
   
    #endif
    #endregion
}
