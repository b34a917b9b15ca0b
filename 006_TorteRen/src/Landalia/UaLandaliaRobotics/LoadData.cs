/*
 * Carries a robot load (mass, center of mass and inertia) as a structured value that can be
 * written to and read from an encoder, compared and copied. Encode and Decode go through the three
 * fields in one fixed order inside a pushed namespace. The setters of the two nested members turn
 * null into a fresh empty instance, so after construction, deserialization or decoding those
 * members are not null. IsEqual and Clone work field by field.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region LoadData Class
    /// <summary>Load of a robot: mass, center of mass and inertia.</summary>
    [DataContract(Namespace="http://landalia.com/UA/Robotics/Types.xsd")]
    public class LoadData : IEncodeable, ICloneable
    {
        #region Constructors
        public LoadData()
        {
            Initialize();
        }

        /// <summary>
        /// Data contract deserialization does not run the constructor, so this hook sets the
        /// defaults before members are read; a member missing from the input (IsRequired=false)
        /// keeps its default here.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_Mass = (double)0;
            // Nested members start as empty instances rather than null, which the setters below
            // keep up.
            m_CenterOfMass = new ThreeDFrame();
            m_Inertia = new ThreeDVector();
        }
        #endregion

        #region DataMembers
        [DataMember(Name="Mass", IsRequired=false, Order=1)]
        public double Mass
        {
            get { return m_Mass;  }
            set { m_Mass = value;  }
        }

        [DataMember(Name="CenterOfMass", IsRequired=false, Order=2)]
        public ThreeDFrame CenterOfMass
        {
            get { return m_CenterOfMass;  }

            set
            {
                m_CenterOfMass = value;

                // A null assignment, for instance from a decoder that found no value, is swapped
                // for an empty frame instead of being stored.
                if (value == null)
                {
                    m_CenterOfMass = new ThreeDFrame();
                }
            }
        }

        [DataMember(Name="Inertia", IsRequired=false, Order=3)]
        public ThreeDVector Inertia
        {
            get { return m_Inertia;  }

            set
            {
                m_Inertia = value;

                if (value == null)
                {
                    m_Inertia = new ThreeDVector();
                }
            }
        }
        #endregion

        #region Public Properties
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.LoadData; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.LoadData_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.LoadData_Encoding_DefaultXml; }
        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// Decode reads the fields in this same order; a positional binary stream would be misread
        /// if the two orders differed.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            encoder.WriteDouble("Mass", Mass);
            encoder.WriteEncodeable("CenterOfMass", CenterOfMass, typeof(ThreeDFrame));
            encoder.WriteEncodeable("Inertia", Inertia, typeof(ThreeDVector));

            // Each PushNamespace has to be matched by a PopNamespace so the encoder's namespace
            // stack is restored for the caller.
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");

            // Values go through the properties, not the fields, so a null nested value read here
            // ends up as an empty instance.
            Mass = decoder.ReadDouble("Mass");
            CenterOfMass = (ThreeDFrame)decoder.ReadEncodeable("CenterOfMass", typeof(ThreeDFrame));
            Inertia = (ThreeDVector)decoder.ReadEncodeable("Inertia", typeof(ThreeDVector));

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // The same instance is equal at once; an argument of another type or null gives false
            // below.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            LoadData value = encodeable as LoadData;

            if (value == null)
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_Mass, value.m_Mass)) return false;
            if (!TypeUtils.IsEqual(m_CenterOfMass, value.m_CenterOfMass)) return false;
            if (!TypeUtils.IsEqual(m_Inertia, value.m_Inertia)) return false;

            return true;
        }

        public virtual Object Clone()
        {
            // MemberwiseClone alone would leave the clone sharing the nested frame and vector
            // objects with this one, so each field is then reassigned from TypeUtils.Clone.
            LoadData clone = (LoadData)this.MemberwiseClone();

            clone.m_Mass = (double)TypeUtils.Clone(this.m_Mass);
            clone.m_CenterOfMass = (ThreeDFrame)TypeUtils.Clone(this.m_CenterOfMass);
            clone.m_Inertia = (ThreeDVector)TypeUtils.Clone(this.m_Inertia);

            return clone;
        }
        #endregion

        #region Private Fields
        private double m_Mass;
        private ThreeDFrame m_CenterOfMass;
        private ThreeDVector m_Inertia;
        #endregion
    }
    #endregion
}
