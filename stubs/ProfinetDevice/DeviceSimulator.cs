// Stand-in for a PROFINET IO device on the network, as 021's DceRpcRequestBroker and PnioBroker talk to it: a UDP
// endpoint on one address, port 0x8894, that answers the endpoint-mapper lookup with one PNIO entry (pointing back
// at itself), frees the lookup handle, and answers ReadImplicit of I&M0-I&M5 (slot 0, subslot 1) with the record
// blocks as 021 parses them. The datagrams are built with 021's own classes.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LANDALIA.Profinet.Network.DceRpc;
using LANDALIA.Profinet.Network.DceRpc.Emp;
using LANDALIA.Profinet.Network.DceRpc.Pnio;

namespace ProfinetDevice
{
    public sealed class DeviceSimulator : IDisposable
    {
        public const int Port = 0x8894;
        private const string Annotation = "PROFINET IO device simulator";
        private const int ReadHeaderLength = 64;

        private readonly UdpClient socket;
        private readonly CancellationTokenSource stop = new CancellationTokenSource();
        private Task serving = Task.CompletedTask;

        public DeviceSimulator(IPAddress address)
        {
            Address = address;
            socket = new UdpClient(new IPEndPoint(address, Port));
        }

        public IPAddress Address { get; }

        public ushort VendorId { get; set; } = 0x002A;
        public ushort DeviceId { get; set; } = 0x0301;
        public string OrderId { get; set; } = "6ES7 155-6AU01-0CN0";
        public string SerialNumber { get; set; } = "S C-SIM000001";
        public ushort HardwareRevision { get; set; } = 3;
        public char SoftwarePrefix { get; set; } = 'V';
        public byte[] SoftwareRevision { get; set; } = { 4, 2, 1 };
        public ushort RevisionCounter { get; set; }
        public ushort ProfileId { get; set; } = 0xF600;
        public ushort ProfileSpecificType { get; set; } = 4;
        public ushort ImSupported { get; set; } = 0x001E;
        public string TagFunction { get; set; } = "Conveyor infeed";
        public string TagLocation { get; set; } = "Hall 2 line 4";
        public string Date { get; set; } = "2024-03-15 10:30";
        public string Descriptor { get; set; } = "Simulated IO device";
        public string Signature { get; set; } = "SIM-SIGNATURE";

        /// The number of datagrams answered so far.
        public int Answered;

        public void Start()
        {
            serving = Task.Run(Serve);
        }

        public void Dispose()
        {
            stop.Cancel();
            socket.Dispose();
            try
            {
                serving.Wait(1000);
            }
            catch (AggregateException)
            {
            }
        }

        private async Task Serve()
        {
            while (!stop.IsCancellationRequested)
            {
                UdpReceiveResult received;
                try
                {
                    received = await socket.ReceiveAsync(stop.Token);
                }
                catch (Exception e) when (e is OperationCanceledException || e is ObjectDisposedException || e is SocketException)
                {
                    if (stop.IsCancellationRequested)
                    {
                        return;
                    }
                    continue;
                }

                byte[] answer = Answer(received.Buffer);
                if (answer != null)
                {
                    await socket.SendAsync(answer, answer.Length, received.RemoteEndPoint);
                    Interlocked.Increment(ref Answered);
                }
            }
        }

        /// The reply to one request datagram, or null for anything this device does not serve.
        private byte[] Answer(byte[] data)
        {
            if (data.Length < DceRpcDatagram.CommonFieldsLength || data[1] != (byte)DceRpcPacketType.Request)
            {
                return null;
            }

            try
            {
                return Answer(new Received(data));
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException)
            {
                // A request too short for what its header announces goes unanswered, like on a device.
                return null;
            }
        }

        private byte[] Answer(Received request)
        {
            byte[] data = request.Bytes;
            if (request.Interface == DceRpcDatagram.EndPointMapperV4Uuid)
            {
                switch ((DceRpcEpmOperations)request.OperationNumber)
                {
                    case DceRpcEpmOperations.LookUp:
                        return LookupResponse(request).Bytes;
                    case DceRpcEpmOperations.LookUpHandleFree:
                        return new EpmResponse(DceRpcDatagram.HandleSize + 4, DceRpcEpmOperations.LookUpHandleFree, request).Bytes;
                }
            }
            else if (request.Interface == DceRpcDatagram.PnioDeviceUuid && request.OperationNumber == (ushort)PnioOperations.ReadImplicit)
            {
                return ReadResponse(new PnioDatagram(data), request).Bytes;
            }

            return null;
        }

