using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Enum DataPoints derived from <see cref="DataPointDescription"/>
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class EnumDataPointDescription : DataPointDescription
    {
        /// <summary>
        /// Gets or sets the values string 
        /// </summary>
        [DataMember(Order = 1)]
        public Dictionary<int, string> ValueStrings { get; set; }

        /// <summary>
        /// Returns a value string for the given value.
        /// If no text could be found, value will be returned.
        /// </summary>
        /// <returns>Value word or value if no text exists for that value.</returns>
        public string GetValueString(int value)
        {
            // A missing table and a missing entry both fall back to the decimal number, e.g. 7
            // gives "7".
            if (ValueStrings == null)
            {
                return value.ToString();
            }

            if (ValueStrings.ContainsKey(value))
            {
                return ValueStrings[value];
            }

            return value.ToString();
        }
    }
}
