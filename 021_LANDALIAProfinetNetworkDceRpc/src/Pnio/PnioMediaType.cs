/*
 * Int media kinds from 1 to 3. Zero has no member, so the default value is unnamed.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioMediaType
    {
        Copper = 0x1,
        FiberOptics = 0x2,
        Radio = 0x3
    }
}
