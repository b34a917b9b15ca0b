// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the subscription manager (subscriptions per session, their monitored items, the queued Publish requests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class SubscriptionManager
    {
        private readonly ServerManager m_server;
        private readonly Dictionary<uint, Subscription> m_subscriptions = new Dictionary<uint, Subscription>();
        private readonly Dictionary<Session, Queue<PendingPublish>> m_publishRequests = new Dictionary<Session, Queue<PendingPublish>>();
        private int m_lastSubscriptionId;
        private int m_lastMonitoredItemId;

        private class PendingPublish
        {
            public IEndpointIncomingRequest Request;
            public RequestHeader RequestHeader;
            public StatusCodeCollection Results;
            public long Deadline;
            public long KeepAliveDue;
        }

        internal SubscriptionManager(ServerManager server)
        {
            m_server = server;
        }

        public event SubscriptionEventHandler SubscriptionCreated;
        public event SubscriptionEventHandler SubscriptionDeleted;

        internal Subscription CreateSubscription(Session session, double publishingInterval, uint lifetimeCount, uint maxKeepAliveCount, uint maxNotificationsPerPublish, bool publishingEnabled, byte priority)
        {
            Subscription subscription = new Subscription((uint)Interlocked.Increment(ref m_lastSubscriptionId), session) { PublishingEnabled = publishingEnabled };
            lock (m_subscriptions)
            {
                m_subscriptions[subscription.Id] = subscription;
            }

            subscription.Revise(publishingInterval, lifetimeCount, maxKeepAliveCount, maxNotificationsPerPublish, priority, OnPublishingCycle);
            SubscriptionCreated?.Invoke(subscription, false);
            return subscription;
        }

        /// The subscription with the id when it belongs to the session of the context.
        internal Subscription FindSubscription(RequestContext context, uint subscriptionId)
        {
            lock (m_subscriptions)
            {
                Subscription subscription;
                if (!m_subscriptions.TryGetValue(subscriptionId, out subscription) || subscription.Session != context.Session)
                {
                    throw new StatusException(StatusCodes.BadSubscriptionIdInvalid);
                }
                return subscription;
            }
        }

        /// Starts a data or event monitored item; its notifications are queued on the item for the publishing cycle.
        internal MonitoredItemCreateResult CreateMonitoredItem(RequestContext context, Subscription subscription, TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequest request)
        {
            if (request?.ItemToMonitor == null || request.RequestedParameters == null)
            {
                return new MonitoredItemCreateResult { StatusCode = StatusCodes.BadInvalidArgument };
            }

            if ((int)request.MonitoringMode < 0 || (int)request.MonitoringMode > 2)
            {
                return new MonitoredItemCreateResult { StatusCode = new StatusCode(0x80410000) }; // BadMonitoringModeInvalid
            }

            MonitoredItem item = new MonitoredItem((uint)Interlocked.Increment(ref m_lastMonitoredItemId), context, request, timestampsToReturn);
            MonitoredItemCreateResult result;
            if (item.IsEventItem)
            {
                EventFilterResult filterResult;
                StatusCode error = m_server.FilterManager.ValidateFilter(context, item.Filter, out filterResult);
                if (StatusCode.IsBad(error))
                {
                    return new MonitoredItemCreateResult { StatusCode = error, FilterResult = new ExtensionObject(filterResult) };
                }

                NotifierHandle notifier;
                result = m_server.DispatchStartEventMonitoring(context, item.Id, request, item.OnEvent, out notifier);
                item.Notifier = notifier;
                item.Handle = new MonitoredItemHandle(notifier, item.Id);
            }
            else
            {
                MonitoredItemHandle handle;
                result = m_server.DispatchStartDataMonitoring(context, item.Id, request, item.OnDataChange, out handle);
                item.Handle = handle;
            }

            if (StatusCode.IsGood(result.StatusCode))
            {
                item.QueueSize = result.RevisedQueueSize;
                subscription.AddItem(item);
                if (item.IsEventItem)
                {
                    m_server.FilterManager.UpdateReferenceCount(item.Filter, true);
                }
            }

            return result;
        }

        internal MonitoredItemModifyResult ModifyMonitoredItem(RequestContext context, Subscription subscription, TimestampsToReturn timestampsToReturn, MonitoredItemModifyRequest request)
        {
            MonitoredItem item = subscription.FindItem(request.MonitoredItemId);
            if (item == null)
            {
                return new MonitoredItemModifyResult { StatusCode = StatusCodes.BadMonitoredItemIdInvalid };
            }

            DataMonitoringResult result;
            if (item.IsEventItem)
            {
                EventFilter filter = request.RequestedParameters.Filter?.Body as EventFilter;
                EventFilterResult filterResult;
                StatusCode error = m_server.FilterManager.ValidateFilter(context, filter, out filterResult);
                if (StatusCode.IsBad(error))
                {
                    return new MonitoredItemModifyResult { StatusCode = error, FilterResult = new ExtensionObject(filterResult) };
                }

                m_server.FilterManager.UpdateReferenceCount(filter, true);
                m_server.FilterManager.UpdateReferenceCount(item.Filter, false);
                item.Filter = filter;
                result = new DataMonitoringResult { StatusCode = StatusCodes.Good, RevisedQueueSize = BaseNodeManager.ReviseEventQueueSize(request.RequestedParameters.QueueSize) };
            }
            else
            {
                result = m_server.DispatchItemOperation(context, item.Handle, TransactionType.ModifyMonitoredItem, (io, operation) => io.BeginModifyDataMonitoring(operation, request));
            }

            if (StatusCode.IsGood(result.StatusCode))
            {
                item.ClientHandle = request.RequestedParameters.ClientHandle;
                item.DiscardOldest = request.RequestedParameters.DiscardOldest;
                item.QueueSize = result.RevisedQueueSize;
                item.TimestampsToReturn = timestampsToReturn;
            }

            return new MonitoredItemModifyResult { StatusCode = result.StatusCode, RevisedSamplingInterval = result.RevisedSamplingInterval, RevisedQueueSize = result.RevisedQueueSize, FilterResult = result.FilterResult };
        }

        internal StatusCode SetMonitoringMode(RequestContext context, Subscription subscription, MonitoringMode monitoringMode, uint monitoredItemId)
        {
            MonitoredItem item = subscription.FindItem(monitoredItemId);
            if (item == null)
            {
                return StatusCodes.BadMonitoredItemIdInvalid;
            }

            // set first: a node manager samples again at once when sampling is switched back on.
            MonitoringMode previous = item.MonitoringMode;
            item.MonitoringMode = monitoringMode;
            StatusCode result = item.IsEventItem ? StatusCodes.Good : m_server.DispatchItemOperation(context, item.Handle, TransactionType.SetMonitoringMode, (io, operation) => io.BeginSetDataMonitoringMode(operation, monitoringMode, null)).StatusCode;
            if (StatusCode.IsBad(result))
            {
                item.MonitoringMode = previous;
            }
            else if (monitoringMode == MonitoringMode.Disabled)
            {
                item.ClearQueue();
            }
            return result;
        }

        internal StatusCode DeleteMonitoredItem(RequestContext context, Subscription subscription, uint monitoredItemId)
        {
            MonitoredItem item = subscription.FindItem(monitoredItemId);
            if (item == null)
            {
                return StatusCodes.BadMonitoredItemIdInvalid;
            }

            subscription.RemoveItem(monitoredItemId);
            if (!item.IsEventItem)
            {
                return m_server.DispatchItemOperation(context, item.Handle, TransactionType.RemoveMonitoredItem, (io, operation) => io.BeginStopDataMonitoring(operation)).StatusCode;
            }

            m_server.FilterManager.UpdateReferenceCount(item.Filter, false);
            BaseNodeManager owner = item.Notifier?.NodeManager as BaseNodeManager;
            return owner?.DispatchStopEventMonitoring(context, new MonitoredItemOperationHandle { ItemHandle = item.Handle, NotifierHandle = item.Notifier }) ?? StatusCodes.Good;
        }

        /// Deletes the subscription with its monitored items; queued Publish requests of a session left without subscriptions are answered with BadNoSubscription.
        internal StatusCode DeleteSubscription(RequestContext context, uint subscriptionId)
        {
            Subscription subscription;
            lock (m_subscriptions)
            {
                if (!m_subscriptions.TryGetValue(subscriptionId, out subscription) || (context.Session != null && subscription.Session != context.Session))
                {
                    return StatusCodes.BadSubscriptionIdInvalid;
                }
                m_subscriptions.Remove(subscriptionId);
            }

            subscription.Stop();
            foreach (MonitoredItem item in subscription.Items)
            {
                DeleteMonitoredItem(context, subscription, item.Id);
            }

            if (!GetSubscriptions(subscription.Session).Any())
            {
                FailPublishRequests(subscription.Session, StatusCodes.BadNoSubscription);
            }

            SubscriptionDeleted?.Invoke(subscription, true);
            return StatusCodes.Good;
        }

        /// Answers the session's queued Publish requests; its subscriptions go too when asked, else they expire with their lifetime.
        internal void SessionClosed(Session session, bool deleteSubscriptions)
        {
            FailPublishRequests(session, StatusCodes.BadSessionClosed);
            if (deleteSubscriptions)
            {
                RequestContext context = new RequestContext(m_server, session, RequestType.DeleteSubscriptions);
                foreach (Subscription subscription in GetSubscriptions(session))
                {
                    DeleteSubscription(context, subscription.Id);
                }
            }
        }

        /// Sends ConditionRefresh to the notifier managers of the subscription's event items, framed by RefreshStartEvent and RefreshEndEvent.
        internal StatusCode ConditionRefresh(RequestContext context, uint subscriptionId)
        {
            Subscription subscription = FindSubscription(context, subscriptionId);
            foreach (MonitoredItem item in subscription.Items.Where(i => i.IsEventItem))
            {
                item.OnEvent(context, item.Handle, CreateSystemEvent(WellKnownIds.RefreshStartEventType), false);
                (item.Notifier?.NodeManager as BaseNodeManager)?.ConditionRefresh(context, item.Notifier.NodeId, item.Handle, item.OnEvent);
                item.OnEvent(context, item.Handle, CreateSystemEvent(WellKnownIds.RefreshEndEventType), false);
            }
            return StatusCodes.Good;
        }

        /// Handles the acknowledgements and queues the Publish request until a subscription of the session has a message or keep-alive to send.
        internal void QueuePublish(RequestContext context, PublishRequest request, IEndpointIncomingRequest incoming)
        {
            StatusCodeCollection results = new StatusCodeCollection();
            foreach (SubscriptionAcknowledgement acknowledgement in request.SubscriptionAcknowledgements)
            {
                Subscription subscription;
                lock (m_subscriptions)
                {
                    m_subscriptions.TryGetValue(acknowledgement.SubscriptionId, out subscription);
                }
                results.Add(subscription == null || subscription.Session != context.Session ? StatusCodes.BadSubscriptionIdInvalid : subscription.Acknowledge(acknowledgement.SequenceNumber));
            }

            List<Subscription> subscriptions = GetSubscriptions(context.Session);
            if (subscriptions.Count == 0)
            {
                throw new StatusException(StatusCodes.BadNoSubscription);
            }

            lock (m_publishRequests)
            {
                Queue<PendingPublish> queue;
                if (!m_publishRequests.TryGetValue(context.Session, out queue))
                {
                    m_publishRequests[context.Session] = queue = new Queue<PendingPublish>();
                }
                long now = Utils.GetTickCount();
                queue.Enqueue(new PendingPublish { Request = incoming, RequestHeader = request.RequestHeader, Results = results, Deadline = context.OperationDeadline, KeepAliveDue = now + (context.OperationDeadline - now) / 2 });
                subscriptions.ForEach(s => s.LifetimeCounter = 0);
            }

            Publish(context.Session);
        }

        internal void OnPublishingCycle(Subscription subscription)
        {
            try
            {
                subscription.Cycle();
                bool waiting;
                lock (m_publishRequests)
                {
                    Queue<PendingPublish> queue;
                    waiting = m_publishRequests.TryGetValue(subscription.Session, out queue) && queue.Count > 0;
                }

                if (!waiting && ++subscription.LifetimeCounter > subscription.LifetimeCount)
                {
                    DeleteSubscription(new RequestContext(m_server, subscription.Session, RequestType.DeleteSubscriptions), subscription.Id);
                    return;
                }

                Publish(subscription.Session);
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error in the publishing cycle of subscription {0}.", subscription.Id);
            }
        }

        /// Answers queued Publish requests while a subscription of the session (highest priority first) has something to send;
        /// the oldest request gets a keep-alive once it has waited half its timeout hint, and one whose hint has passed (the
        /// client has given it up) is answered with BadTimeout, never with notifications.
        private void Publish(Session session)
        {
            while (true)
            {
                FailPublishRequests(session, StatusCodes.BadTimeout, Utils.GetTickCount());
                PendingPublish pending;
                Subscription subscription = null;
                NotificationMessage message = null;
                bool moreNotifications = false;
                lock (m_publishRequests)
                {
                    Queue<PendingPublish> queue;
                    if (!m_publishRequests.TryGetValue(session, out queue) || queue.Count == 0)
                    {
                        return;
                    }

                    if (queue.Peek().Deadline <= Utils.GetTickCount())
                    {
                        continue;
                    }

                    List<Subscription> candidates = GetSubscriptions(session).OrderByDescending(s => s.Priority).ToList();
                    foreach (Subscription candidate in candidates)
                    {
                        message = candidate.TakeMessage(out moreNotifications);
                        if (message != null)
                        {
                            subscription = candidate;
                            break;
                        }
                    }

                    if (message == null && candidates.Count > 0 && queue.Peek().KeepAliveDue <= Utils.GetTickCount())
                    {
                        subscription = candidates[0];
                        message = subscription.TakeMessage(out moreNotifications, true);
                    }

                    if (message == null)
                    {
                        return;
                    }
                    pending = queue.Dequeue();
                }

                PublishResponse response = new PublishResponse
                {
                    ResponseHeader = new ResponseHeader { Timestamp = DateTime.UtcNow, RequestHandle = pending.RequestHeader.RequestHandle },
                    SubscriptionId = subscription.Id,
                    AvailableSequenceNumbers = subscription.AvailableSequenceNumbers,
                    MoreNotifications = moreNotifications,
                    NotificationMessage = message,
                    Results = pending.Results
                };
                pending.Request.OperationCompleted(response, StatusCodes.Good);
            }
        }

        /// Answers the session's queued Publish requests (those whose deadline is not after the given tick count) with the error.
        private void FailPublishRequests(Session session, StatusCode error, long deadline = long.MaxValue)
        {
            List<PendingPublish> requests;
            lock (m_publishRequests)
            {
                Queue<PendingPublish> queue;
                if (!m_publishRequests.TryGetValue(session, out queue))
                {
                    return;
                }
                requests = queue.Where(p => p.Deadline <= deadline).ToList();
                if (requests.Count == queue.Count)
                {
                    m_publishRequests.Remove(session);
                }
                else if (requests.Count > 0)
                {
                    m_publishRequests[session] = new Queue<PendingPublish>(queue.Except(requests));
                }
            }

            foreach (PendingPublish pending in requests)
            {
                pending.Request.OperationCompleted(EndpointBase.CreateFault(pending.Request.Request, new StatusException(error)), StatusCodes.Good);
            }
        }

        private List<Subscription> GetSubscriptions(Session session)
        {
            lock (m_subscriptions)
            {
                return m_subscriptions.Values.Where(s => s.Session == session).ToList();
            }
        }

        private GenericEvent CreateSystemEvent(NodeId eventType)
        {
            GenericEvent e = new GenericEvent(m_server.FilterManager);
            e.Initialize(null, eventType, WellKnownIds.Server, "Server", EventSeverity.Low, new LocalizedText(String.Empty));
            return e;
        }
    }
}
