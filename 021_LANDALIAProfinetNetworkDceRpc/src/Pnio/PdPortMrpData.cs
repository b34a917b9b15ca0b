using System;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Port MRP data (read).
    /// </summary>
    public class PdPortMrpData : PnioBlock
    {
        /// <summary>
        ///     Gets the Domain UUID.
        /// </summary>
        public Guid Uuid => Bytes.ReadUuid(8);

        /// <summary>
        /// The UUID is read at offset 8, past the header and two more bytes.
        /// </summary>
        internal PdPortMrpData(byte[] data) : base(data)
        {
        }
    }
}
