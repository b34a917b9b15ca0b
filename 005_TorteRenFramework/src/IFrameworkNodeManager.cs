/*
 * Node manager contract that extends three inherited manager interfaces with the operations shown
 * here. It creates objects, variables and methods and generates node ids. It looks nodes up in
 * memory, by reference and browse name, or along a browse path. It attaches variables to fixed
 * Variant values or VariableBinding instances, reports events and model changes, and updates node
 * versions. Condition-refresh sources are registered and unregistered here, and the manager
 * exposes an object named as the lock for in-memory nodes.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework
{
    using Binding;
    using System;
    using DataInfo;
    using DataSource;
    using Implementation;

    public interface IFrameworkNodeManager : IObjectMappingManager, INodeManagementManager, IStructureProviderManager
    {
        void AddNodeVersionProperty(NodeId parentNodeId, Boolean checkIfExist = true);

        MethodNode CreateMethod(RequestContext context, CreateMethodSettings settings);

        /// <summary>
        /// One overload takes an explicit namespace index and the other leaves it out.
        /// </summary>
        NodeId CreateNextNodeId(ExpandedNodeId parentNodeId, QualifiedName browseName, NodeClass nodeClass, UInt16 namespaceIndex);

        NodeId CreateNextNodeId(ExpandedNodeId parentNodeId, QualifiedName browseName, NodeClass nodeClass);

        ObjectNode CreateObject(RequestContext context, CreateObjectSettings settings);

        ObjectNode CreateObject(ExpandedNodeId parentId, String browseName, ExpandedNodeId typeId, NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null);

        ObjectNode CreateObject(ExpandedNodeId parentId, AbsoluteName absoluteName, ExpandedNodeId typeId, NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null);

        ObjectNode CreateObject(ExpandedNodeId parentId, QualifiedName browseName, ExpandedNodeId typeId, NodeId referenceTypeId, LocalizedText description = null, LocalizedText displayName = null);

        VariableNode CreateVariable(RequestContext context, CreateVariableSettings settings);

        VariableNode CreateVariable(CreateVariableSettings settings);

        Node FindInMemoryNode(NodeId sourceId, NodeId referenceTypeId, Boolean isInverse, params QualifiedName[] browseNames);

        Node FindInMemoryNode(NodeId nodeId);

        /// <summary>
        /// The default mask is the bitwise OR of the Object, Variable and Method node classes; pass
        /// another mask to change which node classes the search considers.
        /// </summary>
        T FindNodeByBrowsePath<T>(ExpandedNodeId startId, String[] browsePath, UInt32 nodeClassMask = (UInt32)(NodeClass.Object | NodeClass.Variable | NodeClass.Method)) where T : Node;

        NodeId FindNodeIdByBrowsePath(ExpandedNodeId startId, String[] browsePath, UInt32 nodeClassMask = (UInt32)(NodeClass.Object | NodeClass.Variable | NodeClass.Method));

        VariableNode GetVariableTemplateNode(ExpandedNodeId parentNodeTypeId, params string[] browsePath);

        Boolean IsNotifierForSource(NotifierHandle notifierHandle, NodeId sourceId);

        void Register(IConditionRefresh conditionRefreshSource);

        void ReportEvent(NodeId notifierId, GenericEvent e);

        void ReportModelChanged(NodeId nodeId, NodeId typeId, UpdateNodeFlags changeFlags);

        void ReportModelChanged(InstanceNode node, UpdateNodeFlags changeFlags);

        /// <summary>
        /// Each overload takes the variable either as a node id or as a node, and a value either as
        /// a fixed Variant or as a VariableBinding.
        /// </summary>
        VariableNode SetupVariable(ExpandedNodeId variableNodeId, Variant value);

        VariableNode SetupVariable(ExpandedNodeId variableNodeId, VariableBinding binding);

        VariableNode SetupVariable(VariableNode variable, VariableBinding binding);

        VariableNode SetupVariable(VariableNode variable, Variant value);

        /// <summary>
        /// Counterpart of Register; the Boolean result reports the outcome of the removal.
        /// </summary>
        Boolean UnRegister(IConditionRefresh conditionRefreshSource);

        void UpdateNodeVersion(NodeId nodeId, NodeId typeId, UpdateNodeFlags changeFlags);

        void UpdateNodeVersion(InstanceNode node, UpdateNodeFlags changeFlags);

        object InMemoryNodeLock { get; }

        bool NodeIdAutoGenerationEnabled { get; }
    }
}