        /// One entry: the PNIO device interface, NDR, connectionless RPC over UDP on this device's address and port.
        private EpmResponse LookupResponse(Received request)
        {
            byte[] tower = Tower();
            int entryLength = 16 + 4 + 4 + 4 + Annotation.Length + 4 + 4 + tower.Length;
            var response = new EpmResponse(DceRpcDatagram.HandleSize + 4 + 12 + entryLength + 4, DceRpcEpmOperations.LookUp, request);
            int offset = DceRpcDatagram.CommonFieldsLength;
            var representation = DceRpcIntDataRepresentation.LittleEndian;

            response.WriteUint(1, offset, representation);
            response.WriteUuid(Guid.NewGuid(), offset + 4);
            offset += DceRpcDatagram.HandleSize;
            response.WriteUint(1, offset, representation);
            response.WriteUint(1, offset + 4, representation);
            response.WriteUint(0, offset + 8, representation);
            response.WriteUint(1, offset + 12, representation);
            offset += 16;
            response.WriteUuid(ObjectUuid(), offset);
            response.WriteUint(3, offset + 16, representation);
            response.WriteUint(0, offset + 20, representation);
            response.WriteUint((uint)Annotation.Length, offset + 24, representation);
            response.WriteByteArray(Encoding.ASCII.GetBytes(Annotation), offset + 28);
            offset += 28 + Annotation.Length;
            response.WriteUint((uint)tower.Length, offset, representation);
            response.WriteUint((uint)tower.Length, offset + 4, representation);
            response.WriteByteArray(tower, offset + 8);
            return response;
        }

        private byte[] Tower()
        {
            var tower = new byte[2 + 2 * 25 + 7 + 7 + 9];
            int offset = 0;
            WriteLittleEndian(tower, ref offset, 5);
            UuidFloor(tower, ref offset, DceRpcDatagram.PnioDeviceUuid, 1);
            UuidFloor(tower, ref offset, DceRpcDatagram.Version11NetworkDataRepresentationProtocolUuid, 2);
            Floor(tower, ref offset, DceRpcEpmFloorProtocol.Connectionless, new byte[2]);
            Floor(tower, ref offset, DceRpcEpmFloorProtocol.Udp, new[] { (byte)(Port >> 8), (byte)(Port & 0xFF) });
            Floor(tower, ref offset, DceRpcEpmFloorProtocol.Ip, Address.GetAddressBytes());
            return tower;
        }

        private static void UuidFloor(byte[] tower, ref int offset, Guid uuid, ushort majorVersion)
        {
            WriteLittleEndian(tower, ref offset, 19);
            tower[offset++] = (byte)DceRpcEpmFloorProtocol.Uuid;
            uuid.ToByteArray().CopyTo(tower, offset);
            offset += 16;
            WriteLittleEndian(tower, ref offset, majorVersion);
            WriteLittleEndian(tower, ref offset, 2);
            WriteLittleEndian(tower, ref offset, 0);
        }

        private static void Floor(byte[] tower, ref int offset, DceRpcEpmFloorProtocol protocol, byte[] rightHandSide)
        {
            WriteLittleEndian(tower, ref offset, 1);
            tower[offset++] = (byte)protocol;
            WriteLittleEndian(tower, ref offset, (ushort)rightHandSide.Length);
            rightHandSide.CopyTo(tower, offset);
            offset += rightHandSide.Length;
        }

        private static void WriteLittleEndian(byte[] bytes, ref int offset, ushort value)
        {
            bytes[offset++] = (byte)value;
            bytes[offset++] = (byte)(value >> 8);
        }

        /// The PNIO object UUID: DEA00000-6C97-11D1-8271 followed by instance, device id and vendor id.
        private Guid ObjectUuid()
        {
            return new Guid(0xDEA00000, 0x6C97, 0x11D1, 0x82, 0x71, 0, 1,
                (byte)(DeviceId >> 8), (byte)DeviceId, (byte)(VendorId >> 8), (byte)VendorId);
        }

        /// The request's read header turned into the response header, followed by the record; an unknown index or
        /// another slot gives the PNIO status "invalid index" and no record.
        private PnioDatagram ReadResponse(PnioDatagram request, Received header)
        {
            byte[] readHeader = request.Bytes.ReadByteArray(100, ReadHeaderLength);
            var index = (PnioObjectIndex)readHeader.ReadUshort(34);
            PnioBlock record = readHeader.ReadUshort(28) == 0 && readHeader.ReadUshort(30) == 1 ? Record(index) : null;
            byte[] recordBytes = record?.Bytes ?? new byte[0];

            readHeader.WriteUshort(0, (ushort)PnioBlockType.IOReadResHeader);
            // The record's own length overwrites the length the request asked for, so the record
            // is always sent whole; a device answering a read returns at most the record data
            // length given in the request.
            readHeader.WriteUint(36, (uint)recordBytes.Length);
            var body = new byte[readHeader.Length + recordBytes.Length];
            readHeader.CopyTo(body, 0);
            recordBytes.CopyTo(body, readHeader.Length);

            var response = new PnioDatagram(ObjectUuid(), DceRpcPacketType.Response, PnioOperations.ReadImplicit,
                new RecordBlock(body), header.Activity, DceRpcDatagram.PnioDeviceUuid);
            response.SequenceNumber = header.SequenceNumber;
            // A response carries the PNIO status where a request carries ArgsMaximum: 0 is OK.
            response.ArgsMaximum = 0;
            if (record == null)
            {
                response.ErrorCode = (PnioErrorCode)0xDE;
                response.ErrorDecode = (PnioErrorDecode)0x80;
                response.Bytes[83] = 0xB0;
            }

            return response;
        }

