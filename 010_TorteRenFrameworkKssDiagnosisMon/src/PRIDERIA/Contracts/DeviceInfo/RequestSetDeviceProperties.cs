using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    /// <summary>This is the body of an request.</summary>
    [MessageContract(IsWrapped = false)]
    public class RequestSetDeviceProperties
    {
    }
}
