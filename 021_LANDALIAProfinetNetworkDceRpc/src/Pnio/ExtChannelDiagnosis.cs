/*
 * Copies the bytes from offset to the end of data and reads the six channel diagnosis bytes from
 * the start of that copy. The extended error type is read from offset 6 of Bytes and the added
 * value from offset 8.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ExtChannelDiagnosis : ChannelDiagnosisData
    {
        internal ExtChannelDiagnosis(byte[] data, int offset) : base(data.ReadByteArray(ref offset, data.Length-offset))
        {
        }

        public ushort ExtChannelErrorType
        {
            get => Bytes.ReadUshort(6);
            set => Bytes.WriteUshort(6, value);
        }

        public uint ExtChannelAddValue
        {
            get => Bytes.ReadUint(8);
            set => Bytes.WriteUint(8, value);
        }
    }
}
