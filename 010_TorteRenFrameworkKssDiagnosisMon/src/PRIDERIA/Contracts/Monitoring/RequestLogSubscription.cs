using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// A request to subscribe for log messages. This is an one way message, so subscription
    /// notifications will be sent as single message notifications, just like any other service.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RequestLogSubscription
    {
        /// <summary>
        /// Gets or sets the max number of log messages buffered in one notification. A value smaller than 1 means no buffering.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public int BufferSize { get; set; }

        /// <summary>
        /// Gets or sets the language to be used, if relevant. as laguage tag, e.g. 'en' or 'en-US'.
        /// </summary>
        [MessageBodyMember(Order = 2)]
        public string LanguageId { get; set; }

        /// <summary>
        /// Gets or sets the log severity level filter.
        /// </summary>
        [MessageBodyMember(Order = 3)]
        public MessageSeverity SeverityFilter { get; set; }

        /// <summary>
        /// Gets or sets the path of the log sources.
        /// </summary>
        [MessageBodyMember(Order = 4)]
        public string[] Sources { get; set; }

        /// <summary>
        /// Gets or sets the log message type filter.
        /// </summary>
        [MessageBodyMember(Order = 5)]
        public MessageType TypeFilter { get; set; }
    }
}
