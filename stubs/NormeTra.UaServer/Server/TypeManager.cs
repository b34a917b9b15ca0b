// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the type tree of the server's address space (HasSubtype references).
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class TypeManager : ITypeTable
    {
        private readonly ServerManager m_server;

        internal TypeManager(ServerManager server)
        {
            m_server = server;
        }

        /// The supertype of the type (the source of its inverse HasSubtype reference), or null.
        public NodeId FindSuperType(NodeId typeId)
        {
            if (NodeId.IsNull(typeId) || m_server.RootNodeManager == null)
            {
                return null;
            }

            BaseNodeManager manager = m_server.RootNodeManager.FindNodeManager(typeId.NamespaceIndex) as BaseNodeManager;
            Node node = manager?.FindInMemoryNode(typeId);
            if (node == null)
            {
                return null;
            }

            foreach (ReferenceNode reference in node.FindReferences(ReferenceTypeIds.HasSubtype, true))
            {
                return ExpandedNodeId.ToNodeId(reference.TargetId, m_server.NamespaceUris);
            }

            return null;
        }

        /// True when the type is the supertype itself or one of its subtypes.
        public bool IsTypeOf(NodeId subTypeId, NodeId superTypeId)
        {
            if (NodeId.IsNull(subTypeId) || NodeId.IsNull(superTypeId))
            {
                return false;
            }

            NodeId typeId = subTypeId;
            for (int depth = 0; depth < 64 && !NodeId.IsNull(typeId); depth++)
            {
                if (typeId == superTypeId)
                {
                    return true;
                }
                typeId = FindSuperType(typeId);
            }

            return false;
        }
    }
}
