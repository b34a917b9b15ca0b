/*
 * Exposes a data-source subtree as browsable objects under a configured parent node on the server.
 * Startup stores the node manager and then runs StartupInternal, which reads that manager and so
 * cannot run before it is set. StartupInternal lets a variable source register its data types,
 * then finds or creates the root object node. It then registers a VirtualBrowseManager for that
 * node, built on a VirtualRootFolder tied to the start path. A missing start path or root node
 * ends startup with a warning and no browse manager.
 */
using System;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;
using IClock = TorteRen.Core.Time.IClock;

namespace TorteRen.Framework.Components
{
    [UsedImplicitly]
    public class VirtualStructureProvider : StructureProviderBase
    {
        public VirtualStructureProvider(IDataSourceRepository dataSourceRepository, IClock clock, TelbeliaComponentConfig configuration) : base(dataSourceRepository, clock, configuration)
        {
        }

        private IStructureProviderManager StructureProviderManager { get; set; }

        public sealed override void Startup(IStructureProviderManager nodeManager)
        {
            // A null manager throws here, before StartupInternal runs.
            StructureProviderManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
            StartupInternal(null);
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("--> " + DisplayName);
        }

        protected override void StartupInternal(StructureParameter defaultParameter)
        {
            base.StartupInternal(defaultParameter);

            // The table maps a namespace index to its URI for the root folder's AbsoluteName and
            // for resolving the folder type node id.
            var table = StructureProviderManager.Server.NamespaceUris;

            // Returns before any data types, nodes or browse manager are registered.
            if (Parameter.StartPath == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Cannot start " + DisplayName + "!");
                return;
            }

            var startPath = new DataAddress(Parameter.StartPath);
            if (Parameter.StartPath != null)
            {
                // Data types are added and change tracking is set up only when the source at the
                // start path is an IVariableSource; other sources skip this step.
                if (DataSourceRepository.GetDataSource(startPath) is IVariableSource source)
                {
                    source.AddGenericDataTypes(StructureProviderManager);
                    source.ManageDataTypeChanges(StructureProviderManager, new DataAddress(Parameter.StartPath));
                }
            }

            // GetOrCreateRootNode throws rather than returning null when the parent node is
            // missing or node creation fails.
            RootNode = GetOrCreateRootNode(Parameter.BrowseName, Parameter.ParentNodeId);
            if (RootNode == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Cannot start " + DisplayName + "!");
                return;
            }
            // The root folder's profile is null when no data source exists at the start path.
            var browseManager = new VirtualBrowseManager(new VirtualRootFolder(RootNode, new AbsoluteName(RootNode.BrowseName.Name, table[RootNode.BrowseName.NamespaceIndex]), startPath, DataSourceRepository.GetDataSource(startPath)?.Profile), StructureProviderManager, DataSourceRepository, ReferenceToComponentTypeId, ReferenceToSubFolderTypeId, Parameter.FolderTypeNodeId.ToNodeId(table), Clock);
            StructureProviderManager.RegisterBrowseManager(RootNode, browseManager);
        }

        private ObjectNode CreateObjectNode(string browseName, ObjectNode parentNode, string description)
        {
            // A manager that implements IFrameworkNodeManager creates the node itself; otherwise
            // the node is added through the server's root node manager.
            if (StructureProviderManager is IFrameworkNodeManager creator)
                return creator.CreateObject(parentNode.NodeId, browseName, FolderTypeId, ReferenceTypeIds.HasComponent, description, null);

            // The requested id joins the parent identifier and browse name with a dot, so parent
            // "Plant" and name "Line1" give "Plant.Line1" in the default namespace.
            var node = new AddNodeSettings
            {
                ParentNodeId = parentNode.NodeId,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                RequestedNodeId = new NodeId(string.Format("{0}.{1}", parentNode.NodeId.Identifier, browseName), StructureProviderManager.DefaultNamespaceIndex),
                BrowseName = new QualifiedName(browseName, StructureProviderManager.DefaultNamespaceIndex),
                Attributes = new ObjectAttributes(),
                TypeDefinitionId = FolderTypeId,
            };

            var status = StructureProviderManager.Server.RootNodeManager.AddNode(StructureProviderManager.Server.DefaultRequestContext, node, out NodeId nodeId);
            if (!status.IsGood())
            {
                throw new InvalidOperationException(string.Format("Cannot create root node {0} under {1}!", browseName, parentNode.NodeId));
            }

            // The node is fetched after it is added, and the fallback path sets its description
            // and parent only here.
            var result = StructureProviderManager.Server.FindNode<ObjectNode>(nodeId);
            if (result == null)
            {
                throw new InvalidOperationException(string.Format("Cannot create root node {0} under {1}!", browseName, parentNode.NodeId));
            }

            result.Description = new LocalizedText(description);
            result.ParentNodeId = parentNode.NodeId;
            return result;
        }

        /// <summary>
        /// Resolves the root in this order: the parent itself, an existing child, then a newly
        /// created folder object.
        /// </summary>
        private ObjectNode GetOrCreateRootNode(string browseName, ExpandedNodeId parentNodeId)
        {
            if(Parameter.StartPath == null)
                throw new InvalidOperationException("Wrong configuration! StartPath parameter is missing! Cannot create root node for variable structure: " + DisplayName + "!");

            var parentRootNode = StructureProviderManager.Server.FindNode<ObjectNode>(parentNodeId);
            if (parentRootNode == null)
            {
                throw new InvalidOperationException(string.Format("The parent node {0} doesn't exist for structure provider {1}> with start address {2}", parentNodeId, DisplayName, Parameter.StartPath));
            }

            // An empty browse name, or one equal to the parent's name ignoring case, makes the
            // parent itself the root, and nothing is created.
            if (string.IsNullOrEmpty(browseName) || parentRootNode.BrowseName.Name.Equals(browseName, StringComparison.OrdinalIgnoreCase))
                return parentRootNode;

            // Looks for the child first in the default namespace and then in the parent's
            // namespace.
            var result = StructureProviderManager.Server.FindChildNode<ObjectNode>(parentRootNode.NodeId, new QualifiedName(browseName, StructureProviderManager.DefaultNamespaceIndex))??
                         StructureProviderManager.Server.FindChildNode<ObjectNode>(parentRootNode.NodeId, new QualifiedName(browseName, parentRootNode.NodeId.NamespaceIndex));
            if (result != null)
            {
                return result;
            }

            string description;
            // The description comes from the folder info at the start path's folder address when
            // that address is a folder.
            var parentUri = GetPureFolderAddress(Parameter.StartPath);
            if (DataSourceRepository.Get(parentUri) is IFolderInfo folderInfo)
            {
                // A folder without its own description falls back to the generic root text.
                description = folderInfo.Description?? "The root of " + DisplayName;
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("The start path {0} is not a folder from the data source {1}!", Parameter.StartPath, DataSourceRepository.GetDataSource(parentUri)?.Profile));
                description = "The root of " + DisplayName;
            }
            return CreateObjectNode(browseName, parentRootNode, description);
        }
    }
}
