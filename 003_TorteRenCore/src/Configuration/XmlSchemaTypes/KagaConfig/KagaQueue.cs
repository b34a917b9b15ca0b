/*
 * Reads a Queue element under a virtual network device: its required Priority, an optional
 * Resources count, and the Filter rules it applies.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class KagaQueue : ConfigElement<VirtualNetworkDevice, KagaQueue>
    {

        public KagaQueue(VirtualNetworkDevice parent) : base(parent)
        {
        }

        public IList<Filter> Filters { get; set; }

        public byte Priority { get; set; }

        public byte? Resources { get; set; }

        public override KagaQueue Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "Queue")
            {
                return null;
            }

            Priority = (byte)(int)xElement.Attribute("Priority");

            // Resources is read as a nullable int so that an absent attribute stays null; a
            // present value is narrowed to byte.
            int? resources = (int?)xElement.Attribute("Resources");
            Resources = resources == null ? (byte?)null : (byte)resources;
            // Filter.Read returns null only for a missing or wrongly named element, and
            // Elements("Filter") yields neither, so this list holds no nulls.
            Filters = xElement.Elements("Filter").Select(x => new Filter(this).Read(x)).ToList();

            return this;
        }
    }
}
