using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess
{
    /// <summary>A data point value with the time it was taken.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class TimestampedValue
    {
        [DataMember(Order = 1)]
        public DateTime Timestamp { get; set; }

        [DataMember(Order = 2)]
        public object Value { get; set; }
    }
}
