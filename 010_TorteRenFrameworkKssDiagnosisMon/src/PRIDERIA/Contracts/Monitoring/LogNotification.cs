using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Notification for log messages based on <see cref="RequestLogSubscription"/>.  
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class LogNotification
    {
        /// <summary>
        /// Gets or sets list of LogMessages.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<LogMessage> LogMessages { get; set; }
    }
}
