/*
 * Helpers that work on a server node manager's address space through its internal client: creating
 * a read-only string variable, finding a node under DeviceSet/MotionDeviceSystem/ProcessData by a
 * slash-separated path, reading a node's Value attribute, and subscribing to its value changes.
 * GetProcessDataNodeId is the usual way to get a NodeId that is then passed to ReadDataValue,
 * ReadDataValueString or SubscribeToStateChange. Every failure returns null instead of throwing,
 * and most are logged through the trace logger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TorteRen.Core.Trace;
using OpcFoundation.UaDi;
using NormeTra.UaBase;
using NormeTra.UaServer;
using ObjectIds = OpcFoundation.UaDi.ObjectIds;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration
{
    public static class ProcessDataAccess
    {
        /// <summary>
        /// Adds a read-only String variable as a HasComponent child that the parent owns, with an
        /// id from CreateNextNodeId. The node manager must also implement
        /// IStructureProviderManager, because its request context is taken through that cast.
        /// </summary>
        public static VariableNode CreateStringVariable(IFrameworkNodeManager nodeManager, NodeId parent, string name, string value)
        {
            return nodeManager.CreateVariable(
                (nodeManager as IStructureProviderManager).Server.DefaultRequestContext,
                new CreateVariableSettings()
                {
                    BrowseName = new QualifiedName(name),
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    Value = new Variant(value),
                    DataType = DataTypeIds.String,
                    AccessLevel = (byte)(AccessLevels.CurrentRead),
                    MinimumSamplingInterval = 1000d,
                    ParentAsOwner = true,
                    ParentNodeId = parent,
                    RequestedNodeId = nodeManager.CreateNextNodeId(parent, name, NodeClass.Variable),
                    TypeDefinitionId = VariableTypeIds.BaseDataVariableType
                });
        }

        /// <summary>
        /// Walks the address space one browse step per path segment, starting at DeviceSet. It
        /// returns null for null or empty input, and also when any segment is not found.
        /// </summary>
        public static NodeId GetProcessDataNodeId(IFrameworkNodeManager nodeManager, string path)
        {
            if (nodeManager == null || path == null || path.Length == 0)
            {
                return null;
            }

            var nodeNames = new List<string>
            {
                "MotionDeviceSystem",
                "ProcessData"
            };
            // Each user segment is uppercased, has its spaces removed and is split on '/', and
            // empty pieces are dropped. For example, " robot/ axis[2] " becomes ROBOT and AXIS[2]
            // after the two fixed segments. Matching below is an exact string comparison against
            // these uppercased segments.
            nodeNames.AddRange(path.ToUpper(CultureInfo.InvariantCulture).Replace(" ", String.Empty).Split('/').Where((str) => { return !String.IsNullOrEmpty(str); }));

            // start
            var browseSettings = new BrowseDescription
            {
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                NodeClassMask = (uint)NodeClass.Variable | (uint)NodeClass.Object,
                NodeId = null,
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                ResultMask = (uint)BrowseResultMask.All
            };
            var parentNodeId = ObjectIds.DeviceSet.ToNodeId(nodeManager.Server.NamespaceUris);

            var nodeNameArray = nodeNames.ToArray();
            for (int index = 0; index < nodeNameArray.Length; index++)
            {
                var nodeName = nodeNameArray[index];
                browseSettings.NodeId = parentNodeId;
                // Each browse returns the Variable and Object children of the current parent,
                // following hierarchical references forward.
                var nodes = nodeManager.Server.InternalClient.Browse(nodeManager.Server.DefaultRequestContext, null, browseSettings);

                var nodeToFind = nodeName;
                // This is cleared so that a segment with no match leaves it null, which ends the
                // walk at the check below.
                parentNodeId = null;

                // index access
                if (index == nodeNameArray.Length - 1)
                {
                    // The last segment is matched without its index suffix, and so are the browse
                    // names, so AXIS[2] matches the first child named AXIS[1], AXIS[2] or AXIS. A
                    // '[' at position 0 is kept because pos must be greater than 0.
                    int pos = nodeToFind.IndexOf('[');
                    if (pos > 0)
                    {
                        nodeToFind = nodeToFind.Substring(0, pos);
                    }
                    foreach (var browseNode in nodes)
                    {
                        var browseName = browseNode.BrowseName.Name;
                        // remove index for comparison 
                        pos = browseName.IndexOf('[');
                        if (pos > 0)
                        {
                            browseName = browseName.Substring(0, pos);
                        }
                        if ( nodeToFind == browseName)
                        {
                            return browseNode.NodeId.ToNodeId(nodeManager.Server.DefaultRequestContext.NamespaceUris);
                        }
                    }
                }

                // For segments other than the last, only an exact browse-name match moves the walk
                // to that child. The first match wins.
                foreach (var node in nodes)
                {
                    if (node.BrowseName.Name == nodeToFind)
                    {
                        // found
                        parentNodeId = node.NodeId.ToNodeId(nodeManager.Server.DefaultRequestContext.NamespaceUris);
                        break;
                    }
                }

                if (parentNodeId == null)
                {
                    break;
                }
            }

            // This is reached only when a segment was not found, including a last segment that
            // matched nothing.
            return null;
        }

        /// <summary>
        /// Reads only the Value attribute and asks for both source and server timestamps. Uncertain
        /// and good status codes are returned to the caller. Bad status, or a result list without
        /// exactly one entry, gives null.
        /// </summary>
        public static DataValue ReadDataValue(IFrameworkNodeManager nodeManager, NodeId nodeId)
        {
            if ( nodeId == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("ReadDataValue {0}", new ArgumentNullException("nodeId"));

                return null;
            }

            var valueResult = nodeManager.Server.InternalClient.Read(
                nodeManager.Server.DefaultRequestContext,
                TimestampsToReturn.Both,
                new List<ReadValueId>
                {
                new ReadValueId
                {
                    NodeId = nodeId,
                    AttributeId = Attributes.Value
                }});

            if (valueResult == null || valueResult.Count != 1)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Read node failed (nodeId={0})", nodeId);

                return null;
            }

            DataValue value = valueResult.First();

            if (value.StatusCode.IsBad())
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Read node failed (nodeId={0}) (status={1})", nodeId, valueResult.First().StatusCode.ToString());
                return null;
            }

            return value;
        }

        public static String ReadDataValueString(IFrameworkNodeManager nodeManager, NodeId nodeId)
        {
            if (nodeId == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("ReadDataValueString {0}", new ArgumentNullException("nodeId"));

                return null;
            }

            DataValue value = ReadDataValue(nodeManager, nodeId);

            if (value == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("ReadDataValueString: ReadDataValue => null ({0})", nodeId);

                return null;
            }

            // Only a value whose built-in type is String is accepted. Any other type, such as an
            // Int32, gives null instead of being converted to text.
            if (value.WrappedValue.TypeInfo.BuiltInType != NormeTra.UaBase.BuiltInType.String)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("ReadDataValueString: Read node is not a string ({0})", nodeId);
                return null;
            }

            return value.Value.ToString();
        }

        public static MonitoredItemCreateResult SubscribeToStateChange(IFrameworkNodeManager nodeManager,
            NodeId nodeId,
            NormeTra.UaServer.InternalClientDataChangeEventHandler callback,
            double samplingInterval, DataChangeTrigger trigger)
        {
            // A queue size of 1 with DiscardOldest keeps only the newest pending change. The
            // DataChangeFilter trigger decides whether status, value or timestamp changes raise
            // the callback.
            var monitoredItemSettings = new List<InternalClientFullDataMonitoredItem>
            {
                new InternalClientFullDataMonitoredItem
                {
                    AttributeId = Attributes.Value,
                    Callback = callback,
                    NodeId = nodeId,
                    DiscardOldest = true,
                    QueueSize = 1,
                    Filter = new DataChangeFilter { Trigger = trigger},
                    SamplingInterval = samplingInterval,
                }
            };

            var monitoredItemResults = nodeManager.Server.InternalClient.CreateDataMonitoredItems(
                nodeManager.Server.DefaultRequestContext,
                monitoredItemSettings);

            // Exactly one result is expected for the one item requested. Otherwise an error is
            // logged and null is returned.
            if ( monitoredItemResults != null && monitoredItemResults.Count == 1)
            {
                return monitoredItemResults.First();
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("CreateDataMonitoredItems for {0} failed", nodeId);

            return null;
        }
    }
}
