using System.Linq;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess
{
    /// <summary>The values read for one data point, or the error that kept it from being read.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class DataValue
    {
        [DataMember(Order = 1)]
        public DataIdentifier Identifier { get; set; }

        [DataMember(Order = 2)]
        public MessageInfo Error { get; set; }

        [DataMember(Order = 3)]
        public TimestampedValue[] Values { get; set; }

        // The latest of the values; a value without content when none was read.
        public TimestampedValue CurrentValue => Values?.OrderBy(value => value.Timestamp).LastOrDefault() ?? new TimestampedValue();
    }
}
