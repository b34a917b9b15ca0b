using System.Runtime.InteropServices;
using System.IO;

namespace TorteRen.ProConOS.Serializer.FrameTypes
{
    /// <summary>
    /// This record is packed with no padding. Read and write order must match the field order used
    /// by ToBytes and FromBytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VarStatusList : IFastSerializable
    {
        /// <summary>
        /// The Conos guide describe only the start adress in first place. We get it at runtime after creating variables.
        /// </summary>
        public uint opAddr { readonly get; set; }
        /// <summary>
        /// Position off the var in the bytestream array, depend on the settings of the ProConOS Project. Have to align to ProConOS project settings and must be activated in the ProConOS engine.
        /// </summary>
        public ushort offset1 { readonly get; set; }
        /// <summary>
        /// Length of variable or strin length in bytes
        /// </summary>
        public ushort noOfBytes;
        /// <summary>
        ///	Type of variable
        /// </summary>
        public ushort dataType;
        public byte reserve;
        /// <summary>
        /// Type of Var 
        /// A Variable
        /// C Const
        /// D Derivative
        /// M Extern marked as R/W
        /// R Extern marked as R
        /// S Shared variable
        /// W Extern marked as W
        /// T Shared retain variable
        /// O Retain variable (retentive on non-volatile memory)
        /// E Error in declaration
        /// </summary>
        public char opID;
        /// <summary>
        /// Absolute offset of variable in lib
        /// </summary>
        public byte offset2;
        /// <summary>
        /// Bit Position for Boolean
        /// </summary>
        public byte bitPos;

        /// <summary>
        /// FromBytes copies exactly this many bytes, so a shorter array makes Write throw.
        /// </summary>
        static public readonly int size = Marshal.SizeOf(typeof(VarStatusList));
        static readonly MemoryStream stream = new MemoryStream(size);
        static readonly BinaryWriter writer = new BinaryWriter(stream);
        static readonly BinaryReader reader = new BinaryReader(stream);

        public byte[] ToBytes()
        {
            // The static stream itself serves as the lock. All instances share this stream and its
            // reader and writer, so concurrent calls must not interleave positions.
            lock (stream)
            {
                // Writing restarts at the start of the reused stream, so stale bytes from an
                // earlier call are overwritten.
                stream.Position = 0;
                writer.Write(opAddr);
                writer.Write(offset1);
                writer.Write(noOfBytes);
                writer.Write(dataType);
                writer.Write(reserve);
                // BinaryWriter writes a char through its text encoding, so the bytes for opID
                // depend on that encoding, not on sizeof(char).
                writer.Write(opID);
                writer.Write(offset2);
                writer.Write(bitPos);

                return stream.ToArray();
            }
        }

        public void FromBytes(byte[] bytes)
        {
            lock (stream)
            {
                // The record is copied into the shared stream and rewound, then the fields are
                // read back in the same order ToBytes writes them.
                stream.Position = 0;
                stream.Write(bytes, 0, VarStatusList.size);
                stream.Position = 0;
                this.opAddr = reader.ReadUInt32();
                this.offset1 = reader.ReadUInt16();
                this.noOfBytes = reader.ReadUInt16();
                this.dataType = reader.ReadUInt16();
                this.reserve = reader.ReadByte();
                // ReadChar decodes with the reader's encoding and must mirror how ToBytes wrote
                // opID.
                this.opID = reader.ReadChar();
                this.offset2 = reader.ReadByte();
                this.bitPos = reader.ReadByte();
            }
        }

        public override string ToString()
        {
            return $"{{{opAddr}, {offset1}, {noOfBytes}, {dataType}, {reserve}, {opID}, {offset2}, {bitPos}}}";
        }
    }
}
