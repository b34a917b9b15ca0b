/*
 * Presents several browse managers registered for one node as a single browse manager. Handle
 * lookups try the managers in registration order and keep the first good result; browse,
 * translate, attribute and value calls go to the manager whose reference matches the handle's
 * NodeManager, or to the first registered manager if none matches. Startup, shutdown and session
 * events go to every manager in turn. The list is guarded by a lock, and each operation works on a
 * snapshot copy, so Add can run while a call is in progress.
 */
using System.Collections.Generic;
using System.Linq;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
    /// <summary>
    /// The browse managers registered on one in-memory node. A handle is served by the first
    /// manager that knows the node; browse, translate and metadata go to the manager that owns the
    /// handle.
    /// </summary>
    internal sealed class CombinedBrowseManager : IBrowseManager
    {
        /// <summary>
        /// Kept in registration order; that order decides which manager answers first and which is
        /// the fallback owner.
        /// </summary>
        private readonly List<IBrowseManager> browseManagers = new List<IBrowseManager>();
        private readonly StructureProviderNodeMangerBase nodeManager;
        /// <summary>
        /// Used only by GetNodeMetadata to hide nodes from a user without access.
        /// </summary>
        private readonly ITelbeliaUserAccessManager userAccessManager;

        public CombinedBrowseManager(StructureProviderNodeMangerBase nodeManager, ITelbeliaUserAccessManager userAccessManager)
        {
            this.nodeManager = nodeManager;
            this.userAccessManager = userAccessManager;
        }

        /// <summary>
        /// The root folder of the first registered manager, or null while none is registered.
        /// </summary>
        public VirtualRootFolder RootFolder => BrowseManagers.FirstOrDefault()?.RootFolder;

        public AdvancedNodeManagerMethods SupportedMethods => AdvancedNodeManagerMethods.ReadAttribute;

        /// <summary>
        /// Copies the list under the lock so callers can iterate without holding it, even while
        /// another thread adds a manager.
        /// </summary>
        private IBrowseManager[] BrowseManagers
        {
            get
            {
                lock (browseManagers)
                {
                    return browseManagers.ToArray();
                }
            }
        }

        public void Add(IBrowseManager browseManager)
        {
            lock (browseManagers)
            {
                // Adding a manager that is already present changes nothing, so it is never asked
                // twice.
                if (!browseManagers.Contains(browseManager))
                    browseManagers.Add(browseManager);
            }
        }

        public ContinuationPoint Browse(RequestContext context, ContinuationPoint continuationPoint, out List<ReferenceDescription> results)
        {
            // Set first so the caller gets an empty list when no manager owns the node, paired
            // with a null continuation point.
            results = new List<ReferenceDescription>();
            return Owner(continuationPoint.NodeToBrowse)?.Browse(context, continuationPoint, out results);
        }

        public StatusCode Translate(RequestContext context, BrowseHandle browseHandle, RelativePath path, uint index, BrowsePathResult result)
        {
            // Without any registered manager the translation reports BadNodeIdUnknown.
            return Owner(browseHandle)?.Translate(context, browseHandle, path, index, result) ?? StatusCodes.BadNodeIdUnknown;
        }

        public StatusCode GetViewHandle(RequestContext context, ViewDescription view, out ViewHandle handle)
        {
            // View handles come from the node manager passed in, not from the registered browse
            // managers.
            return nodeManager.GetViewHandle(context, view, out handle);
        }

        public StatusCode GetBrowseHandle(RequestContext context, ViewHandle view, NodeId nodeId, out BrowseHandle handle)
        {
            BrowseHandle found = null;
            // Each attempt writes the captured variable, so the handle returned is the last one a
            // manager produced; after a good result that is the matching manager's handle.
            var result = FirstGood(manager => manager.GetBrowseHandle(context, view, nodeId, out found));
            handle = found;
            return result;
        }

        public StatusCode GetNodeHandle(RequestContext context, NodeId nodeId, uint attributeId, out NodeAttributeHandle handle)
        {
            NodeAttributeHandle found = null;
            var result = FirstGood(manager => manager.GetNodeHandle(context, nodeId, attributeId, out found));
            handle = found;
            return result;
        }

        public StatusCode GetNotifierHandle(RequestContext context, NodeId nodeId, out NotifierHandle handle)
        {
            NotifierHandle found = null;
            var result = FirstGood(manager => manager.GetNotifierHandle(context, nodeId, out found));
            handle = found;
            return result;
        }

        public StatusCode GetMethodHandle(RequestContext context, NodeId objectId, NodeId methodId, out MethodHandle handle)
        {
            MethodHandle found = null;
            var result = FirstGood(manager => manager.GetMethodHandle(context, objectId, methodId, out found));
            handle = found;
            return result;
        }

        public StatusCode GetHistoryDataHandle(RequestContext context, NodeId variableId, out HistoryDataHandle handle)
        {
            HistoryDataHandle found = null;
            var result = FirstGood(manager => manager.GetHistoryDataHandle(context, variableId, out found));
            handle = found;
            return result;
        }

        public StatusCode GetHistoryEventHandle(RequestContext context, NodeId notifierId, out HistoryEventHandle handle)
        {
            HistoryEventHandle found = null;
            var result = FirstGood(manager => manager.GetHistoryEventHandle(context, notifierId, out found));
            handle = found;
            return result;
        }

        public StatusCode BeginBrowse(RequestContext context, BrowseOperationHandle nodeToBrowse, ContinuationPoint continuationPoint, bool releaseContinuationPoint, System.Delegate callback, object callbackData)
        {
            return Owner(nodeToBrowse.BrowseHandle)?.BeginBrowse(context, nodeToBrowse, continuationPoint, releaseContinuationPoint, callback, callbackData) ?? StatusCodes.BadNodeIdUnknown;
        }

        public StatusCode BeginTranslate(RequestContext context, BrowseOperationHandle nodeToBrowse, RelativePath relativePath, uint index, System.Delegate callback, object callbackData)
        {
            return Owner(nodeToBrowse.BrowseHandle)?.BeginTranslate(context, nodeToBrowse, relativePath, index, callback, callbackData) ?? StatusCodes.BadNodeIdUnknown;
        }

        public NodeMetadata GetNodeMetadata(RequestContext context, BrowseHandle browseHandle, NodeMetadataMask fieldsToReturn, NodeClass nodeClassFilter)
        {
            // The default server context skips the access check; a user without access gets null,
            // the same result as no owner.
            if (!context.IsDefaultServerContext && !userAccessManager.HasAccess(context, browseHandle))
                return null;
            return Owner(browseHandle)?.GetNodeMetadata(context, browseHandle, fieldsToReturn, nodeClassFilter);
        }

        public Node GetNodeAttributes(RequestContext context, BrowseHandle browseHandle, NodeClass expectedNodeClass)
        {
            return Owner(browseHandle)?.GetNodeAttributes(context, browseHandle, expectedNodeClass);
        }

        public DataValue ReadAttribute(RequestContext context, NodeAttributeHandle nodeHandle)
        {
            // Returns null when no manager is registered, as do GetNodeAttributes and
            // WriteAttribute.
            return Owner(nodeHandle.BrowseHandle)?.ReadAttribute(context, nodeHandle);
        }

        public T ReadValue<T>(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName componentName, T defaultValue)
        {
            var owner = Owner(nodeHandle.BrowseHandle);
            // With no owner the caller's default value is returned unchanged.
            return owner == null ? defaultValue : owner.ReadValue(context, nodeHandle, componentName, defaultValue);
        }

        public T ReadValue<T>(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName[] browsePath, T defaultValue)
        {
            var owner = Owner(nodeHandle.BrowseHandle);
            return owner == null ? defaultValue : owner.ReadValue(context, nodeHandle, browsePath, defaultValue);
        }

        public StatusCode? WriteAttribute(RequestContext context, NodeAttributeHandle nodeHandle, Variant valueToWrite)
        {
            return Owner(nodeHandle.BrowseHandle)?.WriteAttribute(context, nodeHandle, valueToWrite);
        }

        public StatusCode WriteValue(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName componentName, Variant valueToWrite)
        {
            // The value writes report BadNodeIdUnknown when no owner is found.
            return Owner(nodeHandle.BrowseHandle)?.WriteValue(context, nodeHandle, componentName, valueToWrite) ?? StatusCodes.BadNodeIdUnknown;
        }

        public StatusCode WriteValue(RequestContext context, NodeAttributeHandle nodeHandle, QualifiedName[] browsePath, Variant valueToWrite)
        {
            return Owner(nodeHandle.BrowseHandle)?.WriteValue(context, nodeHandle, browsePath, valueToWrite) ?? StatusCodes.BadNodeIdUnknown;
        }

        public void Startup()
        {
            // Lifecycle and session calls go to every manager in registration order, using the
            // snapshot taken at the call.
            foreach (var manager in BrowseManagers)
                manager.Startup();
        }

        public void Shutdown()
        {
            foreach (var manager in BrowseManagers)
                manager.Shutdown();
        }

        public void SessionOpened(Session session)
        {
            foreach (var manager in BrowseManagers)
                manager.SessionOpened(session);
        }

        public void SessionActivated(Session session)
        {
            foreach (var manager in BrowseManagers)
                manager.SessionActivated(session);
        }

        public void SessionClosed(Session session)
        {
            foreach (var manager in BrowseManagers)
                manager.SessionClosed(session);
        }

        /// <summary>The registered manager that created the handle, or the first one for a handle of another manager.</summary>
        private IBrowseManager Owner(BrowseHandle handle)
        {
            var managers = BrowseManagers;
            // The handle's NodeManager is compared by reference; a null handle or an unknown
            // manager falls back to the first registered one, and an empty list gives null.
            return managers.FirstOrDefault(manager => ReferenceEquals(manager, handle?.NodeManager)) ?? managers.FirstOrDefault();
        }

        /// <summary>
        /// Lets FirstGood call any of the handle getters the same way; the lambda captures the
        /// getter's out value.
        /// </summary>
        private delegate StatusCode HandleGetter(IBrowseManager manager);

        /// <summary>
        /// Example with two managers: if the first returns BadNodeIdUnknown and the second returns
        /// Good, the second's status is returned; if both fail, the second's failing status is
        /// returned.
        /// </summary>
        private StatusCode FirstGood(HandleGetter getHandle)
        {
            // Returned unchanged only when no manager is registered.
            StatusCode result = StatusCodes.BadNodeIdUnknown;
            foreach (var manager in BrowseManagers)
            {
                result = getHandle(manager);
                if (result.IsGood())
                    return result;
            }

            return result;
        }
    }
}
