using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// A notification message containing subscribed values.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class DataNotification
    {
        /// <summary>
        /// Gets or sets list of values.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<DataAccess.DataValue> Values { get; set; }
    }
}
