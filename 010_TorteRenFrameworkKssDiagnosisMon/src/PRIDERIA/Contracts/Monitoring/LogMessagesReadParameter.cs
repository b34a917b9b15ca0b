using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Represents one set of parameters for the <see cref="ReadLogMessages(RequestReadLogMessages)" /> method.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class LogMessagesReadParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessagesReadParameter" /> class.
        /// </summary>
        public LogMessagesReadParameter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessagesReadParameter" /> class.
        /// </summary>
        /// <param name="sourceName">Name of the log message source (fully qualified path)</param>
        public LogMessagesReadParameter(string sourceName, int lastCounter = 0)
        {
            // Unlike the parameterless constructor, this one fills in usable defaults so a read
            // can be sent with just a source name.
            SourceName = sourceName;
            // Zero is the default counter for a first read; later reads pass the last counter
            // received from that source.
            LastCounter = lastCounter;
            // At most 10 messages are asked for per read unless the caller raises it; the rest
            // show up in ItemsLeft of the result.
            MaxBufferSize = 10;
            // Both filters start at All, so nothing is filtered out unless the caller narrows
            // them.
            SeverityFilter = MessageSeverity.All;
            TypeFilter = MessageType.All;
        }


        /// <summary>
        /// Gets or sets last counter received from last reading left to null for initial call
        /// </summary>
        [DataMember(Order = 1)]
        public int LastCounter { get; set; }

        /// <summary>
        /// Gets or sets max buffer size for the number of messages to be received from the service
        /// </summary>
        [DataMember(Order = 2)]
        public int MaxBufferSize { get; set; }

        /// <summary>
        /// Gets or sets filter for log message severity
        /// </summary>
        [DataMember(Order = 3)]
        public MessageSeverity SeverityFilter { get; set; }

        /// <summary>
        /// Gets or sets optional last reading time.
        /// </summary>
        [DataMember(Order = 4)]
        public DateTime Since { get; set; }

        /// <summary>
        /// Gets or sets Name of the log message source (fully qualified path)
        /// </summary>
        [DataMember(Order = 5)]
        public string SourceName { get; set; }

        /// <summary>
        /// Gets or sets filter for log message type
        /// </summary>
        [DataMember(Order = 6)]
        public MessageType TypeFilter { get; set; }
    }
}
