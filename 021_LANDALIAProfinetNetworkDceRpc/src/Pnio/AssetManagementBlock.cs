/*
 * Wraps a received block and passes its block type, plus every byte after the first eight, to
 * AM_Info.
 */
using System.Linq;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class AssetManagementBlock : PnioBlock
    {
        public AssetManagementBlock(byte[] data) : base(data)
        {
            AM_Info = new AM_Info(BlockType, Bytes.Skip(8).ToArray());
        }

        public AM_Info AM_Info { get; }
    }
}
