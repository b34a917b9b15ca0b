namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     This structure includes all data of the input/output connect request block.
    /// </summary>
    public class IOCr
    {
        /// <summary>
        ///     This field contains the cycle counter.
        /// </summary>
        public ushort CycleCounter { get; set; }

        /// <summary>
        ///     This field contains the data status of the process data object.
        /// </summary>
        public byte DataStatus { get; set; }

        /// <summary>
        ///     This field contains the frame id, if the IOCRTyperef field contains a value different from 0x04.
        /// </summary>
        public ushort FrameId { get; set; }

        /// <summary>
        ///     This field contains the UDP port number of the initiator.
        /// </summary>
        public ushort InitiatorUDPRTPort { get; set; }

        /// <summary>
        ///     This field contains the type of the real-time data transfer relation.
        /// </summary>
        public IOCRType IoCrType { get; set; }

        /// <summary>
        ///     This field contains bit flags with the arsend evenable.
        /// </summary>
        public uint Properties { get; set; }

        /// <summary>
        ///     This field contains the UDP port number of the responder.
        /// </summary>
        public ushort ResponderUDPRTPort { get; set; }

        /// <summary>
        ///     This field contains the transfer status of the process data object.
        /// </summary>
        public byte TransferStatus { get; set; }
    }
}
