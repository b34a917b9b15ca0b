namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 5 data block.
    /// </summary>
    public class IdentificationAndMaintenance5Data : PnioBlock
    {
        /// <summary>
        /// The fixed layout ends at offset 158 (4 revision bytes at 154), so this is the byte
        /// length the data must have.
        /// </summary>
        public const int Size = 158;

        public IdentificationAndMaintenance5Data(byte[] data)
            : base(data)
        {
            // Annotation and order ID are 64 bytes each and the serial number is 16 bytes, all
            // ASCII with spaces trimmed.
            IM_Annotation = data.ReadString(6, 64);
            IM_OrderID = data.ReadString(70, 64);
            VendorId = data.ReadUshort(134);
            IM_Serial_Number = data.ReadString(136, 16);
            IM_Hardware_Revision = data.ReadUshort(152);
            // Here the software revision is built from its raw 4 bytes, while
            // IdentificationAndMaintenance0 passes the same four fields separately.
            IM_Software_Revision = new IM_Software_Revision(data.ReadByteArray(154, 4));
        }

        #region Public properties
        /// <summary>
        /// IM Annotoation.
        /// </summary>
        public string IM_Annotation
        {
            get;
        }

        /// <summary>
        /// IM Hardware revision.
        /// </summary>
        public ushort IM_Hardware_Revision
        {
            get;
        }

        /// <summary>
        /// IM Order ID.
        /// </summary>
        public string IM_OrderID
        {
            get;
        }

        /// <summary>
        /// IM Serial number.
        /// </summary>
        public string IM_Serial_Number
        {
            get;
        }

        /// <summary>
        /// IM Software revision.
        /// </summary>
        public IM_Software_Revision IM_Software_Revision
        {
            get;
        }

        /// <summary>
        /// Vendor ID.
        /// </summary>
        public ushort VendorId
        {
            get;
        }
        #endregion
    }
}
