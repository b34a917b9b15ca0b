using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an response.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseReadLogMessages
    {
        /// <summary>
        /// Gets or sets a list of groups of messages for multiple sources.
        /// This list will have as many entries as the input parameter list.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<LogMessageResult> LogMessageResults { get; set; }
    }
}
