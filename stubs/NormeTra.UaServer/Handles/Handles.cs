// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the handles a node manager hands out for nodes, attributes, methods, notifiers and monitored items.
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    /// <summary>
    /// Declares the handles a node manager hands out; each node-level handle keeps its node
    /// manager, user access manager and node id from HandleBase, while a monitored item handle
    /// refers to either a node attribute handle or a notifier handle, whichever constructor set it,
    /// and takes its NodeId from that.
    /// </summary>
    public class HandleBase
    {
        public HandleBase()
        {
        }

        public HandleBase(INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId nodeId)
        {
            NodeManager = nodeManager;
            UserAccessManager = userAccessManager;
            NodeId = nodeId;
        }

        public INodeManager NodeManager { get; set; }
        public IUserAccessManager UserAccessManager { get; set; }
        public NodeId NodeId { get; set; }
        /// The object the handle refers to (for in-memory nodes: the Node).
        public object UserData { get; set; }
        /// Data attached to the node by the application (for in-memory nodes: Node.UserData).
        public object NodeData { get; set; }
    }

    public class ViewHandle : HandleBase
    {
        public ViewHandle(INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId viewId) : base(nodeManager, userAccessManager, viewId)
        {
        }
    }

    public class BrowseHandle : HandleBase
    {
        public BrowseHandle(INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId nodeId) : base(nodeManager, userAccessManager, nodeId)
        {
        }
    }

    public class NodeAttributeHandle : HandleBase
    {
        public NodeAttributeHandle(IIOManager ioManager, INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId nodeId, uint attributeId) : base(nodeManager, userAccessManager, nodeId)
        {
            IOManager = ioManager;
            AttributeId = attributeId;
        }

        public IIOManager IOManager { get; set; }
        public uint AttributeId { get; set; }
        public BrowseHandle BrowseHandle { get; set; }
    }

    public class MethodHandle : HandleBase
    {
        public MethodHandle(IMethodManager methodManager, INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId objectId, NodeId methodId) : base(nodeManager, userAccessManager, objectId)
        {
            MethodManager = methodManager;
            MethodId = methodId;
            MethodDeclarationId = methodId;
        }

        public IMethodManager MethodManager { get; set; }
        public NodeId ObjectId => NodeId;
        public NodeId MethodId { get; set; }
        /// The instance declaration the method was created from (the method id itself when there is none).
        public NodeId MethodDeclarationId { get; set; }
        public CallMethodEventHandler Dispatcher { get; set; }
        public BrowseHandle BrowseHandle { get; set; }
    }

    public class NotifierHandle : HandleBase
    {
        public NotifierHandle(INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId notifierId) : base(nodeManager, userAccessManager, notifierId)
        {
        }
    }

    public class HistoryDataHandle : HandleBase
    {
        public HistoryDataHandle(INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId variableId) : base(nodeManager, userAccessManager, variableId)
        {
        }
    }

    public class HistoryEventHandle : HandleBase
    {
        public HistoryEventHandle(INodeManager nodeManager, IUserAccessManager userAccessManager, NodeId notifierId) : base(nodeManager, userAccessManager, notifierId)
        {
        }
    }

    public class MonitoredItemHandle
    {
        public MonitoredItemHandle(NodeAttributeHandle nodeHandle, uint monitoredItemId)
        {
            NodeHandle = nodeHandle;
            MonitoredItemId = monitoredItemId;
        }

        public MonitoredItemHandle(NotifierHandle notifierHandle, uint monitoredItemId)
        {
            NotifierHandle = notifierHandle;
            MonitoredItemId = monitoredItemId;
        }

        public NodeAttributeHandle NodeHandle { get; private set; }
        public NotifierHandle NotifierHandle { get; private set; }
        public uint MonitoredItemId { get; private set; }
        public NodeId NodeId => NodeHandle != null ? NodeHandle.NodeId : NotifierHandle?.NodeId;
        public object UserData { get; set; }
    }

    public class NodeAttributeOperationHandle
    {
        public IIOManager IOManager { get; set; }
        public NodeAttributeHandle NodeHandle { get; set; }
        public NodeId NodeId => NodeHandle?.NodeId;
        public TransactionHandle Transaction { get; set; }
        internal int Index { get; set; }
    }

    public class MonitoredItemOperationHandle
    {
        public IIOManager IOManager { get; set; }
        public MonitoredItemHandle ItemHandle { get; set; }
        public NotifierHandle NotifierHandle { get; set; }
        public TransactionHandle Transaction { get; set; }
        internal int Index { get; set; }
    }

    public class MethodOperationHandle
    {
        public IMethodManager MethodManager { get; set; }
        public MethodHandle MethodHandle { get; set; }
        public TransactionHandle Transaction { get; set; }
        internal int Index { get; set; }
    }

    public class BrowseOperationHandle
    {
        public BrowseHandle BrowseHandle { get; set; }
        internal int Index { get; set; }
    }
}
