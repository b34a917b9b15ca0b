/*
 * Holds six axis values, A1 to A6, as doubles in an encodeable structure under the robotics types
 * namespace. Initialize zeroes all six, both from the constructor and before data-contract
 * deserialization. Encode writes them A1 to A6 and Decode reads them back in the same order;
 * IsEqual compares them one by one and Clone copies them. The id properties and the IEncodeable
 * members are virtual, so a derived type can report its own ids and extend encoding, equality and
 * cloning.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region KrlAxis Class
    /// <summary>Axis position of an industrial robot (A1..A6); base of E3Axis and E6Axis.</summary>
    [DataContract(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    public class KrlAxis : IEncodeable, ICloneable
    {
        #region Constructors
        public KrlAxis()
        {
            Initialize();
        }

        /// <summary>
        /// Data-contract deserialization does not run the constructor, so this hook zeroes the axes
        /// first. An axis missing from the input then reads as 0.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_A1 = (double)0;
            m_A2 = (double)0;
            m_A3 = (double)0;
            m_A4 = (double)0;
            m_A5 = (double)0;
            m_A6 = (double)0;
        }
        #endregion

        #region DataMembers
        /// <summary>
        /// Each DataMember carries the same name and order as the field written by Encode, from A1
        /// at order 1 through A6 at order 6.
        /// </summary>
        [DataMember(Name="A1", IsRequired=false, Order=1)]
        public double A1
        {
            get { return m_A1;  }
            set { m_A1 = value;  }
        }

        [DataMember(Name="A2", IsRequired=false, Order=2)]
        public double A2
        {
            get { return m_A2;  }
            set { m_A2 = value;  }
        }

        [DataMember(Name="A3", IsRequired=false, Order=3)]
        public double A3
        {
            get { return m_A3;  }
            set { m_A3 = value;  }
        }

        [DataMember(Name="A4", IsRequired=false, Order=4)]
        public double A4
        {
            get { return m_A4;  }
            set { m_A4 = value;  }
        }

        [DataMember(Name="A5", IsRequired=false, Order=5)]
        public double A5
        {
            get { return m_A5;  }
            set { m_A5 = value;  }
        }

        [DataMember(Name="A6", IsRequired=false, Order=6)]
        public double A6
        {
            get { return m_A6;  }
            set { m_A6 = value;  }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Resolved through the robotics DataTypeIds table, which builds the id from the KrlAxis
        /// constant in the robotics namespace.
        /// </summary>
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.KrlAxis; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.KrlAxis_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.KrlAxis_Encoding_DefaultXml; }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// The six doubles go out in the fixed order A1 to A6. A new axis must be appended here and
        /// read at the same position in Decode.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDouble("A1", A1);
            encoder.WriteDouble("A2", A2);
            encoder.WriteDouble("A3", A3);
            encoder.WriteDouble("A4", A4);
            encoder.WriteDouble("A5", A5);
            encoder.WriteDouble("A6", A6);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Values are assigned through the properties in the order Encode wrote them, since reading
        /// in another order would swap axes.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            A1 = decoder.ReadDouble("A1");
            A2 = decoder.ReadDouble("A2");
            A3 = decoder.ReadDouble("A3");
            A4 = decoder.ReadDouble("A4");
            A5 = decoder.ReadDouble("A5");
            A6 = decoder.ReadDouble("A6");

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // A reference to this same instance is equal without comparing the axes.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            // The as cast accepts KrlAxis and any type derived from it. Anything else, or null, is
            // not equal.
            KrlAxis value = encodeable as KrlAxis;

            if (value == null)
            {
                return false;
            }

            // The axes are compared in order from A1 to A6, and the first mismatch returns false.
            if (!TypeUtils.IsEqual(m_A1, value.m_A1)) return false;
            if (!TypeUtils.IsEqual(m_A2, value.m_A2)) return false;
            if (!TypeUtils.IsEqual(m_A3, value.m_A3)) return false;
            if (!TypeUtils.IsEqual(m_A4, value.m_A4)) return false;
            if (!TypeUtils.IsEqual(m_A5, value.m_A5)) return false;
            if (!TypeUtils.IsEqual(m_A6, value.m_A6)) return false;

            return true;
        }

        public virtual Object Clone()
        {
            // MemberwiseClone keeps the runtime type, so E3Axis/E6Axis can cast the result of base.Clone.
            KrlAxis clone = (KrlAxis)this.MemberwiseClone();

            clone.m_A1 = (double)TypeUtils.Clone(this.m_A1);
            clone.m_A2 = (double)TypeUtils.Clone(this.m_A2);
            clone.m_A3 = (double)TypeUtils.Clone(this.m_A3);
            clone.m_A4 = (double)TypeUtils.Clone(this.m_A4);
            clone.m_A5 = (double)TypeUtils.Clone(this.m_A5);
            clone.m_A6 = (double)TypeUtils.Clone(this.m_A6);

            return clone;
        }
        #endregion

        #region Private Fields
        private double m_A1;
        private double m_A2;
        private double m_A3;
        private double m_A4;
        private double m_A5;
        private double m_A6;
        #endregion
    }
    #endregion
}
