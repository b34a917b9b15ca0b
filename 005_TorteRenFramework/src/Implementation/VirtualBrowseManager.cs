using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using LandaliaLogger = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    /// Manages the browsing of a <see cref="VirtualRootFolder"/>.
    /// </summary>
    public class VirtualBrowseManager : BaseBrowseManager
    {
        /// <summary>
        /// Data source repository providing access to all possible data.
        /// </summary>
        private readonly IDataSourceRepository dataSourceRepository;

        /// <summary>
        /// Initialises a new instance of the <see cref="VirtualBrowseManager"/> class.
        /// </summary>
        /// <param name="rootFolder">The root folder of the browsable structure.</param>
        /// <param name="nodeManager">Manager providing data/structural information.</param>
        /// <param name="dataSourceRepository">Data source providing access to everything available.</param>
        /// <param name="referenceToComponentTypeId">Reference type that is used to refer to components and properties.</param>
        /// <param name="referenceToSubFolder">Reference type that is used to refer to sub folders.</param>
        /// <param name="folderTypeId">Language independet identifier of the folder type.</param>
        /// <param name="clock">Clock providing timestamps.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any parameter except <paramref name="folderTypeId"/> is null.
        /// </exception>
        public VirtualBrowseManager(VirtualRootFolder rootFolder, IStructureProviderManager nodeManager, IDataSourceRepository dataSourceRepository, NodeId referenceToComponentTypeId, NodeId referenceToSubFolder, NodeId folderTypeId, IClock clock)
            : base(rootFolder, nodeManager, clock)
        {
            if (clock == null)
                throw new ArgumentNullException(nameof(clock));
            if (nodeManager == null)
                throw new ArgumentNullException(nameof(nodeManager));
            if (rootFolder == null)
                throw new ArgumentNullException(nameof(rootFolder));

            this.dataSourceRepository = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
            FolderTypeId = folderTypeId;
            MethodManager = new VirtualMethodManager(InMemoryNodeManager);
            IoManager = new VirtualIoManager(rootFolder, InMemoryNodeManager);
            ReferenceToComponentTypeId = referenceToComponentTypeId ?? throw new ArgumentNullException(nameof(referenceToComponentTypeId));
            ReferenceToSubFolder = referenceToSubFolder ?? throw new ArgumentNullException(nameof(referenceToSubFolder));
        }

        /// <inheritdoc/>
        public override ContinuationPoint Browse(RequestContext context, ContinuationPoint continuationPoint, out List<ReferenceDescription> results)
        {
            ContinuationPoint revisedContinuationPoint = null;

            //Browse path start or continuation of previous query
            List<ReferenceNode> references = continuationPoint.UnprocessedReferences;
            // Rebuilding the references only happens on the first call; later pages reuse the list
            // stored on the continuation point.
            if (references == null)
            {
                // The root folder is matched by NodeId because its UserData is not used to
                // identify it.
                if (continuationPoint.NodeToBrowse.NodeId == RootFolder.NodeId)
                {
                    //Root node
                    references = BrowseFolder(context, continuationPoint, RootFolder);
                }
                else
                {
                    var dataInfo = continuationPoint.NodeToBrowse.UserData as IDataInfo;
                    if (dataInfo == null)
                        throw new StatusException(StatusCodes.BadInvalidArgument);

                    // Only variables and folders can be browsed; every other kind of data entry is
                    // rejected with BadInvalidArgument.
                    switch (dataInfo)
                    {
                        //Exception on unsupported data
                        // Events are not present in graph and must be browsable via other means
                        case IEventDataInfo _: 
                        // File system data is not exposed to the outside world
                        case IFileDataInfo _:
                            throw new StatusException(StatusCodes.BadInvalidArgument);

                        // Variables
                        // first one often is Property or Component Type folder
                        // of which the content (properties) are exposed
                        case IVariableInfo variableInfo:
                            references = BrowseVariable(context, continuationPoint, variableInfo);
                            break;

                        // Normal folder element
                        case IFolderInfo folderInfo:
                            references = BrowseFolder(context, continuationPoint, folderInfo);
                            break;

                        // Exception on unsupported data
                        // Object is neither exposed to the outside world
                        case IObjectDataInfo _:
                        default:
                            throw new StatusException(StatusCodes.BadInvalidArgument);
                    }
                }
            }

            results = ProcessReferences(context, continuationPoint, ref revisedContinuationPoint, references);
            return revisedContinuationPoint;
        }

        /// <inheritdoc/>
        public override StatusCode Translate(
            RequestContext context,
           BrowseHandle browseHandle,
           RelativePath path,
           uint index,
           BrowsePathResult result)
        {
            try
            {
                RelativePathElement element = path.Elements[(int)index];
                // The index is converted to uint.MaxValue when this element is the last one in the
                // path, so BrowseForName records matches as final targets instead of following
                // them further.
                index = path.Elements.Count - 1 <= index ? uint.MaxValue : index;

                BrowseDescription nodeToBrowse = new BrowseDescription()
                {
                    NodeId = browseHandle.NodeId,
                    ReferenceTypeId = element.ReferenceTypeId,
                    BrowseDirection = element.IsInverse ? BrowseDirection.Inverse : BrowseDirection.Forward,
                    IncludeSubtypes = element.IncludeSubtypes,
                    ResultMask = (uint)BrowseResultMask.BrowseName,
                    NodeClassMask = (uint)NodeClass.Unspecified,
                };

                ContinuationPoint continuationPoint = new ContinuationPoint()
                {
                    NodeManager = browseHandle.NodeManager,
                    NodeToBrowse = browseHandle,
                    Settings = nodeToBrowse,
                    TargetName = element.TargetName
                };

                ISet<NodeId> nextNodes = BrowseForName(context, index, result, continuationPoint);

                //check if all current nodes were visited.
                foreach (NodeId nextNode in nextNodes)
                {
                    // The deadline is checked again for each next node because each one starts a
                    // nested Translate that may itself take time; default server contexts carry no
                    // deadline and are never timed out.
                    if (!context.IsDefaultServerContext && (context.OperationDeadline < Utils.GetTickCount()))
                        return StatusCodes.BadTimeout;
                    try
                    {
                        StatusCode status;
                        // Nodes outside this manager's namespace are handed to the server's
                        // internal client, which routes them to the node manager owning that
                        // namespace; only local nodes are resolved through this manager again.
                        if (nextNode.NamespaceIndex != InMemoryNodeManager.DefaultNamespaceIndex)
                            status = InMemoryNodeManager.Server.InternalClient.Translate(context, nextNode, path, index + 1, result);
                        else
                        {
                            status = GetBrowseHandle(context, null, nextNode, out var handle);
                            if (status.IsGood())
                                status = this.Translate(context, handle, path, index + 1, result);
                        }
                        // A timeout reported by any branch aborts the whole translation, while
                        // other bad statuses only end that branch and the loop moves on to the
                        // next node.
                        if (status == StatusCodes.BadTimeout)
                            return status;
                    }
                    // end browsing
                    catch (StatusException e) when (e.StatusCode == (uint)StatusCodes.BadTimeout)
                    {
                        return (uint)StatusCodes.BadTimeout;
                    }
                    catch (Exception e)
                    {
                        LandaliaLogger.Error(e, $"Unexpected error following browse path: {element.TargetName}");
                        continue;
                    }
                }
            }
            catch (StatusException e) when (e.StatusCode == (uint)StatusCodes.BadTimeout)
            {
                return (uint)StatusCodes.BadTimeout;
            }
            catch (Exception e)
            {
                LandaliaLogger.Error(e, "Unexpected error!");
            }
            // Good is returned even after a logged error; the found targets are reported through
            // result.Targets, not through this status.
            return StatusCodes.Good;
        }

        /// <summary>
        /// Converts a virtual <see cref="IDataInfo"/> back into a <see cref="NodeId"/>.
        /// </summary>
        /// <param name="dataInfo">The source <see cref="IDataInfo"/>.</param>
        /// <returns>The <see cref="NodeId"/> representing the <paramref name="dataInfo"/>.</returns>
        protected virtual NodeId DataInfoToNodeId(IDataInfo dataInfo)
        {
            return dataInfo.Address
                .ToVirtualNodeId(RootFolder.NodeId ?? throw new InvalidOperationException(), InMemoryNodeManager.DefaultNamespaceIndex);
        }

        /// <inheritdoc/>
        protected override IDataInfo NodeIdToDataInfo(NodeId nodeId)
        {
            if (nodeId == null)
                throw new ArgumentNullException(nameof(nodeId));

            //Requesting the root folder 
            if (nodeId == RootFolder.NodeId)
            {
                return RootFolder;
            }

            DataAddress address = DataAddress.FromVirtualNodeId(nodeId);
            if (address == null)
                throw new StatusException(StatusCodes.BadInvalidArgument);

            // A missing entry is logged before the switch rejects it, so the failing address
            // appears in the log.
            IDataInfo dataInfo = dataSourceRepository.Get(address);
            if (dataInfo == null)
            {
                LandaliaLogger.Warning($"No data info found for '{address}'! NodeId: '{nodeId}'.");
            }

            switch (dataInfo)
            {
                case null:
                    throw new StatusException(StatusCodes.BadInvalidArgument);

                // IVariableAccess is tested before IVariableInfo so that an entry which already
                // gives access is returned as is instead of creating a new binding.
                case IVariableAccess variableAccess:
                    return variableAccess;

                case IVariableInfo variableInfo:
                    // A variable without a binding cannot be read or browsed, so a null binding is
                    // rejected.
                    return variableInfo.CreateBinding() ?? throw new StatusException(StatusCodes.BadInvalidArgument);

                default:
                    return dataInfo;
            }
        }

        /// <summary>
        /// Builds the list of references for the virtual <paramref name="folderInfo"/>.
        /// </summary>
        /// <param name="context">The context the operation is excuted within.</param>
        /// <param name="cp">The continuation point of the operation.</param>
        /// <param name="folderInfo">The folder info that is browsed.</param>
        /// <returns>The list of references for the <paramref name="folderInfo"/>.</returns>
        private List<ReferenceNode> BrowseFolder(RequestContext context, ContinuationPoint cp, IFolderInfo folderInfo)
        {
            List<ReferenceNode> references = new List<ReferenceNode>();
            references.AddRange(GetChildrenIds(context, cp, folderInfo));
            // The inverse reference to the parent is only listed when the sub folder reference
            // type is selected for inverse browsing.
            if (cp.IsReferenceSelected(context, ReferenceToSubFolder, true))
            {
                var parentNodeId = GetParentNodeId(folderInfo);
                references.Add(new ReferenceNode
                {
                    ReferenceTypeId = ReferenceToSubFolder,
                    IsInverse = true,
                    TargetId = parentNodeId,
                });
            }
           
            if (cp.IsReferenceSelected(context, ReferenceTypeIds.HasTypeDefinition, false))
            {
                references.Add(new ReferenceNode
                {
                    ReferenceTypeId = ReferenceTypeIds.HasTypeDefinition,
                    IsInverse = false,
                    TargetId = (folderInfo == RootFolder) ? RootFolder.TypeDefinitionId : FolderTypeId
                });
            }

            return references;
        }

        /// <summary>
        /// Browses the next level and checks the <paramref name="result"/> HashSet for each nodeId if: 
        /// 1. <paramref name="index"/> is MaxValue meaning it should check if the node already is in the result.
        /// 2. node IsAbsolute meaning it should check if the node already is in the result.
        /// 3. Or collects the node as part of the next level to follow.
        /// </summary>
        private ISet<NodeId> BrowseForName(
            RequestContext context,
            uint index,
            BrowsePathResult result,
            ContinuationPoint startPoint
        )
        {
            var nextNodes = new HashSet<NodeId>();
            var continuationPoint = startPoint;
            var targetName = startPoint.TargetName;

            do
            {
                if (!context.IsDefaultServerContext && (context.OperationDeadline < Utils.GetTickCount()))
                    throw new StatusException(StatusCodes.BadTimeout);
                var revisedContinuationPoint = Browse(context, continuationPoint, out var results);
                // Browse returns a new continuation point when the page is full; the previous one
                // is disposed before the loop continues with the new one, and the loop ends when
                // no further page is returned.
                if (revisedContinuationPoint != continuationPoint)
                {
                    continuationPoint.Dispose();
                    continuationPoint = revisedContinuationPoint;
                }

                // ProcessReferences already drops non-matching names when TargetName is set, so
                // this filter only repeats that check on the page.
                foreach (ReferenceDescription reference in results.Where(reference => reference.BrowseName == targetName))
                {
                    // Matches are added as targets when the path is complete (index is
                    // uint.MaxValue) or when the reference points to an absolute node that cannot
                    // be browsed further here.
                    if (index == uint.MaxValue || reference.NodeId.IsAbsolute)
                    {
                        bool found = false;
                        foreach (BrowsePathTarget target in result.Targets.Where(target => target.TargetId == reference.NodeId))
                        {
                            // For a target reached by several paths, the largest
                            // RemainingPathIndex is kept; uint.MaxValue therefore wins over any
                            // partial index.
                            if (index > target.RemainingPathIndex)
                                target.RemainingPathIndex = index;
                            found = true;
                            break;
                        }

                        if (!found)
                            result.Targets.Add(new BrowsePathTarget()
                            {
                                TargetId = reference.NodeId, RemainingPathIndex = index
                            });
                    }
                    else
                    {
                        NodeId nextId = (NodeId)reference.NodeId;
                        if (!nextNodes.Contains(nextId))
                        {
                            nextNodes.Add(nextId);
                        }
                    }
                }
            } while (continuationPoint != null);

            return nextNodes;
        }

        /// <summary>
        /// Builds the list of references for the virtual <paramref name="variableInfo"/>.
        /// </summary>
        /// <param name="context">The context the operation is excuted within.</param>
        /// <param name="continuationPoint">The continuation point of the operation.</param>
        /// <param name="variableInfo">The variable info that is browsed.</param>
        /// <returns>The list of references for the <paramref name="variableInfo"/>.</returns>
        private List<ReferenceNode> BrowseVariable(RequestContext context, ContinuationPoint continuationPoint, IVariableInfo variableInfo)
        {
            List<ReferenceNode> references = new List<ReferenceNode>();
            references.AddRange(GetChildrenIds(context, continuationPoint, variableInfo));
            if (continuationPoint.IsReferenceSelected(context, ReferenceToComponentTypeId, true))
            {
                var parentNodeId = GetParentNodeId(variableInfo);
                references.Add(new ReferenceNode
                {
                    ReferenceTypeId = ReferenceToComponentTypeId,
                    IsInverse = true,
                    TargetId = parentNodeId,
                });
            }

            if (continuationPoint.IsReferenceSelected(context, ReferenceTypeIds.HasTypeDefinition, false))
            {
                references.Add(new ReferenceNode
                {
                    ReferenceTypeId = ReferenceTypeIds.HasTypeDefinition,
                    IsInverse = false,
                    TargetId = variableInfo.GetVariableType().ToNodeId(InMemoryNodeManager.Server.NamespaceUris)
                });
            }

            return references;
        }

        /// <summary>
        /// Gets the <see cref="ExpandedNodeId"/>s of all children of the given <paramref name="folder"/>.
        /// </summary>
        /// <param name="context">The context the operation is excuted within.</param>
        /// <param name="continuationPoint">The continuation point of the operation.</param>
        /// <param name="folder">The parent folder.</param>
        /// <returns>
        /// The <see cref="ExpandedNodeId"/>s of the children. If the requested reference type
        /// is not supported then an empty enumerable is returned.
        /// </returns>
        private IEnumerable<ReferenceNode> GetChildrenIds(RequestContext context, ContinuationPoint continuationPoint, IFolderInfo folder)
        {
            var references = new List<ReferenceNode>();

            bool referenceComp = continuationPoint.IsReferenceSelected(context, ReferenceToComponentTypeId, false);
            bool referenceFolder = continuationPoint.IsReferenceSelected(context, ReferenceToSubFolder, false);

            // No query is run when neither component nor sub folder references are requested.
            if (!referenceFolder && !referenceComp)
                return references;

            // To exclude all unwanted types and only iterate once over the set here
            Func<IDataInfo, bool> filterNotNeeded = dataInfo =>
                (dataInfo is IEventDataInfo) || (dataInfo is IFileDataInfo);
            
            // Depth 1 limits the query to direct children; events and file data are removed here
            // because they are never exposed as nodes.
            IEnumerable<IDataInfo> dataInfos = dataSourceRepository.Query(folder.Address, maxDepth: 1)
                .Where(dataInfo => !filterNotNeeded(dataInfo));

            foreach (var dataInfo in dataInfos)
            {
                switch (dataInfo)
                {
                    //only fitting type
                    case IFolderInfo childFolder when referenceFolder:

                        references.Add(new ReferenceNode
                        {
                            ReferenceTypeId = ReferenceToSubFolder,
                            IsInverse = false,
                            TargetId = DataInfoToNodeId(childFolder)
                        });
                        break;

                    //ignore objects since they are not supported the clients
                    case IObjectDataInfo _:
                        break;

                    //all the rest now despite return structure (goes relatively quick this way)
                    case IVariableInfo childVariable when referenceComp:
                        references.Add(new ReferenceNode
                        {
                            ReferenceTypeId = ReferenceToComponentTypeId,
                            IsInverse = false,
                            TargetId = DataInfoToNodeId(childVariable)
                        });
                        break;
                }
            }

            return references;
        }

        /// <summary>
        /// Gets the <see cref="ExpandedNodeId"/>s of all children of the given <paramref name="variable"/>.
        /// </summary>
        /// <param name="context">The context the operation is excuted within.</param>
        /// <param name="continuationPoint">The continuation point of the operation.</param>
        /// <param name="variable">The parent variable.</param>
        /// <returns>
        /// The <see cref="ExpandedNodeId"/>s of the children. If the requested reference type
        /// is not supported then an empty enumerable is returned.
        /// </returns>
        private IEnumerable<ReferenceNode> GetChildrenIds(RequestContext context, ContinuationPoint continuationPoint, IVariableInfo variable)
        {
            var references = new List<ReferenceNode>();

            bool referenceProperty = continuationPoint.IsReferenceSelected(context, ReferenceTypeIds.HasProperty, false);
            bool referenceComponent = continuationPoint.IsReferenceSelected(context, ReferenceTypeIds.HasComponent, false);

            if (!referenceProperty && !referenceComponent)
                return references;

            // Only bindings that expose their elements have children; any other variable returns
            // an empty list.
            if (!(variable is VariableBinding variableBinding) || !variableBinding.ExposesItsElements)
                return references;

            foreach (VariableBinding child in variableBinding
                .GetElementBindings(variableBinding.GetVariableType()))
            {
                // Children of property type are listed with HasProperty and all others with
                // HasComponent, so each child appears under exactly one of the two.
                bool isProperty = child.GetVariableType() == (ExpandedNodeId)VariableTypeIds.PropertyType;
                if (isProperty && referenceProperty)
                {
                    references.Add(new ReferenceNode
                    {
                        ReferenceTypeId = ReferenceTypeIds.HasProperty,
                        IsInverse = false,
                        TargetId = DataInfoToNodeId(child)
                    });
                }
                else if (!isProperty && referenceComponent)
                {
                    references.Add(new ReferenceNode
                    {
                        ReferenceTypeId = ReferenceTypeIds.HasComponent,
                        IsInverse = false,
                        TargetId = DataInfoToNodeId(child)
                    });
                }

            }

            return references;
        }

        /// <summary>
        /// Gets the <see cref="NodeId"/> of the parent of the given <paramref name="dataInfo"/>.
        /// </summary>
        /// <param name="dataInfo">The <see cref="IDataInfo"/> of which the parent should be receive.</param>
        /// <returns>The <see cref="NodeId"/> of the parent of the <paramref name="dataInfo"/>.</returns>
        private NodeId GetParentNodeId(IDataInfo dataInfo)
        {
            // Any other entry derives its parent from its own address; the root folder takes the
            // parent recorded on its object node.
            if (dataInfo != RootFolder)
                return dataInfo.Address.GetParentVirtualNodeId(
                    RootFolder.NodeId ?? throw new InvalidOperationException(),
                    InMemoryNodeManager.DefaultNamespaceIndex,
                    RootFolder.Address
                );
            return RootFolder.ObjectNode.ParentNodeId;
        }

        /// <summary>
        /// Processes the given <paramref name="references"/> according to the given <paramref name="continuationPoint"/>.
        /// </summary>
        /// <param name="context">The context the operation is excuted within.</param>
        /// <param name="continuationPoint">The continuation point of the operation.</param>
        /// <param name="revisedContinuationPoint">
        /// If the results were too many to be returned in one go, a new continuation point is created for browsing the remaining part of the results.
        /// </param>
        /// <param name="references">The <see cref="ReferenceNode"/>s to process.</param>
        /// <returns>The processed reference descriptions.</returns>
        /// <remarks>
        /// Drops the browse name of matching references if the <see cref="BrowseResultMask.BrowseName"/> flag is not set.
        /// </remarks>
        private List<ReferenceDescription> ProcessReferences(
            RequestContext context,
            ContinuationPoint continuationPoint,
            ref ContinuationPoint revisedContinuationPoint,
            List<ReferenceNode> references)
        {
            List<ReferenceDescription> results = new List<ReferenceDescription>();

            for (int index = 0; index < references.Count; index++)
            {
                // CheckMaxReferences is asked before each reference is added, so a page never
                // holds more than the allowed maximum; a non-null result means the page is full.
                revisedContinuationPoint = continuationPoint.CheckMaxReferences(results);
                if (revisedContinuationPoint != null)
                {
                    if (index > 0)
                    {
                        // The references already returned are removed so the new continuation
                        // point resumes at the first unprocessed one, e.g. with 5 references and a
                        // page full at index 3, references 3 and 4 are kept.
                        references.RemoveRange(0, index);
                    }

                    // The remaining list is stored on the continuation point; the next Browse call
                    // sees UnprocessedReferences set and skips rebuilding the reference list.
                    revisedContinuationPoint.UnprocessedReferences = references;
                    break;
                }

                ReferenceDescription reference = InMemoryNodeManager.Server.InternalClient.GetReferenceDescription(context, references[index].TargetId, references[index].ReferenceTypeId, !references[index].IsInverse, continuationPoint.Settings.ResultMask, continuationPoint.Settings.NodeClassMask);
                // A target name is only set during Translate; plain browse requests return every
                // reference.
                if (!QualifiedName.IsNull(continuationPoint.TargetName))
                {
                    if (continuationPoint.TargetName != reference.BrowseName)
                        continue;
                    // The browse name was requested only to compare it with the target name, so it
                    // is removed again if the caller did not ask for it.
                    if ((continuationPoint.Settings.ResultMask & (uint)BrowseResultMask.BrowseName) == 0U)
                    {
                        reference.BrowseName = (QualifiedName)null;
                    }
                }
                results.Add(reference);
            }

            return results;
        }
    }
}
