// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager's data monitoring (monitoring transactions, sampling of in-memory and model-linked values, data change reports).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        private readonly Dictionary<uint, SampledItem> m_sampledItems = new Dictionary<uint, SampledItem>();

        private class SampledItem
        {
            public MonitoredItemHandle Handle;
            public DataChangeEventHandler Callback;
            public RequestContext Context;
            public ReadValueId ItemToMonitor;
            public MonitoringMode MonitoringMode;
            public DataChangeTrigger Trigger = DataChangeTrigger.StatusValue;
            public DataValue LastValue;
            public Timer Timer;
        }

        private class MonitoringOperation
        {
            public NodeAttributeOperationHandle NodeOperation;
            public MonitoredItemOperationHandle ItemOperation;
            public uint MonitoredItemId;
            public object Settings;
            public DataChangeEventHandler Callback;
            public MonitoringMode MonitoringMode;
        }

        public virtual StatusCode BeginStartDataMonitoring(NodeAttributeOperationHandle operationHandle, uint monitoredItemId, MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
        {
            return EnqueueMonitoring(operationHandle?.Transaction, new MonitoringOperation { NodeOperation = operationHandle, MonitoredItemId = monitoredItemId, Settings = settings, Callback = callback });
        }

        public virtual StatusCode BeginModifyDataMonitoring(MonitoredItemOperationHandle operationHandle, MonitoredItemModifyRequest settings)
        {
            return EnqueueMonitoring(operationHandle?.Transaction, new MonitoringOperation { ItemOperation = operationHandle, Settings = settings });
        }

        public virtual StatusCode BeginStopDataMonitoring(MonitoredItemOperationHandle operationHandle)
        {
            return EnqueueMonitoring(operationHandle?.Transaction, new MonitoringOperation { ItemOperation = operationHandle });
        }

        public virtual StatusCode BeginSetDataMonitoringMode(MonitoredItemOperationHandle operationHandle, MonitoringMode monitoringMode, MonitoringParameters parameters)
        {
            return EnqueueMonitoring(operationHandle?.Transaction, new MonitoringOperation { ItemOperation = operationHandle, Settings = parameters, MonitoringMode = monitoringMode });
        }

        /// Starts sampling the attribute (value changes are reported through the callback); the default samples in-memory and model-linked values.
        protected virtual DataMonitoringResult StartDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
        {
            DataMonitoringResult result = Server.ValidateDataMonitoringRequest(context, itemHandle.NodeHandle, settings.ItemToMonitor, settings.RequestedParameters, itemHandle.UserData as NodeMetadata);
            if (StatusCode.IsBad(result.StatusCode))
            {
                return result;
            }

            SampledItem item = new SampledItem
            {
                Handle = itemHandle,
                Callback = callback,
                Context = context,
                ItemToMonitor = settings.ItemToMonitor,
                MonitoringMode = settings.MonitoringMode
            };

            DataChangeFilter filter = settings.RequestedParameters?.Filter?.Body as DataChangeFilter;
            if (filter != null)
            {
                item.Trigger = filter.Trigger;
            }

            lock (m_sampledItems)
            {
                m_sampledItems[itemHandle.MonitoredItemId] = item;
            }

            double interval = Math.Max(result.RevisedSamplingInterval, GetMinimumSamplingInterval(itemHandle.NodeId));
            result.RevisedSamplingInterval = interval;
            item.Timer = new Timer(_ => Sample(item), null, 0, (int)Math.Max(interval, 50));
            return result;
        }

        protected virtual DataMonitoringResult ModifyDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings)
        {
            SampledItem item = FindSampledItem(itemHandle);
            if (item == null)
            {
                return new DataMonitoringResult { StatusCode = StatusCodes.BadMonitoredItemIdInvalid };
            }

            DataMonitoringResult result = Server.ValidateDataMonitoringRequest(context, itemHandle.NodeHandle, item.ItemToMonitor, settings.RequestedParameters, itemHandle.UserData as NodeMetadata);
            if (StatusCode.IsBad(result.StatusCode))
            {
                return result;
            }

            DataChangeFilter filter = settings.RequestedParameters?.Filter?.Body as DataChangeFilter;
            item.Trigger = filter?.Trigger ?? DataChangeTrigger.StatusValue;
            double interval = Math.Max(result.RevisedSamplingInterval, GetMinimumSamplingInterval(itemHandle.NodeId));
            result.RevisedSamplingInterval = interval;
            item.Timer?.Change(0, (int)Math.Max(interval, 50));
            return result;
        }

        protected virtual StatusCode? SetDataMonitoringMode(RequestContext context, MonitoredItemHandle itemHandle, MonitoringMode monitoringMode, MonitoringParameters parameters)
        {
            SampledItem item = FindSampledItem(itemHandle);
            if (item == null)
            {
                return StatusCodes.BadMonitoredItemIdInvalid;
            }

            bool wasDisabled = item.MonitoringMode == MonitoringMode.Disabled;
            item.MonitoringMode = monitoringMode;
            if (wasDisabled && monitoringMode != MonitoringMode.Disabled)
            {
                item.LastValue = null;
                Sample(item);
            }
            return StatusCodes.Good;
        }

        protected virtual StatusCode? StopDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle)
        {
            SampledItem item;
            lock (m_sampledItems)
            {
                if (itemHandle == null || !m_sampledItems.TryGetValue(itemHandle.MonitoredItemId, out item))
                {
                    return StatusCodes.BadMonitoredItemIdInvalid;
                }
                m_sampledItems.Remove(itemHandle.MonitoredItemId);
            }

            item.Timer?.Dispose();
            return StatusCodes.Good;
        }

        /// Reads the value again and reports it to every item monitoring the node.
        public void ReportDataChanges(RequestContext context, NodeAttributeHandle nodeHandle)
        {
            if (nodeHandle != null)
            {
                NotifyValueChanged(nodeHandle.NodeId);
            }
        }

        internal void NotifyValueChanged(NodeId nodeId)
        {
            List<SampledItem> items;
            lock (m_sampledItems)
            {
                items = m_sampledItems.Values.Where(i => i.Handle.NodeId == nodeId).ToList();
            }

            foreach (SampledItem item in items)
            {
                Sample(item);
            }
        }

        private void Sample(SampledItem item)
        {
            if (item.MonitoringMode == MonitoringMode.Disabled)
            {
                return;
            }

            DataValue value;
            try
            {
                value = SampleValue(item);
            }
            catch (Exception e)
            {
                value = new DataValue(new StatusCode(e, StatusCodes.BadInternalError, e.Message));
            }

            lock (item)
            {
                if (item.LastValue != null && !HasChanged(item.LastValue, value, item.Trigger))
                {
                    return;
                }

                item.LastValue = value;
            }

            try
            {
                item.Callback?.Invoke(item.Context, item.Handle, value, false);
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error reporting a data change.");
            }
        }

        /// Values of configured variables come through the node manager's Read (as for a client read), others from the node or model.
        private DataValue SampleValue(SampledItem item)
        {
            bool configured;
            GetVariableConfiguration(item.Handle.NodeId, out configured);
            if (!configured || item.ItemToMonitor.AttributeId != Attributes.Value)
            {
                return ReadAttributeValue(item.Context, item.Handle.NodeHandle, item.ItemToMonitor);
            }

            DataValue result = null;
            ReadCompleteEventHandler callback = (operation, data, value, doNotBlock) => result = value;
            DataTransactionHandle transaction = new DataTransactionHandle(item.Context, TransactionType.Read, callback, null) { ExpectedItemCount = 1, TimestampsToReturn = TimestampsToReturn.Both };
            NodeAttributeOperationHandle operationHandle = new NodeAttributeOperationHandle { IOManager = this, NodeHandle = item.Handle.NodeHandle, Transaction = transaction };
            Read(item.Context, transaction, new[] { operationHandle }, new[] { item.ItemToMonitor });
            transaction.Done = true;
            return result ?? new DataValue(StatusCodes.BadWaitingForInitialData);
        }

        internal static bool HasChanged(DataValue last, DataValue current, DataChangeTrigger trigger)
        {
            if (last.StatusCode != current.StatusCode)
            {
                return true;
            }

            if (trigger == DataChangeTrigger.Status)
            {
                return false;
            }

            if (!TypeUtils.IsEqual(last.WrappedValue.Value, current.WrappedValue.Value))
            {
                return true;
            }

            return trigger == DataChangeTrigger.StatusValueTimestamp && last.SourceTimestamp != current.SourceTimestamp;
        }

        private SampledItem FindSampledItem(MonitoredItemHandle itemHandle)
        {
            if (itemHandle == null)
            {
                return null;
            }

            lock (m_sampledItems)
            {
                SampledItem item;
                return m_sampledItems.TryGetValue(itemHandle.MonitoredItemId, out item) ? item : null;
            }
        }

        private double GetMinimumSamplingInterval(NodeId nodeId)
        {
            ModelLink link = FindModelLink(nodeId);
            if (link != null)
            {
                return link.MinimumSamplingInterval;
            }

            return (FindInMemoryNode(nodeId) as VariableNode)?.MinimumSamplingInterval ?? 0;
        }

        private void StopMonitoringOfNode(NodeId nodeId)
        {
            List<SampledItem> items;
            lock (m_sampledItems)
            {
                items = m_sampledItems.Values.Where(i => i.Handle.NodeId == nodeId).ToList();
                foreach (SampledItem item in items)
                {
                    m_sampledItems.Remove(item.Handle.MonitoredItemId);
                }
            }

            foreach (SampledItem item in items)
            {
                item.Timer?.Dispose();
                item.Callback?.Invoke(item.Context, item.Handle, new DataValue(StatusCodes.BadNodeIdUnknown), false);
            }
        }

        private void StopAllMonitoring()
        {
            List<SampledItem> items;
            lock (m_sampledItems)
            {
                items = m_sampledItems.Values.ToList();
                m_sampledItems.Clear();
            }

            foreach (SampledItem item in items)
            {
                item.Timer?.Dispose();
            }
        }

        private StatusCode EnqueueMonitoring(TransactionHandle transaction, MonitoringOperation operation)
        {
            DataTransactionHandle handle = transaction as DataTransactionHandle;
            if (handle == null || handle.Done)
            {
                throw new ArgumentException("The operation handle does not belong to an open monitoring transaction.");
            }

            lock (handle)
            {
                handle.Settings.Add(operation);
            }
            return StatusCodes.Good;
        }

        private void FinishMonitoringTransaction(DataTransactionHandle transaction)
        {
            foreach (MonitoringOperation operation in transaction.Settings.OfType<MonitoringOperation>())
            {
                switch (transaction.TransactionType)
                {
                    case TransactionType.AddMonitoredItem:
                    {
                        MonitoredItemCreateRequest request = (MonitoredItemCreateRequest)operation.Settings;
                        MonitoredItemHandle itemHandle = new MonitoredItemHandle(operation.NodeOperation.NodeHandle, operation.MonitoredItemId);
                        Node node = operation.NodeOperation.NodeHandle.BrowseHandle?.UserData as Node;
                        if (node != null)
                        {
                            itemHandle.UserData = CreateMetadata(node);
                        }

                        DataMonitoringResult result = Guard(() => StartDataMonitoring(transaction.Context, itemHandle, request, operation.Callback));
                        ((StartDataMonitoringCompleteEventHandler)transaction.Callback)(operation.NodeOperation, transaction.CallbackData, itemHandle, result, false);
                        break;
                    }
                    case TransactionType.ModifyMonitoredItem:
                    {
                        DataMonitoringResult result = Guard(() => ModifyDataMonitoring(transaction.Context, operation.ItemOperation.ItemHandle, (MonitoredItemModifyRequest)operation.Settings));
                        ((ModifyDataMonitoringCompleteEventHandler)transaction.Callback)(operation.ItemOperation, transaction.CallbackData, result, false);
                        break;
                    }
                    case TransactionType.SetMonitoringMode:
                    {
                        StatusCode result = Guard(() => new DataMonitoringResult { StatusCode = SetDataMonitoringMode(transaction.Context, operation.ItemOperation.ItemHandle, operation.MonitoringMode, (MonitoringParameters)operation.Settings) ?? StatusCodes.Good }).StatusCode;
                        ((SetMonitoringModeCompleteEventHandler)transaction.Callback)(operation.ItemOperation, transaction.CallbackData, result, false);
                        break;
                    }
                    case TransactionType.RemoveMonitoredItem:
                    {
                        StatusCode result = Guard(() => new DataMonitoringResult { StatusCode = StopDataMonitoring(transaction.Context, operation.ItemOperation.ItemHandle) ?? StatusCodes.Good }).StatusCode;
                        ((StopMonitoringCompleteEventHandler)transaction.Callback)(operation.ItemOperation, transaction.CallbackData, result, false);
                        break;
                    }
                }
            }
        }

        private static DataMonitoringResult Guard(Func<DataMonitoringResult> operation)
        {
            try
            {
                return operation() ?? new DataMonitoringResult { StatusCode = StatusCodes.BadInternalError };
            }
            catch (StatusException e)
            {
                return new DataMonitoringResult { StatusCode = e.StatusCode };
            }
            catch (Exception e)
            {
                return new DataMonitoringResult { StatusCode = new StatusCode(e, StatusCodes.BadInternalError, e.Message) };
            }
        }
    }
}
