/*
 * Reads a record input data object element whose fields chain, each length byte fixing where the
 * next field starts. IoCs length is at 6 with its bytes from 7, then IoPs length and bytes, then a
 * two-byte data length and the data. With 1-byte IoCs and IoPs, the data length is at 10 and the
 * data starts at 12.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class RecordInputDataObjectElement : PnioBlock
    {
        internal RecordInputDataObjectElement(byte[] data) : base(data) { }
        private Byte IoCsLength => this.Bytes.ReadByte(6);
        private Byte IoPsLength => this.Bytes.ReadByte(7 + this.IoCsLength);
        private UInt16 IoDataLength => this.Bytes.ReadUshort(8 + (Int32)this.IoCsLength + this.IoPsLength);

        public byte[] IoCs => this.Bytes.ReadByteArray(7, this.IoCsLength);

        public byte[] IoPs => this.Bytes.ReadByteArray(8 + this.IoCsLength, this.IoPsLength);

        public byte[] Data => this.Bytes.ReadByteArray(10 + this.IoCsLength + this.IoPsLength, this.IoDataLength);
    }
}
