// Stand-in for the OPC UA server SDK (NormeTra.UaServer): subscriptions and the subscription manager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class Subscription
    {
        internal Subscription(uint id, Session session, double publishingInterval)
        {
            Id = id;
            Session = session;
            PublishingInterval = publishingInterval;
            MonitoredItems = new Dictionary<uint, object>();
        }

        public uint Id { get; private set; }
        public Session Session { get; private set; }
        public double PublishingInterval { get; internal set; }
        public uint MaxKeepAliveCount { get; internal set; }
        public uint LifetimeCount { get; internal set; }
        public bool PublishingEnabled { get; internal set; }
        public int MonitoredItemCount
        {
            get
            {
                lock (MonitoredItems)
                {
                    return MonitoredItems.Count;
                }
            }
        }

        internal Dictionary<uint, object> MonitoredItems { get; private set; }
        internal List<MonitoredItemNotification> PendingDataChanges { get; } = new List<MonitoredItemNotification>();

        internal void QueueDataChange(uint clientHandle, DataValue value, TimestampsToReturn timestampsToReturn)
        {
            DataValue copy = (DataValue)value.Clone();
            copy.ApplyTimestampFilter(timestampsToReturn);
            lock (PendingDataChanges)
            {
                PendingDataChanges.Add(new MonitoredItemNotification { ClientHandle = clientHandle, Value = copy });
            }
        }
    }

    public class SubscriptionManager
    {
        private readonly ServerManager m_server;
        private readonly Dictionary<uint, Subscription> m_subscriptions = new Dictionary<uint, Subscription>();
        private int m_lastSubscriptionId;
        private int m_lastMonitoredItemId;

        internal SubscriptionManager(ServerManager server)
        {
            m_server = server;
        }

        public event SubscriptionEventHandler SubscriptionCreated;
        public event SubscriptionEventHandler SubscriptionDeleted;

        internal Subscription CreateSubscription(Session session, double publishingInterval)
        {
            Subscription subscription = new Subscription((uint)Interlocked.Increment(ref m_lastSubscriptionId), session, Math.Max(publishingInterval, 50));
            lock (m_subscriptions)
            {
                m_subscriptions[subscription.Id] = subscription;
            }

            SubscriptionCreated?.Invoke(subscription, false);
            return subscription;
        }

        /// Starts a data monitored item of the subscription; data changes are queued on the subscription for Publish.
        internal MonitoredItemCreateResult CreateMonitoredItem(RequestContext context, Subscription subscription, TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequest request)
        {
            uint monitoredItemId = (uint)Interlocked.Increment(ref m_lastMonitoredItemId);
            uint clientHandle = request.RequestedParameters?.ClientHandle ?? 0;
            DataChangeEventHandler callback = (ctx, itemHandle, value, doNotBlock) => subscription.QueueDataChange(clientHandle, value, timestampsToReturn);

            MonitoredItemHandle handle;
            MonitoredItemCreateResult result = m_server.DispatchStartDataMonitoring(context, monitoredItemId, request, callback, out handle);
            if (StatusCode.IsGood(result.StatusCode))
            {
                lock (subscription.MonitoredItems)
                {
                    subscription.MonitoredItems[monitoredItemId] = handle;
                }
            }

            return result;
        }

        internal Subscription FindSubscription(uint subscriptionId)
        {
            lock (m_subscriptions)
            {
                Subscription subscription;
                return m_subscriptions.TryGetValue(subscriptionId, out subscription) ? subscription : null;
            }
        }

        internal StatusCode DeleteSubscription(uint subscriptionId)
        {
            Subscription subscription;
            lock (m_subscriptions)
            {
                if (!m_subscriptions.TryGetValue(subscriptionId, out subscription))
                {
                    return StatusCodes.BadSubscriptionIdInvalid;
                }
                m_subscriptions.Remove(subscriptionId);
            }

            SubscriptionDeleted?.Invoke(subscription, true);
            return StatusCodes.Good;
        }

        internal void DeleteSubscriptions(Session session)
        {
            List<uint> ids;
            lock (m_subscriptions)
            {
                ids = m_subscriptions.Values.Where(s => s.Session == session).Select(s => s.Id).ToList();
            }

            foreach (uint id in ids)
            {
                DeleteSubscription(id);
            }
        }
    }
}
