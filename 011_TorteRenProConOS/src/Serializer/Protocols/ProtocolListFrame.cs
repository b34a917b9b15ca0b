/*
 * Frames a list service call. The request writes the header and the list request as one record,
 * followed by the extra data bytes, and the confirm is split into its list head and the data after
 * it.
 */
using System;
using System.Linq;
using TorteRen.ProConOS.Serializer.FrameTypes;

namespace TorteRen.ProConOS.Serializer.Protocols
{
    /// <summary>
    /// A list service call; the confirm data starts with a list head, ReceivedData is what follows it.
    /// </summary>
    public class ProtocolListFrame : ProtocolFrame
    {
        private readonly byte[] data;

        public ProtocolListFrame(RequestHeader requestHeader, byte bid, ProtocolReadListReq readListReq, byte[] data)
            : base(requestHeader, bid)
        {
            ReadListReq = readListReq;
            this.data = data;
        }

        public ProtocolListFrame(RequestHeader requestHeader, byte bid, ListTypeDefinition type, byte listId)
            : this(requestHeader, bid, new ProtocolReadListReq { Type = type, Id = listId }, Array.Empty<byte>())
        {
        }

        public ProtocolReadListReq ReadListReq { get; }

        public ListHead ReceivedListHead { get; private set; }

        public override void ToReceivedData(byte[] received)
        {
            // Only the head's four bytes are read here, and a shorter confirm is padded with
            // zeros. Everything from byte 4 on becomes ReceivedData, so a confirm of 4 bytes or
            // less leaves it empty.
            ReceivedListHead = ByteSerializer.DeserializeMsg<ListHead>(received);
            base.ToReceivedData(received.Skip(ByteSerializer.SizeOf<ListHead>()).ToArray());
        }

        protected override byte[] ToRequestFrame(RequestHeader header)
        {
            // datalen counts the 6-byte list request and the data, but not the request header; for
            // example, 14 data bytes give a datalen of 6 + 14 = 20.
            header.datalen = (ushort) (ByteSerializer.SizeOf<ProtocolReadListReq>() + data.Length);
            return ByteSerializer.ConcatByteArrays(
                ByteSerializer.Serialize(new ProtocolWriteListReq { Header = header, ReadListReq = ReadListReq }), data);
        }
    }
}
