/*
 * Reads an identification and maintenance 3 record by taking one 54-byte ASCII descriptor from
 * offset 6 of the block bytes, once, in the constructor.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 3 block.
    /// </summary>
    public class IdentificationAndMaintenance3 : PnioBlock
    {
        public IdentificationAndMaintenance3(byte[] data)
            : base(data)
        {
            // Trimming is off, so padding inside the 54-byte field stays in the string.
            IM_Descriptor = Bytes.ReadString(6, 54, false);
        }

        #region Public properties
        /// <summary>
        /// IM Descriptor.
        /// </summary>
        public string IM_Descriptor
        {
            get;
        }
        #endregion
    }
}
