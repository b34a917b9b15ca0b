// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the HistoryRead service for events (the node managers' continuation objects are kept between calls).
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager
    {
        private readonly Dictionary<Guid, KeyValuePair<Session, HistoryContinuationPoint>> m_historyContinuationPoints = new Dictionary<Guid, KeyValuePair<Session, HistoryContinuationPoint>>();

        /// Reads event history (ReadEventDetails) through the node managers of the notifiers; other history details are not served.
        public virtual ResponseHeader HistoryRead(RequestHeader requestHeader, ExtensionObject historyReadDetails, TimestampsToReturn timestampsToReturn, bool releaseContinuationPoints, HistoryReadValueIdCollection nodesToRead, out HistoryReadResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.HistoryRead);
            CheckOperations(nodesToRead);
            ReadEventDetails details = historyReadDetails?.Body as ReadEventDetails;
            if (details == null)
            {
                throw new StatusException(StatusCodes.BadHistoryOperationUnsupported);
            }

            results = new HistoryReadResultCollection(nodesToRead.Select(n => DispatchHistoryReadEvent(context, details, releaseContinuationPoints, n)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        private HistoryReadResult DispatchHistoryReadEvent(RequestContext context, ReadEventDetails details, bool release, HistoryReadValueId nodeToRead)
        {
            HistoryContinuationPoint continuationPoint = null;
            if (nodeToRead.ContinuationPoint != null && nodeToRead.ContinuationPoint.Length > 0)
            {
                KeyValuePair<Session, HistoryContinuationPoint> entry;
                lock (m_historyContinuationPoints)
                {
                    Guid id = nodeToRead.ContinuationPoint.Length == 16 ? new Guid(nodeToRead.ContinuationPoint) : Guid.Empty;
                    if (!m_historyContinuationPoints.TryGetValue(id, out entry) || entry.Key != context.Session)
                    {
                        return new HistoryReadResult { StatusCode = StatusCodes.BadContinuationPointInvalid };
                    }
                    m_historyContinuationPoints.Remove(id);
                }
                continuationPoint = entry.Value;
            }

            if (release)
            {
                return new HistoryReadResult { StatusCode = StatusCodes.Good };
            }

            NodeId nodeId = nodeToRead.NodeId;
            INodeManager nodeManager = NodeId.IsNull(nodeId) ? null : RootNodeManager?.FindNodeManager(nodeId.NamespaceIndex);
            HistoryEventHandle handle = null;
            StatusCode error = nodeManager == null ? StatusCodes.BadNodeIdUnknown : Guard(() => nodeManager.GetHistoryEventHandle(context, nodeId, out handle));
            BaseNodeManager owner = handle?.NodeManager as BaseNodeManager;
            if (StatusCode.IsBad(error) || owner == null)
            {
                return new HistoryReadResult { StatusCode = StatusCode.IsBad(error) ? error : StatusCodes.BadNodeIdUnknown };
            }

            HistoryReadResult result = owner.DispatchHistoryReadEvent(context, details, handle, ref continuationPoint) ?? new HistoryReadResult { StatusCode = StatusCodes.BadInternalError };
            if (continuationPoint != null)
            {
                lock (m_historyContinuationPoints)
                {
                    m_historyContinuationPoints[continuationPoint.Id] = new KeyValuePair<Session, HistoryContinuationPoint>(context.Session, continuationPoint);
                }
                result.ContinuationPoint = continuationPoint.Id.ToByteArray();
            }

            return result;
        }
    }
}
