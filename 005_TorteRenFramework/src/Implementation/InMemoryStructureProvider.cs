using System;
using System.Collections.Generic;
using System.Linq;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using ModuleInfo = TorteRen.Framework.TraceModule.ModuleInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    ///     Base class for <see cref="IStructureProvider" /> implementations, which creates ObjectNodes and sets up
    ///     VariableNodes without the use of database-backed event/history.
    /// </summary>
    /// <remarks>
    ///     These child nodes are created by the <see cref="IDataSourceRepository" /> if it is supported.
    ///     Generally these creation methods are hooked into the <see cref="IObservable{DataSourceChange}" /> returned by it.
    /// </remarks>
    /// <seealso cref="IDataSource" />
    /// <seealso cref="IDataSourceRepository" />
    public abstract partial class InMemoryStructureProvider : StructureProviderBase
    {
        /// <summary>
        /// Disposed in Shutdown. It may stay null.
        /// </summary>
        protected IDisposable Subscription;

        /// <summary>
        ///     Creates a new <see cref="InMemoryStructureProvider" />.
        /// </summary>
        /// <param name="dataSourceRepository">
        ///     Source for the data, which will be transformed into an OPC UA Information Model.
        /// </param>
        /// <param name="clock"></param>
        /// <param name="configuration">This provider's configuration.</param>
        protected InMemoryStructureProvider(IDataSourceRepository dataSourceRepository, IClock clock,
            TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration)
        {
        }

        /// <summary>
        ///     The node manager which holds this provider instance.
        /// </summary>
        /// <remarks>
        ///     This may be null if not configured with <see cref="IStructureProviderManager.AddProviderConfig" />
        /// </remarks>
        protected IFrameworkNodeManager NodeManager { get; set; }

        /// <summary>
        ///     Creates the node for the given info.
        /// </summary>
        /// <remarks>
        ///     The node may <see cref="CreateFolderHierarchy">be a folder, a child, or a grandchild </see>.
        /// </remarks>
        /// <param name="dataInfo"></param>
        /// <returns></returns>
        public InstanceNode CreateNode(IDataInfo dataInfo)
        {
            // Folder infos go through the get-or-create path, so repeated creates reuse the
            // existing folder. Other infos are created under their parent folder, which is built
            // on demand.
            if (dataInfo is IFolderInfo fo)
                return GetOrCreateFolderNode(fo);
            var parent = GetParentFolder(dataInfo.Address);
            return CreateDataNode(parent, dataInfo);
        }

        /// <inheritdoc />
        public override void Shutdown()
        {
            // Disposing the subscription first stops further change callbacks before NodeManager
            // is cleared, because HandleChange and the node methods dereference NodeManager.
            Subscription?.Dispose();
            NodeManager = null;
            LandaliaLoggerTemplate<ModuleInfo>.ProgramFlow($"<-- {DisplayName}");
        }

        /// <inheritdoc />
        public override void Startup(IStructureProviderManager frameworkNodeManager)
        {
            // A manager that does not implement IFrameworkNodeManager throws
            // ArgumentNullException, the same as a null argument.
            NodeManager = frameworkNodeManager as IFrameworkNodeManager ??
                          throw new ArgumentNullException(nameof(frameworkNodeManager));
            // NodeManager is assigned before StartupInternal, so subclass startup can use it.
            StartupInternal(null);
            // Data-type nodes are only added when a start path is configured and it resolves to a
            // variable source.
            if (Parameter.StartPath != null)
            {
                var dataSource = DataSourceRepository.GetDataSource(new DataAddress(Parameter.StartPath));
                if (dataSource is IVariableSource variableSource)
                {
                    // DataTypeConverter: Add datatype nodes with enumeration values for not-native data types (as Enum)
                    variableSource.AddGenericDataTypes(NodeManager);

                    // DataTypeConverter: Structure creation for change of datatype for variable dataInfo
                    variableSource.ManageDataTypeChanges(NodeManager, new DataAddress(Parameter.StartPath));
                }
            }

            LandaliaLoggerTemplate<ModuleInfo>.ProgramFlow($"--> {DisplayName}");
        }

        /// <summary>
        ///     Creates Folders for all of the <see cref="IFolderInfo" /> in the given infos, if they do not already exist.
        /// </summary>
        /// <remarks>
        ///     All IDataInfo contain an <see cref="IDataInfo.Address" />, which has a relative path based off of
        ///     out <see cref="FrameworkParameter.StartPath" />.
        ///     We attempt to split and create that path downwards if it desn't already exist.
        ///     All of the infos are walked up to their <see cref="DataAddress.FolderPath" />, which is build the relative
        ///     folders.
        /// </remarks>
        protected void CreateFolderHierarchy(IEnumerable<IDataInfo> dataInfos)
        {
            // Each info is handled on its own. A failure is logged and the loop continues, so one
            // bad info does not stop the rest.
            foreach (var info in dataInfos)
                try
                {
                    CreateNode(info);
                }
                catch (Exception e)
                {
                    LandaliaLoggerTemplate<ModuleInfo>.Error(e, $"Cannot create node for {info} with address {info.Address}!");
                }
        }

        /// <summary>
        ///     Deletes the variable data node with the matching given data address under the root node id.
        /// </summary>
        protected StatusCode DeleteNode(DataAddress address)
        {
            // The browse path includes the fragment, so this finds the item itself and not its
            // containing folder.
            var nodeToDelete = FindNode(RootNodeId, address);
            if (nodeToDelete != null) return DeleteNode(nodeToDelete);

            LandaliaLoggerTemplate<ModuleInfo>.Warning($"Couldn't find node to delete. {RootNodeId} browsePath: {string.Join(".", address.GetBrowsePath(true))}");
            // A missing node is reported as BadNodeIdUnknown instead of throwing.
            return StatusCodes.BadNodeIdUnknown;
        }

        /// <summary>
        ///     Method to delete a node given a <see cref="InstanceNode" />.
        /// </summary>
        protected StatusCode DeleteNode(InstanceNode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));

            // The parent is resolved before the delete, so its version can still be bumped once
            // the node is gone.
            var parent =
                ((IStructureProviderManager) NodeManager).Server.FindNode<InstanceNode>(node.ParentNodeId);
            var statusCode = NodeManager.DeleteNode(((IStructureProviderManager) NodeManager).Server.DefaultRequestContext,
                node.NodeId, true);
            // The parent version changes only on a good status and only when the parent is an
            // InstanceNode on the server.
            if (statusCode.IsGood() && parent != null)
                NodeManager.UpdateNodeVersion(parent, UpdateNodeFlags.ReferenceDeleted);
            return statusCode;
        }

        /// <summary>
        ///     Method to delete a node given a <see cref="IDataInfo" />.
        /// </summary>
        /// <remarks>
        ///     This <see cref="IDataInfo" /> must exactly match the one used to create the node to delete!
        /// </remarks>
        protected StatusCode DeleteNode(IDataInfo dataInfo)
        {
            // Only the info's Address is used for the lookup.
            return DeleteNode(dataInfo.Address);
        }

        /// <summary>
        ///     Finds or Creates an <see cref="ObjectNode" /> of the correct type from the given <see cref="ComponentInfo.ComponentUsage" />.
        /// </summary>
        /// <remarks> in Component must be of the type from this method. https://opcfoundation.org/markdown/twiki/Machinery/DI/</remarks>
        protected ObjectNode GetIdentificationNode(ExpandedNodeId parentId, ComponentInfo.ComponentUsage usage)
        {
            ExpandedNodeId typeDefinitionId;
            // Only Machine and MachineryComponent map to an identification type. None and any
            // other value throw, so callers must drop None first, as AddMachinery does.
            switch (usage)
            {
                case ComponentInfo.ComponentUsage.Machine:
                    typeDefinitionId = OpcFoundation.UaMachinery.ObjectTypeIds.MachineIdentificationType;
                    break;
                case ComponentInfo.ComponentUsage.MachineryComponent:
                    typeDefinitionId = OpcFoundation.UaMachinery.ObjectTypeIds.MachineryComponentIdentificationType;
                    break;
                case ComponentInfo.ComponentUsage.None:
                    throw new ArgumentException($"The Usage {usage} of component is invalid!", nameof(usage));
                default:
                    throw new ArgumentException($"The Usage {usage} of component is unknown!", nameof(usage));
            }

            // The Identification object and the property names below live in the DI namespace, so
            // its index comes from the server's namespace table and not from the default
            // namespace.
            var namespaceDi = (ushort) NodeManager.Server.NamespaceUris.IndexOf("http://opcfoundation.org/UA/DI/");
            var identificationName = new QualifiedName("Identification", namespaceDi);
            var identificationNode = NodeManager.CreateObject(parentId, identificationName,
                typeDefinitionId, ReferenceTypeIds.HasAddIn);

            // The type's Manufacturer, SerialNumber and ProductInstanceUri properties are removed
            // here. AddMachinery then links the component's own nodes by HasProperty in their
            // place, so the values come from the component and are not copied.
            var manufacturerNode =
                NodeManager.FindInMemoryNode(identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    new QualifiedName("Manufacturer", namespaceDi));
            NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, manufacturerNode?.NodeId, false);

            var serialNumberNode =
                NodeManager.FindInMemoryNode(identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    new QualifiedName("SerialNumber", namespaceDi));
            NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, serialNumberNode?.NodeId, false);

            var productCodeNode =
                NodeManager.FindInMemoryNode(identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    new QualifiedName("ProductInstanceUri", namespaceDi));
            NodeManager.DeleteNode(NodeManager.Server.DefaultRequestContext, productCodeNode?.NodeId, false);

            return identificationNode;
        }

        /// <summary>
        ///     Creates an <see cref="ObjectNode" /> of the correct type, which contains the Address for UA Components.
        /// </summary>
        /// <remarks> in Objects https://opcfoundation.org/markdown/twiki/Machinery/DI/</remarks>
        protected ObjectNode GetComponentsNode(ExpandedNodeId parentId)
        {
            // A null parent yields null, and AddMachinery then logs and skips.
            if (parentId == null)
                return null;

            var qualifiedName = new QualifiedName("Components", NodeManager.DefaultNamespaceIndex);
            var browsePathResult = new BrowsePathResult();
            NodeManager.Server.InternalClient.Translate(NodeManager.Server.DefaultRequestContext, parentId.ToNodeId(NodeManager.Server.NamespaceUris),
                new RelativePath(ReferenceTypeIds.HasAddIn, qualifiedName), 0u, browsePathResult);
            // Exactly one Components target is reused. Any other count, including zero, creates a
            // new Components object in the default namespace.
            if (browsePathResult.Targets.Count == 1)
                return NodeManager.FindInMemoryNode(browsePathResult.Targets.First().TargetId.ToNodeId(NodeManager.Server.NamespaceUris)) as ObjectNode;
            return NodeManager.CreateObject(parentId, qualifiedName, OpcFoundation.UaMachinery.ObjectTypeIds.MachineComponentsType,
                ReferenceTypeIds.HasAddIn);
        }

        /// <summary>
        ///     Gets or creates the folder node specified by the given folder.
        /// </summary>
        protected ObjectNode GetOrCreateFolderNode(IFolderInfo folder)
        {
            return GetOrCreateFolderNode(folder.Address, folder.BrowseName, folder.DisplayName, folder.Description);
        }

        /// <summary>
        ///     Gets or creates an ObjectNode (Folder) for given <see cref="DataAddress" />.
        /// </summary>
        /// <param name="folderAddress">Address of node for which to create a node.</param>
        /// <param name="browseName">
        ///     Optional. If not given, then retrieved from <see cref="DataAddress.FolderPath" />
        /// </param>
        /// <param name="displayName">Optional. If not given, then browseName is used.</param>
        /// <param name="description">Optional. If not given, then used empty text.</param>
        /// <returns>
        ///     <see cref="ObjectNode" />, which may be existing, or a newly created one.
        /// </returns>
        /// <exception cref="ArgumentNullException">When given folderAddress is null.</exception>
        /// <exception cref="InvalidOperationException">When root node is invalid.</exception>
        /// <remarks>
        ///     The folder address must be absolute, meaning the full address would be the profile's DataAddress with
        ///     the folder DataAddress appended to it.
        ///     If the folder does not exist, then the folder's parent is recursively located or created until either the
        ///     current <see cref="RootNodeId" /> is found,
        ///     or a parent is invalid (meaning one less than the start of the path).
        /// </remarks>
        protected virtual ObjectNode GetOrCreateFolderNode(DataAddress folderAddress, string browseName,
            LocalizedText displayName,
            string description)
        {
            if (folderAddress == null)
                throw new ArgumentNullException(nameof(folderAddress));

            var relativeBrowsePath = GetRelativeBrowsePath(folderAddress);
            var rootNode = ((IStructureProviderManager) NodeManager).Server.FindNode<ObjectNode>(RootNodeId) ??
                           throw new InvalidOperationException($"No valid root node: {RootNodeId}!");
            // An address equal to the start path gives an empty relative path and maps to the
            // root.
            if (relativeBrowsePath.Length == 0)
                return rootNode;

            // If the whole path already exists under the root, nothing is created.
            var candidate =
                NodeManager.FindNodeByBrowsePath<ObjectNode>(RootNodeId, relativeBrowsePath, 7u);
            if (candidate != null)
                return candidate;

            // The comparison ignores case. A path whose first segment names the root itself is
            // read as starting at the root, not as a child folder with the same name.
            var rootFound = rootNode.BrowseName.Name
                .Equals(relativeBrowsePath[0], StringComparison.OrdinalIgnoreCase);
            // A one-segment path that names the root returns the root instead of creating a
            // same-named child under it.
            if (relativeBrowsePath.Length == 1 & rootFound)
                return rootNode;

            var skipped = rootFound ? 1 : 0;
            // Walks the intermediate segments only: it drops the first segment when it named the
            // root and leaves out the last. Each segment is found under the previous node or
            // created there as a folder without a description. Example: path ["Root","A","B","C"]
            // with root "Root" gives skipped = 1 and Take(4 - 2) = 2, so A and B are resolved, and
            // C is created on the next line. Path ["A","B"] with no root match gives Take(1), so
            // only A is resolved.
            var leafId = relativeBrowsePath
                .Skip(skipped)
                .Take(relativeBrowsePath.Length - (1 + skipped))
                .Aggregate(RootNodeId, (current, bn) =>
                    NodeManager.FindNodeIdByBrowsePath(current, new[]
                    {
                        bn
                    }, 7u) ?? CreateNewFolder(current, bn, null).NodeId);

            // The leaf is always created under the last resolved node using the caller's
            // browseName, description and displayName, so its browse name is the browseName
            // argument, not the last path segment.
            return CreateNewFolder(leafId, browseName, description, displayName);
        }

        /// <summary>
        ///     Gets or creates the root <see cref="ObjectNode" /> for this provider. Gets or Creates a new folder relative to the
        /// </summary>
        /// <remarks>
        ///     If the given browseName is the same as the parentNodeId's nodeId, then
        ///     <see cref="INodeManagementManager.AddNodeVersionProperty" /> is set to <c>true</c>.
        ///     <see cref="FrameworkParameter.StartPath" />.FolderPath default returned.
        /// </remarks>
        protected virtual ObjectNode GetOrCreateRootNode(string browseName, ExpandedNodeId parentNodeId)
        {
            // The parent must exist and StartPath must be set. Either missing throws
            // InvalidOperationException.
            var parentNode = ((IStructureProviderManager) NodeManager).Server.FindNode<ObjectNode>(parentNodeId);
            if (parentNode == null)
                throw new InvalidOperationException(
                    $"The parent node {parentNodeId} doesn't exist for structure provider {DisplayName}> with start address {Parameter.StartPath}");
            if (Parameter.StartPath == null)
                throw new InvalidOperationException(
                    $"Wrong configuration! StartPath parameter is missing! Cannot create root node for variable structure: {DisplayName}!");
            // An empty name, or one equal to the parent's browse name ignoring case, makes the
            // parent itself the root. It still gets a node version property.
            if (string.IsNullOrEmpty(browseName) ||
                parentNode.BrowseName.Name.Equals(browseName, StringComparison.OrdinalIgnoreCase))
            {
                NodeManager.AddNodeVersionProperty(parentNode.NodeId);
                return parentNode;
            }

            // An existing child with this name is reused as the root and also gets a version
            // property.
            var rootNode = NodeManager
                .FindNodeByBrowsePath<ObjectNode>(parentNode.NodeId, new[]
                {
                    browseName
                });
            if (rootNode != null)
            {
                NodeManager.AddNodeVersionProperty(rootNode.NodeId);
                return rootNode;
            }

            // get folder description
            string folderDesc;
            // The description comes from the folder info at the start path's folder address. It
            // falls back to "The root of {DisplayName}" when that info is missing or not a folder,
            // and a non-folder also logs a warning.
            var address = GetPureFolderAddress(Parameter.StartPath);
            if (DataSourceRepository.Get(address) is IFolderInfo folder)
            {
                folderDesc = folder.Description ?? "The root of " + DisplayName;
            }
            else
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning(
                    $"The start path {Parameter.StartPath} is not a folder from the data source {DataSourceRepository.GetDataSource(address)?.Profile}!");
                folderDesc = "The root of " + DisplayName;
            }

            return CreateNewFolder(parentNode.NodeId, browseName, folderDesc);
        }

        /// <summary>
        ///     Creates an <see cref="ObjectNode" /> parameter set, which contains the required address for UA Components.
        /// </summary>
        /// <remarks>
        ///     Example for existing in Components: https://opcfoundation.org/markdown/twiki/Machinery/DI/
        /// </remarks>
        protected ObjectNode GetParameterSetNode(ExpandedNodeId parentNodeNodeId)
        {
            if (parentNodeNodeId == null)
                throw new ArgumentNullException(nameof(parentNodeNodeId));

            // An existing ParameterSet is found by plain browse name. A new one gets the
            // DI-namespace name and a HasComponent reference, so it passes CheckParameterSet.
            return NodeManager.FindNodeByBrowsePath<ObjectNode>(parentNodeNodeId, new[] { "ParameterSet" }) ??
                   NodeManager.CreateObject(parentNodeNodeId,
                       new AbsoluteName("ParameterSet", "http://opcfoundation.org/UA/DI/"),
                       ObjectTypeIds.BaseObjectType, ReferenceTypeIds.HasComponent);
        }

        /// <summary>
        ///     Gets the parent folder of this given address, which contains <see cref="IDataInfo" />, and
        ///     <see cref="DataAddress.HasFragment" /> is <c>true</c>.
        /// </summary>
        /// <remarks>
        ///     If the parent is not found, then the tree is built recursively. See
        ///     <see cref="CreateNewFolder" />
        /// </remarks>
        protected virtual NodeId GetParentFolder(DataAddress address)
        {
            // Without a fragment the address names a folder, not an item inside one. The root is
            // returned with a warning.
            if (!address.HasFragment)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning(
                    "Only the parent folder of a variable, object, file or eventSource can be found!");
                return RootNodeId;
            }

            // With the fragment left out, this path is the containing folder's path.
            var browsePath = GetRelativeBrowsePath(address);
            var nodeId = NodeManager.FindNodeIdByBrowsePath(RootNodeId, browsePath);
            if (nodeId != null)
                return nodeId;
            var folderAddress = GetPureFolderAddress(address);
            try
            {
                // A registered folder info is preferred so the names and description come from the
                // data source. Otherwise the last path segment becomes the browse name.
                if (DataSourceRepository.Get(folderAddress) is IFolderInfo folderInfo)
                    return GetOrCreateFolderNode(folderInfo).NodeId;
                return GetOrCreateFolderNode(folderAddress, browsePath.Last(), null, null).NodeId;
            }
            catch (Exception e)
            {
                // Failures are logged and the root is returned, so the item is created under the
                // root instead of being dropped.
                LandaliaLoggerTemplate<ModuleInfo>.Error(e, $"Failed to get parent of {address.Uri}.");
            }

            LandaliaLoggerTemplate<ModuleInfo>.Warning($"Failed to get parent of {address.Uri}.");
            return RootNodeId;
        }

        /// <summary>
        ///     Routes the <see cref="DataSourceChange" />
        /// </summary>
        /// <param name="change"></param>
        protected void HandleChange(DataSourceChange change)
        {
            // Renamed and Changed are ignored here, and an unknown change type throws.
            switch (change.ChangeType)
            {
                case DataSourceChangeTypes.Created:
                    // Have to handle creation of folders (nodes with children)
                    var dataInfo = change.CurrentDataInfo ?? DataSourceRepository.Get(change.Address);
                    if (dataInfo != null)
                    {
                        try
                        {
                            CreateNode(dataInfo);
                        }
                        catch (Exception e)
                        {
                            LandaliaLoggerTemplate<ModuleInfo>.Error(e, $"Cannot create node for {dataInfo} with address {dataInfo.Address}!");
                        }

                        break;
                    }

                    LandaliaLoggerTemplate<ModuleInfo>.Warning($"Got create for unknown address {change.Address}");
                    break;
                case DataSourceChangeTypes.Deleted:
                    // When the info is no longer known, the address from the change is used. Both
                    // branches end in an address lookup.
                    var deletedInfo = change.CurrentDataInfo ?? DataSourceRepository.Get(change.Address);
                    if (deletedInfo != null)
                    {
                        DeleteNode(deletedInfo);
                    }
                    else
                    {
                        DeleteNode(change.Address);
                    }
                    
                    break;
                case DataSourceChangeTypes.Renamed:
                case DataSourceChangeTypes.Changed:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected VariableNode TryBindParameterSetVariable(ObjectNode parameterSetNode, VariableBinding binding)
        {
            CheckParameterSet(parameterSetNode);
            // A null binding is logged and gives null, while an invalid ParameterSet still throws.
            if (binding == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning($"Failed to add null binding to {parameterSetNode.ParentNodeId}.{parameterSetNode.BrowseName}");
                return null;
            }
            return BindParameterSetVariable(parameterSetNode, binding);
        }

        /// <summary>
        /// This changes the binding in place. A sampling interval below the configured minimum is
        /// raised to it, so the caller's binding object is altered. TimeSpan.MinValue as the
        /// configured minimum leaves the interval alone.
        /// </summary>
        private void CheckBinding(VariableBinding binding)
        {
            if (binding == null)
                throw new ArgumentNullException(nameof(binding));
            if (string.IsNullOrEmpty(binding.BrowseName))
                throw new ArgumentException($"The binding {binding} has no name!", nameof(binding));

            // Set to minimum of the trace parameter. Prevent "taking all the CPU time" with often sampling.
            if (Parameter.MinimumSamplingInterval > TimeSpan.MinValue &&
                binding.MinimumSamplingInterval < Parameter.MinimumSamplingInterval)
                binding.MinimumSamplingInterval = Parameter.MinimumSamplingInterval;
        }

        private void CheckParameterSet(ObjectNode parameterSetNode)
        {
            if (parameterSetNode == null)
                throw new ArgumentNullException(nameof(parameterSetNode));
            // Any object whose browse name differs from the helper's ParameterSet name is
            // rejected, whatever its type.
            if (parameterSetNode.BrowseName != VariableHelper.GetParameterSetName(NodeManager))
                throw new ArgumentException(
                    $"The object {parameterSetNode.NodeId} - {parameterSetNode.BrowseName} is not a ParameterSet!",
                    nameof(parameterSetNode));
        }

        /// <summary>
        ///     Creates a node: ObjectNode for IObjectDataInfo and variable for IVariableInfo
        /// </summary>
        private InstanceNode CreateDataNode(NodeId parentNodeId, IDataInfo dataInfo)
        {
            InstanceNode instanceNode;
            switch (dataInfo)
            {
                // The guards send a null parent to the default branch, so it throws
                // ArgumentOutOfRangeException just as an unknown info type does.
                case IVariableInfo variable when parentNodeId != null:
                    instanceNode = CreateVariableDataNode(parentNodeId, variable);
                    break;
                case IObjectDataInfo objectDataInfo when parentNodeId != null:
                    instanceNode = CreateObjectDataNode(parentNodeId, objectDataInfo);
                    break;
                case IFileDataInfo fileDataInfo when parentNodeId != null:
                    instanceNode = CreateFileDataNode(parentNodeId, fileDataInfo);
                    break;
                case IEventDataInfo eventDataInfo when parentNodeId != null:
                    instanceNode = CreateEventDataNode(parentNodeId, eventDataInfo);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataInfo),
                        $"{dataInfo} is not a known DataInfo type!");
            }

            // Node creation has already succeeded at this point. The parent's version is bumped
            // only when it resolves to an ObjectNode, while the model change is always reported.
            var parentDataNode = ((IStructureProviderManager) NodeManager).Server.FindNode<ObjectNode>(parentNodeId);
            if (parentDataNode != null)
                NodeManager.UpdateNodeVersion(parentDataNode, UpdateNodeFlags.ReferenceAdded);
            NodeManager.ReportModelChanged(instanceNode, UpdateNodeFlags.NodeAdded);

            return instanceNode;
        }

        /// <summary>
        ///     Creates ObjectNodes (Folders) for a given address hierarchy.
        /// </summary>
        /// <param name="parentNodeId">ParentNode Id for the created folder.</param>
        /// <param name="browseName">Name under which a folder should be placed under parentNode.</param>
        /// <param name="description"><see cref="LocalizedText" /> to describe the folder.</param>
        /// <param name="displayName">
        ///     Optional. An alias to describe the folder. If not given, then the browseName property is used.
        /// </param>
        private ObjectNode CreateNewFolder(NodeId parentNodeId, string browseName, string description,
            LocalizedText displayName = null)
        {
            // Folders are created in the default namespace with FolderTypeId and
            // ReferenceToSubFolderTypeId. A null description passes null, not empty text.
            var folderNode =
                NodeManager.CreateObject(parentNodeId,
                    new QualifiedName(browseName, ((IStructureProviderManager) NodeManager).DefaultNamespaceIndex),
                    FolderTypeId, ReferenceToSubFolderTypeId,
                    description == null ? null : new LocalizedText(description), displayName);
            // Every new folder gets a version property and is reported as added.
            NodeManager.AddNodeVersionProperty(folderNode.NodeId);
            NodeManager.UpdateNodeVersion(folderNode, UpdateNodeFlags.NodeAdded);
            return folderNode;
        }

        private InstanceNode FindNode(NodeId rootNodeId, DataAddress address)
        {
            var browsePath = GetRelativeBrowsePath(address, true);
            var nodeToDelete =
                NodeManager.FindNodeByBrowsePath<InstanceNode>(rootNodeId, browsePath);
            return nodeToDelete;
        }

        /// <summary>
        ///     Gets the relative browse path to start path, which optionally includes <see cref="DataAddress.Fragment" />
        /// </summary>
        private string[] GetRelativeBrowsePath(DataAddress address, bool addFragment = false)
        {
            // The path is relative to the configured StartPath, so it is only valid for addresses
            // under it.
            return address.RelativeBrowsePath(Parameter.StartPath, addFragment);
        }

        /// <summary>
        ///     Binds the children of the given variable node using the specified parent binding
        /// </summary>
        protected void AddChildrenVariables(VariableNode parentVariableNode, VariableBinding parentBinding,
            uint depth = 0)
        {
            // A mismatch only logs a warning, and binding continues with the given node.
            if (parentVariableNode.NodeId != parentBinding.NodeId)
                LandaliaLoggerTemplate<ModuleInfo>.Warning(
                    $"Don't cheat! The Variable node {parentVariableNode.BrowseName}: {parentVariableNode.NodeId} must match the binding {parentBinding.BrowseName}: {parentBinding.NodeId}!");

            // Limits recursion. Calls at depth 0 through 10 bind children and the call at depth 11
            // returns, so there are at most 11 nested element levels below the top variable.
            if (depth > 10)
                return;

            if (!parentBinding.ExposesItsElements)
                return;

            try
            {
                var elementType = parentVariableNode.TypeDefinitionId.ToAbsoluteNodeId(NodeManager.Server.NamespaceUris);
                // Variables of PropertyType in namespace 0 are never expanded into element
                // children.
                if (elementType.Equals(new ExpandedNodeId((uint) VariableTypeIds.PropertyType.Identifier, 0)))
                    return;

                // find Children of composite type, i.e. users instead of just one user:
                var bindList = parentBinding.GetElementBindings(elementType);
                // Children are bound with createUnknown set, and each bound child recurses at
                // depth + 1. An exception anywhere in this loop stops the remaining siblings at
                // this level and is only logged.
                foreach (var bind in bindList)
                    if (BindVariable(parentVariableNode, bind, true) is { } child)
                        AddChildrenVariables(child, bind, depth + 1);
                    else
                        LandaliaLoggerTemplate<ModuleInfo>.Warning(
                            $"The element binding {bind} of variable {parentBinding.BrowseName} can not bind to a variable node!");
            }
            catch (Exception e)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error(e,
                    $"Cannot create children variables for {parentVariableNode.NodeId} depth = {depth}!");
            }
        }

        /// <summary>
        ///     Uses the ParameterSet folder to create a new variable. With <see cref="Variant" />.
        /// </summary>
        protected VariableNode BindParameterSetVariable(ObjectNode parameterSetNode, string browseName, Variant value)
        {
            CheckParameterSet(parameterSetNode);
            if (string.IsNullOrEmpty(browseName))
                throw new ArgumentException("Value cannot be null or empty.", nameof(browseName));
            var foundNode = NodeManager.FindNodeByBrowsePath<VariableNode>(parameterSetNode.NodeId, new[]
                {
                    browseName
                });
            // An existing variable is set up with the new value instead of being created again.
            if (foundNode != null)
                return NodeManager.SetupVariable(foundNode, value);
            // The template is looked up on the type of the ParameterSet's owner under
            // ParameterSet/browseName. Without one, a plain variable with this browse name is
            // created.
            var parent = NodeManager.FindInMemoryNode(parameterSetNode.ParentNodeId) as ObjectNode;
            var templateNode = NodeManager.GetVariableTemplateNode(parent?.TypeDefinitionId, new[]
            {
                "ParameterSet",
                browseName
            });
            var builder = new VariableSettingsBuilder(NodeManager)
                .From(value);
            var settingsBuilder = (templateNode != null
                ? builder.UseTemplate(templateNode)
                : builder.WithBrowseName(browseName))
                .WithParentId(parameterSetNode.NodeId);
            var variableNode = NodeManager.CreateVariable(settingsBuilder.Build());
            return variableNode;
        }

        /// <summary>
        ///     Uses the DataAddress of the component to create a new variable.
        /// </summary>
        protected VariableNode BindParameterSetVariable(ObjectNode parameterSetNode, VariableBinding binding)
        {
            // Threadsafe - see core types, and NodeManageHelper.FindNodeByBrowsePath
            CheckParameterSet(parameterSetNode);
            CheckBinding(binding);
            var foundNode = NodeManager.FindNodeByBrowsePath<VariableNode>(parameterSetNode.NodeId, new[]
            {
                binding.BrowseName
            });
            if (foundNode != null)
                return NodeManager.SetupVariable(foundNode, binding);
            // Same order as the value overload: existing node, then owner-type template, then a
            // plain variable from the binding's settings.
            var parent = NodeManager.FindInMemoryNode(parameterSetNode.ParentNodeId) as ObjectNode;
            var templateNode = NodeManager.GetVariableTemplateNode(parent?.TypeDefinitionId, new[]
            {
                "ParameterSet",
                binding.BrowseName
            });
            return templateNode != null
                ? NodeManager.CreateVariable(binding.CreateVariableSettings(NodeManager)
                    .UseTemplate(templateNode)
                    .WithParentId(parameterSetNode.NodeId).Build())
                : NodeManager.CreateVariable(binding.CreateVariableSettings(NodeManager)
                    .WithParentId(parameterSetNode.NodeId).Build());
        }

        /// <summary>
        ///     Creates a new variable on the given parent object node, if the current node manager tries to bind to the variable.
        /// </summary>
        protected VariableNode BindVariable(ExpandedNodeId parentNodeId, string browseName, Variant value,
            bool createUnknown)
        {
            if (parentNodeId == null)
                throw new ArgumentNullException(nameof(parentNodeId));
            var parent =
                NodeManager.FindInMemoryNode(
                        parentNodeId.ToNodeId(((IStructureProviderManager) NodeManager).Server.NamespaceUris)) as
                    InstanceNode;
            if (parent != null)
                return BindVariable(parent, browseName, value, createUnknown);
            LandaliaLoggerTemplate<ModuleInfo>.Warning($"The parent nodeId {parentNodeId} is not an ObjectNode!");
            return null;
        }

        protected VariableNode BindVariable(ExpandedNodeId parentNodeId, VariableBinding binding, bool createUnknown)
        {
            if (parentNodeId == null)
                throw new ArgumentNullException(nameof(parentNodeId));
            // The parent is looked up in whichever node manager owns its namespace, not only in
            // this provider's NodeManager.
            var nid = parentNodeId.ToNodeId(((IStructureProviderManager)NodeManager).Server.NamespaceUris);
            // Threadsafe - see core types
            var nodeManager = (BaseNodeManager)((IStructureProviderManager)NodeManager).Server.RootNodeManager.FindNodeManager(nid.NamespaceIndex);
            var parent = nodeManager.FindInMemoryNode(nid) as InstanceNode;
            if (parent != null)
                return BindVariable(parent, binding, createUnknown);
            LandaliaLoggerTemplate<ModuleInfo>.Warning($"The parent nodeId {parentNodeId} for binding {binding} is not an InstanceNode!");
            return null;
        }

        /// <summary>
        ///     Uses the ParameterSet folder to create a new variable.
        /// </summary>
        protected VariableNode BindVariable(InstanceNode parentNode, string browseName, Variant value,
            bool createUnknown)
        {
            // Threadsafe - see core types, and NodeManageHelper.FindNodeByBrowsePath
            if (parentNode == null)
                throw new ArgumentNullException(nameof(parentNode));
            if (string.IsNullOrEmpty(browseName))
                throw new ArgumentException("Value cannot be null or empty.", nameof(browseName));

            // Resolution order: existing child variable, then a template from the parent's type,
            // then plain creation if allowed.
            var foundNode = NodeManager
                .FindNodeByBrowsePath<VariableNode>(parentNode.NodeId, new[]
                {
                    browseName
                });
            if (foundNode != null)
                return NodeManager.SetupVariable(foundNode, value);

            var templateNode = NodeManager
                .GetVariableTemplateNode(parentNode.TypeDefinitionId, new[]
                {
                    browseName
                });
            if (templateNode != null)
                return NodeManager
                    .CreateVariable(new VariableSettingsBuilder(NodeManager)
                        .From(value)
                        .UseTemplate(templateNode)
                        .WithParentId(parentNode.NodeId)
                        .Build());

            // Unknown found node, must be created on first access
            if (createUnknown || parentNode.NodeClass == NodeClass.Variable)
                return NodeManager
                    .CreateVariable(new VariableSettingsBuilder(NodeManager)
                        .From(value)
                        .WithBrowseName(browseName)
                        .WithParentId(parentNode.NodeId)
                        .Build());

            // Reached only when no node or template exists, createUnknown is false and the parent
            // is not a variable.
            LandaliaLoggerTemplate<ModuleInfo>.Warning(
                    $"Cannot bind constant '{value}' to variable '{browseName}' of {parentNode.NodeClass} {parentNode.NodeId}!");
            return null;
        }

        /// <summary>
        ///     Uses the DataAddress of the component to create a new variable.
        /// </summary>
        protected VariableNode BindVariable(InstanceNode parentNode, VariableBinding binding, bool createUnknown)
        {
            if (parentNode == null)
                throw new ArgumentNullException(nameof(parentNode));
            CheckBinding(binding);

            // Threadsafe - see core types, and NodeManageHelper.FindNodeByBrowsePath
            var foundNode = NodeManager
                .FindNodeByBrowsePath<VariableNode>(parentNode.NodeId, new[]
                {
                    binding.BrowseName
                });
            if (foundNode != null)
                return NodeManager.SetupVariable(foundNode, binding);

            var templateNode = NodeManager
                .GetVariableTemplateNode(parentNode.TypeDefinitionId, new[]
                {
                    binding.BrowseName
                });
            if (templateNode != null)
                return NodeManager
                    .CreateVariable(binding.CreateVariableSettings(NodeManager)
                        .UseTemplate(templateNode)
                        .WithParentId(parentNode.NodeId)
                        .Build());

            // Unknown found node, must be created on first access
            if (createUnknown || parentNode.NodeClass == NodeClass.Variable)
                return NodeManager
                    .CreateVariable(binding.CreateVariableSettings(NodeManager)
                        .WithParentId(parentNode.NodeId)
                        .Build());

            // Reached only when no node or template exists, createUnknown is false and the parent
            // is not a variable.
            LandaliaLoggerTemplate<ModuleInfo>.Warning(
                $"Cannot bind {binding} to variable '{binding.BrowseName}' of {parentNode.NodeClass} {parentNode.NodeId}!");
            return null;
        }

        /// <summary>
        ///     Binds a component's parameters, service, events, conditions, and method (SoftwareUpdate so far) to variables.
        /// </summary>
        /// <param name="parentNode">Parent of Component.</param>
        /// <param name="component">Component Structure which contains the Uris of the variables to bind.</param>
        protected void BindVariables(ObjectNode parentNode, ComponentInfo component)
        {
            // Entries with a null binding are skipped. The binding's BrowseName is used, and a
            // different key only warns.
            foreach (var property in component.Properties.Where(pair => pair.Value != null))
            {
                if (property.Key != property.Value.BrowseName)
                    LandaliaLoggerTemplate<ModuleInfo>.Warning($"The component property name {property.Key} is not the same as the binding name {property.Value}!");

                if (BindVariable(parentNode, property.Value, true) is { } child)
                    AddChildrenVariables(child, property.Value);
                else
                    LandaliaLoggerTemplate<ModuleInfo>.Warning(
                        $"The variable binding {property.Key} {property.Value} of component {component.Name} can not bind to a variable node!");
            }

            // Count includes null entries, so a ParameterSet is created even when every parameter
            // binding is null.
            if (component.Parameter.Count <= 0)
                return;

            var parameterSetNode = GetParameterSetNode(parentNode.NodeId);
            foreach (var parameter in component.Parameter.Where(pair => pair.Value != null))
            {
                if (parameter.Key != parameter.Value.BrowseName)
                    LandaliaLoggerTemplate<ModuleInfo>.Warning(
                        $"The component parameter name {parameter.Key} is not the same as the binding name {parameter.Value}!");

                if (TryBindParameterSetVariable(parameterSetNode, parameter.Value) is { } child)
                    AddChildrenVariables(child, parameter.Value); // Must be subscribed for HasNotified, WriteAccess off
            }
        }

        /// <summary>
        /// Trivial Machinery addition. See: https://reference.opcfoundation.org/Machinery/v102/docs/7.10/
        /// </summary>
        /// <param name="componentsFolderNode">A node which folder uses to find references to all components.</param>
        /// <param name="component">Added. Component Structure which contains the Uris of the variables to bind.</param>
        /// <param name="componentNodeId">Added.</param>
        protected void AddMachinery(ObjectNode componentsFolderNode, ComponentInfo component, NodeId componentNodeId)
        {
            if (componentsFolderNode == null)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning($"Cannot add machinery because parentNode is not available. {component.ComponentName?.BrowseName}");
                return;
            }

            // The component is referenced from the Components folder first, whatever its usage.
            // None stops before any Identification is added.
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, componentsFolderNode.NodeId, ReferenceTypeIds.HasComponent,
                false, componentNodeId, true);

            if (component.ComponentType == ComponentInfo.ComponentUsage.None)
                return;
            var identificationNode = GetIdentificationNode(componentNodeId, component.ComponentType);
            // Each identification property is linked only when the component supplies a NodeId for
            // it. The existing node is referenced, not copied.
            if (component.Manufacturer?.NodeId != null)
                NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    component.Manufacturer.NodeId, true);
            if (component.Model?.NodeId != null)
                NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    component.Model?.NodeId, true);
            if (component.SerialNumber?.NodeId != null)
                NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    component.SerialNumber?.NodeId, true);
            if (component.ProductCode?.NodeId != null)
                NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId, ReferenceTypeIds.HasProperty, false,
                    component.ProductCode?.NodeId, true);
        }

        /// <summary>
        /// Binds between two variables. The calculated value will be created on the subscribed variable. For subscription values are taken from a variable.
        /// </summary>
        /// <param name="variableNodeId">Variable to bind with.</param>
        /// <param name="binding">Subscribed from this binding.</param>
        protected void BindWithVariable(ExpandedNodeId variableNodeId, VariableBinding binding)
        {
            if (variableNodeId == null)
                throw new ArgumentNullException(nameof(variableNodeId));
            if (binding == null)
                throw new ArgumentNullException(nameof(binding));
            try
            {
                // Only StatusException is caught and logged. Other exceptions reach the caller.
                NodeManager.SetupVariable(variableNodeId, binding);
            }
            catch (StatusException exception)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error(exception, $"The binding of {binding} to {variableNodeId} failed!");
            }
        }

        /// <summary>
        /// Writes the constant variant to the given node.
        /// </summary>
        /// <param name="variableNodeId">ExpandedID of node.</param>
        /// <param name="value">Value written to the variableNodeId</param>
        protected void BindWithVariable(ExpandedNodeId variableNodeId, Variant value)
        {
            if (variableNodeId == null)
                throw new ArgumentNullException(nameof(variableNodeId));

            try
            {
                // Only StatusException is caught and logged. Other exceptions reach the caller.
                NodeManager.SetupVariable(variableNodeId, value);
            }
            catch (StatusException exception)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Error(exception, $"The binding of constant {value} to {variableNodeId} failed!");
            }
        }

        /// <summary>
        ///     Machinery Action. Calls <see cref="AddMachinery(ObjectNode,ComponentInfo,NodeId)" /> when the
        ///     <see cref="Parameterization.MachineParameterSet.MachineryAddParent" /> is not null and the
        ///     <see cref="ComponentInfo.ComponentType" /> is Machinery.
        /// </summary>
        /// <param name="componentInfo">Component.</param>
        /// <param name="objectNode">Added to tree. Parent of machinery.</param>
        /// <param name="machineParent">NodeID to reference machinery.</param>
        protected void AddMachineryComponent(ComponentInfo componentInfo, ObjectNode objectNode,
            ExpandedNodeId machineParent)
        {
            // Runs only with a non-null machine parent, AddMachinery enabled and
            // MachineryComponent usage, so Machine usage never reaches AddMachinery here.
            if (machineParent == ExpandedNodeId.Null || !Parameter.AddMachinery ||
                componentInfo.ComponentType != ComponentInfo.ComponentUsage.MachineryComponent) return;
            var componentsFolderNode = GetComponentsNode(machineParent);
            AddMachinery(componentsFolderNode, componentInfo, objectNode.NodeId);
        }
    }
}
