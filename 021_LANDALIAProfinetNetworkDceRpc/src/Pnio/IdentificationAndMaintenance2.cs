namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 2 block.
    /// </summary>
    public class IdentificationAndMaintenance2 : PnioBlock
    {
        public IdentificationAndMaintenance2(byte[] data)
            : base(data)
        {
            // The 16-byte date is kept untrimmed, in the exact form stored on the device.
            IM_Date = Bytes.ReadString(6, 16, false);
        }

        #region Public properties
        /// <summary>
        /// IM Date.
        /// </summary>
        public string IM_Date
        {
            get;
        }
        #endregion
    }
}
