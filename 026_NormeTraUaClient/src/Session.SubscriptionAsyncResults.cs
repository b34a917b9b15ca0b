using System;
using System.Collections.Generic;
using System.Net.Sockets;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public partial class Session : IDisposable, IMapperContext
    {
        #region SessionState

        /// <summary>
        /// The set of states that a session may have.
        /// </summary>
        protected enum State
        {
            /// <summary>
            /// Disconnected is 0, so a State field that was never assigned reads as Disconnected.
            /// </summary>
            Disconnected = 0,
            Connecting = 1,
            Reconnecting = 2,
            Connected = 3,
            Reactivating = 4,
            Disposed = 5,
            Terminated = 6,
            Closed = 7
        }

        #endregion

        /// <summary>
        /// Stores the arguments for an asynchronous create subscription.
        /// </summary>
        private class CreateSubscriptionAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public CreateSubscriptionAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription objects.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The subscription identifier returned by the server.
            /// </summary>
            public uint SubscriptionId { get; set; }

            /// <summary>
            /// The revised publishing interval.
            /// </summary>
            public double RevisedPublishingInterval { get; set; }

            /// <summary>
            /// The revised lifetime.
            /// </summary>
            public double RevisedLifetime { get; set; }

            /// <summary>
            /// The revised max keep alive time.
            /// </summary>
            public double RevisedMaxKeepAliveTime { get; set; }

            /// <summary>
            /// The subscription priority.
            /// </summary>
            public byte Priority { get; set; }

            /// <summary>
            /// The maximum number of notifications per publish the subscription is allowed to produce.
            /// </summary>
            public uint MaxNotificationsPerPublish { get; set; }

            /// <summary>
            /// whether publishing is currently enabled.
            /// </summary>
            public bool PublishingEnabled { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous modify subscription.
        /// </summary>
        private class ModifySubscriptionAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public ModifySubscriptionAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription objects.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The revised publishing interval.
            /// </summary>
            public double RevisedPublishingInterval { get; set; }

            /// <summary>
            /// The revised lifetime.
            /// </summary>
            public double RevisedLifetime { get; set; }

            /// <summary>
            /// The revised max keep alive time.
            /// </summary>
            public double RevisedMaxKeepAliveTime { get; set; }

            /// <summary>
            /// The subscription priority.
            /// </summary>
            public byte Priority { get; set; }

            /// <summary>
            /// The maximum number of notifications per publish the subscription is allowed to produce.
            /// </summary>
            public uint MaxNotificationsPerPublish { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous delete subscription.
        /// </summary>
        private class DeleteSubscriptionAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public DeleteSubscriptionAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The results returned by the server.
            /// </summary>
            public StatusCodeCollection Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous SetPublishingMode.
        /// </summary>
        private class SetPublishingModeAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public SetPublishingModeAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription objects.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// whether publishing is currently enabled.
            /// </summary>
            public bool PublishingEnabled { get; set; }

            /// <summary>
            /// The results returned by the server.
            /// </summary>
            public StatusCodeCollection Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous PublishResponse.
        /// </summary>
        private class PublishAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public PublishAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The request handle for the publish operation.
            /// </summary>
            public uint RequestId { get; set; }

            /// <summary>
            /// The subscription acknowledgments to send with the next publish operation.
            /// </summary>
            public SubscriptionAcknowledgementCollection Acknowledgements { get; set; }
        }

        /// <summary>
        /// Stores a queued PublishResponse.
        /// </summary>
        private class QueuePublishReponse
        {
            /// <summary>
            /// This holder has plain public fields and no constructor. Each field stays at its
            /// default (null or false) until the code that queues the response sets it.
            /// </summary>
            public Subscription Subscription;
            /// <summary>
            /// These are the sequence numbers reported with the queued response. The field is null
            /// until assigned, so readers cannot assume an empty list.
            /// </summary>
            public List<uint> AvailableSequenceNumbers;
            /// <summary>
            /// This mirrors the publish response flag that says the server has more notifications
            /// ready than fit in this message.
            /// </summary>
            public bool MoreNotifications;
            public NotificationMessage NotificationMessage;
            public bool SendPublish;
        }

        /// <summary>
        /// Stores the arguments for an asynchronous create monitored item call.
        /// </summary>
        private class CreateMonitoredItemsAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public CreateMonitoredItemsAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription that the items are being added to.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The array of monitored items to create.
            /// </summary>
            public IList<MonitoredItem> MonitoredItems { get; set; }

            /// <summary>
            /// The timestamps to return with the data changes.
            /// </summary>
            public TimestampsToReturn TimestampsToReturn { get; set; }

            /// <summary>
            /// The array of create requests.
            /// </summary>
            public MonitoredItemCreateRequestCollection CreateRequests { get; set; }

            /// <summary>
            /// The create request being processed.
            /// </summary>
            public MonitoredItemCreateRequestCollection CurrentCreateRequests { get; set; }

            /// <summary>
            /// The index of the batch being processed.
            /// </summary>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// The results for each monitored item.
            /// </summary>
            public List<MonitoredItemCreateResult> Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous modify monitored items call.
        /// </summary>
        private class ModifyMonitoredItemsAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public ModifyMonitoredItemsAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription that owns the items.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The array of monitored items to modify.
            /// </summary>
            public IList<MonitoredItem> MonitoredItems { get; set; }

            /// <summary>
            /// The timestamps to return with the data changes.
            /// </summary>
            public TimestampsToReturn TimestampsToReturn { get; set; }

            /// <summary>
            /// The array of modify requests.
            /// </summary>
            public List<MonitoredItemModifyRequest> ModifyRequests { get; set; }

            /// <summary>
            /// The modify request being processed.
            /// </summary>
            public MonitoredItemModifyRequestCollection CurrentModifyRequests { get; set; }

            /// <summary>
            /// The index of the batch being processed.
            /// </summary>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// The results for each monitored item.
            /// </summary>
            public List<MonitoredItemModifyResult> Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous delete monitored item call.
        /// </summary>
        private class DeleteMonitoredItemsAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public DeleteMonitoredItemsAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription that the items are being removed from.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The array of monitored items to delete.
            /// </summary>
            public IList<MonitoredItem> MonitoredItems { get; set; }

            /// <summary>
            /// The monitored item ids to delete.
            /// </summary>
            public List<uint> DeleteRequests { get; set; }

            /// <summary>
            /// The delete request being processed.
            /// </summary>
            public UInt32Collection CurrentDeleteRequests { get; set; }

            /// <summary>
            /// The index of the batch being processed.
            /// </summary>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// The results for each monitored item.
            /// </summary>
            public List<StatusCode> Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous set monitoring mode.
        /// </summary>
        private class SetMonitoringModeAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public SetMonitoringModeAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription that owns the items.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The monitoring mode to use.
            /// </summary>
            public MonitoringMode MonitoringMode { get; set; }

            /// <summary>
            /// The array of monitored items to to set the mode for.
            /// </summary>
            public IList<MonitoredItem> MonitoredItems { get; set; }

            /// <summary>
            /// The monitored item ids.
            /// </summary>
            public List<uint> ModifyRequests { get; set; }

            /// <summary>
            /// The modify request being processed.
            /// </summary>
            public UInt32Collection CurrentModifyRequests { get; set; }

            /// <summary>
            /// The index of the batch being processed.
            /// </summary>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// The results for each monitored item.
            /// </summary>
            public List<StatusCode> Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous set triggering call.
        /// </summary>
        private class SetTriggeringAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public SetTriggeringAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription that owns the items.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The monitored items to add to the trigger.
            /// </summary>
            public UInt32Collection AddRequests { get; set; }

            /// <summary>
            /// The monitored items to remove from the trigger.
            /// </summary>
            public UInt32Collection RemoveRequests { get; set; }

            /// <summary>
            /// The results of the operation.
            /// </summary>
            public SetTriggeringResult Result { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous republish call.
        /// </summary>
        private class RepublishAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public RepublishAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscription to republish for.
            /// </summary>
            public Subscription Subscription { get; set; }

            /// <summary>
            /// The notification message returned by the server.
            /// </summary>
            public NotificationMessage NotificationMessage { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous transfer subcriptions call.
        /// </summary>
        private class TransferFromSessionAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public TransferFromSessionAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The session to transfer the subscriptions from.
            /// </summary>
            public Session SourceSession;

            /// <summary>
            /// The results for each subscription.
            /// </summary>
            public List<TransferFromSessionResult> Results;
        }

        /// <summary>
        /// Stores the arguments for an asynchronous transfer subcriptions call.
        /// </summary>
        private class TransferSubscriptionsAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public TransferSubscriptionsAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscriptions to transfer.
            /// </summary>
            public IList<uint> SubscriptionsToTransfer { get; set; }

            /// <summary>
            /// Whether the initial values should be sent once the transfer is completed.
            /// </summary>
            public bool SendInitialValues { get; set; }

            /// <summary>
            /// The subscriptions being processed.
            /// </summary>
            public UInt32Collection CurrentSubscriptionsToTransfer { get; set; }

            /// <summary>
            /// The index of the batch being processed.
            /// </summary>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// The results for each subscription.
            /// </summary>
            public List<TransferResult> Results { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous transfer subcriptions call.
        /// </summary>
        private class TransferSubscriptionAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public TransferSubscriptionAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The subscriptions being transfered.
            /// </summary>
            public IList<Subscription> Subscriptions { get; set; }

            /// <summary>
            /// The the result for the transfer.
            /// </summary>
            public TransferResultCollection Results { get; set; }
        }

        /// <summary>
        /// This groups what is needed to move one subscription: the subscription, the namespace
        /// table used when reading results back, and the request settings used when applying new
        /// settings to it. Unlike the classes around it, it does not derive from
        /// SessionAsyncResult, so it carries no callback, user data or timeout.
        /// </summary>
        private class TransferSubscriptionData
        {
            /// <summary>
            /// The subscription to transfer.
            /// </summary>
            public Subscription Subscription { get; set; }
            
            /// <summary>
            /// The namespace table to use for downloading the results.
            /// </summary>
            public NamespaceTable NamespaceTable { get; set; }

            /// <summary>
            /// The header to use when setting new settings for the subscription.
            /// </summary>
            public RequestSettings RequestSettings { get; set; }
        }

        /// <summary>
        /// Stores the arguments for an asynchronous query call.
        /// </summary>
        private class QueryAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public QueryAsyncResult(
                AsyncCallback callback,
                object userData,
                int timeout)
            :
                base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// The view to use for the call.
            /// </summary>
            public ViewDescription View { get; set; }

            /// <summary>
            /// The set of node types to query.
            /// </summary>
            public NodeTypeDescriptionCollection NodesToQuery { get; set; }

            /// <summary>
            /// The filter to apply to the set.
            /// </summary>
            public ContentFilter ContentFilter { get; set; }

            /// <summary>
            /// The continuation point to use.
            /// </summary>
            public byte[] ContinuationPoint { get; set; }

            /// <summary>
            /// The data sets returned by the server.
            /// </summary>
            public List<QueryDataSet> DataSets { get; set; }

            /// <summary>
            /// Validation results.
            /// </summary>
            public QueryValidationResult ValidationResult { get; set; }
        }
    }

    #region ServerConnectionStatusUpdateEventArgs Class

    /// <summary>
    /// Represents the event arguments provided when the connection status of a session changes.
    /// </summary>
    public class ServerConnectionStatusUpdateEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The constructor is internal, so instances can only be created inside this assembly. The
        /// private setters fix all three values once the event arguments exist.
        /// </summary>
        internal ServerConnectionStatusUpdateEventArgs(
            ServerConnectionStatus status,
            ServerConnectionStatus previousStatus,
            StatusCode error)
        {
            // All three values are stored as passed; nothing here checks that Status and
            // PreviousStatus differ.
            Status = status;
            PreviousStatus = previousStatus;
            Error = error;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the current connection status.
        /// </summary>
        /// <value>The server connection status.</value>
        public ServerConnectionStatus Status { get; private set; }

        /// <summary>
        /// Gets the previous connection status.
        /// </summary>
        /// <value>The previous server connection status.</value>
        public ServerConnectionStatus PreviousStatus { get; private set; }

        /// <summary>
        /// Gets the error that provoked the status change.
        /// </summary>
        /// <value>The status code.</value>
        public StatusCode Error { get; private set; }

        #endregion
    }

    #endregion

    #region SessionValidationEventArgs Class

    /// <summary>
    /// Represents the event arguments provided when a session is validated.
    /// </summary>
    public class SessionValidationEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The constructor is internal, and only the error is taken here. Ignore starts false, so a
        /// handler has to opt in explicitly to having the error ignored.
        /// </summary>
        internal SessionValidationEventArgs(StatusCode error)
        {
            Error = error;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the error associated with the event.
        /// </summary>
        /// <value>The status code.</value>
        public StatusCode Error { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the error should be ignored.
        /// </summary>
        /// <value><c>true</c> if [ignore]; otherwise, <c>false</c>.</value>
        public bool Ignore { get; set; }

        #endregion
    }

    #endregion

    #region UpdateEndpointEventArgs Class

    /// <summary>
    /// Represents the event arguments provided when an endpoint is updated.
    /// </summary>
    public class UpdateEndpointEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        internal UpdateEndpointEventArgs(
            Uri discoveryUrl,
            EndpointDescription selectedEndpoint,
            IList<EndpointDescription> availableEndpoints)
        {
            // The three values are stored as passed and are not checked for null.
            // UseDnsNameAndPortFromDiscoveryUrl is not a constructor argument and starts false, so
            // only a handler can turn it on.
            DiscoveryUrl = discoveryUrl;
            SelectedEndpoint = selectedEndpoint;
            // The list is kept by reference, not copied. Handlers cannot replace it because of the
            // private setter, but they can change the selected endpoint and the discovery URL.
            AvailableEndpoints = availableEndpoints;
        }

        /// <summary>
        /// Gets the URL used to fetch the endpoints.
        /// </summary>
        public Uri DiscoveryUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DNS name
        /// and port of the discovery URL should be used instead
        /// of the values returned in the endpoint.
        /// </summary>
        public bool UseDnsNameAndPortFromDiscoveryUrl { get; set; }

        /// <summary>
        /// Gets or sets the selected endpoint.
        /// </summary>
        public EndpointDescription SelectedEndpoint { get; set; }

        /// <summary>
        /// Gets the list of available endpoints.
        /// </summary>
        public IList<EndpointDescription> AvailableEndpoints {get; private set;}
    }

    #endregion

    #region InsecureCredentialsEventArgs Class

    /// <summary>
    /// Represents the event arguments provided when validating the credential encryption algorithm.
    /// </summary>
    public class InsecureCredentialsEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// There are no arguments. AllowInsecureCredentials starts false, so a handler must set it
        /// to true to allow sending. StatusCode, ServerNonce and EncryptionAlgorithm have internal
        /// setters and are filled in after construction.
        /// </summary>
        internal InsecureCredentialsEventArgs()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the insecure credentials can be send over an insecure connection.
        /// </summary>
        public bool AllowInsecureCredentials { get; set; }

        /// <summary>
        /// Gets the validation status code.
        /// </summary>
        /// <value>The status code.</value>
        public StatusCode StatusCode { get; internal set; }

        /// <summary>
        /// Gets the server nonce.
        /// </summary>
        /// <value>The server nonce.</value>
        public byte[] ServerNonce { get; internal set; }

        /// <summary>
        /// Gets the encryption algorithm URI.
        /// </summary>
        /// <value>The encryption algorithm URI.</value>
        public string EncryptionAlgorithm { get; internal set; }

        #endregion
    }

    #endregion
}
