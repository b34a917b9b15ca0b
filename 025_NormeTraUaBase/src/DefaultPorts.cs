namespace NormeTra.UaBase
{
    /// <summary>
    /// Defines defaults for ports associated with each standard transport.
    /// </summary>
    public static class DefaultPorts
    {
        /// <summary>
        /// The default OPC UA TCP port number.
        /// </summary>
        public static ushort UaTcp = 4840;

        /// <summary>
        /// The default OPC UA HTTPS port number.
        /// </summary>
        public static ushort UaHttps = 4843;

        /// <summary>
        /// The default WebSocket secure port number.
        /// </summary>
        public static ushort Wss = 443;

        /// <summary>
        /// The default AMQP/Secure port number.
        /// </summary>
        public static ushort Amqps = 5671;
    }
}
