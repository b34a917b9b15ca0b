// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the subscription and monitored item services of the server manager (Publish is queued, not answered at once).
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager
    {
        /// Publish requests wait in the subscription manager until a notification or keep-alive is due; all other requests are served at once.
        protected override void ProcessRequest(IEndpointIncomingRequest request)
        {
            PublishRequest publish = request.Request as PublishRequest;
            if (publish == null)
            {
                base.ProcessRequest(request);
                return;
            }

            try
            {
                SubscriptionManager.QueuePublish(CreateRequestContext(publish.RequestHeader, RequestType.Publish), publish, request);
            }
            catch (Exception e)
            {
                request.OperationCompleted(EndpointBase.CreateFault(publish, e), StatusCodes.Good);
            }
        }

        public virtual ResponseHeader CreateSubscription(RequestHeader requestHeader, double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, bool publishingEnabled, byte priority,
            out uint subscriptionId, out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.CreateSubscription);
            Subscription subscription = SubscriptionManager.CreateSubscription(context.Session, requestedPublishingInterval, requestedLifetimeCount, requestedMaxKeepAliveCount, maxNotificationsPerPublish, publishingEnabled, priority);
            subscriptionId = subscription.Id;
            revisedPublishingInterval = subscription.PublishingInterval;
            revisedLifetimeCount = subscription.LifetimeCount;
            revisedMaxKeepAliveCount = subscription.MaxKeepAliveCount;
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader ModifySubscription(RequestHeader requestHeader, uint subscriptionId, double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, byte priority,
            out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.ModifySubscription);
            Subscription subscription = SubscriptionManager.FindSubscription(context, subscriptionId);
            subscription.Revise(requestedPublishingInterval, requestedLifetimeCount, requestedMaxKeepAliveCount, maxNotificationsPerPublish, priority, SubscriptionManager.OnPublishingCycle);
            revisedPublishingInterval = subscription.PublishingInterval;
            revisedLifetimeCount = subscription.LifetimeCount;
            revisedMaxKeepAliveCount = subscription.MaxKeepAliveCount;
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader SetPublishingMode(RequestHeader requestHeader, bool publishingEnabled, UInt32Collection subscriptionIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.SetPublishingMode);
            CheckOperations(subscriptionIds);
            results = new StatusCodeCollection(subscriptionIds.Select(id => ForSubscription(context, id, s => { s.PublishingEnabled = publishingEnabled; return StatusCodes.Good; })));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader DeleteSubscriptions(RequestHeader requestHeader, UInt32Collection subscriptionIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.DeleteSubscriptions);
            CheckOperations(subscriptionIds);
            results = new StatusCodeCollection(subscriptionIds.Select(id => SubscriptionManager.DeleteSubscription(context, id)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        /// Creates data and event monitored items of a subscription through the node managers of their nodes.
        public virtual ResponseHeader CreateMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequestCollection itemsToCreate, out MonitoredItemCreateResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.CreateMonitoredItems);
            CheckOperations(itemsToCreate);
            CheckTimestampsToReturn(timestampsToReturn);
            Subscription subscription = SubscriptionManager.FindSubscription(context, subscriptionId);
            results = new MonitoredItemCreateResultCollection(itemsToCreate.Select(item => SubscriptionManager.CreateMonitoredItem(context, subscription, timestampsToReturn, item)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader ModifyMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn, MonitoredItemModifyRequestCollection itemsToModify, out MonitoredItemModifyResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.ModifyMonitoredItems);
            CheckOperations(itemsToModify);
            CheckTimestampsToReturn(timestampsToReturn);
            Subscription subscription = SubscriptionManager.FindSubscription(context, subscriptionId);
            results = new MonitoredItemModifyResultCollection(itemsToModify.Select(item => SubscriptionManager.ModifyMonitoredItem(context, subscription, timestampsToReturn, item)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader SetMonitoringMode(RequestHeader requestHeader, uint subscriptionId, MonitoringMode monitoringMode, UInt32Collection monitoredItemIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.SetMonitoringMode);
            CheckOperations(monitoredItemIds);
            Subscription subscription = SubscriptionManager.FindSubscription(context, subscriptionId);
            results = new StatusCodeCollection(monitoredItemIds.Select(id => SubscriptionManager.SetMonitoringMode(context, subscription, monitoringMode, id)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader DeleteMonitoredItems(RequestHeader requestHeader, uint subscriptionId, UInt32Collection monitoredItemIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.DeleteMonitoredItems);
            CheckOperations(monitoredItemIds);
            Subscription subscription = SubscriptionManager.FindSubscription(context, subscriptionId);
            results = new StatusCodeCollection(monitoredItemIds.Select(id => SubscriptionManager.DeleteMonitoredItem(context, subscription, id)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        /// Sends a message of the retransmission queue again (messages stay there until acknowledged).
        public virtual ResponseHeader Republish(RequestHeader requestHeader, uint subscriptionId, uint retransmitSequenceNumber, out NotificationMessage notificationMessage)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.Republish);
            notificationMessage = SubscriptionManager.FindSubscription(context, subscriptionId).Republish(retransmitSequenceNumber) ?? throw new StatusException(StatusCodes.BadMessageNotAvailable);
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        private StatusCode ForSubscription(RequestContext context, uint subscriptionId, Func<Subscription, StatusCode> action)
        {
            try
            {
                return action(SubscriptionManager.FindSubscription(context, subscriptionId));
            }
            catch (StatusException e)
            {
                return e.StatusCode;
            }
        }

        private static void CheckTimestampsToReturn(TimestampsToReturn timestampsToReturn)
        {
            if (timestampsToReturn < TimestampsToReturn.Source || timestampsToReturn > TimestampsToReturn.Neither)
            {
                throw new StatusException(ServerStatusCodes.BadTimestampsToReturnInvalid);
            }
        }
    }
}
