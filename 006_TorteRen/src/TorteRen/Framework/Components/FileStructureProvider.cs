/*
 * Mirrors a directory tree from a file source as folder and file nodes in the server's address
 * space, and keeps that tree in step with later file-system changes. Startup must run first: it
 * resolves the type and reference node ids from the configuration, makes sure the start directory
 * exists, and finds or creates the root node. CreateAsync then walks the tree on a background task
 * through Recursion and subscribes to created, deleted and renamed events, which HandleChange maps
 * back onto nodes. Folder nodes carry a directory-methods object as user data and file nodes get a
 * linked file model, both built from the shared Parameter values. MaxDepth limits depth by the
 * same rule in the first walk and in change handling, and Shutdown ends the subscription. A
 * subclass has to assign FileSource before Startup, because every lookup goes through it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.Files;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.File;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using NormeTra.UaServer;
using IEnvironment = TorteRen.Core.Configuration.IEnvironment;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// Generic over the file source profile. The type switches only match folder and file infos of
    /// this same profile, and infos of any other kind are passed over without a node.
    /// </summary>
    [UsedImplicitly]
    public abstract class FileStructureProvider<TProfile> : IStructureProvider
        where TProfile : FileSourceProfile
    {
        private readonly IClock clock;
        private readonly TelbeliaComponentConfig configuration;
        private readonly IEnvironment environment;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        /// <summary>
        /// Resolved from Parameter in Startup against the server's namespace table and then used
        /// for every node created afterwards.
        /// </summary>
        private NodeId fileDirectoryType;
        private NodeId fileTypeNodeId;
        private NodeId referenceTypeId;
        /// <summary>
        /// Holds NodeId.Null until Startup finds or creates the root. CreateAsync and HandleChange
        /// attach all other nodes below it.
        /// </summary>
        private NodeId rootNodeId = NodeId.Null;
        /// <summary>
        /// Starts as an empty disposable, so Shutdown does no harm even if CreateAsync never ran.
        /// CreateAsync replaces it with the change subscription.
        /// </summary>
        private IDisposable subscription = Disposable.Empty;

        /// <summary>
        /// The configuration is not checked here; a null value is rejected only when Startup runs.
        /// dataSourceRepository is not stored.
        /// </summary>
        protected FileStructureProvider(
            IDataSourceRepository dataSourceRepository,
            TProfile profile,
            ITelbeliaUserAccessManager userAccessManager,
            IClock clock,
            IEnvironment environment,
            TelbeliaComponentConfig configuration)
        {
            Profile = profile ?? throw new ArgumentNullException(nameof(profile));
            this.configuration = configuration;
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.userAccessManager = userAccessManager ?? throw new ArgumentNullException(nameof(userAccessManager));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }

        public void Startup(IStructureProviderManager frameworkNodeManager)
        {
            // Throws ArgumentNullException not only for null but also when the manager is not an
            // IFrameworkNodeManager.
            NodeManager = frameworkNodeManager as IFrameworkNodeManager ??
                          throw new ArgumentNullException(nameof(frameworkNodeManager));
            if (configuration == null)
            {
                throw new InvalidOperationException(
                    "The file structure provider is not properly initialized ! The parameters are missing!");
            }

            // The write flag, a size limit of 1024 * 1024 = 1048576 bytes and a minimum sampling
            // interval of 500 are fixed here rather than read from options. Every other
            // FileParameter value comes from the configuration.
            Parameter = new FileParameter(configuration, environment, Profile)
            {
                Writable = true,
                MaxFileSize = 1024 * 1024,
                MinimumSamplingInterval = 500
            };
            // Configured node ids are namespace-qualified, so they are turned into server-local
            // ids through the server's namespace table. All three must be set before any node
            // below the root is created.
            var namespaces = NodeManager.Server.NamespaceUris;
            referenceTypeId = Parameter.FolderReferenceNodeId.ToNodeId(namespaces);
            fileDirectoryType = Parameter.FolderTypeNodeId.ToNodeId(namespaces);
            fileTypeNodeId = Parameter.FileTypeNodeId.ToNodeId(namespaces);
            var rootAddress = GetRootAddress();
            // If the start path is missing or is not a folder, the directory is created once and
            // looked up again. A second miss or an IOException ends startup with
            // InvalidOperationException.
            if (!(FileSource.Get(rootAddress) is FolderDataInfo<TProfile> folderDataInfo))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                    "Error in configuration. StartPath is not a directory. Trying to create directory with path " +
                    rootAddress.LocalPath);
                try
                {
                    FileSource.FileSystem.DirectoryInfo.FromDirectoryName(rootAddress.LocalPath).Create();
                    if (!(FileSource.Get(rootAddress) is FolderDataInfo<TProfile> newFolderInfo))
                    {
                        throw new InvalidOperationException(
                            string.Format(
                                "Failed to create startDirectory for FileStructureProvider with startPath {0}!",
                                rootAddress));
                    }

                    folderDataInfo = newFolderInfo;
                }
                catch (IOException e)
                {
                    throw new InvalidOperationException(
                        "Failed to create startDirectory for FileStructureProvider with startPath " +
                        Parameter.StartPath.LocalPath + "!", e);
                }
            }

            // The browse name is lowercased to match the lowercase names that CreateDirectoryNode
            // gives folders. The result may be an existing node found under the parent rather than
            // a new one.
            rootNodeId = CreateRootNode(NodeManager, Parameter.BrowseName?.ToLowerInvariant(),
                                        Parameter.ParentNodeId.ToNodeId(namespaces));
            var rootNode = NodeManager.Server.FindNode<ObjectNode>(rootNodeId);
            if (rootNode == null)
            {
                throw new InvalidOperationException(string.Format("Couldn't find rootNode {0}", rootNodeId));
            }

            // Sets the directory methods on the root here too, so a root that was found rather
            // than created also gets a handler. The folder info is rebuilt with an address made
            // from StartPath itself and the info of the folder resolved above.
            rootNode.UserData = new LandaliaFileDirectoryMethods<TProfile>(
                new FolderDataInfo<TProfile>(new DataAddress(Parameter.StartPath), Profile, folderDataInfo.Info),
                this, rootNode,
                userAccessManager,
                clock,
                Parameter.MinimumSamplingInterval,
                Parameter.MaxFileSize,
                Parameter.Writable,
                fileTypeNodeId,
                fileDirectoryType,
                referenceTypeId);
            // Gives the root a node version property, as CreateDirectoryNode does for other
            // folders, so that HandleChange can update the root's version when top-level entries
            // change.
            NodeManager.AddNodeVersionProperty(rootNodeId, true);
        }

        public void BeforeReconfig()
        {
        }

        /// <summary>
        /// Reads Parameter, so it is only usable after Startup. For example, with BrowseName "docs"
        /// it returns the formatted type name followed by "(docs)".
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                if (Parameter.BrowseName == null)
                {
                    return TraceHelper.GetFormattedName(GetType());
                }

                return TraceHelper.GetFormattedName(GetType()) + "(" + Parameter.BrowseName + ")";
            }
        }

        public void AfterReconfig()
        {
        }

        public void Shutdown()
        {
            // Stops further HandleChange calls. Nodes that were already built stay in place.
            subscription.Dispose();
        }

        public Task CreateAsync()
        {
            // Needs Startup first, because it reads Parameter and rootNodeId. The returned task
            // completes once the first walk and the subscription are done, not when watching ends.
            IStopwatch sw = clock.StartNewStopwatch();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(DisplayName + " started.");
            DataAddress rootAddress = new DataAddress(Parameter.StartPath);
            return Task.Run(() =>
            {
                // The change subscription is set up only after the whole first walk has returned.
                // Watching includes subfolders only when MaxDepth allows more than the root level.
                Recursion(0, rootNodeId, rootAddress, new Wildcard(Parameter.Filter));

                // HINT: Reactive extension method will delay all incoming events by the given time frame.
                subscription = FileSource.WatchStructureChanges(rootAddress,
                                                                DataSourceChangeTypes.Created |
                                                                DataSourceChangeTypes.Deleted |
                                                                DataSourceChangeTypes.Renamed,
                                                                Parameter.Filter, Parameter.MaxDepth > 1)
                                         .Delay(Parameter.ChangeDelay)
                                         .Subscribe(HandleChange);
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    $"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].", $"{GetType().Name}.CreateAsync");
            });
        }

        /// <summary>
        /// Has no value until a subclass assigns it. Startup and all later lookups call it.
        /// </summary>
        public IFileSource FileSource { get; protected set; }
        public IFrameworkNodeManager NodeManager { get; private set; }
        private TProfile Profile { get; }
        protected FileParameter Parameter { get; private set; }

        /// <summary>
        /// Without a given browse name, the folder's own name is lowercased in the default
        /// namespace, so "Logs" becomes "logs". The display name is browseName.Name. Each folder
        /// node gets its own directory-methods object and a node version property, which
        /// HandleChange later updates through UpdateNodeVersion.
        /// </summary>
        private ObjectNode CreateDirectoryNode(IFrameworkNodeManager nm, FolderDataInfo<TProfile> directory,
                                               NodeId parentNodeId, QualifiedName browseName = null,
                                               string description = null)
        {
            if (browseName == null)
            {
                browseName = new QualifiedName(directory.Info.Name.ToLowerInvariant(), nm.DefaultNamespaceIndex);
            }

            var folderNode = nm.CreateObject(parentNodeId, browseName, fileDirectoryType, referenceTypeId,
                                             description ?? directory.Description, browseName.Name);
            LandaliaFileDirectoryMethods<TProfile> methods = new LandaliaFileDirectoryMethods<TProfile>(directory, this,
                folderNode,
                userAccessManager,
                clock,
                Parameter.MinimumSamplingInterval,
                Parameter.MaxFileSize,
                Parameter.Writable,
                fileTypeNodeId,
                fileDirectoryType,
                referenceTypeId);

            folderNode.UserData = methods;
            nm.AddNodeVersionProperty(folderNode.NodeId, true);
            return folderNode;
        }

        /// <summary>
        /// The browse name is lowercased, but unlike folders the display name keeps the original
        /// file name.
        /// </summary>
        private ObjectNode CreateFileNode(NodeId parent, IFileDataInfo file)
        {
            var nodeManager = NodeManager;
            var browseName = new QualifiedName(file.Info.Name.ToLowerInvariant(), nodeManager.DefaultNamespaceIndex);
            var node = nodeManager.CreateObject(parent, browseName, fileTypeNodeId, referenceTypeId, file.Description,
                                                file.Info.Name);
            // A node that already has user data is returned unchanged, so no second file model is
            // linked to it.
            if (node.UserData != null)
            {
                return node;
            }

            // The model takes its size limit, sampling interval and write flag from Parameter. The
            // handle returned by LinkModelToNode is stored on the model.
            LandaliaFileModel<TProfile> model = new LandaliaFileModel<TProfile>(file, node, userAccessManager, clock,
                                                                        Parameter.MaxFileSize,
                                                                        Parameter.MinimumSamplingInterval,
                                                                        Parameter.Writable);

            model.ModelHandle =
                nodeManager.LinkModelToNode(node.NodeId, model);
            return node;
        }

        /// <summary>
        /// depthOfParentNodeId is the parent's level below the root, so the new entry sits one
        /// level deeper. A folder is built only if that deeper level still fits under MaxDepth, and
        /// Recursion then fills it; a file only needs the parent's level to be below MaxDepth. For
        /// example, with MaxDepth 2 and parent depth 1, a file is added because 2 &gt; 1, but a
        /// folder is skipped because 2 &lt;= 2.
        /// </summary>
        private void CreateNode(DataSourceChange change, NodeId parentNodeId, int depthOfParentNodeId)
        {
            try
            {
                IDataInfo newInfo = FileSource.Get(change.Address);
                switch (newInfo)
                {
                    case FolderDataInfo<TProfile> folder:
                        if (Parameter.MaxDepth <= depthOfParentNodeId + 1)
                        {
                            return;
                        }

                        NodeId nodeId = CreateDirectoryNode(NodeManager, folder, parentNodeId).NodeId;
                        Recursion(depthOfParentNodeId + 1, nodeId, folder.Address, new Wildcard(Parameter.Filter));
                        break;
                    case FileDataInfo<TProfile> file:
                        if (Parameter.MaxDepth <= depthOfParentNodeId)
                        {
                            return;
                        }

                        CreateFileNode(parentNodeId, file);
                        break;
                }
            }
            catch (StatusException exception)
            {
                // BadNodeIdExists is ignored because the node may already exist, for example an
                // entry already added by the walk of a new folder. Other status errors are only
                // logged, and other exception types reach the caller.
                if (!exception.StatusCode.Equals((StatusCode) StatusCodes.BadNodeIdExists))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        $"Failed to create node with address {change.Address.LocalPath} and parent {parentNodeId}");
                }
            }
        }

        /// <summary>
        /// Fails unless the root address resolves to a folder of this profile.
        /// </summary>
        private NodeId CreateRootNode(IFrameworkNodeManager nm, string browseName, NodeId parentNodeId)
        {
            var dataAddress = GetRootAddress();
            var dataInfo = FileSource.Get(dataAddress);
            if (dataInfo == null)
            {
                throw new InvalidOperationException(
                    string.Concat("Error getting FileDataSource with address ", Parameter.StartPath.LocalPath));
            }

            if (!(dataInfo is FolderDataInfo<TProfile> folder))
            {
                throw new InvalidOperationException(
                    string.Concat("The path ", Parameter.StartPath.LocalPath, " is not a valid directory!"));
            }

            QualifiedName qualifiedName = null;
            // With a browse name, an existing child of that name under the parent is reused and
            // returned unchanged. Without one, a new node named after the folder is created every
            // time.
            if (browseName != null)
            {
                // find existing root node by browseName
                var nodeId = nm.FindNodeIdByBrowsePath(parentNodeId, new[] {browseName}, 7);
                if (nodeId != null)
                {
                    return nodeId;
                }

                qualifiedName = new QualifiedName(browseName, nm.DefaultNamespaceIndex);
            }

            try
            {
                // Any failure while creating the node is rethrown as InvalidOperationException,
                // with the cause kept inside.
                return CreateDirectoryNode(nm, folder, parentNodeId, qualifiedName, "The root").NodeId;
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(
                    $"Failed to create objectNode with browseName {folder.BrowseName}", exception);
            }
        }

        /// <summary>
        /// A BadNotFound status is ignored. Other status errors are only logged, and other
        /// exceptions reach the caller.
        /// </summary>
        private void DeleteNode(IFrameworkNodeManager nodeManager, NodeId parentNodeId, string browseName)
        {
            try
            {
                var nodeId = nodeManager.FindNodeIdByBrowsePath(parentNodeId, new[] {browseName}, 7);
                nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, nodeId, true);
            }
            catch (StatusException exception)
            {
                if (!exception.StatusCode.Equals((StatusCode) StatusCodes.BadNotFound))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        $"Failed to delete node with browseName {browseName} and parent {parentNodeId}");
                }
            }
        }

        /// <summary>
        /// Walks parentBrowsePath one segment at a time, keeping the file address and the node in
        /// step. Each existing child node is followed. A missing one is created as a folder node
        /// only if the file source has a folder at that address; otherwise the walk stays at the
        /// current node for that segment. For [a, b] it returns the node of b, creating a and b if
        /// needed. Folders created here are not filled by Recursion.
        /// </summary>
        private NodeId FindOrCreateParentNode(NodeId rootId, IList<string> parentBrowsePath)
        {
            DataAddress address = GetRootAddress();
            if (address == null)
            {
                throw new InvalidOperationException("Error getting the root address for " + DisplayName);
            }

            NodeId root = rootId;
            foreach (var browseName in parentBrowsePath)
            {
                address = Profile.CreateAddress(Path.Combine(address.LocalPath, browseName));
                var parentNodeId = NodeManager.FindNodeIdByBrowsePath(root, new[] {browseName}, 7);
                if (parentNodeId == null)
                {
                    if (FileSource.Get(address) is FolderDataInfo<TProfile> folder)
                    {
                        root = CreateDirectoryNode(NodeManager, folder, root).NodeId;
                    }
                }
                else
                {
                    root = parentNodeId;
                }
            }

            return root;
        }

        /// <summary>
        /// A StartPath with a query part is cut down to its local path before conversion, so the
        /// query never reaches the root address. Otherwise the whole URI is passed to the profile.
        /// </summary>
        private DataAddress GetRootAddress()
        {
            if (Parameter.StartPath == null)
            {
                throw new InvalidOperationException("Error getting the root address for " + DisplayName);
            }

            return Parameter.StartPath.Query.Length > 0
                ? Profile.CreateAddress(Parameter.StartPath.LocalPath)
                : Profile.CreateAddress(Parameter.StartPath);
        }

        /// <summary>
        /// Turns the changed path into segments relative to StartPath: StartPath /data and a change
        /// at /data/a/b.txt give [a, b.txt], two levels. The parent is resolved from every segment
        /// except the last. Count - 1 is then passed to CreateNode as the parent's depth, so
        /// folders and files are limited just as in the first walk.
        /// </summary>
        private void HandleChange(DataSourceChange change)
        {
            // Expects the changed address to begin with the StartPath local path. The rest is
            // split on the file system's separator with empty parts removed.
            var localPath =
                change.Address.LocalPath.Substring(Parameter.StartPath.LocalPath.Length)
                      .Split(new[] {FileSource.FileSystem.Path.DirectorySeparatorChar},
                             StringSplitOptions.RemoveEmptyEntries).ToList();
            // With MaxDepth 2, [a, b.txt] is kept and [a, b, c.txt] is dropped.
            if (localPath.Count > Parameter.MaxDepth)
            {
                return;
            }

            NodeId parentNodeId = rootNodeId;
            // A top-level entry's parent is the root. With zero segments, Take with a negative
            // count yields an empty list, so the parent again resolves to the root.
            if (localPath.Count != 1)
            {
                // find my parent
                parentNodeId = FindOrCreateParentNode(rootNodeId, localPath.Take(localPath.Count - 1).ToList());
            }

            // Every branch updates the parent's node version after changing its children. Created
            // passes the folder type read again from Parameter; the other branches pass the cached
            // fileDirectoryType.
            switch (change.ChangeType)
            {
                case DataSourceChangeTypes.Created:
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                        string.Format("Created {0} in {1}", change.Address, DisplayName));
                    CreateNode(change, parentNodeId, localPath.Count - 1);
                    NodeManager.UpdateNodeVersion(parentNodeId,
                                                  Parameter.FolderTypeNodeId.ToNodeId(
                                                      NodeManager.Server.NamespaceUris),
                                                  UpdateNodeFlags.ReferenceAdded);
                    break;
                case DataSourceChangeTypes.Deleted:
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                        string.Format("Deleted {0} in {1}", change.Address, DisplayName));
                    // delete
                    DeleteNode(NodeManager, parentNodeId, FileSource.FileSystem.Path.GetFileName(change.Address.LocalPath));
                    NodeManager.UpdateNodeVersion(parentNodeId, fileDirectoryType, UpdateNodeFlags.ReferenceDeleted);
                    break;
                // A rename is handled by deleting the node named after the old file name and
                // creating one for the new address, with a version update after each step.
                case DataSourceChangeTypes.Renamed:
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                        $"Renamed {change.Address} from {change.OldAddress} in {DisplayName}");
                    // delete
                    DeleteNode(NodeManager, parentNodeId,
                               FileSource.FileSystem.Path.GetFileName(change.OldAddress.LocalPath));
                    NodeManager.UpdateNodeVersion(parentNodeId, fileDirectoryType, UpdateNodeFlags.ReferenceDeleted);
                    // create again
                    CreateNode(change, parentNodeId, localPath.Count - 1);
                    NodeManager.UpdateNodeVersion(parentNodeId, fileDirectoryType, UpdateNodeFlags.ReferenceAdded);
                    break;
                // A change carrying all three flags at once is ignored, while any other value not
                // listed throws.
                case DataSourceChangeTypes.Created | DataSourceChangeTypes.Deleted | DataSourceChangeTypes.Renamed:
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// depth is the level of the folder being listed, 0 for the root. Nothing is listed once
        /// depth reaches MaxDepth.
        /// </summary>
        private void Recursion(int depth, NodeId parent, DataAddress dataAddress, Wildcard wildcard)
        {
            if (Parameter.MaxDepth <= depth)
            {
                return;
            }

            try
            {
                // Subfolders are created whatever the filter, but a folder on the last allowed
                // level is skipped, so with MaxDepth 1 only the root's files appear. Files appear
                // only if their BrowseName matches the wildcard built from Filter.
                foreach (var dataInfo in FileSource.Query(dataAddress, 1))
                {
                    switch (dataInfo)
                    {
                        case FolderDataInfo<TProfile> folder:
                        {
                            if (Parameter.MaxDepth <= depth + 1)
                            {
                                continue;
                            }

                            NodeId nodeId = CreateDirectoryNode(NodeManager, folder, parent).NodeId;
                            Recursion(depth + 1, nodeId, folder.Address, wildcard);
                            break;
                        }
                        case FileDataInfo<TProfile> file:
                        {
                            if (wildcard.IsMatch(file.BrowseName))
                            {
                                CreateFileNode(parent, file);
                            }

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure ends the listing of this folder only, and entries made before it stay.
                // The caller goes on with its next entry, because each nested call catches its own
                // errors.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Failed to query address {dataAddress.Uri}", ex);
            }
        }

        /// <summary>
        /// Reads the component's options on demand. The node ids, StartPath and a parsed MaxDepth
        /// are kept after the first good read, while BrowseName, ChangeDelay and Filter are read
        /// again on every access.
        /// </summary>
        protected class FileParameter
        {
            private readonly TelbeliaComponentConfig configuration;
            private readonly IEnvironment environment;
            private readonly TProfile fileSourceProfile;
            private ExpandedNodeId fileDirectoryTypeNodeId;
            private ExpandedNodeId fileTypeNodeId;
            private ExpandedNodeId folderReferenceNodeId;
            private int? maxDepth;
            private ExpandedNodeId parentNodeId;
            private Uri startPath;

            public FileParameter(
                TelbeliaComponentConfig configuration,
                IEnvironment environment,
                TProfile fileSourceProfile)
            {
                this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
                this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
                this.fileSourceProfile = fileSourceProfile ?? throw new ArgumentNullException(nameof(fileSourceProfile));
            }

            public string BrowseName
            {
                get
                {
                    if (configuration.Options.TryGetValue("BrowseName", out var browseName))
                    {
                        return browseName;
                    }

                    return null;
                }
            }

            public ExpandedNodeId FileTypeNodeId
            {
                get
                {
                    return fileTypeNodeId = ExpandedNodeId(fileTypeNodeId, nameof(FileTypeNodeId),
                                                           Landalia.UaLandaliaManagement.ObjectTypeIds.LandaliaFileType);
                }
            }

            public TimeSpan ChangeDelay
            {
                get
                {
                    if (configuration.Options.TryGetValue("ChangeDelay", out var changeDelay))
                    {
                        // TimeSpan.Parse throws on text it cannot read; "00:00:02", for example,
                        // gives two seconds. Without the option, changes are passed on without
                        // delay.
                        return TimeSpan.Parse(changeDelay);
                    }

                    return TimeSpan.Zero;
                }
            }

            public string Filter
            {
                get
                {
                    if (configuration.Options.TryGetValue("Filter", out var filter))
                    {
                        return filter;
                    }

                    return "*";
                }
            }

            public ExpandedNodeId FolderReferenceNodeId
            {
                get
                {
                    return folderReferenceNodeId = ExpandedNodeId(folderReferenceNodeId,
                                                                  nameof(FolderReferenceNodeId),
                                                                  NormeTra.UaBase.ReferenceTypeIds.Organizes);
                }
            }

            public ExpandedNodeId FolderTypeNodeId
            {
                get
                {
                    return fileDirectoryTypeNodeId = ExpandedNodeId(fileDirectoryTypeNodeId,
                                                                    nameof(FolderTypeNodeId),
                                                                    NormeTra.UaBase.ObjectTypeIds.FileDirectoryType);
                }
            }

            public int MaxDepth
            {
                get
                {
                    // Only a parsed number is cached. A value that is not an integer leaves
                    // maxDepth empty, so every read looks it up again and returns 100.
                    if (!maxDepth.HasValue && configuration.Options.TryGetValue("MaxDepth", out string depth))
                    {
                        if (int.TryParse(depth, out int d))
                        {
                            maxDepth = d;
                        }
                    }

                    return maxDepth ?? 100;
                }
            }

            /// <summary>
            /// Set by Startup, like MinimumSamplingInterval and Writable, rather than read from
            /// options.
            /// </summary>
            public int MaxFileSize { get; set; }

            public int MinimumSamplingInterval { get; set; }

            public ExpandedNodeId ParentNodeId
            {
                get
                {
                    return parentNodeId = ExpandedNodeId(parentNodeId, nameof(ParentNodeId),
                                                         NormeTra.UaBase.ObjectIds.ObjectsFolder);
                }
            }

            /// <summary>
            /// The option is expanded by the environment without checking that the folder exists,
            /// then turned into the profile's address form. On success the URI is cached. On a bad
            /// format the error is logged and startPath stays null, so this read and later ones
            /// throw InvalidOperationException, just as when the option is absent.
            /// </summary>
            public Uri StartPath
            {
                get
                {
                    if (startPath == null && configuration.Options.TryGetValue("StartPath", out string path))
                    {
                        string folderPath = environment.GetFolderPath(path, Environment.SpecialFolderOption.DoNotVerify);
                        try
                        {
                            // A plain path becomes an address of the profile's URI scheme.
                            startPath = fileSourceProfile.CreateAddress(folderPath).Uri;
                        }
                        catch (Exception ex)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                                                                             "The start path " + path +
                                                                             " has an invalid format!");
                        }
                    }

                    return startPath ??
                           throw new InvalidOperationException(
                               $"Error the StartPath address for {fileSourceProfile} is not configured!");
                }
            }

            public bool Writable { get; set; }

            /// <summary>
            /// Callers assign the result back to their own field, so whatever comes back is cached.
            /// A cached value wins; otherwise the named option is parsed, or the default is used
            /// when the option is absent. On a parse error the default is returned after logging,
            /// and since the caller then stores it, the error is logged only once.
            /// </summary>
            private ExpandedNodeId ExpandedNodeId(ExpandedNodeId currentValue, string parameterName,
                                                  ExpandedNodeId defaultNodeId)
            {
                if (currentValue != null)
                {
                    return currentValue;
                }

                var value = "";
                try
                {
                    currentValue = configuration.Options.TryGetValue(parameterName, out value)
                        ? NormeTra.UaBase.ExpandedNodeId.Parse(value)
                        : defaultNodeId;
                }
                catch (Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex,
                                                                     "Invalid configuration! The NodeId for " +
                                                                     parameterName +
                                                                     " can not parsed from " + value);
                    return defaultNodeId;
                }

                return currentValue;
            }
        }
    }
}
