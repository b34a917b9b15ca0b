/*
 * Character representation code. ASCII is zero, so it is also the default value.
 */
namespace LANDALIA.Profinet.Network.DceRpc
{
    public enum DceRpcStringDataRepresentation : byte
    {
        ASCII = 0x00
    }
}
