// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager's handles, Browse and TranslateBrowsePaths over the in-memory nodes.
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        public virtual StatusCode GetViewHandle(RequestContext context, ViewDescription view, out ViewHandle handle)
        {
            handle = null;
            if (view == null || NodeId.IsNull(view.ViewId))
            {
                return StatusCodes.Good;
            }

            Node node = FindInMemoryNode(view.ViewId);
            if (!(node is ViewNode))
            {
                return StatusCodes.BadViewIdUnknown;
            }

            handle = new ViewHandle(this, this, view.ViewId) { UserData = node, NodeData = node.UserData };
            return StatusCodes.Good;
        }

        /// Handle of an in-memory node: UserData = the Node, NodeData = Node.UserData.
        public virtual StatusCode GetBrowseHandle(RequestContext context, ViewHandle view, NodeId nodeId, out BrowseHandle handle)
        {
            handle = null;
            Node node = FindInMemoryNode(nodeId);
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            handle = CreateBrowseHandle(node);
            return StatusCodes.Good;
        }

        public virtual StatusCode GetNodeHandle(RequestContext context, NodeId nodeId, uint attributeId, out NodeAttributeHandle handle)
        {
            handle = null;
            Node node = FindInMemoryNode(nodeId);
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            if (!IsAttributeSupported(node, attributeId))
            {
                return StatusCodes.BadAttributeIdInvalid;
            }

            handle = new NodeAttributeHandle(this, this, this, nodeId, attributeId)
            {
                BrowseHandle = CreateBrowseHandle(node),
                UserData = node,
                NodeData = node.UserData
            };

            if (attributeId == Attributes.Value)
            {
                bool external;
                object userData = GetVariableConfiguration(nodeId, out external);
                if (external)
                {
                    handle.UserData = userData;
                }
            }

            return StatusCodes.Good;
        }

        /// Method handle of a method the object references; MethodDeclarationId is the declaration the method was created from, the method of the same name in the object's type, the template stored as the method's TypeDefinitionId, or the method itself.
        public virtual StatusCode GetMethodHandle(RequestContext context, NodeId objectId, NodeId methodId, out MethodHandle handle)
        {
            handle = null;
            Node objectNode = FindInMemoryNode(objectId);
            if (objectNode == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            MethodNode methodNode = FindNodeInServer(methodId) as MethodNode;
            if (methodNode == null)
            {
                return StatusCodes.BadMethodInvalid;
            }

            bool referenced = objectNode.FindReferences(null, false).Any(r => ExpandedNodeId.ToNodeId(r.TargetId, Server.NamespaceUris) == methodId);
            if (!referenced && !IsMethodOfType(objectNode, methodNode))
            {
                return StatusCodes.BadMethodInvalid;
            }

            handle = new MethodHandle(this, this, this, objectId, methodId)
            {
                BrowseHandle = CreateBrowseHandle(objectNode),
                UserData = methodNode,
                NodeData = objectNode.UserData,
                MethodDeclarationId = FindMethodDeclaration(objectNode, methodNode)
            };

            IMethodDispatcher dispatcher = objectNode.UserData as IMethodDispatcher ?? methodNode.UserData as IMethodDispatcher;
            if (dispatcher != null)
            {
                handle.Dispatcher = dispatcher.GetMethodDispatcher(context, objectId, methodId);
            }
            else if (methodNode.UserData is CallMethodEventHandler callback)
            {
                handle.Dispatcher = callback;
            }

            return StatusCodes.Good;
        }

        public virtual StatusCode GetNotifierHandle(RequestContext context, NodeId nodeId, out NotifierHandle handle)
        {
            handle = null;
            Node node = FindInMemoryNode(nodeId);
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            byte eventNotifier = (node as ObjectNode)?.EventNotifier ?? (node as ViewNode)?.EventNotifier ?? 0;
            if ((eventNotifier & EventNotifiers.SubscribeToEvents) == 0)
            {
                return StatusCodes.BadNotSupported;
            }

            handle = new NotifierHandle(this, this, nodeId) { UserData = node, NodeData = node.UserData };
            return StatusCodes.Good;
        }

        public virtual StatusCode GetHistoryDataHandle(RequestContext context, NodeId variableId, out HistoryDataHandle handle)
        {
            handle = null;
            VariableNode node = FindInMemoryNode(variableId) as VariableNode;
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            if (!node.Historizing)
            {
                return StatusCodes.BadHistoryOperationUnsupported;
            }

            handle = new HistoryDataHandle(this, this, variableId) { UserData = node, NodeData = node.UserData };
            return StatusCodes.Good;
        }

        public virtual StatusCode GetHistoryEventHandle(RequestContext context, NodeId notifierId, out HistoryEventHandle handle)
        {
            handle = null;
            Node node = FindInMemoryNode(notifierId);
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            byte eventNotifier = (node as ObjectNode)?.EventNotifier ?? (node as ViewNode)?.EventNotifier ?? 0;
            if ((eventNotifier & EventNotifiers.HistoryRead) == 0)
            {
                return StatusCodes.BadHistoryOperationUnsupported;
            }

            handle = new HistoryEventHandle(this, this, notifierId) { UserData = node, NodeData = node.UserData };
            return StatusCodes.Good;
        }

        /// Answers through the BrowseCompletedEventHandler callback; a released continuation point is just disposed.
        public virtual StatusCode BeginBrowse(RequestContext context, BrowseOperationHandle nodeToBrowse, ContinuationPoint continuationPoint, bool releaseContinuationPoint, Delegate callback, object callbackData)
        {
            BrowseCompletedEventHandler browseCallback = callback as BrowseCompletedEventHandler;
            if (browseCallback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            if (releaseContinuationPoint)
            {
                continuationPoint?.Dispose();
                browseCallback(nodeToBrowse, callbackData, new BrowseResult { StatusCode = StatusCodes.Good }, null, false);
                return StatusCodes.Good;
            }

            if (!context.IsDefaultServerContext && !HasAccess(context, nodeToBrowse.BrowseHandle))
            {
                return StatusCodes.BadUserAccessDenied;
            }

            BrowseResult result = new BrowseResult { StatusCode = StatusCodes.Good };
            ContinuationPoint next = null;
            try
            {
                List<ReferenceDescription> references = new List<ReferenceDescription>();
                next = Browse(context, continuationPoint, references);
                result.References.AddRange(references);
                if (next != null)
                {
                    result.ContinuationPoint = next.Id.ToByteArray();
                }
            }
            catch (StatusException e)
            {
                result.StatusCode = e.StatusCode;
            }

            browseCallback(nodeToBrowse, callbackData, result, next, false);
            return StatusCodes.Good;
        }

        public virtual StatusCode BeginTranslate(RequestContext context, BrowseOperationHandle nodeToBrowse, RelativePath relativePath, uint index, Delegate callback, object callbackData)
        {
            TranslateCompletedEventHandler translateCallback = callback as TranslateCompletedEventHandler;
            if (translateCallback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            BrowsePathResult result = new BrowsePathResult { StatusCode = StatusCodes.Good };
            if (relativePath == null || relativePath.Elements.Count <= index)
            {
                result.StatusCode = StatusCodes.BadNoMatch;
                translateCallback(nodeToBrowse, callbackData, result, false);
                return StatusCodes.Good;
            }

            if (!context.IsDefaultServerContext && !HasAccess(context, nodeToBrowse.BrowseHandle))
            {
                return StatusCodes.BadUserAccessDenied;
            }

            StatusCode error = TranslateInMemory(context, nodeToBrowse.BrowseHandle.NodeId, relativePath, index, result);
            if (StatusCode.IsBad(error))
            {
                result.StatusCode = error;
            }

            translateCallback(nodeToBrowse, callbackData, result, false);
            return StatusCodes.Good;
        }

        /// One page of the references of the node to browse; returns the continuation point for the rest (null when done).
        protected virtual ContinuationPoint Browse(RequestContext context, ContinuationPoint continuationPoint, List<ReferenceDescription> results)
        {
            Node node = continuationPoint.NodeToBrowse?.UserData as Node ?? FindNodeInServer(continuationPoint.NodeToBrowse?.NodeId);
            if (node == null)
            {
                throw new StatusException(StatusCodes.BadNodeIdUnknown);
            }

            BrowseDescription settings = continuationPoint.Settings ?? new BrowseDescription { NodeId = node.NodeId, BrowseDirection = BrowseDirection.Both, ResultMask = (uint)BrowseResultMask.All };
            List<ReferenceNode> references = continuationPoint.UnprocessedReferences;
            if (references == null)
            {
                references = new List<ReferenceNode>();
                foreach (ReferenceNode reference in node.FindAllReferences())
                {
                    if (continuationPoint.IsReferenceSelected(context, reference.ReferenceTypeId, !reference.IsInverse))
                    {
                        references.Add(reference);
                    }
                }
            }

            for (int ii = 0; ii < references.Count; ii++)
            {
                ContinuationPoint next = continuationPoint.CheckMaxReferences(results);
                if (next != null)
                {
                    next.UnprocessedReferences = references.GetRange(ii, references.Count - ii);
                    return next;
                }

                ReferenceDescription description = Server.InternalClient.GetReferenceDescription(context, references[ii].TargetId, references[ii].ReferenceTypeId, !references[ii].IsInverse, settings.ResultMask | (uint)BrowseResultMask.BrowseName, settings.NodeClassMask);
                if (description == null)
                {
                    continue;
                }

                if (!QualifiedName.IsNull(continuationPoint.TargetName) && description.BrowseName != continuationPoint.TargetName)
                {
                    continue;
                }

                if ((settings.ResultMask & (uint)BrowseResultMask.BrowseName) == 0)
                {
                    description.BrowseName = null;
                }

                results.Add(description);
            }

            return null;
        }

        /// Follows the path element at index from the node; targets of other managers continue through the server's internal client.
        private StatusCode TranslateInMemory(RequestContext context, NodeId startId, RelativePath path, uint index, BrowsePathResult result)
        {
            Node node = FindInMemoryNode(startId);
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            RelativePathElement element = path.Elements[(int)index];
            bool last = index >= path.Elements.Count - 1;

            foreach (ReferenceNode reference in node.FindAllReferences())
            {
                if (reference.IsInverse != element.IsInverse)
                {
                    continue;
                }

                if (!NodeId.IsNull(element.ReferenceTypeId) && reference.ReferenceTypeId != element.ReferenceTypeId && !(element.IncludeSubtypes && Server.TypeManager.IsTypeOf(reference.ReferenceTypeId, element.ReferenceTypeId)))
                {
                    continue;
                }

                NodeId targetId = ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris);
                Node target = FindNodeInServer(targetId);
                if (target == null || target.BrowseName != element.TargetName)
                {
                    continue;
                }

                if (last)
                {
                    if (!result.Targets.Any(t => t.TargetId == reference.TargetId))
                    {
                        result.Targets.Add(new BrowsePathTarget { TargetId = reference.TargetId, RemainingPathIndex = uint.MaxValue });
                    }
                    continue;
                }

                if (FindInMemoryNode(targetId) != null)
                {
                    TranslateInMemory(context, targetId, path, index + 1, result);
                }
                else
                {
                    Server.InternalClient.Translate(context, targetId, path, index + 1, result);
                }
            }

            return result.Targets.Count > 0 ? StatusCodes.Good : StatusCodes.BadNoMatch;
        }

        private BrowseHandle CreateBrowseHandle(Node node)
        {
            return new BrowseHandle(this, this, node.NodeId) { UserData = node, NodeData = node.UserData };
        }

        private bool IsMethodOfType(Node objectNode, MethodNode methodNode)
        {
            InstanceNode instance = objectNode as InstanceNode;
            return instance != null && !NodeId.IsNull(instance.TypeDefinitionId) && GetMandatoryOrOptionalMethods(instance.TypeDefinitionId).Any(m => m.NodeId == methodNode.NodeId);
        }

        private NodeId FindMethodDeclaration(Node objectNode, MethodNode methodNode)
        {
            BaseNodeManager owner = Server.FindNamespaceOwner(methodNode.NodeId.NamespaceIndex) as BaseNodeManager ?? this;
            NodeId declarationId = owner.GetInstanceDeclaration(methodNode.NodeId);
            if (!NodeId.IsNull(declarationId))
            {
                return declarationId;
            }

            if (!NodeId.IsNull(methodNode.TypeDefinitionId))
            {
                return methodNode.TypeDefinitionId;
            }

            InstanceNode instance = objectNode as InstanceNode;
            if (instance != null && !NodeId.IsNull(instance.TypeDefinitionId))
            {
                MethodNode declaration = GetMandatoryOrOptionalMethods(instance.TypeDefinitionId).FirstOrDefault(m => m.BrowseName == methodNode.BrowseName);
                if (declaration != null)
                {
                    return declaration.NodeId;
                }
            }

            return methodNode.NodeId;
        }

        private List<MethodNode> GetMandatoryOrOptionalMethods(NodeId typeId)
        {
            List<MethodNode> methods = new List<MethodNode>();
            HashSet<QualifiedName> names = new HashSet<QualifiedName>();
            NodeId current = typeId;
            for (int depth = 0; depth < 32 && !NodeId.IsNull(current); depth++)
            {
                Node typeNode = FindNodeInServer(current);
                if (typeNode == null)
                {
                    break;
                }

                foreach (ReferenceNode reference in typeNode.FindReferences(null, false))
                {
                    MethodNode method = FindNodeInServer(ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris)) as MethodNode;
                    if (method != null && names.Add(method.BrowseName))
                    {
                        methods.Add(method);
                    }
                }

                current = Server.TypeManager.FindSuperType(current);
            }

            return methods;
        }

        private static bool IsAttributeSupported(Node node, uint attributeId)
        {
            switch (attributeId)
            {
                case Attributes.NodeId:
                case Attributes.NodeClass:
                case Attributes.BrowseName:
                case Attributes.DisplayName:
                case Attributes.Description:
                case Attributes.WriteMask:
                case Attributes.UserWriteMask:
                case Attributes.RolePermissions:
                case Attributes.UserRolePermissions:
                case Attributes.AccessRestrictions:
                    return true;
                case Attributes.EventNotifier:
                    return node is ObjectNode || node is ViewNode;
                case Attributes.Value:
                case Attributes.DataType:
                case Attributes.ValueRank:
                case Attributes.ArrayDimensions:
                    return node is VariableNode || node is VariableTypeNode;
                case Attributes.AccessLevel:
                case Attributes.UserAccessLevel:
                case Attributes.MinimumSamplingInterval:
                case Attributes.Historizing:
                case Attributes.AccessLevelEx:
                    return node is VariableNode;
                case Attributes.Executable:
                case Attributes.UserExecutable:
                    return node is MethodNode;
                case 8:
                    return node is TypeNode;
                case 9:
                case 10:
                    return node is ReferenceTypeNode;
                case 11:
                    return node is ViewNode;
                case Attributes.DataTypeDefinition:
                    return node is DataTypeNode;
                default:
                    return false;
            }
        }
    }
}
