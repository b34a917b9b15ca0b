/*
 * Sets up an OPC UA subscription on one event notifier node that reports only
 * GeneralModelChangeEventType events, and exposes those events as a reactive stream. Callers
 * construct it with a session and notifier, then call Create. ToObservable reads the subscription
 * that Create stores, so it needs a successful Create first. Handlers that log status changes,
 * missing sequence numbers and recreation are attached only when Create succeeds. Dispose releases
 * whatever subscription is held and only logs failures.
 */
namespace Landalia.OpcUaPublisher.PubSubConfiguration
{
    using TorteRen.Core.Trace;
    using Landalia.OpcUaPublisher.Wrapper;
    using Landalia.Reactive.Logger;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using NormeTra.UaBase;
    using NormeTra.UaClient;

    /// <summary>
    /// Class to subscribe for configuration change notifications.
    /// </summary>
    public class ConfigurationChangedSubscription : IDisposable
    {
        /// <summary>
        /// The node whose events are monitored. It is fixed at construction and read by Create.
        /// </summary>
        private readonly NodeId eventNotifier;

        private IOpcSession Session { get; }

        /// <summary>
        /// Assigned by Create. It is reset to null when every monitored item fails, but keeps the
        /// created object if an exception is thrown.
        /// </summary>
        private IOpcSubscription OpcUaSubscription { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationChangedSubscription"/> class.
        /// </summary>
        public ConfigurationChangedSubscription(
            IOpcSession session,
            NodeId eventNotifier)
        {
            this.eventNotifier = eventNotifier;
            this.Session = session;
        }

        /// <summary>
        /// Create configuration changed subscription
        /// </summary>
        public bool Create(TimeSpan publishingInterval)
        {
            // With QueueSize 1000 and DiscardOldest, once more than 1000 events wait between
            // publishes the oldest are dropped, so the newest model changes survive.
            var monitoredItem = new EventMonitoredItem(this.eventNotifier)
            {
                MonitoringMode = MonitoringMode.Reporting,
                SamplingInterval = 0d,
                QueueSize = 1000,
                DiscardOldest = true
            };

            // create check for GeneralModelChangeEventType
            var whereClause = new ContentFilterElement()
            {
                FilterOperator = FilterOperator.OfType
            };
            // An OPC UA OfType operand passes events of this type or any of its subtypes; all
            // other events from the notifier are filtered out.
            whereClause.FilterOperands.Add(new ExtensionObject(new LiteralOperand
            {
                Value = new Variant(ObjectTypeIds.GeneralModelChangeEventType)
            }));

            var monitoringFilter = new ItemEventFilter(this.Session.NamespaceUris);
            monitoredItem.Filter = monitoringFilter;
            monitoredItem.Filter.WhereClauses.Add(whereClause);

            var monitoredItems = new List<MonitoredItem>()
            {
                monitoredItem
            };

            // These are the requested values. The values actually in effect are read back after
            // Create through CurrentPublishingInterval and CurrentLifetime in the log below.
            this.OpcUaSubscription = this.Session.CreateSubscription(
                publishingInterval: publishingInterval,
                lifetime: TimeSpan.FromSeconds(10),
                maxKeepAliveTime: TimeSpan.FromMinutes(2),
                publishingEnabled: true);

            try
            {
                // If this or any later step throws, control goes to the catch, which returns false
                // without deleting the subscription.
                this.OpcUaSubscription.Create();

                Trace.Info($"Subscription created for ConfigurationChanged in Session '{this.Session.SessionName}'. Id: {this.OpcUaSubscription.SubscriptionId} " +
                           $"PublishingInterval: {this.OpcUaSubscription.CurrentPublishingInterval} CurrentLifetime {this.OpcUaSubscription.CurrentLifetime}");

                // create all monitored items in the subscription.
                var monitoredItemsResults = this.OpcUaSubscription.CreateMonitoredItems(monitoredItems.ToList());

                // A difference above 1.0 counts as revised. For example, with a request of 0 and a
                // server value of 50, the item is listed in the warning below.
                if (this.OpcUaSubscription.MonitoredItems.Any(d => Math.Abs(d.CurrentSamplingInterval - d.SamplingInterval) > 1.0))
                {
                    Trace.Warning($"The sampling rate for the following nodes got revised: " +
                                  $"{string.Join(";", this.OpcUaSubscription.MonitoredItems.Where(d => Math.Abs(d.CurrentSamplingInterval - d.SamplingInterval) > 1.0).Select(d => d.NodeId))}" +
                                  $", revisedValues: {string.Join(";", this.OpcUaSubscription.MonitoredItems.Where(d => Math.Abs(d.CurrentSamplingInterval - d.SamplingInterval) > 1.0).Select(d => d.CurrentSamplingInterval))}" +
                                  $",{string.Format(" sessionName: {0}, sessionId: {1}", this.OpcUaSubscription.Session.SessionName, this.OpcUaSubscription.Session.SessionId)}");
                }

                // Subscription should be kept when at least one monitored item is valid
                if (!monitoredItemsResults.All(s => s.IsBad()))
                {
                    // Reached only if at least one result is not bad. With the single item here,
                    // that means the item succeeded. A deleted subscription never gets these
                    // handlers.
                    this.OpcUaSubscription.StatusChanged += this.OnOpcUaSubscriptionStatusChanged;
                    this.OpcUaSubscription.MissingSequenceNumber += this.OnOpcUaMissingSequenceNumber;
                    this.OpcUaSubscription.Recreated += this.OnOpcUaSubscriptionRecreated;
                    return true;
                }
                else
                {
                    // log why subscription configuration failed...
                    if (monitoredItemsResults.Any(d => d.IsBad()))
                    {
                        var failedMonitoredItems = new List<string>();
                        // Index i pairs each result with the item at the same position, which
                        // relies on results coming back in request order.
                        for (var i = 0; i < monitoredItems.Count; i++)
                        {
                            if (monitoredItemsResults.ElementAt(i).IsBad())
                            {
                                failedMonitoredItems.Add(monitoredItems.ElementAt(i).NodeId.ToString());
                            }
                        }

                        Trace.Warning("ConfigurationChangedSubscription: Create monitored Items failed for " + string.Join(";", failedMonitoredItems));
                    }

                    // Joins the message of every result, not just the bad ones.
                    Trace.Error("Create all MonitoredItems for ConfigurationChangedSubscription failed. Subscription was deleted. Status: " + string.Join(";", monitoredItemsResults.Select(d => d.Message)));

                    // delete opcua subscription
                    this.OpcUaSubscription.Delete();
                    // Cleared so that ToObservable and Dispose no longer see the deleted
                    // subscription.
                    this.OpcUaSubscription = null;
                    return false;
                }
            }
            catch (Exception e)
            {
                // The full exception, including the stack trace, is logged, and the failure is
                // reported only through the false return.
                Trace.Error($"OpcUaClient ConfigurationChangedSubscription failed: {e}");
                return false;
            }
        }

        /// <summary>
        /// Return the observable which provides new elements for the configuration changed subscription.
        /// </summary>
        public IObservable<IList<NewEvent>> ToObservable()
        {
            // Each emission is a batch of events delivered on DefaultScheduler. StartWith gives
            // every subscriber an empty list immediately, before any real event arrives.
            var observable = this.OpcUaSubscription.ToEventsObservable(DefaultScheduler.Instance).Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, "Received PubSubConfigChangedEvent")
                                                                                      .StartWith(new List<NewEvent>());
            return observable;
        }

