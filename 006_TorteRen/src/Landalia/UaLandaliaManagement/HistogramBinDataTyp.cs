/*
 * Describes one histogram bin as an encodeable structure: a double representative value, a Range
 * interval and a 64-bit count. Initialize gives zero values and an empty Range, and the Interval
 * setter replaces null with a new Range. As a result, Interval is never null after construction,
 * deserialization or Decode. Encode and Decode move the three fields in order under the management
 * types namespace, with the interval as a nested Range encodeable, and IsEqual and Clone work
 * field by field.
 */
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;
using Range = NormeTra.UaBase.Range;

namespace Landalia.UaLandaliaManagement
{
    #region HistogramBinDataTyp Class
    /// <summary>One bin of a deviation histogram: representative value, interval and count.</summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class HistogramBinDataTyp : IEncodeable, ICloneable
    {
        #region Constructors
        public HistogramBinDataTyp()
        {
            Initialize();
        }

        /// <summary>
        /// Runs before data-contract deserialization fills the members, because that path skips the
        /// constructor. Without it, Interval could stay null when the Interval member is absent
        /// from the input.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_RepresentativeValue = (double)0;
            m_Interval = new Range();
            m_Count = (long)0;
        }
        #endregion

        #region Public Properties
        [DataMember(Name = "RepresentativeValue", IsRequired = false, Order = 1)]
        public double RepresentativeValue
        {
            get { return m_RepresentativeValue; }
            set { m_RepresentativeValue = value; }
        }

        [DataMember(Name = "Interval", IsRequired = false, Order = 2)]
        public Range Interval
        {
            get { return m_Interval; }

            // Assigning null stores a new empty Range instead, so callers and Encode can use
            // Interval without a null check.
            set
            {
                m_Interval = value;

                if (value == null)
                {
                    m_Interval = new Range();
                }
            }
        }

        [DataMember(Name = "Count", IsRequired = false, Order = 3)]
        public long Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        #endregion

        #region IEncodeable Members
        public virtual ExpandedNodeId TypeId
        {
            get { return DataTypeIds.HistogramBinDataTyp; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ObjectIds.HistogramBinDataTyp_Encoding_DefaultBinary; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ObjectIds.HistogramBinDataTyp_Encoding_DefaultXml; }
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            encoder.WriteDouble("RepresentativeValue", RepresentativeValue);
            // The interval is written as a nested Range structure between the two scalar fields,
            // and Decode must read it at the same position.
            encoder.WriteEncodeable("Interval", Interval, typeof(Range));
            encoder.WriteInt64("Count", Count);

            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            RepresentativeValue = decoder.ReadDouble("RepresentativeValue");
            // If the decoder returns null for the interval, the setter substitutes an empty Range.
            Interval = (Range)decoder.ReadEncodeable("Interval", typeof(Range));
            Count = decoder.ReadInt64("Count");

            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            HistogramBinDataTyp value = encodeable as HistogramBinDataTyp;

            if (value == null)
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_RepresentativeValue, value.m_RepresentativeValue)) return false;
            // The intervals are compared through TypeUtils.IsEqual rather than by reference.
            if (!TypeUtils.IsEqual(m_Interval, value.m_Interval)) return false;
            if (!TypeUtils.IsEqual(m_Count, value.m_Count)) return false;

            return true;
        }

        public virtual object Clone()
        {
            HistogramBinDataTyp clone = (HistogramBinDataTyp)this.MemberwiseClone();

            clone.m_RepresentativeValue = (double)TypeUtils.Clone(m_RepresentativeValue);
            // MemberwiseClone copies only the Range reference, and this line replaces it with what
            // TypeUtils.Clone returns for the interval.
            clone.m_Interval = (Range)TypeUtils.Clone(m_Interval);
            clone.m_Count = (long)TypeUtils.Clone(m_Count);

            return clone;
        }
        #endregion

        #region Private Fields
        private double m_RepresentativeValue;
        private Range m_Interval;
        private long m_Count;
        #endregion
    }
    #endregion
}
