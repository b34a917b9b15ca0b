/*
 * Byte-sized byte-order code where LittleEndian is 1 and BigEndian is 0, so the default value is
 * BigEndian.
 */
namespace LANDALIA.Profinet.Network.DceRpc
{
    public enum DceRpcIntDataRepresentation : byte
    {
        LittleEndian = 0x01,
        BigEndian = 0x00
    }
}
