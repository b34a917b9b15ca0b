using System;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// A request to cancel an existing subscription.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RequestCancellation
    {
        /// <summary>
        /// Gets or sets the unique identifier of the subscription previously received with a <see cref="ResponseSubscription"/>.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Guid SubscriptionId { get; set; }
    }
}
