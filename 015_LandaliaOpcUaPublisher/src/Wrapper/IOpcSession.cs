using System;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher.Wrapper
{
    /// <summary>
    /// Wraps an open ended OPC UA session with all the implemented
    /// services.  
    /// 
    /// This is essentally a wrapper over the Session object.
    /// </summary>
    public interface IOpcSession : IDisposable
    {
        /// <summary>
        /// Raised whenever ConnectionStatus changes, including during reconnect attempts, so
        /// handlers should expect repeated calls.
        /// </summary>
        event EventHandler<ServerConnectionStatusUpdateEventArgs> ConnectionStatusUpdate;

        /// <summary>
        /// The status of the connection to the server.
        /// </summary>
        ServerConnectionStatus ConnectionStatus { get; }

        /// <summary>
        /// Namespace indexes are assigned by each server and can differ between servers or
        /// restarts, so node ids should be built from these properties rather than from fixed
        /// numbers.
        /// </summary>
        ushort DefaultNamespaceIndex { get; }

        /// <summary>
        /// Gets or sets a list of preferred locales which the client accepts.
        /// </summary>
        /// <value>A list of preferred locales which the client accepts.</value>
        /// <remarks>
        /// This property is used only on creation of a session. TransferSubscriptions
        /// does not pass the setting to the server.
        /// </remarks>
        List<string> PreferredLocales { get; set; }

        /// <summary>
        /// The default settings used for requests sent to the server.
        /// </summary>
        /// <value>The default settings used for requests sent to the server.</value>
        RequestSettings DefaultRequestSettings { get; set; }

        /// <summary>
        /// Description of the endpoint used to connect to the server.
        /// </summary>
        /// <value>Description of the used endpoint.</value>
        EndpointDescription EndpointDescription { get; set; }

        /// <summary>
        /// The namespace URIs of the server.
        /// </summary>
        NamespaceTable NamespaceUris { get; }

        /// <summary>
        /// Indicates if the read of the namespaces has succeeded. If set to false, readal of namespace is retried.
        /// </summary>
        /// <value>true if namespaces are initialzied.</value>
        bool NamespacesInitialized { get; set; }

        /// <summary>
        /// Provides the instance of the underlying SDK session used to implement the service.
        /// </summary>
        object Session { get; }

        /// <summary>
        /// The session identifier of the server session.
        /// </summary>
        /// <value>The session id of the server session.</value>
        NodeId SessionId { get; }

        /// <summary>
        /// Gets or sets the session name.
        /// </summary>
        /// <value>The session name.</value>
        string SessionName { get; set; }

        /// <summary>
        /// The DataType manager instance.
        /// </summary>
        /// <value>The type manager.</value>
        DataTypeManager TypeManager { get; }

        /// <summary>
        /// Like the other index properties, this only holds a usable value once the namespace table
        /// has been read, which NamespacesInitialized reports.
        /// </summary>
        ushort UaDiNamespaceIndex { get; }

        ushort LandaliaRoboticsNamespaceIndex { get; }

        ushort LandaliaManagementNamespaceIndex { get; }

        ushort LandaliaManagementInstanceNamespaceIndex { get; }

        /// <summary>Gets the robotics namespace index for the namespace URI OPCUARoboticsInterface-V1.0.0-RC9.</summary>
        /// <value>The zero-based index of the ua robotics or Body Part namespace.</value>
        ushort UaRoboticsNamespaceIndex { get; }

        /// <summary>
        /// The identity of the current user.
        /// </summary>
        /// <value>The identity of the current user.</value>
        UserIdentity UserIdentity { get; set; }

        //====== Services =====//

        List<ReferenceDescription> Browse(NodeId nodeToBrowse, BrowseContext browseContext, RequestSettings settings, out byte[] continuationPoint);
        /// <summary>
        /// The continuation point is passed by ref so a single variable can be fed back call after
        /// call; a null or empty value after a call means no further results remain for that
        /// browse.
        /// </summary>
        List<ReferenceDescription> BrowseNext(ref byte[] continuationPoint);
        /// <summary>
        /// Returns the overall status of the call; inputArgumentErrors holds one status per input
        /// argument and outputArguments holds the method results, so check both rather than the
        /// return value alone.
        /// </summary>
        StatusCode Call(NodeId objectToCall, NodeId methodToCall, List<Variant> inputArguments, out List<StatusCode> inputArgumentErrors, out List<Variant> outputArguments);
        void ChangeUser(UserIdentity userIdentity);
        void Connect(string discoveryUrl, SecuritySelection securitySelection, string transportProfileUri, RetryInitialConnect retryInitialConnect, RequestSettings settings);
        IOpcSubscription CreateSubscription();
        /// <summary>
        /// Publishing interval, keep alive time and lifetime are requests only; the server may
        /// revise them, and the subscription exposes the values actually granted through its
        /// Current properties.
        /// </summary>
        IOpcSubscription CreateSubscription(TimeSpan publishingInterval, TimeSpan maxKeepAliveTime, TimeSpan lifetime, bool publishingEnabled);
        void Disconnect();
        /// <summary>
        /// The cleanup policy decides what happens to subscriptions still open on this session when
        /// it disconnects; the parameterless overload leaves that choice to the implementation.
        /// </summary>
        void Disconnect(SubscriptionCleanupPolicy cleanupPolicy);
        List<HistoryEventReadResult> HistoryReadEvent(IList<HistoryReadValueId> nodesToRead, ReadEventDetails details);
        List<DataValue> Read(IList<ReadValueId> nodesToRead, uint maxAge, TimestampsToReturn timestampsToReturn, RequestSettings settings);
        List<BrowsePathResult> TranslateBrowsePath(IList<BrowsePath> pathsToTranslate);
    }

}
