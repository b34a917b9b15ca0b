using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
    /// <summary>Where a reported error comes from: the environment (communication, service), the function itself, or unknown.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public enum ExceptionSource
    {
        [EnumMember]
        Environment,
        [EnumMember]
        Functionally,
        [EnumMember]
        Unknown
    }
}
