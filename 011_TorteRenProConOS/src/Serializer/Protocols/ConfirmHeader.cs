using System;
using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.Protocols
{
    /// <summary>
    /// The header of a confirm frame: the echoed bid, the confirm flags, a message and the payload length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ConfirmHeader
    {
        public byte bid;
        public ConfirmFlags arg1;
        public ConfirmMessage arg2;
        public ushort datalen;

        /// <summary>
        /// All flags lie in the low byte; no flag set means the service was done.
        /// </summary>
        [Flags]
        public enum ConfirmFlags : ushort
        {
            QS_BUSY = 0x01,
            QS_MORE = 0x02,
            QS_UNKNOWN = 0x04,
            QS_ERROR = 0x08,
            QS_DENIED = 0x10,
            QS_INFO = 0x20,
            QS_EVENT = 0x40
        }

        [Flags]
        public enum ConfirmMessage : ushort
        {
            QSMLDG_ERR_DETECT = 0x01
        }

        public override string ToString()
        {
            return $"bid {bid} flags {arg1} message {arg2} length {datalen}";
        }
    }
}
