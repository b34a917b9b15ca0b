using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an response.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseReadData
    {
        /// <summary>
        /// Gets or sets values.
        /// </summary>
        /// <remarks>If NULL = unknown value</remarks>
        [MessageBodyMember(Order = 1)]
        public IList<DataAccess.DataValue> Values { get; set; }
    }
}