        private void OnOpcUaMissingSequenceNumber(object sender, MissingSequenceNumberEventArgs e)
        {
            // The sender is cast directly. A sender of another type would throw
            // InvalidCastException here.
            var subscription = (IOpcSubscription)sender;
            Trace.Info($"ConfigurationChangedSubscription missing sequence number. Id: {subscription.SubscriptionId} ");
        }

        private void OnOpcUaSubscriptionRecreated(object sender, SubscriptionRecreatedEventArgs e)
        {
            var subscription = (IOpcSubscription)sender;
            // Lists the status codes and the node ids of monitored items that could not be mapped
            // or were removed when the subscription was recreated.
            Trace.Info($"ConfigurationChangedSubscription recreated. Id: {subscription.SubscriptionId} StatusCodes: {string.Join(";", e.StatusCodes)} " +
                       $"NotMappedMonitoredItems: {string.Join(";", e.NotMappedMonitoredItems.Select(d => d.NodeId))} " +
                       $"RemovedMonitoredItems: {string.Join(";", e.RemovedMonitoredItems.Select(d => d.NodeId))}");
        }

        private void OnOpcUaSubscriptionStatusChanged(object sender, SubscriptionStatusChangedEventArgs e)
        {
            var subscription = (IOpcSubscription)sender;
            // A good error code is logged as info. Otherwise the error message is included and the
            // entry is logged as a warning.
            if (e.Error.IsGood())
            {
                Trace.Info($"ConfigurationChangedSubscription status changed. Id: {subscription.SubscriptionId} Old: {e.OldStatus} Current: {e.CurrentStatus}");
            }
            else
            {
                Trace.Warning($"ConfigurationChangedSubscription status changed. Id: {subscription.SubscriptionId} Error: {e.Error.Message} Old: {e.OldStatus} Current: {e.CurrentStatus}");
            }
        }

        /// <summary>
        /// Dispose the subscription
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The null-conditional call covers a failed or never-called Create. Exceptions are
                // logged by message only and are not rethrown, so Dispose does not throw from this
                // call.
                this.OpcUaSubscription?.Dispose();
            }
            catch (Exception e)
            {
                Trace.Warning("ConfigurationChangedSubscription Dispose() failed: " + e.Message);
            }
        }
    }
}
