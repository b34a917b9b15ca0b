// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     contains the state of a media redundancy ring.
    /// </summary>
    public class MediaRedundancyRingState : PnioBlock
    {
        /// <summary>
        /// The ring state is the first two-byte value after the six-byte header.
        /// </summary>
        internal MediaRedundancyRingState(byte[] data) : base(data)
        {
        }

        /// <summary>
        ///     contains the state of a media redundancy ring.
        /// </summary>
        public PnioRingState State => (PnioRingState)Bytes.ReadUshort(6);
    }
}
