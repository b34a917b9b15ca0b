/*
 * Wraps a client-library Session behind IOpcSession and forwards calls, properties and the
 * disposal of the inner session to it. Its one piece of logic is the connection-status handler. On
 * every status change it logs the change. On reaching Connected it caches the indices of six known
 * namespace URIs, then re-raises the event to this wrapper's subscribers. Subscriptions are built
 * from this wrapper through OpcSubscription, which recovers the inner Session from the Session
 * property. The data type manager is created on first use and then reused.
 */
namespace Landalia.OpcUaPublisher.Wrapper
{
    using System;
    using System.Collections.Generic;

    using TorteRen.Core.Trace;

    using NormeTra.UaBase;
    using NormeTra.UaClient;

    using NodeId = NormeTra.UaBase.NodeId;

    public class OpcSession : IOpcSession, IDisposable
    {
        /// <summary>
        /// Backing field for TypeManager; stays null until that property is first read.
        /// </summary>
        private DataTypeManager _typeManager;

        /// <summary>
        /// Hooks the inner session's status event here so the namespace indices are refreshed
        /// before any subscriber of ConnectionStatusUpdate is notified.
        /// </summary>
        public OpcSession(Session session)
        {
            InnerSession = session;
            InnerSession.ConnectionStatusUpdate += this.OnInnerSessionConnectionStatusUpdate;
        }

        /// <summary>
        /// Logs at Info when the event's error is good and at Warning otherwise, updates the
        /// namespace indices on Connected, then forwards the event with this wrapper as sender.
        /// </summary>
        private void OnInnerSessionConnectionStatusUpdate(Session sender, ServerConnectionStatusUpdateEventArgs e)
        {
            try
            {
                if (e.Error.IsGood())
                    TraceModule.Info($"SessionConnectionStatus {InnerSession.SessionName} changed from {e.PreviousStatus} to {e.Status}. " + $"sessionId: {SessionId} userIdentity: {UserIdentity?.UserName ?? UserIdentity?.Certificate?.SubjectName }");
                else
                    TraceModule.Warning($"SessionConnectionStatus {InnerSession.SessionName} changed from {e.PreviousStatus} to {e.Status}. Error: {e.Error} " + $"sessionId: {SessionId} userIdentity: {UserIdentity?.UserName ?? UserIdentity?.Certificate?.SubjectName }");

                // The indices are only touched when the status is Connected and a namespace table
                // exists. On any other status they keep their last values, which are 0 before the
                // first connect.
                if (e.Status == ServerConnectionStatus.Connected && InnerSession.NamespaceUris != null)
                {
                    // The cast to ushort is unchecked by default, so a negative lookup result
                    // would wrap rather than throw: -1 would become 65535.
                    this.UaDiNamespaceIndex = (ushort)InnerSession.NamespaceUris.IndexOf("http://opcfoundation.org/UA/DI/");
                    this.UaRoboticsNamespaceIndex = (ushort)InnerSession.NamespaceUris.IndexOf("http://opcfoundation.org/UA/Robotics/");
                    this.LandaliaRoboticsNamespaceIndex = (ushort)InnerSession.NamespaceUris.IndexOf("http://landalia.com/UA/Robotics/");
                    this.LandaliaManagementNamespaceIndex = (ushort)InnerSession.NamespaceUris.IndexOf("http://landalia.com/UA/Management/");
                    this.LandaliaManagementInstanceNamespaceIndex = (ushort)InnerSession.NamespaceUris.IndexOf("http://landalia.com/UA/Management/Instances/");
                    this.DefaultNamespaceIndex = (ushort)InnerSession.NamespaceUris.IndexOf("http://landalia.com/opcuaserver/robotics");
                }

                // Raised for every status, not only Connected. It runs after the index update, so
                // handlers reading the index properties see the values for this connection.
                this.ConnectionStatusUpdate?.Invoke(this, e);
            }
            catch (Exception e1)
            {
                // This catch also covers exceptions thrown by ConnectionStatusUpdate subscribers,
                // so nothing from them reaches the inner session's event source. Each such
                // exception is logged as a failed connection.
                TraceModule.Error("Connection to "+ (InnerSession.EndpointDescription?.EndpointUrl?? "<unknown Endpoint>") +" with user "+ (UserIdentity?.UserName ?? UserIdentity?.Certificate?.SubjectName ) +" failed.", e1);
            }
        }

        public event EventHandler<ServerConnectionStatusUpdateEventArgs> ConnectionStatusUpdate;

        /// <summary>
        /// Index of the default server namespace; written only by the status handler on Connected.
        /// </summary>
        public ushort DefaultNamespaceIndex { get; private set; }

        /// <summary>
        /// Only stored here; nothing in this class passes it to the inner session.
        /// </summary>
        public List<string> PreferredLocales { get; set; }

        public ushort UaDiNamespaceIndex { get; private set; }
        public ushort LandaliaRoboticsNamespaceIndex { get; private set; }
        public ushort LandaliaManagementNamespaceIndex { get; private set; }
        public ushort LandaliaManagementInstanceNamespaceIndex { get; private set; }

        public ushort UaRoboticsNamespaceIndex { get; private set; }

