/*
 * Base for data sources that read values through an OPC UA client subscription. Create must run
 * first. It stores the session, builds a subscription from the publishing interval, asks the
 * subclass for its items through GetMonitoredItems and registers them on the server. Only when at
 * least one item is created does it hook three subscription events, whose handlers just log. Until
 * Create assigns them, OpcSubscription, MonitoredItems and Session are null. Dispose unhooks the
 * handlers and disposes the subscription.
 */
namespace Landalia.OpcUaPublisher.DataSources {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Landalia.OpcUaPublisher.Core.Configuration;
    using Landalia.OpcUaPublisher.Wrapper;
    using JetBrains.Annotations;
    using NormeTra.UaBase;
    using NormeTra.UaClient;
    using TorteRen.Core.Trace;

    public abstract class OpcDataSource<TDataSetDefinition> : DataSource<TDataSetDefinition> where TDataSetDefinition : PublishedDataSetDefinition {
        #region Properties
        // provides informations about the current subscription within the OPC UA client
        protected IOpcSubscription OpcSubscription { get; private set; }

        /// <summary>
        /// Called by Create after the connection check; an empty list makes Create return without
        /// creating the subscription on the server.
        /// </summary>
        protected abstract IList<MonitoredItem> GetMonitoredItems();
        /// <summary>
        /// Null until Create has assigned a subscription.
        /// </summary>
        protected IEnumerable<MonitoredItem> MonitoredItems => OpcSubscription?.MonitoredItems;
        protected IOpcSession Session { get; private set; }
        #endregion
        #region Constructors
        protected OpcDataSource() { }
        #endregion
        #region Methods
        /// <summary>
        /// Create monitored items for a configured OPC UA server node set
        /// </summary>
        public virtual OpcDataSource<TDataSetDefinition> Create([NotNull] IOpcSession session, TDataSetDefinition dataSetDefinition, TimeSpan publishingInterval) {
            // Returns this on success or when there are no items. Returns null when the session is
            // disconnected, no item could be created or an exception was thrown, so callers must
            // check for null. A null session throws before anything else is set.
            Session = session ?? throw new ArgumentNullException(nameof(session));

            // The overload taking the definition and interval runs first; the subscription below
            // is then built from PublishingInterval.
            Create(dataSetDefinition, publishingInterval);

            // The subscription object is assigned before the connection check, so OpcSubscription
            // is set even when null is returned.
            OpcSubscription = Session.CreateSubscription(PublishingInterval, TimeSpan.FromSeconds(10), TimeSpan.FromMinutes(2), true);
            OpcSubscription.DefaultRequestSettings = new RequestSettings();
            if (session.ConnectionStatus != ServerConnectionStatus.Connected) {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>
                    .Warning($"Subscription for {dataSetDefinition.Name} cannot be created because related session {session.SessionName} sessionId: {session.SessionId} is not connected.");
                return null;
            }

            var monitoredItemsList = GetMonitoredItems();

            // With nothing to monitor the instance is still returned, but no server subscription
            // or event handlers exist.
            if (!monitoredItemsList.Any()) {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"OpcUaDataSource did not a create a subscription because there are no monitored items.");
                return this;
            }

            try {
                OpcSubscription.Create();

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Subscription created for DataSet '{dataSetDefinition.Name}' in Session '{Session.SessionName}'. Id: {OpcSubscription.SubscriptionId} " +
                                                                $"PublishingInterval: {OpcSubscription.CurrentPublishingInterval} CurrentLifetime {OpcSubscription.CurrentLifetime} " +
                                                                $"CurrentMaxKeepAliveTime {OpcSubscription.CurrentMaxKeepAliveTime} ");

                // Yields one status per item, in the order of monitoredItemsList; the failure
                // report below relies on that pairing.
                var statusResult = OpcSubscription.CreateMonitoredItems(monitoredItemsList.ToList());

                // A gap of more than 1 between the requested and current sampling interval means
                // the server revised it; this is only logged.
                if (OpcSubscription.MonitoredItems.Any(d => Math.Abs(d.CurrentSamplingInterval - d.SamplingInterval) > 1)) {
                    // SamplingRate got revised
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("The sampling rate for the following nodes got revised: " +
                                                                       string.Join(";", OpcSubscription.MonitoredItems.Where(d => Math.Abs(d.CurrentSamplingInterval - d.SamplingInterval) > 1.0f)
                                                                           .Select(d => d.NodeId)) +
                                                                       ", revisedValues: " + string.Join(";",
                                                                                                          OpcSubscription.MonitoredItems.Where(
                                                                                                                              d => Math.Abs(d.CurrentSamplingInterval - d.SamplingInterval) > 1.0f)
                                                                                                                         .Select(d => d.CurrentSamplingInterval)) +
                                                                       $",{$" sessionName: {OpcSubscription.Session.SessionName}, sessionId: {OpcSubscription.Session.SessionId}"}");
                }

