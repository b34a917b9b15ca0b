using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Describes a source of log messages. may offer multiple sources per source path. 
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class LogMessageSourceDescription
    {
        /// <summary>
        /// Gets or sets the description of the source.
        /// </summary>
        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the displayname of the source.
        /// </summary>
        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the path of the source.
        /// </summary>
        [DataMember(Order = 3)]
        public string Path { get; set; }
    }
}
