/*
 * Ushort endpoint-mapper operation numbers: LookUp is 2 and LookUpHandleFree is 4.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public enum DceRpcEpmOperations : ushort
    {
        LookUp = 0x02,
        LookUpHandleFree = 0x04
    }
}