        private PnioBlock Record(PnioObjectIndex index)
        {
            RecordBlock block;
            switch (index)
            {
                case PnioObjectIndex.IM0:
                    block = new RecordBlock(PnioBlockType.IM0, 56);
                    block.Bytes.WriteUshort(6, VendorId);
                    block.Bytes.WriteString(8, OrderId, 20);
                    block.Bytes.WriteString(28, SerialNumber, 16);
                    block.Bytes.WriteUshort(44, HardwareRevision);
                    block.Bytes.WriteByte(46, (byte)SoftwarePrefix);
                    block.Bytes.WriteByteArray(47, SoftwareRevision);
                    block.Bytes.WriteUshort(50, RevisionCounter);
                    block.Bytes.WriteUshort(52, ProfileId);
                    block.Bytes.WriteUshort(54, ProfileSpecificType);
                    block.Bytes.WriteByte(56, 1);
                    block.Bytes.WriteByte(57, 1);
                    block.Bytes.WriteUshort(58, ImSupported);
                    return block;
                case PnioObjectIndex.IM1:
                    block = new RecordBlock(PnioBlockType.IM1, 56);
                    block.Bytes.WriteString(6, TagFunction, 32);
                    block.Bytes.WriteString(38, TagLocation, 22);
                    return block;
                case PnioObjectIndex.IM2:
                    block = new RecordBlock(PnioBlockType.IM2, 18);
                    block.Bytes.WriteString(6, Date, 16);
                    return block;
                case PnioObjectIndex.IM3:
                    block = new RecordBlock(PnioBlockType.IM3, 56);
                    block.Bytes.WriteString(6, Descriptor, 54);
                    return block;
                case PnioObjectIndex.IM4:
                    block = new RecordBlock(PnioBlockType.IM4, 56);
                    block.Bytes.WriteString(6, Signature, 54);
                    return block;
                case PnioObjectIndex.IM5:
                    // One entry: an I&M5 data block (annotation, order id, vendor, serial number, revisions).
                    block = new RecordBlock(PnioBlockType.IM5, 4 + IdentificationAndMaintenance5Data.Size);
                    block.Bytes.WriteUshort(6, 1);
                    var data = new RecordBlock(PnioBlockType.IM5Data, IdentificationAndMaintenance5Data.Size - 4);
                    data.Bytes.WriteString(6, Annotation, 64);
                    data.Bytes.WriteString(70, OrderId, 64);
                    data.Bytes.WriteUshort(134, VendorId);
                    data.Bytes.WriteString(136, SerialNumber, 16);
                    data.Bytes.WriteUshort(152, HardwareRevision);
                    data.Bytes.WriteByte(154, (byte)SoftwarePrefix);
                    data.Bytes.WriteByteArray(155, SoftwareRevision);
                    block.Bytes.WriteByteArray(8, data.Bytes);
                    return block;
                default:
                    return null;
            }
        }

        /// A datagram as received, read through 021's header accessors.
        private sealed class Received : DceRpcDatagram
        {
            public Received(byte[] data) : base(data)
            {
            }
        }

        /// An endpoint-mapper response to the request: same activity and sequence number.
        private sealed class EpmResponse : DceRpcEpmDatagram
        {
            public EpmResponse(int bodyLength, DceRpcEpmOperations operation, DceRpcDatagram request)
                : base(bodyLength, DceRpcPacketType.Response, operation, request.Activity)
            {
                SequenceNumber = request.SequenceNumber;
            }
        }

        /// A record block with 021's block header, or raw block bytes as they go on the wire.
        private sealed class RecordBlock : PnioBlock
        {
            public RecordBlock(PnioBlockType blockType, int blockLength) : base(blockType, blockLength)
            {
            }

            public RecordBlock(byte[] bytes) : base(PnioBlockType.IOReadResHeader, 2)
            {
                Bytes = bytes;
            }
        }
    }
}
