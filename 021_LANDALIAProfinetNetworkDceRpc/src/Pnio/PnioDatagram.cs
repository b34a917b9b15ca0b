using System;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Represents a PROFINET IO remote procedure call.
    /// </summary>
    public class PnioDatagram : DceRpcDatagram
    {
        /// <summary>
        /// Used both as the maximum argument size and as the maximum array count in outgoing
        /// requests.
        /// </summary>
        internal const uint DefaultArgsMax = 4160;

        /// <summary>
        ///     Gets or sets the error type.
        /// </summary>
        public PnioErrorType ErrorType
        {
            get => (PnioErrorType)Bytes[83];
            set => Bytes[83] = (byte)value;
        }

        /// <summary>
        ///     Gets or sets the error decode.
        /// </summary>
        public PnioErrorDecode ErrorDecode
        {
            get => (PnioErrorDecode)Bytes[82];
            set => Bytes[82] = (byte)value;
        }

        /// <summary>
        ///     Gets or sets the error code.
        /// </summary>
        public PnioErrorCode ErrorCode
        {
            get => (PnioErrorCode)Bytes[81];
            set => Bytes[81] = (byte)value;
        }

        /// <summary>
        ///     Gets or sets the extended error code.
        /// </summary>
        public PnioExtendedErrorCode ExtendedErrorCode
        {
            // ExtendedErrorCode and ArgsMaximum share offset 80; a response carries error fields
            // there, a request the maximum, so writing one overwrites the other.
            get => (PnioExtendedErrorCode)ReadUshort(80, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUshort((ushort)value, 80, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        ///     Gets or sets the maximum size of the buffer.
        /// </summary>
        public uint ArgsMaximum
        {
            get => ReadUint(80, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, 80, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        ///     Gets or sets the size of the buffer.
        /// </summary>
        public uint ArgsLength
        {
            get => ReadUint(84, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, 84, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        ///     Gets or sets the maximum amount of elements in the buffer.
        /// </summary>
        public uint ArrayMaximumCount
        {
            get => ReadUint(88, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, 88, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        ///     Gets or sets the offset of the buffer.
        /// </summary>
        public uint ArrayOffset
        {
            get => ReadUint(92, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, 92, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        ///     Gets or sets the amount of elements in the buffer.
        /// </summary>
        public uint ArrayActualCount
        {
            get => ReadUint(96, DceRpcIntDataRepresentation.LittleEndian);
            set => WriteUint(value, 96, DceRpcIntDataRepresentation.LittleEndian);
        }

        /// <summary>
        ///     Gets or sets the content blocks.
        /// </summary>
        public PnioBlock[] Blocks
        {
            // Blocks are reparsed on every read; the getter returns new objects, not stored ones.
            get => PnioBlock.Parse(Bytes, 100);
            private set
            {
                // Blocks are copied back to back from offset 100 with no padding between them; the
                // buffer was sized from the same sum.
                var pos = 100;
                foreach (var block in value)
                {
                    block.Bytes.CopyTo(Bytes, pos);
                    pos += block.Bytes.Length;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the operation number.
        /// </summary>
        public PnioOperations Operation
        {
            get => (PnioOperations)OperationNumber;
            set => OperationNumber = (ushort)value;
        }

        public PnioDatagram(byte[] data) : base(data)
        {
        }

        private PnioDatagram(Guid objectUuid, DceRpcPacketType packetType, PnioOperations operation,
            PnioBlock[] blocks, Guid activity, Guid InterfaceUuid)
            : base(ComputeDatagramLength(blocks), packetType, objectUuid, InterfaceUuid, (ushort)operation, activity)
        {
            // The 20 bytes are the five four-byte array fields from offset 80 to 99, leaving only
            // the block bytes as arguments: two blocks of 64 and 12 bytes give a length of 96 and
            // ArgsLength 76.
            ArgsLength = (uint)(ComputeDatagramLength(blocks) - 20);
            ArgsMaximum = DefaultArgsMax;
            ArrayMaximumCount = DefaultArgsMax;
            ArrayOffset = 0;
            ArrayActualCount = ArgsLength;
            Blocks = blocks;
        }

        /// <summary>
        ///     Encapsulates a telegram as a DCE/RPC datagram.
        /// </summary>
        /// <param name="objectUuid">The object uuid.</param>
        /// <param name="packetType">The DCE/RPC packet type.</param>
        /// <param name="operation">The operation to perform.</param>
        /// <param name="block">The operation parameters.</param>
        /// <param name="activity">The external communication relationship.</param>
        /// <param name="InterfaceUuid">The interface uuid.</param>
        public PnioDatagram(Guid objectUuid, DceRpcPacketType packetType, PnioOperations operation, PnioBlock block,
            Guid activity, Guid InterfaceUuid) :
            this(objectUuid, packetType, operation, new[] { block }, activity, InterfaceUuid)
        {
        }

        /// <summary>
        /// Returns 20 plus the total block bytes; the base constructor receives this as the size
        /// after its own header.
        /// </summary>
        private static int ComputeDatagramLength(PnioBlock[] blocks)
        {
            var length = 20;
            foreach (var block in blocks)
            {
                length += block.Bytes.Length;
            }

            return length;
        }

        private static PnioBlockType ToBlockType(DceRpcPacketType packetType, PnioOperations operation)
        {
            switch (packetType)
            {
                case DceRpcPacketType.Request:
                    switch (operation)
                    {
                        case PnioOperations.Connect:
                            return PnioBlockType.AlarmCRBlockReq;

                        case PnioOperations.Read:
                        case PnioOperations.ReadImplicit:
                            return PnioBlockType.IODReadReqHeader;
                    }

                    break;

                case DceRpcPacketType.Response:
                    switch (operation)
                    {
                        case PnioOperations.Read:
                        case PnioOperations.ReadImplicit:
                            return PnioBlockType.IOReadResHeader;
                    }

                    break;
            }

            // Only connect requests and read or implicit read requests and responses have a block
            // type; anything else throws.
            throw new ArgumentException();
        }

        public byte[] GetData()
        {
            // Returns a copy of everything after the 100-byte header and array fields.
            return Bytes.ReadByteArray(100, Bytes.Length - 100);
        }
    }
}
