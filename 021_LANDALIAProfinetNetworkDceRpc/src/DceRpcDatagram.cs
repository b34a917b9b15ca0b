/*
 * Wraps the byte buffer of a DCE/RPC connectionless datagram. The 80-byte header is exposed as
 * properties at fixed offsets, and typed read and write helpers convert integers and UUIDs
 * according to the integer data representation kept in byte 4. Subclasses either wrap received
 * bytes or have the constructor build a new buffer filled with header defaults. The static Parse
 * reads the representation, interface UUID, packet type and operation number straight from raw
 * bytes to choose the concrete subclass. It turns Fault packets into exceptions and Reject packets
 * into null.
 */
using System;
using System.Net;
using System.Text;

using LANDALIA.Profinet.Network.DceRpc.Emp;
using LANDALIA.Profinet.Network.DceRpc.Pnio;

namespace LANDALIA.Profinet.Network.DceRpc
{
  public abstract class DceRpcDatagram
  {
    /// <summary>
    /// Header size: the building constructor allocates body length plus this, and Parse reads a
    /// fault status at this offset.
    /// </summary>
    public const int CommonFieldsLength = 80;
    /// <summary>
    /// A handle is a four-byte context id followed by a 16-byte UUID, as ReadHandle assembles and
    /// WriteHandle requires.
    /// </summary>
    public const int HandleSize = 20;

    /// <summary>
    /// Shared by every datagram made with the building constructor; each one takes the current
    /// value as its sequence number and advances it by one.
    /// </summary>
    private static uint Counter = 0;

    public static readonly Guid PnioDeviceUuid = new Guid("dea00001-6c97-11d1-8271-00a02442df7d");
    public static readonly Guid PnioControllerUuid = new Guid("dea00002-6c97-11d1-8271-00a02442df7d");

    public static readonly Guid EndPointMapperV4Uuid = new Guid("e1af8308-5d1f-11c9-91a4-08002b14a0fa");
    
    public static readonly Guid Version11NetworkDataRepresentationProtocolUuid = new Guid("8a885d04-1ceb-11c9-9fe8-08002b104860");

    public byte[] Bytes { get; private set; }

    /// <summary>
    /// Returns a copy, so changes to the result do not touch Bytes; Array.Copy throws if the range
    /// runs past the buffer.
    /// </summary>
    public byte[] ReadByteArray(int offset, int length)
    {
      var data = new byte[length];
      Array.Copy(Bytes, offset, data, 0, length);
      return data;
    }

    public Guid ReadUuid(int offset)
    {
      return ReadUuid(offset, IntDataRepresentation);
    }

    public Guid ReadUuid(int offset, DceRpcIntDataRepresentation endieness)
    {
      byte[] destination = ReadByteArray(offset, 16);
      return DeserializeGuid(destination, endieness);
    }

    public byte[] ReadHandle(int offset)
    {
      return ReadHandle(offset, IntDataRepresentation);
    }

    /// <summary>
    /// Reads the context id at offset and the UUID at offset + 4, both using the header
    /// representation. It then passes the context id bytes (BitConverter, machine byte order) and
    /// the Guid.ToByteArray bytes, in that order, to Extensions.Combine.
    /// </summary>
    public byte[] ReadHandle(int offset, DceRpcIntDataRepresentation endieness)
    {
      uint contextId = ReadUint(offset, IntDataRepresentation);
      byte[] uuidBytes = ReadUuid(offset + 4).ToByteArray();
      byte[] contextIdBytes = BitConverter.GetBytes(contextId);
      return Extensions.Combine(contextIdBytes, uuidBytes);
    }

    /// <summary>
    /// Throws if value does not fit in Bytes from offset onward.
    /// </summary>
    public void WriteByteArray(byte[] value, int offset)
    {
      value.CopyTo(Bytes, offset);
    }

    /// <summary>
    /// Stores the Guid.ToByteArray layout, whose first three fields are little endian, while
    /// ReadUuid decodes with the header representation; a written UUID reads back unchanged under
    /// LittleEndian.
    /// </summary>
    public void WriteUuid(Guid value, int offset)
    {
      WriteByteArray(value.ToByteArray(), offset);
    }

    public void WriteHandle(byte[] value, int offset)
    {
      if (value.Length != HandleSize)
      {
        throw new ArgumentOutOfRangeException("value");
      }

      WriteByteArray(value, offset);
    }

