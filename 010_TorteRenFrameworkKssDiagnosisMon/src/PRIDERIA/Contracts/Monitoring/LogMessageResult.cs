using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Represents a list of log messages for a specific source with information about number of messages
    /// missing to be polled.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class LogMessageResult
    {
        /// <summary>
        /// Gets or sets the number of messages left to be polled.
        /// </summary>
        [DataMember(IsRequired = true, Order = 0)]
        public int ItemsLeft { get; set; }

        /// <summary>
        /// Gets or sets Log messages.
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        public IList<LogMessage> Messages { get; set; }

        /// <summary>
        /// Gets or sets The path to the message source.
        /// This is one of the paths returned with <see cref="GetLogMessageSources"/>. 
        /// </summary>
        [DataMember(IsRequired = true, Order = 3)]
        public string Source { get; set; }
    }
}
