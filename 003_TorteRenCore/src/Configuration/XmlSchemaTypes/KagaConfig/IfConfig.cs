/*
 * Reads one network interface's IfConfig element: name, unit, address, netmask, optional VLAN and
 * addressing mode. Its parent is typed object, so any owner can create it; PhysicalNetworkDevice
 * does so.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System;
    using System.Xml.Linq;

    public class IfConfig:ConfigElement<object, IfConfig>
    {

        public IfConfig(object parent) : base(parent)
        {
        }

        public string Ip { get; private set; }

        public string Name { get; private set; }

        public string NetMask { get; private set; }


        public IfConfig.IpConfigType Type { get; private set; }

        public byte Unit { get; private set; }

        public int? Vlan { get; private set; }

        public enum IpConfigType
        {
            IpnetStatic,
            IpnetDhcp,
            noIp,
            LwipStatic,
            LwipAndIpnetStatic,
            Auto,
        }

        public override IfConfig Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "IfConfig")
            {
                return null;
            }

            this.Name = xElement.Attribute("Name")?.Value;
            // Unit is required. The int value is narrowed to byte, which in the default unchecked
            // context keeps only the low byte, e.g. 300 becomes 44.
            this.Unit = (byte)(int)xElement.Attribute("Unit");
            this.Ip = xElement.Attribute("Ip")?.Value;
            // The XML attribute is spelled Netmask, not NetMask.
            this.NetMask = xElement.Attribute("Netmask")?.Value;
            // A missing VLAN attribute gives null rather than throwing.
            this.Vlan = (int?)xElement.Attribute("VLAN");

            // If IpConfigType is missing or unrecognized, Type stays at its default IpnetStatic.
            if (IpConfigType.TryParse(xElement.Attribute("IpConfigType")?.Value, out IpConfigType ipConfigType))
            {
                Type = ipConfigType;
            }

            return this;
        }
    }
}