    public void WriteInt(int value, int offset, DceRpcIntDataRepresentation intDataRepresentation)
    {
      WriteLong(value, offset, sizeof(int), intDataRepresentation);
    }

    /// <summary>
    /// The cast to ulong sign-extends, so a negative value still writes only its low length bytes;
    /// for example, -1 with length 4 writes FF FF FF FF.
    /// </summary>
    public void WriteLong(long value, int offset, int length, DceRpcIntDataRepresentation intDataRepresentation)
    {
      WriteUlong((ulong)value, offset, length, intDataRepresentation);
    }

    public void WriteUint(uint value, int offset, DceRpcIntDataRepresentation intDataRepresentation)
    {
      WriteUlong(value, offset, sizeof(uint), intDataRepresentation);
    }

    public void WriteUint(uint value, int offset)
    {
      WriteUint(value, offset, IntDataRepresentation);
    }

    public void WriteUshort(ushort value, int offset, DceRpcIntDataRepresentation intDataRepresentation)
    {
      WriteUlong(value, offset, sizeof(ushort), intDataRepresentation);
    }

    public void WriteUshort(ushort value, int offset)
    {
      WriteUshort(value, offset, IntDataRepresentation);
    }

    /// <summary>
    /// Emits the low byte first and shifts right each pass, so bits above length * 8 are dropped.
    /// Little endian walks forward from offset; big endian starts at the last byte and walks back.
    /// For example, 0x1234 with length 2, big endian at offset 10, sets Bytes[11]=0x34 and then
    /// Bytes[10]=0x12.
    /// </summary>
    public void WriteUlong(ulong value, int offset, int length, DceRpcIntDataRepresentation intDataRepresentation)
    {
      int step;

      switch (intDataRepresentation)
      {
        case DceRpcIntDataRepresentation.BigEndian:
          step = -1;
          offset += length - 1;
          break;
        case DceRpcIntDataRepresentation.LittleEndian:
          step = 1;
          break;
        default:
          throw new InvalidOperationException();
      }

      for (int i = 0; i < length; i++)
      {
        Bytes[offset] = (byte)value;
        value = value >> 8;
        offset = offset + step;
      }
    }

    /// <summary>
    /// The cast reinterprets a set top bit as a negative int.
    /// </summary>
    public int ReadInt(int offset, DceRpcIntDataRepresentation intDataRepresentation)
    {
      return (int)ReadUlong(offset, sizeof(int), intDataRepresentation);
    }

    public uint ReadUint(int offset, DceRpcIntDataRepresentation intDataRepresentation)
    {
      return (uint)ReadUlong(offset, sizeof(uint), intDataRepresentation);
    }

    public uint ReadUint(int offset)
    {
      return ReadUint(offset, IntDataRepresentation);
    }

    public ushort ReadUshort(int offset, DceRpcIntDataRepresentation intDataRepresentation)
    {
      return (ushort)ReadUlong(offset, sizeof(ushort), intDataRepresentation);
    }

    public ushort ReadUshort(int offset)
    {
      return ReadUshort(offset, IntDataRepresentation);
    }

    /// <summary>
    /// Shifts left before adding each byte, so the first byte visited ends up most significant. Big
    /// endian visits forward; little endian starts at the last byte. For example, bytes 34 12 read
    /// little endian visit 12 then 34, giving 0x1234.
    /// </summary>
    public ulong ReadUlong(int offset, int length, DceRpcIntDataRepresentation intDataRepresentation)
    {
      ulong value = 0;
      int step;

      switch (intDataRepresentation)
      {
        case DceRpcIntDataRepresentation.BigEndian:
          step = 1;
          break;
        case DceRpcIntDataRepresentation.LittleEndian:
          step = -1;
          offset += length - 1;
          break;
        default:
          throw new InvalidOperationException();
      }

      for (int i = 0; i < length; i++)
      {
        value = value << 8;
        value += Bytes[offset];
        offset = offset + step;
      }

      return value;
    }

    public string ReadString(int offset, int length)
    {
      return ReadString(offset, length, StringDataRepresentation);
    }

