// Tests of 021: the PNIO read-implicit request it builds and the response datagram it parses.
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Text;
using LANDALIA.Profinet.Network.DceRpc;
using LANDALIA.Profinet.Network.DceRpc.Emp;
using LANDALIA.Profinet.Network.DceRpc.Pnio;
using Xunit;

namespace Libraries.Tests
{
    public class ProfinetDceRpcTests
    {
        [Fact]
        public void ReadImplicitRequestIsBuiltAndResponseIsParsed()
        {
            var target = Guid.NewGuid();
            var request = new PnioDatagram(Guid.Empty, DceRpcPacketType.Request, PnioOperations.ReadImplicit,
                new ReadHeader(PnioObjectIndex.IM0, 0, 1, target), Guid.NewGuid(), DceRpcDatagram.PnioDeviceUuid);

            byte[] req = request.Bytes;
            // 164 bytes: the RPC header up to offset 80, 20 bytes of argument fields, then the
            // 64-byte read header from offset 100, the same 64 that the args length at offset 84
            // holds.
            Assert.Equal(80 + 20 + 64, req.Length);
            Assert.Equal(5, BinaryPrimitives.ReadUInt16LittleEndian(req.AsSpan(68)));    // opnum ReadImplicit
            Assert.Equal(64u, BinaryPrimitives.ReadUInt32LittleEndian(req.AsSpan(84)));  // args length
            Assert.Equal(0x0009, BinaryPrimitives.ReadUInt16BigEndian(req.AsSpan(100))); // IODReadReqHeader
            // Offsets inside the read header count from 100, where its block type starts.
            Assert.Equal(1, BinaryPrimitives.ReadUInt16BigEndian(req.AsSpan(100 + 30))); // subslot
            Assert.Equal(0xAFF0, BinaryPrimitives.ReadUInt16BigEndian(req.AsSpan(100 + 34))); // index I&M0

            // The device's answer: the request header turned into a response, the read header turned into a read
            // result header with the record's length, and I&M0.
            byte[] res = new byte[80 + 20 + 64 + 60];
            // Copying the first 164 bytes keeps all of the request, header and read block, so the
            // response differs only in the fields written below.
            Array.Copy(req, res, 100 + 64);
            res[1] = (byte)DceRpcPacketType.Response;
            // Args length 124 is the 64-byte read result header plus the 60-byte I&M0 record.
            BinaryPrimitives.WriteUInt32LittleEndian(res.AsSpan(84), 124);
            var header = res.AsSpan(100);
            BinaryPrimitives.WriteUInt16BigEndian(header, 0x8009);
            // Record data length 60 gives the size of the record that follows the header, here
            // offsets 164 to 223.
            BinaryPrimitives.WriteUInt32BigEndian(header.Slice(36), 60);
            var im0 = res.AsSpan(164);
            BinaryPrimitives.WriteUInt16BigEndian(im0, 0x0020);
            // Block length 56 is the 60 bytes of the record minus its 2-byte type field and 2-byte
            // length field.
            BinaryPrimitives.WriteUInt16BigEndian(im0.Slice(2), 56);
            BinaryPrimitives.WriteUInt16BigEndian(im0.Slice(6), 0x002A);
            // The 20-byte order ID and the 16-byte serial number below are padded with spaces; the
            // asserts expect them without the trailing spaces.
            Encoding.ASCII.GetBytes("6ES7 123-4AB00-0AB0 ").CopyTo(im0.Slice(8));
            Encoding.ASCII.GetBytes("S C-X4U12345    ").CopyTo(im0.Slice(28));
            im0[46] = (byte)'V'; im0[47] = 2; im0[48] = 1; im0[49] = 0;
            // Bytes 56 and 57 are the major and minor parts of the I&M version, read back as
            // "1.1".
            im0[56] = 1; im0[57] = 1;

            var response = Assert.IsType<PnioDatagram>(DceRpcDatagram.Parse(res));
            Assert.Equal(PnioOperations.ReadImplicit, response.Operation);
            var readHeader = response.Blocks.OfType<ReadHeader>().Single();
            // SubslotNumber 1 and TargetUuid come through from the copied request;
            // RecordDataLength is the 60 written above.
            Assert.Equal(((ushort)1, 60u, target), (readHeader.SubslotNumber, readHeader.RecordDataLength, readHeader.TargetUuid));
            var identification = response.Blocks.OfType<IdentificationAndMaintenance0>().Single();
            Assert.Equal(0x002A, identification.VendorID);
            Assert.Equal("6ES7 123-4AB00-0AB0", identification.OrderID);
            Assert.Equal("S C-X4U12345", identification.IM_Serial_Number);
            Assert.Equal("1.1", identification.IM_Version);
        }

