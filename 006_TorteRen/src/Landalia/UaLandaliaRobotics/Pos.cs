namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using NormeTra.UaBase;
    using NormeTra.UaServer;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    #region Pos Class
    #if (!OPCUA_EXCLUDE_Pos)

    /// <summary>
    /// Cartesian coordinates of a robot TCP position.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Robotics/Types.xsd")]
    public class Pos : ThreeDFrame
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public Pos()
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
            m_Status = default(byte);
            m_Turn = default(byte);
        }
        #endregion

        #region Private Fields
        private byte m_Status;
        private byte m_Turn;
        #endregion

        #region Public Properties

        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "Status", IsRequired = false, Order = 1)]
        public byte Status
        {
            get { return m_Status; }

            set 
            {
                m_Status = value;
            }
        }
        
        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "Turn", IsRequired = false, Order = 2)]
        public byte Turn
        {
            get { return m_Turn; }

            set 
            {
                m_Turn = value;
            }
        }
        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Returns the data type id for the structure.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.Pos; }
        }
        
        /// <summary>
        /// Returns the id of the default binary encoding for the structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.Pos_Encoding_DefaultBinary; }
        }
        
        /// <summary>
        /// Returns the id of the default XML encoding for the structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.Pos_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Writes the object to an Encoder.
        /// </summary>
        public override void Encode(NormeTra.UaBase.IEncoder encoder)
        {
            base.Encode(encoder);
            
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteByte("Status", Status);

            encoder.WriteByte("Turn", Turn);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Reads the object from an Decoder.
        /// </summary>
        public override void Decode(NormeTra.UaBase.IDecoder decoder)
        {
            base.Decode(decoder);
            
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
            
            Status = decoder.ReadByte("Status");

            Turn = decoder.ReadByte("Turn");

            decoder.PopNamespace();
        }
        #endregion

        #region IEquatable<Pos> Members
        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            Pos value = encodeable as Pos;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_Status, value.m_Status)) return false;
            if (!TypeUtils.IsEqual(m_Turn, value.m_Turn)) return false;
  
            return true;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            Pos clone = (Pos)base.Clone();

            clone.m_Status = (byte)TypeUtils.Clone(m_Status);
            clone.m_Turn = (byte)TypeUtils.Clone(m_Turn);

            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region PosCollection Class
    #if (!OPCUA_EXCLUDE_PosCollection)
    /// <summary>
    /// A collection of Pos objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfPos", Namespace = "http://landalia.com/UA/Robotics/", ItemName="Pos")]
    public class PosCollection : List<Pos>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public PosCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public PosCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public PosCollection(IEnumerable<Pos> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator PosCollection(Pos[] values)
        {
            if (values != null)
            {
                return new PosCollection(values);
            }
            
            return new PosCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator Pos[](PosCollection values)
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
            PosCollection clone = new PosCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((Pos)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
