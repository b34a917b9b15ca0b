namespace TorteRen.Profinet.UaPn
{
    /// <summary>
    /// Defines constant for all namespaces used by the server.
    /// </summary>
    public static class Namespaces
    {
        public const string OpcUa = "http://opcfoundation.org/UA/";
        public const string OpcUaXsd = OpcUa + "2008/02/Types.xsd";
        /// <summary>
        /// This must stay identical to BrowseNames.http___opcfoundation_org_UA_PROFINET_ and the
        /// DataContract namespaces, including the trailing slash.
        /// </summary>
        public const string UaPn = "http://opcfoundation.org/UA/PROFINET/";
        public const string UaPnXsd = UaPn + "Types.xsd";
    }
}
