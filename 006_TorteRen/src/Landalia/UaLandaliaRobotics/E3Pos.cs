namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using NormeTra.UaBase;
    using NormeTra.UaServer;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    #region E3Pos Class
    #if (!OPCUA_EXCLUDE_E3Pos)

    /// <summary>
    /// Cartesian coordinates of a robot with three additional external axes.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Robotics/Types.xsd")]
    public class E3Pos : Pos
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E3Pos()
        {
            Initialize();
        }

        [System.Runtime.Serialization.OnDeserializing]
        private void Initialize(System.Runtime.Serialization.StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_E1 = default(double);
            m_E2 = default(double);
            m_E3 = default(double);
        }
        #endregion

        #region Private Fields
        private double m_E1;
        private double m_E2;
        private double m_E3;
        #endregion

        #region Public Properties

        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "E1", IsRequired = false, Order = 1)]
        public double E1
        {
            get { return m_E1; }

            set 
            {
                m_E1 = value;
            }
        }
        
        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "E2", IsRequired = false, Order = 2)]
        public double E2
        {
            get { return m_E2; }

            set 
            {
                m_E2 = value;
            }
        }
        
        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "E3", IsRequired = false, Order = 3)]
        public double E3
        {
            get { return m_E3; }

            set 
            {
                m_E3 = value;
            }
        }
        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Returns the data type id for the structure.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.E3Pos; }
        }
        
        /// <summary>
        /// Returns the id of the default binary encoding for the structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.E3Pos_Encoding_DefaultBinary; }
        }
        
        /// <summary>
        /// Returns the id of the default XML encoding for the structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.E3Pos_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Writes the object to an Encoder.
        /// </summary>
        public override void Encode(NormeTra.UaBase.IEncoder encoder)
        {
            base.Encode(encoder);
            
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDouble("E1", E1);

            encoder.WriteDouble("E2", E2);

            encoder.WriteDouble("E3", E3);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Reads the object from an Decoder.
        /// </summary>
        public override void Decode(NormeTra.UaBase.IDecoder decoder)
        {
            base.Decode(decoder);
            
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
            
            E1 = decoder.ReadDouble("E1");

            E2 = decoder.ReadDouble("E2");

            E3 = decoder.ReadDouble("E3");

            decoder.PopNamespace();
        }
        #endregion

        #region IEquatable<E3Pos> Members
        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            E3Pos value = encodeable as E3Pos;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_E1, value.m_E1)) return false;
            if (!TypeUtils.IsEqual(m_E2, value.m_E2)) return false;
            if (!TypeUtils.IsEqual(m_E3, value.m_E3)) return false;
  
            return true;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            E3Pos clone = (E3Pos)base.Clone();

            clone.m_E1 = (double)TypeUtils.Clone(m_E1);
            clone.m_E2 = (double)TypeUtils.Clone(m_E2);
            clone.m_E3 = (double)TypeUtils.Clone(m_E3);

            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region E3PosCollection Class
    #if (!OPCUA_EXCLUDE_E3PosCollection)
    /// <summary>
    /// A collection of E3Pos objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfE3Pos", Namespace = "http://landalia.com/UA/Robotics/", ItemName="E3Pos")]
    public class E3PosCollection : List<E3Pos>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public E3PosCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public E3PosCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public E3PosCollection(IEnumerable<E3Pos> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator E3PosCollection(E3Pos[] values)
        {
            if (values != null)
            {
                return new E3PosCollection(values);
            }
            
            return new E3PosCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator E3Pos[](E3PosCollection values)
        {
            if (values != null)
            {                
                return values.ToArray();
            }
            
            return null;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public object Clone()
        {
            E3PosCollection clone = new E3PosCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((E3Pos)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