        [Fact]
        public void RequestFlagsStayInFlags1WithTheLittleEndianHeader()
        {
            var request = new PnioDatagram(Guid.Empty, DceRpcPacketType.Request, PnioOperations.ReadImplicit,
                new ReadHeader(PnioObjectIndex.IM0, 0, 1, Guid.NewGuid()), Guid.NewGuid(), DceRpcDatagram.PnioDeviceUuid);

            Assert.Equal(((byte)0x20, (byte)0), (request.Bytes[2], request.Bytes[3])); // flags1 idempotent, flags2 none
            Assert.Equal(DceRpcFlags.Idempotent, request.Flags);
            // Adding NoFack sets bit 0x08 in flags1, turning 0x20 into 0x28, while flags2 stays
            // zero.
            request.Flags = DceRpcFlags.Idempotent | DceRpcFlags.NoFack;
            Assert.Equal(((byte)0x28, (byte)0), (request.Bytes[2], request.Bytes[3]));
        }

        [Fact]
        public void LookupResponseWithFiveByteAnnotationFindsThePnioFloor()
        {
            // One endpoint entry, little endian: the annotation "Robot" padded to 8 bytes, then a tower whose only
            // floor is the PNIO device interface.
            byte[] res = new byte[192];
            // Byte 4 is the first data representation byte; 0x10 marks little-endian integers, so
            // every field below is written little endian to match.
            res[4] = 0x10;
            var body = res.AsSpan(100);
            BinaryPrimitives.WriteUInt32LittleEndian(body, 1);              // number of entries
            BinaryPrimitives.WriteUInt32LittleEndian(body.Slice(4), 1);     // max count
            BinaryPrimitives.WriteUInt32LittleEndian(body.Slice(12), 1);    // actual count
            BinaryPrimitives.WriteUInt32LittleEndian(body.Slice(32), 3);    // tower referent
            BinaryPrimitives.WriteUInt32LittleEndian(body.Slice(40), 5);    // annotation length
            // The 5-byte annotation is padded to 8 bytes, so the tower length that follows starts
            // at 44 + 8 = 52; reading past this padding correctly is what the test's name checks.
            Encoding.ASCII.GetBytes("Robot").CopyTo(body.Slice(44));
            BinaryPrimitives.WriteUInt32LittleEndian(body.Slice(52), 27);   // tower length, twice
            BinaryPrimitives.WriteUInt32LittleEndian(body.Slice(56), 27);
            // The 27 tower bytes run from offset 60: 2 for the floor count, 2 for the left side
            // length, 19 for the left side, then 4 more.
            BinaryPrimitives.WriteUInt16LittleEndian(body.Slice(60), 1);    // one floor
            BinaryPrimitives.WriteUInt16LittleEndian(body.Slice(62), 19);   // UUID floor: protocol, UUID, major version
            body[64] = (byte)DceRpcEpmFloorProtocol.Uuid;
            DceRpcDatagram.PnioDeviceUuid.ToByteArray().CopyTo(body.Slice(65));
            BinaryPrimitives.WriteUInt16LittleEndian(body.Slice(81), 1);
            BinaryPrimitives.WriteUInt16LittleEndian(body.Slice(83), 2);    // minor version

            var response = new DceRpcEpmLookupResponse(res);
            Assert.Equal("Robot", response.EntriesList.Single().Entry.Single().Annotation);
            // True because the single floor holds DceRpcDatagram.PnioDeviceUuid right after the
            // UUID protocol byte.
            Assert.True(response.ContainsPnioFloor());
        }
    }
}
