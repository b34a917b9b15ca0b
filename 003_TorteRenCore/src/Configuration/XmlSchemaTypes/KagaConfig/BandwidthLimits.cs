/*
 * Reads a BandwidthLimits XML element into two lists of send-queue settings and one FIFO setting.
 * Each child reader gets this instance as its parent. Read is the only place these values are
 * filled; the property initializers just supply empty lists before it runs.
 */
namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    using System.Xml.Linq;
    using System.Collections.Generic;
    using System.Linq;

    public class BandwidthLimits : ConfigElement<KagaConfig, BandwidthLimits>
    {
        public BandwidthLimits(KagaConfig parent) : base(parent)
        {
        }

        public IList<StackSendQueue> StackSendQueues { get; set; } = new List<StackSendQueue>(5);

        public StackFIFO StackFifo { get; set; }

        public IList<VirtualSendQueue> VirtualSendQueues { get; set; } = new List<VirtualSendQueue>(5);

        public override BandwidthLimits Read(XElement xElement)
        {
            if (xElement == null)
            {
                return null;
            }

            if (xElement.Name != "BandwidthLimits")
            {
                return null;
            }

            // Read replaces the pre-sized initial lists, so an element with no StackSendQueue or
            // VirtualSendQueue children yields empty lists rather than null.
            StackSendQueues = xElement.Elements("StackSendQueue").Select(x => new StackSendQueue(this).Read(x)).ToList();
            VirtualSendQueues = xElement.Elements("VirtualSendQueue").Select(x => new VirtualSendQueue(this).Read(x)).ToList();
            StackFifo = new StackFIFO(this).Read(xElement.Element("StackFIFO"));
            return this;
        }
    }
}
