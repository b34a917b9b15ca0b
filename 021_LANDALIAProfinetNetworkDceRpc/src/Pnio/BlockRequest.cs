/*
 * Builds or wraps a control block request: the AR UUID at 8, session key 1 at 24, two skipped
 * reserved bytes at 26 and the control command at 28. The getters read these fields back from the
 * same offsets.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class BlockRequest : PnioBlock
    {
        public Guid Aruuid => Bytes.ReadUuid(8);

        public ushort SessionKey => Bytes.ReadUshort(24);

        public ControlCommand Command => (ControlCommand)Bytes.ReadUshort(28);

        internal BlockRequest(PnioBlockType blockType, Guid aruuid, ControlCommand command) : base(blockType, 28)
        {
            var pos = 8;
            Bytes.WriteUuid(ref pos, aruuid);
            Bytes.WriteUshort(ref pos, 1); // Session Key
            pos += 2; // Reserved
            Bytes.WriteUshort(ref pos, (ushort)command); // Control Command
        }

        internal BlockRequest(byte[] data) : base(data)
        {
        }
    }
}
