using System;
using System.Linq;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.IdentityModel.Tokens;
using System.IdentityModel.Selectors;
using System.IdentityModel.Policy;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using TraceTools = NormeTra.UaBase.TraceBase<NormeTra.UaClient.TraceClientModuleInfo>;

namespace NormeTra.UaClient
{
    #region Session Class

    /// <summary>
    /// This is the top-level object that encapsulates the client connection. 
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region Private Fields
        private State m_state;
        private NodeId m_sessionId;
        private NodeId m_authenticationToken;
        private double m_revisedSessionTimeout;
        private byte[] m_serverNonce;
        private ICertificate m_serverCertificate;
        private ICertificate[] m_serverCertificateChain;
        private EndpointDescriptionCollection m_serverEndpoints;
        private SignedSoftwareCertificateCollection m_serverSoftwareCertificates;
        private NamespaceTable m_currentNamespaceTable;
        private uint m_maxRequestMessageSize;
        private SessionClient m_session;
        private Timer m_watchdogTimer;
        private bool m_watchdogReadPending;
        private long m_watchdogReadTime;
        private int m_watchdogsFailedCount;
        private Timer m_reconnectTimer;
        private Timer m_recreateSubscriptionsTimer;
        private Timer m_serverShutDownTimer;
        private AsyncResultBase m_currentReconnectRequest;
        private Dictionary<uint, PublishAsyncResult> m_publishRequests;
        private Dictionary<uint, Subscription> m_subscriptions;
        private int m_connectCounter;
        private ServerState m_lastServerState;
        private bool m_connectedOnce;
        private ApplicationThreadPool m_threadPool;
        private bool m_publishThreadActive;
        private Queue<QueuePublishReponse> m_publishQueue;
        private int m_maxPublishCount;
        private int m_setPointPublishCount;
        private int m_maxPublishDecrement;
        private object m_lock = new object();
        /// <summary>
        /// Starts close to int.MaxValue (2147478647 is 5000 below 2147483647), so the counter wraps
        /// to negative within a few thousand requests; any code that uses it must cope with the
        /// wrap.
        /// </summary>
        private int m_requestCounter = 2147478647;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a session that uses the default application instance.
        /// </summary>
        public Session()
        {
            Application = ApplicationInstanceBase.Default;

            if (!Application.IsStarted)
            {
                Application.Start(null, null);
            }

            Initialize();
        }

        /// <summary>
        /// Creates a session that uses the specified application instance.
        /// </summary>
        /// <param name="application">The application instance</param>
        public Session(ApplicationInstanceBase application)
        {
            if (application == null)
            {
                throw new ArgumentNullException("application");
            }

            Application = application;

            if (!Application.IsStarted)
            {
                Application.Start(null, null);
            }

            Initialize();
        }

