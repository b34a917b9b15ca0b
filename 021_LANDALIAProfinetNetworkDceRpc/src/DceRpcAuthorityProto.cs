/*
 * Byte-sized enumeration whose only defined member, None, has the value zero.
 */
namespace LANDALIA.Profinet.Network.DceRpc
{
    public enum DceRpcAuthorityProto : byte
    {
        None = 0
    }
}
