namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Fiber optic diagnosis block.
    /// </summary>
    public class FiberOpticDiagnosisInfo : PnioBlock
    {
        #region Public properties
        /// <summary>
        /// Fiber optic RX value.
        /// </summary>
        public uint FiberOpticPowerBudget
        {
            get
            {
                // Read on each access from offset 8 of the block bytes, as a 32-bit big-endian
                // value.
                return Bytes.ReadUint(8);
            }
        }
        #endregion

        internal FiberOpticDiagnosisInfo(byte[] data)
            : base(data)
        {
        }
    }
}
