using System.Collections.Generic;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// The settings for a channel used to make connections to a remote server.
    /// </summary>
    /// <exclude/>
    public class TransportChannelSettings
    {
        /// <summary>
        /// The protocol specific channel factory.
        /// </summary>
        public IProtocolFactory ProtocolFactory { get; set; }

        /// <summary>
        /// The protocol specific settings for channel creation.
        /// </summary>
        public ProtocolListenerSettings ProtocolSettings { get; set; }
        
        /// <summary>
        /// The security provider for the channel.
        /// </summary>
        public ISecurityProvider SecurityProvider { get; set; }

        /// <summary>
        /// The description for the endpoint.
        /// </summary>
        public EndpointDescription Description { get; set; }

        /// <summary>
        /// The configuration for the endpoint.
        /// </summary>
        public EndpointConfiguration Configuration { get; set; }

        /// <summary>
        /// Client identification for multi-certificate.
        /// </summary>
        public IList<ICertificate> ClientCertificates { get; set; }

        /// <summary>
        /// Overrides the default setting for IncludeChain defined with the configuration.
        /// </summary>
        public bool DisableIncludeChains { get; set; }

        /// <summary>
        /// Server identification for multi-certificate.
        /// </summary>
        public ICertificate ServerCertificate { get; set; }

        /// <summary>
        /// The validator used to check certificates.
        /// </summary>
        public ICertificateValidator CertificateValidator { get; set; }

        /// <summary>
        /// The context used by the encodeable objects.
        /// </summary>
        public MessageContext MessageContext { get; set; }

        /// <summary>
        /// Context namespaces.
        /// </summary>
        public NamespaceTable NamespaceUris { get { return MessageContext.NamespaceUris; } set { MessageContext.NamespaceUris = value; } }

        /// <summary>
        /// Encodeable types loaded during stack configuration.
        /// </summary>
        public EncodeableFactory Factory { get { return MessageContext.Factory; } set { MessageContext.Factory = value; } }
    }
}
