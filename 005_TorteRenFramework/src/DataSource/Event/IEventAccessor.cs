/*
 * Event access contracts in which a watcher is started for a source node within a node manager and
 * later stopped. The history variant adds a filter manager and history-read requests that can be
 * created and then continued.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataSource.Event
{
    public interface IEventAccessor
    {
        void StartLogWatcher(BaseNodeManager nodeManager, NodeId sourceNodeId);

        void StopLogWatcher();
    }

    public interface IHistoryEventAccessor:IEventAccessor
    {
        FilterManager EventFilterManager { get; }

        HistoryEventReadRequest ContinueHistoryReadRequest(RequestContext context, HistoryEventReadRequest request);

        HistoryEventReadRequest CreateHistoryReadRequest(RequestContext context, ReadEventDetails details, HistoryEventHandle handle);
    }
}
