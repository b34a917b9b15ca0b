using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    /// Address-space helpers on the SDK node and server managers. Lookups only see nodes held in
    /// memory by a BaseNodeManager.
    /// </summary>
    public static class NodeExtensions
    {
        /// <summary>
        ///     Creates a method in <paramref name="parentNode" /> based on an existing method definition pointed by the
        ///     <paramref name="typeNodeId" />.
        /// </summary>
        ///     <param name="nm">NodeManager.</param>
        /// <param name="parentNode">The parent node of the new method</param>
        ///     <param name="typeNodeId">The existing method ID from which the new method will be based upon.</param>
        ///     <param name="nodeIdAutoGenerationEnabled">Whether or not the generation of the node ID is automatic.</param>
        /// <returns>The <see cref="NodeId" /> of the new method node.</returns>
        public static NodeId CreateMethodNodeFromTemplate(this IFrameworkNodeManager nm, NodeId parentNode, NodeId typeNodeId, bool nodeIdAutoGenerationEnabled)
            => ((BaseNodeManager)nm).CreateMethodNodeFromTemplate(parentNode, typeNodeId, nodeIdAutoGenerationEnabled);

        public static NodeId CreateMethodNodeFromTemplate(this BaseNodeManager nm, NodeId parentNode, NodeId typeNodeId, bool nodeIdAutoGenerationEnabled)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException(nameof(parentNode));
            }

            // A missing template gives null rather than an exception.
            var template = nm.Server.FindNode<MethodNode>(typeNodeId);
            if (template == null)
            {
                return null;
            }

            var inputArgumentsNode = nm.Server.FindChildNode<VariableNode>(template.NodeId, new QualifiedName("InputArguments"));
            IList<Argument> inputArguments = null;
            if (inputArgumentsNode != null)
            {
                // The argument list is stored as an array of ExtensionObjects whose bodies are
                // Argument values. Any other value shape throws an InvalidCastException here.
                inputArguments = ((ExtensionObject[]) inputArgumentsNode.Value.Value).Select(extensionObject => (Argument) extensionObject.Body)
                    .ToList();
            }

            var outputArgumentsNode = nm.Server.FindChildNode<VariableNode>(template.NodeId, new QualifiedName("OutputArguments"));
            IList<Argument> outputArguments = null;
            if (outputArgumentsNode != null)
            {
                outputArguments = ((ExtensionObject[]) outputArgumentsNode.Value.Value)
                                                     .Select(extensionObject => (Argument) extensionObject.Body)
                                                     .ToList();
            }

            var settings = new CreateMethodSettings
            {
                BrowseName = template.BrowseName,
                Description = template.Description,
                DisplayName = template.DisplayName,
                ParentAsOwner = true,
                ParentNodeId = parentNode,
                InputArguments = inputArguments,
                OutputArguments = outputArguments,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                RequestedNodeId = nodeIdAutoGenerationEnabled ? null : new NodeId(parentNode.Identifier + "." + template.BrowseName.Name, nm.DefaultNamespaceIndex),
                Executable = true
            };

            var methodNode = nm.CreateMethod(nm.Server.DefaultRequestContext, settings);
            // The new method points back to its template through TypeDefinitionId.
            methodNode.TypeDefinitionId = typeNodeId;
            // An explicit forward HasComponent reference is added from the parent, in addition to
            // the ParentNodeId setting.
            nm.AddReference(nm.Server.DefaultRequestContext, parentNode, ReferenceTypeIds.HasComponent, false,
                            new ExpandedNodeId(methodNode.NodeId.IdType, methodNode.NodeId.Identifier, methodNode.NodeId.NamespaceIndex), true);
            return methodNode.NodeId;
        }

        /// <summary>
        ///     Finds an <see cref="InstanceNode" /> using a given <see cref="NodeId" /> as parent and the
        ///     <see cref="ReferenceTypeIds.HasComponent" /> and <see cref="ReferenceTypeIds.HasProperty" /> as reference types.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="parentNodeId">The parent's <see cref="NodeId" />.</param>
        /// <param name="qualifiedName">The name of child node.</param>
        /// <typeparam name="T">The <see cref="InstanceNode" /> type.</typeparam>
        /// <returns>An <see cref="InstanceNode" /> instance or null if there's no such node.</returns>
        public static T FindChildNode<T>(this ServerManager sm, NodeId parentNodeId, QualifiedName qualifiedName)
            where T : InstanceNode
        {
            // Components are tried before properties, and the first match wins.
            return FindChildNode<T>(sm, parentNodeId, new[] {ReferenceTypeIds.HasComponent, ReferenceTypeIds.HasProperty}, qualifiedName);
        }

        /// <summary>
        ///     Finds an <see cref="InstanceNode" /> using a given <see cref="NodeId" /> as parent and a list of reference types.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="parentNodeId">The parent's <see cref="NodeId" />.</param>
        /// <param name="referenceTypeIds">The reference types to used in the search by reference.</param>
        /// <param name="qualifiedName">The name of child node.</param>
        /// <typeparam name="T">The <see cref="InstanceNode" /> type.</typeparam>
        /// <returns>An <see cref="InstanceNode" /> instance or null if there's no such node.</returns>
        public static T FindChildNode<T>(this ServerManager sm, NodeId parentNodeId, NodeId[] referenceTypeIds, QualifiedName qualifiedName)
            where T : InstanceNode
        {
            if (referenceTypeIds == null)
            {
                throw new ArgumentNullException(nameof(referenceTypeIds));
            }

            if (qualifiedName == null)
            {
                throw new ArgumentNullException(nameof(qualifiedName));
            }

            // Select is lazy, so FirstOrDefault stops searching after the first reference type
            // that yields a node.
            return referenceTypeIds.Select(
                                       referenceTypeId => sm.FindChildNode<T>(parentNodeId, referenceTypeId, false, qualifiedName))
                                   .FirstOrDefault(findChildNode => findChildNode != null);
        }

        /// <summary>
        ///     Finds an <see cref="InstanceNode" /> using a given <see cref="NodeId" /> as parent and a list of reference types.
        /// </summary>
        ///     <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="parentNodeId">The parent's <see cref="NodeId" />.</param>
        /// <param name="referenceTypeId">The reference type to used in the search by reference..</param>
        /// <param name="isInverse">Whether or not the reference is inverse.</param>
        ///     <param name="browseNames">The parent node's child names.</param>
        ///     <typeparam name="T">The <see cref="InstanceNode" /> type.</typeparam>
        ///     <returns>An <see cref="InstanceNode" /> instance or null if there's no such node.</returns>
        public static T FindChildNode<T>(this ServerManager sm, NodeId parentNodeId, NodeId referenceTypeId, bool isInverse,
                                         params QualifiedName[] browseNames) where T : InstanceNode
        {
            if (parentNodeId == null)
            {
                throw new ArgumentNullException(nameof(parentNodeId));
            }

            if (referenceTypeId == null)
            {
                throw new ArgumentNullException(nameof(referenceTypeId));
            }

            if (browseNames == null)
            {
                throw new ArgumentNullException(nameof(browseNames));
            }

            // The cast throws if the namespace belongs to a node manager that is not a
            // BaseNodeManager.
            var baseNodeManager = (BaseNodeManager) sm.RootNodeManager.FindNodeManager(parentNodeId.NamespaceIndex);
            // The browse names are alternatives tried in order, not a path. A match of the wrong
            // node class is skipped by OfType.
            return browseNames.Select(name => baseNodeManager.FindInMemoryNode(parentNodeId, referenceTypeId, isInverse, name))
                              .OfType<T>()
                              .FirstOrDefault();
        }

        /// <summary>
        ///     Tries to find a specific <see cref="Node" /> based on its identification.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="expandedNodeId">The <see cref="NodeId" /> to search for.</param>
        /// <typeparam name="T">The <see cref="Node" /> type.</typeparam>
        /// <returns>An instance of that node or null if there's no such node.</returns>
        public static T FindNode<T>(this ServerManager sm, ExpandedNodeId expandedNodeId) where T : Node
        {
            if (expandedNodeId == null)
            {
                return default;
            }

            // An ExpandedNodeId whose namespace URI is not registered on this server may not
            // resolve to a usable index.
            var nodeId = expandedNodeId.ToNodeId(sm.NamespaceUris);
            return (sm.RootNodeManager.FindNodeManager(nodeId.NamespaceIndex) as BaseNodeManager)?.FindInMemoryNode(nodeId) as T;
        }

        /// <summary>
        ///     Gets metadata for a given node.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="nodeId">The id of the <see cref="Node" />.</param>
        /// <returns>
        ///     A <see cref="NodeMetadata" /> instance containing metadata if the id is valid or null if there's no such a
        ///     node with that id.
        /// </returns>
        public static NodeMetadata GetNodeMetadata(this ServerManager sm, NodeId nodeId)
        {
            if (nodeId == null)
            {
                return null;
            }

            // A null handle means no node manager holds this node.
            sm.RootNodeManager.FindNodeManager(nodeId.NamespaceIndex).GetBrowseHandle(sm.DefaultRequestContext, null, nodeId, out var handle);
            if (handle == null)
            {
                return null;
            }

            var allMask = (NodeMetadataMask) 188;

            return sm.InternalClient.GetNodeMetadata(sm.DefaultRequestContext, handle, allMask, NodeClass.Unspecified);
        }

        /// <summary>
        ///     Gets the browse paths starting from <paramref name="source" /> to <paramref name="target" />.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="source">The start location.</param>
        /// <param name="target">The target location.</param>
        /// <returns>A list of browse paths.</returns>
        public static IList<QualifiedNameCollection> GetReverseBrowsePaths(this ServerManager sm, NodeId source, NodeId target)
        {
            var result = new List<QualifiedNameCollection>();
            // The target must be an instance node in memory; otherwise an empty list is returned.
            var targetNode = sm.FindNode<InstanceNode>(target);
            if (targetNode == null)
            {
                return result;
            }

            // Walk the inverse references back until the source is reached.
            var nodesToProcess = new Stack<Tuple<NodeId, QualifiedNameCollection>>();
            // Each stack entry holds a node and the names collected from the target up to it, in
            // the order target first.
            nodesToProcess.Push(Tuple.Create(target, new QualifiedNameCollection {targetNode.BrowseName}));
            while (nodesToProcess.Count > 0)
            {
                var (nodeId, names) = nodesToProcess.Pop();
                var browseResult = sm.InternalClient.Browse(sm.DefaultRequestContext, null,
                                                            new BrowseDescription
                                                            {
                                                                NodeId = nodeId,
                                                                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                                                                BrowseDirection = BrowseDirection.Inverse,
                                                                NodeClassMask = 127u,
                                                                ResultMask = (uint) BrowseResultMask.All
                                                            });
                // With exactly two inverse references, a HasNotifier one is dropped so that the
                // notifier link does not add a second path. With any other count, all references
                // are followed.
                if (browseResult.Count == 2)
                {
                    //EXCLUDE HASNOTIFIER
                    browseResult = browseResult.Where(d => d.ReferenceTypeId != ReferenceTypeIds.HasNotifier).ToList();
                }

                foreach (var browseDescription in browseResult)
                {
                    // Each branch gets its own copy, so sibling paths do not share or change one
                    // list.
                    var branch = (QualifiedNameCollection) names.Clone();
                    branch.Add(browseDescription.BrowseName);
                    if (browseDescription.NodeId.ToNodeId(sm.NamespaceUris).Equals(source))
                    {
                        // The path is reversed so that it reads from the source down to the
                        // target. The source's own name is included, because it was added just
                        // before the check.
                        branch.Reverse();
                        result.Add(branch);
                    }
                    else
                    {
                        // There is no check for nodes already visited. A cycle of hierarchical
                        // references that never reaches the source would keep pushing entries.
                        nodesToProcess.Push(Tuple.Create(browseDescription.NodeId.ToNodeId(sm.NamespaceUris), branch));
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///     Determines whether a <paramref name="bn"/> name is same to this <paramref name="d" />.
        /// </summary>
        /// <param name="bn">The browse path name.</param>
        /// <param name="d">The reference description.</param>
        /// <param name="compareDisplayName">Whether or not the display name should be test as well.</param>
        /// <returns>True if the browse name is considered same to the reference description, false otherwise.</returns>
        public static bool IsSame(this QualifiedName bn, ReferenceDescription d, bool compareDisplayName = false)
        {
            return IsSamePredicate(compareDisplayName)(bn, d);
        }

        /// <summary>
        ///     Gets a predicate usefull to compare a pair of <see cref="QualifiedName"/> and <see cref="ReferenceDescription"/>.
        /// </summary>
        /// <param name="compareDisplayName">Whether or not the display name should be test as well.</param>
        /// <returns>A predicate.</returns>
        public static Func<QualifiedName, ReferenceDescription, bool> IsSamePredicate(bool compareDisplayName = false)
        {
            // Exact browse-name equality always matches. Namespace-0 names also match
            // case-insensitively on the browse name, and optionally on the display text.
            return compareDisplayName
                       ? (bn, d) => bn.Equals(d.BrowseName) || (bn.NamespaceIndex == 0 && (d.BrowseName.Name.Equals(bn.Name, StringComparison.OrdinalIgnoreCase) ||
                                                            d.DisplayName.Text.Equals(bn.Name, StringComparison.OrdinalIgnoreCase)))
                       : (bn, d) => bn.Equals(d.BrowseName) || (bn.NamespaceIndex == 0 && d.BrowseName.Name.Equals(bn.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        ///     Translates a browse path to a target <see cref="NodeId" />.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="startingNode">The starting node.</param>
        /// <param name="browsePath">The browse path to translate.</param>
        /// <returns>A <see cref="NodeId" /> instance or null otherwise.</returns>
        public static NodeId TranslateBrowsePathToNodeId(this ServerManager sm, NodeId startingNode, params string[] browsePath)
        {
            // A null browse path throws here, because Length is read before any check.
            if (browsePath.Length == 0)
            {
                return null;
            }

            var nodeId = startingNode;
            var bd = new BrowseDescription
                     {
                         BrowseDirection = BrowseDirection.Forward,
                         IncludeSubtypes = true,
                         NodeClassMask = 127u,
                         NodeId = null,
                         ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                         ResultMask = (uint) BrowseResultMask.All
                     };

            foreach (var branch in browsePath)
            {
                bd.NodeId = nodeId;
                var references = sm.InternalClient.Browse(sm.DefaultRequestContext, null, bd);
                // A node with no forward hierarchical references ends the walk with null.
                if (references == null || !references.Any())
                {
                    return null;
                }

                // Segments are matched case-insensitively by name only, ignoring namespace. When
                // several children share a name, the first reference returned is taken.
                nodeId = references.Where(browseNode => string.Equals(branch, browseNode.BrowseName.Name, StringComparison.OrdinalIgnoreCase))
                                   .Select(browseNode => browseNode.NodeId.ToNodeId(sm.NamespaceUris))
                                   .FirstOrDefault();
                if (nodeId == null)
                {
                    return null;
                }
            }

            return nodeId;
        }

        /// <summary>
        ///     Translates a browse path to a target <see cref="NodeId" />.
        /// </summary>
        /// <param name="sm">An <see cref="ServerManager" /> instance.</param>
        /// <param name="startingNode">The starting node.</param>
        /// <param name="browsePath">The browse path to translate.</param>
        /// <param name="predicate">A predicate of <see cref="QualifiedName"/> and <see cref="ReferenceDescription"/> to validate whether is match or not, optional.</param>
        /// <returns>A <see cref="NodeId" /> instance or null otherwise.</returns>
        public static NodeId TranslateBrowsePathToNodeId(this ServerManager sm, NodeId startingNode, QualifiedNameCollection browsePath, Func<QualifiedName, ReferenceDescription, bool> predicate = null)
        {
            if (startingNode == null)
            {
                throw new ArgumentNullException(nameof(startingNode));
            }

            if (browsePath == null)
            {
                throw new ArgumentNullException(nameof(browsePath));
            }

            var nodeId = startingNode;
            foreach (var browseName in browsePath)
            {
                var references = sm.InternalClient.Browse(sm.DefaultRequestContext, null,
                                                            new BrowseDescription
                                                            {
                                                                BrowseDirection = BrowseDirection.Forward,
                                                                IncludeSubtypes = true,
                                                                NodeClassMask = 127u,
                                                                NodeId = nodeId,
                                                                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                                                                ResultMask = (uint) BrowseResultMask.All
                                                            });

                // By default a match needs exact QualifiedName equality, namespace included.
                // IsSamePredicate offers a looser match.
                if (predicate == null)
                {
                    predicate = (qualifiedName, reference) => reference.BrowseName.Equals(qualifiedName);
                }

                nodeId = references.FirstOrDefault(description => predicate(browseName, description))?.NodeId.ToNodeId(sm.NamespaceUris);
                if (nodeId == null)
                {
                    return null;
                }
            }

            // An empty path returns startingNode itself, unlike the string overload, which returns
            // null.
            return nodeId;
        }
    }
}
