// Stand-in for the OPC UA server SDK (NormeTra.UaServer): a subscription (monitored items and their queues, publishing cycle with keep-alive, retransmission queue).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class Subscription
    {
        private const int MaxRetransmissionQueueSize = 100;
        private readonly object m_lock = new object();
        private readonly Dictionary<uint, MonitoredItem> m_items = new Dictionary<uint, MonitoredItem>();
        private readonly Queue<NotificationMessage> m_ready = new Queue<NotificationMessage>();
        private readonly List<NotificationMessage> m_sent = new List<NotificationMessage>();
        private uint m_nextSequenceNumber = 1;
        private uint m_keepAliveCounter;
        private Timer m_timer;

        internal Subscription(uint id, Session session)
        {
            Id = id;
            Session = session;
        }

        public uint Id { get; private set; }
        public Session Session { get; private set; }
        public double PublishingInterval { get; private set; }
        public uint MaxKeepAliveCount { get; private set; }
        public uint LifetimeCount { get; private set; }
        public uint MaxNotificationsPerPublish { get; private set; }
        public bool PublishingEnabled { get; internal set; }
        public byte Priority { get; private set; }
        public int MonitoredItemCount => Items.Count;
        internal uint LifetimeCounter { get; set; }

        internal List<MonitoredItem> Items
        {
            get
            {
                lock (m_lock)
                {
                    return m_items.Values.ToList();
                }
            }
        }

        /// Sets the revised parameters and (re)starts the publishing cycle; the first cycle sends a keep-alive when nothing is to report.
        internal void Revise(double publishingInterval, uint lifetimeCount, uint maxKeepAliveCount, uint maxNotificationsPerPublish, byte priority, Action<Subscription> cycle)
        {
            PublishingInterval = Math.Max(publishingInterval, 50);
            MaxKeepAliveCount = maxKeepAliveCount == 0 ? 10 : maxKeepAliveCount;
            LifetimeCount = Math.Max(lifetimeCount, 3 * MaxKeepAliveCount);
            MaxNotificationsPerPublish = maxNotificationsPerPublish;
            Priority = priority;
            lock (m_lock)
            {
                m_keepAliveCounter = MaxKeepAliveCount - 1;
                m_timer?.Dispose();
                m_timer = new Timer(_ => cycle(this), null, (int)PublishingInterval, (int)PublishingInterval);
            }
        }

        internal void Stop()
        {
            lock (m_lock)
            {
                m_timer?.Dispose();
                m_timer = null;
            }
        }

        internal void AddItem(MonitoredItem item)
        {
            lock (m_lock)
            {
                m_items[item.Id] = item;
            }
        }

        internal MonitoredItem FindItem(uint monitoredItemId)
        {
            lock (m_lock)
            {
                MonitoredItem item;
                return m_items.TryGetValue(monitoredItemId, out item) ? item : null;
            }
        }

        internal void RemoveItem(uint monitoredItemId)
        {
            lock (m_lock)
            {
                m_items.Remove(monitoredItemId);
            }
        }

        /// One publishing cycle: the reported notifications become messages (at most MaxNotificationsPerPublish each); with none, a keep-alive falls due after MaxKeepAliveCount cycles.
        internal void Cycle()
        {
            lock (m_lock)
            {
                List<MonitoredItemNotification> dataChanges = new List<MonitoredItemNotification>();
                List<EventFieldList> events = new List<EventFieldList>();
                if (PublishingEnabled)
                {
                    foreach (MonitoredItem item in m_items.Values)
                    {
                        item.TakeNotifications(dataChanges, events);
                    }
                }

                int max = MaxNotificationsPerPublish == 0 ? int.MaxValue : (int)MaxNotificationsPerPublish;
                while (dataChanges.Count + events.Count > 0)
                {
                    NotificationMessage message = new NotificationMessage { SequenceNumber = m_nextSequenceNumber++, PublishTime = DateTime.UtcNow };
                    int dataCount = Math.Min(max, dataChanges.Count);
                    int eventCount = Math.Min(max - dataCount, events.Count);
                    if (dataCount > 0)
                    {
                        message.NotificationData.Add(new ExtensionObject(new DataChangeNotification { MonitoredItems = new MonitoredItemNotificationCollection(dataChanges.Take(dataCount)) }));
                        dataChanges.RemoveRange(0, dataCount);
                    }
                    if (eventCount > 0)
                    {
                        message.NotificationData.Add(new ExtensionObject(new EventNotificationList { Events = new EventFieldListCollection(events.Take(eventCount)) }));
                        events.RemoveRange(0, eventCount);
                    }

                    m_ready.Enqueue(message);
                    m_sent.Add(message);
                    if (m_sent.Count > MaxRetransmissionQueueSize)
                    {
                        m_sent.RemoveAt(0);
                    }
                }

                if (m_ready.Count == 0 && m_keepAliveCounter < MaxKeepAliveCount)
                {
                    m_keepAliveCounter++;
                }
            }
        }

        /// The next message to send: a waiting notification message, else a keep-alive (carrying the next sequence number) when due or asked for, else null.
        internal NotificationMessage TakeMessage(out bool moreNotifications, bool keepAlive = false)
        {
            lock (m_lock)
            {
                moreNotifications = false;
                if (m_ready.Count > 0)
                {
                    m_keepAliveCounter = 0;
                    NotificationMessage message = m_ready.Dequeue();
                    moreNotifications = m_ready.Count > 0;
                    return message;
                }

                if (m_keepAliveCounter < MaxKeepAliveCount && !keepAlive)
                {
                    return null;
                }

                m_keepAliveCounter = 0;
                return new NotificationMessage { SequenceNumber = m_nextSequenceNumber, PublishTime = DateTime.UtcNow };
            }
        }

        internal UInt32Collection AvailableSequenceNumbers
        {
            get
            {
                lock (m_lock)
                {
                    return new UInt32Collection(m_sent.Select(m => m.SequenceNumber));
                }
            }
        }

        internal StatusCode Acknowledge(uint sequenceNumber)
        {
            lock (m_lock)
            {
                return m_sent.RemoveAll(m => m.SequenceNumber == sequenceNumber) > 0 ? StatusCodes.Good : new StatusCode(0x807A0000); // BadSequenceNumberUnknown
            }
        }

        internal NotificationMessage Republish(uint sequenceNumber)
        {
            lock (m_lock)
            {
                return m_sent.FirstOrDefault(m => m.SequenceNumber == sequenceNumber);
            }
        }
    }

    /// A monitored item of a subscription: the node manager's handle and the queue of notifications waiting for the next publishing cycle.
    internal class MonitoredItem
    {
        private readonly List<object> m_queue = new List<object>();

        public MonitoredItem(uint id, RequestContext context, MonitoredItemCreateRequest request, TimestampsToReturn timestampsToReturn)
        {
            Id = id;
            Context = context;
            IsEventItem = request.ItemToMonitor.AttributeId == Attributes.EventNotifier;
            MonitoringMode = request.MonitoringMode;
            TimestampsToReturn = timestampsToReturn;
            ClientHandle = request.RequestedParameters.ClientHandle;
            DiscardOldest = request.RequestedParameters.DiscardOldest;
            Filter = request.RequestedParameters.Filter?.Body as EventFilter;
            Trigger = (request.RequestedParameters.Filter?.Body as DataChangeFilter)?.Trigger ?? DataChangeTrigger.StatusValue;
        }

        public uint Id { get; private set; }
        public RequestContext Context { get; private set; }
        public bool IsEventItem { get; private set; }
        public MonitoredItemHandle Handle { get; set; }
        public NotifierHandle Notifier { get; set; }
        public MonitoringMode MonitoringMode { get; set; }
        public TimestampsToReturn TimestampsToReturn { get; set; }
        public uint ClientHandle { get; set; }
        public uint QueueSize { get; set; }
        public bool DiscardOldest { get; set; }
        public EventFilter Filter { get; set; }
        public DataChangeTrigger Trigger { get; set; }
        private DataValue m_lastValue;

        /// Queues the value when it changed as the item's data change trigger asks; node managers report every sample.
        public void OnDataChange(RequestContext context, MonitoredItemHandle itemHandle, DataValue value, bool doNotBlock)
        {
            lock (m_queue)
            {
                if (m_lastValue != null && !BaseNodeManager.HasChanged(m_lastValue, value, Trigger))
                {
                    return;
                }

                m_lastValue = value;
                DataValue copy = (DataValue)value.Clone();
                copy.ApplyTimestampFilter(TimestampsToReturn);
                Enqueue(copy);
            }
        }

        /// Applies the where clause and the session's event access, then queues the fields the select clauses name.
        public void OnEvent(RequestContext context, MonitoredItemHandle itemHandle, GenericEvent e, bool doNotBlock)
        {
            EventFilter filter = Filter;
            if (e == null || filter == null || !e.IsVisibleTo(Context) || !FilterManager.Evaluate(Context, filter.WhereClause, e))
            {
                return;
            }

            Enqueue(new EventFieldList { EventFields = new VariantCollection(filter.SelectClauses.Select(e.Get)) });
        }

        public void ClearQueue()
        {
            lock (m_queue)
            {
                m_queue.Clear();
            }
        }

        /// Queues the notification; a full queue drops the oldest, or replaces the newest when DiscardOldest is false.
        private void Enqueue(object notification)
        {
            lock (m_queue)
            {
                if (MonitoringMode == MonitoringMode.Disabled)
                {
                    return;
                }

                if (m_queue.Count >= Math.Max(QueueSize, 1))
                {
                    m_queue.RemoveAt(DiscardOldest ? 0 : m_queue.Count - 1);
                }
                m_queue.Add(notification);
            }
        }

        public void TakeNotifications(List<MonitoredItemNotification> dataChanges, List<EventFieldList> events)
        {
            lock (m_queue)
            {
                if (MonitoringMode != MonitoringMode.Reporting)
                {
                    return;
                }

                foreach (object notification in m_queue)
                {
                    if (notification is EventFieldList fields)
                    {
                        fields.ClientHandle = ClientHandle;
                        events.Add(fields);
                    }
                    else
                    {
                        dataChanges.Add(new MonitoredItemNotification { ClientHandle = ClientHandle, Value = (DataValue)notification });
                    }
                }
                m_queue.Clear();
            }
        }
    }
}
