using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// A response message that is part of a subscription workflow.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseSubscription
    {
        /// <summary>
        /// Gets or sets list of errors.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public IList<MessageInfo> Errors { get; set; }

        /// <summary>
        /// Gets or sets SubscriptionId.
        /// </summary>
        [MessageBodyMember(Order = 2)]
        public Guid SubscriptionId { get; set; }
    }
}
