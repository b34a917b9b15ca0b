// Stand-in for the OPC UA SDK (NormeTra.UaBase): the transport profile URIs of the specification.
using System;

namespace NormeTra.UaBase
{
    public static class TransportProfiles
    {
        public const string UaTcp = "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";
        public const string HttpsBinary = "http://opcfoundation.org/UA-Profile/Transport/https-uabinary";
        public const string SoapXml = "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml";
        public const string SoapXmlBinary = "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary";

        // Returns the profile URI as the specification spells it (ignoring case and surrounding blanks); an empty URI means UA-TCP.
        public static string NormalizeUri(string transportProfileUri)
        {
            if (String.IsNullOrWhiteSpace(transportProfileUri))
            {
                return UaTcp;
            }

            string uri = transportProfileUri.Trim();

            foreach (string known in new string[] { UaTcp, HttpsBinary, SoapXml, SoapXmlBinary })
            {
                if (String.Equals(uri, known, StringComparison.OrdinalIgnoreCase))
                {
                    return known;
                }
            }

            return uri;
        }
    }
}
