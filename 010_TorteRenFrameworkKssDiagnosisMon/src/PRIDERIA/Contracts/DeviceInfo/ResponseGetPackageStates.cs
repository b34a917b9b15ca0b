using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    /// <summary>This is the body of an response (older controllers).</summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseGetPackageStates
    {
        [MessageBodyMember(Order = 1)]
        public IList<PackageStateInfo> PackageStates { get; set; }
    }
}
