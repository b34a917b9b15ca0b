/*
 * Holds one entry array parsed from a lookup response: its max count, its offset and the entries.
 * ByteLength adds each entry's size to the array header so the reader can step to the next array.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmEntries
    {
        internal DceRpcEpmEntries(UInt32 maxCount, UInt32 offset, DceRpcEpmEntry[] entry)
        {
            this.MaxCount = maxCount;
            this.Offset = offset;
            this.Entry = entry;
        }

        public UInt32 MaxCount { get; set; }

        public UInt32 Offset { get; set; }

        public DceRpcEpmEntry[] Entry { get; set; }

        public UInt32 ActCount => (UInt32)this.Entry.Length;
        public Int32 ByteLength
        {
            get
            {
                // The 12 covers the three UInt32 header words the reader consumes: max count,
                // offset and actual count.
                Int32 length = 12;

                foreach (var entry in this.Entry)
                {
                    length += entry.ByteLength;
                }

                return length;
            }
        }
    }
}
