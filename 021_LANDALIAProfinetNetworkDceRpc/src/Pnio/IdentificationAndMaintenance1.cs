namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 1 block.
    /// </summary>
    public class IdentificationAndMaintenance1 : PnioBlock
    {
        public IdentificationAndMaintenance1(byte[] data)
            : base(data)
        {
            // Tag function is 32 bytes at 6 and location is 22 bytes at 38, both left untrimmed so
            // their padding is kept.
            IM_Tag_Function = Bytes.ReadString(6, 32, false);
            IM_Tag_Location = Bytes.ReadString(38, 22, false);
        }

        #region Public properties
        /// <summary>
        /// IM Tag function.
        /// </summary>
        public string IM_Tag_Function
        {
            get;
        }

        /// <summary>
        /// IM Tag location.
        /// </summary>
        public string IM_Tag_Location
        {
            get;
        }
        #endregion
    }
}
