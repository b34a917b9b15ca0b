/*
 * Reads a substitute-value block: subslot number at 6, one IoCs byte at 8, and all remaining bytes
 * from 9 as data.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class SubstituteValue : PnioBlock
    {
        internal SubstituteValue(byte[] data) : base(data) { }
        public ushort SubslotNumber => Bytes.ReadUshort(6);
        public byte IoCs => Bytes.ReadByte(8);

        public byte[] Data => this.Bytes.ReadByteArray(9, this.Bytes.Length - 9);
    }
}