        /// <summary>
        /// Exposed as object. OpcSubscription casts it back to the library Session, so any
        /// IOpcSession used there must return that type.
        /// </summary>
        public object Session => this.InnerSession;

        public ServerConnectionStatus ConnectionStatus => this.InnerSession.ConnectionStatus;

        public RequestSettings DefaultRequestSettings
        {
            get { return this.InnerSession.DefaultRequestSettings; }
            set { this.InnerSession.DefaultRequestSettings = value; }
        }

        public EndpointDescription EndpointDescription
        {
            get { return this.InnerSession.EndpointDescription; }
            set { this.InnerSession.EndpointDescription = value; }
        }

        public NamespaceTable NamespaceUris => this.InnerSession.NamespaceUris;

        /// <summary>
        /// Plain flag that this class never sets or reads itself.
        /// </summary>
        public bool NamespacesInitialized { get; set; }

        public string SessionName
        {
            get { return this.InnerSession.SessionName; }
            set { this.InnerSession.SessionName = value; }
        }


        public UserIdentity UserIdentity
        {
            get { return this.InnerSession.UserIdentity; }
            set { this.InnerSession.UserIdentity = value; }
        }


        public void ChangeUser(UserIdentity userIdentity)
        {
            this.InnerSession.ChangeUser(userIdentity);
        }

        public StatusCode Call(NodeId objectToCall,
            NodeId methodToCall,
            List<Variant> inputArguments,
            out List<StatusCode> inputArgumentErrors,
            out List<Variant> outputArguments)
        {
            return this.InnerSession.Call(objectToCall,
                methodToCall,
                inputArguments,
                out inputArgumentErrors,
                out outputArguments);
        }

        public void Connect(string discoveryUrl,
            SecuritySelection securitySelection,
            string transportProfileUri,
            RetryInitialConnect retryInitialConnect,
            RequestSettings settings)
        {
            this.InnerSession.Connect(discoveryUrl, securitySelection, transportProfileUri, retryInitialConnect, settings);
        }

        public List<HistoryEventReadResult> HistoryReadEvent(IList<HistoryReadValueId> nodesToRead,
            ReadEventDetails details)
        {
            // A null result from the inner session is replaced by an empty list, so callers can
            // iterate without a null check.
            return this.InnerSession.HistoryReadEvent(nodesToRead, details) ?? new List<HistoryEventReadResult>();
        }

        public NodeId SessionId => this.InnerSession.SessionId;

        public List<BrowsePathResult> TranslateBrowsePath(IList<BrowsePath> pathsToTranslate)
        {
            // Same null-to-empty replacement as HistoryReadEvent.
            return this.InnerSession.TranslateBrowsePath(pathsToTranslate) ?? new List<BrowsePathResult>();
        }

        public void Disconnect()
        {
            // The parameterless overload always asks for the session's subscriptions to be
            // deleted.
            this.InnerSession.Disconnect(SubscriptionCleanupPolicy.Delete);
        }

        public void Disconnect(SubscriptionCleanupPolicy cleanupPolicy)
        {
            this.InnerSession.Disconnect(cleanupPolicy);
        }

        public List<DataValue> Read(IList<ReadValueId> nodesToRead,
            uint maxAge,
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings)
        {
            return this.InnerSession.Read(nodesToRead, maxAge, timestampsToReturn, settings);
        }

        public DataTypeManager TypeManager
        {
            get
            {
                // Created from the inner session on the first read; later reads return the same
                // instance.
                return this._typeManager ?? (this._typeManager = new DataTypeManager(this.InnerSession));
            }
        }

        public IOpcSubscription CreateSubscription()
        {
            // Only builds the wrapper; nothing is sent until Create is called on the result.
            return new OpcSubscription(this);
        }

        public IOpcSubscription CreateSubscription(TimeSpan publishingInterval, TimeSpan maxKeepAliveTime, TimeSpan lifetime, bool publishingEnabled)
        {
            // TimeSpans are converted to milliseconds; for example, a 1.5 second interval becomes
            // 1500.0. The subscription still has to be created with Create afterwards.
            return new OpcSubscription(this)
            {
                PublishingInterval = publishingInterval.TotalMilliseconds, 
                MaxKeepAliveTime = maxKeepAliveTime.TotalMilliseconds, 
                Lifetime = lifetime.TotalMilliseconds, 
                PublishingEnabled = publishingEnabled
            };
        }


        public List<ReferenceDescription> Browse(NodeId nodeToBrowse,
            BrowseContext browseContext,
            RequestSettings settings,
            out byte[] continuationPoint)
        {
            // A continuation point returned here is passed to BrowseNext, which updates it by ref
            // for the following call.
            return this.InnerSession.Browse(nodeToBrowse, browseContext, settings, out continuationPoint);
        }

        public List<ReferenceDescription> BrowseNext(ref byte[] continuationPoint)
        {
            return this.InnerSession.BrowseNext(ref continuationPoint);
        }

        public void Dispose()
        {
            // Disposes only the inner session. The handler attached in the constructor is not
            // detached here.
            InnerSession?.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set only in the constructor and never replaced, so every member talks to the same
        /// session.
        /// </summary>
        private Session InnerSession { get; }
    }
}
