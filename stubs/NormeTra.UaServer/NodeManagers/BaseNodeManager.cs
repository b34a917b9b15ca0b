// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager (construction, namespaces, in-memory node table, life cycle).
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager : INodeManager, IIOManager, IMethodManager, IObjectMappingManager, INodeManagementManager, IUserAccessManager, IDisposable
    {
        private readonly object m_inMemoryNodeLock = new object();
        private readonly Dictionary<NodeId, Node> m_nodes = new Dictionary<NodeId, Node>();
        private readonly List<ushort> m_namespaceIndexes = new List<ushort>();
        private readonly string[] m_namespaceUris;
        private bool m_disposed;

        public BaseNodeManager(ServerManager server, params string[] namespaceUris)
        {
            Server = server ?? throw new ArgumentNullException(nameof(server));
            m_namespaceUris = namespaceUris ?? Array.Empty<string>();
            NodeIdGenerationSettings = new NodeIdGenerationSettings();
            server.RegisterNodeManager(this);

            foreach (string namespaceUri in m_namespaceUris)
            {
                AddNamespaceUri(namespaceUri);
            }

            if (m_namespaceIndexes.Count > 0)
            {
                DefaultNamespaceIndex = m_namespaceIndexes[0];
            }
        }

        public ServerManager Server { get; private set; }
        public ushort DefaultNamespaceIndex { get; set; }
        /// Permissions of nodes that carry none themselves.
        public INodeAccessInfo DefaultPermissions { get; set; }
        public NodeIdGenerationSettings NodeIdGenerationSettings { get; private set; }
        public object InMemoryNodeLock => m_inMemoryNodeLock;

        /// The nodes held in memory by this manager (take InMemoryNodeLock while enumerating).
        public IEnumerable<Node> InMemoryNodes => m_nodes.Values;

        public IList<ushort> NamespaceIndexes
        {
            get
            {
                lock (m_namespaceIndexes)
                {
                    return m_namespaceIndexes.ToList();
                }
            }
        }

        /// Adds the namespace to the server; NodeIds of a namespace that no other manager registered before are routed to this manager.
        public ushort AddNamespaceUri(string namespaceUri)
        {
            if (String.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException(nameof(namespaceUri));
            }

            ushort index = Server.RegisterNamespace(namespaceUri, this);
            lock (m_namespaceIndexes)
            {
                if (!m_namespaceIndexes.Contains(index))
                {
                    m_namespaceIndexes.Add(index);
                }
            }
            return index;
        }

        public virtual void Startup()
        {
            Server.RegisterNodeManager(this);
            foreach (string namespaceUri in m_namespaceUris)
            {
                AddNamespaceUri(namespaceUri);
            }
        }

        public virtual void Shutdown()
        {
            StopAllMonitoring();
        }

        public virtual void SessionOpened(Session session)
        {
        }

        public virtual void SessionActivated(Session session)
        {
        }

        public virtual void SessionClosed(Session session)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_disposed)
            {
                return;
            }

            m_disposed = true;
            if (disposing)
            {
                Server.UnregisterNodeManager(this);
            }
        }

        /// The in-memory node with the id (held by this manager), or null.
        public Node FindInMemoryNode(NodeId nodeId)
        {
            if (NodeId.IsNull(nodeId))
            {
                return null;
            }

            lock (m_inMemoryNodeLock)
            {
                Node node;
                return m_nodes.TryGetValue(nodeId, out node) ? node : null;
            }
        }

        /// Follows the browse names from the source along references of the type (or its subtypes) in the direction; null when a step does not match.
        public Node FindInMemoryNode(NodeId sourceId, NodeId referenceTypeId, bool isInverse, params QualifiedName[] browseNames)
        {
            Node current = FindNodeInServer(sourceId);
            if (browseNames == null)
            {
                return current;
            }

            foreach (QualifiedName browseName in browseNames)
            {
                if (current == null)
                {
                    return null;
                }

                Node next = null;
                foreach (ReferenceNode reference in current.FindAllReferences())
                {
                    if (reference.IsInverse != isInverse || !IsReferenceOfType(reference.ReferenceTypeId, referenceTypeId))
                    {
                        continue;
                    }

                    Node target = FindNodeInServer(ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris));
                    if (target != null && target.BrowseName == browseName)
                    {
                        next = target;
                        break;
                    }
                }

                current = next;
            }

            return current;
        }

        /// Finds a node in the manager that owns its namespace.
        internal Node FindNodeInServer(NodeId nodeId)
        {
            if (NodeId.IsNull(nodeId))
            {
                return null;
            }

            Node node = FindInMemoryNode(nodeId);
            if (node != null)
            {
                return node;
            }

            BaseNodeManager owner = Server.FindNamespaceOwner(nodeId.NamespaceIndex) as BaseNodeManager;
            return owner != null && owner != this ? owner.FindInMemoryNode(nodeId) : null;
        }

        internal bool IsReferenceOfType(NodeId referenceTypeId, NodeId expectedTypeId)
        {
            if (NodeId.IsNull(expectedTypeId) || referenceTypeId == expectedTypeId)
            {
                return true;
            }

            return Server.TypeManager.IsTypeOf(referenceTypeId, expectedTypeId);
        }

        internal void AddNodeToTable(Node node)
        {
            lock (m_inMemoryNodeLock)
            {
                m_nodes[node.NodeId] = node;
            }
        }

        internal bool RemoveNodeFromTable(NodeId nodeId)
        {
            lock (m_inMemoryNodeLock)
            {
                return m_nodes.Remove(nodeId);
            }
        }

        internal void ClearNodeTable()
        {
            lock (m_inMemoryNodeLock)
            {
                m_nodes.Clear();
            }
        }
    }
}
