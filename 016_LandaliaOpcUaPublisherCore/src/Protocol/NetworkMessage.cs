using System;

namespace Landalia.OpcUaPublisher.Core.Protocol
{
    /// <summary>
    /// Represents a network message carrying serialized data.
    /// </summary>
    public class NetworkMessage
    {
        /// <summary>
        /// The transport parameter is fixed here, while the connection parameter may be set later.
        /// The payload starts as an empty array, not null, so its length can be read before any
        /// data is set.
        /// </summary>
        public NetworkMessage(TransportParameter parameter)
        {
            Parameter = parameter;
        }

        /// <summary>
        /// Gets or sets the connection parameter that describes the source of the message.
        /// </summary>
        /// <value>
        /// The connection parameter.
        /// </value>
        public ConnectionParameter ConnectionParameter { get; set; }

        /// <summary>
        /// Gets or sets the payload carrying the publisher data.
        /// </summary>
        /// <value>
        /// The payload.
        /// </value>
        public byte[] Payload { get; set; } = Array.Empty<byte>();

        /// <summary>
        /// Gets or sets the parameter describing the contents of the message.
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        public TransportParameter Parameter { get; }
    }
}
