/*
 * Holds interface, bandwidth, limit and timeout settings read from a VirtualSendQueue element
 * under BandwidthLimits. Read returns this instance, or null for a null or misnamed element.
 */
using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    // VirtualSendQueue
    public class VirtualSendQueue: ConfigElement<BandwidthLimits, VirtualSendQueue> 
    {
        public VirtualSendQueue(BandwidthLimits parent) : base (parent) { }
        public int Bandwidth { get; set; }
		public string Interface { get; set; }
		public int Limit { get; set; }
		public int Timeout { get; set; }
		
        public override VirtualSendQueue Read(XElement xElement)
        {
            if (xElement == null) return null;

            if (xElement.Name != "VirtualSendQueue") return null;

            Interface = (string)xElement.Attribute("Interface");
			// Each int cast throws if its attribute is missing or not an integer. Only Interface
			// accepts a missing attribute, as null.
			Bandwidth = (int)xElement.Attribute("Bandwidth");
			Limit = (int)xElement.Attribute("Limit");
			Timeout = (int)xElement.Attribute("Timeout");
            return this;
        }
    }
}
