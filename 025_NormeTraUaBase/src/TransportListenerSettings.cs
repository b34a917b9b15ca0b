using System.Collections.Generic;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Defines how a server should create a transport listener for a transport protocol using a specific security policy.
    /// </summary>
    public class TransportListenerSettings
    {
        /// <summary>
        /// Gets or sets the protocol specific channel factory.
        /// </summary>
        public IProtocolFactory ProtocolFactory { get; set; }

        /// <summary>
        /// Gets or sets the protocol specific settings.
        /// </summary>
        public ProtocolListenerSettings ProtocolSettings { get; set; }

        /// <summary>
        /// Gets or sets the security provider.
        /// </summary>
        public ISecurityProvider SecurityProvider { get; set; }

        /// <summary>
        /// Gets or sets the certificate validator to use to verify client certificates.
        /// </summary>
        public ICertificateValidator CertificateValidator { get; set; }

        /// <summary>
        /// Gets or sets the endpoint descriptions supported by the listener. 
        /// </summary>
        public IList<EndpointDescription> Descriptions { get; set; }

        /// <summary>
        /// Gets or sets the configuration to use when sending messages within a session.
        /// </summary>
        public EndpointConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets or sets the server certificate to use when opening the channel.
        /// </summary>
        public IList<ICertificate> ServerCertificates { get; set; }

        /// <summary>
        /// Gets or sets the flag to override the default setting for IncludeChain defined with the configuration.
        /// </summary>
        public bool DisableIncludeChains { get; set; }

        /// <summary>
        /// The context namespaces.
        /// </summary>
        public MessageContext MessageContext { get; set; }

        /// <summary>
        /// Gets or sets the context namespaces.
        /// </summary>
        public NamespaceTable NamespaceUris { get { return MessageContext.NamespaceUris; } set { MessageContext.NamespaceUris = value; } }

        /// <summary>
        /// Gets or sets the encodeable factory used to initialize the namespace table after the stack was loaded.
        /// </summary>
        public EncodeableFactory Factory { get { return MessageContext.Factory; } set { MessageContext.Factory = value; } }
    }
}