    /// <summary>
    /// Only ASCII is handled, and every other representation throws ArgumentException.
    /// </summary>
    public string ReadString(int offset, int length, DceRpcStringDataRepresentation dataRepresentation)
    {
      switch (dataRepresentation)
      {
        case DceRpcStringDataRepresentation.ASCII:
          return Encoding.ASCII.GetString(this.Bytes, offset, length);
        default:
          throw new ArgumentException();
      }
    }

    /// <summary>
    /// Takes the four bytes in buffer order with no representation swap.
    /// </summary>
    public IPAddress ReadIp(int offset)
    {
      var bytes = ReadByteArray(offset, 4);
      return new IPAddress(bytes);
    }

    /// <summary>
    /// Single-byte header fields need no byte-order handling.
    /// </summary>
    public byte Version
    {
      get
      {
        return this.Bytes[0];
      }
      set
      {
        this.Bytes[0] = value;
      }
    }

    public DceRpcPacketType PacketType
    {
      get
      {
        return (DceRpcPacketType)this.Bytes[1];
      }
      set
      {
        this.Bytes[1] = (byte)value;
      }
    }

    /// <summary>
    /// Bytes 2 and 3 are the single-byte flags1 and flags2, which no representation reorders; the
    /// enum holds flags1 in its high byte, so they are always read and written big endian.
    /// </summary>
    public DceRpcFlags Flags
    {
      get
      {
        return (DceRpcFlags)ReadUshort(2, DceRpcIntDataRepresentation.BigEndian);
      }
      set
      {
        WriteUshort((ushort)value, 2, DceRpcIntDataRepresentation.BigEndian);
      }
    }

    /// <summary>
    /// High nibble of byte 4. The setter clears only that nibble before OR-ing, so the string
    /// representation in the low nibble survives.
    /// </summary>
    public DceRpcIntDataRepresentation IntDataRepresentation
    {
      get
      {
        return (DceRpcIntDataRepresentation)(this.Bytes[4] >> 4);
      }
      set
      {
        this.Bytes[4] &= 0x0F;
        this.Bytes[4] |= (byte)((byte)value << 4);
      }
    }

    /// <summary>
    /// Low nibble of byte 4; the value is masked to four bits so it cannot spill into the integer
    /// representation nibble.
    /// </summary>
    public DceRpcStringDataRepresentation StringDataRepresentation
    {
      get
      {
        return (DceRpcStringDataRepresentation)(this.Bytes[4] & 0x0F);
      }
      set
      {
        this.Bytes[4] &= 0xF0;
        this.Bytes[4] |= (byte)((byte)value & 0x0F);
      }
    }

    public DceRpcFloatDataRepresentation FloatDataRepresentation
    {
      get
      {
        return (DceRpcFloatDataRepresentation)this.Bytes[5];
      }
      set
      {
        this.Bytes[5] = (byte)value;
      }
    }

    public byte SerialHigh
    {
      get
      {
        return this.Bytes[7];
      }
      set
      {
        this.Bytes[7] = value;
      }
    }

    /// <summary>
    /// Multi-byte header fields below are read and written with IntDataRepresentation, so that
    /// nibble must be set before they are written.
    /// </summary>
    public Guid ObjectUUID
    {
      get
      {
        return ReadUuid(8);
      }
      set
      {
        WriteUuid(value, 8);
      }
    }

    public Guid Interface
    {
      get
      {
        return ReadUuid(24);
      }
      set
      {
        WriteUuid(value, 24);
      }
    }

    public Guid Activity
    {
      get
      {
        return ReadUuid(40);
      }
      set
      {
        WriteUuid(value, 40);
      }
    }

    /// <summary>
    /// Offsets 56, 60 and 64 hold four-byte fields, and 68 through 76 hold two-byte fields.
    /// </summary>
    public uint ServerBootTime
    {
      get
      {
        return ReadUint(56);
      }
      set
      {
        WriteUint(value, 56);
      }
    }

    public uint InterfaceVersion
    {
      get
      {
        return ReadUint(60);
      }
      set
      {
        WriteUint(value, 60);
      }
    }

    public uint SequenceNumber
    {
      get
      {
        return ReadUint(64);
      }
      set
      {
        WriteUint(value, 64);
      }
    }

    public ushort OperationNumber
    {
      get
      {
        return ReadUshort(68);
      }
      set
      {
        WriteUshort(value, 68);
      }
    }

