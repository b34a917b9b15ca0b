/*
 * Reads a BusConfig element's isActive flag and Id attribute, then hands the nested
 * PhysicalNetworkDevice element to that type's reader with this instance as parent.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Xml.Linq;

    public class BusConfigType : ConfigElement<KagaConfig, BusConfigType>
    {
        public BusConfigType(KagaConfig parent) : base(parent)
        {
        }

        public string Id { get; set; }

        public bool IsActive { get; set; }

        public PhysicalNetworkDevice PhysicalNetworkDevice { get; set; }

        public override BusConfigType Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "BusConfig")
            {
                return null;
            }

            // The attribute name isActive is lower case. The bool conversion throws if it is
            // missing, while a missing PhysicalNetworkDevice element only leaves that property
            // null, because its reader returns null.
            IsActive = (bool)xElement.Attribute("isActive");
            Id = (string)xElement.Attribute("Id");
            PhysicalNetworkDevice = new PhysicalNetworkDevice(this).Read(xElement.Element("PhysicalNetworkDevice"));
            return this;
        }
    }
}