        /// <summary>
        /// Sets the defaults from the application configuration.
        /// </summary>
        private void Initialize()
        {
            ClientSettings clientSettings = Application.GetConfigurationExtension<ClientSettings>(true, null);

            if (clientSettings == null)
            {
                clientSettings = new ClientSettings();
            }

            TransportSettings transportSettings = Application.GetConfigurationExtension<TransportSettings>(true, null);

            if (transportSettings == null)
            {
                transportSettings = new TransportSettings();
            }

            DefaultRequestSettings = new RequestSettings();
            DefaultRequestSettings.DiagnosticsMasks = (DiagnosticsMasks)clientSettings.DiagnosticsMasks;
            // Zero in configuration means "use the default" for each of these settings: 30000 ms
            // for the request timeout, then the transport's MaxArrayLength, and 65535 when both
            // are zero.
            DefaultRequestSettings.OperationTimeout = clientSettings.RequestTimeout != 0 ? (int)clientSettings.RequestTimeout : 30000;
            DefaultRequestSettings.RequestId = 0;
            DefaultRequestSettings.MaxOperationsPerRequest = clientSettings.MaxOperationsPerRequest != 0 ? clientSettings.MaxOperationsPerRequest : (transportSettings.MaxArrayLength != 0 ? transportSettings.MaxArrayLength : 65535u);

            SecureChannelLifetime = Application.DefaultEndpointConfiguration.ChannelLifetime;
            SecureChannelTimeout = Application.DefaultEndpointConfiguration.OperationTimeout;
            SessionTimeout = clientSettings.SessionTimeout != 0 ? (int)clientSettings.SessionTimeout : 600000;
            WatchdogCycleTime = clientSettings.WatchdogCycleTime != 0 ? clientSettings.WatchdogCycleTime : 5000u;
            WatchdogTimeout = clientSettings.WatchdogTimeout != 0 ? clientSettings.WatchdogTimeout : 10000u;
            AutomaticReconnect = clientSettings.AutomaticReconnect;
            this.RetryInitialConnect = clientSettings.RetryInitialConnect ? RetryInitialConnect.Yes : RetryInitialConnect.No;
            ReconnectDelay = clientSettings.ReconnectDelay != 0 ? clientSettings.ReconnectDelay : 10000u;
            // Defaults to half the delay, so with the default 10000 ms delay each reconnect
            // attempt times out after 5000 ms, before the next attempt is due.
            ReconnectTimeout = clientSettings.ReconnectTimeout != 0 ? clientSettings.ReconnectTimeout : ReconnectDelay / 2;
            ReconnectCreateSubscriptionsDelay = clientSettings.ReconnectCreateSubscriptionsDelay;

            m_maxPublishCount = 100;
            ConnectionStatus = ServerConnectionStatus.Disconnected;
            DefaultTimestampToReturn = TimestampsToReturn.Both;

            m_publishRequests = new Dictionary<uint, PublishAsyncResult>();
            m_subscriptions = new Dictionary<uint, Subscription>();
            m_publishQueue = new Queue<QueuePublishReponse>();

            // give a debugging user time before requests expire.
            if (Debugger.IsAttached)
            {
                // Overrides any configured timeout with 10 minutes while a debugger is attached,
                // so requests do not expire while stepping through code.
                DefaultRequestSettings.OperationTimeout = 600000;
            }

            // A private pool is created only when the application has none; Dispose frees only
            // that private pool.
            m_threadPool = Application.ThreadPool;

            if (m_threadPool == null)
            {
                uint minThreadCount = 10;
                uint maxRequestCount = 10000;

                ThreadPoolSettings threadPoolSettings = Application.GetConfigurationExtension<ThreadPoolSettings>(true, null);

                if (threadPoolSettings != null)
                {
                    // Configured values are raised to floors: at least 10 threads and at least 100
                    // queued requests. For example MinThreadCount=4 gives 10, and
                    // MaxRequestCount=50 gives 100.
                    minThreadCount = threadPoolSettings.MinThreadCount != 0 ? Math.Max(threadPoolSettings.MinThreadCount, 10u) : minThreadCount;
                    maxRequestCount = threadPoolSettings.MaxRequestCount != 0 ? Math.Max(threadPoolSettings.MaxRequestCount, 100u) : maxRequestCount;
                }

                // Keeps the limit at 10 or more even if the defaults above change.
                maxRequestCount = Math.Max(maxRequestCount, 10u);

                m_threadPool = new ApplicationThreadPool((int)minThreadCount, (int)maxRequestCount);
                m_threadPool.PoolName = Application.ApplicationName;
            }

            Cache = new CacheManager(this);
            Model = new ModelManager(this);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Frees the timers, the channel and the private thread pool.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Dispose can be called more than once; later calls do nothing.
            if (m_state == State.Disposed)
            {
                return;
            }

            if (disposing)
            {
                // Each field is cleared before its object is disposed, so other code that reads
                // the field sees null and never uses an object that is being disposed.
                Timer watchdogTimer = m_watchdogTimer;
                m_watchdogTimer = null;

                if (watchdogTimer != null)
                {
                    watchdogTimer.Dispose();
                }

                Timer reconnectTimer = m_reconnectTimer;
                m_reconnectTimer = null;

                if (reconnectTimer != null)
                {
                    reconnectTimer.Dispose();
                }

                SessionClient session = m_session;
                m_session = null;

                if (session != null)
                {
                    session.Dispose();
                }

                if (m_publishRequests != null)
                {
                    // Pending publish requests are disposed but left in the dictionary, so
                    // PublishRequestCount still counts them after Dispose.
                    foreach (KeyValuePair<uint, PublishAsyncResult> publishRequest in m_publishRequests)
                    {
                        publishRequest.Value.Dispose();
                    }
                }

                ApplicationThreadPool threadPool = m_threadPool;

                // the application's own pool is left to the application.
                if (threadPool != null)
                {
                    // The pool is disposed only when it is not the application's shared pool,
                    // because other sessions of the application may still be using that one.
                    if (Application == null || threadPool != Application.ThreadPool)
                    {
                        threadPool.Dispose();
                    }
                }
            }

            m_state = State.Disposed;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The application instance used by the session.
        /// </summary>
        public ApplicationInstanceBase Application { get; private set; }

        /// <summary>
        /// The id assigned to the session by the server.
        /// </summary>
        public NodeId SessionId
        {
            get { return m_sessionId; }
        }

        /// <summary>
        /// The cache manager of the session.
        /// </summary>
        public CacheManager Cache { get; private set; }

        /// <summary>
        /// The model manager of the session.
        /// </summary>
        public ModelManager Model { get; private set; }

        /// <summary>
        /// Data attached to the session by the caller.
        /// </summary>
        public object UserData { get; set; }

        /// <summary>
        /// The settings used when a request has no settings of its own.
        /// </summary>
        public RequestSettings DefaultRequestSettings { get; set; }

        /// <summary>
        /// The name of the session.
        /// </summary>
        public string SessionName { get; set; }

        /// <summary>
        /// The user identity used when activating the session.
        /// </summary>
        public UserIdentity UserIdentity { get; set; }

        /// <summary>
        /// The preferred locales.
        /// </summary>
        public IList<string> PreferredLocales { get; set; }

        /// <summary>
        /// The lifetime of the secure channel.
        /// </summary>
        public int SecureChannelLifetime { get; set; }

        /// <summary>
        /// The timeout of the secure channel.
        /// </summary>
        public int SecureChannelTimeout { get; set; }

        /// <summary>
        /// The requested session timeout.
        /// </summary>
        public int SessionTimeout { get; set; }

        /// <summary>
        /// The session timeout revised by the server.
        /// </summary>
        public double RevicedSessionTimeout
        {
            get { return m_revisedSessionTimeout; }
        }

        /// <summary>
        /// The cycle time of the watchdog.
        /// </summary>
        public uint WatchdogCycleTime { get; set; }

        /// <summary>
        /// The timeout of the watchdog.
        /// </summary>
        public uint WatchdogTimeout { get; set; }

        /// <summary>
        /// Whether the session reconnects automatically.
        /// </summary>
        public bool AutomaticReconnect { get; set; }

        /// <summary>
        /// Whether the initial connect is retried.
        /// </summary>
        public RetryInitialConnect RetryInitialConnect { get; set; }

        /// <summary>
        /// The delay between reconnect attempts.
        /// </summary>
        public uint ReconnectDelay { get; set; }

        /// <summary>
        /// The timeout of a reconnect attempt.
        /// </summary>
        public uint ReconnectTimeout { get; set; }

        /// <summary>
        /// The delay before subscriptions are created again after a reconnect.
        /// </summary>
        public uint ReconnectCreateSubscriptionsDelay { get; set; }

        /// <summary>
        /// The number of publish requests kept in the pipeline.
        /// </summary>
        public uint PublishPipelineDepth { get; set; }

        /// <summary>
        /// The timeout of publish requests.
        /// </summary>
        public int PublishTimeout { get; set; }

        /// <summary>
        /// Whether the DNS name and port of the discovery url are used for the endpoint.
        /// </summary>
        public bool UseDnsNameAndPortFromDiscoveryUrl { get; set; }

        /// <summary>
        /// Whether credentials may be sent without sufficient protection.
        /// </summary>
        public bool AllowInsecureCredentials { get; set; }

        /// <summary>
        /// The endpoint the session is connected to.
        /// </summary>
        public EndpointDescription EndpointDescription { get; set; }

        /// <summary>
        /// The current connection status.
        /// </summary>
        public ServerConnectionStatus ConnectionStatus { get; private set; }

        /// <summary>
        /// Alternative urls of the endpoint.
        /// </summary>
        public IList<string> AlternativeEndpointUrls { get; set; }

        /// <summary>
        /// The timestamps returned by default.
        /// </summary>
        public TimestampsToReturn DefaultTimestampToReturn { get; set; }

        /// <summary>
        /// The message context of the channel.
        /// </summary>
        public MessageContext MessageContext
        {
            get
            {
                // Returns null until a channel exists or after Dispose; the three properties below
                // follow the same rule.
                if (m_session != null)
                {
                    return m_session.MessageContext;
                }

                return null;
            }
        }

        /// <summary>
        /// The namespace table of the server.
        /// </summary>
        public NamespaceTable NamespaceUris
        {
            get
            {
                if (m_session != null && m_session.MessageContext != null)
                {
                    return m_session.MessageContext.NamespaceUris;
                }

                return null;
            }
        }

        /// <summary>
        /// The server table of the server.
        /// </summary>
        public StringTable ServerUris
        {
            get
            {
                if (m_session != null && m_session.MessageContext != null)
                {
                    return m_session.MessageContext.ServerUris;
                }

                return null;
            }
        }

        /// <summary>
        /// The factory used to create encodeable types.
        /// </summary>
        public EncodeableFactory Factory
        {
            get
            {
                if (m_session != null && m_session.MessageContext != null)
                {
                    return m_session.MessageContext.Factory;
                }

                return null;
            }
        }

        /// <summary>
        /// The underlying session channel.
        /// </summary>
        protected SessionClient InternalSession
        {
            get { return m_session; }
        }

        /// <summary>
        /// The number of subscriptions.
        /// </summary>
        public int SubscriptionCount
        {
            get
            {
                // The field is copied into a local so the count does not read the field a second
                // time between the null check and the read.
                Dictionary<uint, Subscription> subscriptions = m_subscriptions;

                if (subscriptions != null)
                {
                    return subscriptions.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// A copy of the list of subscriptions.
        /// </summary>
        public List<Subscription> Subscriptions
        {
            // Returns a snapshot copy, so callers can enumerate it while subscriptions are added
            // or removed. The constructor always sets m_subscriptions, so it is not null here.
            get { return new List<Subscription>(m_subscriptions.Values); }
        }

        /// <summary>
        /// The number of outstanding publish requests.
        /// </summary>
        public int PublishRequestCount
        {
            get
            {
                Dictionary<uint, PublishAsyncResult> publishRequests = m_publishRequests;

                if (publishRequests != null)
                {
                    return publishRequests.Count;
                }

                return 0;
            }
        }
        #endregion

        #region Connection Event Handler

        /// <summary>
        /// An event signaled when the connection status to the server changes.
        /// </summary>
        public event ServerConnectionStatusUpdateEventHandler ConnectionStatusUpdate;

        /// <summary>
        /// An event signaled when the a server certificate validation error occurs.
        /// </summary>
        [Obsolete("Errors reported by this event are now reported by the Application.UntrustedCertificate event instead.")]
        public event SessionValidationEventHandler SessionValidationError;

        /// <summary>
        /// An event signaled when the endpoint description is updated when reconnecting.
        /// </summary>
        public event UpdateEndpointEventHandler UpdateEndpoint;

        /// <summary>
        /// An event signaled when the client attempts to send username and password to a server without sufficient protection.
        /// </summary>
        public event InsecureCredentialsEventHandler InsecureCredentials;
        #endregion

        #region Connection Handling Methods

        #region Rcp Connection Methods

        /// <summary>
        /// Connects to the specified URL and retrieves a list of available endpoints
        /// </summary>
        /// <param name="discoveryUrl">The discovery url</param>
        /// <param name="securitySelection">Whether to use security or not</param>
        public void Connect(string discoveryUrl, SecuritySelection securitySelection)
        {
            // The synchronous overloads take the session's RetryInitialConnect property unless one
            // is passed in, and block in EndConnect until the connect completes or fails.
            IAsyncResult result = BeginConnect(discoveryUrl, securitySelection, null, RetryInitialConnect, null, null, null);
            EndConnect(result);
        }

        /// <summary>
        /// Connects to the specified URL and retrieves a list of available endpoints
        /// </summary>
        /// <param name="discoveryUrl">The discovery url</param>
        /// <param name="securitySelection">Whether to use security or not</param>
        /// <param name="settings">Additional settings for the request, can be null</param>
        public void Connect(string discoveryUrl, SecuritySelection securitySelection, RequestSettings settings)
        {
            IAsyncResult result = BeginConnect(discoveryUrl, securitySelection, null, RetryInitialConnect, settings, null, null);
            EndConnect(result);
        }

        /// <summary>
        /// Connects to the specified URL and retrieves a list of available endpoints
        /// </summary>
        /// <param name="discoveryUrl">The discovery url</param>
        /// <param name="securitySelection">Whether to use security or not</param>
        /// <param name="transportProfileUri">The transport profile to use</param>
        /// <param name="retryInitialConnect">Whether to retry the initial connect</param>
        /// <param name="settings">Additional settings for the request, can be null</param>
        public void Connect(string discoveryUrl, SecuritySelection securitySelection, String transportProfileUri, RetryInitialConnect retryInitialConnect, RequestSettings settings)
        {
            IAsyncResult result = BeginConnect(discoveryUrl, securitySelection, transportProfileUri, retryInitialConnect, settings, null, null);
            EndConnect(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to connect to the specified URL
        /// </summary>
        /// <param name="discoveryUrl">The discovery url</param>
        /// <param name="securitySelection">Whether to use security or not</param>
        /// <param name="transportProfileUri">The transport profile to use</param>
        /// <param name="retryInitialConnect">Whether to retry the initial connect</param>
        /// <param name="settings">Additional settings for the request, can be null</param>
        /// <param name="callback">The optional callback to be notified when the operation completes</param>
        /// <param name="userData">The optional user data to be passed with the AsyncResult</param>
        public IAsyncResult BeginConnect(string discoveryUrl, SecuritySelection securitySelection, string transportProfileUri, RetryInitialConnect retryInitialConnect, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceTools.IncludeInterfaceCall)
            {
                TraceTools.InterfaceCall("=> Session.BeginConnect(EndpointUrl={0}, SecuritySelection={1}, TransportProfileUri={2})", discoveryUrl, securitySelection, transportProfileUri);
            }

            if (discoveryUrl == null)
            {
                throw new ArgumentException("The discoveryUrl url must not be null.", "discoveryUrl");
            }

            if (!Uri.IsWellFormedUriString(discoveryUrl, UriKind.Absolute))
            {
                throw new ArgumentException("The discoveryUrl url must be a syntatically valid URL.", "discoveryUrl");
            }

            Uri url = new Uri(discoveryUrl);

            // A well-formed absolute URI can still lack a host (for example a file-style URI),
            // which would leave nothing to connect to.
            if (String.IsNullOrEmpty(url.DnsSafeHost))
            {
                throw new ArgumentException("The discoveryUrl url does not have a valid domain (syntax problem?): " + discoveryUrl, "discoveryUrl");
            }

            #region Dump property values
            if (TraceTools.IncludeData)
            {
                TraceBlock block = TraceTools.StartDataBlock();
                TraceTools.Data("Session.BeginConnect {");
                TraceTools.Data(block, "-- RetryInitionConnect={0}", retryInitialConnect);
                TraceTools.Data(block, "-- AutomaticReconnect={0}", AutomaticReconnect);
                TraceTools.Data(block, "-- UseDnsNameAndPortFromDiscoveryUrl={0}", UseDnsNameAndPortFromDiscoveryUrl);
                TraceTools.Data(block, "-- AllowInsecureCredentials={0}", AllowInsecureCredentials);
                TraceTools.Data(block, "-- UserIdentity={0}", UserIdentity != null ? UserIdentity.IdentityType : UserIdentityType.Anonymous);
                TraceTools.Data(block, "-- SessionTimeout={0}", SessionTimeout);
                TraceTools.Data(block, "-- SecureChannelTimeout={0}", SecureChannelTimeout);
                TraceTools.Data(block, "-- SecureChannelLifetime={0}", SecureChannelLifetime);
                TraceTools.Data(block, "-- WatchdogCycleTime={0}", WatchdogCycleTime);
                TraceTools.Data(block, "-- WatchdogTimeout={0}", WatchdogTimeout);
                TraceTools.Data(block, "-- AlternativeEndpointUrls={0}", AlternativeEndpointUrls != null ? String.Join(",", AlternativeEndpointUrls.ToArray()) : "null");
                TraceTools.Data(block, "-- DefaultTimestampToReturn={0}", DefaultTimestampToReturn);
                TraceTools.Data("} Session.BeginConnect");
                TraceTools.EndDataBlock(block);
            }
            #endregion Dump property values

            // The session must be Disconnected; the status event and state change below happen
            // only after this check passes.
            CheckSessionState(State.Disconnected);

            RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Connecting, StatusCodes.Good);
            TraceTools.Info("CONNECTION STATUS CHANGED: Connecting {0}", discoveryUrl);

            // create the async result used to handle async operations in multiple stages (get endpoint collection, then create session)
            ConnectAsyncResult asyncResult = null;

            try
            {   // begin connect
                ChangeSessionState(State.Connecting);

                Uri discoveryUri = new Uri(discoveryUrl);
                DiscoveryClient discovery = DiscoveryClient.Create(
                    this.Application,
                    this.GetEndpointConfiguration(settings),
                    this.GetDiscoveryUrlFromUrl(discoveryUri, transportProfileUri),
                    transportProfileUri,
                    m_threadPool);

                RequestHeader requestHeader = this.GetRequestHeader(settings);

                // The async result's timeout comes from the request header's TimeoutHint, so it
                // covers the whole multi-stage connect: endpoints first, then the session.
                asyncResult = new ConnectAsyncResult(callback, userData, (int)requestHeader.TimeoutHint);
                asyncResult.Discovery = discovery;
                asyncResult.EndpointUrl = discoveryUri;
                // Only BestAvailable asks for a secured endpoint; any other selection lets the
                // endpoint chosen from discovery run without message security.
                asyncResult.UseSecurity = securitySelection == SecuritySelection.BestAvailable;
                asyncResult.TransportProfileUri = transportProfileUri;
                asyncResult.RetryInitialConnect = retryInitialConnect == RetryInitialConnect.Yes;
                asyncResult.RequestSettings = settings != null ? settings : this.DefaultRequestSettings;
                // Each connect attempt gets a fresh number; an attempt whose number is lower than
                // m_connectCounter has been overtaken by a later attempt, and the catch blocks
                // below rely on that.
                asyncResult.ConnectCounter = Interlocked.Increment(ref m_connectCounter);

                // No subscriptions are carried over on an initial connect.
                asyncResult.Subscriptions = null;

                asyncResult.InnerResult = discovery.BeginGetEndpoints(
                    requestHeader,
                    discoveryUrl.ToString(),
                    this.PreferredLocales != null ? new StringCollection(this.PreferredLocales) : new StringCollection(),
                    new StringCollection(),
                    OnGetEndpointsComplete,
                    asyncResult);

                return asyncResult;
            }
            catch (Exception innerException)
            {
                // A failure in an attempt that a newer connect has already replaced is not
                // reported and does not change the state; the caller just gets the stale result
                // back.
                if (asyncResult != null && asyncResult.ConnectCounter < m_connectCounter)
                {
                    return asyncResult;
                }

                TraceTools.Error(innerException, "Error during BeginConnect.");

                // let the reconnect thread try.
                if (this.ReconnectRequired(innerException, asyncResult) && asyncResult != null)
                {
                    BeginReconnectCycle(asyncResult, false);
                    return asyncResult;
                }

                // Before rethrowing, the state is put back to Disconnected so that a later connect
                // passes CheckSessionState.
                ChangeSessionState(State.Disconnected);
                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, 0);
                TraceTools.Info("CONNECTION STATUS CHANGED: Disconnected");

                throw;
            }
            finally
            {
                if (TraceTools.IncludeInterfaceCall)
                {
                    TraceTools.InterfaceCall("<= Session.BeginConnect");
                }
            }
        }

        /// <summary>
        /// Connects to the server using the specified endpoint. 
        /// </summary>
        /// <param name="endpoint">The endpoint</param>
        /// <param name="settings">Additional settings for the request, can be null</param>
        public void Connect(EndpointDescription endpoint, RequestSettings settings)
        {
            IAsyncResult result = BeginConnect(endpoint, RetryInitialConnect, settings, null, null);
            EndConnect(result);
        }

        /// <summary>
        /// Connects to the server using the specified endpoint. 
        /// </summary>
        /// <param name="endpoint">The endpoint</param>
        /// <param name="retryInitialConnect">Whether to retry the initial connect</param>
        /// <param name="settings">Additional settings for the request, can be null</param>
        public void Connect(EndpointDescription endpoint, RetryInitialConnect retryInitialConnect, RequestSettings settings)
        {
            IAsyncResult result = BeginConnect(endpoint, retryInitialConnect, settings, null, null);
            EndConnect(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to connect to the specified URL
        /// </summary>
        /// <param name="endpoint">The endpoint</param>
        /// <param name="retryInitialConnect">Whether to retry the initial connect</param>
        /// <param name="settings">Additional settings for the request, can be null</param>
        /// <param name="callback">The optional callback to be notified when the operation completes</param>
        /// <param name="userData">The optional user data to be passed with the AsyncResult</param>
        public IAsyncResult BeginConnect(EndpointDescription endpoint, RetryInitialConnect retryInitialConnect, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceTools.IncludeInterfaceCall)
            {
                TraceTools.InterfaceCall("=> Session.BeginConnect(EndpointUrl={0})", (endpoint != null) ? endpoint.EndpointUrl : null);
            }

            if (endpoint == null)
            {
                throw new ArgumentException("The endpoint must not be null.", "endpoint");
            }

            if (endpoint.EndpointUrl == null)
            {
                throw new ArgumentException("The EndpointUrl must not be null.", "endpointUrl");
            }

            if (!Uri.IsWellFormedUriString(endpoint.EndpointUrl, UriKind.Absolute))
            {
                throw new ArgumentException("The endpoint url must be a syntatically valid URL.", "endpointUrl");
            }

            Uri url = new Uri(endpoint.EndpointUrl);

            if (String.IsNullOrEmpty(url.DnsSafeHost))
            {
                throw new ArgumentException("The endpoint url does not have a valid domain (syntax problem?): " + endpoint.EndpointUrl, "endpointUrl");
            }

            // verify the SecurityPolicy is supported as early as possible.
            if (Application.ApplicationCertificate != null)
            {
                if (!SecurityUtils.DoesCertificateSupportSecurityPolicy(Application.ApplicationCertificate, endpoint.SecurityPolicyUri))
                {
                    throw new ArgumentException("The client does not support the SecurityPolicy provided by the selected endpoint (" + endpoint.SecurityPolicyUri + ")");
                }
            }

            string applicationUri = null;

            if (endpoint.Server != null)
            {
                applicationUri = endpoint.Server.ApplicationUri;

                // A gateway server needs the ApplicationUri of the real server behind it, so an
                // empty ApplicationUri is rejected when GatewayServerUri is set.
                if (String.IsNullOrEmpty(applicationUri) && !String.IsNullOrEmpty(endpoint.Server.GatewayServerUri))
                {
                    throw new ArgumentException("The Server.ApplicationUri must not be null when Server.GatewayServerUri is specified.", "endpointUrl");
                }
            }

            CheckSessionState(State.Disconnected);

            // validate server certificate
            ICertificate serverCertificate = SecurityUtils.LoadCertificate(endpoint.ServerCertificate, true);
            ICertificate[] serverCertificateChain = SecurityUtils.LoadCertificateChain(endpoint.ServerCertificate);

            // A certificate is needed when messages are secured, or when a user name and password
            // would be sent. With SecurityMode None and an anonymous or certificate identity, no
            // checks run.
            if (endpoint.SecurityMode != MessageSecurityMode.None || UserIdentity != null && UserIdentity.IdentityType == UserIdentityType.UserName)
            {
                if (serverCertificate == null && endpoint.SecurityMode != MessageSecurityMode.None)
                {
                    throw new ArgumentException("The endpoint must have a certificate if using security.", "endpoint");
                }

                // only validate the certificate if it is needed
                if (serverCertificate != null || (!AllowInsecureCredentials && InsecureCredentials == null))
                {
                    ValidateCertificate(serverCertificate, serverCertificateChain, applicationUri, endpoint.EndpointUrl, endpoint.SecurityMode != MessageSecurityMode.None);
                }
            }

            // create the async result used to handle synchronous operations in multiple stages (get endpoint collection, then create session)
            ConnectAsyncResult asyncResult = null;

            try
            {
                ChangeSessionState(State.Connecting);

                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Connecting, StatusCodes.Good);
                TraceTools.Info("CONNECTION STATUS CHANGED: Connecting {0}", endpoint.EndpointUrl);

                // Stored before the session is created, so the reconnect cycle and endpoint-update
                // handling can use it if this attempt fails.
                this.EndpointDescription = endpoint;

                RequestHeader requestHeader = this.GetRequestHeader(settings);

                asyncResult = new ConnectAsyncResult(callback, userData, (int)requestHeader.TimeoutHint);
                asyncResult.Discovery = null;
                asyncResult.EndpointUrl = new Uri(endpoint.EndpointUrl);
                asyncResult.Endpoint = endpoint;
                asyncResult.UseSecurity = endpoint.SecurityMode != MessageSecurityMode.None;
                asyncResult.RetryInitialConnect = retryInitialConnect == RetryInitialConnect.Yes;
                asyncResult.TransportProfileUri = null;
                asyncResult.RequestSettings = settings != null ? settings : this.DefaultRequestSettings;
                asyncResult.ServerCertificate = serverCertificate;
                asyncResult.ConnectCounter = Interlocked.Increment(ref m_connectCounter);

                asyncResult.Subscriptions = null;

                SessionClient session = asyncResult.Session = SessionClient.Create(
                    Application,
                    endpoint,
                    this.GetEndpointConfiguration(settings),
                    m_threadPool);

                // create a nonce
                asyncResult.ClientNonce = SecurityUtils.GetNonce(32);

                // build the application description.
                ApplicationDescription clientDescription = this.GetApplicationDescription();

                // ensure the product URI is set.
                ApplicationLicenseManager.CheckProductUri(clientDescription);

                session.BeginCreateSession(
                    requestHeader,
                    clientDescription,
                    applicationUri,
                    endpoint.EndpointUrl,
                    this.SessionName,
                    asyncResult.ClientNonce,
                    (Application.ApplicationCertificate != null) ? Application.ApplicationCertificate.GetRawData(false) : null,
                    (this.SessionTimeout != 0) ? (double)this.SessionTimeout : 5 * 60000, // default 5 minutes.
                    (uint)session.EndpointConfiguration.MaxMessageSize,
                    OnCreateSessionComplete,
                    asyncResult);

                return asyncResult;
            }
            catch (Exception innerException)
            {
                // Same rule as the discovery overload: a failure in an attempt that a newer
                // connect has replaced is swallowed and the stale result is returned.
                if (asyncResult != null && asyncResult.ConnectCounter < m_connectCounter)
                {
                    return asyncResult;
                }

                TraceTools.Error(innerException, "Error during BeginConnect.");

                // let the reconnect thread try.
                if (ReconnectRequired(innerException, asyncResult) && asyncResult != null)
                {
                    // The create-session call never started, so this attempt is marked complete
                    // before the reconnect cycle takes over.
                    asyncResult.OperationCompleted();
                    BeginReconnectCycle(asyncResult, false);
                    return asyncResult;
                }

                ChangeSessionState(State.Disconnected);
                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, 0);
                TraceTools.Info("CONNECTION STATUS CHANGED: Disconnected {0}", endpoint.EndpointUrl);

                throw;
            }
            finally
            {
                if (TraceTools.IncludeInterfaceCall)
                {
                    TraceTools.InterfaceCall("<= Session.BeginConnect");
                }
            }
        }

        /// <summary>
        /// Completes an asynchronous request to connect to a server. 
        /// </summary>
        /// <param name="result">The result.</param>
        public void EndConnect(IAsyncResult result)
        {
            if (TraceTools.IncludeInterfaceCall)
            {
                TraceTools.InterfaceCall("=> Session.EndConnect(SessionId={0})", m_sessionId);
            }

            // The cast throws InvalidCastException for a result that did not come from
            // BeginConnect.
            ConnectAsyncResult endpointResult = (ConnectAsyncResult)result;

            try
            {
                AsyncResultBase.WaitForComplete(result);
            }
            catch (TimeoutException)
            {
                // A timeout is only fatal once a connection has succeeded, or when the initial
                // connect is not retried. Otherwise the exception is dropped and EndConnect
                // returns normally while the reconnect logic keeps trying.
                if (m_connectedOnce || !endpointResult.RetryInitialConnect)
                {
                    ChangeSessionState(State.Disconnected);
                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, 0);
                    TraceTools.Info("CONNECTION STATUS CHANGED: Disconnected (Timeout) {0}", endpointResult.EndpointUrl);
                    throw;
                }
                // a timeout is ignored before the first successful connect when the initial connect is retried.
            }
            catch (Exception innerException)
            {
                TraceTools.Error(innerException, "Error during EndConnect.");

                ChangeSessionState(State.Disconnected);
                StatusException se = innerException as StatusException;

                // Unwraps a status error nested inside an AggregateException so the event and the
                // rethrown exception carry the server's real status code instead of the wrapper's.
                if (se != null && se.InnerException is AggregateException && se.InnerException.InnerException is StatusException)
                {
                    se = se.InnerException.InnerException as StatusException;
                }

                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, (se != null) ? se.StatusCode : StatusCodes.BadCommunicationError);
                TraceTools.Info("CONNECTION STATUS CHANGED: Disconnected {0}", endpointResult.EndpointUrl);
                // The original exception is rethrown when no StatusException can be found; in that
                // case the event reports BadCommunicationError.
                throw se ?? innerException;
            }
            finally
            {
                if (TraceTools.IncludeInterfaceCall)
                {
                    TraceTools.InterfaceCall("<= Session.EndConnect");
                }
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
