/*
 * Routes OPC UA reads, writes and monitored-item requests for variable nodes to the data accessor
 * stored as user data on each node handle, falling back to the base node manager when a node has
 * none. Polled variables are sampled through the injected sampling manager, while event-driven
 * variables handle monitoring themselves. Before any monitoring starts or changes,
 * RealSamplingInterval raises the requested sampling interval to a per-user floor and has the
 * server validate the request. Registered condition-refresh sources share one locked set that is
 * filled through Register, walked on each ConditionRefresh and emptied on Dispose. Startup throws
 * unless the manager reports itself initialized.
 */
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.UserAccess;
using System;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
    public abstract class DataSourceNodeMangerBase : NodeMangerParameterBase
    {
        /// <summary>
        /// Holds the condition-refresh sources, and doubles as the lock object for every read or
        /// change of itself; as a set, a source registered twice is still refreshed only once.
        /// </summary>
        private readonly HashSet<IConditionRefresh> conditionRefreshSources = new HashSet<IConditionRefresh>();

        /// <summary>
        /// Both managers are checked for null here, so later methods use them without checks; the
        /// server and configuration are checked, if at all, by the base constructor.
        /// </summary>
        protected DataSourceNodeMangerBase(NormeTra.UaServer.ServerManager server, ITelbeliaUserAccessManager userAccessManager, ISamplingManager samplingManager, TelbeliaComponentConfig configuration)
                : base(server, configuration)
        {
            UserAccessManager = userAccessManager ?? throw new ArgumentNullException(nameof(userAccessManager));
            SamplingManager = samplingManager ?? throw new ArgumentNullException(nameof(samplingManager));
        }

        public ITelbeliaUserAccessManager UserAccessManager { get; }

        /// <summary>
        /// Drives sampling for every monitored item whose accessor reports UpdateType.Polling.
        /// </summary>
        private ISamplingManager SamplingManager { get; }

        /// <summary>
        /// Only logs and then always delegates to the base, so the transaction itself is unaffected
        /// by anything computed here.
        /// </summary>
        public override StatusCode BeginDataTransaction(RequestContext context, uint totalItemCountHint, double maxAge, TimestampsToReturn timestampsToReturn, TransactionType transactionType, Delegate callback, object callbackData, out TransactionHandle handle)
        {
            // Gives an empty id when there is no session or its identifier is not a Guid.
            var sessionId = context.Session?.Id?.Identifier is Guid guid ? guid.ToString() : string.Empty;
            var sessionName = context.Session?.SessionName;
            var sessionInfo = context.Session?.SessionDiagnostics?.SessionDiagnostics;
            var clientApplication = sessionInfo?.ClientDescription?.ApplicationName?.Text ?? "";

            switch (transactionType)
            {
                case TransactionType.AddMonitoredItem:
                    // Monitored-item changes from the client application named in this literal are
                    // not logged at all; the comparison is exact and case-sensitive, and a missing
                    // application name compares as "".
                    if (!clientApplication.Equals("OpcUaPublisherService", StringComparison.InvariantCulture))
                        if (sessionName is null)
                            LandaliaLogger.Debug("internal client subscription add");
                        else
                            LandaliaLogger.Info($"{nameof(DataSourceNodeMangerBase)} {totalItemCountHint} monitoredItems added to subscription in session {sessionName}, " +
                                            $"sessionID: {sessionId} of client {clientApplication}");
                    break;
                case TransactionType.RemoveMonitoredItem:
                    if (!clientApplication.Equals("OpcUaPublisherService", StringComparison.InvariantCulture))
                        if (sessionName is null)
                            LandaliaLogger.Debug("internal client subscription delete");
                        else
                            LandaliaLogger.Info($"{nameof(DataSourceNodeMangerBase)} {totalItemCountHint} monitoredItems deleted from subscription in session {sessionName}, " +
                                            $"sessionID: {sessionId} of client {clientApplication}");
                    break;
            }

            return base.BeginDataTransaction(context, totalItemCountHint, maxAge, timestampsToReturn, transactionType, callback, callbackData, out handle);
        }

        /// <summary>
        /// Safe to call from several threads because each call takes the set's lock.
        /// </summary>
        public void Register(IConditionRefresh conditionRefreshSource)
        {
            lock (conditionRefreshSources)
                if (!conditionRefreshSources.Contains(conditionRefreshSource))
                    conditionRefreshSources.Add(conditionRefreshSource);
        }

        /// <summary>
        /// The base refresh runs first, then each registered source under the lock, so Register and
        /// UnRegister from other threads wait until every source has been refreshed.
        /// </summary>
        public override void ConditionRefresh(RequestContext context, NodeId notifierId, MonitoredItemHandle itemHandle, EventNotificationEventHandler callback)
        {
            base.ConditionRefresh(context, notifierId, itemHandle, callback);

            lock (conditionRefreshSources)
                foreach (IConditionRefresh source in conditionRefreshSources)
                    source.ConditionRefresh(context, notifierId, itemHandle, callback);
        }

        public override void Startup()
        {
            // The cast reaches an explicitly implemented interface member, so this check can't be
            // made through the class's own public surface.
            if (!((IInitializeNodeManager)this).IsInitialized)
                throw new InvalidOperationException("The node manager is not properly initialized !");
            
            LandaliaLogger.ProgramFlow($"=> {nameof(DataSourceNodeMangerBase)} '{GetType().Name}' Startup for Namespace '{Configuration?.NamespaceUri}' - {Guid}");
            base.Startup();
            LandaliaLogger.ProgramFlow($"<= {nameof(DataSourceNodeMangerBase)} '{GetType().Name}' Startup for Namespace '{DefaultNamespaceUri}' - {Guid}");
        }

        /// <summary>
        /// Returns false when the source was not registered.
        /// </summary>
        public bool UnRegister(IConditionRefresh conditionRefreshSource)
        {
            lock (conditionRefreshSources)
                return conditionRefreshSources.Remove(conditionRefreshSource);
        }

        protected override void Dispose(bool disposing)
        {
            // Makes a second Dispose a no-op, so the logs and the base dispose run once.
            if (IsDisposed) return;

            LandaliaLogger.ProgramFlow($"=> {nameof(DataSourceNodeMangerBase)} '{GetType().Name}' Dispose for Namespace {DefaultNamespaceUri} - {Guid}");

            // The sources are cleared only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                lock (conditionRefreshSources)
                    conditionRefreshSources.Clear();
            }

            base.Dispose(disposing);

            LandaliaLogger.ProgramFlow($"<= {nameof(DataSourceNodeMangerBase)} '{GetType().Name}' Dispose for Namespace {DefaultNamespaceUri} - {Guid}");
        }

        /// <summary>
        /// Checks read permission first, then clamps and validates the new sampling interval before
        /// telling the polling or event side about the change. For nodes without an accessor the
        /// base is called, but settings.RequestedParameters has already been raised to the floor by
        /// then.
        /// </summary>
        protected override DataMonitoringResult ModifyDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings)
        {
            if (!HasAccess(context, itemHandle.NodeHandle, UserAccessMask.CurrentRead))
                return new DataMonitoringResult { StatusCode = StatusCodes.BadUserAccessDenied };

            var accessor = ((HandleBase)itemHandle.NodeHandle).UserData as IVariableAccess;
            var result = RealSamplingInterval(context, itemHandle, accessor, settings.RequestedParameters);

            if (result.StatusCode.IsBad())
                return result;

            // The Polling and Event cases both end up returning the validated result; only the
            // default case lets the base build the result.
            switch (accessor?.UpdateType)
            {
                case UpdateType.Polling:
                    SamplingManager.ModifyMonitoring(itemHandle, settings);
                    return result;

                case UpdateType.Event:
                    accessor.ModifyMonitoring(itemHandle, settings);
                    break;

                default:
                    return base.ModifyDataMonitoring(context, itemHandle, settings);
            }

            return result;
        }

        /// <summary>
        /// Each operation is answered through the transaction callback, including failures, so one
        /// failing node never stops the others in the batch.
        /// </summary>
        protected override void Read(RequestContext context, TransactionHandle transaction, IList<NodeAttributeOperationHandle> operationHandles, IList<ReadValueId> settings)
        {
            for (int i = 0; i < operationHandles.Count; i++)
            {
                try
                {
                    var handle = operationHandles[i];

                    var itemToRead = settings[i];

                    DataValue value = null;

                    var variableAccess = ((HandleBase)handle.NodeHandle).UserData as IVariableAccess;
                    if (variableAccess != null)
                        value = HasAccess(context, handle.NodeHandle, UserAccessMask.CurrentRead) ?
                                                    variableAccess.ReadAsync(null, TimeSpan.FromMilliseconds(variableAccess.MinimumSamplingInterval.TotalMilliseconds * 5d)).Result.DataValue :
                                                    new DataValue(StatusCodes.BadUserAccessDenied);

                    // Covers both a node with no accessor and an accessor returning no value.
                    if (value == null)
                        value = new DataValue(StatusCodes.BadInternalError);

                    // Index range and encoding are applied only when the client asked for either,
                    // so a plain read returns the value untouched.
                    if (itemToRead.IndexRange?.Length > 0 ||
                        !QualifiedName.IsNull(itemToRead.DataEncoding))
                    {
                        value = ApplyIndexRangeAndEncoding(handle.NodeHandle, value,
                            itemToRead.IndexRange, itemToRead.DataEncoding);
                    }


                    transaction.Callback(handle, transaction.CallbackData, value, false);
                }
                catch (StatusException exception)
                {
                    transaction.Callback(operationHandles[i], transaction.CallbackData,
                        new DataValue(exception.StatusCode), false);
                }
                catch (AggregateException exception)
                {
                    if (exception.InnerExceptions.Count == 1)
                    {
                        if (exception.InnerExceptions[0] is StatusException statusException)
                        {
                            transaction.Callback(operationHandles[i], transaction.CallbackData,
                                new DataValue(statusException.StatusCode), false);
                            continue;
                        }
                    }
                    // Anything else is logged and reported as BadUnexpectedError.
                    LandaliaLogger.Warning(exception, $"Failed to read variable {operationHandles[i].NodeId}.");
                    transaction.Callback(operationHandles[i], transaction.CallbackData,
                        new DataValue(StatusCodes.BadUnexpectedError), false);
                }
                catch (Exception exception)
                {
                    LandaliaLogger.Warning(exception, $"Failed to read variable {operationHandles[i].NodeId}.");
                    transaction.Callback(operationHandles[i], transaction.CallbackData,
                        new DataValue(StatusCodes.BadUnexpectedError), false);
                }
            }
        }

        /// <summary>
        /// Switches the mode on whichever side owns the item's sampling: the sampling manager for
        /// polled variables, the accessor for event-driven ones, otherwise the base.
        /// </summary>
        protected override StatusCode? SetDataMonitoringMode(RequestContext context, MonitoredItemHandle itemHandle, MonitoringMode monitoringMode, MonitoringParameters parameters)
        {
            var accessor = ((HandleBase)itemHandle.NodeHandle).UserData as IVariableAccess;

            return  accessor?.UpdateType switch
            {
                UpdateType.Polling =>               SamplingManager.SetMonitoringMode(itemHandle, monitoringMode),
                UpdateType.Event =>                 accessor.SetMonitoringMode(itemHandle, monitoringMode),
                _ =>                                base.SetDataMonitoringMode(context, itemHandle, monitoringMode, parameters)
            };
        }

        /// <summary>
        /// Runs the same checks as ModifyDataMonitoring, plus a null-handle check, and passes the
        /// item to monitor so the server can validate it too. Sampling is started only after
        /// validation succeeds.
        /// </summary>
        protected override DataMonitoringResult StartDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
        {
            if (itemHandle is null)
                return new DataMonitoringResult { StatusCode = StatusCodes.BadInvalidArgument };

            if (!HasAccess(context, itemHandle.NodeHandle, UserAccessMask.CurrentRead))
                return new DataMonitoringResult { StatusCode = StatusCodes.BadUserAccessDenied };

            var accessor = ((HandleBase)itemHandle.NodeHandle).UserData as IVariableAccess;
            var result = RealSamplingInterval(context, itemHandle, accessor, settings.RequestedParameters, settings.ItemToMonitor);

            if (result.StatusCode.IsBad())
            {
                LandaliaLogger.Warning("ValidateDataMonitoringRequest failed." + result.StatusCode.ToString());
                return result;
            }

            switch (accessor?.UpdateType)
            {
                case UpdateType.Polling:
                    SamplingManager.StartMonitoring(itemHandle, settings, callback);
                    return result;
                case UpdateType.Event:
                    accessor.StartMonitoring(itemHandle, settings, callback);
                    return result;

                default:
                    return base.StartDataMonitoring(context, itemHandle, settings, callback);
            }
        }


        /// <summary>
        /// For notifiers bound to an EventBinding, starts the binding's log watcher with this
        /// manager and the notifier's node id, then lets the base create the event monitored item
        /// in either case.
        /// </summary>
        protected override EventMonitoringResult StartEventMonitoring(RequestContext context, NotifierHandle notifierHandle, uint monitoredItemId, MonitoredItemCreateRequest settings, EventNotificationEventHandler callback)
        {
            var notifier = (HandleBase)notifierHandle;
            notifier.NodeManager.GetNodeHandle(context, notifier.NodeId, monitoredItemId, out var _);

            var eventBinding = notifier.NodeData as EventBinding;
            if (eventBinding is null)
                return base.StartEventMonitoring(context, notifierHandle, monitoredItemId, settings, callback);

            eventBinding.EventDataInfo.EventAccessor.StartLogWatcher(this, notifier.NodeId);

            return base.StartEventMonitoring(context, notifierHandle, monitoredItemId, settings, callback);
        }

        /// <summary>
        /// Polled and event-driven variables report Good once monitoring is stopped; nodes without
        /// an accessor go to the base.
        /// </summary>
        protected override StatusCode? StopDataMonitoring(RequestContext context, MonitoredItemHandle monitoredItemHandle)
        {
            var accessor = monitoredItemHandle?.NodeHandle.UserData as IVariableAccess;

            switch (accessor?.UpdateType)
            {
                case UpdateType.Polling:
                    SamplingManager.StopMonitoring(monitoredItemHandle);
                    return (StatusCode?)StatusCodes.Good;

                case UpdateType.Event:
                    accessor.StopMonitoring(monitoredItemHandle);
                    return (StatusCode?)StatusCodes.Good;

                default:
                    return base.StopDataMonitoring(context, monitoredItemHandle);
            }
        }

        protected override StatusCode? StopEventMonitoring(RequestContext context, MonitoredItemOperationHandle itemHandle)
        {
            // Stops the log watcher only when the notifier carries an EventBinding.
            if (itemHandle?.NotifierHandle?.NodeData is EventBinding eventBinding)
                eventBinding.EventDataInfo.EventAccessor.StopLogWatcher();

            return base.StopEventMonitoring(context, itemHandle);
        }

        /// <summary>
        /// The checks run in a fixed order: the variable's own access level (BadNotWritable), then
        /// the user's write permission (BadUserAccessDenied), then the index range. A failure
        /// returns that status before anything is written.
        /// </summary>
        protected override StatusCode? Write(RequestContext context, NodeAttributeHandle nodeHandle, string indexRange, DataValue value)
        {
            var variableAccess = ((HandleBase)nodeHandle).UserData as IVariableAccess;
            if (variableAccess is null)
                return base.Write(context, nodeHandle, indexRange, value);

            if (!variableAccess.AccessLevel.HasFlag(TorteRen.Framework.DataInfo.AccessLevels.CurrentWrite))
                return StatusCodes.BadNotWritable;

            if (!HasAccess(context, nodeHandle, UserAccessMask.CurrentWrite))
                return StatusCodes.BadUserAccessDenied;

            var codesStatus = NumericRange.Validate(indexRange, out var range);
            if (codesStatus.IsBad())
                return codesStatus;

            // Only the wrapped value is passed on, so any status or timestamps sent by the client
            // are dropped; the call blocks until the accessor's write finishes.
            return variableAccess.WriteAsync(new DataValue(value.WrappedValue), range, null).Result;
        }

        /// <summary>
        /// Returns the lowest sampling interval in milliseconds allowed for this user and node.
        /// Per-node access info wins; with only default access info the floor is 0, which leaves
        /// the client's value as it is. Without either, it logs a warning and uses the node's own
        /// minimum.
        /// </summary>
        private double ComputeSamplingInterval(RequestContext context, VariableNode variableNode)
        {
            if (variableNode.Permissions is ITelbeliaNodeAccessInfo)
                return UserAccessManager.BestAllowedSampleRate(context, variableNode);

            if (DefaultPermissions is ITelbeliaNodeAccessInfo)
                return 0;

            LandaliaLogger.Warning($"No AccessInfo defined for node {variableNode.NodeId}");

            return variableNode.MinimumSamplingInterval;
        }

        /// <summary>
        /// Looks for a VariableNode first behind the browse handle, then behind the node handle;
        /// failing both, it asks the user access manager via the accessor, or uses 5000 ms when
        /// there is no accessor.
        /// </summary>
        private DataMonitoringResult RealSamplingInterval(RequestContext context, MonitoredItemHandle itemHandle, IVariableAccess variableAccess, MonitoringParameters requestedParameters, ReadValueId itemToMonitor = null)
        {
            double requestedSamplingInterval;

            if (itemHandle.NodeHandle.BrowseHandle is HandleBase handle && handle.UserData is VariableNode variableNode)
            {
                requestedSamplingInterval = ComputeSamplingInterval(context, variableNode);
            }
            else if (itemHandle.NodeHandle is HandleBase handle1 && handle1.UserData is VariableNode variableNode1)
            {
                requestedSamplingInterval = ComputeSamplingInterval(context, variableNode1);
            }
            else
            {
                if (variableAccess is not null)
                    requestedSamplingInterval = UserAccessManager.BestAllowedSampleRate(context, itemHandle.NodeId, variableAccess);
                else
                    requestedSamplingInterval = 5000;
            }

            // Raises the requested interval to the floor and writes it back into the caller's
            // parameters; for example, a 500 ms floor turns a 100 ms request into 500 and leaves a
            // 1000 ms request at 1000.
            requestedParameters.SamplingInterval = Math.Max(requestedSamplingInterval, requestedParameters.SamplingInterval);

            var requestResult = Server.ValidateDataMonitoringRequest(context, itemHandle.NodeHandle, itemToMonitor, requestedParameters, itemHandle.UserData as NodeMetadata);

            if (requestResult.StatusCode.IsBad())
                LandaliaLogger.Warning($"{nameof(Server.ValidateDataMonitoringRequest)} failed with StatusCode {requestResult.StatusCode} " +
                                   $"AttributeId: {itemHandle.NodeHandle.AttributeId}  " +
                                   $"NodeId: {itemToMonitor?.NodeId} " +
                                   $"RequestedSamplingInterval{requestedParameters.SamplingInterval}  " +
                                   $"samplingInterval: {requestedSamplingInterval}  " +
                                   $"BrowseName: {(itemHandle.UserData as NodeMetadata)?.BrowseName?.Name}");
            // A bad status is logged above but still returned, so callers decide whether to abort.
            return requestResult;
        }
    }
}
