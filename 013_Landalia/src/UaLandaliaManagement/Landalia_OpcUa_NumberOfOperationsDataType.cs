using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    #region NumberOfOperationsDataType Class
    #if (!OPCUA_EXCLUDE_NumberOfOperationsDataType)
    /// <summary>
    /// Stores an instance of the NumberOfOperationsDataType DataType.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class NumberOfOperationsDataType : CounterValueDataType
    {
        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public NumberOfOperationsDataType()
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
            m_error = (long)0;
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [DataMember(Name = "Error", IsRequired = false, Order = 1)]
        public long Error
        {
            get { return m_error;  }

            set { m_error = value;  }
        }
        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        public new object MemberwiseClone()
        {
            NumberOfOperationsDataType clone = (NumberOfOperationsDataType)base.MemberwiseClone();
         
            clone.m_error = (long)Utils.Clone(this.m_error);
            
            return clone;
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// The identifier for the DataType.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.NumberOfOperationsDataType; }
        }

        /// <summary>
        /// The identifier for the default binary encoding.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.NumberOfOperationsDataType_Encoding_DefaultBinary; }
        }

        /// <summary>
        /// The identifier for the default XML encoding.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.NumberOfOperationsDataType_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Encodes the object using an IEncoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {

            base.Encode(encoder);

            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteInt64("Error", Error);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object using an IDecoder.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);

            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            Error = decoder.ReadInt64("Error");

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

            NumberOfOperationsDataType value = encodeable as NumberOfOperationsDataType;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!Utils.IsEqual(m_error, value.m_error)) return false;

            return true;
        }
        #endregion

        #region Private Fields
        private long m_error;
        #endregion
    }
    #endif
    #endregion

    #region NumberOfOperationsDataTypeCollection Class
    #if (!OPCUA_EXCLUDE_NumberOfOperationsDataTypeCollection)
    /// <summary>
    /// A collection of NumberOfOperationsDataType objects.
    /// </summary>
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    [CollectionDataContract(Name = "ListOfNumberOfOperationsDataType", Namespace = "http://landalia.com/UA/Management/Types.xsd", ItemName = "NumberOfOperationsDataType")]
    public class NumberOfOperationsDataTypeCollection : List<NumberOfOperationsDataType>
    {
        #region Constructors
        /// <summary>
        /// Initializes the collection with default values.
        /// </summary>
        public NumberOfOperationsDataTypeCollection() {}

        /// <summary>
        /// Initializes the collection with an initial capacity.
        /// </summary>
        public NumberOfOperationsDataTypeCollection(int capacity) : base(capacity) {}

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public NumberOfOperationsDataTypeCollection(IEnumerable<NumberOfOperationsDataType> collection) : base(collection) {}
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator NumberOfOperationsDataTypeCollection(NumberOfOperationsDataType[] values)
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
        public static explicit operator NumberOfOperationsDataType[](NumberOfOperationsDataTypeCollection values)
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
            NumberOfOperationsDataTypeCollection clone = new NumberOfOperationsDataTypeCollection(this.Count);
            
            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((NumberOfOperationsDataType)Utils.Clone(this[ii]));
            }
            
            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
