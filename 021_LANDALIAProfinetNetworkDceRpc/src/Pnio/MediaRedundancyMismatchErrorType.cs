/*
 * Ushort codes starting at 0x8000. The value 0x8002 between them has no member.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum MediaRedundancyMismatchErrorType : ushort
    {
        ManagerRoleFail = 0x8000,
        MRPRingOpen = 0x8001,
        MultipleManagers = 0x8003
    }
}
