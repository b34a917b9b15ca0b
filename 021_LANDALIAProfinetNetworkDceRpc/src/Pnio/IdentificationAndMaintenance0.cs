using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 0 block.
    /// </summary>
    public class IdentificationAndMaintenance0 : PnioBlock
    {
        /// <summary>
        /// Parses a fixed layout; the offsets start at 6 and the block must be at least 60 bytes
        /// long, or a read throws.
        /// </summary>
        public IdentificationAndMaintenance0(byte[] data)
            : base(data)
        {
            VendorID = Bytes.ReadUshort(6);
            // Order ID is 20 bytes at 8 and serial number is 16 bytes at 28, both ASCII with
            // spaces trimmed.
            OrderID = Bytes.ReadString(8, 20);
            IM_Serial_Number = Bytes.ReadString(28, 16);
            IM_Hardware_Revision = Bytes.ReadUshort(44);
            // Bytes 46 to 49 are one char followed by three bytes; the extra (char) cast has no
            // effect.
            IM_Software_Revision = new IM_Software_Revision((char)Bytes.ReadChar(46),
                                                            Bytes.ReadByte(47),
                                                            Bytes.ReadByte(48),
                                                            Bytes.ReadByte(49));
            IM_Revision_Counter = Bytes.ReadUshort(50);
            IM_Profile_ID = Bytes.ReadUshort(52);
            IM_Profile_Specific_Type = Bytes.ReadUshort(54);
            // Two bytes become "major.minor", so 1 and 2 give "1.2".
            IM_Version = new System.Version(Bytes.ReadByte(56), Bytes.ReadByte(57)).ToString();
            IM_Supported = Bytes.ReadUshort(58);
        }

        #region Public properties
        /// <summary>
        /// IM Hardware revision.
        /// </summary>
        public ushort IM_Hardware_Revision
        {
            get;
        }

        /// <summary>
        /// IM Profile ID.
        /// </summary>
        public ushort IM_Profile_ID
        {
            get;
        }

        /// <summary>
        /// IM Profile specific type.
        /// </summary>
        public ushort IM_Profile_Specific_Type
        {
            get;
        }

        /// <summary>
        /// IM Revision counter.
        /// </summary>
        public ushort IM_Revision_Counter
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
        /// IM Supported.
        /// </summary>
        public ushort IM_Supported
        {
            get;
        }

        /// <summary>
        /// IM Version.
        /// </summary>
        public string IM_Version
        {
            get;
        }

        /// <summary>
        /// Order ID.
        /// </summary>
        public string OrderID
        {
            get;
        }

        /// <summary>
        /// Vendor ID.
        /// </summary>
        public ushort VendorID
        {
            get;
        }
        #endregion


        #region Public methods
        /// <summary>
        /// The revision counter is passed along with the software revision, so the result depends
        /// on both fields.
        /// </summary>
        public string GetFirmwareVersion()
        {
            return IM_Software_Revision.GetFirmwareVersion(IM_Revision_Counter);
        }
        #endregion
    }
}
