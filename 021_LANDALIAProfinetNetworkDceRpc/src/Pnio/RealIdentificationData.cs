/*
 * Reads a real identification data block: a list of slots, each with a module id and subslots
 * carrying submodule ids. Apis is read once from offset 6 and cached. Slots is re-parsed on every
 * access, and its start depends on the low block version byte.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class RealIdentificationData : PnioBlock
    {
        private UInt32[] apis;

        internal RealIdentificationData(byte[] data) : base(data) { }

        public UInt32[] Apis => apis ?? (this.apis = this.Bytes.ReadUintArray(6));

        /// <summary>
        /// The version bytes at 4 and 5 are widened to UInt16.
        /// </summary>
        public UInt16 BlockVersionHigh => Bytes[4];

        public UInt16 BlockVersionLow => Bytes[5];

        public SlotIdentificationData[] Slots
        {
            get
            {
                Int32 offset = 0;
                // Version 0 reads the slot count at 6. Any version other than 0 or 1 keeps offset
                // 0 and reads the count from the start of the block.
                if (this.BlockVersionLow == 0)
                {
                    offset = 6;
                }
                else if (this.BlockVersionLow == 1)
                {
                    // The count follows the API list. With 2 APIs it is read at 2 * 4 + 8 = 16.
                    offset = (this.Apis.Length * 4) + 8;
                }

                // Each ref read advances offset, so the reads below must stay in wire order: slot,
                // module id, subslot count, then subslot and submodule pairs.
                UInt16 count = this.Bytes.ReadUshort(ref offset);
                SlotIdentificationData[] slots = new SlotIdentificationData[count];

                for (Int32 i = 0; i < count; i++)
                {
                    UInt16 slot = this.Bytes.ReadUshort(ref offset);
                    UInt32 moduleID = this.Bytes.ReadUint(ref offset);
                    UInt16 subslotCount = this.Bytes.ReadUshort(ref offset);
                    SubslotIdentificationData[] subslots = new SubslotIdentificationData[subslotCount];

                    for (Int32 j = 0; j < subslotCount; j++)
                    {
                        subslots[j] = new SubslotIdentificationData
                        {
                            SubslotNumber = this.Bytes.ReadUshort(ref offset),
                            SubmoduleID = this.Bytes.ReadUint(ref offset),
                        };
                    }

                    slots[i] = new SlotIdentificationData { ModuleID = moduleID, SlotNumber = slot, Subslots = subslots };
                }

                return slots;
            }
        }
    }

    public class SlotIdentificationData
    {
        public UInt16 SlotNumber { get; set; }
        public UInt32 ModuleID { get; set; }
        public SubslotIdentificationData[] Subslots { get; set; }
    }

    public class SubslotIdentificationData
    {
        public UInt16 SubslotNumber { get; set; }

        public UInt32 SubmoduleID { get; set; }
    }
}
