/*
 * Byte location formats: Reserved is 0, TwelveLevelFormat is 1 and SlotSubSlotFormat is 2.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum LocationStructure : byte
    {
        Reserved = 0,
        TwelveLevelFormat = 0x01,
        SlotSubSlotFormat = 0x02
    }
}
