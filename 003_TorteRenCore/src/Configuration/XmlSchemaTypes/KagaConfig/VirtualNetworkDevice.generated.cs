/*
 * Reads a VirtualNetworkDevice element: its IfConfig child and all Queue children. Each child is
 * parsed by a new element that gets this device as parent.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    // VirtualNetworkDevice
    public class VirtualNetworkDevice: ConfigElement<PhysicalNetworkDevice, VirtualNetworkDevice> 
    {
        public VirtualNetworkDevice(PhysicalNetworkDevice parent) : base (parent) { }
        public IfConfig IfConfig { get; private set; }
		public IList<KagaQueue> Queue { get; private set; } = new List<KagaQueue>(2);

        public override VirtualNetworkDevice Read(XElement xElement)
        {
            if (xElement == null) return null;

            if (xElement.Name != "VirtualNetworkDevice") return null;

            IfConfig = new IfConfig(this).Read(xElement.Element("IfConfig"));
			// Replaces the initial list with a fresh one in document order. With no Queue children
			// the list is empty.
			Queue = xElement.Elements("Queue").Select(x => new KagaQueue(this).Read(x)).ToList();

            return this;
        }
    }
}
