using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    /// <summary>This is the body of an response.</summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseGetDeviceInfo
    {
        [MessageBodyMember(Order = 1)]
        public FullDeviceInfo DeviceInfo { get; set; }
    }
}
