using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    #region DeviationDataType Class
    #if (!OPCUA_EXCLUDE_DeviationDataType)
    /// <summary>
    /// Stores an instance of the DeviationDataType DataType.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class DeviationDataType : CounterValueDataType
    {
        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public DeviationDataType()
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
            m_max = (long)0;
            m_min = (long)0;
            m_mean = (double)0;
            m_variance = (double)0;
            m_stdDeviation = (double)0;
            m_histogram = new HistogramBinDataTypCollection();
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [DataMember(Name = "Max", IsRequired = false, Order = 1)]
        public long Max
        {
            get { return m_max;  }

            set { m_max = value;  }
        }

        /// <remarks />
        [DataMember(Name = "Min", IsRequired = false, Order = 2)]
        public long Min
        {
            get { return m_min;  }

            set { m_min = value;  }
        }

        /// <remarks />
        [DataMember(Name = "Mean", IsRequired = false, Order = 3)]
        public double Mean
        {
            get { return m_mean;  }

            set { m_mean = value;  }
        }

        /// <remarks />
        [DataMember(Name = "Variance", IsRequired = false, Order = 4)]
        public double Variance
        {
            get { return m_variance;  }

            set { m_variance = value;  }
        }

        /// <remarks />
        [DataMember(Name = "StdDeviation", IsRequired = false, Order = 5)]
        public double StdDeviation
        {
            get { return m_stdDeviation;  }

            set { m_stdDeviation = value;  }
        }

        /// <remarks />
        [DataMember(Name = "Histogram", IsRequired = false, Order = 6)]
        public HistogramBinDataTypCollection Histogram
        {
            get { return m_histogram; }

            set
            {
                m_histogram = value;

                if (value == null)
                {
                    m_histogram = new HistogramBinDataTypCollection();
                }
            }
        }
        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public new object MemberwiseClone()
        {
            DeviationDataType clone = (DeviationDataType)base.MemberwiseClone();

            clone.m_max = (long)Utils.Clone(this.m_max);
            clone.m_min = (long)Utils.Clone(this.m_min);
            clone.m_mean = (double)Utils.Clone(this.m_mean);
            clone.m_variance = (double)Utils.Clone(this.m_variance);
            clone.m_stdDeviation = (double)Utils.Clone(this.m_stdDeviation);
            clone.m_histogram = (HistogramBinDataTypCollection)Utils.Clone(this.m_histogram);

            return clone;
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// The identifier for the DataType.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.DeviationDataType; }
        }

        /// <summary>
        /// The identifier for the default binary encoding.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.DeviationDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the default XML encoding.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.DeviationDataType_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes the object using an IEncoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {

            base.Encode(encoder);

            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteInt64("Max", Max);

            encoder.WriteInt64("Min", Min);

            encoder.WriteDouble("Mean", Mean);

            encoder.WriteDouble("Variance", Variance);

            encoder.WriteDouble("StdDeviation", StdDeviation);

            encoder.WriteEncodeableArray("Histogram", Histogram.ToArray(), typeof(HistogramBinDataTyp));

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object using an IDecoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            Max = decoder.ReadInt64("Max");

            Min = decoder.ReadInt64("Min");

            Mean = decoder.ReadDouble("Mean");

            Variance = decoder.ReadDouble("Variance");

            StdDeviation = decoder.ReadDouble("StdDeviation");

            Histogram = (HistogramBinDataTypCollection)(HistogramBinDataTyp[])decoder.ReadEncodeableArray("Histogram", typeof(HistogramBinDataTyp));

            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if two objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            DeviationDataType value = encodeable as DeviationDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!Utils.IsEqual(m_max, value.m_max)) return false;
            if (!Utils.IsEqual(m_min, value.m_min)) return false;
            if (!Utils.IsEqual(m_mean, value.m_mean)) return false;
            if (!Utils.IsEqual(m_variance, value.m_variance)) return false;
            if (!Utils.IsEqual(m_stdDeviation, value.m_stdDeviation)) return false;
            if (!Utils.IsEqual(m_histogram, value.m_histogram)) return false;

            return true;
        }
        #endregion

        #region Private Fields
        private long m_max;
        private long m_min;
        private double m_mean;
        private double m_variance;
        private double m_stdDeviation;
        private HistogramBinDataTypCollection m_histogram;
        #endregion
    }
    #endif
    #endregion

    #region DeviationDataTypeCollection Class
    #if (!OPCUA_EXCLUDE_DeviationDataTypeCollection)
    /// <summary>
    /// A collection of DeviationDataType objects.
    /// </summary>
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfDeviationDataType", Namespace = "http://landalia.com/UA/Management/Types.xsd", ItemName = "DeviationDataType")]
    public class DeviationDataTypeCollection : List<DeviationDataType>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public DeviationDataTypeCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity.
        /// </summary>
        public DeviationDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public DeviationDataTypeCollection(IEnumerable<DeviationDataType> collection) : base(collection) {}
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator DeviationDataTypeCollection(DeviationDataType[] values)
        {
            if (values != null)
            {
                return new DeviationDataTypeCollection(values);
            }

            return new DeviationDataTypeCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator DeviationDataType[](DeviationDataTypeCollection values)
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
            DeviationDataTypeCollection clone = new DeviationDataTypeCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((DeviationDataType)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
