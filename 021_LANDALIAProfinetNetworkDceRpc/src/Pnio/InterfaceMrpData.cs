using System;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Interface MRP data (read).
    /// </summary>
    public class InterfaceMrpData : PnioBlock
    {
        /// <summary>
        ///     Gets the Domain UUID.
        /// </summary>
        public Guid DomainUuid => Bytes.ReadUuid(8);

        /// <summary>
        ///     Gets the Role.
        /// </summary>
        public ushort Role => Bytes.ReadUshort(24);

        /// <summary>
        ///     Gets the Domain name.
        /// </summary>
        public string DomainName => Bytes.ReadString(26, false);

        /// <summary>
        ///     Gets the version.
        /// </summary>
        public ushort Version => Bytes.ReadUshort(OffsetOfVersion);

        //Field blocks
        /// <summary>
        ///     Decodes the field blocks.
        /// </summary>
        public PnioBlock[] Content => Parse(Bytes, OffsetOfVersion + 2);

        /// <summary>
        /// The domain name at offset 26 starts with a one-byte length, so the version follows it; a
        /// length of 4 puts the version at 26 + 1 + 4 = 31. It is recomputed on every read.
        /// </summary>
        private int OffsetOfVersion
        {
            get
            {
                var pos = 26;
                var length = Bytes.ReadByte(ref pos);
                pos += length;
                return pos;
            }
        }

        internal InterfaceMrpData(byte[] data) : base(data)
        {
        }
    }
}
