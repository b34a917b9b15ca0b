/*
 * Byte codes for DCE/RPC packet kinds. The values are sparse, and 0x01, 0x04 and 0x05 have no
 * member.
 */
namespace LANDALIA.Profinet.Network.DceRpc
{
    public enum DceRpcPacketType : byte
    {
        Request = 0x00,
        Response = 0x02,
        Fault = 0x03,
        Reject = 0x06
    }
}
