/*
 * Builds and reads the PNIO read-header block. The public and internal constructors both call the
 * private one with API 0 and isResponse false. The private constructor writes, in order: sequence
 * number, AR UUID, API, slot, subslot, padding, index, a record length word and the target UUID.
 * The getters read the same fields back at fixed offsets.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ReadHeader : PnioBlock
    {
        public const int HeaderSize = 64;
        /// <summary>
        /// Shared by all instances; as a UInt16 it wraps from 65535 back to 0.
        /// </summary>
        private static UInt16 sequenceCounter;
        internal ReadHeader(Byte[] data) : base(data) { }
        /// <summary>
        /// Supplies no AR UUID of its own, unlike the internal overload.
        /// </summary>
        public ReadHeader(PnioObjectIndex index, UInt16 slotNumber, UInt16 subslotNumber, Guid targetuuid)
            : this(index, Guid.Empty, 0, slotNumber, subslotNumber, false, targetuuid)
        {

        }

        internal ReadHeader(Guid aruuid, PnioObjectIndex index, UInt16 slotNumber, UInt16 subslotNumber, Guid targetuuid)
            : this(index, aruuid, 0, slotNumber, subslotNumber, false, targetuuid)
        {

        }

        private ReadHeader(
            PnioObjectIndex index,
            Guid aruuid, UInt32 api, UInt16 slotNumber, UInt16 subslotNumber, Boolean isResponse, Guid targetuuid)
            : base(
                isResponse
                    ? PnioBlockType.IOReadResHeader
                    : PnioBlockType.IODReadReqHeader,
                60)
        {
            // Fields start at 6: the sequence number at 6, the AR UUID at 8, the API at 24, the
            // slot at 28 and the subslot at 30, matching the getters.
            Int32 offset = 6;
            // The post-increment stores the current counter value and then advances it for the
            // next header.
            this.Bytes.WriteUshort(ref offset, sequenceCounter++);
            this.Bytes.WriteUuid(ref offset, aruuid);
            this.Bytes.WriteUint(ref offset, api);
            this.Bytes.WriteUshort(ref offset, slotNumber);
            this.Bytes.WriteUshort(ref offset, subslotNumber);

            PnioBlock.Padding(ref offset, true);

            this.Bytes.WriteUshort(ref offset, (UInt16)index);
            // Written into the word that RecordDataLength reads back at 36; TargetUuid then reads
            // the UUID at 40.
            this.Bytes.WriteUint(ref offset, 0x1000);
            this.Bytes.WriteUuid(ref offset, targetuuid);
        }

        public UInt32 Api => this.Bytes.ReadUint(24);

        public Guid ArUuid => this.Bytes.ReadUuid(8);

        public UInt32 RecordDataLength => this.Bytes.ReadUint(36);

        public UInt16 SequenceNumber => this.Bytes.ReadUshort(6);

        public UInt16 SlotNumber => this.Bytes.ReadUshort(28);

        public UInt16 SubslotNumber => this.Bytes.ReadUshort(30);

        public Guid TargetUuid => this.Bytes.ReadUuid(40);
    }
}
