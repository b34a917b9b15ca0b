// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the subscription services of the server manager (monitored items over TCP).
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager
    {
        /// Creates data monitored items of a subscription through the IO managers of their nodes.
        public virtual ResponseHeader CreateMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequestCollection itemsToCreate, out MonitoredItemCreateResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.CreateMonitoredItems);
            CheckOperations(itemsToCreate);
            Subscription subscription = SubscriptionManager.FindSubscription(subscriptionId);
            if (subscription == null || subscription.Session != context.Session)
            {
                throw new StatusException(StatusCodes.BadSubscriptionIdInvalid);
            }

            results = new MonitoredItemCreateResultCollection();
            foreach (MonitoredItemCreateRequest request in itemsToCreate)
            {
                results.Add(SubscriptionManager.CreateMonitoredItem(context, subscription, timestampsToReturn, request));
            }

            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }
    }
}
