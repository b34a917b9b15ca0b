// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the dispatch engine that serves Browse/BrowseNext/Translate/Read/Write/Call for TCP sessions and the internal client through the node, IO and method managers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager
    {
        private const int OperationTimeout = 120000;
        private readonly Dictionary<Guid, ContinuationPoint> m_continuationPoints = new Dictionary<Guid, ContinuationPoint>();

        private class PendingOperations
        {
            private readonly CountdownEvent m_countdown = new CountdownEvent(1);

            public void Add()
            {
                m_countdown.AddCount();
            }

            public void Done()
            {
                try
                {
                    m_countdown.Signal();
                }
                catch (InvalidOperationException)
                {
                    // a manager answered an operation more often than it was begun.
                }
            }

            public void Wait()
            {
                m_countdown.Signal();
                m_countdown.Wait(OperationTimeout);
            }
        }

        internal BrowseResult DispatchBrowse(RequestContext context, ViewDescription view, uint maxReferences, BrowseDescription description)
        {
            INodeManager nodeManager = NodeId.IsNull(description?.NodeId) ? null : RootNodeManager?.FindNodeManager(description.NodeId.NamespaceIndex);
            if (nodeManager == null)
            {
                return new BrowseResult { StatusCode = StatusCodes.BadNodeIdUnknown };
            }

            ViewHandle viewHandle;
            StatusCode error = nodeManager.GetViewHandle(context, view, out viewHandle);
            if (StatusCode.IsBad(error))
            {
                return new BrowseResult { StatusCode = error };
            }

            BrowseHandle browseHandle;
            error = nodeManager.GetBrowseHandle(context, viewHandle, description.NodeId, out browseHandle);
            if (StatusCode.IsBad(error) || browseHandle == null)
            {
                return new BrowseResult { StatusCode = StatusCode.IsBad(error) ? error : StatusCodes.BadNodeIdUnknown };
            }

            ContinuationPoint continuationPoint = new ContinuationPoint
            {
                NodeManager = browseHandle.NodeManager,
                NodeToBrowse = browseHandle,
                View = viewHandle,
                Settings = description,
                MaxReferencesToReturn = maxReferences,
                Server = this
            };

            return CompleteBrowse(context, browseHandle, continuationPoint, false);
        }

        internal BrowseResult DispatchBrowseNext(RequestContext context, bool release, byte[] continuationPointId)
        {
            ContinuationPoint continuationPoint = TakeContinuationPoint(continuationPointId);
            if (continuationPoint == null)
            {
                return new BrowseResult { StatusCode = StatusCodes.BadContinuationPointInvalid };
            }

            return CompleteBrowse(context, continuationPoint.NodeToBrowse, continuationPoint, release);
        }

        private BrowseResult CompleteBrowse(RequestContext context, BrowseHandle browseHandle, ContinuationPoint continuationPoint, bool release)
        {
            BrowseResult result = null;
            ContinuationPoint next = null;
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            BrowseCompletedEventHandler callback = (operation, data, browseResult, nextPoint, doNotBlock) =>
            {
                result = browseResult;
                next = nextPoint;
                done.Set();
            };

            StatusCode error;
            try
            {
                error = continuationPoint.NodeManager.BeginBrowse(context, new BrowseOperationHandle { BrowseHandle = browseHandle }, continuationPoint, release, callback, null);
            }
            catch (StatusException e)
            {
                error = e.StatusCode;
            }

            if (StatusCode.IsBad(error))
            {
                return new BrowseResult { StatusCode = error };
            }

            if (!done.Wait(OperationTimeout))
            {
                return new BrowseResult { StatusCode = StatusCodes.BadTimeout };
            }

            result = result ?? new BrowseResult { StatusCode = StatusCodes.BadInternalError };
            result.References.RemoveAll(r => r == null);
            if (next != null && !release)
            {
                next.Server = this;
                lock (m_continuationPoints)
                {
                    m_continuationPoints[next.Id] = next;
                }
                result.ContinuationPoint = next.Id.ToByteArray();
            }
            else
            {
                result.ContinuationPoint = null;
            }

            return result;
        }

        private ContinuationPoint TakeContinuationPoint(byte[] id)
        {
            if (id == null || id.Length != 16)
            {
                return null;
            }

            lock (m_continuationPoints)
            {
                Guid key = new Guid(id);
                ContinuationPoint continuationPoint;
                if (m_continuationPoints.TryGetValue(key, out continuationPoint))
                {
                    m_continuationPoints.Remove(key);
                }
                return continuationPoint;
            }
        }

        /// Translates the path from the element at index on; targets are added to result.
        internal StatusCode DispatchTranslate(RequestContext context, NodeId startingNode, RelativePath path, uint index, BrowsePathResult result)
        {
            if (path == null || path.Elements.Count <= index)
            {
                return StatusCodes.BadNoMatch;
            }

            INodeManager nodeManager = NodeId.IsNull(startingNode) ? null : RootNodeManager?.FindNodeManager(startingNode.NamespaceIndex);
            if (nodeManager == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            BrowseHandle browseHandle;
            StatusCode error = nodeManager.GetBrowseHandle(context, null, startingNode, out browseHandle);
            if (StatusCode.IsBad(error) || browseHandle == null)
            {
                return StatusCode.IsBad(error) ? error : StatusCodes.BadNodeIdUnknown;
            }

            BrowsePathResult partial = null;
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            TranslateCompletedEventHandler callback = (operation, data, translateResult, doNotBlock) =>
            {
                partial = translateResult;
                done.Set();
            };

            try
            {
                error = browseHandle.NodeManager.BeginTranslate(context, new BrowseOperationHandle { BrowseHandle = browseHandle }, path, index, callback, null);
            }
            catch (StatusException e)
            {
                error = e.StatusCode;
            }

            if (StatusCode.IsBad(error))
            {
                return error;
            }

            if (!done.Wait(OperationTimeout))
            {
                return StatusCodes.BadTimeout;
            }

            if (partial != null && !ReferenceEquals(partial, result))
            {
                foreach (BrowsePathTarget target in partial.Targets)
                {
                    BrowsePathTarget existing = result.Targets.FirstOrDefault(t => t.TargetId == target.TargetId);
                    if (existing == null)
                    {
                        result.Targets.Add(target);
                    }
                    else if (target.RemainingPathIndex > existing.RemainingPathIndex)
                    {
                        existing.RemainingPathIndex = target.RemainingPathIndex;
                    }
                }
            }

            if (result.Targets.Count > 0)
            {
                return StatusCodes.Good;
            }

            return partial != null && StatusCode.IsBad(partial.StatusCode) ? partial.StatusCode : StatusCodes.BadNoMatch;
        }

        internal BrowsePathResult DispatchTranslate(RequestContext context, BrowsePath browsePath)
        {
            BrowsePathResult result = new BrowsePathResult();
            StatusCode error = DispatchTranslate(context, browsePath?.StartingNode, browsePath?.RelativePath, 0, result);
            result.StatusCode = result.Targets.Count > 0 ? StatusCodes.Good : (StatusCode.IsBad(error) ? error : StatusCodes.BadNoMatch);
            return result;
        }

        internal DataValue[] DispatchRead(RequestContext context, double maxAge, TimestampsToReturn timestampsToReturn, IList<ReadValueId> nodesToRead)
        {
            DataValue[] results = new DataValue[nodesToRead.Count];
            Dictionary<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>> groups = GroupByIOManager(context, nodesToRead.Select(n => new KeyValuePair<NodeId, uint>(n?.NodeId, n?.AttributeId ?? 0)).ToList(), results.Length, (ii, error) => results[ii] = new DataValue(error));

            PendingOperations pending = new PendingOperations();
            ReadCompleteEventHandler callback = (operation, data, value, doNotBlock) =>
            {
                results[operation.Index] = value ?? new DataValue(StatusCodes.BadInternalError);
                pending.Done();
            };

            foreach (KeyValuePair<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>> group in groups)
            {
                TransactionHandle transaction;
                StatusCode error = group.Key.BeginDataTransaction(context, (uint)group.Value.Count, maxAge, timestampsToReturn, TransactionType.Read, callback, null, out transaction);
                if (StatusCode.IsBad(error))
                {
                    group.Value.ForEach(item => results[item.Key] = new DataValue(error));
                    continue;
                }

                foreach (KeyValuePair<int, NodeAttributeHandle> item in group.Value)
                {
                    pending.Add();
                    NodeAttributeOperationHandle operation = new NodeAttributeOperationHandle { IOManager = group.Key, NodeHandle = item.Value, Transaction = transaction, Index = item.Key };
                    StatusCode status = Guard(() => group.Key.BeginRead(operation, nodesToRead[item.Key]));
                    if (StatusCode.IsBad(status))
                    {
                        results[item.Key] = new DataValue(status);
                        pending.Done();
                    }
                }

                group.Key.FinishDataTransaction(transaction);
            }

            pending.Wait();

            for (int ii = 0; ii < results.Length; ii++)
            {
                DataValue value = results[ii] ?? new DataValue(StatusCodes.BadTimeout);
                if (value.ServerTimestamp == DateTime.MinValue)
                {
                    value.ServerTimestamp = DateTime.UtcNow;
                }
                value.ApplyTimestampFilter(timestampsToReturn);
                results[ii] = value;
            }

            return results;
        }

        internal StatusCode[] DispatchWrite(RequestContext context, IList<WriteValue> nodesToWrite)
        {
            StatusCode[] results = new StatusCode[nodesToWrite.Count];
            bool[] answered = new bool[nodesToWrite.Count];
            Dictionary<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>> groups = GroupByIOManager(context, nodesToWrite.Select(n => new KeyValuePair<NodeId, uint>(n?.NodeId, n?.AttributeId ?? 0)).ToList(), results.Length, (ii, error) => { results[ii] = error; answered[ii] = true; });

            PendingOperations pending = new PendingOperations();
            WriteCompleteEventHandler callback = (operation, data, status, doNotBlock) =>
            {
                results[operation.Index] = status;
                answered[operation.Index] = true;
                pending.Done();
            };

            foreach (KeyValuePair<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>> group in groups)
            {
                TransactionHandle transaction;
                StatusCode error = group.Key.BeginDataTransaction(context, (uint)group.Value.Count, 0, TimestampsToReturn.Neither, TransactionType.Write, callback, null, out transaction);
                if (StatusCode.IsBad(error))
                {
                    group.Value.ForEach(item => { results[item.Key] = error; answered[item.Key] = true; });
                    continue;
                }

                foreach (KeyValuePair<int, NodeAttributeHandle> item in group.Value)
                {
                    pending.Add();
                    NodeAttributeOperationHandle operation = new NodeAttributeOperationHandle { IOManager = group.Key, NodeHandle = item.Value, Transaction = transaction, Index = item.Key };
                    StatusCode status = Guard(() => group.Key.BeginWrite(operation, nodesToWrite[item.Key]));
                    if (StatusCode.IsBad(status))
                    {
                        results[item.Key] = status;
                        answered[item.Key] = true;
                        pending.Done();
                    }
                }

                group.Key.FinishDataTransaction(transaction);
            }

            pending.Wait();

            for (int ii = 0; ii < results.Length; ii++)
            {
                if (!answered[ii])
                {
                    results[ii] = StatusCodes.BadTimeout;
                }
            }

            return results;
        }

        internal CallMethodResult[] DispatchCall(RequestContext context, IList<CallMethodRequest> methodsToCall)
        {
            CallMethodResult[] results = new CallMethodResult[methodsToCall.Count];
            Dictionary<IMethodManager, List<KeyValuePair<int, MethodHandle>>> groups = new Dictionary<IMethodManager, List<KeyValuePair<int, MethodHandle>>>();

            for (int ii = 0; ii < methodsToCall.Count; ii++)
            {
                CallMethodRequest request = methodsToCall[ii];
                INodeManager nodeManager = NodeId.IsNull(request?.ObjectId) ? null : RootNodeManager?.FindNodeManager(request.ObjectId.NamespaceIndex);
                if (nodeManager == null)
                {
                    results[ii] = new CallMethodResult { StatusCode = StatusCodes.BadNodeIdUnknown };
                    continue;
                }

                MethodHandle methodHandle = null;
                StatusCode error = Guard(() => nodeManager.GetMethodHandle(context, request.ObjectId, request.MethodId, out methodHandle));
                if (StatusCode.IsBad(error) || methodHandle?.MethodManager == null)
                {
                    results[ii] = new CallMethodResult { StatusCode = StatusCode.IsBad(error) ? error : StatusCodes.BadMethodInvalid };
                    continue;
                }

                List<KeyValuePair<int, MethodHandle>> group;
                if (!groups.TryGetValue(methodHandle.MethodManager, out group))
                {
                    groups[methodHandle.MethodManager] = group = new List<KeyValuePair<int, MethodHandle>>();
                }
                group.Add(new KeyValuePair<int, MethodHandle>(ii, methodHandle));
            }

            PendingOperations pending = new PendingOperations();
            CallCompleteEventHandler callback = (operation, data, result, doNotBlock) =>
            {
                results[operation.Index] = result ?? new CallMethodResult { StatusCode = StatusCodes.BadInternalError };
                pending.Done();
            };

            foreach (KeyValuePair<IMethodManager, List<KeyValuePair<int, MethodHandle>>> group in groups)
            {
                TransactionHandle transaction;
                StatusCode error = group.Key.BeginCallTransaction(context, (uint)group.Value.Count, callback, null, out transaction);
                if (StatusCode.IsBad(error))
                {
                    group.Value.ForEach(item => results[item.Key] = new CallMethodResult { StatusCode = error });
                    continue;
                }

                foreach (KeyValuePair<int, MethodHandle> item in group.Value)
                {
                    pending.Add();
                    MethodOperationHandle operation = new MethodOperationHandle { MethodManager = group.Key, MethodHandle = item.Value, Transaction = transaction, Index = item.Key };
                    StatusCode status = Guard(() => group.Key.BeginCall(operation, methodsToCall[item.Key].InputArguments ?? new VariantCollection()));
                    if (StatusCode.IsBad(status))
                    {
                        results[item.Key] = new CallMethodResult { StatusCode = status };
                        pending.Done();
                    }
                }

                group.Key.FinishCallTransaction(transaction);
            }

            pending.Wait();

            for (int ii = 0; ii < results.Length; ii++)
            {
                results[ii] = results[ii] ?? new CallMethodResult { StatusCode = StatusCodes.BadTimeout };
            }

            return results;
        }

        /// The description of the target as a browse result carries it; null when its node class is not in the mask.
        internal ReferenceDescription DispatchGetReferenceDescription(RequestContext context, ExpandedNodeId targetId, NodeId referenceTypeId, bool isForward, uint resultMask, uint nodeClassMask)
        {
            ReferenceDescription description = new ReferenceDescription { NodeId = targetId };
            if ((resultMask & (uint)BrowseResultMask.ReferenceTypeId) != 0)
            {
                description.ReferenceTypeId = referenceTypeId;
            }
            if ((resultMask & (uint)BrowseResultMask.IsForward) != 0)
            {
                description.IsForward = isForward;
            }

            NodeId nodeId = targetId != null && targetId.ServerIndex == 0 ? ExpandedNodeId.ToNodeId(targetId, NamespaceUris) : null;
            NodeMetadata metadata = NodeId.IsNull(nodeId) ? null : DispatchGetNodeMetadata(context, nodeId, NodeMetadataMask.All, NodeClass.Unspecified);
            if (metadata == null)
            {
                return nodeClassMask == 0 ? description : null;
            }

            if (nodeClassMask != 0 && ((uint)metadata.NodeClass & nodeClassMask) == 0)
            {
                return null;
            }

            if ((resultMask & (uint)BrowseResultMask.NodeClass) != 0)
            {
                description.NodeClass = metadata.NodeClass;
            }
            if ((resultMask & (uint)BrowseResultMask.BrowseName) != 0)
            {
                description.BrowseName = metadata.BrowseName;
            }
            if ((resultMask & (uint)BrowseResultMask.DisplayName) != 0)
            {
                description.DisplayName = metadata.DisplayName;
            }
            if ((resultMask & (uint)BrowseResultMask.TypeDefinition) != 0 && (metadata.NodeClass == NodeClass.Object || metadata.NodeClass == NodeClass.Variable))
            {
                description.TypeDefinition = metadata.TypeDefinitionId;
            }

            return description;
        }

        internal NodeMetadata DispatchGetNodeMetadata(RequestContext context, NodeId nodeId, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            INodeManager nodeManager = NodeId.IsNull(nodeId) ? null : RootNodeManager?.FindNodeManager(nodeId.NamespaceIndex);
            if (nodeManager == null)
            {
                return null;
            }

            BrowseHandle browseHandle;
            StatusCode error;
            try
            {
                error = nodeManager.GetBrowseHandle(context, null, nodeId, out browseHandle);
            }
            catch (StatusException e)
            {
                return null;
            }

            if (StatusCode.IsBad(error) || browseHandle == null)
            {
                return null;
            }

            return DispatchGetNodeMetadata(context, browseHandle, fieldsToReturn, nodeClassFilter);
        }

        internal NodeMetadata DispatchGetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            RequestContext metadataContext = context ?? DefaultRequestContext;
            switch (browseHandle?.NodeManager)
            {
                case IAdvancedNodeManager advanced:
                    return advanced.GetNodeMetadata(metadataContext, browseHandle, fieldsToReturn, nodeClassFilter);
                case BaseNodeManager baseNodeManager:
                    return baseNodeManager.GetNodeMetadata(metadataContext, browseHandle, fieldsToReturn, nodeClassFilter);
                default:
                    return null;
            }
        }

        private Dictionary<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>> GroupByIOManager(RequestContext context, IList<KeyValuePair<NodeId, uint>> items, int count, Action<int, StatusCode> fail)
        {
            Dictionary<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>> groups = new Dictionary<IIOManager, List<KeyValuePair<int, NodeAttributeHandle>>>();
            for (int ii = 0; ii < count; ii++)
            {
                NodeId nodeId = items[ii].Key;
                uint attributeId = items[ii].Value;
                if (!Attributes.IsValid(attributeId))
                {
                    fail(ii, StatusCodes.BadAttributeIdInvalid);
                    continue;
                }

                INodeManager nodeManager = NodeId.IsNull(nodeId) ? null : RootNodeManager?.FindNodeManager(nodeId.NamespaceIndex);
                if (nodeManager == null)
                {
                    fail(ii, StatusCodes.BadNodeIdUnknown);
                    continue;
                }

                NodeAttributeHandle nodeHandle = null;
                StatusCode error = Guard(() => nodeManager.GetNodeHandle(context, nodeId, attributeId, out nodeHandle));
                if (StatusCode.IsBad(error) || nodeHandle?.IOManager == null)
                {
                    fail(ii, StatusCode.IsBad(error) ? error : StatusCodes.BadNodeIdUnknown);
                    continue;
                }

                List<KeyValuePair<int, NodeAttributeHandle>> group;
                if (!groups.TryGetValue(nodeHandle.IOManager, out group))
                {
                    groups[nodeHandle.IOManager] = group = new List<KeyValuePair<int, NodeAttributeHandle>>();
                }
                group.Add(new KeyValuePair<int, NodeAttributeHandle>(ii, nodeHandle));
            }

            return groups;
        }

        private static StatusCode Guard(Func<StatusCode> operation)
        {
            try
            {
                return operation();
            }
            catch (StatusException e)
            {
                return e.StatusCode;
            }
            catch (Exception e)
            {
                return new StatusCode(e, StatusCodes.BadInternalError, e.Message);
            }
        }
    }
}
