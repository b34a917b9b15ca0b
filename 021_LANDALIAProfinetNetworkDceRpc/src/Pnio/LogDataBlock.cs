using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     Log data: error log (read).
    /// </summary>
    public class LogDataBlock : PnioBlock
    {
        /// <summary>
        /// The array is kept, not copied, so setters here write into the caller's data.
        /// </summary>
        internal LogDataBlock(byte[] data) : base(data)
        {
        }

        /// <summary>
        ///     Gets the actual local time stamp.
        /// </summary>
        public ulong ActualLocalTimestamp
        {
            get => Bytes.ReadUlong(6);
            set => Bytes.WriteUlong(6, value);
        }

        /// <summary>
        ///     Gets the log entries.
        /// </summary>
        public LogEntry[] LogEntries => LogEntry.Parse(Bytes, 14);

        /// <summary>
        /// A copy of one 32-byte entry of the log data, placed at offset 6; offsets are relative to that copy.
        /// </summary>
        public class LogEntry
        {
            private readonly byte[] Bytes;

            /// <summary>
            ///     Gets the local time stamp.
            /// </summary>
            public ulong LocalTimestamp
            {
                get => Bytes.ReadUlong(6);
                set => Bytes.WriteUlong(6, value);
            }

            /// <summary>
            ///     Gets the AR UUID.
            /// </summary>
            public Guid ArUuid
            {
                get => Bytes.ReadUuid(14);
                set => Bytes.WriteUuid(14, value);
            }

            /// <summary>
            ///     Gets the error code.
            /// </summary>
            public byte ErrorCode
            {
                // Offsets 30 to 37 rely on Parse placing the 32-byte entry at offset 6 of a
                // 38-byte array.
                get => Bytes[30];
                set => Bytes[30] = value;
            }

            /// <summary>
            ///     Gets the error decode.
            /// </summary>
            public byte ErrorDecode
            {
                get => Bytes[31];
                set => Bytes[31] = value;
            }

            /// <summary>
            ///     Gets the error code 1.
            /// </summary>
            public byte ErrorCode1
            {
                get => Bytes[32];
                set => Bytes[32] = value;
            }

            /// <summary>
            ///     Gets the error code 2.
            /// </summary>
            public byte ErrorCode2
            {
                get => Bytes[33];
                set => Bytes[33] = value;
            }

            /// <summary>
            ///     Gets the entry detail.
            /// </summary>
            public uint EntryDetail
            {
                get => Bytes.ReadUint(34);
                set => Bytes.WriteUint(34, value);
            }

            private LogEntry(byte[] bytes)
            {
                Bytes = bytes;
            }

            /// <summary>
            /// Reads a two-byte count, then takes 32-byte entries while that many bytes remain; a
            /// truncated buffer yields fewer entries than the count, never an exception from a
            /// short read.
            /// </summary>
            public static LogEntry[] Parse(byte[] data, int pos)
            {
                var numberOfEntries = data.ReadUshort(ref pos);
                var blocks = new List<LogEntry>();
                for (var i = 0; i < numberOfEntries && data.Length - pos >= 32; i++)
                {
                    var entry = new byte[38];
                    Array.Copy(data.ReadByteArray(ref pos, 32), 0, entry, 6, 32);
                    blocks.Add(new LogEntry(entry));
                }

                return blocks.ToArray();
            }

            public override string ToString()
            {
                return Extensions.ErrorToString(ErrorCode, ErrorDecode, ErrorCode1, ErrorCode2);
            }
        }
    }
}
