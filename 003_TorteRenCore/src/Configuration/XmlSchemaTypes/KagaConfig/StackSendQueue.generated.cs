/*
 * Holds an interface name and a bandwidth read from a StackSendQueue element under
 * BandwidthLimits. Read returns this instance, or null for a null or misnamed element.
 */
using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    // StackSendQueue
    public class StackSendQueue: ConfigElement<BandwidthLimits, StackSendQueue> 
    {
        public StackSendQueue(BandwidthLimits parent) : base (parent) { }
        public int Bandwidth { get; set; }
		public string Interface { get; set; }

        public override StackSendQueue Read(XElement xElement)
        {
            if (xElement == null) return null;

            if (xElement.Name != "StackSendQueue") return null;

            Interface = (string)xElement.Attribute("Interface");
			// Unlike Interface, a missing or non-integer Bandwidth throws from the int cast.
			Bandwidth = (int)xElement.Attribute("Bandwidth");

            return this;
        }
    }
}
