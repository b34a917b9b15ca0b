/*
 * Byte error-decode value: ReadWrite is 128 and None is zero.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioErrorDecode : byte
    {
        None = 0,
        ReadWrite = 128
    }
}
