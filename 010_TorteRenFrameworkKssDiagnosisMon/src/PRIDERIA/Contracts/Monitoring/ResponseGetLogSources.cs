using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an response.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseGetLogSources
    {
        /// <summary>
        /// Gets or sets the list of log message sources.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<LogMessageSourceDescription> Sources { get; set; }
    }
}
