// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Gets the Multiple Block Header.
    /// </summary>
    public class MultipleBlock : PnioBlock
    {
        /// <summary>
        /// The API, slot and subslot follow the six-byte header and two further bytes; nested
        /// blocks start at 16.
        /// </summary>
        internal MultipleBlock(byte[] data) : base(data)
        {
        }

        /// <summary>
        ///     Gets the API number.
        /// </summary>
        public uint Api => Bytes.ReadUint(8);

        /// <summary>
        ///     Gets the slot number.
        /// </summary>
        public ushort SlotNumber => Bytes.ReadUshort(12);

        /// <summary>
        ///     Gets the sub-slot number.
        /// </summary>
        public ushort SubslotNumber => Bytes.ReadUshort(14);

        /// <summary>
        ///     Decodes the blocks.
        /// </summary>
        public PnioBlock[] Content => Parse(Bytes, 16);
    }
}
