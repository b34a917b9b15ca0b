/*
 * Reads the signature of an identification and maintenance 4 record once, at construction, as
 * untrimmed ASCII text.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 4 block.
    /// </summary>
    public class IdentificationAndMaintenance4 : PnioBlock
    {
        /// <summary>
        /// The field spans bytes 6 to 59; a shorter array makes the constructor throw.
        /// </summary>
        private const int SignatureLength = 54;

        public IdentificationAndMaintenance4(byte[] data)
            : base(data)
        {
            Signature = Bytes.ReadString(6, SignatureLength, false);
        }

        #region Public properties
        public string Signature
        {
            get;
        }
        #endregion
    }
}
