/*
 * Reads a record output data object element. The header words from 6 to 11 hold the substitute
 * flag and three lengths, and from 12 come IoCs, then data, then IoPs.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class RecordOutputDataObjectElement : PnioBlock
    {
        internal RecordOutputDataObjectElement(byte[] data) : base(data) { }

        public Boolean SubstituteActive => this.Bytes.ReadUshort(6) != 0;

        private UInt16 LengthIoCs => this.Bytes.ReadByte(8);

        private UInt16 LengthIoPs => this.Bytes.ReadByte(9);

        private UInt16 LengthData => this.Bytes.ReadUshort(10);

        public Byte[] IoCs => this.Bytes.ReadByteArray(12, this.LengthIoCs);

        public Byte[] IoPs => this.Bytes.ReadByteArray(12 + this.LengthIoCs + this.LengthData, this.LengthIoPs);

        public Byte[] Data => this.Bytes.ReadByteArray(12 + this.LengthIoCs, this.LengthData);

        /// <summary>
        /// Parses from the end of all three fields and takes the first block. The result is null if
        /// that block is not a SubstituteValue.
        /// </summary>
        public SubstituteValue SubstituteValue => Parse(this.Bytes, 12 + this.LengthIoCs + this.LengthIoPs + this.LengthData)[0] as SubstituteValue;
    }
}
