using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an request.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RequestDataSubscription
    {
        /// <summary>
        /// Gets or sets complete ItemsForSubscription list.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<DataAccess.DataItem> ItemsForSubscription { get; set; }

        /// <summary>
        /// Gets or sets update Rate.
        /// </summary>
        [MessageBodyMember(Order = 2)]
        public int UpdateRate { get; set; }
    }
}
