// ReSharper disable once CheckNamespace

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Media redundancy parameters (read).
    /// </summary>
    public class MediaRedundancyManagerParameters : PnioBlock
    {
        /// <summary>
        /// Each parameter is a two-byte value read in place from offset 6 onward, directly after
        /// the block header.
        /// </summary>
        internal MediaRedundancyManagerParameters(byte[] data) : base(data)
        {
        }

        /// <summary>
        ///     MRP Priority
        /// </summary>
        public ushort Priority => Bytes.ReadUshort(6);

        /// <summary>
        ///     PLC: Round trip Topology change inside MRM
        ///     listen timeout
        /// </summary>
        public ushort TopChgT => Bytes.ReadUshort(8);

        /// <summary>
        ///     MRC: Number of Topology change messages which will
        ///     be transmitted after establishing the stable ring
        /// </summary>
        public ushort TopNrMax => Bytes.ReadUshort(10);

        /// <summary>
        ///     PLC: Round trip test inside MRM listen timeout
        /// </summary>
        public ushort TstShortT => Bytes.ReadUshort(12);

        /// <summary>
        ///     PLC:	Round trip test outside MRM listen timeout
        /// </summary>
        public ushort TstDefaultT => Bytes.ReadUshort(14);

        /// <summary>
        ///     PLC: Maximum number of consecutive Media_Redundancy_Test
        ///     frames that are not received back
        /// </summary>
        public ushort TstNrMax => Bytes.ReadUshort(16);
    }
}
