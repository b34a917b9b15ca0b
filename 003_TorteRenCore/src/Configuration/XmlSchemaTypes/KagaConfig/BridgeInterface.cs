/*
 * Copies a BridgeInterface element's Name and Unit attributes onto properties, and returns null
 * for a missing element or one with another name.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Xml.Linq;

    public class BridgeInterface : ConfigElement<KagaConfig, BridgeInterface>
    {

        public BridgeInterface(KagaConfig parent) : base(parent)
        {
        }

        public string Name { get; set; }

        public int Unit { get; set; }


        public override BridgeInterface Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "BridgeInterface")
            {
                return null;
            }

            Name = (string)xElement.Attribute("Name");
            // Unit is required: the explicit int conversion throws ArgumentNullException when the
            // attribute is absent and FormatException on non-numeric text, whereas a missing Name
            // just leaves null.
            Unit = (int)xElement.Attribute("Unit");
            return this;
        }
    }
}
