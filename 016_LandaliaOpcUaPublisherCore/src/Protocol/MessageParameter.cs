/*
 * Holds three message-encoding settings (the JSON dataset message content mask, the field content
 * mask and the key frame count) and gives them value semantics. Two instances built from the same
 * three values compare equal and hash alike.
 */
namespace Landalia.OpcUaPublisher.Core.Protocol
{
    using NormeTra.UaBase;

    public sealed class MessageParameter : System.IEquatable<MessageParameter>
    {
        /// <summary>
        /// All three values are fixed here and have no setters, so an instance never changes and
        /// its hash stays stable while it is stored in a hash set or dictionary.
        /// </summary>
        public MessageParameter(
            JsonDataSetMessageContentMask dataSetMessageContentMask,
            DataSetFieldContentMask fieldContentMask,
            uint keyFrameCount)
        {
            this.DataSetMessageContentMask = dataSetMessageContentMask;
            this.FieldContentMask = fieldContentMask;
            this.KeyFrameCount = keyFrameCount;
        }

        /// <summary>
        /// Gets the value defining the fields in the dataset message.
        /// </summary>
        public JsonDataSetMessageContentMask DataSetMessageContentMask { get; }

        /// <summary>
        /// Gets the value defining the DataSetMessage fields.
        /// </summary>
        public DataSetFieldContentMask FieldContentMask { get; }

        /// <summary>
        /// Gets the defines the number of keyframes generated before sending.
        /// </summary>
        public uint KeyFrameCount { get; }

        public bool Equals(MessageParameter other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Reached only for distinct non-null instances; all three settings must match exactly.
            return DataSetMessageContentMask == other.DataSetMessageContentMask &&
                   FieldContentMask == other.FieldContentMask &&
                   KeyFrameCount == other.KeyFrameCount;

        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type check rejects any object that is not a MessageParameter
            // before the cast, so the cast cannot throw.
            return obj.GetType() == this.GetType() && this.Equals((MessageParameter)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each field is folded in by multiplying the running value by 397 and XOR-ing the
                // next hash; unchecked lets the multiplication wrap on overflow instead of
                // throwing.
                var hashCode = this.DataSetMessageContentMask.GetHashCode();
                hashCode = (hashCode * 397) ^ this.FieldContentMask.GetHashCode();
                hashCode = (hashCode * 397) ^ this.KeyFrameCount.GetHashCode();
                return hashCode;
            }
        }
    }
}
