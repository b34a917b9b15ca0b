/*
 * Decodes a six-byte channel diagnosis record from the start of the given array. The channel
 * number is at offset 0, two bytes of channel properties at 2 and the error type at 4.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ChannelDiagnosisData : UserStructure
    {
        internal ChannelDiagnosisData(byte[] data) : base(data, 0)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            this.ChannelNumber = data.ReadUshort(0);
            this.ChannelProperties = new ChannelProperties(data.ReadByteArray(2, 2));
            this.ChannelErrorType = (ChannelErrorType)data.ReadUshort(4);
        }

        public const int Size = 6;

        public ChannelErrorType ChannelErrorType { get; }

        public ushort ChannelNumber { get; }

        public ChannelProperties ChannelProperties { get; }
    }
}
