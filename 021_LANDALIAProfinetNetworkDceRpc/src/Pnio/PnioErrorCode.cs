/*
 * Byte error code: InvalidIndex is 176, and None is zero and the default.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioErrorCode : byte
    {
        None = 0,
        InvalidIndex = 176
    }
}
