using System.Runtime.InteropServices;
using System.IO;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// The record is 16 bytes with Pack = 1 (4 + 4 + 2 + 2 + 1 + 1 + 1 + 1), with no padding. The
    /// field order here is the wire order used by ToBytes and FromBytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VarOverWriteList : IFastSerializable
    {
        /// <summary>
        /// The Conos guide describe only the start adress in first place. We get it at runtime after creating variables.
        /// </summary>
        public uint opAddr;
        /// <summary>
        /// This is the ProConOS task ID, were the variables is located.
        /// </summary>
        public uint taskId;
        /// <summary>
        /// Position off the var in the bytestream array, depend on the settings of the ProConOS Project. Have to align to ProConOS project settings and must be activated in the ProConOS engine.
        /// </summary>
        public ushort valOffset;
        /// <summary>
        /// Length of variable or strin length in bytes
        /// </summary>
        public ushort noOfBytes;
        /// <summary>
        ///	Type of variable
        /// </summary>
        public byte opID;
        public byte opPointer;
        /// <summary>
        /// Bit Position for Boolean
        /// </summary>
        public byte bitPos;
        public byte reserve;

        /// <summary>
        /// Computed once from the struct layout. FromBytes copies exactly this many bytes, so
        /// callers must pass at least size bytes or Write throws.
        /// </summary>
        static public readonly int size = Marshal.SizeOf(typeof(VarOverWriteList));
        static readonly MemoryStream stream = new MemoryStream(size);
        static readonly BinaryWriter writer = new BinaryWriter(stream);
        static readonly BinaryReader reader = new BinaryReader(stream);
        /// <summary>
        /// The stream, writer and reader are static and shared by every instance, so every use must
        /// hold this lock.
        /// </summary>
        static readonly object sync = new object();
        public byte[] ToBytes()
        {
            lock (sync)
            {
                // The stream is reused, so writing restarts at 0. Each call overwrites all size
                // bytes, so ToArray returns exactly one record.
                stream.Position = 0;
                writer.Write(opAddr);
                writer.Write(taskId);
                writer.Write(valOffset);
                writer.Write(noOfBytes);
                writer.Write(opID);
                writer.Write(opPointer);
                writer.Write(bitPos);
                // BinaryWriter writes little-endian, so opAddr 0x01020304 becomes bytes 04 03 02
                // 01.
                writer.Write(reserve);

                return stream.ToArray();
            }
        }

        public void FromBytes(byte[] bytes)
        {
            lock (sync)
            {
                // The input is first copied into the shared stream, then the stream is rewound so
                // the reader parses it from the start.
                stream.Position = 0;
                stream.Write(bytes, 0, VarOverWriteList.size);
                stream.Position = 0;
                this.opAddr = reader.ReadUInt32();
                this.taskId = reader.ReadUInt32();
                this.valOffset = reader.ReadUInt16();
                this.noOfBytes = reader.ReadUInt16();
                this.opID = reader.ReadByte();
                this.opPointer = reader.ReadByte();
                this.bitPos = reader.ReadByte();
                this.reserve = reader.ReadByte();
            }
        }

        public override string ToString()
        {
            return $"{{{opAddr}, {taskId}, {valOffset}, {noOfBytes}, {opID}, {opPointer}, {bitPos}, {reserve}}}";
        }
    }
}
