// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the root node manager that routes NodeIds to the node manager owning their namespace.
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class RootNodeManager
    {
        private readonly ServerManager m_server;

        internal RootNodeManager(ServerManager server)
        {
            m_server = server;
        }

        public INodeManager FindNodeManager(ushort namespaceIndex)
        {
            return m_server.FindNamespaceOwner(namespaceIndex);
        }

        public INodeManager FindNodeManager(int namespaceIndex)
        {
            return namespaceIndex < 0 || namespaceIndex > ushort.MaxValue ? null : FindNodeManager((ushort)namespaceIndex);
        }

        /// Adds the node through the manager that owns the namespace of the requested NodeId (or of the parent).
        public StatusCode AddNode(RequestContext context, AddNodeSettings settings, out NodeId assignedNodeId)
        {
            assignedNodeId = null;
            NodeId routingId = !NodeId.IsNull(settings?.RequestedNodeId) ? settings.RequestedNodeId : settings?.ParentNodeId;
            INodeManagementManager manager = NodeId.IsNull(routingId) ? null : FindNodeManager(routingId.NamespaceIndex) as INodeManagementManager;
            if (manager == null)
            {
                return ServerStatusCodes.BadNodeIdRejected;
            }

            return manager.AddNode(context, settings, out assignedNodeId);
        }

        public StatusCode DeleteNode(RequestContext context, NodeId nodeId, bool deleteChildren)
        {
            INodeManagementManager manager = NodeId.IsNull(nodeId) ? null : FindNodeManager(nodeId.NamespaceIndex) as INodeManagementManager;
            if (manager == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            return manager.DeleteNode(context, nodeId, deleteChildren);
        }
    }
}
