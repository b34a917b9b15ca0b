// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the client of the session services; each Begin/End pair sends the service request over the channel and unpacks its response.
using System;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace NormeTra.UaClient
{
    public class SessionClient : ClientBase
    {
        private SessionClient(ITransportChannel channel) : base(channel)
        {
        }

        public static SessionClient Create(ApplicationInstanceBase application, EndpointDescription endpoint, EndpointConfiguration configuration, ApplicationThreadPool threadPool)
        {
            return new SessionClient(CreateChannel(application, endpoint, configuration));
        }

        public ResponseHeader CloseSession(RequestHeader requestHeader, bool deleteSubscriptions)
        {
            return EndCloseSession(BeginCloseSession(requestHeader, deleteSubscriptions, null, null));
        }

        public IAsyncResult BeginCreateSession(RequestHeader requestHeader, ApplicationDescription clientDescription, string serverUri, string endpointUrl, string sessionName, byte[] clientNonce, byte[] clientCertificate, double requestedSessionTimeout, uint maxResponseMessageSize, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new CreateSessionRequest() { RequestHeader = requestHeader, ClientDescription = clientDescription, ServerUri = serverUri, EndpointUrl = endpointUrl, SessionName = sessionName, ClientNonce = clientNonce, ClientCertificate = clientCertificate, RequestedSessionTimeout = requestedSessionTimeout, MaxResponseMessageSize = maxResponseMessageSize }, callback, asyncState);
        }

        public ResponseHeader EndCreateSession(IAsyncResult result, out NodeId sessionId, out NodeId authenticationToken, out double revisedSessionTimeout, out byte[] serverNonce, out byte[] serverCertificate, out EndpointDescriptionCollection serverEndpoints, out SignedSoftwareCertificateCollection serverSoftwareCertificates, out SignatureData serverSignature, out uint maxRequestMessageSize)
        {
            CreateSessionResponse response = EndSend<CreateSessionResponse>(result);
            sessionId = response.SessionId;
            authenticationToken = response.AuthenticationToken;
            revisedSessionTimeout = response.RevisedSessionTimeout;
            serverNonce = response.ServerNonce;
            serverCertificate = response.ServerCertificate;
            serverEndpoints = response.ServerEndpoints;
            serverSoftwareCertificates = response.ServerSoftwareCertificates;
            serverSignature = response.ServerSignature;
            maxRequestMessageSize = response.MaxRequestMessageSize;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginActivateSession(RequestHeader requestHeader, SignatureData clientSignature, SignedSoftwareCertificateCollection clientSoftwareCertificates, StringCollection localeIds, ExtensionObject userIdentityToken, SignatureData userTokenSignature, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new ActivateSessionRequest() { RequestHeader = requestHeader, ClientSignature = clientSignature, ClientSoftwareCertificates = clientSoftwareCertificates, LocaleIds = localeIds, UserIdentityToken = userIdentityToken, UserTokenSignature = userTokenSignature }, callback, asyncState);
        }

        public ResponseHeader EndActivateSession(IAsyncResult result, out byte[] serverNonce, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            ActivateSessionResponse response = EndSend<ActivateSessionResponse>(result);
            serverNonce = response.ServerNonce;
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginCloseSession(RequestHeader requestHeader, bool deleteSubscriptions, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new CloseSessionRequest() { RequestHeader = requestHeader, DeleteSubscriptions = deleteSubscriptions }, callback, asyncState);
        }

        public ResponseHeader EndCloseSession(IAsyncResult result)
        {
            CloseSessionResponse response = EndSend<CloseSessionResponse>(result);
            return response.ResponseHeader;
        }

        public IAsyncResult BeginCancel(RequestHeader requestHeader, uint requestHandle, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new CancelRequest() { RequestHeader = requestHeader, RequestHandle = requestHandle }, callback, asyncState);
        }

        public ResponseHeader EndCancel(IAsyncResult result, out uint cancelCount)
        {
            CancelResponse response = EndSend<CancelResponse>(result);
            cancelCount = response.CancelCount;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginAddNodes(RequestHeader requestHeader, AddNodesItemCollection nodesToAdd, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new AddNodesRequest() { RequestHeader = requestHeader, NodesToAdd = nodesToAdd }, callback, asyncState);
        }

        public ResponseHeader EndAddNodes(IAsyncResult result, out AddNodesResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            AddNodesResponse response = EndSend<AddNodesResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginAddReferences(RequestHeader requestHeader, AddReferencesItemCollection referencesToAdd, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new AddReferencesRequest() { RequestHeader = requestHeader, ReferencesToAdd = referencesToAdd }, callback, asyncState);
        }

        public ResponseHeader EndAddReferences(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            AddReferencesResponse response = EndSend<AddReferencesResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginDeleteNodes(RequestHeader requestHeader, DeleteNodesItemCollection nodesToDelete, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new DeleteNodesRequest() { RequestHeader = requestHeader, NodesToDelete = nodesToDelete }, callback, asyncState);
        }

        public ResponseHeader EndDeleteNodes(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            DeleteNodesResponse response = EndSend<DeleteNodesResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginDeleteReferences(RequestHeader requestHeader, DeleteReferencesItemCollection referencesToDelete, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new DeleteReferencesRequest() { RequestHeader = requestHeader, ReferencesToDelete = referencesToDelete }, callback, asyncState);
        }

        public ResponseHeader EndDeleteReferences(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            DeleteReferencesResponse response = EndSend<DeleteReferencesResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginBrowse(RequestHeader requestHeader, ViewDescription view, uint requestedMaxReferencesPerNode, BrowseDescriptionCollection nodesToBrowse, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new BrowseRequest() { RequestHeader = requestHeader, View = view, RequestedMaxReferencesPerNode = requestedMaxReferencesPerNode, NodesToBrowse = nodesToBrowse }, callback, asyncState);
        }

        public ResponseHeader EndBrowse(IAsyncResult result, out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            BrowseResponse response = EndSend<BrowseResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginBrowseNext(RequestHeader requestHeader, bool releaseContinuationPoints, ByteStringCollection continuationPoints, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new BrowseNextRequest() { RequestHeader = requestHeader, ReleaseContinuationPoints = releaseContinuationPoints, ContinuationPoints = continuationPoints }, callback, asyncState);
        }

        public ResponseHeader EndBrowseNext(IAsyncResult result, out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            BrowseNextResponse response = EndSend<BrowseNextResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginTranslateBrowsePathsToNodeIds(RequestHeader requestHeader, BrowsePathCollection browsePaths, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new TranslateBrowsePathsToNodeIdsRequest() { RequestHeader = requestHeader, BrowsePaths = browsePaths }, callback, asyncState);
        }

        public ResponseHeader EndTranslateBrowsePathsToNodeIds(IAsyncResult result, out BrowsePathResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            TranslateBrowsePathsToNodeIdsResponse response = EndSend<TranslateBrowsePathsToNodeIdsResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginRegisterNodes(RequestHeader requestHeader, NodeIdCollection nodesToRegister, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new RegisterNodesRequest() { RequestHeader = requestHeader, NodesToRegister = nodesToRegister }, callback, asyncState);
        }

        public ResponseHeader EndRegisterNodes(IAsyncResult result, out NodeIdCollection registeredNodeIds)
        {
            RegisterNodesResponse response = EndSend<RegisterNodesResponse>(result);
            registeredNodeIds = response.RegisteredNodeIds;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginUnregisterNodes(RequestHeader requestHeader, NodeIdCollection nodesToUnregister, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new UnregisterNodesRequest() { RequestHeader = requestHeader, NodesToUnregister = nodesToUnregister }, callback, asyncState);
        }

        public ResponseHeader EndUnregisterNodes(IAsyncResult result)
        {
            UnregisterNodesResponse response = EndSend<UnregisterNodesResponse>(result);
            return response.ResponseHeader;
        }

        public IAsyncResult BeginQueryFirst(RequestHeader requestHeader, ViewDescription view, NodeTypeDescriptionCollection nodeTypes, ContentFilter filter, uint maxDataSetsToReturn, uint maxReferencesToReturn, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new QueryFirstRequest() { RequestHeader = requestHeader, View = view, NodeTypes = nodeTypes, Filter = filter, MaxDataSetsToReturn = maxDataSetsToReturn, MaxReferencesToReturn = maxReferencesToReturn }, callback, asyncState);
        }

        public ResponseHeader EndQueryFirst(IAsyncResult result, out QueryDataSetCollection queryDataSets, out byte[] continuationPoint, out ParsingResultCollection parsingResults, out DiagnosticInfoCollection diagnosticInfos, out ContentFilterResult filterResult)
        {
            QueryFirstResponse response = EndSend<QueryFirstResponse>(result);
            queryDataSets = response.QueryDataSets;
            continuationPoint = response.ContinuationPoint;
            parsingResults = response.ParsingResults;
            diagnosticInfos = response.DiagnosticInfos;
            filterResult = response.FilterResult;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginQueryNext(RequestHeader requestHeader, bool releaseContinuationPoint, byte[] continuationPoint, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new QueryNextRequest() { RequestHeader = requestHeader, ReleaseContinuationPoint = releaseContinuationPoint, ContinuationPoint = continuationPoint }, callback, asyncState);
        }

        public ResponseHeader EndQueryNext(IAsyncResult result, out QueryDataSetCollection queryDataSets, out byte[] revisedContinuationPoint)
        {
            QueryNextResponse response = EndSend<QueryNextResponse>(result);
            queryDataSets = response.QueryDataSets;
            revisedContinuationPoint = response.RevisedContinuationPoint;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginRead(RequestHeader requestHeader, double maxAge, TimestampsToReturn timestampsToReturn, ReadValueIdCollection nodesToRead, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new ReadRequest() { RequestHeader = requestHeader, MaxAge = maxAge, TimestampsToReturn = timestampsToReturn, NodesToRead = nodesToRead }, callback, asyncState);
        }

        public ResponseHeader EndRead(IAsyncResult result, out DataValueCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            ReadResponse response = EndSend<ReadResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginHistoryRead(RequestHeader requestHeader, ExtensionObject historyReadDetails, TimestampsToReturn timestampsToReturn, bool releaseContinuationPoints, HistoryReadValueIdCollection nodesToRead, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new HistoryReadRequest() { RequestHeader = requestHeader, HistoryReadDetails = historyReadDetails, TimestampsToReturn = timestampsToReturn, ReleaseContinuationPoints = releaseContinuationPoints, NodesToRead = nodesToRead }, callback, asyncState);
        }

        public ResponseHeader EndHistoryRead(IAsyncResult result, out HistoryReadResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            HistoryReadResponse response = EndSend<HistoryReadResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginWrite(RequestHeader requestHeader, WriteValueCollection nodesToWrite, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new WriteRequest() { RequestHeader = requestHeader, NodesToWrite = nodesToWrite }, callback, asyncState);
        }

        public ResponseHeader EndWrite(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            WriteResponse response = EndSend<WriteResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginHistoryUpdate(RequestHeader requestHeader, ExtensionObjectCollection historyUpdateDetails, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new HistoryUpdateRequest() { RequestHeader = requestHeader, HistoryUpdateDetails = historyUpdateDetails }, callback, asyncState);
        }

        public ResponseHeader EndHistoryUpdate(IAsyncResult result, out HistoryUpdateResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            HistoryUpdateResponse response = EndSend<HistoryUpdateResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginCall(RequestHeader requestHeader, CallMethodRequestCollection methodsToCall, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new CallRequest() { RequestHeader = requestHeader, MethodsToCall = methodsToCall }, callback, asyncState);
        }

        public ResponseHeader EndCall(IAsyncResult result, out CallMethodResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            CallResponse response = EndSend<CallResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginCreateMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequestCollection itemsToCreate, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new CreateMonitoredItemsRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, TimestampsToReturn = timestampsToReturn, ItemsToCreate = itemsToCreate }, callback, asyncState);
        }

        public ResponseHeader EndCreateMonitoredItems(IAsyncResult result, out MonitoredItemCreateResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            CreateMonitoredItemsResponse response = EndSend<CreateMonitoredItemsResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginModifyMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn, MonitoredItemModifyRequestCollection itemsToModify, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new ModifyMonitoredItemsRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, TimestampsToReturn = timestampsToReturn, ItemsToModify = itemsToModify }, callback, asyncState);
        }

        public ResponseHeader EndModifyMonitoredItems(IAsyncResult result, out MonitoredItemModifyResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            ModifyMonitoredItemsResponse response = EndSend<ModifyMonitoredItemsResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginSetMonitoringMode(RequestHeader requestHeader, uint subscriptionId, MonitoringMode monitoringMode, UInt32Collection monitoredItemIds, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new SetMonitoringModeRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, MonitoringMode = monitoringMode, MonitoredItemIds = monitoredItemIds }, callback, asyncState);
        }

        public ResponseHeader EndSetMonitoringMode(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            SetMonitoringModeResponse response = EndSend<SetMonitoringModeResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginSetTriggering(RequestHeader requestHeader, uint subscriptionId, uint triggeringItemId, UInt32Collection linksToAdd, UInt32Collection linksToRemove, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new SetTriggeringRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, TriggeringItemId = triggeringItemId, LinksToAdd = linksToAdd, LinksToRemove = linksToRemove }, callback, asyncState);
        }

        public ResponseHeader EndSetTriggering(IAsyncResult result, out StatusCodeCollection addResults, out DiagnosticInfoCollection addDiagnosticInfos, out StatusCodeCollection removeResults, out DiagnosticInfoCollection removeDiagnosticInfos)
        {
            SetTriggeringResponse response = EndSend<SetTriggeringResponse>(result);
            addResults = response.AddResults;
            addDiagnosticInfos = response.AddDiagnosticInfos;
            removeResults = response.RemoveResults;
            removeDiagnosticInfos = response.RemoveDiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginDeleteMonitoredItems(RequestHeader requestHeader, uint subscriptionId, UInt32Collection monitoredItemIds, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new DeleteMonitoredItemsRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, MonitoredItemIds = monitoredItemIds }, callback, asyncState);
        }

        public ResponseHeader EndDeleteMonitoredItems(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            DeleteMonitoredItemsResponse response = EndSend<DeleteMonitoredItemsResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginCreateSubscription(RequestHeader requestHeader, double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, bool publishingEnabled, byte priority, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new CreateSubscriptionRequest() { RequestHeader = requestHeader, RequestedPublishingInterval = requestedPublishingInterval, RequestedLifetimeCount = requestedLifetimeCount, RequestedMaxKeepAliveCount = requestedMaxKeepAliveCount, MaxNotificationsPerPublish = maxNotificationsPerPublish, PublishingEnabled = publishingEnabled, Priority = priority }, callback, asyncState);
        }

        public ResponseHeader EndCreateSubscription(IAsyncResult result, out uint subscriptionId, out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
        {
            CreateSubscriptionResponse response = EndSend<CreateSubscriptionResponse>(result);
            subscriptionId = response.SubscriptionId;
            revisedPublishingInterval = response.RevisedPublishingInterval;
            revisedLifetimeCount = response.RevisedLifetimeCount;
            revisedMaxKeepAliveCount = response.RevisedMaxKeepAliveCount;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginModifySubscription(RequestHeader requestHeader, uint subscriptionId, double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, byte priority, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new ModifySubscriptionRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, RequestedPublishingInterval = requestedPublishingInterval, RequestedLifetimeCount = requestedLifetimeCount, RequestedMaxKeepAliveCount = requestedMaxKeepAliveCount, MaxNotificationsPerPublish = maxNotificationsPerPublish, Priority = priority }, callback, asyncState);
        }

        public ResponseHeader EndModifySubscription(IAsyncResult result, out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
        {
            ModifySubscriptionResponse response = EndSend<ModifySubscriptionResponse>(result);
            revisedPublishingInterval = response.RevisedPublishingInterval;
            revisedLifetimeCount = response.RevisedLifetimeCount;
            revisedMaxKeepAliveCount = response.RevisedMaxKeepAliveCount;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginSetPublishingMode(RequestHeader requestHeader, bool publishingEnabled, UInt32Collection subscriptionIds, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new SetPublishingModeRequest() { RequestHeader = requestHeader, PublishingEnabled = publishingEnabled, SubscriptionIds = subscriptionIds }, callback, asyncState);
        }

        public ResponseHeader EndSetPublishingMode(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            SetPublishingModeResponse response = EndSend<SetPublishingModeResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginPublish(RequestHeader requestHeader, SubscriptionAcknowledgementCollection subscriptionAcknowledgements, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new PublishRequest() { RequestHeader = requestHeader, SubscriptionAcknowledgements = subscriptionAcknowledgements }, callback, asyncState);
        }

        public ResponseHeader EndPublish(IAsyncResult result, out uint subscriptionId, out UInt32Collection availableSequenceNumbers, out bool moreNotifications, out NotificationMessage notificationMessage, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            PublishResponse response = EndSend<PublishResponse>(result);
            subscriptionId = response.SubscriptionId;
            availableSequenceNumbers = response.AvailableSequenceNumbers;
            moreNotifications = response.MoreNotifications;
            notificationMessage = response.NotificationMessage;
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginRepublish(RequestHeader requestHeader, uint subscriptionId, uint retransmitSequenceNumber, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new RepublishRequest() { RequestHeader = requestHeader, SubscriptionId = subscriptionId, RetransmitSequenceNumber = retransmitSequenceNumber }, callback, asyncState);
        }

        public ResponseHeader EndRepublish(IAsyncResult result, out NotificationMessage notificationMessage)
        {
            RepublishResponse response = EndSend<RepublishResponse>(result);
            notificationMessage = response.NotificationMessage;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginTransferSubscriptions(RequestHeader requestHeader, UInt32Collection subscriptionIds, bool sendInitialValues, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new TransferSubscriptionsRequest() { RequestHeader = requestHeader, SubscriptionIds = subscriptionIds, SendInitialValues = sendInitialValues }, callback, asyncState);
        }

        public ResponseHeader EndTransferSubscriptions(IAsyncResult result, out TransferResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            TransferSubscriptionsResponse response = EndSend<TransferSubscriptionsResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginDeleteSubscriptions(RequestHeader requestHeader, UInt32Collection subscriptionIds, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new DeleteSubscriptionsRequest() { RequestHeader = requestHeader, SubscriptionIds = subscriptionIds }, callback, asyncState);
        }

        public ResponseHeader EndDeleteSubscriptions(IAsyncResult result, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            DeleteSubscriptionsResponse response = EndSend<DeleteSubscriptionsResponse>(result);
            results = response.Results;
            diagnosticInfos = response.DiagnosticInfos;
            return response.ResponseHeader;
        }
    }
}
