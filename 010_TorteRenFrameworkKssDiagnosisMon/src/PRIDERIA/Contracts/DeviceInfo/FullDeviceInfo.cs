using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    /// <summary>The device info a controller reports about itself.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class FullDeviceInfo : DeviceInfo
    {
    }
}
