/*
 * Implementers serialise their record data into a byte array through Write.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public interface IRecordDataWrite
    {
        byte[] Write();
    }
}
