/*
 * Wraps a client-library Subscription behind IOpcSubscription. Lifecycle calls, monitored-item
 * creation and settings go straight to the inner object. Each of the six events is re-published
 * with this wrapper as sender. Every public event keeps a private backing delegate and attaches
 * its forwarding handler to the inner subscription when the first subscriber is added. It detaches
 * that handler when the last subscriber is removed. Instances are created internally from an
 * IOpcSession whose Session object must be the library Session. Dispose deletes the monitored
 * items and the subscription only when the owning session is connected, and it logs rather than
 * throws on failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TorteRen.Core.Trace;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher.Wrapper
{
    using System.Collections.Generic;
    using NormeTra.UaBase;

    public class OpcSubscription : IOpcSubscription, IDisposable
    {
        /// <summary>
        /// Holds the external subscribers; the inner subscription never sees them directly, only
        /// OnDataChanged.
        /// </summary>
        private event EventHandler<DataChangedEventArgs> InnerDataChanged;

        public event EventHandler<DataChangedEventArgs> DataChanged
        {
            add
            {
                // A null backing delegate means no forwarding handler is attached yet, so this
                // first subscriber triggers the attach.
                if (this.InnerDataChanged == null)
                {
                    InnerSubscription.DataChanged += this.OnDataChanged;
                }

                this.InnerDataChanged += value;
            }
            remove
            {
                this.InnerDataChanged -= value;

                // Once the last subscriber is gone the forwarding handler is detached, so the
                // inner subscription stops calling into this wrapper for this event.
                if (this.InnerDataChanged == null)
                {
                    InnerSubscription.DataChanged -= this.OnDataChanged;
                }
            }
        }

        private event EventHandler<MissingSequenceNumberEventArgs> InnerMissingSequenceNumber;

        /// <summary>
        /// Same attach-on-first, detach-on-last scheme as DataChanged, for missing sequence number
        /// notifications.
        /// </summary>
        public event EventHandler<MissingSequenceNumberEventArgs> MissingSequenceNumber
        {
            add
            {
                if (this.InnerMissingSequenceNumber == null)
                {
                    InnerSubscription.MissingSequenceNumber += this.OnMissingSequenceNumber;
                }

                this.InnerMissingSequenceNumber += value;
            }
            remove
            {
                this.InnerMissingSequenceNumber -= value;

                if (this.InnerMissingSequenceNumber == null)
                {
                    InnerSubscription.MissingSequenceNumber -= this.OnMissingSequenceNumber;
                }
            }
        }

        private event EventHandler<NewEventsEventArgs> InnerNewEvents;

        /// <summary>
        /// Same forwarding scheme as DataChanged, for event notifications.
        /// </summary>
        public event EventHandler<NewEventsEventArgs> NewEvents
        {
            add
            {
                if (this.InnerNewEvents == null)
                {
                    InnerSubscription.NewEvents += this.OnNewEvents;
                }

                this.InnerNewEvents += value;
            }
            remove
            {
                this.InnerNewEvents -= value;

                if (this.InnerNewEvents == null)
                {
                    InnerSubscription.NewEvents -= this.OnNewEvents;
                }
            }
        }

        private event EventHandler<NotificationMessageReceivedEventArgs> InnerNotificationMessageReceived;

        /// <summary>
        /// Same forwarding scheme as DataChanged, for every notification message received.
        /// </summary>
        public event EventHandler<NotificationMessageReceivedEventArgs> NotificationMessageReceived
        {
            add
            {
                if (this.InnerNotificationMessageReceived == null)
                {
                    InnerSubscription.NotificationMessageReceived += this.OnNotificationMessageReceived;
                }

                this.InnerNotificationMessageReceived += value;
            }
            remove
            {
                this.InnerNotificationMessageReceived -= value;

                if (this.InnerNotificationMessageReceived == null)
                {
                    InnerSubscription.NotificationMessageReceived -= this.OnNotificationMessageReceived;
                }
            }
        }

        private event EventHandler<SubscriptionRecreatedEventArgs> InnerRecreated;

        /// <summary>
        /// Same forwarding scheme as DataChanged, for the inner subscription's Recreated event.
        /// </summary>
        public event EventHandler<SubscriptionRecreatedEventArgs> Recreated
        {
            add
            {
                if (this.InnerRecreated == null)
                {
                    InnerSubscription.Recreated += this.OnRecreated;
                }

                this.InnerRecreated += value;
            }
            remove
            {
                this.InnerRecreated -= value;

                if (this.InnerRecreated == null)
                {
                    InnerSubscription.Recreated -= this.OnRecreated;
                }
            }
        }

        private event EventHandler<SubscriptionStatusChangedEventArgs> InnerStatusChanged;

        /// <summary>
        /// Same forwarding scheme as DataChanged, for subscription status changes.
        /// </summary>
        public event EventHandler<SubscriptionStatusChangedEventArgs> StatusChanged
        {
            add
            {
                if (this.InnerStatusChanged == null)
                {
                    InnerSubscription.StatusChanged += this.OnStatusChanged;
                }

                this.InnerStatusChanged += value;
            }
            remove
            {
                this.InnerStatusChanged -= value;

                if (this.InnerStatusChanged == null)
                {
                    InnerSubscription.StatusChanged -= this.OnStatusChanged;
                }
            }
        }

        /// <summary>
        /// Casts session.Session to the library Session, so an IOpcSession returning any other type
        /// throws InvalidCastException here. The subscription is only constructed locally at this
        /// point.
        /// </summary>
        internal OpcSubscription(IOpcSession session)
        {
            this.InnerSubscription = new Subscription((Session)session.Session);
            this.Session = session;
        }

        /// <summary>
        /// Forwards to the inner subscription. Any property values meant for creation, such as
        /// those set by OpcSession.CreateSubscription, must be assigned before this call.
        /// </summary>
        public void Create()
        {
            InnerSubscription.Create();
        }

        public void Delete()
        {
            InnerSubscription.Delete();
        }

        public void Delete(RequestSettings settings)
        {
            InnerSubscription.Delete(settings);
        }

        public void Create(RequestSettings settings)
        {
            this.InnerSubscription.Create(settings);
        }

        /// <summary>
        /// Forwards to the inner subscription, for use after settings on this wrapper have been
        /// changed.
        /// </summary>
        public void Modify()
        {
            this.InnerSubscription.Modify();
        }

        public void Modify(RequestSettings settings)
        {
            this.InnerSubscription.Modify(settings);
        }

        /// <summary>
        /// Returns the inner subscription's status list unchanged, with no null replacement, unlike
        /// the list-returning calls in OpcSession.
        /// </summary>
        public List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems)
        {
           return this.InnerSubscription.CreateMonitoredItems(monitoredItems);
        }

        public List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems, RequestSettings settings)
        {
            return this.InnerSubscription.CreateMonitoredItems(monitoredItems, settings);
        }

        public List<StatusCode> CreateMonitoredItems(IList<MonitoredItem> monitoredItems, TimestampsToReturn timestampsToReturn, RequestSettings settings)
        {
            return this.InnerSubscription.CreateMonitoredItems(monitoredItems, timestampsToReturn, settings);
        }

        public double CurrentMaxKeepAliveTime => this.InnerSubscription.CurrentMaxKeepAliveTime;

        public bool CurrentPublishingEnabled => this.InnerSubscription.CurrentPublishingEnabled;

        public TimestampsToReturn DefaultTimestampsToReturn
        {
            get { return this.InnerSubscription.DefaultTimestampsToReturn; }
            set { this.InnerSubscription.DefaultTimestampsToReturn = value; }
        }

        public RequestSettings DefaultRequestSettings
        {
            get { return this.InnerSubscription.DefaultRequestSettings; }
            set { this.InnerSubscription.DefaultRequestSettings = value; }
        }

        public void Dispose()
        {
            // The ID is read before any deletion, so the log lines below report the ID the
            // subscription had on entry.
            uint subscriptionId = InnerSubscription.SubscriptionId;
            try
            {
                // A null inner session also lands here, since null compares unequal to Connected.
                // In that case nothing is deleted and the wrapper only logs.
                if (InnerSubscription.Session?.ConnectionStatus != ServerConnectionStatus.Connected)
                {
                    TraceModule.Warning($"Cannot delete Subscription ID={subscriptionId} of Session '{this.Session?.SessionName}'! Session is has invalid State {InnerSubscription.Session?.ConnectionStatus}");
                    return;
                }

                // Monitored items are removed first, then the subscription itself.
                InnerSubscription.DeleteMonitoredItems(InnerSubscription.MonitoredItems);
                InnerSubscription.Delete();
                TraceModule.ProgramFlow($"Subscription ID={subscriptionId} of Session '{this.Session.SessionName}' deleted!");
            }
            catch (Exception exception)
            {
                // Any exception from the deletes is logged as a warning and swallowed, so Dispose
                // does not throw from these calls.
                TraceModule.Warning($"Cannot delete Subscription ID={subscriptionId} of Session '{this.Session?.SessionName}'! Error {exception.Message}");
            }
        }

        public MonitoredItem[] MonitoredItems => InnerSubscription.MonitoredItems;

        public bool PublishingEnabled
        {
            get { return this.InnerSubscription.PublishingEnabled; }
            set { this.InnerSubscription.PublishingEnabled = value; }
        }

        public double PublishingInterval
        {
            get { return this.InnerSubscription.PublishingInterval; }
            set { InnerSubscription.PublishingInterval = value; }
        }

        public double CurrentPublishingInterval => InnerSubscription.CurrentPublishingInterval;

        public uint SubscriptionId
        {
            get { return InnerSubscription.SubscriptionId; }
            set { InnerSubscription.SubscriptionId = value; }
        }

        public double Lifetime
        {
            get { return InnerSubscription.Lifetime; }
            set { InnerSubscription.Lifetime = value; }
        }

        public double CurrentLifetime => InnerSubscription.CurrentLifetime;

        public double MaxKeepAliveTime
        {
            get { return InnerSubscription.MaxKeepAliveTime; }
            set { InnerSubscription.MaxKeepAliveTime = value; }
        }

        /// <summary>
        /// The wrapper passed to the constructor; used here only to name the session in log text
        /// and ToString.
        /// </summary>
        public IOpcSession Session { get; }

        private Subscription InnerSubscription { get; }

        /// <summary>
        /// Doubled braces produce literal braces. For ID 5 on a session named Line1 this gives
        /// {OpcSubscription: 5 Session: Line1}.
        /// </summary>
        public override string ToString()
        {
            return $"{{OpcSubscription: {this.SubscriptionId} Session: {this.Session.SessionName}}}";
        }

        /// <summary>
        /// Re-raises with this wrapper as sender instead of the inner Subscription. The
        /// null-conditional call skips the raise if every subscriber was removed since the handler
        /// fired.
        /// </summary>
        private void OnDataChanged(Subscription subscription, DataChangedEventArgs e)
        {
            this.InnerDataChanged?.Invoke(this,e);
        }

        private void OnMissingSequenceNumber(Subscription subscription, MissingSequenceNumberEventArgs e)
        {
            this.InnerMissingSequenceNumber?.Invoke(this, e);
        }

        private void OnNewEvents(Subscription subscription, NewEventsEventArgs e)
        {
            this.InnerNewEvents?.Invoke(this, e);
        }

        private void OnNotificationMessageReceived(Subscription subscription, NotificationMessageReceivedEventArgs e)
        {
            this.InnerNotificationMessageReceived?.Invoke(this, e);
        }

        private void OnRecreated(Subscription subscription, SubscriptionRecreatedEventArgs e)
        {
            this.InnerRecreated?.Invoke(this, e);
        }

        /// <summary>
        /// Same re-raise pattern as OnDataChanged, used by all six forwarding handlers.
        /// </summary>
        private void OnStatusChanged(Subscription subscription, SubscriptionStatusChangedEventArgs e)
        {
            this.InnerStatusChanged?.Invoke(this, e);
        }
    }
}
