// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager's event monitoring, event reports, condition refresh and event history.
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        private readonly Dictionary<uint, EventItem> m_eventItems = new Dictionary<uint, EventItem>();

        private class EventItem
        {
            public MonitoredItemHandle Handle;
            public NotifierHandle Notifier;
            public EventNotificationEventHandler Callback;
        }

        /// Registers an event item on the notifier; events reported for sources the notifier reaches are delivered through the callback (the caller filters them).
        protected virtual EventMonitoringResult StartEventMonitoring(RequestContext context, NotifierHandle notifierHandle, uint monitoredItemId, MonitoredItemCreateRequest settings, EventNotificationEventHandler callback)
        {
            lock (m_eventItems)
            {
                m_eventItems[monitoredItemId] = new EventItem { Handle = new MonitoredItemHandle(notifierHandle, monitoredItemId), Notifier = notifierHandle, Callback = callback };
            }

            return new EventMonitoringResult { StatusCode = StatusCodes.Good, RevisedQueueSize = ReviseEventQueueSize(settings?.RequestedParameters?.QueueSize ?? 0) };
        }

        /// 0 asks for the server's default.
        internal static uint ReviseEventQueueSize(uint queueSize)
        {
            return queueSize == 0 ? 1000 : Math.Min(queueSize, 10000);
        }

        protected virtual StatusCode? StopEventMonitoring(RequestContext context, MonitoredItemOperationHandle itemHandle)
        {
            lock (m_eventItems)
            {
                return itemHandle?.ItemHandle != null && m_eventItems.Remove(itemHandle.ItemHandle.MonitoredItemId) ? StatusCodes.Good : StatusCodes.BadMonitoredItemIdInvalid;
            }
        }

        /// Sends the retained conditions again; the base holds none.
        public virtual void ConditionRefresh(RequestContext context, NodeId notifierId, MonitoredItemHandle itemHandle, EventNotificationEventHandler callback)
        {
        }

        /// Reports the event to the event items of every node manager whose notifier is the node given or reaches it.
        public void ReportEvent(NodeId notifierId, GenericEvent e)
        {
            Server.ReportEvent(notifierId, e);
        }

        internal void DeliverEvent(NodeId notifierId, GenericEvent e)
        {
            NodeId sourceId = NodeId.IsNull(e.SourceNode) ? notifierId : e.SourceNode;
            List<EventItem> items;
            lock (m_eventItems)
            {
                items = m_eventItems.Values.ToList();
            }

            foreach (EventItem item in items)
            {
                if (item.Notifier.NodeId != notifierId && !IsNotifierForSource(item.Notifier, notifierId) && !IsNotifierForSource(item.Notifier, sourceId))
                {
                    continue;
                }

                try
                {
                    item.Callback?.Invoke(null, item.Handle, e, false);
                }
                catch (Exception ex)
                {
                    TraceBase<TraceStackModuleInfo>.Error(ex, "Unexpected error reporting an event.");
                }
            }
        }

        /// True when the notifier is the Server object, the source itself, or reaches the source along HasNotifier/HasEventSource references (kept on either end).
        public bool IsNotifierForSource(NotifierHandle notifierHandle, NodeId sourceId)
        {
            if (notifierHandle == null || NodeId.IsNull(sourceId))
            {
                return false;
            }

            return notifierHandle.NodeId == WellKnownIds.Server || notifierHandle.NodeId == sourceId
                || ReachesAlongEventSources(notifierHandle.NodeId, sourceId, false) || ReachesAlongEventSources(sourceId, notifierHandle.NodeId, true);
        }

        private bool ReachesAlongEventSources(NodeId startId, NodeId targetId, bool inverse)
        {
            HashSet<NodeId> visited = new HashSet<NodeId>();
            Queue<NodeId> pending = new Queue<NodeId>();
            pending.Enqueue(startId);

            while (pending.Count > 0)
            {
                NodeId current = pending.Dequeue();
                Node node = visited.Add(current) ? FindNodeInServer(current) : null;
                if (node == null)
                {
                    continue;
                }

                foreach (ReferenceNode reference in node.FindAllReferences().Where(r => r.IsInverse == inverse && IsReferenceOfType(r.ReferenceTypeId, WellKnownIds.HasEventSource)))
                {
                    NodeId nextId = ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris);
                    if (nextId == targetId)
                    {
                        return true;
                    }
                    pending.Enqueue(nextId);
                }
            }

            return false;
        }

        /// Reads historical events of the notifier; the base keeps no event history.
        protected virtual HistoryReadResult HistoryReadEvent(RequestContext context, ReadEventDetails details, HistoryEventHandle nodeHandle, ref HistoryContinuationPoint continuationPoint)
        {
            return new HistoryReadResult { StatusCode = StatusCodes.BadHistoryOperationUnsupported };
        }

        internal HistoryReadResult DispatchHistoryReadEvent(RequestContext context, ReadEventDetails details, HistoryEventHandle nodeHandle, ref HistoryContinuationPoint continuationPoint)
        {
            if (!HasAccess(context, nodeHandle, UserAccessMask.HistoryRead))
            {
                return new HistoryReadResult { StatusCode = StatusCodes.BadUserAccessDenied };
            }

            return HistoryReadEvent(context, details, nodeHandle, ref continuationPoint);
        }

        internal EventMonitoringResult DispatchStartEventMonitoring(RequestContext context, NotifierHandle notifierHandle, uint monitoredItemId, MonitoredItemCreateRequest settings, EventNotificationEventHandler callback)
        {
            return StartEventMonitoring(context, notifierHandle, monitoredItemId, settings, callback);
        }

        internal StatusCode? DispatchStopEventMonitoring(RequestContext context, MonitoredItemOperationHandle itemHandle)
        {
            return StopEventMonitoring(context, itemHandle);
        }
    }
}