                // One good status is enough: the source is kept and the handlers are attached even
                // if other items failed, and those failures are not logged.
                if (statusResult.Any(s => s.IsGood())) {
                    // Some By CreateSubscription createable Values

                    OpcSubscription.StatusChanged += OnOpcUaSubscriptionStatusChanged;
                    OpcSubscription.MissingSequenceNumber += OnOpcUaMissingSequenceNumber;
                    OpcSubscription.Recreated += OnOpcUaSubscriptionRecreated;

                    return this;
                }

                // Reached only when no status is good; the NodeIds of the bad items are found by
                // index.
                if (statusResult.Where(d => d.IsBad()).Any()) {
                    var notFoundNodes = new List<string>();
                    for (var i = 0; i < monitoredItemsList.Count; i++) {
                        if (statusResult.ElementAt(i).IsBad()) {
                            notFoundNodes.Add(monitoredItemsList.ElementAt(i).NodeId.ToString());
                        }
                    }

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Create monitored Items failed for " + string.Join(";", notFoundNodes) + $" statusCodes: " + string.Join(";", statusResult.Select(d => d.ToString())));
                }
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Create all MonitoredItems for dataSubscription failed. Subscription was deleted. Status: {string.Join(";",statusResult.Select(d=>d.ToString()))}");
            }
            catch (Exception e) {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"OpcUaClient CreateSubscription() failed: {e}");
            }

            // Reached after every item failed or an exception was caught.
            return null;
        }

        /// <summary>
        /// On explicit disposal the handlers are detached before the subscription is disposed, and
        /// a failing Dispose is logged as a warning rather than rethrown. The finalizer path only
        /// logs and leaves the subscription alone.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Dispose {GetType().Name}: Subscription: {OpcSubscription?.SubscriptionId} State: {OpcSubscription?.Session?.ConnectionStatus}");
                if (OpcSubscription != null) {
                    OpcSubscription.StatusChanged -= OnOpcUaSubscriptionStatusChanged;
                    OpcSubscription.MissingSequenceNumber -= OnOpcUaMissingSequenceNumber;
                    OpcSubscription.Recreated -= OnOpcUaSubscriptionRecreated;
                }
                try {
                    OpcSubscription?.Dispose();
                }
                catch (Exception e) {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(GetType().Name + " Dispose() failed: " + e.Message);
                }
            }
            else {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{GetType().Name} Dispose()");
            }
            base.Dispose(disposing);
        }

        protected void OnOpcUaMissingSequenceNumber(object sender, MissingSequenceNumberEventArgs e) {
            // The handlers cast sender directly, so they expect to be raised only by an
            // IOpcSubscription.
            IOpcSubscription subscription = (IOpcSubscription)sender;
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Subscription missing sequence number. Id: {subscription.SubscriptionId} ");
        }
        /// <summary>
        /// Logs the status codes and which monitored items could not be mapped or were removed when
        /// the subscription was recreated.
        /// </summary>
        protected void OnOpcUaSubscriptionRecreated(object sender, SubscriptionRecreatedEventArgs e) {
            IOpcSubscription subscription = (IOpcSubscription)sender;
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Subscription recreated. Id: {subscription.SubscriptionId} StatusCodes: " + string.Join(";", e.StatusCodes) +
                                                            " NotMappedMonitoredItems: " + string.Join(";", e.NotMappedMonitoredItems.Select(d => d.NodeId)) +
                                                            " RemovedMonitoredItems: " + string.Join(";", e.RemovedMonitoredItems.Select(d => d.NodeId)));
        }

        /// <summary>
        /// Logs the old and new status together with the error message.
        /// </summary>
        protected void OnOpcUaSubscriptionStatusChanged(object sender, SubscriptionStatusChangedEventArgs e) {
            IOpcSubscription subscription = (IOpcSubscription)sender;

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Subscription status changed. Id: {subscription.SubscriptionId} " +
                                                            $"Error: {e.Error.Message} Old: {e.OldStatus} Current: {e.CurrentStatus}");
        }

        #endregion
    }
}
