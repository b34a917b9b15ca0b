/*
 * Describes a writer group: the JSON network message content mask, the publishing interval and the
 * keep-alive time, plus a mutable list of writer parameters. The list starts empty and callers
 * fill it after construction. Two flag properties each read one bit of the mask. Equality and
 * hashing use only the three scalar settings, so the writer list never affects whether two groups
 * match.
 */
namespace Landalia.OpcUaPublisher.Core.Protocol
{
    using System;
    using System.Collections.Generic;
    using NormeTra.UaBase;

    public sealed class WriterGroupParameter : IEquatable<WriterGroupParameter>
    {
        public WriterGroupParameter(JsonNetworkMessageContentMask networkMessageContentMask,
            TimeSpan publishingInterval, TimeSpan keepAliveTime)
        {
            this.NetworkMessageContentMask = networkMessageContentMask;
            this.PublishingInterval = publishingInterval;
            this.KeepAliveTime = keepAliveTime;
            // The list is created here so Writers is never null, and callers add to it through the
            // IList.
            this.Writers = new List<WriterParameter>();
        }

        public bool Equals(WriterGroupParameter other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(this.NetworkMessageContentMask, other.NetworkMessageContentMask) && Equals(this.PublishingInterval, other.PublishingInterval) && Equals(this.KeepAliveTime, other.KeepAliveTime);
        }

        /// <summary>
        /// True only when the DataSetMessageHeader bit is set, whatever the other bits are. For
        /// example, a mask of DataSetMessageHeader|SingleDataSetMessage gives true here and also in
        /// IsSingleDataSetMessage.
        /// </summary>
        public bool HasDataSetHeader => (this.NetworkMessageContentMask & JsonNetworkMessageContentMask.DataSetMessageHeader) == JsonNetworkMessageContentMask.DataSetMessageHeader;

        public bool IsSingleDataSetMessage => (this.NetworkMessageContentMask & JsonNetworkMessageContentMask.SingleDataSetMessage) == JsonNetworkMessageContentMask.SingleDataSetMessage;

        /// <summary>
        ///     Gets the keep alive time interval.
        /// </summary>
        public TimeSpan KeepAliveTime { get; }

        /// <summary>
        ///     Gets the network message content mask.
        /// </summary>
        public JsonNetworkMessageContentMask NetworkMessageContentMask { get; }

        public TimeSpan PublishingInterval { get; }
        public IList<WriterParameter> Writers { get; }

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

            return obj.GetType() == this.GetType() && this.Equals((WriterGroupParameter)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same three values that Equals compares, mixing them with a multiply
                // by 397 and an XOR inside unchecked, so overflow wraps.
                var hashCode = this.NetworkMessageContentMask.GetHashCode();
                hashCode = (hashCode * 397) ^ this.PublishingInterval.GetHashCode();
                hashCode = (hashCode * 397) ^ this.KeepAliveTime.GetHashCode();
                return hashCode;
            }
        }
    }
}
