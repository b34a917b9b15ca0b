/*
 * Ushort extended code: InvalidIndex is 45056, and None is zero and the default.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioExtendedErrorCode : ushort
    {
        None = 0,
        InvalidIndex = 45056
    }
}
