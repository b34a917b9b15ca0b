using System.Collections.Generic;
using System.Security.Authentication;
using Landalia.OpcUaModel;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // The broker connection of a *.pscj file.
    public class PubSubConnectionParameter
    {
        public string Address { get; set; }

        public string ConnectionName { get; set; }

        public bool Enabled { get; set; } = true;

        // Browse path of a controller variable that switches the connection on and off.
        public string EnabledKrlVar { get; set; }

        public string PublisherId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string PreferredLanguage { get; set; }

        public List<PubSubTrustedCertificate> TrustedCertificates { get; set; } = new List<PubSubTrustedCertificate>();

        public EnumMqttProtocolVersion ProtocolVersion { get; set; }

        public SslProtocols TlsProtocolVersion { get; set; }
    }

    // A broker certificate the publisher trusts, named by its thumbprint.
    public class PubSubTrustedCertificate
    {
        public string Thumbprint { get; set; }
    }
}
