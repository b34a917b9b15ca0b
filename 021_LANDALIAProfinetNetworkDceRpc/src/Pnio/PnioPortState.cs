/*
 * Int port states from 1 to 7. Zero is unnamed, so default(PnioPortState) matches no member.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum PnioPortState
    {
        Up = 1,
        Down = 2,
        Testing = 3,
        Unknown = 4,
        Dormant = 5,
        NotPresent = 6,
        LowerLayerDown = 7
    }
}
