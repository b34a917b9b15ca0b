/*
 * Stands in for a real node manager by accepting every call and doing no work. Lifecycle, session,
 * reconfiguration, event and registration methods have empty bodies. Handle lookups and node
 * operations hand back null outputs together with the default StatusCode. Create methods return
 * new node objects that are never added to any address space, and lookups return null or
 * NodeId.Null. SetupVariable by node id throws BadNodeIdUnknown, while the overloads that receive
 * a node return it unchanged. Apart from the settable UserAccessManager, no member here keeps
 * state between calls, so calls may come in any order and any number of times.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;
using AccessLevel = NormeTra.UaBase.AccessLevel;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    /// The null pattern implementation for the <seealso cref="IFrameworkNodeManager"/> interface.
    /// </summary>
    [UsedImplicitly]
    public sealed partial class NullNodeManager : IFrameworkNodeManager
    {
        /// <inheritdoc />
        public void Startup()
        {
        }
        /// <inheritdoc />
        public void Shutdown()
        {
        }
        /// <inheritdoc />
        public void SessionOpened(Session session)
        {
        }       
        /// <inheritdoc />
        public void SessionActivated(Session session)
        {
        }       
        /// <inheritdoc />
        public void SessionClosed(Session session)
        {
        }
        /// <inheritdoc />
        public StatusCode GetBrowseHandle(RequestContext context, ViewHandle view, NodeId nodeId, out BrowseHandle handle)
        {
            // An out parameter must be assigned on every path, and null here means no browse
            // handle exists for any view or node id.
            handle = null;
            // Every handle getter below returns this same default StatusCode together with a null
            // handle, so a caller that goes on to use the handle must check it for null first.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode GetViewHandle(RequestContext context, ViewDescription view, out ViewHandle handle)
        {
            handle = null;
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode GetNodeHandle(RequestContext context, NodeId nodeId, uint attributeId, out NodeAttributeHandle handle)
        {
            // The attributeId is ignored, so every attribute of every node gets a null handle.
            handle = null;
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode GetNotifierHandle(RequestContext context, NodeId nodeId, out NotifierHandle handle)
        {
            // No node acts as a notifier, which matches IsNotifierForSource always returning
            // false.
            handle = null;
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode GetMethodHandle(RequestContext context, NodeId objectId, NodeId methodId, out MethodHandle handle)
        {
            // Neither objectId nor methodId is checked, so no method call can be dispatched.
            handle = null;
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode GetHistoryDataHandle(RequestContext context, NodeId variableId, out HistoryDataHandle handle)
        {
            // No history is kept, so history data reads get no handle.
            handle = null;
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode GetHistoryEventHandle(RequestContext context, NodeId notifierId, out HistoryEventHandle handle)
        {
            handle = null;
            return default(StatusCode);
        }
        
        /// <inheritdoc />
        public StatusCode BeginBrowse(RequestContext context, BrowseOperationHandle nodeToBrowse, ContinuationPoint continuationPoint, bool releaseContinuationPoint, Delegate callback,
            object callbackData)
        {
            // No browse is started and the callback is never invoked, so anything waiting for it
            // with callbackData will never be answered.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode BeginTranslate(RequestContext context, BrowseOperationHandle nodeToBrowse, RelativePath relativePath, uint index, Delegate callback, object callbackData)
        {
            // The relative path is not resolved and the callback is not invoked for the given
            // index.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public ModelHandle LinkModelToNode(NodeId rootId, object instance, object syncLock, IModelMapper mapper, double minimumSamplingInterval)
        {
            // Neither instance nor syncLock is stored, and UnlinkModelFromNode ignores its
            // arguments, so passing this null handle back to it has no effect.
            return null;
        }
        /// <inheritdoc />
        public void UnlinkModelFromNode(NodeId rootId, ModelHandle handle)
        {
        }
        /// <inheritdoc />
        public StatusCode AddNode(RequestContext context, AddNodeSettings settings, out NodeId assignedNodeId)
        {
            // The assigned id is null here, unlike CreateNextNodeId, which returns NodeId.Null.
            assignedNodeId = null;
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode DeleteNode(RequestContext context, NodeId nodeId, bool deleteChildren)
        {
            // Nothing is deleted, and deleteChildren has no effect.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode AddReference(RequestContext context, NodeId sourceNodeId, NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetNodeId, bool addBiDirectional)
        {
            // No reference is stored in either direction, even when addBiDirectional is true.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public StatusCode DeleteReference(RequestContext context, NodeId sourceNodeId, NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetNodeId, bool deleteBiDirectional)
        {
            return default(StatusCode);
        }
        /// <inheritdoc />
        [NotNull]
        public object InMemoryNodeLock { get; } = new object();
        /// <inheritdoc />
        public ushort DefaultNamespaceIndex => 1;
        /// <inheritdoc />
        public string DefaultNamespaceUri => null;
        /// <inheritdoc />
        public bool NodeIdAutoGenerationEnabled => false;
        /// <inheritdoc />
        public int InMemoryNodeCount => 0;
        /// <inheritdoc />
        public ServerManager Server => null;
        /// <inheritdoc />
        public ITelbeliaUserAccessManager UserAccessManager { get; set; }
        /// <inheritdoc />
        public ObjectNode CreateObject(RequestContext context, CreateObjectSettings settings)
        {
            // Each call returns a new ObjectNode that is not registered anywhere, so
            // FindInMemoryNode will not find it and InMemoryNodeCount stays 0.
            return new ObjectNode();
        }
        /// <inheritdoc />
        public ObjectNode CreateObject(ExpandedNodeId parentId, string browseName, ExpandedNodeId typeId, NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null)
        {
            // The optional description and displayName are ignored, as are the parent and type
            // ids.
            return new ObjectNode();
        }
        /// <inheritdoc />
        public ObjectNode CreateObject(ExpandedNodeId parentId, AbsoluteName absoluteName, ExpandedNodeId typeId, NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null)
        {
            return new ObjectNode();
        }
        /// <inheritdoc />
        public ObjectNode CreateObject(ExpandedNodeId parentId, QualifiedName browseName, ExpandedNodeId typeId, NodeId referenceTypeId, LocalizedText description, LocalizedText displayName = null)
        {
            return new ObjectNode();
        }
        /// <inheritdoc />
        public Task CreateStructureProvidersAsync()
        {
            // The task is already completed, so awaiting it returns at once without creating any
            // structure provider.
            return Task.CompletedTask;
        }
        /// <inheritdoc />
        public StatusCode SetDataMonitoringMode(RequestContext context, MonitoredItemHandle itemHandle, MonitoringMode monitoringMode, MonitoringParameters parameters)
        {
            // The monitoring mode and parameters are discarded, because no item is being sampled.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public DataMonitoringResult StartDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
        {
            // Nothing is sampled and the callback is never invoked; the result carries a zero status code.
            return new DataMonitoringResult();
        }
        /// <inheritdoc />
        public DataMonitoringResult ModifyDataMonitoring(RequestContext context, MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings)
        {
            // Like StartDataMonitoring, this returns a new, unfilled result for any settings.
            return new DataMonitoringResult();
        }
        /// <inheritdoc />
        public NodeMetadata GetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            // No nodes exist, so there is no metadata.
            return null;
        }
        /// <inheritdoc />
        public StatusCode StopDataMonitoring(RequestContext context, MonitoredItemHandle monitoredItemHandle)
        {
            // Stopping returns the default status even for an item handle that was never started.
            return default(StatusCode);
        }
        /// <inheritdoc />
        public ObjectNode RegisterBrowseManager(NodeId objectNodeId, IBrowseManager nodeManager)
        {
            // This overload returns a null ObjectNode, and the overload that takes an ObjectNode
            // does nothing.
            return null;
        }
        /// <inheritdoc />
        public void RegisterBrowseManager(ObjectNode objectNode, IBrowseManager nodeManager)
        {
        }
        /// <inheritdoc />
        public void AfterReconfig()
        {
        }
        /// <inheritdoc />
        public void CreateGenericDataType(RequestContext context, GenericDataType dataType, ushort namespaceIndex)
        {
        }
        /// <inheritdoc />
        public void RegisterType(GenericDataType genericDataType, string scheme)
        {
        }
        /// <inheritdoc />
        public void RemoveDataType(string dataTypeName, string scheme)
        {
        }
        /// <inheritdoc />
        public VariableNode CreateVariable(RequestContext context, CreateVariableSettings settings)
        {
            // The new VariableNode carries no settings and is not bound to any value source.
            return new VariableNode();
        }
        /// <inheritdoc />
        public VariableNode CreateVariable(CreateVariableSettings settings)
        {
            return new VariableNode();
        }
        /// <inheritdoc />
        public MethodNode CreateMethod(RequestContext context, CreateMethodSettings settings)
        {
            // The new MethodNode is not linked to any object, so it cannot be called through this
            // manager.
            return new MethodNode();
        }

        /// <inheritdoc />
        public Node FindInMemoryNode(NodeId sourceId, NodeId referenceTypeId, bool isInverse, params QualifiedName[] browseNames)
        {
            // The result is null whether or not any browse names are passed.
            return null;
        }
        /// <inheritdoc />
        public Node FindInMemoryNode(NodeId nodeId)
        {
            return null;
        }
        /// <inheritdoc />
        public T FindNodeByBrowsePath<T>(ExpandedNodeId startId, string[] browsePath, uint nodeClassMask = (uint)(NodeClass.Object | NodeClass.Method | NodeClass.Variable)) where T : Node
        {
            // T is constrained to Node, a reference type, so default(T) is null.
            return default(T);
        }
        /// <inheritdoc />
        public NodeId FindNodeIdByBrowsePath(ExpandedNodeId startId, string[] browsePath, uint nodeClassMask = (uint)(NodeClass.Object | NodeClass.Method | NodeClass.Variable))
        {
            // The default mask ORs the Object, Method and Variable node classes, but the mask is
            // ignored and the result is always null.
            return null;
        }
        /// <inheritdoc />
        public VariableNode GetVariableTemplateNode(ExpandedNodeId parentNodeTypeId, params string[] browsePath)
        {
            // No type model exists, so no template variable is found for any browse path.
            return null;
        }
        /// <inheritdoc />
        public VariableNode SetupVariable(ExpandedNodeId variableNodeId, Variant value)
        {
            // A VariableNode cannot be produced for an id that is not found, so this throws
            // instead of returning null; the message includes the requested id.
            throw new StatusException(StatusCodes.BadNodeIdUnknown, $@"Expected Variable {variableNodeId} not found!");
        }
        /// <inheritdoc />
        public VariableNode SetupVariable(ExpandedNodeId variableNodeId, VariableBinding binding)
        {
            // The binding is not attached to anything, and the same exception is thrown as in the
            // value overload.
            throw new StatusException(StatusCodes.BadNodeIdUnknown, $@"Expected Variable {variableNodeId} not found!");
        }
        /// <inheritdoc />
        public VariableNode SetupVariable(VariableNode variable, VariableBinding binding)
        {
            // The same instance is returned without the binding applied, and a null variable comes
            // back as null.
            return variable;
        }
        /// <inheritdoc />
        public VariableNode SetupVariable(VariableNode variable, Variant value)
        {
            // The value is not written into the node.
            return variable;
        }
        /// <inheritdoc />
        public void ReportEvent(NodeId notifierId, GenericEvent e)
        {
        }
        /// <inheritdoc />
        public void UpdateNodeVersion(NodeId nodeId, NodeId typeId, UpdateNodeFlags changeFlags)
        {
        }
        /// <inheritdoc />
        public void ReportModelChanged(NodeId nodeId, NodeId typeId, UpdateNodeFlags changeFlags)
        {
        }
        /// <inheritdoc />
        public void UpdateNodeVersion(InstanceNode node, UpdateNodeFlags changeFlags)
        {
        }
        /// <inheritdoc />
        public void ReportModelChanged(InstanceNode node, UpdateNodeFlags changeFlags)
        {
        }
        /// <inheritdoc />
        public NodeId CreateNextNodeId(ExpandedNodeId parentNodeId, QualifiedName browseName, NodeClass nodeClass)
        {
            // The same NodeId.Null comes back for every parent, browse name and node class, so
            // repeated calls never yield distinct ids.
            return NodeId.Null;
        }
        /// <inheritdoc />
        public NodeId CreateNextNodeId(ExpandedNodeId settingsParentNodeId, QualifiedName settingsBrowseName, NodeClass variable, ushort nodeManagerDefaultNamespaceIndex)
        {
            // The namespace index argument is ignored; DefaultNamespaceIndex still reports 1.
            return NodeId.Null;
        }
        /// <inheritdoc />
        public void BeforeReconfig()
        {
        }
        /// <inheritdoc />
        public bool IsNotifierForSource(NotifierHandle notifierHandle, NodeId sourceId)
        {
            // No notifier covers any source, so no events are routed.
            return false;
        }
        /// <inheritdoc />
        public void Register(IConditionRefresh conditionRefreshSource)
        {
        }
        /// <inheritdoc />
        public bool UnRegister(IConditionRefresh methodDispatcher)
        {
            // This returns true although Register stored nothing, so callers treat the
            // unregistration as successful.
            return true;
        }
        /// <inheritdoc />
        public void AddNodeVersionProperty(NodeId parentNodeId, bool checkIfExist = true)
        {
        }
        /// <inheritdoc />
        public SchemaBuilder CreateTypeDictionary(RequestContext serverDefaultRequestContext, CreateTypeDictionarySettings settings)
        {
            // No type dictionary is built, so the SchemaBuilder is null for any settings.
            return null;
        }
    }
}
