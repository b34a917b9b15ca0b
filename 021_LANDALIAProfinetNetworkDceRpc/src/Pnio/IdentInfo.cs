/*
 * Ushort identification results from 0 to 4. OK is zero and so is the default.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum IdentInfo : ushort
    {
        OK = 0,
        Substitute = 1,
        Wrong = 2,
        NoSubmodule = 3,
        Reserved = 4
    }
}
