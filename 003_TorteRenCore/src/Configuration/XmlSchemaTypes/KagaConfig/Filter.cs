/*
 * Turns a Filter element inside a queue into one FilterRule value taken from its String attribute.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Xml.Linq;

    public class Filter : ConfigElement<KagaQueue, Filter>
    {

        public Filter(KagaQueue parent) : base(parent)
        {
        }

        public FilterRule Rule { get; set; }

        /// <summary>
        /// Parsing relies on member names and their implicit order, e.g. AcceptAll is 0 and
        /// EtherCat is 3, so inserting or reordering members changes how numeric attribute text
        /// maps.
        /// </summary>
        public enum FilterRule
        {
            AcceptAll,
            DenyAll,
            Ip,
            EtherCat,
            KCP,
            ExactIp,
            Multicast,
            EthernetIP,
            UDP,

            VLAN,
            VLAN1,
            VLAN2,
            VLAN3,
            VLAN4,
            VLAN5,
            VLAN6,
            VLAN7,
            VLAN8,
            VLAN9,
            VLAN10,
            VLAN_IP,

            Filter0,
            Filter1,
            Filter2,
            Filter3,
            Filter4,
            Filter5,
            Filter6,
            Filter7,
            Filter8,
            Filter9,

            ProfinetRT
        }

        public override Filter Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "Filter")
            {
                return null;
            }

            // TryParse returns false for a missing attribute or an unknown name, which leaves Rule
            // at its default AcceptAll. Matching is case-sensitive, and numeric text such as 3
            // also parses, here to EtherCat.
            if (FilterRule.TryParse(xElement.Attribute("String")?.Value, out FilterRule rule))
            {
                Rule = rule;
            }
            return this;
        }
    }
}
