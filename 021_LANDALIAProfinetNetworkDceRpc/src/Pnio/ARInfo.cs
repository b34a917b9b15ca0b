/*
 * Byte codes 0 to 5 for an application relation's state. Own is zero and so is the default.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum ARInfo : byte
    {
        Own = 0,
        ApplicationReadyPending = 1,
        SuperordinatedLocked = 2,
        LockedByIOController = 3,
        LockedByIOSupervisor = 4,
        Reserved = 5
    }
}
