using System;

namespace TorteRen.ProConOS.Serializer.Protocols
{
    /// <summary>
    /// One service call: the request to send and the confirm and data received for it.
    /// </summary>
    public class ProtocolFrame
    {
        private RequestHeader requestHeader;

        public ProtocolFrame(RequestHeader requestHeader, byte bid)
        {
            this.requestHeader = requestHeader;
            this.requestHeader.bid = bid;
        }

        public RequestHeader RequestHeader => requestHeader;

        public ConfirmHeader ConfirmHeader { get; set; }

        public byte[] ReceivedData { get; private set; } = Array.Empty<byte>();

        /// <summary>
        /// The request payload that follows the header.
        /// </summary>
        protected byte[] Payload { get; set; } = Array.Empty<byte>();

        public void SetNewBid(byte bid)
        {
            requestHeader.bid = bid;
        }

        public virtual void ToReceivedData(byte[] data)
        {
            ReceivedData = data;
        }

        public byte[] ToRequestBuffer()
        {
            byte[] frame = ToRequestFrame(requestHeader);
            return ByteSerializer.ConcatByteArrays(frame, BitConverter.GetBytes(ByteSerializer.Checksum(frame)));
        }

        protected virtual byte[] ToRequestFrame(RequestHeader header)
        {
            header.datalen = (ushort) Payload.Length;
            return ByteSerializer.ConcatByteArrays(ByteSerializer.Serialize(header), Payload);
        }
    }

    /// <summary>
    /// A service call whose request and confirm carry one record of type T.
    /// </summary>
    public class ProtocolFrame<T> : ProtocolFrame where T : struct
    {
        public ProtocolFrame(RequestHeader requestHeader, byte bid) : base(requestHeader, bid)
        {
        }

        public ProtocolFrame(RequestHeader requestHeader, byte bid, T payload) : base(requestHeader, bid)
        {
            Payload = ByteSerializer.Serialize(payload);
        }

        public T ReceivedStruct { get; private set; }

        public override void ToReceivedData(byte[] data)
        {
            base.ToReceivedData(data);
            ReceivedStruct = ByteSerializer.DeserializeMsg<T>(data);
        }
    }
}
