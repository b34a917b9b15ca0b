using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an response.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseGetDataPoints
    {
        /// <summary>
        /// Gets or sets the DataPoints.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<DataPointDescription> DataPoints { get; set; }
    }
}
