namespace Landalia.UaLandaliaManagement
{
    #region CompressionStrategyCollection Class
#if (!OPCUA_EXCLUDE_CompressionStrategyCollection)
    /// <summary>
    /// A collection of CompressionStrategy objects.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract]
    public class CompressionStrategyCollection : System.Collections.Generic.List<Landalia.UaLandaliaManagement.CompressionStrategy>, System.ICloneable
    {
        #region Public Methods
            
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public CompressionStrategyCollection() {}

        /// <summary>
        /// Initializes an empty collection with a capacity.
        /// </summary>
        public CompressionStrategyCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        public CompressionStrategyCollection(System.Collections.Generic.IEnumerable<Landalia.UaLandaliaManagement.CompressionStrategy> collection) : base (collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator CompressionStrategyCollection(Landalia.UaLandaliaManagement.CompressionStrategy[] values)
        {
            if (values != null)
            {
                return new CompressionStrategyCollection(values);
            }

            return new CompressionStrategyCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator Landalia.UaLandaliaManagement.CompressionStrategy[](CompressionStrategyCollection values)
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
            var clone = new CompressionStrategyCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Landalia.UaLandaliaManagement.CompressionStrategy)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
#endif
    #endregion

    #region SmartAttributeFlagsCollection Class
#if (!OPCUA_EXCLUDE_SmartAttributeFlagsCollection)
    /// <summary>
    /// A collection of SmartAttributeFlags objects.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract]
    public class SmartAttributeFlagsCollection : System.Collections.Generic.List<Landalia.UaLandaliaManagement.SmartAttributeFlags>, System.ICloneable
    {
        #region Public Methods
            
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public SmartAttributeFlagsCollection() {}

        /// <summary>
        /// Initializes an empty collection with a capacity.
        /// </summary>
        public SmartAttributeFlagsCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        public SmartAttributeFlagsCollection(System.Collections.Generic.IEnumerable<Landalia.UaLandaliaManagement.SmartAttributeFlags> collection) : base (collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator SmartAttributeFlagsCollection(Landalia.UaLandaliaManagement.SmartAttributeFlags[] values)
        {
            if (values != null)
            {
                return new SmartAttributeFlagsCollection(values);
            }

            return new SmartAttributeFlagsCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator Landalia.UaLandaliaManagement.SmartAttributeFlags[](SmartAttributeFlagsCollection values)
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
            var clone = new SmartAttributeFlagsCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Landalia.UaLandaliaManagement.SmartAttributeFlags)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
#endif
    #endregion

    #region CounterValueDataTypeCollection Class
#if (!OPCUA_EXCLUDE_CounterValueDataTypeCollection)
    /// <summary>
    /// A collection of CounterValueDataType objects.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Name = "ListOfCounterValueDataType", Namespace = "http://landalia.com/UA/Management/", ItemName = "CounterValueDataType")]
    public class CounterValueDataTypeCollection : System.Collections.Generic.List<Landalia.UaLandaliaManagement.CounterValueDataType>, System.ICloneable
    {
        #region Public Methods
            
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public CounterValueDataTypeCollection() {}

        /// <summary>
        /// Initializes an empty collection with a capacity.
        /// </summary>
        public CounterValueDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        public CounterValueDataTypeCollection(System.Collections.Generic.IEnumerable<Landalia.UaLandaliaManagement.CounterValueDataType> collection) : base (collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator CounterValueDataTypeCollection(Landalia.UaLandaliaManagement.CounterValueDataType[] values)
        {
            if (values != null)
            {
                return new CounterValueDataTypeCollection(values);
            }

            return new CounterValueDataTypeCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator Landalia.UaLandaliaManagement.CounterValueDataType[](CounterValueDataTypeCollection values)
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
            var clone = new CounterValueDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Landalia.UaLandaliaManagement.CounterValueDataType)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
#endif
    #endregion

    #region DeviationDataType Class
    #if (!OPCUA_EXCLUDE_DeviationDataType)
    /// <summary>
    /// A data type associated with the deviation value.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class DeviationDataType : Landalia.UaLandaliaManagement.CounterValueDataType
    {
        #region Private Fields
        private long m_Max;
        private long m_Min;
        private double m_Mean;
        private double m_Variance;
        private double m_StdDeviation;
        private Landalia.UaLandaliaManagement.HistogramBinDataTypCollection m_Histogram;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public DeviationDataType()
        {
            Initialize();
        }
        
        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(System.Runtime.Serialization.StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_Max = (long)0;
            m_Min = (long)0;
            m_Mean = (double)0;
            m_Variance = (double)0;
            m_StdDeviation = (double)0;
            m_Histogram = new Landalia.UaLandaliaManagement.HistogramBinDataTypCollection();
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// The Max.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Max", IsRequired = false, Order = 1)]
        public long Max
        {
            get { return m_Max;  }
            set { m_Max = value; }
        }

        /// <summary>
        /// The Min.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Min", IsRequired = false, Order = 2)]
        public long Min
        {
            get { return m_Min;  }
            set { m_Min = value; }
        }

        /// <summary>
        /// The Mean.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Mean", IsRequired = false, Order = 3)]
        public double Mean
        {
            get { return m_Mean;  }   
            set { m_Mean = value; }
        }

        /// <summary>
        /// The Variance.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Variance", IsRequired = false, Order = 4)]
        public double Variance
        {
            get { return m_Variance;  }   
            set { m_Variance = value; }
        }

        /// <summary>
        /// The StdDeviation.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "StdDeviation", IsRequired = false, Order = 5)]
        public double StdDeviation
        {
            get { return m_StdDeviation;  }   
            set { m_StdDeviation = value; }
        }

        /// <summary>
        /// The Histogram.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Histogram", IsRequired = false, Order = 6)]
        public Landalia.UaLandaliaManagement.HistogramBinDataTypCollection Histogram
        {
            get { return m_Histogram;  }
            
            set 
            { 
                m_Histogram = value;

                if (value == null)
                {
                    m_Histogram = new Landalia.UaLandaliaManagement.HistogramBinDataTypCollection();
                }
            }
        }
        #endregion
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the data type.
        /// </summary>
        public override NormeTra.UaBase.ExpandedNodeId TypeId
        { 
            get { return Landalia.UaLandaliaManagement.DataTypeIds.DeviationDataType; }
        }

        /// <summary>
        /// The binary encoding identifier for the data type.
        /// </summary>
        public override NormeTra.UaBase.ExpandedNodeId BinaryEncodingId
        { 
            get { return Landalia.UaLandaliaManagement.ObjectIds.DeviationDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The XML encoding identifier for the data type.
        /// </summary>
        public override NormeTra.UaBase.ExpandedNodeId XmlEncodingId
        { 
            get { return Landalia.UaLandaliaManagement.ObjectIds.DeviationDataType_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes the object in a stream.
        /// </summary>
        public override void Encode(NormeTra.UaBase.IEncoder encoder)
        {
            base.Encode(encoder);
            
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteInt64("Max", this.Max);

            encoder.WriteInt64("Min", this.Min);

            encoder.WriteDouble("Mean", this.Mean);

            encoder.WriteDouble("Variance", this.Variance);

            encoder.WriteDouble("StdDeviation", this.StdDeviation);

            encoder.WriteEncodeableArray("Histogram", this.Histogram.ToArray(), typeof(Landalia.UaLandaliaManagement.HistogramBinDataTyp));

            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a stream.
        /// </summary>
        public override void Decode(NormeTra.UaBase.IDecoder decoder)
        {
            base.Decode(decoder);
            
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            this.Max = decoder.ReadInt64("Max");

            this.Min = decoder.ReadInt64("Min");

            this.Mean = decoder.ReadDouble("Mean");

            this.Variance = decoder.ReadDouble("Variance");

            this.StdDeviation = decoder.ReadDouble("StdDeviation");

            this.Histogram = (Landalia.UaLandaliaManagement.HistogramBinDataTypCollection)(Landalia.UaLandaliaManagement.HistogramBinDataTyp[])decoder.ReadEncodeableArray("Histogram", typeof(Landalia.UaLandaliaManagement.HistogramBinDataTyp));

            decoder.PopNamespace();
        }
        
        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(NormeTra.UaBase.IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            var value = encodeable as DeviationDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_Max, value.m_Max))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_Min, value.m_Min))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_Mean, value.m_Mean))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_Variance, value.m_Variance))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_StdDeviation, value.m_StdDeviation))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_Histogram, value.m_Histogram))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            var clone = (DeviationDataType)base.Clone();
            
            clone.m_Max = (long)NormeTra.UaBase.TypeUtils.Clone(this.m_Max);
            clone.m_Min = (long)NormeTra.UaBase.TypeUtils.Clone(this.m_Min);
            clone.m_Mean = (double)NormeTra.UaBase.TypeUtils.Clone(this.m_Mean);
            clone.m_Variance = (double)NormeTra.UaBase.TypeUtils.Clone(this.m_Variance);
            clone.m_StdDeviation = (double)NormeTra.UaBase.TypeUtils.Clone(this.m_StdDeviation);
            clone.m_Histogram = (Landalia.UaLandaliaManagement.HistogramBinDataTypCollection)NormeTra.UaBase.TypeUtils.Clone(this.m_Histogram);

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
    
    #region DeviationDataTypeCollection Class
#if (!OPCUA_EXCLUDE_DeviationDataTypeCollection)
    /// <summary>
    /// A collection of DeviationDataType objects.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Name = "ListOfDeviationDataType", Namespace = "http://landalia.com/UA/Management/", ItemName = "DeviationDataType")]
    public class DeviationDataTypeCollection : System.Collections.Generic.List<Landalia.UaLandaliaManagement.DeviationDataType>, System.ICloneable
    {
        #region Public Methods
            
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public DeviationDataTypeCollection() {}

        /// <summary>
        /// Initializes an empty collection with a capacity.
        /// </summary>
        public DeviationDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        public DeviationDataTypeCollection(System.Collections.Generic.IEnumerable<Landalia.UaLandaliaManagement.DeviationDataType> collection) : base (collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator DeviationDataTypeCollection(Landalia.UaLandaliaManagement.DeviationDataType[] values)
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
        public static explicit operator Landalia.UaLandaliaManagement.DeviationDataType[](DeviationDataTypeCollection values)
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
            var clone = new DeviationDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Landalia.UaLandaliaManagement.DeviationDataType)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
#endif
    #endregion

    #region NumberOfOperationsDataType Class
    #if (!OPCUA_EXCLUDE_NumberOfOperationsDataType)
    /// <summary>
    /// A data type associated with the count of operations value.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class NumberOfOperationsDataType : Landalia.UaLandaliaManagement.CounterValueDataType
    {
        #region Private Fields
        private long m_Error;
        #endregion
        
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public NumberOfOperationsDataType()
        {
            Initialize();
        }
        
        [System.Runtime.Serialization.OnDeserializing()]
        private void Initialize(System.Runtime.Serialization.StreamingContext context)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            m_Error = (long)0;
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// The Error.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Error", IsRequired = false, Order = 1)]
        public long Error
        {
            get { return m_Error;  }   
            set { m_Error = value; }
        }
        #endregion
        
        #region IEncodeable Members
        /// <summary>
        /// The identifier for the data type.
        /// </summary>
        public override NormeTra.UaBase.ExpandedNodeId TypeId
        { 
            get { return Landalia.UaLandaliaManagement.DataTypeIds.NumberOfOperationsDataType; }
        }

        /// <summary>
        /// The binary encoding identifier for the data type.
        /// </summary>
        public override NormeTra.UaBase.ExpandedNodeId BinaryEncodingId
        { 
            get { return Landalia.UaLandaliaManagement.ObjectIds.NumberOfOperationsDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The XML encoding identifier for the data type.
        /// </summary>
        public override NormeTra.UaBase.ExpandedNodeId XmlEncodingId
        { 
            get { return Landalia.UaLandaliaManagement.ObjectIds.NumberOfOperationsDataType_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes the object in a stream.
        /// </summary>
        public override void Encode(NormeTra.UaBase.IEncoder encoder)
        {
            base.Encode(encoder);
            
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteInt64("Error", this.Error);

            encoder.PopNamespace();
        }
        
        /// <summary>
        /// Decodes the object from a stream.
        /// </summary>
        public override void Decode(NormeTra.UaBase.IDecoder decoder)
        {
            base.Decode(decoder);
            
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            this.Error = decoder.ReadInt64("Error");

            decoder.PopNamespace();
        }
        
        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(NormeTra.UaBase.IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            var value = encodeable as NumberOfOperationsDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!NormeTra.UaBase.TypeUtils.IsEqual(this.m_Error, value.m_Error))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            var clone = (NumberOfOperationsDataType)base.Clone();
            
            clone.m_Error = (long)NormeTra.UaBase.TypeUtils.Clone(this.m_Error);

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
    
    #region NumberOfOperationsDataTypeCollection Class
#if (!OPCUA_EXCLUDE_NumberOfOperationsDataTypeCollection)
    /// <summary>
    /// A collection of NumberOfOperationsDataType objects.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Name = "ListOfNumberOfOperationsDataType", Namespace = "http://landalia.com/UA/Management/", ItemName = "NumberOfOperationsDataType")]
    public class NumberOfOperationsDataTypeCollection : System.Collections.Generic.List<Landalia.UaLandaliaManagement.NumberOfOperationsDataType>, System.ICloneable
    {
        #region Public Methods
            
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public NumberOfOperationsDataTypeCollection() {}

        /// <summary>
        /// Initializes an empty collection with a capacity.
        /// </summary>
        public NumberOfOperationsDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        public NumberOfOperationsDataTypeCollection(System.Collections.Generic.IEnumerable<Landalia.UaLandaliaManagement.NumberOfOperationsDataType> collection) : base (collection) {}

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator NumberOfOperationsDataTypeCollection(Landalia.UaLandaliaManagement.NumberOfOperationsDataType[] values)
        {
            if (values != null)
            {
                return new NumberOfOperationsDataTypeCollection(values);
            }

            return new NumberOfOperationsDataTypeCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator Landalia.UaLandaliaManagement.NumberOfOperationsDataType[](NumberOfOperationsDataTypeCollection values)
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
            var clone = new NumberOfOperationsDataTypeCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Landalia.UaLandaliaManagement.NumberOfOperationsDataType)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
#endif
    #endregion
    
    #region HistogramBinDataType Collection Class
    #if (!OPCUA_EXCLUDE_HistogramBinDataTypCollection)
    /// <summary>
    /// Collection of HistogramBinDataTyp.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Name = "ListOfHistogramBinDataTyp", Namespace = "http://landalia.com/UA/Management/", ItemName = "HistogramBinDataTyp")]
    public class HistogramBinDataTypCollection : System.Collections.Generic.List<Landalia.UaLandaliaManagement.HistogramBinDataTyp>, System.ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public HistogramBinDataTypCollection() { }

        /// <summary>
        /// Initializes an empty collection with a capacity.
        /// </summary>
        public HistogramBinDataTypCollection(int capacity) : base(capacity) { }

        /// <summary>
        /// Initializes the collection from another collection.
        /// </summary>
        public HistogramBinDataTypCollection(System.Collections.Generic.IEnumerable<Landalia.UaLandaliaManagement.HistogramBinDataTyp> collection) : base(collection) { }

        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator HistogramBinDataTypCollection(Landalia.UaLandaliaManagement.HistogramBinDataTyp[] values)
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
        public static explicit operator Landalia.UaLandaliaManagement.HistogramBinDataTyp[](HistogramBinDataTypCollection values)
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
            var clone = new HistogramBinDataTypCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Landalia.UaLandaliaManagement.HistogramBinDataTyp)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
