/*
 * Reads a PhysicalNetworkDevice element under a bus configuration. Hibernate support, priority and
 * link settings come from attributes. The IfConfig child and every VirtualNetworkDevice child are
 * read by their own types, each receiving this instance as parent.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class PhysicalNetworkDevice:ConfigElement<BusConfigType, PhysicalNetworkDevice>
    {

        public PhysicalNetworkDevice(BusConfigType parent) : base(parent)
        {
        }

        public bool? HibernateSupport { get; set; }

        public IfConfig IfConfig { get; set; }

        public PhysicalNetworkDevice.LinkSetting? LinkSettings { get; set; }

        public byte Priority { get; set; }

        public IList<VirtualNetworkDevice> VirtualNetworkDevices { get; set; } = new List<VirtualNetworkDevice>();

        public enum LinkSetting
        {
            _10Mbit_HalfDuplex,
            _10Mbit_FullDuplex,
            _100Mbit_HalfDuplex,
            _100Mbit_FullDuplex,
            _1Gbit_FullDuplex,
            Autonegotiation
        }

        public override PhysicalNetworkDevice Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "PhysicalNetworkDevice")
            {
                return null;
            }

            // The non-nullable bool conversion throws when HibernateSupport is missing, so after a
            // successful Read this property is never null.
            HibernateSupport = (bool)xElement.Attribute("HibernateSupport");
            // Priority is required and is narrowed from int to byte.
            Priority = (byte)(int)xElement.Attribute("Priority");

            IfConfig = new IfConfig(this).Read(xElement.Element("IfConfig"));

            VirtualNetworkDevices = xElement.Elements("VirtualNetworkDevice").Select(element => new VirtualNetworkDevice(this).Read(element)).ToList();

            // Names must match including the leading underscore, e.g. _100Mbit_FullDuplex, or be a
            // numeric value such as 3; otherwise LinkSettings stays null.
            if (LinkSetting.TryParse(xElement.Attribute("LinkSettings")?.Value, out LinkSetting linkSetting))
            {
                LinkSettings = linkSetting;
            }

            return this;
        }
    }
}
