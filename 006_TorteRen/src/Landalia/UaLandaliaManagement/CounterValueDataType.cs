/*
 * Pairs a signed 64-bit count with a measurement time as an encodeable structure. Initialize sets
 * both to zero, both from the constructor and before data-contract deserialization. Encode and
 * Decode move Count then MeasurementTime under the management types namespace, and IsEqual and
 * Clone work field by field. The members are virtual, so derived types can add fields and report
 * their own type and encoding ids.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaManagement
{
    #region CounterValueDataType Class
    /// <summary>A count with its measurement time; base of DeviationDataType and NumberOfOperationsDataType.</summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class CounterValueDataType : IEncodeable, ICloneable
    {
        #region Constructors
        public CounterValueDataType()
        {
            Initialize();
        }

        /// <summary>
        /// Data-contract deserialization creates the object without running the constructor, so
        /// this hook resets the fields to their defaults before the members are read.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_Count = (long)0;
            m_MeasurementTime = (double)0;
        }
        #endregion

        #region Public Properties
        [DataMember(Name = "Count", IsRequired = false, Order = 1)]
        public long Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }

        [DataMember(Name = "MeasurementTime", IsRequired = false, Order = 2)]
        public double MeasurementTime
        {
            get { return m_MeasurementTime; }
            set { m_MeasurementTime = value; }
        }
        #endregion

        #region IEncodeable Members
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.CounterValueDataType; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.CounterValueDataType_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.CounterValueDataType_Encoding_DefaultXml; }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            // Decode reads in the same order. A derived type can call this base method to write
            // these two fields first.
            encoder.WriteInt64("Count", Count);
            encoder.WriteDouble("MeasurementTime", MeasurementTime);

            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            // Values are assigned through the properties, in the order Encode wrote them.
            Count = decoder.ReadInt64("Count");
            MeasurementTime = decoder.ReadDouble("MeasurementTime");

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // The same instance short-circuits to equal. A null or unrelated argument fails the as
            // cast and returns false.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            CounterValueDataType value = encodeable as CounterValueDataType;

            if (value == null)
            {
                return false;
            }

            // Only the two fields of this class are compared, and the first mismatch ends the
            // check.
            if (!TypeUtils.IsEqual(m_Count, value.m_Count)) return false;
            if (!TypeUtils.IsEqual(m_MeasurementTime, value.m_MeasurementTime)) return false;

            return true;
        }

        public virtual object Clone()
        {
            // MemberwiseClone keeps the runtime type, so the derived types can cast the result of base.Clone.
            CounterValueDataType clone = (CounterValueDataType)this.MemberwiseClone();

            clone.m_Count = (long)TypeUtils.Clone(m_Count);
            clone.m_MeasurementTime = (double)TypeUtils.Clone(m_MeasurementTime);

            return clone;
        }
        #endregion

        #region Private Fields
        private long m_Count;
        private double m_MeasurementTime;
        #endregion
    }
    #endregion
}
