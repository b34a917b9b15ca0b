using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Reflection;

namespace NormeTra.UaBase
{
    #region DataValue Class
    /// <summary>
    /// A data value with an associated quality and timestamps.
    /// </summary>
    [DataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd")]
    public class DataValue : IFormattable, ICloneable
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            // Reads through WrappedValue. Writing replaces WrappedValue with a new Variant built
            // without explicit type info.
            get { return WrappedValue.Value; }
            set { WrappedValue = new Variant(value, (TypeInfo)null); }
        }

        /// <summary>
        /// Gets or sets the value as a Variant. Used by serializers.
        /// </summary>
        [DataMember(Name = "Value", Order = 1, IsRequired = false)]
        public Variant WrappedValue { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember(Order = 2, IsRequired = false)]
        public StatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the source time stamp.
        /// </summary>
        [DataMember(Order = 3, IsRequired = false)]
        public DateTime SourceTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the source pico seconds.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false)]
        public ushort SourcePicoseconds { get; set; }

        /// <summary>
        /// Gets or sets the server time stamp.
        /// </summary>
        [DataMember(Order = 5, IsRequired = false)]
        public DateTime ServerTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the server pico seconds.
        /// </summary>
        [DataMember(Order = 6, IsRequired = false)]
        public ushort ServerPicoseconds { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructs an uninitialized value.
        /// </summary>
        public DataValue()
        {
        }

        /// <summary>
        /// Constructs a value with just the value set.
        /// </summary>
        /// <param name="value">The value.</param>
        public DataValue(Variant value)
        {
            // Every non-default constructor stamps ServerTimestamp with the current UTC time. The
            // default constructor leaves both timestamps at DateTime.MinValue.
            this.WrappedValue = value;
            this.ServerTimestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Constructs a value with just the value and the source timestamp set.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="sourceTimestamp">The source timestamp.</param>
        public DataValue(Variant value, DateTime sourceTimestamp)
        {
            this.WrappedValue = value;
            // The caller's source timestamp is stored as given, with no conversion to UTC.
            this.SourceTimestamp = sourceTimestamp;
            this.ServerTimestamp = DateTime.UtcNow;
        }
        
        /// <summary>
        /// Constructs a value with just the error status set.
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        public DataValue(StatusCode statusCode)
        {
            // Only the status is set, and the wrapped value keeps its default.
            this.StatusCode = statusCode;
            this.ServerTimestamp = DateTime.UtcNow;
        }
        
        /// <summary>
        /// Clears the timestamps not required by the client.
        /// </summary>
        /// <param name="timestampsToReturn">The timestamps required by the client.</param>
        public void ApplyTimestampFilter(TimestampsToReturn timestampsToReturn)
        {
            // Both keeps everything, Source clears the server pair, Server clears the source pair,
            // and any other value clears both. Cleared timestamps become DateTime.MinValue with
            // zero picoseconds.
            if (timestampsToReturn != TimestampsToReturn.Both)
            {
                if (timestampsToReturn != TimestampsToReturn.Source)
                {
                    this.SourceTimestamp = DateTime.MinValue;
                    this.SourcePicoseconds = (ushort)0;
                }

                if (timestampsToReturn != TimestampsToReturn.Server)
                {
                    this.ServerTimestamp = DateTime.MinValue;
                    this.ServerPicoseconds = (ushort)0;
                }
            }
        }

        /// <summary>
        /// Returns the value, or the default value if the status is bad.
        /// </summary>
        /// <param name="defaultValue">The value returned if the status is bad.</param>
        public T GetValue<T>(T defaultValue)
        {
            // A bad status short-circuits, so the wrapped value is not inspected at all.
            if (StatusCode.IsBad(StatusCode))
            {
                return defaultValue;
            }

            return WrappedValue.GetValue<T>(defaultValue);
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // check for null.
            if (obj == null)
            {
                return false;
            }

            // check for reference equality.
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // cast to correct type.
            DataValue value = obj as DataValue;

            if (value == null)
            {
                return false;
            }

            // compare fields.
            if (this.StatusCode != value.StatusCode)
            {
                // Every field takes part, picoseconds included. The wrapped value is compared last
                // through Variant.Equals.
                return false;
            }

            // compare timestamps.
            if (this.ServerTimestamp != value.ServerTimestamp)
            {
                return false;
            }

            if (this.SourceTimestamp != value.SourceTimestamp)
            {
                return false;
            }

            if (this.ServerPicoseconds != value.ServerPicoseconds)
            {
                return false;
            }

            if (this.SourcePicoseconds != value.SourcePicoseconds)
            {
                return false;
            }

            // check the value.
            return Variant.Equals(WrappedValue, value.WrappedValue);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        public override int GetHashCode()
        {
            // Picoseconds are left out of the hash. Values that are equal under Equals still hash
            // alike, because the hashed fields all take part in Equals.
            return
                WrappedValue.GetHashCode() ^
                StatusCode.GetHashCode() ^
                ServerTimestamp.GetHashCode() ^
                SourceTimestamp.GetHashCode();
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Makes a deep copy of the value.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies the status and the timestamps. WrappedValue is then replaced
            // by the result of its own Clone.
            DataValue clone = (DataValue)this.MemberwiseClone();
            clone.WrappedValue = (Variant)WrappedValue.Clone();
            return clone;
        }
        #endregion

        #region IFormattable Members
        /// <summary>
        /// Converts the value to a human readable string.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Converts the value to a human readable string.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!String.IsNullOrEmpty(format))
            {
                throw new FormatException();
            }

            return Format();
        }

        /// <summary>
        /// Formats the value using the specified buffer.
        /// </summary>
        public string Format()
        {
            StringBuilder buffer = new StringBuilder();
            Format(buffer);
            return buffer.ToString();
        }

        /// <summary>
        /// Formats the value using the specified buffer.
        /// </summary>
        public void Format(StringBuilder buffer)
        {
            // Any status other than Good is printed in brackets before the value.
            if (StatusCode != StatusCodes.Good)
            {
                buffer.Append("[");
                buffer.AppendFormat(CultureInfo.InvariantCulture, "{0}", StatusCode);
                buffer.Append("]");
            }

            // A bad status hides the value, so the output is the bracketed status alone. A status
            // that is neither Good nor bad prints both.
            if (!StatusCode.IsBad(StatusCode))
            {
                buffer.AppendFormat(CultureInfo.InvariantCulture, "{0}", WrappedValue);
            }
        }
        #endregion
    }
    #endregion
}
