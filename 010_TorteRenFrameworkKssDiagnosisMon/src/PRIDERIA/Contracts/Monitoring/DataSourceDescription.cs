using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Documents a data source for monitoring. DataSources are containers for <see cref="DataPointDescription"/>.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class DataSourceDescription
    {
        /// <summary>
        /// Gets or sets the description of the DataSource.
        /// </summary>
        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the DisplayName of the DataSource.
        /// </summary>
        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the group of the DataSource.
        /// </summary>
        [DataMember(Order = 3)]
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the min update rate.
        /// </summary>
        /// <value>The min update rate.</value>
        [DataMember(Order = 4)]
        public int MinUpdateRate { get; set; }

        /// <summary>
        /// Gets or sets the DataPoint name.
        /// </summary>
        [DataMember(Order = 5)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the data point path, including the name at the end. E.g. using languages (german):
        /// <see cref="DataSourceDescription.Group">Auftrag</see> für eine <see cref="DataSourceDescription.Name">Lötspitze</see> in grau.
        /// In this case, Path will be: 'Auftrag/Lötspitze'.
        /// </summary>
        [DataMember(Order = 6)]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the unique name of the DataSource.
        /// </summary>
        public string UniqueName { get; set; }
    }
}
