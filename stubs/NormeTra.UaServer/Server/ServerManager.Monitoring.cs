// Stand-in for the OPC UA server SDK (NormeTra.UaServer): monitoring requests (validation, dispatch to the IO managers) and event reports of the server manager.
using System;
using System.Collections.Generic;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager
    {
        private const double MinimumSamplingInterval = 50;
        private const uint MaxQueueSize = 1000;

        /// Checks attribute, sampling interval, queue size and filter of a data monitoring request and returns the revised values.
        public DataMonitoringResult ValidateDataMonitoringRequest(RequestContext context, NodeAttributeHandle nodeHandle, ReadValueId itemToMonitor, MonitoringParameters requestedParameters, NodeMetadata metadata)
        {
            if (requestedParameters == null)
            {
                return new DataMonitoringResult { StatusCode = StatusCodes.BadInvalidArgument };
            }

            uint attributeId = itemToMonitor?.AttributeId ?? nodeHandle?.AttributeId ?? Attributes.Value;
            if (!Attributes.IsValid(attributeId))
            {
                return new DataMonitoringResult { StatusCode = StatusCodes.BadAttributeIdInvalid };
            }

            if (metadata != null && attributeId == Attributes.Value && metadata.NodeClass != NodeClass.Variable && metadata.NodeClass != NodeClass.VariableType && metadata.NodeClass != NodeClass.Unspecified)
            {
                return new DataMonitoringResult { StatusCode = StatusCodes.BadAttributeIdInvalid };
            }

            object filter = requestedParameters.Filter?.Body;
            if (filter != null && !(filter is DataChangeFilter))
            {
                return new DataMonitoringResult { StatusCode = ServerStatusCodes.BadMonitoredItemFilterUnsupported };
            }

            if (filter != null && attributeId != Attributes.Value)
            {
                return new DataMonitoringResult { StatusCode = ServerStatusCodes.BadFilterNotAllowed };
            }

            double samplingInterval = requestedParameters.SamplingInterval;
            // Any requested interval under 50 ms becomes 50 ms here, including -1 and 0. The OPC
            // UA specification gives these two values their own meanings: -1 means the
            // subscription's publishing interval and 0 means the fastest practical rate. So the
            // revised value here never follows the subscription.
            if (samplingInterval < MinimumSamplingInterval)
            {
                samplingInterval = MinimumSamplingInterval;
            }

            uint queueSize = requestedParameters.QueueSize == 0 ? 1 : Math.Min(requestedParameters.QueueSize, MaxQueueSize);
            return new DataMonitoringResult { StatusCode = StatusCodes.Good, RevisedSamplingInterval = samplingInterval, RevisedQueueSize = queueSize };
        }

        /// Reports the event to the event items of every node manager whose notifier reaches the event's source.
        public void ReportEvent(GenericEvent e)
        {
            ReportEvent(e?.SourceNode ?? WellKnownIds.Server, e);
        }

        public void ReportEvent(NodeId notifierId, GenericEvent e)
        {
            if (e == null)
            {
                return;
            }

            foreach (INodeManager manager in NodeManagers)
            {
                (manager as BaseNodeManager)?.DeliverEvent(notifierId, e);
            }
        }

        /// Starts one data monitored item through the IO manager of its node (used by subscriptions and the internal client).
        internal MonitoredItemCreateResult DispatchStartDataMonitoring(RequestContext context, uint monitoredItemId, MonitoredItemCreateRequest request, DataChangeEventHandler callback)
        {
            MonitoredItemHandle itemHandle;
            return DispatchStartDataMonitoring(context, monitoredItemId, request, callback, out itemHandle);
        }

        internal MonitoredItemCreateResult DispatchStartDataMonitoring(RequestContext context, uint monitoredItemId, MonitoredItemCreateRequest request, DataChangeEventHandler callback, out MonitoredItemHandle itemHandle)
        {
            itemHandle = null;
            NodeId nodeId = request?.ItemToMonitor?.NodeId;
            INodeManager nodeManager = NodeId.IsNull(nodeId) ? null : RootNodeManager?.FindNodeManager(nodeId.NamespaceIndex);
            if (nodeManager == null)
            {
                return new MonitoredItemCreateResult { StatusCode = StatusCodes.BadNodeIdUnknown };
            }

            NodeAttributeHandle nodeHandle = null;
            StatusCode error = Guard(() => nodeManager.GetNodeHandle(context, nodeId, request.ItemToMonitor.AttributeId, out nodeHandle));
            if (StatusCode.IsBad(error) || nodeHandle?.IOManager == null)
            {
                return new MonitoredItemCreateResult { StatusCode = StatusCode.IsBad(error) ? error : StatusCodes.BadNodeIdUnknown };
            }

            IIOManager ioManager = nodeHandle.IOManager;
            MonitoredItemCreateResult result = null;
            MonitoredItemHandle createdHandle = null;
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            StartDataMonitoringCompleteEventHandler complete = (operation, data, handle, monitoringResult, doNotBlock) =>
            {
                createdHandle = handle;
                result = new MonitoredItemCreateResult
                {
                    StatusCode = monitoringResult?.StatusCode ?? StatusCodes.BadInternalError,
                    MonitoredItemId = monitoredItemId,
                    RevisedSamplingInterval = monitoringResult?.RevisedSamplingInterval ?? 0,
                    RevisedQueueSize = monitoringResult?.RevisedQueueSize ?? 0,
                    FilterResult = monitoringResult?.FilterResult
                };
                done.Set();
            };

            TransactionHandle transaction;
            error = ioManager.BeginDataTransaction(context, 1, 0, TimestampsToReturn.Both, TransactionType.AddMonitoredItem, complete, null, out transaction);
            if (StatusCode.IsBad(error))
            {
                return new MonitoredItemCreateResult { StatusCode = error };
            }

            NodeAttributeOperationHandle operationHandle = new NodeAttributeOperationHandle { IOManager = ioManager, NodeHandle = nodeHandle, Transaction = transaction };
            error = Guard(() => ioManager.BeginStartDataMonitoring(operationHandle, monitoredItemId, request, callback));
            if (StatusCode.IsBad(error))
            {
                ioManager.FinishDataTransaction(transaction);
                return new MonitoredItemCreateResult { StatusCode = error };
            }

            ioManager.FinishDataTransaction(transaction);
            if (!done.Wait(OperationTimeout))
            {
                return new MonitoredItemCreateResult { StatusCode = StatusCodes.BadTimeout };
            }

            itemHandle = createdHandle;
            return result;
        }

        /// Starts an event monitored item on the notifier through the node manager that owns it.
        internal MonitoredItemCreateResult DispatchStartEventMonitoring(RequestContext context, uint monitoredItemId, MonitoredItemCreateRequest request, EventNotificationEventHandler callback, out NotifierHandle notifierHandle)
        {
            notifierHandle = null;
            NodeId nodeId = request.ItemToMonitor.NodeId;
            INodeManager nodeManager = NodeId.IsNull(nodeId) ? null : RootNodeManager?.FindNodeManager(nodeId.NamespaceIndex);
            NotifierHandle handle = null;
            StatusCode error = nodeManager == null ? StatusCodes.BadNodeIdUnknown : Guard(() => nodeManager.GetNotifierHandle(context, nodeId, out handle));
            BaseNodeManager owner = handle?.NodeManager as BaseNodeManager;
            if (StatusCode.IsBad(error) || owner == null)
            {
                return new MonitoredItemCreateResult { StatusCode = StatusCode.IsBad(error) ? error : StatusCodes.BadNodeIdUnknown };
            }

            EventMonitoringResult result;
            try
            {
                result = owner.DispatchStartEventMonitoring(context, handle, monitoredItemId, request, callback) ?? new EventMonitoringResult { StatusCode = StatusCodes.BadInternalError };
            }
            catch (Exception e)
            {
                result = new EventMonitoringResult { StatusCode = e is StatusException se ? se.StatusCode : new StatusCode(e, StatusCodes.BadInternalError, e.Message) };
            }

            notifierHandle = handle;
            return new MonitoredItemCreateResult { StatusCode = result.StatusCode, MonitoredItemId = monitoredItemId, RevisedQueueSize = result.RevisedQueueSize, FilterResult = result.FilterResult };
        }

        /// Modifies, sets the monitoring mode of or stops a data monitored item through the IO manager that created it.
        internal DataMonitoringResult DispatchItemOperation(RequestContext context, MonitoredItemHandle itemHandle, TransactionType transactionType, Func<IIOManager, MonitoredItemOperationHandle, StatusCode> begin)
        {
            IIOManager ioManager = itemHandle?.NodeHandle?.IOManager;
            if (ioManager == null)
            {
                return new DataMonitoringResult { StatusCode = StatusCodes.BadMonitoredItemIdInvalid };
            }

            DataMonitoringResult result = new DataMonitoringResult { StatusCode = StatusCodes.BadTimeout };
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            Action<DataMonitoringResult> complete = r => { result = r ?? new DataMonitoringResult { StatusCode = StatusCodes.BadInternalError }; done.Set(); };
            Delegate callback = transactionType == TransactionType.ModifyMonitoredItem ? new ModifyDataMonitoringCompleteEventHandler((operation, data, r, doNotBlock) => complete(r))
                : transactionType == TransactionType.SetMonitoringMode ? new SetMonitoringModeCompleteEventHandler((operation, data, status, doNotBlock) => complete(new DataMonitoringResult { StatusCode = status }))
                : (Delegate)new StopMonitoringCompleteEventHandler((operation, data, status, doNotBlock) => complete(new DataMonitoringResult { StatusCode = status }));

            TransactionHandle transaction;
            StatusCode error = ioManager.BeginDataTransaction(context, 1, 0, TimestampsToReturn.Neither, transactionType, callback, null, out transaction);
            if (StatusCode.IsGood(error))
            {
                error = Guard(() => begin(ioManager, new MonitoredItemOperationHandle { IOManager = ioManager, ItemHandle = itemHandle, Transaction = transaction }));
                ioManager.FinishDataTransaction(transaction);
            }

            if (StatusCode.IsBad(error))
            {
                return new DataMonitoringResult { StatusCode = error };
            }

            done.Wait(OperationTimeout);
            return result;
        }
    }
}