    public ushort InterfaceHint
    {
      get
      {
        return ReadUshort(70);
      }
      set
      {
        WriteUshort(value, 70);
      }
    }

    public ushort ActivityHint
    {
      get
      {
        return ReadUshort(72);
      }
      set
      {
        WriteUshort(value, 72);
      }
    }

    public ushort FragmentLength
    {
      get
      {
        return ReadUshort(74);
      }
      set
      {
        WriteUshort(value, 74);
      }
    }

    public ushort FragmentNumber
    {
      get
      {
        return ReadUshort(76);
      }
      set
      {
        WriteUshort(value, 76);
      }
    }

    public DceRpcAuthorityProto AuthorityProto
    {
      get
      {
        return (DceRpcAuthorityProto)this.Bytes[78];
      }
      set
      {
        this.Bytes[78] = (byte)value;
      }
    }

    public byte SerialLow
    {
      get
      {
        return this.Bytes[79];
      }
      set
      {
        this.Bytes[79] = value;
      }
    }

    /// <summary>
    /// Keeps the caller's array itself, so property setters write into it; the length is not
    /// checked, and the header properties index up to byte 79.
    /// </summary>
    protected DceRpcDatagram(byte[] data)
    {
      if (data == null)
      {
        throw new ArgumentNullException(nameof(data));
      }

      Bytes = data;
    }

    /// <summary>
    /// fragmentLength is the body length; FragmentLength stores it cast to ushort, so values above
    /// 65535 wrap. IntDataRepresentation is set before any multi-byte field so those fields are
    /// written little endian. Flags is fixed big endian and can come first. The interface must be
    /// one that ToInterfaceVersion knows, or construction throws.
    /// </summary>
    protected DceRpcDatagram(int fragmentLength, DceRpcPacketType packetType, Guid objectUuid, Guid interfaceUuid, ushort operationNumber, Guid activity)
    {
      Bytes = new byte[fragmentLength + CommonFieldsLength];

      Version = 4;
      PacketType = packetType;
      Flags = DceRpcFlags.Idempotent;
      IntDataRepresentation = DceRpcIntDataRepresentation.LittleEndian;
      StringDataRepresentation = DceRpcStringDataRepresentation.ASCII;
      FloatDataRepresentation = DceRpcFloatDataRepresentation.IEEE;
      Interface = interfaceUuid;
      Activity = activity;
      InterfaceVersion = ToInterfaceVersion(interfaceUuid);
      InterfaceHint = 0xFFFF;
      ActivityHint = 0xFFFF;
      FragmentLength = (ushort)fragmentLength;
      OperationNumber = operationNumber;
      ObjectUUID = objectUuid;
      // Post-increment: the first datagram gets 0, the next 1, and so on.
      SequenceNumber = Counter++;
    }

    /// <summary>
    /// Uses Guid.Empty as the object UUID.
    /// </summary>
    protected DceRpcDatagram(int fragmentLength, DceRpcPacketType packetType, Guid interfaceUuid, ushort operationNumber, Guid activity) : this(fragmentLength, packetType, Guid.Empty, interfaceUuid, operationNumber, activity)
    {
    }

    /// <summary>
    /// Both PNIO interfaces map to version 1 and the endpoint mapper to 3; any other UUID throws
    /// ArgumentException.
    /// </summary>
    private static uint ToInterfaceVersion(Guid interfaceUuid)
    {
      if (interfaceUuid.Equals(PnioDeviceUuid))
      {
        return 1;
      }
      if (interfaceUuid.Equals(PnioControllerUuid))
      {
        return 1;
      }
      if (interfaceUuid.Equals(EndPointMapperV4Uuid))
      {
        return 3;
      }

      throw new ArgumentException();
    }

