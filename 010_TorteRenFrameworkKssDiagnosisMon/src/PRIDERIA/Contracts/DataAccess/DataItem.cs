using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess
{
    /// <summary>An item of a data subscription.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class DataItem
    {
    }
}
