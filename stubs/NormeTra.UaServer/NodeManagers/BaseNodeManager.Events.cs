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
            public RequestContext Context;
            public EventFilter Filter;
        }

        /// Registers an event item on the notifier; events reported for sources the notifier reaches are delivered through the callback.
        protected virtual EventMonitoringResult StartEventMonitoring(RequestContext context, NotifierHandle notifierHandle, uint monitoredItemId, MonitoredItemCreateRequest settings, EventNotificationEventHandler callback)
        {
            EventFilter filter = settings?.RequestedParameters?.Filter?.Body as EventFilter;
            EventItem item = new EventItem
            {
                Handle = new MonitoredItemHandle(notifierHandle, monitoredItemId),
                Notifier = notifierHandle,
                Callback = callback,
                Context = context,
                Filter = filter
            };

            lock (m_eventItems)
            {
                m_eventItems[monitoredItemId] = item;
            }

            if (filter != null)
            {
                Server.FilterManager.UpdateReferenceCount(filter, true);
            }

            return new EventMonitoringResult { StatusCode = StatusCodes.Good, RevisedQueueSize = settings?.RequestedParameters?.QueueSize ?? 0 };
        }

        protected virtual StatusCode? StopEventMonitoring(RequestContext context, MonitoredItemOperationHandle itemHandle)
        {
            EventItem item;
            lock (m_eventItems)
            {
                if (itemHandle?.ItemHandle == null || !m_eventItems.TryGetValue(itemHandle.ItemHandle.MonitoredItemId, out item))
                {
                    return StatusCodes.BadMonitoredItemIdInvalid;
                }
                m_eventItems.Remove(itemHandle.ItemHandle.MonitoredItemId);
            }

            if (item.Filter != null)
            {
                Server.FilterManager.UpdateReferenceCount(item.Filter, false);
            }
            return StatusCodes.Good;
        }

        /// Sends the retained conditions again; the base holds none.
        public virtual void ConditionRefresh(RequestContext context, NodeId notifierId, MonitoredItemHandle itemHandle, EventNotificationEventHandler callback)
        {
        }

        /// Delivers the event to the event items of this manager whose notifier is the node given or reaches it.
        public void ReportEvent(NodeId notifierId, GenericEvent e)
        {
            if (e == null)
            {
                return;
            }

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

                if (!e.IsVisibleTo(item.Context))
                {
                    continue;
                }

                if (item.Filter != null && !FilterManager.Evaluate(item.Context, item.Filter.WhereClause, e))
                {
                    continue;
                }

                try
                {
                    item.Callback?.Invoke(item.Context, item.Handle, e, false);
                }
                catch (Exception ex)
                {
                    TraceBase<TraceStackModuleInfo>.Error(ex, "Unexpected error reporting an event.");
                }
            }
        }

        /// True when the notifier is the Server object, the source itself, or reaches the source along HasNotifier/HasEventSource references.
        public bool IsNotifierForSource(NotifierHandle notifierHandle, NodeId sourceId)
        {
            if (notifierHandle == null || NodeId.IsNull(sourceId))
            {
                return false;
            }

            if (notifierHandle.NodeId == WellKnownIds.Server || notifierHandle.NodeId == sourceId)
            {
                return true;
            }

            HashSet<NodeId> visited = new HashSet<NodeId>();
            Queue<NodeId> pending = new Queue<NodeId>();
            pending.Enqueue(notifierHandle.NodeId);

            while (pending.Count > 0)
            {
                NodeId current = pending.Dequeue();
                if (!visited.Add(current))
                {
                    continue;
                }

                Node node = FindNodeInServer(current);
                if (node == null)
                {
                    continue;
                }

                foreach (ReferenceNode reference in node.FindReferences(null, false))
                {
                    if (!IsReferenceOfType(reference.ReferenceTypeId, WellKnownIds.HasEventSource))
                    {
                        continue;
                    }

                    NodeId targetId = ExpandedNodeId.ToNodeId(reference.TargetId, Server.NamespaceUris);
                    if (targetId == sourceId)
                    {
                        return true;
                    }
                    pending.Enqueue(targetId);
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
