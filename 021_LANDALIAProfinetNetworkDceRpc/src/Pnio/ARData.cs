/*
 * Holds a block with a six-byte header, then a two-byte count, then that many application
 * relations packed back to back. The property parses them from the byte array on every read and
 * rebuilds the whole array on every write.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ARData : PnioBlock
    {
        public ARData(byte[] content) : base(content)
        {
            NumberOfARs = Bytes.ReadUshort(6);
        }

        public ApplicationRelation[] ApplicationRelations
        {
            get
            {
                var pos = 6;
                // Each read parses new objects, so editing a returned relation leaves Bytes
                // unchanged until the array is assigned back.
                var cnt = Bytes.ReadUshort(ref pos);
                var ars = new ApplicationRelation[cnt];

                for (int i = 0; i < cnt; i++)
                {
                    ars[i] = ApplicationRelation.Parse(Bytes, ref pos);
                }
                return ars;
            }
            set
            {
                int length = 8; // BlockHeder + number of ARs
                int pos = 6;
                // Calculate the new Block length first
                foreach (var ar in value)
                {
                    length += ar.ByteLength;
                }
                // Only the first six header bytes are copied from the old array; everything after
                // them is regenerated from value.
                var bytes = new byte[length];
                // Copy the Blokheader
                System.Array.Copy(Bytes, 0, bytes, 0, pos);
                // Write the number of ARs
                NumberOfARs = (ushort)value.Length;
                bytes.WriteUshort(ref pos, NumberOfARs);
                // write the ARs
                foreach (var ar in value)
                {
                    ar.Write(bytes, ref pos);
                }
                Bytes = bytes;
            }
        }

        public ushort NumberOfARs { get; private set; }
    }
}
