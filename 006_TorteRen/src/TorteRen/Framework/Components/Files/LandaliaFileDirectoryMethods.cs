/*
 * Serves the directory methods CreateDirectory, CreateFile, Delete and MoveOrCopy for one
 * directory object in the server address space, keeping a folder on disk and its object nodes in
 * step. GetMethodDispatcher hands every call to GetDirectoryMethodDispatcher, which picks the
 * operation by the called method node's browse name and maps the positional arguments. Each
 * directory node created here carries its own instance of this class as UserData, and each file
 * node carries a LandaliaFileModel. The delete and move paths use that UserData to tell files from
 * directories. New child instances copy this instance's settings, and node lookup-and-create steps
 * run under the node manager's InMemoryNodeLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using TorteRen.Core.Time;
using TorteRen.Framework;
using TorteRen.Framework.DataInfo.File;
using TorteRen.Framework.DataSource.File;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using NormeTra.UaServer;

#pragma warning disable 1591

namespace TorteRen.Framework.Components.Files
{
    internal partial class LandaliaFileDirectoryMethods<TProfile> : IMethodDispatcher where TProfile : FileSourceProfile
    {
        private readonly IClock clock;
        /// <summary>
        /// The object node this instance serves; new children are placed under it, and Delete and
        /// MoveOrCopy accept only its direct children.
        /// </summary>
        private readonly ObjectNode directoryNode;

        /// <summary>
        /// Supplies the node manager and the file source, whose FileSystem is used for directory
        /// creation, existence checks and deletions below.
        /// </summary>
        private readonly FileStructureProvider<TProfile> structureProvider;
        /// <summary>
        /// The folder this instance stands for. Its Info.FullName is the parent path for new
        /// children and the path removed when this directory is deleted.
        /// </summary>
        private readonly FolderDataInfo<TProfile> fileDataInfoBase;
        private readonly NodeId fileDirectoryTypeNodeId;
        private readonly TProfile fileSourceProfile;
        private readonly NodeId fileTypeNodeId;
        private readonly NodeId folderReferenceTypeId;
        /// <summary>
        /// Passed unchanged, with minimumSamplingInterval and writable, to each file model and
        /// child directory created here.
        /// </summary>
        private readonly int maxFileSize;
        private readonly int minimumSamplingInterval;
        private readonly IFrameworkNodeManager nodeManager;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        private readonly bool writable;

        public LandaliaFileDirectoryMethods(FolderDataInfo<TProfile> fileDataInfoBase, FileStructureProvider<TProfile> structureProvider, ObjectNode directoryNode,
            ITelbeliaUserAccessManager userAccessManager, IClock clock, int minimumSamplingInterval, int maxFileSize, bool writable,
            NodeId fileTypeNodeId, NodeId fileDirectoryTypeNodeId, NodeId folderReferenceTypeId)
        {
            // Only the folder info, structure provider and directory node are checked for null;
            // the other arguments are stored as given.
            this.fileDataInfoBase = fileDataInfoBase ?? throw new ArgumentNullException(nameof(fileDataInfoBase));
            this.structureProvider = structureProvider ?? throw new ArgumentNullException(nameof(structureProvider));
            this.directoryNode = directoryNode ?? throw new ArgumentNullException(nameof(directoryNode));
            this.userAccessManager = userAccessManager;
            this.clock = clock;
            this.minimumSamplingInterval = minimumSamplingInterval;
            this.maxFileSize = maxFileSize;
            this.writable = writable;
            this.fileTypeNodeId = fileTypeNodeId;
            this.fileDirectoryTypeNodeId = fileDirectoryTypeNodeId;
            this.folderReferenceTypeId = folderReferenceTypeId;
            // The cast throws InvalidCastException if the folder info carries a profile of another
            // type.
            fileSourceProfile = (TProfile)fileDataInfoBase.Profile;
            nodeManager = structureProvider.NodeManager;
        }

        /// <summary>
        /// Ignores the context, object and method ids, so the same handler serves every method call
        /// on this directory; the operation is chosen later by browse name.
        /// </summary>
        public CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
        {
            return GetDirectoryMethodDispatcher;
        }

        private StatusCode CreateDirectory(RequestContext context, FolderDataInfo<TProfile> model, string directoryName, out NodeId directoryNodeId)
        {
            // Rejects null or empty names, names with leading or trailing white space and names
            // containing characters invalid in a file name. For example, " logs" fails the Trim
            // comparison. The call returns 0x80AB0000 with a null node id.
            if (string.IsNullOrEmpty(directoryName) || directoryName != directoryName.Trim() || directoryName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                directoryNodeId = null;
                return new StatusCode(0x80AB0000U, "A valid directory name must not be provided.");
            }

            // For an existing file or directory this throws StatusException, which is not caught
            // here and leaves the method without a status.
            var directoryMethods = CreateDirectoryNodeAndModel(directoryName, this, out var dirNode);
            // Sets the new instance as UserData again; CreateDirectoryNodeAndModel has already
            // done so.
            dirNode.UserData = directoryMethods;

            directoryNodeId = dirNode.NodeId;

            return 0U;
        }

        /// <summary>
        /// Finds or creates the object node for a directory under the given parent. The browse name
        /// is the lower-cased name and the display name keeps the original case. "Logs" gets browse
        /// name "logs" and display name "Logs", so names that differ only in case reach the same
        /// node.
        /// </summary>
        private void CreateDirectoryModelNodes(string name, NodeId parentDirectoryNodeId, out ObjectNode dirNode)
        {
            if (parentDirectoryNodeId == null)
                throw new ArgumentNullException(nameof(parentDirectoryNodeId));

            var lowerCaseName = name.ToLowerInvariant();

            var createObjectSettings = new CreateObjectSettings
            {
                BrowseName = new QualifiedName(lowerCaseName, nodeManager.DefaultNamespaceIndex),
                DisplayName = new LocalizedText(name),
                ParentNodeId = parentDirectoryNodeId,
                ParentAsOwner = true,
                ReferenceTypeId = folderReferenceTypeId,
                RequestedNodeId = nodeManager.CreateNextNodeId(parentDirectoryNodeId, lowerCaseName, NodeClass.Object),
                TypeDefinitionId = fileDirectoryTypeNodeId
            };

            // Holding the lock across lookup and create keeps two calls for the same name from
            // both creating a node.
            lock (nodeManager.InMemoryNodeLock)
            {
                var node = nodeManager.FindNodeByBrowsePath<ObjectNode>(createObjectSettings.ParentNodeId, new[] {createObjectSettings.BrowseName.Name});

                // An existing node is returned whatever its UserData, since both branches give the
                // same result; the caller sets the UserData afterwards.
                if (node?.UserData is LandaliaFileDirectoryMethods<TProfile>)
                {
                    dirNode = node;
                    return;
                }

                if (node != null)
                {
                    dirNode = node;
                    return;
                }

                // Only a newly created node gets the node version property.
                dirNode = nodeManager.CreateObject(nodeManager.Server.DefaultRequestContext, createObjectSettings);

                nodeManager.AddNodeVersionProperty(dirNode.NodeId);
            }
        }

        /// <summary>
        /// Creates the folder on disk first, then its node under the parent directory's node, then
        /// a new instance that copies this instance's settings and becomes the node's UserData.
        /// parentDirectoryMethods supplies only the parent path and parent node; MoveOrCopy passes
        /// the target directory here.
        /// </summary>
        private LandaliaFileDirectoryMethods<TProfile> CreateDirectoryNodeAndModel(string directoryName, LandaliaFileDirectoryMethods<TProfile> parentDirectoryMethods, out ObjectNode dirNode)
        {
            var parentPath = parentDirectoryMethods.fileDataInfoBase.Info.FullName;
            var dirPath = Path.Combine(parentPath, directoryName);
            IDirectoryInfo dirInfo;

            var fileSystem = structureProvider.FileSource.FileSystem;

            // Both checks are needed because a file and a directory cannot share a name in one
            // folder. "report" is refused when either a file or a directory of that name exists,
            // and the entry is never adopted.
            if (!fileSystem.Directory.Exists(dirPath) && !fileSystem.File.Exists(dirPath))
            {
                dirInfo = fileSystem.DirectoryInfo.FromDirectoryName(dirPath);

                dirInfo.Create();
            }
            else
            {
                // File or directory already exists
                throw new StatusException(0x80610000U);
            }

            CreateDirectoryModelNodes(directoryName, parentDirectoryMethods.directoryNode.NodeId, out dirNode);
            // The child's folder info is built from the profile's address for the full path and
            // from the dirInfo just created.
            var dirModel = new LandaliaFileDirectoryMethods<TProfile>(new FolderDataInfo<TProfile>(fileSourceProfile.CreateAddress(dirPath), fileSourceProfile, dirInfo),
                structureProvider, dirNode, userAccessManager, clock, minimumSamplingInterval, maxFileSize, writable, fileTypeNodeId, fileDirectoryTypeNodeId, folderReferenceTypeId);

            dirNode.UserData = dirModel;

            return dirModel;
        }

        /// <summary>
        /// Creates an empty file in the model folder and adds its node and model. When
        /// requestFileOpen is set, it opens the file through the model and returns the handle. The
        /// name rules match CreateDirectory, and an existing file at that path returns 0x80610000
        /// untouched. A failed open leaves fileHandle at 0 while the call still returns 0U, so
        /// success with handle 0 means the file exists but is not open.
        /// </summary>
        private StatusCode CreateFile(RequestContext context, FolderDataInfo<TProfile> model, string fileName, bool requestFileOpen, out NodeId fileNodeId, out uint fileHandle)
        {
            fileHandle = 0U;
            fileNodeId = null;

            // Check filename for invalid characters.
            if (string.IsNullOrEmpty(fileName) || fileName != fileName.Trim() || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                return new StatusCode(0x80AB0000U, "A valid file name must not be provided.");

            var dataInfo = model.Info.FileSystem.FileInfo.FromFileName(Path.Combine(model.Info.FullName, fileName));

            if (dataInfo.Exists)
            {
                // File already exists
                return new StatusCode(0x80610000U);
            }

            // Create returns an open stream. It is disposed in both branches, before Open in the
            // first, so this stream does not hold the file when the model opens it.
            var stream = dataInfo.Create();

            var fileModel = CreateFileModelNodes(dataInfo, this, out var fileNode);

            if (requestFileOpen)
            {
                stream.Dispose();
                // Only the success of Open is tested; its bad status is not passed back to the
                // caller.
                if (!fileModel.Open(context, 3, out fileHandle).IsGood())
                {
                    fileHandle = 0U;
                }
            }
            else
            {
                stream.Dispose();
            }

            fileNodeId = fileNode?.NodeId;

            return 0U;
        }

        /// <summary>
        /// Finds or creates the file's node under parentDirectoryMethods' directory node and links
        /// a new LandaliaFileModel to it. Naming follows CreateDirectoryModelNodes: a lower-cased
        /// browse name, the original display name and the full path as description. A node that
        /// already carries a file model is returned with that model and nothing else is done.
        /// </summary>
        private LandaliaFileModel<TProfile> CreateFileModelNodes(IFileInfo fileInfo, LandaliaFileDirectoryMethods<TProfile> parentDirectoryMethods, out ObjectNode fileNode)
        {
            if (parentDirectoryMethods == null)
                throw new ArgumentNullException(nameof(parentDirectoryMethods));

            var lowerCaseName = fileInfo.Name.ToLowerInvariant();

            var createObjectSettings = new CreateObjectSettings
            {
                BrowseName = new QualifiedName(lowerCaseName, nodeManager.DefaultNamespaceIndex),
                DisplayName = new LocalizedText(fileInfo.Name),
                ParentNodeId = parentDirectoryMethods.directoryNode.NodeId,
                ParentAsOwner = true,
                ReferenceTypeId = folderReferenceTypeId,
                RequestedNodeId = nodeManager.CreateNextNodeId(parentDirectoryMethods.directoryNode.NodeId, lowerCaseName, NodeClass.Object),
                Description = fileInfo.FullName,
                TypeDefinitionId = fileTypeNodeId
            };

            lock (nodeManager.InMemoryNodeLock)
            {
                // The lookup follows only folderReferenceTypeId references from the parent, the
                // same reference type used to create the node.
                fileNode = nodeManager.FindInMemoryNode(createObjectSettings.ParentNodeId, createObjectSettings.ReferenceTypeId, false, new[] {createObjectSettings.BrowseName}) as ObjectNode;

                if (fileNode?.UserData is LandaliaFileModel<TProfile> kfm2)
                    return kfm2;

                // A node found without a file model is reused and receives a new model below.
                if (fileNode == null) fileNode = nodeManager.CreateObject(nodeManager.Server.DefaultRequestContext, createObjectSettings);
            }

            // The file source must return a FileDataInfo for the path; any other result throws
            // InvalidOperationException.
            var fileData = structureProvider.FileSource.Get(fileSourceProfile.CreateAddress(fileInfo.FullName)) as FileDataInfo<TProfile>;

            if (fileData == null)
                throw new InvalidOperationException("Can not create file model! "+ fileInfo.FullName + " is not a valid file for the data source "+ structureProvider.FileSource.Profile.Uri.Scheme);

            var kfm = new LandaliaFileModel<TProfile>(fileData, directoryNode, userAccessManager, clock, maxFileSize,
                minimumSamplingInterval, writable);

            // The handle from LinkModelToNode is kept on the model because DeleteFile and
            // MoveOrCopy need it for UnlinkModelFromNode.
            var modelHandle = nodeManager.LinkModelToNode(fileNode.NodeId, kfm, null, null, minimumSamplingInterval);

            kfm.ModelHandle = modelHandle;

            return kfm;
        }

        /// <summary>
        /// Looks up the directory node and deletes it recursively. An unknown id gives
        /// BadNodeIdUnknown, and any exception from the recursive delete, such as a disk error, is
        /// turned into a status. updateFileSystem defaults to true, so the folder is removed on
        /// disk too.
        /// </summary>
        private StatusCode DeleteDirectoryModel(NodeId objectToDelete, bool updateFileSystem = true)
        {
            StatusCode statusCode;
            var node = nodeManager.FindInMemoryNode(objectToDelete);

            if (node != null)
            {
                try
                {
                    statusCode = DeleteDirectoryRecursive(node, updateFileSystem);
                }
                catch (Exception e)
                {
                    return new StatusCode(e);
                }
            }
            else
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            return statusCode;
        }

        /// <summary>
        /// Deletes a directory bottom-up: first the file nodes directly under it, then each
        /// subdirectory recursively, then its folder on disk and finally its own node. The contents
        /// go first because Directory.Delete without the recursive flag fails on a non-empty
        /// folder. The first bad status stops the walk and is returned, and entries already deleted
        /// stay deleted. For a/b/x.txt, x.txt is removed, then b, then a.
        /// </summary>
        private StatusCode DeleteDirectoryRecursive(Node dirNode, bool updateFileSystem)
        {
            var nameSpaceUris = nodeManager.Server.NamespaceUris;

            StatusCode statusCode;

            // The whole walk holds InMemoryNodeLock; the inner lock below re-enters it on the same
            // thread, which a Monitor lock allows.
            lock (nodeManager.InMemoryNodeLock)
            {
                // delete all files in this directory
                foreach (var nodeRef in nodeManager.Server.InternalClient
                                                   .Browse(nodeManager.Server.DefaultRequestContext, null,
                                                       new BrowseDescription
                                                       {
                                                           NodeId = dirNode.NodeId,
                                                           ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                                                           BrowseDirection = BrowseDirection.Forward,
                                                           NodeClassMask = 0x0000007f,
                                                           ResultMask = 0x0000003f
                                                       })
                                                   .Where(nodeRef => nodeRef.TypeDefinition != null && nodeRef.TypeDefinition.ToNodeId(nameSpaceUris).Equals(Landalia.UaLandaliaManagement.ObjectTypeIds.LandaliaFileType.ToNodeId(nameSpaceUris))))
                {
                    // Files are chosen by a LandaliaFileType type definition among forward
                    // hierarchical references. A referenced node missing from memory counts as
                    // BadNodeIdUnknown and stops the walk.
                    var fileNode = nodeManager.FindInMemoryNode(nodeRef.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));

                    statusCode = fileNode != null ? DeleteFile(fileNode, updateFileSystem) : StatusCodes.BadNodeIdUnknown;

                    if (statusCode.IsBad())
                    {
                        return statusCode;
                    }
                }

                // now loop through subdirectories
                foreach (var nodeRef in nodeManager.Server.InternalClient
                                                   .Browse(nodeManager.Server.DefaultRequestContext, null,
                                                       new BrowseDescription
                                                       {
                                                           NodeId = dirNode.NodeId,
                                                           ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                                                           BrowseDirection = BrowseDirection.Forward,
                                                           NodeClassMask = (uint) NodeClass.Object,
                                                           ResultMask = 0x0000003f
                                                       })
                                                   .Where(nodeRef => nodeRef.TypeDefinition != null && nodeRef.TypeDefinition.ToNodeId(nodeManager.Server.NamespaceUris).Equals(NormeTra.UaBase.ObjectTypeIds.FileDirectoryType)))
                {
                    // Subdirectories are chosen by the FileDirectoryType type definition with the
                    // Object class only. Each is deleted with the same updateFileSystem flag.
                    var childDirNode = nodeManager.FindInMemoryNode(nodeRef.NodeId.ToNodeId(nodeManager.Server.NamespaceUris));
                    statusCode = childDirNode != null ? DeleteDirectoryRecursive(childDirNode, updateFileSystem) : StatusCodes.BadNodeIdUnknown;

                    if (statusCode.IsBad())
                    {
                        return statusCode;
                    }
                }

                // The folder on disk is removed only when the node carries a directory model and
                // updateFileSystem is set; otherwise only the node is deleted.
                if (dirNode.UserData is LandaliaFileDirectoryMethods<TProfile> dirModel && updateFileSystem)
                {
                    structureProvider.FileSource.FileSystem.Directory.Delete(dirModel.fileDataInfoBase.Info.FullName);
                }

                lock (nodeManager.InMemoryNodeLock)
                    statusCode = nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, dirNode.NodeId, true);
            }

            return statusCode;
        }

        /// <summary>
        /// Removes the file from disk by the model's address LocalPath when updateFileSystem is
        /// set, unlinks the model, then deletes the node. A node without a file model only loses
        /// its node. A disk delete that throws does so before the node is touched, and the returned
        /// status is DeleteNode's.
        /// </summary>
        private StatusCode DeleteFile(Node fileNode, bool updateFileSystem)
        {
            var kfm = fileNode.UserData as LandaliaFileModel<TProfile>;

            if (updateFileSystem && kfm != null)
                structureProvider.FileSource.FileSystem.File.Delete(kfm.FileData.Address.LocalPath);

            if (kfm != null)
                nodeManager.UnlinkModelFromNode(fileNode.NodeId, kfm.ModelHandle);

            return nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, fileNode.NodeId, true);
        }

        /// <summary>
        /// updateFileSystem defaults to false here, unlike DeleteDirectoryModel;
        /// DeleteFileSystemObject passes true. An exception from DeleteFile is turned into a
        /// status.
        /// </summary>
        private StatusCode DeleteFileModel(NodeId fileToDelete, bool updateFileSystem = false)
        {
            var node = nodeManager.FindInMemoryNode(fileToDelete);

            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            try
            {
                DeleteFile(node, updateFileSystem);
            }
            catch (Exception e)
            {
                return new StatusCode(e);
            }

            return 0U;
        }

        /// <summary>
        /// Handles the Delete method. The object must exist and be the very node found under its
        /// browse name as a HasComponent or Organizes child of this directory. It must also carry a
        /// directory or file model. Any failed check returns 0x80AB0000. For example, a node in
        /// another directory with the same browse name as a child here fails the NodeId comparison.
        /// Directories go to DeleteDirectoryModel and files to DeleteFileModel, and both remove the
        /// entry on disk.
        /// </summary>
        private StatusCode DeleteFileSystemObject(NodeId objectToDelete)
        {
            var objectNode = nodeManager.Server.FindNode<ObjectNode>(objectToDelete);

            if (objectNode == null)
            {
                return 0x80AB0000U;
            }

            var childNode = nodeManager.Server.FindChildNode<ObjectNode>(directoryNode.NodeId,
                new[] {ReferenceTypeIds.HasComponent, ReferenceTypeIds.Organizes}, objectNode.BrowseName);

            if (childNode == null || !childNode.NodeId.Equals(objectToDelete) ||
                !(objectNode.UserData is LandaliaFileDirectoryMethods<TProfile> || objectNode.UserData is LandaliaFileModel<TProfile>))
            {
                return 0x80AB0000U;
            }

            return objectNode.UserData is LandaliaFileDirectoryMethods<TProfile>
                ? DeleteDirectoryModel(objectToDelete)
                : DeleteFileModel(objectToDelete, true);
        }

        /// <summary>
        /// Chooses the operation by the method node's browse name and maps positional Variants.
        /// CreateDirectory(name) returns a node id, and CreateFile(name, open) returns a node id
        /// and a handle. Delete takes a node id, and MoveOrCopy(object, target, copy, new name)
        /// returns a node id. Outputs are written by index only on a good result, so
        /// outputArguments must already hold the slots. A missing model, a missing method node or
        /// an unknown name returns 0x80400000.
        /// </summary>
        private StatusCode GetDirectoryMethodDispatcher(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            var model = fileDataInfoBase;

            if (model == null)
            {
                return 0x80400000U;
            }

            var methodNode = nodeManager.Server.FindNode<MethodNode>(methodHandle.MethodId);

            if (methodNode == null)
            {
                return 0x80400000U;
            }

            if (methodNode.BrowseName.Name.Equals("CreateDirectory"))
            {
                // A null Variant becomes a null name, which CreateDirectory then rejects.
                var result = CreateDirectory(context, model, inputArguments[0].IsNull ? null : inputArguments[0].ToString(), out var nodeId);

                if (result.IsGood())
                {
                    outputArguments[0] = new Variant(nodeId);
                }

                return result;
            }

            if (methodNode.BrowseName.Name.Equals("CreateFile"))
            {
                var fileName = inputArguments[0].IsNull ? null : inputArguments[0].ToString();
                var requestFileOpen = inputArguments[1].ToBoolean();
                var result = CreateFile(context, model, fileName, requestFileOpen, out var nodeId, out var fileHandle);

                if (result.IsGood())
                {
                    outputArguments[0] = new Variant(nodeId);
                    outputArguments[1] = new Variant(fileHandle);
                }

                return result;
            }

            if (methodNode.BrowseName.Name.Equals("Delete"))
            {
                var nodeId = inputArguments[0].ToNodeId();

                return DeleteFileSystemObject(nodeId);
            }

            if (methodNode.BrowseName.Name.Equals("MoveOrCopy"))
            {
                var objectToMove = inputArguments[0].ToNodeId();
                var targetDir = inputArguments[1].ToNodeId();
                var createCopy = inputArguments[2].ToBoolean();
                var newName = inputArguments[3].IsNull ? null : inputArguments[3].ToString();
                var result = MoveOrCopy(objectToMove, targetDir, createCopy, newName, out var nodeId);

                if (result.IsGood())
                {
                    outputArguments[0] = new Variant(nodeId);
                }

                return result;
            }

            return 0x80400000U;
        }

        /// <summary>
        /// Moves or copies a child of this directory into targetDirectory, which must carry a
        /// directory model. newName may be null or empty to keep the source name; otherwise the
        /// usual name rules apply, and "." and ".." are refused. A file is copied or moved on disk
        /// and gets a new node in the target, and a move then unlinks and deletes the source node.
        /// A directory is handled only when empty, by creating a fresh directory in the target.
        /// </summary>
        private StatusCode MoveOrCopy(NodeId objectToMoveOrCopy, NodeId targetDirectory, bool createCopy, string newName, out NodeId newNodeId)
        {
            newNodeId = null;

            if (!string.IsNullOrEmpty(newName) && (newName != newName.Trim() || newName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || newName == "." || newName == ".."))
            {
                return new StatusCode(0x80AB0000U, "A valid new name must be provided.");
            }

            var sourceNode = nodeManager.Server.FindNode<ObjectNode>(objectToMoveOrCopy);
            StatusCode result = StatusCodes.Good;

            if (sourceNode == null)
            {
                newNodeId = null;
                // source node not found
                return new StatusCode(0x80340000U, "Source not found.");
            }

            // The source is matched by browse name among this directory's HasComponent or
            // Organizes children.
            var res = nodeManager.Server.FindChildNode<ObjectNode>(directoryNode.NodeId,
                new[] {ReferenceTypeIds.HasComponent, ReferenceTypeIds.Organizes}, sourceNode.BrowseName);
            if (res == null)
            {
                return new StatusCode(0x803E0000U, "Source not found in source directory.");
            }

            var targetNode = nodeManager.Server.FindNode<ObjectNode>(targetDirectory);

            if (targetNode == null || !(targetNode.UserData is LandaliaFileDirectoryMethods<TProfile> targetNodeModel))
            {
                return new StatusCode(0x803E0000U, "Target directory not found.");
            }

            switch (sourceNode.UserData)
            {
                case LandaliaFileModel<TProfile> sourceModel:
                {
                    // Without a new name the file keeps its browse name from FileData. Moving
                    // "data.csv" with newName null into folder T gives the path T/data.csv.
                    var name = string.IsNullOrEmpty(newName) ? sourceModel.FileData.BrowseName : newName;

                    var newPath = Path.Combine(targetNodeModel.fileDataInfoBase.Info.FullName, name);

                    var fileSystem = structureProvider.FileSource.FileSystem;

                    // Returns 0x80610000 when a file or directory already exists at the new path,
                    // before any disk change.
                    if (fileSystem.File.Exists(newPath) || fileSystem.Directory.Exists(newPath))
                    {
                        // File or directory already exists
                        return new StatusCode(0x80610000U);
                    }

                    var dataInfo = sourceModel.FileData;

                    if (dataInfo != null)
                    {
                        var newFile = dataInfo.Info;

                        try
                        {
                            if (createCopy)
                            {
                                // For a move, newFile stays the source's info object, so the node
                                // built below relies on MoveTo leaving that object at the new
                                // path.
                                newFile = dataInfo.Info.CopyTo(newPath);
                            }
                            else
                            {
                                dataInfo.Info.MoveTo(newPath);
                            }
                        }
                        catch (Exception)
                        {
                            // Any copy or move exception ends the call with 0x80AF0000 before any
                            // node changes.
                            return new StatusCode(0x80AF0000U, "Could not move file");
                        }

                        CreateFileModelNodes(newFile, targetNodeModel, out var newFileNode);

                        newNodeId = newFileNode?.NodeId;
                    }

                    if (!createCopy)
                    {
                        // The source model is unlinked before its node is deleted, the same order
                        // DeleteFile uses.
                        nodeManager.UnlinkModelFromNode(objectToMoveOrCopy, sourceModel.ModelHandle);
                        nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, objectToMoveOrCopy, true);
                    }

                    break;
                }

                // A directory counts as non-empty when any node reached through its references
                // carries a directory or file model; such a directory returns 0x80400000.
                case LandaliaFileDirectoryMethods<TProfile> dirModel:
                {
                    // only support moving / renaming for empty directories
                    if (sourceNode.FindAllReferences().Select(r => nodeManager.FindInMemoryNode(r.TargetId.ToNodeId(nodeManager.Server.NamespaceUris))).Any(n => n?.UserData is LandaliaFileDirectoryMethods<TProfile> || n?.UserData is LandaliaFileModel<TProfile>))
                    {
                        return new StatusCode(0x80400000U, "Moving or renaming directories that are not empty is not supported.");
                    }

                    // For a rename, moving the empty directory "old" with newName "new" to this
                    // same directory creates "new" on disk and in the address space, then deletes
                    // "old" with DeleteDirectoryRecursive.
                    var name = string.IsNullOrEmpty(newName) ? dirModel.fileDataInfoBase.BrowseName : newName;

                    // CreateDirectoryNodeAndModel throws StatusException when the target name
                    // already exists; it is not caught here, and the source stays in place.
                    var newModel = CreateDirectoryNodeAndModel(name, targetNodeModel, out _);
                    newNodeId = newModel.directoryNode.NodeId;

                    if (!createCopy)
                    {
                        // A copy leaves the source as it is. For a move, the result is
                        // DeleteDirectoryRecursive's status, and the new directory remains even if
                        // that delete fails.
                        result = DeleteDirectoryRecursive(sourceNode, true);
                    }

                    break;
                }
            }

            return result;
        }
    }
}
