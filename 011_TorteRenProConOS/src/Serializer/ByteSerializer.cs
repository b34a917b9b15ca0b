// The ProConOS wire layout, the one layout every frame and record of this assembly follows.
//
// All records are packed (Pack = 1) and little-endian; a record is its fields in declaration order,
// so Marshal.SizeOf of the struct is its length on the wire (a char field is one ASCII byte).
//
// Request (client -> PLC):
//   RequestHeader  { byte bid; ServiceCode service; ushort datalen }         4 bytes
//   payload        datalen bytes
//   checksum       ushort, the sum of all header and payload bytes, modulo 2^16
// Confirm (PLC -> client):
//   ConfirmHeader  { byte bid; ConfirmFlags arg1 (ushort); ConfirmMessage arg2 (ushort); ushort datalen }   7 bytes
//   payload        datalen bytes
//   checksum       ushort, as above
// The confirm echoes the bid of the request it answers. A confirm with QS_MORE holds back more data:
// GetMoreData under the same bid fetches the next part, which carries no list head of its own.
//
// Payloads:
//   Login              -> PcVersion { byte Major; byte Minor; ushort Build }
//   GetMaxDataSize     -> PlcDataSizeHead { ushort DataSize }: the largest request frame (header and
//                         payload) the PLC takes; SetDataSize sends the wanted size and is confirmed
//                         with the size the PLC then uses for requests and confirms.
//   GetState           -> PlcState { ushort State (0 stop, 1 run, 2 halt); ushort ErrorCount }
//   GetExtState        -> PlcStateExtended: PlcState, then { uint LastError; uint CycleCount }
//   GetLongState       -> PlcStateLong: PlcStateExtended, then { ushort Events } raised since the last
//                         long state read; a confirm with QS_EVENT asks for that read.
//   Logout, Empty (resume the user program), GetMoreData: no request payload.
// List services: the payload starts with ProtocolReadListReq { ListTypeDefinition Type; byte Id;
// ListHead Head }, ListHead being { ushort NumberOfElements; ushort DataLength }, so a list request
// up to its data is a ProtocolWriteListReq (request header and list request, 10 bytes).
//   DefineVariables    DEF_VARSTAT_LIST: Head and the VarStatusList records (14 bytes each) of list Id;
//                      OVERWR_LIS: Head { 1, 16 + n }, one VarOverWriteList (16 bytes), then n value
//                      bytes written at its opAddr. A list longer than a frame goes on in
//                      ReceiveMoreData frames under the same list request, each with the next part.
//   GetDefinedVariables DEF_VARSTAT_LIST -> ListHead, then the VarStatusList records of list Id;
//                      list type 0xFE, Id 1 -> ListHead { 1, 4 }, then the uint code of the last error.
//   AskForValues       VAL_VARSTAT_LIST -> ListHead { n, length }, then the value bytes of the n
//                      variables of list Id, each noOfBytes long, in definition order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer
{
    /// <summary>
    /// Converts wire records and values to and from bytes in the layout described at the top of this file.
    /// </summary>
    public static class ByteSerializer
    {
        public static int SizeOf<T>()
        {
            return SizeOf(typeof(T));
        }

        /// <summary>
        /// The wire length of a record or an elementary value; a BOOL takes one byte, a string has no
        /// fixed length (0).
        /// </summary>
        public static int SizeOf(Type type)
        {
            if (type == null || type == typeof(string))
            {
                return 0;
            }

            if (type == typeof(bool))
            {
                return 1;
            }

            return type == typeof(DateTime) ? sizeof(long) : Marshal.SizeOf(type);
        }

        public static byte[] Serialize<T>(T value) where T : struct
        {
            byte[] buffer = new byte[SizeOf<T>()];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }

            return buffer;
        }

        /// <summary>
        /// Reads a record from the start of the data; missing trailing bytes read as 0.
        /// </summary>
        public static T DeserializeMsg<T>(byte[] data) where T : struct
        {
            byte[] buffer = new byte[SizeOf<T>()];
            Buffer.BlockCopy(data, 0, buffer, 0, Math.Min(data.Length, buffer.Length));
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }

        public static byte[] SerializeFast<T>(T value) where T : IFastSerializable
        {
            return value.ToBytes();
        }

        public static byte[] ConvertToBufferFast<T>(IEnumerable<T> values) where T : IFastSerializable
        {
            return values.SelectMany(value => value.ToBytes()).ToArray();
        }

        /// <summary>
        /// Reads the records that follow sourceIndex into dest, starting at destIndex; entries beyond
        /// the end of dest are added.
        /// </summary>
        public static void DeserializeArray<T>(byte[] source, IList<T> dest, int destIndex, int sourceIndex)
            where T : struct, IFastSerializable
        {
            int size = SizeOf<T>();
            for (int offset = sourceIndex; offset + size <= source.Length; offset += size, destIndex++)
            {
                T element = new T();
                element.FromBytes(source.Skip(offset).Take(size).ToArray());
                if (destIndex < dest.Count)
                {
                    dest[destIndex] = element;
                }
                else
                {
                    dest.Add(element);
                }
            }
        }

        /// <summary>
        /// Reads count elementary values that start at offset and lie elementSize bytes apart.
        /// </summary>
        public static T[] DeserializeArray<T>(byte[] bytes, int offset, int elementSize, int count) where T : struct
        {
            T[] result = new T[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = MemoryMarshal.Read<T>(bytes.AsSpan(offset + i * elementSize));
            }

            return result;
        }

        public static byte[] ConcatByteArrays(byte[] first, byte[] second)
        {
            byte[] result = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, result, 0, first.Length);
            Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
            return result;
        }

        public static ushort Checksum(byte[] frame)
        {
            return (ushort) frame.Sum(b => b);
        }
    }
}