    /// <summary>
    /// No instance exists yet, so the representation nibble, interface UUID and packet type are
    /// decoded directly from the raw array.
    /// </summary>
    internal static DceRpcDatagram Parse(byte[] responseData)
    {
      DceRpcIntDataRepresentation dataRepresentation = (DceRpcIntDataRepresentation)(responseData[4] >> 4);
      var interfaceUuidBytes = new byte[16];
      Array.Copy(responseData, 24, interfaceUuidBytes, 0, 16);
      var interfaceUuid = DeserializeGuid(interfaceUuidBytes, dataRepresentation);
      var type = (DceRpcPacketType)responseData[1];

      ushort operationNumber;
      // Operation number at 68–69. For example, bytes 02 00 in little endian give 2, and in big
      // endian give 0x0200.
      switch (dataRepresentation)
      {
        case DceRpcIntDataRepresentation.BigEndian:
          operationNumber = (ushort)((responseData[69]) + (responseData[68] << 8));
          break;
        case DceRpcIntDataRepresentation.LittleEndian:
          operationNumber = (ushort)((responseData[68]) + (responseData[69] << 8));
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      switch (type)
      {
        case DceRpcPacketType.Response:
          if (interfaceUuid.Equals(EndPointMapperV4Uuid))
          {
            return ParseEpmV4Response(responseData, (DceRpcEpmOperations)operationNumber);
          }
          else if (interfaceUuid.Equals(PnioDeviceUuid) || interfaceUuid.Equals(PnioControllerUuid))
          {
            return ParsePnioResponse(responseData, (PnioOperations)operationNumber);
          }
          else
          {
            throw new InvalidOperationException("Unknown interface UUID: " + interfaceUuid);
          }
        // The status is taken from the first four body bytes as little endian whatever the header
        // says; for example, 05 00 00 00 gives 5.
        case DceRpcPacketType.Fault:
          throw new DceRpcException((DceRpcErrorCode)(uint)(
            responseData[80] + (responseData[81] << 8) + (responseData[82] << 16) + (responseData[83] << 24)));
        // Callers must handle a null result for rejected requests.
        case DceRpcPacketType.Reject:
          return null;
        default:
          throw new InvalidOperationException("Unknown packet type: " + type);
      }
    }

    /// <summary>
    /// Any length other than 16 throws, though as ArgumentNullException.
    /// </summary>
    protected static Guid DeserializeGuid(byte[] bytes, DceRpcIntDataRepresentation endianness)
    {
      if (bytes.Length != 16)
      {
        throw new ArgumentNullException("bytes");
      }

      // Big endian assembles the first three UUID fields most significant byte first and keeps the
      // last eight bytes in order. For example, de a0 00 01 6c 97 11 d1 gives dea00001-6c97-11d1.
      if (endianness == DceRpcIntDataRepresentation.BigEndian)
      {
        var a = ((bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | (bytes[3]));
        var b = (short)((bytes[4] << 8) | (bytes[5]));
        var c = (short)((bytes[6] << 8) | (bytes[7]));
        var d = bytes[8];
        var e = bytes[9];
        var f = bytes[10];
        var g = bytes[11];
        var h = bytes[12];
        var i = bytes[13];
        var j = bytes[14];
        var k = bytes[15];

        return new Guid(a, b, c, d, e, f, g, h, i, j, k);
      }
      else if (endianness == DceRpcIntDataRepresentation.LittleEndian)
      {
        // The Guid(byte[]) constructor already reads the first three fields as little endian, so
        // no reordering is needed.
        return new Guid(bytes);
      }
      else
      {
        throw new ArgumentOutOfRangeException("endianness");
      }
    }

    /// <summary>
    /// The five listed PNIO operations all share the one PnioDatagram wrapper; any other operation
    /// number throws.
    /// </summary>
    private static DceRpcDatagram ParsePnioResponse(byte[] data, PnioOperations operation)
    {
      switch (operation)
      {
        case PnioOperations.Connect:
        case PnioOperations.Release:
        case PnioOperations.Read:
        case PnioOperations.Control:
        case PnioOperations.ReadImplicit:
          return new PnioDatagram(data); ;
        default:
          throw new InvalidOperationException("Unknown operation: " + operation);
      }
    }

    /// <summary>
    /// Only lookup and lookup-handle-free responses are recognised for the endpoint mapper.
    /// </summary>
    private static DceRpcDatagram ParseEpmV4Response(byte[] data, DceRpcEpmOperations operation)
    {
      switch (operation)
      {
        case DceRpcEpmOperations.LookUp:
          return new DceRpcEpmLookupResponse(data);
        case DceRpcEpmOperations.LookUpHandleFree:
          return new DceRpcEpmLookupHandleFreeResponse(data);
        default:
          throw new InvalidOperationException("Unknown operation: " + operation);
      }
    }
  }
}
