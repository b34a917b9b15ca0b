/*
 * Reads a real port-data block from its raw bytes. Slot and subslot sit at fixed offsets 8 and 10,
 * and the port id string starts at 12. Peers walks forward from there: it skips the port id, reads
 * a one-byte peer count, pads, then reads each peer's port id, chassis id, line delay and MAC
 * address. The trailing fields are read relative to the end of the buffer, because the
 * variable-length peer list leaves their forward offsets unknown. PortPeer only carries the parsed
 * values.
 */
using System;
using System.Net.NetworkInformation;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class PortDataReal : PnioBlock
    {
        internal PortDataReal(Byte[] data) : base(data) { }

        public ushort SlotNumber => Bytes.ReadUshort(8);

        public ushort SubslotNumber => Bytes.ReadUshort(10);

        public string PortID => Bytes.ReadString(12, false);

        public PortPeer[] Peers
        {
            get
            {
                // Offset in Data
                Int32 offset = 12;

                // PortId (variable length + padding)
                Bytes.SkipString(ref offset, false);

                // Each ref read advances offset, so the peer fields must be read in this order.
                Int32 numberOfPeers = Bytes.ReadByte(ref offset);
                // Adjusts the offset after the single count byte, before the first peer string.
                Padding(ref offset, false);
                PortPeer[] peers = new PortPeer[numberOfPeers];

                for (Int32 i = 0; i < numberOfPeers; i++)
                {
                    String portId = Bytes.ReadString(ref offset, false);
                    String chassisId = Bytes.ReadString(ref offset, false);
                    Padding(ref offset, false);
                    UInt32 lineDelay = Bytes.ReadUint(ref offset);
                    PhysicalAddress mac = Bytes.ReadMacAddress(ref offset, true);

                    peers[i] = new PortPeer { PortID = portId, ChassisID = chassisId, LineDelay = lineDelay, Mac = mac };
                }

                return peers;
            }
        }

        /// <summary>
        /// End-relative layout: MAU type at -20, domain boundary at -16, multicast boundary at -12,
        /// state at -8 and media type at -4, so the block needs at least 20 bytes.
        /// </summary>
        public PnioPortState State => (PnioPortState)Bytes.ReadUshort(Bytes.Length - 8);

        public PnioMediaType MediaType => (PnioMediaType)Bytes.ReadUint(Bytes.Length - 4);

        public ushort MauType => Bytes.ReadUshort(Bytes.Length - 20);

        public UInt32 DomainBoundary => Bytes.ReadUint(Bytes.Length - 16);

        public UInt32 MulticastBoundary => Bytes.ReadUint(Bytes.Length - 12);

    }

    public class PortPeer
    {
        public String PortID { get; set; }

        public String ChassisID { get; set; }

        public UInt32 LineDelay { get; set; }

        public PhysicalAddress Mac { get; set; }
    }
}
