/*
 * Byte error type: IoReadResponse is 222 and None is zero.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioErrorType : byte
    {
        None = 0,
        IoReadResponse = 222
    }
}
