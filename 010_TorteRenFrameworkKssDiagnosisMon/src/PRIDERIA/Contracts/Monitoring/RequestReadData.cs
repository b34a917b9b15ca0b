using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an request.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RequestReadData
    {
        /// <summary>
        /// Gets or sets the DataIdentifier's their values should be read.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<DataAccess.DataIdentifier> ItemsToRead { get; set; }
    }
}
