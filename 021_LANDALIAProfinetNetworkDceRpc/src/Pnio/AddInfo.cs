/*
 * Byte add-info values. None is zero and so is the default.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum AddInfo : byte
    {
        None = 0,
        TakeoverIsNotAllowed = 1
    }
}
