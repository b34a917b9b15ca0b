/*
 * These are codes, not widths: Bit4 is 3, Bit64 is 7 and Other is 0.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum ChannelPropertiesType : byte
    {
        Other = 0,
        Bit1 = 1,
        Bit2 = 2,
        Bit4 = 3,
        Bit8 = 4,
        Bit16 = 5,
        Bit32 = 6,
        Bit64= 7
    }
}
