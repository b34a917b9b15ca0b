/*
 * Defines serializable descriptions of a dependency, giving its type, identifier, an opt-out flag
 * and a list of version entries, each with a version string and a supported flag. Copy
 * constructors build independent copies: copying a Dependency also copies each DependencyVersion.
 * Both copying and deserializing make sure Versions is never left null.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    [DebuggerDisplay("Type = {DependencyType} Identifier = {Identifier}")]
    public class Dependency
    {
        public Dependency()
        {
            this.Versions = new List<DependencyVersion>();
        }

        public Dependency(Dependency source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.DependencyType = source.DependencyType;
            this.Identifier = source.Identifier;
            this.IgnoreDependencyInWoVOptionManagement = source.IgnoreDependencyInWoVOptionManagement;
            // Each entry is copied through the DependencyVersion copy constructor, so later edits
            // to either list or its entries do not touch the other object. A null source list
            // becomes an empty list.
            this.Versions = source.Versions != null
                ? source.Versions.Select(v => new DependencyVersion(v)).ToList()
                : new List<DependencyVersion>();
        }

        [DataMember]
        public DependencyType DependencyType { get; set; }

        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public bool IgnoreDependencyInWoVOptionManagement { get; set; }

        [DataMember]
        public List<DependencyVersion> Versions { get; set; }

        /// <summary>
        /// DataContractSerializer does not run constructors, so when the data has no Versions
        /// member the property would stay null. This callback puts back the empty list the default
        /// constructor would have made.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            if (this.Versions == null)
            {
                this.Versions = new List<DependencyVersion>();
            }
        }
    }

    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class DependencyVersion
    {
        public DependencyVersion()
        {
        }

        public DependencyVersion(DependencyVersion dependencyVersion)
        {
            if (dependencyVersion == null)
            {
                throw new ArgumentNullException("dependencyVersion");
            }

            this.IsSupported = dependencyVersion.IsSupported;
            this.Version = dependencyVersion.Version;
        }

        [DataMember]
        public bool IsSupported { get; set; }

        /// <summary>
        /// The version of the referenced item.
        /// </summary>
        [DataMember]
        public string Version { get; set; }
    }
}
