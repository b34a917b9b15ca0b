/*
 * Base class for a node manager that exposes a tree of IDataInfo objects as address-space nodes
 * without storing them as real nodes. It answers handle lookups, metadata, browse and translate
 * calls, and asks an in-memory structure provider manager for the real address space. The handle
 * methods turn a NodeId into IDataInfo through the abstract NodeIdToDataInfo and store it as
 * UserData on the handle. Later calls such as GetNodeMetadata read that UserData back. BeginBrowse
 * and BeginTranslate check access, run the abstract Browse or Translate, and hand the outcome to
 * the caller's callback. ReadAttribute returns null, while writes and value reads throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    /// Derived classes must supply Browse, Translate and NodeIdToDataInfo. They may set IoManager
    /// and MethodManager, which are copied into node and method handles.
    /// </summary>
    public abstract class BaseBrowseManager : IBrowseManager, INodeManager, IAdvancedNodeManager
    {
        protected readonly IClock Clock;
        /// <summary>
        /// Provider for the real address space: it supplies the default namespace index, the user
        /// access manager, the server and the root-folder metadata used throughout.
        /// </summary>
        protected readonly IStructureProviderManager InMemoryNodeManager;

        /// <summary>
        /// RootFolder is stored as given, while a null clock or nodeManager throws
        /// ArgumentNullException.
        /// </summary>
        protected BaseBrowseManager(VirtualRootFolder virtualRootFolder, IStructureProviderManager nodeManager, IClock clock)
        {
            RootFolder = virtualRootFolder;
            Clock = clock ?? throw new ArgumentNullException(nameof(clock));
            InMemoryNodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
        }

        public VirtualRootFolder RootFolder { get; }

        /// <summary>
        /// Returns null instead of throwing in three cases: the handle belongs to another manager,
        /// a user access manager denies access outside the default server context, or UserData is
        /// not an IDataInfo. The caller can then treat the node as not found.
        /// </summary>
        public NodeMetadata GetNodeMetadata(
            RequestContext context,
            BrowseHandle browseHandle,
            NodeMetadataMask fieldsToReturn,
            NodeClass nodeClassFilter)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            if (browseHandle == null)
                throw new ArgumentNullException(nameof(browseHandle));

            if (!ReferenceEquals(browseHandle.NodeManager, this))
                return null;

            if (browseHandle.UserAccessManager != null && !context.IsDefaultServerContext &&
                !browseHandle.UserAccessManager.HasAccess(context, browseHandle))
                return null;


            var node = browseHandle.UserData as IDataInfo;
            if (node == null)
                return null;

            // Folder root case
            if (browseHandle.NodeManager is VirtualBrowseManager virtualBrowseManager &&
                virtualBrowseManager.RootFolder.Address.Equals(node.Address))
            {
                // The root folder's metadata comes from the real ObjectNode. A new handle aimed at
                // InMemoryNodeManager, with that node as UserData, lets the in-memory manager
                // answer as for its own node, keeping the original NodeId and access manager. This
                // branch applies only when this instance is a VirtualBrowseManager.
                var browsePath = new BrowseHandle(InMemoryNodeManager, browseHandle.UserAccessManager,
                    browseHandle.NodeId)
                {
                    UserData = virtualBrowseManager.RootFolder.ObjectNode
                };

                return InMemoryNodeManager.GetNodeMetadata(context, browsePath, fieldsToReturn, nodeClassFilter);
            }

            // General case
            return VirtualNodeManagerHelper.GetNodeMetadata(node, browseHandle.NodeId, FolderTypeId, nodeClassFilter, fieldsToReturn, InMemoryNodeManager.Server.NamespaceUris);
        }

        public Node GetNodeAttributes(RequestContext context, BrowseHandle browseHandle, NodeClass expectedNodeClass)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Implemented by derived classes. BeginBrowse adds the returned references to the result,
        /// and a non-null return becomes the continuation point handed back to the client.
        /// </summary>
        public abstract ContinuationPoint Browse(RequestContext context, ContinuationPoint continuationPoint, out List<ReferenceDescription> results);

        public DataValue ReadAttribute(RequestContext context, NodeAttributeHandle nodeHandle)
        {
            // INodeManager.ReadAttribute should be implemented in the IO manager. Read is there.
            return null;
        }

        public T ReadValue<T>(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName componentName,
            T defaultValue)
        {
            throw new NotSupportedException();
        }

        public T ReadValue<T>(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName[] browsePath,
            T defaultValue)
        {
            throw new NotSupportedException();
        }

        public StatusCode? WriteAttribute(RequestContext context, NodeAttributeHandle nodeHandle, Variant valueToWrite)
        {
            throw new NotSupportedException();
        }

        public StatusCode WriteValue(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName componentName,
            Variant valueToWrite)
        {
            throw new NotSupportedException();
        }

        public StatusCode WriteValue(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName[] browsePath,
            Variant valueToWrite)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Advertises ReadAttribute as the only advanced method.
        /// </summary>
        public AdvancedNodeManagerMethods SupportedMethods => AdvancedNodeManagerMethods.ReadAttribute;

        /// <summary>
        /// Lifecycle and session notifications need no work here.
        /// </summary>
        public void Startup()
        {
        }

        public void Shutdown()
        {
        }

        public void SessionOpened(Session session)
        {
        }

        public void SessionActivated(Session session)
        {
        }

        public void SessionClosed(Session session)
        {
        }

        /// <summary>
        /// Rejects a NodeId only when it is not the root folder and also lies outside the default
        /// namespace, so the root folder id is accepted whatever its namespace. A StatusException
        /// thrown by NodeIdToDataInfo becomes the returned status, with a null handle.
        /// </summary>
        public StatusCode GetBrowseHandle(RequestContext context, ViewHandle view, NodeId nodeId,
            out BrowseHandle handle)
        {
            if (RootFolder.NodeId != nodeId && nodeId.NamespaceIndex != InMemoryNodeManager.DefaultNamespaceIndex)
            {
                handle = null;
                return StatusCodes.BadNodeIdUnknown;
            }

            try
            {
                handle = new BrowseHandle(this, InMemoryNodeManager.UserAccessManager, nodeId)
                {
                    UserData = NodeIdToDataInfo(nodeId)
                };
                return StatusCodes.Good;
            }
            catch (StatusException ex)
            {
                handle = null;
                return ex.StatusCode;
            }
        }

        /// <summary>
        /// A null view means the whole address space and succeeds with a null handle; every named
        /// view is reported unknown.
        /// </summary>
        public virtual StatusCode GetViewHandle(RequestContext context, ViewDescription view, out ViewHandle handle)
        {
            handle = null;
            return view == null ? StatusCodes.Good : StatusCodes.BadViewIdUnknown;
        }

        /// <summary>
        /// Unlike GetBrowseHandle, this rejects any id outside the default namespace, root
        /// included. The handle routes attribute operations to IoManager and carries a nested
        /// BrowseHandle with the same IDataInfo, so access checks and metadata lookups see the same
        /// node.
        /// </summary>
        public StatusCode GetNodeHandle(RequestContext context, NodeId nodeId, uint attributeId,
            out NodeAttributeHandle handle)
        {
            handle = null;
            if (nodeId.NamespaceIndex != InMemoryNodeManager.DefaultNamespaceIndex)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            try
            {
                var data = NodeIdToDataInfo(nodeId);
                handle = new NodeAttributeHandle(this.IoManager, this, InMemoryNodeManager.UserAccessManager, nodeId, attributeId)
                {
                    UserData = data,
                    BrowseHandle = new BrowseHandle(this, InMemoryNodeManager.UserAccessManager, nodeId)
                    {
                        UserData = data
                    },
                };
                return StatusCodes.Good;
            }
            catch (StatusException ex)
            {
                return ex.StatusCode;
            }
        }

        /// <summary>
        /// Notifiers, history data and history events are not offered here; derived classes may
        /// override these.
        /// </summary>
        public virtual StatusCode GetNotifierHandle(RequestContext context, NodeId nodeId, out NotifierHandle handle)
        {
            handle = null;
            return StatusCodes.BadNodeIdUnknown;
        }

        /// <summary>
        /// Only objectId is resolved to IDataInfo; methodId is passed on to MethodManager without a
        /// check here.
        /// </summary>
        public virtual StatusCode GetMethodHandle(RequestContext context, NodeId objectId, NodeId methodId,
            out MethodHandle handle)
        {
            handle = null;
            if (objectId.NamespaceIndex != InMemoryNodeManager.DefaultNamespaceIndex)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            try
            {
                handle = new MethodHandle(MethodManager, this, InMemoryNodeManager.UserAccessManager, objectId, methodId)
                {
                    UserData = NodeIdToDataInfo(objectId)
                };
                return StatusCodes.Good;
            }
            catch (StatusException ex)
            {
                return ex.StatusCode;
            }
        }

        public virtual StatusCode GetHistoryDataHandle(RequestContext context, NodeId variableId,
            out HistoryDataHandle handle)
        {
            handle = null;
            return StatusCodes.BadNodeIdUnknown;
        }

        public virtual StatusCode GetHistoryEventHandle(RequestContext context, NodeId notifierId,
            out HistoryEventHandle handle)
        {
            handle = null;
            return StatusCodes.BadNodeIdUnknown;
        }

        /// <summary>
        /// Results reach the caller through the callback. A non-Good return comes only from the
        /// reference-type and access checks, which stop the request before any callback runs.
        /// </summary>
        public StatusCode BeginBrowse(RequestContext context, BrowseOperationHandle nodeToBrowse,
            ContinuationPoint continuationPoint,
            bool releaseContinuationPoint, Delegate callback, object callbackData)
        {
            // A callback of any other delegate type is reported as ArgumentNullException.
            var browseCallback = callback as BrowseCompletedEventHandler;
            if (browseCallback == null)
                throw new ArgumentNullException(nameof(callback));

            // Releasing a continuation point disposes it and reports an empty Good result without
            // browsing.
            if (releaseContinuationPoint)
            {
                continuationPoint.Dispose();
                browseCallback(nodeToBrowse, callbackData, new BrowseResult { StatusCode = StatusCodes.Good }, null, false);
                return StatusCodes.Good;
            }

            // A reference type filter that is not a subtype of References ends the request with
            // BadNoContinuationPoints and no callback.
            if (!NodeId.IsNull(continuationPoint.Settings.ReferenceTypeId) &&
                !InMemoryNodeManager.Server.TypeManager.IsTypeOf(continuationPoint.Settings.ReferenceTypeId,
                    ReferenceTypeIds.References))
            {
                return StatusCodes.BadNoContinuationPoints;
            }

            // The null-conditional comparison denies only when an access manager exists and
            // returns false; with no manager the browse proceeds.
            if (nodeToBrowse.BrowseHandle.UserAccessManager?.HasAccess(context, nodeToBrowse.BrowseHandle) == false)
                return StatusCodes.BadUserAccessDenied;

            var result = new BrowseResult();
            ContinuationPoint continuation = null;

            // A StatusException from Browse leaves the result without references and carries the
            // exception's status, so the client still gets a reply.
            try
            {
                continuation = Browse(context, continuationPoint, out var results);
                result.References.AddRange(results);

                // Address continuation points
                if (continuation != null)
                    result.ContinuationPoint = continuation.Id.ToByteArray();
            }
            catch (StatusException ex)
            {
                result.StatusCode = ex.StatusCode;
            }

            var tuple = Tuple.Create(result, continuation);
            // If the callback itself throws, it is called a second time with a BadInternalError
            // result and no continuation point. For an AggregateException, only the inner
            // exception is kept as the cause.
            try
            {
            var (res, con) = tuple;
            browseCallback(nodeToBrowse, callbackData, res, con, false);
            }
            catch (AggregateException ex)
            {
            var e = new StatusException(ex.InnerException, StatusCodes.BadInternalError);
                browseCallback(nodeToBrowse, callbackData,
                    new BrowseResult {StatusCode = e.StatusCode}, null,
                    false);
            }
            catch (Exception e)
            {
                var s = new StatusException(e, StatusCodes.BadInternalError);
                browseCallback(nodeToBrowse, callbackData,
                    new BrowseResult { StatusCode = s.StatusCode }, null,
                    false);
            }
            return StatusCodes.Good;
        }

        /// <summary>
        /// A null context, handle, path or callback throws. Later problems are reported through the
        /// callback or as access denial.
        /// </summary>
        public StatusCode BeginTranslate(RequestContext context, BrowseOperationHandle nodeToBrowse,
            RelativePath relativePath,
            uint index, Delegate callback, object callbackData)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            if (nodeToBrowse == null)
                throw new ArgumentNullException(nameof(nodeToBrowse));

            if (relativePath == null)
                throw new ArgumentNullException(nameof(relativePath));

            var translateCallback = callback as TranslateCompletedEventHandler;
            if (translateCallback == null)
                throw new ArgumentNullException(nameof(callback));

            var result = new BrowsePathResult();

            // Check path
            if (relativePath.Elements.Count <= index)
            {
                // An index at or past the end leaves no element to match. For example, a path of 2
                // elements with index 2 yields BadNoMatch through the callback, while the call
                // itself returns Good.
                result.StatusCode = StatusCodes.BadNoMatch;
                translateCallback(nodeToBrowse, callbackData, result, false);
                return StatusCodes.Good;
            }

            if (nodeToBrowse.BrowseHandle.UserAccessManager?.HasAccess(context, nodeToBrowse.BrowseHandle) == false)
                return StatusCodes.BadUserAccessDenied;

            // Translate fills result directly. Only a bad status overwrites result.StatusCode, so
            // a good status leaves whatever Translate set.
            var status = Translate(context, nodeToBrowse.BrowseHandle, relativePath, index, result);
            if (status.IsBad())
                result.StatusCode = status;

            translateCallback(nodeToBrowse, callbackData, result, false);
            return StatusCodes.Good;
        }

        public abstract StatusCode Translate(RequestContext context, BrowseHandle browseHandle,
            RelativePath path,
            uint index, BrowsePathResult result);

        /// <summary>
        /// Set only by derived classes in this assembly. GetNodeHandle copies it into each
        /// NodeAttributeHandle as the IO manager for that node.
        /// </summary>
        protected IIOManager IoManager { get; private protected set; }

        /// <summary>
        /// Set only by derived classes in this assembly; GetMethodHandle passes it into each
        /// MethodHandle.
        /// </summary>
        protected IMethodManager MethodManager { get; private protected set; }

        /// <summary>
        /// Must map a NodeId to its IDataInfo or throw StatusException. The handle methods turn
        /// that exception into their returned status.
        /// </summary>
        protected abstract IDataInfo NodeIdToDataInfo(NodeId nodeId);

        /// <summary>
        /// Folder type id passed to VirtualNodeManagerHelper.GetNodeMetadata in the general case;
        /// derived classes may replace the FolderType default.
        /// </summary>
        protected NodeId FolderTypeId { get; set; } = ObjectTypeIds.FolderType;

        /// <summary>
        /// Reference type defaults available to derived classes: HasComponent for components, and
        /// below, Organizes for subfolders.
        /// </summary>
        protected NodeId ReferenceToComponentTypeId { get; set; } = ReferenceTypeIds.HasComponent;

        protected NodeId ReferenceToSubFolder { get; set; } = ReferenceTypeIds.Organizes;
    }
}
