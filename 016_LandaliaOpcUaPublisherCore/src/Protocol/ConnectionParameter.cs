namespace Landalia.OpcUaPublisher.Core.Protocol
{
    using System;
    using NormeTra.UaBase;

    /// <summary>
    /// Settings for one broker connection. Equality and hash cover the address, profile URI,
    /// publisher id, name and node id. ConnectionProperties, IsDisabled and KeepAlive take no part,
    /// so changing the settable ones leaves the hash unchanged.
    /// </summary>
    public sealed class ConnectionParameter
    {
        public const string TpMqttsUaJson = UaProfileTransport + "mqtts-uajson";
        public const string TpMqttUaJson = UaProfileTransport + "mqtt-uajson";
        /// <summary>
        /// Declared after the constants that use it; C# evaluates constants regardless of
        /// declaration order.
        /// </summary>
        public const string UaProfileTransport = "http://opcfoundation.org/UAProfile/Transport/";

        public ConnectionParameter(NodeId connectionNodeNodeId, string name, Uri address, string transportSchema, string encodingSchema, string publisherId, KeyValuePair[] connectionProperties)
        {
            this.ConnectionProperties = connectionProperties;
            this.Address = address;
            this.TransportSchema = transportSchema;
            this.EncodingSchema = encodingSchema;
            // Schemas are inserted unchanged, e.g. "mqtts" and "uajson" give the value of
            // TpMqttsUaJson. The result matches those constants only for lowercase input.
            this.TransportProfileUri = $"{UaProfileTransport}{transportSchema}{'-'}{encodingSchema}";
            this.PublisherId = publisherId;
            this.ConnectionNodeId = connectionNodeNodeId;
            this.Name = name;
        }

        /// <summary>
        /// Gets the uri of the remote mqtt server.
        /// </summary>
        public Uri Address { get; }

        /// <summary>
        /// Returns the <see cref="Address"/>, but with masked password.
        /// </summary>
        public Uri AddressMasked
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Address.UserInfo))
                {
                    // The password is set even when the user info holds only a user name. The user
                    // name itself stays visible.
                    return new UriBuilder(this.Address) { Password = "***" }.Uri;
                }

                return this.Address;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a client with this connection
        /// has advanded access rights (administrative tasks).
        /// </summary>
        public bool AdvancedAccessRights
        {
            get
            {
                // Ordinal comparison needs an exact, case-sensitive match; a null name gives
                // false.
                return this.Name?.Equals("LandaliaConnect", StringComparison.Ordinal) == true;
            }
        }

        /// <summary>
        /// Gets the publisher endpoint's unique identifier.
        /// </summary>
        public NodeId ConnectionNodeId { get; }

        /// <summary>
        /// Gets the connection properties consisting of a key value pairs(strings).
        /// </summary>
        public KeyValuePair[] ConnectionProperties { get; }

        /// <summary>
        /// Gets the encoding schema in use. Usually json.
        /// </summary>
        public string EncodingSchema { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets the keep alive interval.
        /// </summary>
        public TimeSpan KeepAlive { get; set; }

        /// <summary>
        /// Gets the display name of the publisher endpoint.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets an unique id of the producer.
        /// </summary>
        public string PublisherId { get; }

        /// <summary>
        /// Gets the transportation profile uri in use.
        /// </summary>
        public string TransportProfileUri { get; }

        /// <summary>
        /// Gets the transport schema in use. Usually mqtts or mqtt.
        /// </summary>
        public string TransportSchema { get; }

        /// <summary>
        /// Splits a transport profile uri into the transport schema and encoding part.
        /// </summary>
        /// <param name="transportProfileUri">
        /// The transport profile uri containing both values.
        /// For example, schema = http://opcfoundation.org/UAProfile/Transport/mqtts-uajson,
        /// where mqtts is the transport schema and uajson the encoding one.
        /// </param>
        /// <param name="transportSchema">The transport schema.</param>
        /// <param name="encodingSchema">The encoding schema.</param>
        /// <returns>True if the uri could be split, false otherwise.</returns>
        public static bool TryParseTransportProfileUri(string transportProfileUri, out string transportSchema,
            out string encodingSchema)
        {
            // The prefix check ignores case. Splitting on '-' with RemoveEmptyEntries means
            // "mqtts--uajson" still yields two parts, while "mqtt-ua-json" yields three and fails.
            var results = transportProfileUri.StartsWith(UaProfileTransport, StringComparison.OrdinalIgnoreCase)
                ? transportProfileUri.Substring(UaProfileTransport.Length).Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)
                : Array.Empty<string>();

            if (!transportProfileUri.StartsWith(UaProfileTransport, StringComparison.OrdinalIgnoreCase) || results.Length != 2)
            {
                // On failure both outputs are null.
                transportSchema = null;
                encodingSchema = null;
                return false;
            }

            // Outputs are lowercased, so "MQTTS-UAJSON" parses to "mqtts" and "uajson".
            transportSchema = results[0].ToLowerInvariant();
            encodingSchema = results[1].ToLowerInvariant();
            return true;
        }

        public bool Equals(ConnectionParameter other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(this.Address, other.Address) && string.Equals(this.TransportProfileUri, other.TransportProfileUri) && string.Equals(this.PublisherId, other.PublisherId) && string.Equals(this.Name, other.Name) && Equals(this.ConnectionNodeId, other.ConnectionNodeId);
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

            return obj.GetType() == this.GetType() && this.Equals((ConnectionParameter)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this.Address != null ? this.Address.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (this.TransportProfileUri != null ? this.TransportProfileUri.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.PublisherId != null ? this.PublisherId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.ConnectionNodeId != null ? this.ConnectionNodeId.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
