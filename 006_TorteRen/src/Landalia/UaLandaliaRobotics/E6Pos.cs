namespace Landalia.UaLandaliaRobotics
{
    using System;
    using System.Runtime.Serialization;
    using NormeTra.UaBase;
    using NormeTra.UaServer;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;

    #region E6Pos Class
    #if (!OPCUA_EXCLUDE_E6Pos)

    /// <summary>
    /// Cartesian coordinates of a robot with six additional external axes.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Robotics/Types.xsd")]
    public class E6Pos : E3Pos
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public E6Pos()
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
            m_E4 = default(double);
            m_E5 = default(double);
            m_E6 = default(double);
        }
        #endregion

        #region Private Fields
        private double m_E4;
        private double m_E5;
        private double m_E6;
        #endregion

        #region Public Properties

        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "E4", IsRequired = false, Order = 1)]
        public double E4
        {
            get { return m_E4; }

            set 
            {
                m_E4 = value;
            }
        }
        
        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "E5", IsRequired = false, Order = 2)]
        public double E5
        {
            get { return m_E5; }

            set 
            {
                m_E5 = value;
            }
        }
        
        /// <summary>
        /// No description available.
        /// </summary>
        [DataMember(Name = "E6", IsRequired = false, Order = 3)]
        public double E6
        {
            get { return m_E6; }

            set 
            {
                m_E6 = value;
            }
        }
        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Returns the data type id for the structure.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            get { return DataTypeIds.E6Pos; }
        }
        
        /// <summary>
        /// Returns the id of the default binary encoding for the structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.E6Pos_Encoding_DefaultBinary; }
        }
        
        /// <summary>
        /// Returns the id of the default XML encoding for the structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.E6Pos_Encoding_DefaultXml; }
        }

        /// <summary>
        /// Writes the object to an Encoder.
        /// </summary>
        public override void Encode(NormeTra.UaBase.IEncoder encoder)
        {
            base.Encode(encoder);
            
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDouble("E4", E4);

            encoder.WriteDouble("E5", E5);

            encoder.WriteDouble("E6", E6);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Reads the object from an Decoder.
        /// </summary>
        public override void Decode(NormeTra.UaBase.IDecoder decoder)
        {
            base.Decode(decoder);
            
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
            
            E4 = decoder.ReadDouble("E4");

            E5 = decoder.ReadDouble("E5");

            E6 = decoder.ReadDouble("E6");

            decoder.PopNamespace();
        }
        #endregion

        #region IEquatable<E6Pos> Members
        /// <summary>
        /// Returns true if the objects are equal.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            if (object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            E6Pos value = encodeable as E6Pos;

            if (value == null)
            {
                return false;
            }

            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_E4, value.m_E4)) return false;
            if (!TypeUtils.IsEqual(m_E5, value.m_E5)) return false;
            if (!TypeUtils.IsEqual(m_E6, value.m_E6)) return false;
  
            return true;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            E6Pos clone = (E6Pos)base.Clone();

            clone.m_E4 = (double)TypeUtils.Clone(m_E4);
            clone.m_E5 = (double)TypeUtils.Clone(m_E5);
            clone.m_E6 = (double)TypeUtils.Clone(m_E6);

            return clone;
        }
        #endregion
    }
    #endif
    #endregion
}
