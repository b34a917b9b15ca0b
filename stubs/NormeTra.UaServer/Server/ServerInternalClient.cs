// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the in-process client of the server (browse, translate, read, write, metadata, data monitored items) through the same dispatch as TCP requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class ServerInternalClient
    {
        private readonly ServerManager m_server;
        private int m_lastMonitoredItemId;

        internal ServerInternalClient(ServerManager server)
        {
            m_server = server;
        }

        /// All references of the node the description selects (continuation points are followed).
        public List<ReferenceDescription> Browse(RequestContext context, ViewDescription view, BrowseDescription nodeToBrowse)
        {
            List<ReferenceDescription> references = new List<ReferenceDescription>();
            BrowseDescription description = nodeToBrowse;
            if (description != null && description.ResultMask == 0)
            {
                description = (BrowseDescription)description.Clone();
                description.ResultMask = (uint)BrowseResultMask.All;
            }

            BrowseResult result = m_server.DispatchBrowse(context ?? m_server.DefaultRequestContext, view, 0, description);
            while (result != null && StatusCode.IsGood(result.StatusCode))
            {
                references.AddRange(result.References);
                if (result.ContinuationPoint == null)
                {
                    break;
                }
                result = m_server.DispatchBrowseNext(context ?? m_server.DefaultRequestContext, false, result.ContinuationPoint);
            }

            return references;
        }

        public StatusCode Translate(RequestContext context, NodeId startingNode, RelativePath path, uint index, BrowsePathResult result)
        {
            return m_server.DispatchTranslate(context ?? m_server.DefaultRequestContext, startingNode, path, index, result);
        }

        public StatusCode Translate(RequestContext context, NodeId startingNode, RelativePath path, int index, BrowsePathResult result)
        {
            return Translate(context, startingNode, path, (uint)index, result);
        }

        public IList<DataValue> Read(RequestContext context, TimestampsToReturn timestampsToReturn, IList<ReadValueId> nodesToRead)
        {
            return m_server.DispatchRead(context ?? m_server.DefaultRequestContext, 0, timestampsToReturn, nodesToRead ?? new List<ReadValueId>());
        }

        /// Reads the Value of the node's child with the browse name (or of the node itself when the name is empty or its own browse name) as T.
        public T ReadValue<T>(RequestContext context, NodeId nodeId, string browseName, T defaultValue = default(T))
        {
            NodeId target = nodeId;
            if (!String.IsNullOrEmpty(browseName))
            {
                BrowsePathResult path = new BrowsePathResult();
                RelativePath relativePath = new RelativePath();
                relativePath.Elements.Add(new RelativePathElement { ReferenceTypeId = WellKnownIds.HierarchicalReferences, IncludeSubtypes = true, TargetName = QualifiedName.Parse(browseName) });
                if (StatusCode.IsGood(Translate(context, nodeId, relativePath, 0u, path)) && path.Targets.Count > 0)
                {
                    target = ExpandedNodeId.ToNodeId(path.Targets[0].TargetId, m_server.NamespaceUris);
                }
                else if (GetNodeMetadata(context, nodeId, NodeMetadataMask.BrowseName, NodeClass.Variable)?.BrowseName?.Name != relativePath.Elements[0].TargetName.Name)
                {
                    // without such a child the name may be the variable's own browse name.
                    return defaultValue;
                }
            }

            return ReadAttribute(context, target, Attributes.Value, defaultValue);
        }

        /// Reads one attribute of the node as T; a bad status gives the default.
        public T ReadAttribute<T>(RequestContext context, NodeId nodeId, uint attributeId, T defaultValue = default(T))
        {
            IList<DataValue> values = Read(context, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = nodeId, AttributeId = attributeId } });
            if (values.Count == 0 || StatusCode.IsBad(values[0].StatusCode))
            {
                return defaultValue;
            }

            return ConvertValue(values[0].WrappedValue.Value, defaultValue);
        }

        public StatusCode WriteAttribute(RequestContext context, NodeId nodeId, uint attributeId, Variant value)
        {
            StatusCode[] results = m_server.DispatchWrite(context ?? m_server.DefaultRequestContext, new[] { new WriteValue { NodeId = nodeId, AttributeId = attributeId, Value = new DataValue(value) } });
            return results[0];
        }

        public NodeMetadata GetNodeMetadata(RequestContext context, NodeId nodeId, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            return m_server.DispatchGetNodeMetadata(context ?? m_server.DefaultRequestContext, nodeId, fieldsToReturn, nodeClassFilter);
        }

        public NodeMetadata GetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            return m_server.DispatchGetNodeMetadata(context ?? m_server.DefaultRequestContext, browseHandle, fieldsToReturn, nodeClassFilter);
        }

        public ReferenceDescription GetReferenceDescription(RequestContext context, ExpandedNodeId targetId, NodeId referenceTypeId, bool isForward, uint resultMask, uint nodeClassMask)
        {
            return m_server.DispatchGetReferenceDescription(context ?? m_server.DefaultRequestContext, targetId, referenceTypeId, isForward, resultMask, nodeClassMask);
        }

        /// Creates data monitored items for in-process subscribers; data changes reach each item's Callback.
        public List<MonitoredItemCreateResult> CreateDataMonitoredItems(RequestContext context, List<InternalClientFullDataMonitoredItem> monitoredItems)
        {
            RequestContext requestContext = context ?? m_server.DefaultRequestContext;
            List<MonitoredItemCreateResult> results = new List<MonitoredItemCreateResult>();

            foreach (InternalClientFullDataMonitoredItem item in monitoredItems ?? new List<InternalClientFullDataMonitoredItem>())
            {
                item.MonitoredItemId = (uint)Interlocked.Increment(ref m_lastMonitoredItemId) | 0x80000000u;
                MonitoredItemCreateRequest request = new MonitoredItemCreateRequest
                {
                    ItemToMonitor = new ReadValueId { NodeId = item.NodeId, AttributeId = item.AttributeId, IndexRange = item.IndexRange },
                    MonitoringMode = MonitoringMode.Reporting,
                    RequestedParameters = new MonitoringParameters
                    {
                        ClientHandle = item.MonitoredItemId,
                        SamplingInterval = item.SamplingInterval,
                        QueueSize = item.QueueSize,
                        DiscardOldest = item.DiscardOldest,
                        Filter = item.Filter == null ? null : new ExtensionObject(item.Filter)
                    }
                };

                InternalClientFullDataMonitoredItem subscriber = item;
                DataChangeEventHandler callback = (ctx, itemHandle, value, doNotBlock) => subscriber.Callback?.Invoke(requestContext, subscriber, value);
                results.Add(m_server.DispatchStartDataMonitoring(requestContext, item.MonitoredItemId, request, callback));
            }

            return results;
        }

        private T ConvertValue<T>(object value, T defaultValue)
        {
            if (value is T typed)
            {
                return typed;
            }

            if (typeof(T) == typeof(Argument[]))
            {
                return (T)(object)ArgumentDecoder.ToArguments(value, m_server.MessageContext);
            }

            if (typeof(T).IsArray && value is ExtensionObject[] extensions)
            {
                Type elementType = typeof(T).GetElementType();
                Array array = Array.CreateInstance(elementType, extensions.Length);
                for (int ii = 0; ii < extensions.Length; ii++)
                {
                    if (extensions[ii]?.Body != null && elementType.IsInstanceOfType(extensions[ii].Body))
                    {
                        array.SetValue(extensions[ii].Body, ii);
                    }
                }
                return (T)(object)array;
            }

            if (typeof(T) == typeof(string) && value is LocalizedText text)
            {
                return (T)(object)text.Text;
            }

            if (value is ExtensionObject extension && extension.Body is T body)
            {
                return body;
            }

            try
            {
                return value is IConvertible ? (T)Convert.ChangeType(value, typeof(T)) : defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
