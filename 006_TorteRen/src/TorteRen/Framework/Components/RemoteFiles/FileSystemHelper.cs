/*
 * Keeps in-memory copies of files in the OPC UA address space. Directories are FileDirectoryType
 * objects linked by Organizes, and files are FileType objects linked by HasComponent.
 * WriteFileContent reads a file from an IFileSystem into a FileContent held in the node's UserData
 * and updates its Size property. FileContent also answers the FileType method calls, keeping
 * per-handle read positions under one lock. GetChildNames browses a directory to list the names of
 * its files or subdirectories.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using TorteRen.Core.Trace;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.RemoteFiles
{
    /// <summary>
    /// Keeps copies of files in the address space: FileDirectoryType objects (Organizes) holding
    /// FileType objects (HasComponent) whose content is held in memory and read with the FileType methods.
    /// </summary>
    public static class FileSystemHelper
    {
        /// <summary>
        /// Returns the new directory's NodeId, or null after logging a warning when it cannot be
        /// created; callers must check for null.
        /// </summary>
        public static NodeId AddDirectory(NodeId parentDirectory, string name, IFrameworkNodeManager nodeManager)
        {
            try
            {
                // The browse name takes the node manager's default namespace index, which the
                // delete and list helpers look names up by.
                return nodeManager.CreateObject(parentDirectory, new QualifiedName(name, nodeManager.DefaultNamespaceIndex), ObjectTypeIds.FileDirectoryType, ReferenceTypeIds.Organizes).NodeId;
            }
            catch (Exception e)
            {
                TraceModule.Warning(e, $"Cannot add directory {name} to {parentDirectory}");
                return null;
            }
        }

        /// <summary>
        /// Unlike AddDirectory, failures are not caught here and reach the caller.
        /// </summary>
        public static void AddFileToDirectory(NodeId directory, IFileInfo file, IFrameworkNodeManager nodeManager)
        {
            var fileNode = nodeManager.CreateObject(directory, new QualifiedName(file.Name, nodeManager.DefaultNamespaceIndex), ObjectTypeIds.FileType, ReferenceTypeIds.HasComponent);
            // Writing at position 0 with truncate makes the node's content an exact copy of the
            // file.
            WriteFileContent(0, fileNode.NodeId, file, true, nodeManager);
        }

        public static void DeleteElementFromDirectory(NodeId directory, string name, IFrameworkNodeManager nodeManager)
        {
            // Finds the child by its single-element browse path; when no such child exists nothing
            // is deleted.
            var nodeId = nodeManager.FindNodeIdByBrowsePath(directory, new[] { name });
            if (nodeId != null)
            {
                nodeManager.DeleteNode(nodeManager.Server.DefaultRequestContext, nodeId, true);
            }
        }

        public static IEnumerable<string> GetFileNamesInDirectory(NodeId directory, IFrameworkNodeManager nodeManager)
        {
            // Only children that are exactly of FileType under HasComponent references are listed.
            return GetChildNames(directory, ReferenceTypeIds.HasComponent, ObjectTypeIds.FileType, nodeManager);
        }

        public static IEnumerable<string> GetSubDirectoryNames(NodeId directory, IFrameworkNodeManager nodeManager)
        {
            // Only children that are exactly of FileDirectoryType under Organizes references are
            // listed.
            return GetChildNames(directory, ReferenceTypeIds.Organizes, ObjectTypeIds.FileDirectoryType, nodeManager);
        }

        public static ulong GetFileSize(NodeId file, IFrameworkNodeManager nodeManager)
        {
            // Gives 0 both for a missing node and for a node whose content was never written.
            return (nodeManager.FindInMemoryNode(file)?.UserData as FileContent)?.Size ?? 0;
        }

        /// <summary>Writes the source's bytes at the position; truncate drops what follows them.</summary>
        public static void WriteFileContent(int position, NodeId file, IFileInfo source, bool truncate, IFrameworkNodeManager nodeManager)
        {
            // The file node must already exist; a missing one is an argument error, not a new
            // file.
            var fileNode = nodeManager.FindInMemoryNode(file) ?? throw new ArgumentException($"The file {file} does not exist.", nameof(file));
            // The whole source file is read into memory at once.
            var bytes = source.FileSystem.File.ReadAllBytes(source.FullName);
            // The existing FileContent is reused so that open handles and their positions stay
            // valid after a rewrite.
            var content = fileNode.UserData as FileContent ?? new FileContent();
            content.Write(position, bytes, truncate);
            fileNode.UserData = content;

            // Size is the property named "Size" in namespace 0; a file node without it keeps its
            // content but has no size to update.
            var sizeNode = nodeManager.FindInMemoryNode(file, ReferenceTypeIds.HasProperty, false, new QualifiedName("Size", 0)) as VariableNode;
            if (sizeNode != null)
            {
                nodeManager.SetupVariable(sizeNode, new Variant(content.Size));
            }
        }

        private static IEnumerable<string> GetChildNames(NodeId directory, NodeId referenceTypeId, NodeId typeDefinitionId, IFrameworkNodeManager nodeManager)
        {
            // Forward browse of object nodes over the exact reference type, without subtypes,
            // requesting all result fields so the type definition is present for filtering.
            return nodeManager.Server.InternalClient.Browse(
                    nodeManager.Server.DefaultRequestContext,
                    null,
                    new BrowseDescription
                    {
                        NodeId = directory,
                        BrowseDirection = BrowseDirection.Forward,
                        IncludeSubtypes = false,
                        NodeClassMask = (uint)NodeClass.Object,
                        ReferenceTypeId = referenceTypeId,
                        ResultMask = (uint)BrowseResultMask.All
                    })
                .Where(reference => reference.TypeDefinition?.ToNodeId(nodeManager.Server.NamespaceUris) == typeDefinitionId)
                .Select(reference => reference.BrowseName.Name)
                .ToList();
        }

        /// <summary>The content of a cached file and its open handles (FileType Open/Read/Write/GetPosition/SetPosition/Close).</summary>
        private sealed class FileContent : IMethodDispatcher
        {
            /// <summary>
            /// Maps each open handle to its read position; the dictionary also serves as the lock
            /// for data, so reads and writes do not interleave.
            /// </summary>
            private readonly Dictionary<uint, long> handles = new Dictionary<uint, long>();
            /// <summary>
            /// Write replaces the array instead of resizing it in place.
            /// </summary>
            private byte[] data = Array.Empty<byte>();
            /// <summary>
            /// Handles are numbered from 1 upward, one per Open, and are not reused after Close.
            /// </summary>
            private uint lastHandle;

            public ulong Size
            {
                get
                {
                    lock (handles)
                    {
                        return (ulong)data.LongLength;
                    }
                }
            }

            /// <summary>
            /// Example: data of 10 bytes, position 4, 3 bytes. Without truncate the length stays
            /// max(10, 7) = 10, bytes 0..3 and 7..9 are kept and 4..6 replaced; with truncate the
            /// length becomes 7. A position beyond the end leaves zero bytes in the gap.
            /// </summary>
            public void Write(long position, byte[] bytes, bool truncate)
            {
                lock (handles)
                {
                    var length = truncate ? position + bytes.Length : Math.Max(data.LongLength, position + bytes.Length);
                    var newData = new byte[length];
                    Array.Copy(data, newData, Math.Min(data.LongLength, position));
                    if (!truncate && data.LongLength > position + bytes.Length)
                    {
                        Array.Copy(data, position + bytes.Length, newData, position + bytes.Length, data.LongLength - position - bytes.Length);
                    }

                    Array.Copy(bytes, 0, newData, position, bytes.Length);
                    data = newData;
                }
            }

            /// <summary>
            /// Every FileType method on a file node is answered by the one handler below, which
            /// takes the same lock as Write.
            /// </summary>
            public CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
            {
                return (callContext, methodHandle, inputArguments, inputArgumentResults, outputArguments) =>
                {
                    lock (handles)
                    {
                        var methodDeclarationId = methodHandle.MethodDeclarationId;
                        if (methodDeclarationId == MethodIds.FileType_Open)
                        {
                            // A copy is read only: Read (1) is the only mode accepted.
                            if (inputArguments[0].ToByte() != (byte)FileAccessModes.Read)
                                return StatusCodes.BadNotWritable;
                            // A new handle starts reading at position 0.
                            handles[++lastHandle] = 0;
                            outputArguments[0] = new Variant(lastHandle);
                            return StatusCodes.Good;
                        }

                        // Every method except Open takes the file handle as its first argument; an
                        // unknown handle is rejected before any other check.
                        var fileHandle = inputArguments[0].ToUInt32();
                        if (!handles.TryGetValue(fileHandle, out var position))
                            return StatusCodes.BadInvalidArgument;

                        if (methodDeclarationId == MethodIds.FileType_Read)
                        {
                            // The requested count is clamped to the bytes left and to at least
                            // zero: with 10 bytes, position 8 and a request of 5, 2 bytes are
                            // returned; at the end an empty array is returned.
                            var count = (int)Math.Max(0, Math.Min(inputArguments[1].ToInt32(), data.LongLength - position));
                            var buffer = new byte[count];
                            Array.Copy(data, position, buffer, 0, count);
                            handles[fileHandle] = position + count;
                            outputArguments[0] = new Variant(buffer);
                            return StatusCodes.Good;
                        }

                        if (methodDeclarationId == MethodIds.FileType_GetPosition)
                        {
                            outputArguments[0] = new Variant((ulong)position);
                            return StatusCodes.Good;
                        }

                        if (methodDeclarationId == MethodIds.FileType_SetPosition)
                        {
                            // A position beyond the end is clamped to the content length, so the
                            // following Read returns no bytes.
                            handles[fileHandle] = (long)Math.Min(inputArguments[1].ToUInt64(), (ulong)data.LongLength);
                            return StatusCodes.Good;
                        }

                        if (methodDeclarationId == MethodIds.FileType_Close)
                        {
                            handles.Remove(fileHandle);
                            return StatusCodes.Good;
                        }

                        // Write is refused like a write-mode Open; any other method is reported as
                        // invalid.
                        return methodDeclarationId == MethodIds.FileType_Write ? StatusCodes.BadNotWritable : StatusCodes.BadMethodInvalid;
                    }
                };
            }
        }
    }
}
