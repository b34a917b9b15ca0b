/*
 * Holds four text fields decoded from a raw byte record; the parameterless constructor leaves them
 * null for callers that set them directly.
 */
namespace TorteRen.Profinet.Configuration
{
    public class LocalIM123Data
    {
        public LocalIM123Data(byte[] dataBytes)
        {
            // Records shorter than 136 bytes leave all four fields null. The fields are contiguous
            // from offset 2 to 126, and bytes 126 to 135 are never read.
            if (dataBytes.Length >= 136)
            {
                // ASCII decoding keeps any padding bytes, so values are not trimmed.
                this.IM_Tag_Function = System.Text.Encoding.ASCII.GetString(dataBytes, 2, 32);
                this.IM_Tag_Location = System.Text.Encoding.ASCII.GetString(dataBytes, 34, 22);
                this.IM_Date         = System.Text.Encoding.ASCII.GetString(dataBytes, 56, 16);
                this.IM_Descriptor   = System.Text.Encoding.ASCII.GetString(dataBytes, 72, 54);
            }
        }

        public LocalIM123Data()
        {
        }

        public string IM_Date { get; set; }

        public string IM_Descriptor { get; set; }
        public string IM_Tag_Function { get; set; }

        public string IM_Tag_Location { get; set; }
    }
}
