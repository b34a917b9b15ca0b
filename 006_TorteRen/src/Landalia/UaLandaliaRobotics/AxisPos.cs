namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using NormeTra.UaBase;
    using NormeTra.UaServer;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    #region AxisPos Class
    #if (!OPCUA_EXCLUDE_AxisPos)

    /// <summary>
    /// Robot axis position.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Robotics/Types.xsd")]
    public class AxisPos : Pos
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public AxisPos()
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
            m_Axis = new DoubleCollection();
        }
        #endregion

        #region Private Fields
        private DoubleCollection m_Axis;
        #endregion

        #region Public Properties

        /// <summary>
        /// An array of values in degrees for the individual axes of the robot.
        /// </summary>
        [DataMember(Name = "Axis", IsRequired = false, Order = 1)]
        public DoubleCollection Axis
        {
            get { return m_Axis; }

            set 
            {
                m_Axis = value;
                
                if (value == null)
                {
                    m_Axis = new DoubleCollection();
                }
            }
        }
        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Returns the data type id for the structure.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.AxisPos; }
        }
        
        /// <summary>
        /// Returns the id of the default binary encoding for the structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.AxisPos_Encoding_DefaultBinary; }
        }
        
        /// <summary>
        /// Returns the id of the default XML encoding for the structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.AxisPos_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Writes the object to an Encoder.
        /// </summary>
        public override void Encode(NormeTra.UaBase.IEncoder encoder)
        {
            base.Encode(encoder);
            
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDoubleArray("Axis", Axis);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Reads the object from an Decoder.
        /// </summary>
        public override void Decode(NormeTra.UaBase.IDecoder decoder)
        {
            base.Decode(decoder);
            
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
            
            Axis = decoder.ReadDoubleArray("Axis");

            decoder.PopNamespace();
        }
        #endregion

        #region IEquatable<AxisPos> Members
        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            AxisPos value = encodeable as AxisPos;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_Axis, value.m_Axis)) return false;
  
            return true;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            AxisPos clone = (AxisPos)base.Clone();

            clone.m_Axis = (DoubleCollection)TypeUtils.Clone(m_Axis);

            return clone;
        }
        #endregion
    }
    #endif
    #endregion

    #region AxisPosCollection Class
    #if (!OPCUA_EXCLUDE_AxisPosCollection)
    /// <summary>
    /// A collection of AxisPos objects.
    /// </summary>
    [CollectionDataContract(Name = "ListOfAxisPos", Namespace = "http://landalia.com/UA/Robotics/", ItemName="AxisPos")]
    public class AxisPosCollection : List<AxisPos>, ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        public AxisPosCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        public AxisPosCollection(int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Initializes the collection with another collection.
        /// </summary>
        public AxisPosCollection(IEnumerable<AxisPos> collection)
        : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <summary>
        /// Converts an array to a collection.
        /// </summary>
        public static implicit operator AxisPosCollection(AxisPos[] values)
        {
            if (values != null)
            {
                return new AxisPosCollection(values);
            }
            
            return new AxisPosCollection();
        }

        /// <summary>
        /// Converts a collection to an array.
        /// </summary>
        public static explicit operator AxisPos[](AxisPosCollection values)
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
            AxisPosCollection clone = new AxisPosCollection(this.Count);

            for (int ii = 0; ii < this.Count; ii++)
            {
                clone.Add((AxisPos)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
