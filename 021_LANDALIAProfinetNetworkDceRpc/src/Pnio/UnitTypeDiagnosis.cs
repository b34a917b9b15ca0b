/*
 * User structure that exposes its copied bytes unchanged as Data.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class UnitTypeDiagnosis : UserStructure
    {
        internal UnitTypeDiagnosis(byte[] data, int offset) : base(data, offset) { }

        public byte[] Data => Bytes;
    }
}
