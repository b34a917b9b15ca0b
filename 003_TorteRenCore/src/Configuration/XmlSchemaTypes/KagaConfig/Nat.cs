/*
 * Reads one NAT element: the global interface name, lists of NAT and route rule texts, and the
 * standard gateway address.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class NAT:ConfigElement<KagaConfig, NAT>
    {
        public NAT(KagaConfig parent) : base(parent)
        {
        }

        public string GlobalInterface { get; private set; }

        public IList<string> NATRules { get; private set; } = new List<string>();

        public IList<string> RouteRule { get; private set; } = new List<string>();

        public string StandardGatewayIp { get; private set; }


        public override NAT Read(XElement xElement)
        {
            // The null-conditional makes a null element compare unequal to NAT, so both null and
            // wrongly named input return null.
            if (xElement?.Name != "NAT")
            {
                return null;
            }

            GlobalInterface = xElement.Attribute("GlobalInterface")?.Value;
            // Value returns each element's concatenated text content, so the rules are kept as raw
            // strings and not parsed.
            NATRules = xElement.Elements("NATRule").Select(x => x.Value).ToList();
            RouteRule = xElement.Elements("RouteRule").Select(x => x.Value).ToList();
            // Null if the StandardGateway element or its Ip attribute is absent.
            StandardGatewayIp = xElement.Element("StandardGateway")?.Attribute("Ip")?.Value;
            return this;
        }
    }
}
