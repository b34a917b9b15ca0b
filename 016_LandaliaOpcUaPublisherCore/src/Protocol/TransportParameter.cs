namespace Landalia.OpcUaPublisher.Core.Protocol
{
    using NormeTra.UaBase;

    /// <summary>
    /// Contains all parameters to establish a connection depending to a message queue protocol.
    /// </summary>
    public sealed class TransportParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransportParameter"/> class.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="requestedDeliveryGuarantee">The requested delivery guarantee.</param>
        /// <param name="metaDataQueueName">Name of the meta data queue.</param>
        public TransportParameter(string queueName, BrokerTransportQualityOfService requestedDeliveryGuarantee, string metaDataQueueName = null)
        {
            this.QueueName = queueName;
            this.RequestedDeliveryGuarantee = requestedDeliveryGuarantee;
            // MetaDataQueueName stays null when no separate metadata queue is given.
            this.MetaDataQueueName = metaDataQueueName;
        }

        /// <summary>
        /// Gets the name of the queue.
        /// </summary>
        public string QueueName { get; }

        /// <summary>
        /// Gets the name of the meta data queue.
        /// </summary>
        public string MetaDataQueueName { get; }

        /// <summary>
        /// Gets the requested delivery guarantee.
        /// </summary>
        public BrokerTransportQualityOfService RequestedDeliveryGuarantee { get; }

        public bool Equals(TransportParameter other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals compares ordinally and treats two nulls as equal. So two parameters
            // without a metadata queue match on that field.
            return string.Equals(this.QueueName, other.QueueName)
                   && string.Equals(this.MetaDataQueueName, other.MetaDataQueueName)
                   && this.RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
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

            // This is an exact type check, and the class is sealed, so only TransportParameter
            // instances pass.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((TransportParameter)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same three fields that Equals compares; a null name contributes 0.
                var hashCode = this.MetaDataQueueName != null ? this.MetaDataQueueName.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ ((this.QueueName != null ? this.QueueName.GetHashCode() : 0) * 397);
                hashCode = (hashCode * 397) ^ (int)this.RequestedDeliveryGuarantee;
                return hashCode;
            }
        }
    }
}
