/*
 * Builds a configuration object from an XML document whose root element must be named KagaConfig.
 * Parse hands the document root to Read on a new instance. Read fills each section by passing the
 * matching child element to a new section object, which is constructed with this instance.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class KagaConfig : ConfigElement<object, KagaConfig>
    {
        public KagaConfig() : base(null)
        {
        }

        public BandwidthLimits BandwidthLimits { get; set; }

        public BridgeInterface BridgeInterface { get; private set; }

        public BusConfigType BusConfig { get; private set; }

        public IList<NAT> NatList { get; private set; } = new List<NAT>();

        public IList<UserFilter> UserFilters { get; private set; } = new List<UserFilter>();

        public static KagaConfig Parse(XDocument xDocument)
        {
            return new KagaConfig().Read(xDocument.Root);
        }

        public override KagaConfig Read(XElement xElement)
        {
            // If the root name differs, Read returns null and no property is set, so Parse also
            // returns null.
            if (xElement.Name != "KagaConfig")
            {
                return null;
            }

            Version = new VersionType(this).Read(xElement.Element("Version"));
            BusConfig = new BusConfigType(this).Read(xElement.Element("BusConfig"));
            // Each NAT element gets its own NAT instance, since the lambda creates a fresh
            // instance per call.
            NatList = xElement.Elements("NAT").Select(x => new NAT(this).Read(x)).ToList();
            // Both lists are replaced with new lists, which are empty when no matching child
            // elements exist.
            UserFilters = xElement.Elements("UserFilter").Select(x => new UserFilter(this).Read(x)).ToList();
            BridgeInterface = new BridgeInterface(this).Read(xElement.Element("BridgeInterface"));
            BandwidthLimits = new BandwidthLimits(this).Read(xElement.Element("BandwidthLimits"));
            return this;
        }

        public VersionType Version { get; set; }
    }
}
