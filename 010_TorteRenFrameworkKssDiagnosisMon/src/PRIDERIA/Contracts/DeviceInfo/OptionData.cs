/*
 * Holds a software option as a data contract of two strings; the copy constructor takes both
 * strings from another instance.
 */
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    /// <summary>A software option by name and version.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class OptionData
    {
        public OptionData()
        {
        }

        /// <summary>
        /// The source must not be null, because its members are read directly.
        /// </summary>
        public OptionData(OptionData optionData)
            : this(optionData.Name, optionData.Version)
        {
        }

        public OptionData(string name, string version)
        {
            Name = name;
            Version = version;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Version { get; set; }
    }
}
