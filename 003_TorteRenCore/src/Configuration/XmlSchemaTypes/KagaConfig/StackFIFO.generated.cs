/*
 * Holds an interface name and an element count read from a StackFIFO element under
 * BandwidthLimits.
 */
using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    // StackFIFO
    public class StackFIFO: ConfigElement<BandwidthLimits, StackFIFO> 
    {
        public StackFIFO(BandwidthLimits parent) : base (parent) { }
        public string Interface { get; set; }
		public int NumElements { get; set; }

        public override StackFIFO Read(XElement xElement)
        {
            if (xElement == null) return null;

            if (xElement.Name != "StackFIFO") return null;

            Interface = (string)xElement.Attribute("Interface");
			// A missing Interface becomes null, but a missing or non-integer NumElements makes the
			// int cast throw.
			NumElements = (int)xElement.Attribute("NumElements");

            return this;
        }
    }
}
