/*
 * Byte protocol identifiers for endpoint-mapper floors. The values 0x0b and 0x0c have no member.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public enum DceRpcEpmFloorProtocol : byte
    {
        Udp = 0x08,
        Ip = 0x09,
        Connectionless = 0x0a,
        Uuid = 0x0d
    }
}
