/*
 * Only Open is named, at zero, so default(PnioRingState) is Open.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioRingState
    {
        Open = 0
    }
}
