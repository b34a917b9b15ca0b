/*
 * Float representation code. IEEE is zero, so default(DceRpcFloatDataRepresentation) is IEEE.
 */
namespace LANDALIA.Profinet.Network.DceRpc
{
    public enum DceRpcFloatDataRepresentation : byte
    {
        IEEE = 0x00
    }
}
