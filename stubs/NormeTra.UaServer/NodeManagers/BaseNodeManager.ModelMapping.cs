// Stand-in for the OPC UA server SDK (NormeTra.UaServer): linking model instances to the nodes below a root (reads to GetValue, writes to SetValue, the instance as the root's UserData).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NormeTra.UaBase;
using NormeTra.UaServer.Model;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        private readonly Dictionary<NodeId, ModelLink> m_modelLinks = new Dictionary<NodeId, ModelLink>();

        private class ModelLink
        {
            public ModelHandle Handle;
            public ModelMapping Mapping;
            public object SyncLock;
            public double MinimumSamplingInterval;
            public NodeId RootId;
        }

        /// Maps the instance's declarations onto the existing nodes below rootId; returns the handle with a result per mapping.
        public ModelHandle LinkModelToNode(NodeId rootId, object instance, object syncLock = null, IModelMapper mapper = null, double minimumSamplingInterval = 1000)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }

            Node root = FindNodeInServer(rootId);
            if (root == null)
            {
                throw new StatusException(StatusCodes.BadNodeIdUnknown, "The node " + rootId + " to link the model to does not exist.");
            }

            BaseNodeManager owner = GetOwner(rootId);
            if (owner != this)
            {
                return owner.LinkModelToNode(rootId, instance, syncLock, mapper, minimumSamplingInterval);
            }

            IModelMapper modelMapper = mapper ?? instance as IModelMapper;
            ModelHandle handle = modelMapper != null ? modelMapper.GetModelHandle(Server.NamespaceUris, instance) : ModelMapper.CreateModelHandle(Server.NamespaceUris, instance, null);

            foreach (ModelMapping mapping in handle.Mappings)
            {
                Node target = ResolveBrowsePath(root, mapping.BrowsePath);
                if (target == null)
                {
                    mapping.StatusCode = StatusCodes.BadNoMatch;
                    handle.LastResults.Add(mapping.StatusCode);
                    continue;
                }

                mapping.NodeId = target.NodeId;
                ModelLink link = new ModelLink
                {
                    Handle = handle,
                    Mapping = mapping,
                    SyncLock = syncLock,
                    MinimumSamplingInterval = minimumSamplingInterval,
                    RootId = rootId
                };

                BaseNodeManager targetOwner = GetOwner(target.NodeId);
                lock (targetOwner.m_modelLinks)
                {
                    targetOwner.m_modelLinks[target.NodeId] = link;
                }
                handle.LastResults.Add(StatusCodes.Good);
            }

            root.UserData = instance;
            return handle;
        }

        public void UnlinkModelFromNode(NodeId rootId, ModelHandle handle)
        {
            if (handle == null)
            {
                return;
            }

            foreach (ModelMapping mapping in handle.Mappings)
            {
                if (NodeId.IsNull(mapping.NodeId))
                {
                    continue;
                }

                BaseNodeManager owner = GetOwner(mapping.NodeId);
                lock (owner.m_modelLinks)
                {
                    ModelLink link;
                    if (owner.m_modelLinks.TryGetValue(mapping.NodeId, out link) && link.Handle == handle)
                    {
                        owner.m_modelLinks.Remove(mapping.NodeId);
                    }
                }
            }

            Node root = FindNodeInServer(rootId);
            if (root != null && root.UserData == handle.Instance)
            {
                root.UserData = null;
            }
        }

        private ModelLink FindModelLink(NodeId nodeId)
        {
            if (NodeId.IsNull(nodeId))
            {
                return null;
            }

            lock (m_modelLinks)
            {
                ModelLink link;
                return m_modelLinks.TryGetValue(nodeId, out link) ? link : null;
            }
        }

        private void RemoveModelMapping(NodeId nodeId)
        {
            lock (m_modelLinks)
            {
                m_modelLinks.Remove(nodeId);
            }
        }

        private DataValue ReadModelValue(RequestContext context, ModelLink link)
        {
            lock (link.SyncLock ?? link)
            {
                DataValue value = ModelMapper.GetValue(context, link.Handle, link.Mapping);
                if (value != null && value.ServerTimestamp == DateTime.MinValue)
                {
                    value.ServerTimestamp = DateTime.UtcNow;
                }
                return value ?? new DataValue(StatusCodes.BadNoData);
            }
        }

        private StatusCode WriteModelValue(RequestContext context, ModelLink link, DataValue value)
        {
            if ((link.Mapping.AccessLevel & WellKnownIds.CurrentWrite) == 0)
            {
                return StatusCodes.BadNotWritable;
            }

            bool written;
            lock (link.SyncLock ?? link)
            {
                written = ModelMapper.SetValue(context, link.Handle, link.Mapping, value);
            }

            if (!written)
            {
                return StatusCodes.BadNotWritable;
            }

            NotifyValueChanged(link.Mapping.NodeId);
            return StatusCodes.Good;
        }

        /// Follows the browse path along forward hierarchical references; a name matches in its namespace, or in any namespace when that is not registered.
        private Node ResolveBrowsePath(Node root, IList<QualifiedName> browsePath)
        {
            Node current = root;
            if (browsePath == null)
            {
                return current;
            }

            foreach (QualifiedName name in browsePath)
            {
                Node exact = null;
                Node byName = null;
                foreach (ReferenceNode reference in current.FindReferences(null, false))
                {
                    if (reference.ReferenceTypeId == WellKnownIds.HasSubtype || !IsReferenceOfType(reference.ReferenceTypeId, WellKnownIds.HierarchicalReferences))
                    {
                        continue;
                    }

                    Node child = FindNodeInServer(ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris));
                    if (child == null || child.BrowseName == null || child.BrowseName.Name != name.Name)
                    {
                        continue;
                    }

                    if (child.BrowseName.NamespaceIndex == name.NamespaceIndex)
                    {
                        exact = child;
                        break;
                    }

                    byName = byName ?? child;
                }

                current = exact ?? byName;
                if (current == null)
                {
                    return null;
                }
            }

            return current;
        }
    }
}
