// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager's address-space building (create/delete nodes and references, type instantiation, node settings).
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        private readonly Dictionary<NodeId, VariableConfiguration> m_variableConfigurations = new Dictionary<NodeId, VariableConfiguration>();
        private readonly Dictionary<NodeId, NodeId> m_instanceDeclarations = new Dictionary<NodeId, NodeId>();

        private class VariableConfiguration
        {
            public uint HandleType;
            public object UserData;
        }

        public ObjectNode CreateObject(RequestContext context, CreateObjectSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            NodeId typeId = NodeId.IsNull(settings.TypeDefinitionId) ? WellKnownIds.BaseObjectType : settings.TypeDefinitionId;
            ObjectNode node = new ObjectNode
            {
                EventNotifier = settings.EventNotifier,
                TypeDefinitionId = typeId
            };

            List<Node> added = new List<Node>();
            AddInstance(context, node, settings, NodeClass.Object, added);
            InstantiateDeclarations(context, node, typeId, added);
            AfterNodesAdded(context, added);
            return node;
        }

        public VariableNode CreateVariable(RequestContext context, CreateVariableSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            NodeId typeId = NodeId.IsNull(settings.TypeDefinitionId) ? WellKnownIds.BaseDataVariableType : settings.TypeDefinitionId;
            VariableNode node = new VariableNode
            {
                TypeDefinitionId = typeId,
                DataType = NodeId.IsNull(settings.DataType) ? WellKnownIds.BaseDataType : settings.DataType,
                ValueRank = settings.ValueRank,
                ArrayDimensions = settings.ArrayDimensions,
                AccessLevel = settings.AccessLevel,
                UserAccessLevel = settings.AccessLevel,
                MinimumSamplingInterval = settings.MinimumSamplingInterval,
                Historizing = settings.Historizing,
                Value = settings.Value,
                ModellingRuleId = settings.ModellingRuleId
            };

            List<Node> added = new List<Node>();
            AddInstance(context, node, settings, NodeClass.Variable, added);
            if (settings.ValueType != 0 || settings.ValueData != null)
            {
                SetVariableConfiguration(node.NodeId, settings.ValueType, settings.ValueData);
            }

            InstantiateDeclarations(context, node, typeId, added);
            AfterNodesAdded(context, added);
            return node;
        }

        public MethodNode CreateMethod(RequestContext context, CreateMethodSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            MethodNode node = new MethodNode
            {
                Executable = settings.Executable,
                UserExecutable = settings.Executable,
                ModellingRuleId = settings.ModellingRuleId
            };

            List<Node> added = new List<Node>();
            AddInstance(context, node, settings, NodeClass.Method, added);

            if (settings.InputArguments != null && settings.InputArguments.Count > 0)
            {
                added.Add(AddArgumentsProperty(context, node, "InputArguments", settings.InputArguments));
            }

            if (settings.OutputArguments != null && settings.OutputArguments.Count > 0)
            {
                added.Add(AddArgumentsProperty(context, node, "OutputArguments", settings.OutputArguments));
            }

            AfterNodesAdded(context, added);
            return node;
        }

        /// Adds an object node below the parent (NodeManagement AddNodes semantics).
        public virtual StatusCode AddNode(RequestContext context, AddNodeSettings settings, out NodeId assignedNodeId)
        {
            assignedNodeId = null;
            if (settings == null)
            {
                return StatusCodes.BadInvalidArgument;
            }

            ObjectAttributes attributes = settings.Attributes as ObjectAttributes;
            try
            {
                ObjectNode node = CreateObject(context, new CreateObjectSettings
                {
                    ParentNodeId = settings.ParentNodeId,
                    ReferenceTypeId = settings.ReferenceTypeId,
                    RequestedNodeId = settings.RequestedNodeId,
                    BrowseName = settings.BrowseName,
                    DisplayName = attributes?.DisplayName,
                    Description = attributes?.Description,
                    EventNotifier = attributes?.EventNotifier ?? 0,
                    TypeDefinitionId = settings.TypeDefinitionId
                });
                assignedNodeId = node.NodeId;
                return StatusCodes.Good;
            }
            catch (StatusException e)
            {
                return e.StatusCode;
            }
        }

        /// Deletes the node and its hierarchical children owned by this manager; with deleteChildren the references other nodes hold to them go too.
        public virtual StatusCode DeleteNode(RequestContext context, NodeId nodeId, bool deleteChildren)
        {
            Node node = FindInMemoryNode(nodeId);
            if (node == null)
            {
                BaseNodeManager owner = Server.FindNamespaceOwner(nodeId?.NamespaceIndex ?? 0) as BaseNodeManager;
                if (owner != null && owner != this && owner.FindInMemoryNode(nodeId) != null)
                {
                    return owner.DeleteNode(context, nodeId, deleteChildren);
                }
                return StatusCodes.BadNodeIdUnknown;
            }

            List<Node> toDelete = new List<Node>();
            CollectChildren(node, toDelete, new HashSet<NodeId>());

            foreach (Node deleted in toDelete)
            {
                RemoveNodeFromTable(deleted.NodeId);
                lock (m_variableConfigurations)
                {
                    m_variableConfigurations.Remove(deleted.NodeId);
                    m_instanceDeclarations.Remove(deleted.NodeId);
                }
                RemoveModelMapping(deleted.NodeId);
                StopMonitoringOfNode(deleted.NodeId);
            }

            HashSet<NodeId> deletedIds = new HashSet<NodeId>(toDelete.Select(n => n.NodeId));
            foreach (Node deleted in toDelete)
            {
                foreach (ReferenceNode reference in deleted.FindAllReferences())
                {
                    NodeId targetId = ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris);
                    if (targetId == null || deletedIds.Contains(targetId))
                    {
                        continue;
                    }

                    // the reference back from the surviving node always goes when it makes the deleted node its child.
                    if (deleteChildren || reference.IsInverse)
                    {
                        Node target = FindNodeInServer(targetId);
                        if (target != null)
                        {
                            lock (target.ReferenceTable)
                            {
                                target.ReferenceTable.Remove(reference.ReferenceTypeId, !reference.IsInverse, deleted.NodeId);
                            }
                        }
                    }
                }
            }

            return StatusCodes.Good;
        }

        public virtual StatusCode AddReference(RequestContext context, NodeId sourceNodeId, NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetNodeId, bool addBiDirectional)
        {
            Node source = FindNodeInServer(sourceNodeId);
            if (source == null)
            {
                return ServerStatusCodes.BadSourceNodeIdInvalid;
            }

            if (NodeId.IsNull(referenceTypeId))
            {
                return ServerStatusCodes.BadReferenceTypeIdInvalid;
            }

            lock (source.ReferenceTable)
            {
                source.ReferenceTable.Add(referenceTypeId, isInverse, targetNodeId);
            }

            if (addBiDirectional)
            {
                Node target = FindNodeInServer(ExpandedNodeId.ToNodeId(targetNodeId, Server.NamespaceUris));
                if (target != null)
                {
                    lock (target.ReferenceTable)
                    {
                        target.ReferenceTable.Add(referenceTypeId, !isInverse, sourceNodeId);
                    }
                }
            }

            return StatusCodes.Good;
        }

        public virtual StatusCode DeleteReference(RequestContext context, NodeId sourceNodeId, NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetNodeId, bool deleteBiDirectional)
        {
            Node source = FindNodeInServer(sourceNodeId);
            if (source == null)
            {
                return ServerStatusCodes.BadSourceNodeIdInvalid;
            }

            bool removed;
            lock (source.ReferenceTable)
            {
                removed = source.ReferenceTable.Remove(referenceTypeId, isInverse, targetNodeId);
            }

            if (deleteBiDirectional)
            {
                Node target = FindNodeInServer(ExpandedNodeId.ToNodeId(targetNodeId, Server.NamespaceUris));
                if (target != null)
                {
                    lock (target.ReferenceTable)
                    {
                        target.ReferenceTable.Remove(referenceTypeId, !isInverse, sourceNodeId);
                    }
                }
            }

            return removed ? StatusCodes.Good : StatusCodes.BadNotFound;
        }

        /// A new NodeId for a node created below the parent: string ids chain from a string parent ("Parent.Name"), otherwise numeric ids from the counter.
        protected virtual NodeId CreateNodeId(NodeId parentNodeId, QualifiedName browseName, NodeClass nodeClass, ushort namespaceIndex)
        {
            if (parentNodeId != null && parentNodeId.IdType == IdType.String && browseName != null && parentNodeId.NamespaceIndex == namespaceIndex)
            {
                NodeId candidate = new NodeId(parentNodeId.Identifier + NodeIdGenerationSettings.ComponentDelimiter + browseName.Name, namespaceIndex);
                if (FindInMemoryNode(candidate) == null)
                {
                    return candidate;
                }
            }

            lock (m_inMemoryNodeLock)
            {
                while (true)
                {
                    NodeId candidate = new NodeId(NodeIdGenerationSettings.NextNumericId++, namespaceIndex);
                    if (!m_nodes.ContainsKey(candidate))
                    {
                        return candidate;
                    }
                }
            }
        }

        /// Called with every node a CreateObject/CreateVariable/CreateMethod call added.
        protected virtual void AfterNodesAdded(RequestContext context, IList<Node> nodes)
        {
        }

        /// Values of the variable are served through the node manager's Read/Write (handle UserData = userData) unless handleType is 0 and userData is null.
        public void SetVariableConfiguration(NodeId nodeId, uint handleType, object userData)
        {
            lock (m_variableConfigurations)
            {
                if (handleType == 0 && userData == null)
                {
                    m_variableConfigurations.Remove(nodeId);
                }
                else
                {
                    m_variableConfigurations[nodeId] = new VariableConfiguration { HandleType = handleType, UserData = userData };
                }
            }
        }

        /// Sets UserData of the parent's child with the browse name (e.g. the dispatcher of a MethodSet object).
        public StatusCode SetChildUserData(NodeId parentNodeId, QualifiedName childName, object userData)
        {
            Node child = FindInMemoryNode(parentNodeId, WellKnownIds.HierarchicalReferences, false, childName);
            if (child == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            child.UserData = userData;
            return StatusCodes.Good;
        }

        /// Sets the permissions of the node and, if asked, of every node below it (hierarchical references, all managers).
        public void SetNodePermissions(NodeId nodeId, INodeAccessInfo permissions, bool recursive)
        {
            Node node = FindNodeInServer(nodeId);
            if (node == null)
            {
                return;
            }

            if (!recursive)
            {
                node.Permissions = permissions;
                return;
            }

            List<Node> nodes = new List<Node>();
            CollectChildren(node, nodes, new HashSet<NodeId>(), true);
            foreach (Node child in nodes)
            {
                child.Permissions = permissions;
            }
        }

        public virtual NodeMetadata GetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            Node node = browseHandle?.UserData as Node ?? FindNodeInServer(browseHandle?.NodeId);
            if (node == null)
            {
                return null;
            }

            if (nodeClassFilter != NodeClass.Unspecified && (node.NodeClass & nodeClassFilter) == 0)
            {
                return null;
            }

            return CreateMetadata(node);
        }

        internal NodeMetadata CreateMetadata(Node node)
        {
            NodeMetadata metadata = new NodeMetadata
            {
                NodeId = node.NodeId,
                NodeClass = node.NodeClass,
                BrowseName = node.BrowseName,
                DisplayName = node.DisplayName,
                Description = node.Description,
                ValueRank = ValueRanks.Scalar
            };

            InstanceNode instance = node as InstanceNode;
            if (instance != null && !NodeId.IsNull(instance.TypeDefinitionId))
            {
                metadata.TypeDefinitionId = instance.TypeDefinitionId;
            }

            switch (node)
            {
                case VariableNode variable:
                    metadata.DataTypeId = variable.DataType;
                    metadata.ValueRank = variable.ValueRank;
                    metadata.ArrayDimensions = variable.ArrayDimensions;
                    metadata.AccessLevel = variable.AccessLevel;
                    break;
                case VariableTypeNode variableType:
                    metadata.DataTypeId = variableType.DataType;
                    metadata.ValueRank = variableType.ValueRank;
                    metadata.ArrayDimensions = variableType.ArrayDimensions;
                    break;
                case ObjectNode objectNode:
                    metadata.EventNotifier = objectNode.EventNotifier;
                    break;
                case MethodNode method:
                    metadata.Executable = method.Executable;
                    break;
            }

            return metadata;
        }

        /// The instance declaration a node was created from (null when it was not created from a type).
        internal NodeId GetInstanceDeclaration(NodeId nodeId)
        {
            lock (m_variableConfigurations)
            {
                NodeId declarationId;
                return m_instanceDeclarations.TryGetValue(nodeId, out declarationId) ? declarationId : null;
            }
        }

        private object GetVariableConfiguration(NodeId nodeId, out bool external)
        {
            lock (m_variableConfigurations)
            {
                VariableConfiguration configuration;
                external = m_variableConfigurations.TryGetValue(nodeId, out configuration);
                return external ? configuration.UserData : null;
            }
        }

        private void AddInstance(RequestContext context, InstanceNode node, CreateInstanceSettings settings, NodeClass nodeClass, List<Node> added)
        {
            if (QualifiedName.IsNull(settings.BrowseName))
            {
                throw new StatusException(StatusCodes.BadBrowseNameInvalid);
            }

            Node parent = NodeId.IsNull(settings.ParentNodeId) ? null : FindNodeInServer(settings.ParentNodeId);
            if (!NodeId.IsNull(settings.ParentNodeId) && parent == null)
            {
                throw new StatusException(ServerStatusCodes.BadParentNodeIdInvalid, "Parent " + settings.ParentNodeId + " not found.");
            }

            NodeId nodeId = settings.RequestedNodeId;
            if (NodeId.IsNull(nodeId))
            {
                nodeId = CreateNodeId(settings.ParentNodeId, settings.BrowseName, nodeClass, DefaultNamespaceIndex);
            }

            if (FindNodeInServer(nodeId) != null)
            {
                throw new StatusException(StatusCodes.BadNodeIdExists, "Node " + nodeId + " exists already.");
            }

            node.NodeId = nodeId;
            node.NodeClass = nodeClass;
            node.BrowseName = settings.BrowseName;
            node.DisplayName = settings.DisplayName ?? new LocalizedText(settings.BrowseName.Name);
            node.Description = settings.Description;
            node.UserData = settings.NodeData;
            node.ParentNodeId = settings.ParentNodeId;
            node.Permissions = settings.Permissions;

            BaseNodeManager owner = GetOwner(nodeId);
            owner.AddNodeToTable(node);

            if (!NodeId.IsNull(node.TypeDefinitionId))
            {
                node.ReferenceTable.Add(WellKnownIds.HasTypeDefinition, false, node.TypeDefinitionId);
            }

            if (!NodeId.IsNull(node.ModellingRuleId))
            {
                node.ReferenceTable.Add(WellKnownIds.HasModellingRule, false, node.ModellingRuleId);
            }

            if (parent != null)
            {
                NodeId referenceTypeId = NodeId.IsNull(settings.ReferenceTypeId) ? DefaultReferenceType(parent, nodeClass) : settings.ReferenceTypeId;
                AddReference(context, parent.NodeId, referenceTypeId, false, nodeId, true);
            }

            added.Add(node);
        }

        private static NodeId DefaultReferenceType(Node parent, NodeClass nodeClass)
        {
            if (nodeClass == NodeClass.Object && parent is ObjectNode objectParent && objectParent.TypeDefinitionId == WellKnownIds.FolderType)
            {
                return WellKnownIds.Organizes;
            }

            return WellKnownIds.HasComponent;
        }

        private BaseNodeManager GetOwner(NodeId nodeId)
        {
            if (NamespaceIndexes.Contains(nodeId.NamespaceIndex))
            {
                return this;
            }

            return Server.FindNamespaceOwner(nodeId.NamespaceIndex) as BaseNodeManager ?? this;
        }

        private VariableNode AddArgumentsProperty(RequestContext context, MethodNode method, string name, IList<Argument> arguments)
        {
            VariableNode property = new VariableNode
            {
                TypeDefinitionId = WellKnownIds.PropertyType,
                DataType = WellKnownIds.Argument,
                ValueRank = ValueRanks.OneDimension,
                ArrayDimensions = new UInt32Collection { (uint)arguments.Count },
                Value = new Variant(arguments.Select(a => new ExtensionObject(a)).ToArray()),
                ModellingRuleId = WellKnownIds.ModellingRuleMandatory
            };

            List<Node> added = new List<Node>();
            AddInstance(context, property, new CreateInstanceSettings
            {
                ParentNodeId = method.NodeId,
                ReferenceTypeId = WellKnownIds.HasProperty,
                BrowseName = new QualifiedName(name, 0),
                Permissions = method.Permissions
            }, NodeClass.Variable, added);
            return property;
        }

        /// Adds copies of the mandatory instance declarations of the type (and its supertypes) below the instance, recursively.
        private void InstantiateDeclarations(RequestContext context, InstanceNode instance, NodeId typeId, List<Node> added)
        {
            foreach (Node declaration in GetMandatoryDeclarations(typeId))
            {
                InstantiateDeclaration(context, instance, declaration, added, 0);
            }
        }

        private void InstantiateDeclaration(RequestContext context, Node parent, Node declaration, List<Node> added, int depth)
        {
            if (depth > 16 || FindInMemoryNode(parent.NodeId, null, false, declaration.BrowseName) != null)
            {
                return;
            }

            InstanceNode copy;
            NodeClass nodeClass = declaration.NodeClass;
            switch (declaration)
            {
                case VariableNode variable:
                    copy = new VariableNode
                    {
                        DataType = variable.DataType,
                        ValueRank = variable.ValueRank,
                        ArrayDimensions = variable.ArrayDimensions,
                        AccessLevel = variable.AccessLevel,
                        UserAccessLevel = variable.UserAccessLevel,
                        MinimumSamplingInterval = variable.MinimumSamplingInterval,
                        Historizing = variable.Historizing,
                        Value = new Variant(TypeUtils.Clone(variable.Value.Value), variable.Value.TypeInfo)
                    };
                    break;
                case MethodNode method:
                    copy = new MethodNode { Executable = method.Executable, UserExecutable = method.UserExecutable };
                    break;
                case ObjectNode objectNode:
                    copy = new ObjectNode { EventNotifier = objectNode.EventNotifier };
                    break;
                default:
                    return;
            }

            InstanceNode declarationInstance = (InstanceNode)declaration;
            copy.TypeDefinitionId = declarationInstance.TypeDefinitionId;

            NodeId referenceTypeId = WellKnownIds.HasComponent;
            foreach (ReferenceNode reference in declaration.FindReferences(null, true))
            {
                if (IsReferenceOfType(reference.ReferenceTypeId, WellKnownIds.HierarchicalReferences))
                {
                    referenceTypeId = reference.ReferenceTypeId;
                    break;
                }
            }

            AddInstance(context, copy, new CreateInstanceSettings
            {
                ParentNodeId = parent.NodeId,
                ReferenceTypeId = referenceTypeId,
                BrowseName = declaration.BrowseName,
                DisplayName = declaration.DisplayName,
                Description = declaration.Description,
                ParentAsOwner = true
            }, nodeClass, added);

            lock (m_variableConfigurations)
            {
                GetOwner(copy.NodeId).m_instanceDeclarations[copy.NodeId] = declaration.NodeId;
            }

            // children of the declaration itself (e.g. method arguments), then those of its type.
            foreach (Node child in GetDeclarationChildren(declaration, true))
            {
                InstantiateDeclaration(context, copy, child, added, depth + 1);
            }

            if (!NodeId.IsNull(copy.TypeDefinitionId))
            {
                foreach (Node child in GetMandatoryDeclarations(copy.TypeDefinitionId))
                {
                    InstantiateDeclaration(context, copy, child, added, depth + 1);
                }
            }
        }

        /// The mandatory declarations of the type; a subtype's declaration replaces the supertype's of the same browse name.
        internal List<Node> GetMandatoryDeclarations(NodeId typeId)
        {
            Dictionary<QualifiedName, Node> declarations = new Dictionary<QualifiedName, Node>();
            NodeId current = typeId;

            for (int depth = 0; depth < 32 && !NodeId.IsNull(current); depth++)
            {
                Node typeNode = FindNodeInServer(current);
                if (typeNode == null)
                {
                    break;
                }

                foreach (Node child in GetDeclarationChildren(typeNode, true))
                {
                    if (!declarations.ContainsKey(child.BrowseName))
                    {
                        declarations[child.BrowseName] = child;
                    }
                }

                current = Server.TypeManager.FindSuperType(current);
            }

            return declarations.Values.ToList();
        }

        private List<Node> GetDeclarationChildren(Node parent, bool mandatoryOnly)
        {
            List<Node> children = new List<Node>();
            foreach (ReferenceNode reference in parent.FindReferences(null, false))
            {
                if (reference.ReferenceTypeId == WellKnownIds.HasSubtype || !IsReferenceOfType(reference.ReferenceTypeId, WellKnownIds.HierarchicalReferences))
                {
                    continue;
                }

                Node child = FindNodeInServer(ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris));
                if (!(child is InstanceNode))
                {
                    continue;
                }

                if (mandatoryOnly && GetModellingRule(child) != WellKnownIds.ModellingRuleMandatory)
                {
                    continue;
                }

                children.Add(child);
            }

            return children;
        }

        internal NodeId GetModellingRule(Node node)
        {
            foreach (ReferenceNode reference in node.FindReferences(WellKnownIds.HasModellingRule, false))
            {
                return ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris);
            }

            return (node as InstanceNode)?.ModellingRuleId;
        }

        /// The node and everything below it along forward hierarchical references (only nodes of this manager unless allManagers).
        private void CollectChildren(Node node, List<Node> nodes, HashSet<NodeId> visited, bool allManagers = false)
        {
            if (!visited.Add(node.NodeId))
            {
                return;
            }

            nodes.Add(node);
            foreach (ReferenceNode reference in node.FindReferences(null, false))
            {
                if (reference.ReferenceTypeId == WellKnownIds.HasSubtype || !IsReferenceOfType(reference.ReferenceTypeId, WellKnownIds.HierarchicalReferences))
                {
                    continue;
                }

                NodeId childId = ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris);
                Node child = allManagers ? FindNodeInServer(childId) : FindInMemoryNode(childId);
                if (child != null)
                {
                    CollectChildren(child, nodes, visited, allManagers);
                }
            }
        }
    }
}
