using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Data point descriptions of Enumerations. 
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class BitFieldDataPointDescription : DataPointDescription
    {
        /// <summary>
        /// Gets or sets a directory of all possible value meanings.
        /// </summary>
        [DataMember(Order = 1)]
        public Dictionary<int, string> BitIndexStrings { get; set; }

        /// <summary>
        /// Returns a value string for the given value.
        /// If no text could be found, value will be returned.
        /// </summary>
        /// <returns>Value word or value if no text exists for that value.</returns>
        public string GetBitIndexName(int value)
        {
            string result = string.Empty;

            // The int becomes 32 bits, least significant first, so index i matches bit i of the
            // value, including the sign bit at index 31.
            BitArray bits = new BitArray(new[] { value });
            var first = true;
            for (int i = 0; i < bits.Length; i++)
            {
                if (bits[i] == false)
                {
                    continue;
                }

                if (first)
                {
                    first = false;
                }
                else
                {
                    // Separators go only between set bits, e.g. 5 with no names gives "Bit0 |
                    // Bit2".
                    result += " | ";
                }

                // Named bits use their text and unnamed ones use "Bit" plus the index, so output
                // mixes both when the table is partial.
                result += (BitIndexStrings != null && BitIndexStrings.ContainsKey(i)) ? BitIndexStrings[i] : string.Format("Bit{0}", i);
            }

            // A value of zero has no set bits and gives an empty string.
            return result;
        }

    }
}
