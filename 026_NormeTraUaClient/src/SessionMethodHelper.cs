using System;
using System.Threading;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// A helper object for calling methods on a GDS.
    /// </summary>
    public class SessionMethodHelper : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Initializes the helper for the application.
        /// </summary>
        /// <param name="application">The application.</param>
        public SessionMethodHelper(ApplicationInstanceBase application)
        {
            if (application == null)
            {
                throw new ArgumentNullException("application");
            }

            m_application = application;
            // The event starts unsignalled. Connect resets it before each attempt and waits on it
            // until the status handler sees a transition into Connected.
            m_event = new ManualResetEvent(false);
            // This helper creates its own sessions, so Dispose disconnects and disposes them.
            m_disposeSession = true;
            // The operation timeout is 30000 ms. BeginConnect also falls back to 30000 whenever
            // this value is zero or negative.
            DefaultRequestSettings = new RequestSettings
            {
                OperationTimeout = 30000,
                DiagnosticsMasks = DiagnosticsMasks.SymbolicIdAndText
            };
        }

        /// <summary>
        /// Initializes the helper with an existing session.
        /// </summary>
        /// <param name="session">The session.</param>
        public SessionMethodHelper(Session session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            m_session = session;
            // The session is borrowed. Dispose only drops the reference and leaves the session
            // open for its owner.
            m_disposeSession = false;
            m_event = new ManualResetEvent(false);
            m_application = session.Application;
            // The timeout and batch limit are copied from the session's settings once, here. Later
            // changes to the session's settings are not picked up.
            DefaultRequestSettings = new RequestSettings
            {
                OperationTimeout = m_session.DefaultRequestSettings.OperationTimeout,
                MaxOperationsPerRequest = m_session.DefaultRequestSettings.MaxOperationsPerRequest,
                DiagnosticsMasks = DiagnosticsMasks.SymbolicIdAndText
            };
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the GDS URL.
        /// </summary>
        /// <value>The Session Server URL.</value>
        public string EndpointUrl
        {
            get
            {
                return m_endpointUrl;
            }

            set
            {
                m_endpointUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the session.
        /// </summary>
        /// <value>The session.</value>
        public Session Session
        {
            get { return m_session; }
            private set { m_session = value; }
        }

        #region RequestSettings Properties

        /// <summary>
        /// Gets or sets the default request settings.
        /// </summary>
        /// <value>The default request settings.</value>
        public RequestSettings DefaultRequestSettings { get; set; }

        /// <summary>
        /// Gets the default timeout.
        /// </summary>
        /// <value>The default timeout.</value>
        public int DefaultTimeout
        {
            get
            {
                if (DefaultRequestSettings != null)
                {
                    return DefaultRequestSettings.OperationTimeout;
                }

                // This is 0 when DefaultRequestSettings has been set to null.
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the admin credentials.
        /// </summary>
        /// <value>The admin credentials.</value>
        public UserIdentity AdminCredentials
        {
            get
            {
                return m_adminCredentials;
            }

            set
            {
                m_adminCredentials = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this connection to the GDS is connected.
        /// </summary>
        /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
        public bool IsConnected
        {
            get
            {
                if (m_session == null)
                {
                    return false;
                }

                // Only these two statuses count as connected. A session that reports the watchdog
                // timeout warning is still treated as usable.
                return m_session.ConnectionStatus == ServerConnectionStatus.Connected || 
                    m_session.ConnectionStatus == ServerConnectionStatus.ConnectionWarningWatchdogTimeout;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An overrideable version of the Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_session != null)
                {
                    if (m_disposeSession)
                    {
                        // This disconnect is bounded to 5000 ms and deletes the session's
                        // subscriptions. Any failure is swallowed so that Dispose always goes on
                        // to dispose the session and close the event.
                        try { m_session.Disconnect(SubscriptionCleanupPolicy.Delete, new RequestSettings { OperationTimeout = 5000 });}
                        catch (Exception) { }
                        
                        m_session.Dispose();
                    }

                    // The reference is cleared in both cases, so a borrowed session is no longer
                    // held after Dispose.
                    m_session = null;
                }

                if (m_event != null)
                {
                    m_event.Close();
                    m_event = null;
                }
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Raised when the status of the connection changes.
        /// </summary>
        public event EventHandler ServerStatusChanged;

        /// <summary>
        /// Raised when admin credentials a user is required.
        /// </summary>
        public event EventHandler<CredentialsRequiredEventArgs> AdminCredentialsRequired;

        #endregion

        #region Public Methods

        /// <summary>
        /// Connects to the GDS.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        public void Connect(int timeout)
        {
            // The event is reset before BeginConnect so that a signal left over from an earlier
            // connection is not taken as success for this attempt.
            m_event.Reset();
            BeginConnect(null, null);

            // A timeout of 0 means wait without limit, because WaitOne treats -1 as infinite.
            if (timeout == 0)
            {
                timeout = -1;
            }

            // On timeout the session that was started is disconnected before throwing, so no
            // half-open session remains.
            if (!m_event.WaitOne(timeout))
            {
                Disconnect();
                throw new TimeoutException();
            }

            // The signal only shows that a transition into Connected happened. The status is
            // checked again because it may have changed since then.
            if (!IsConnected)
            {
                Disconnect();
                throw new StatusException(StatusCodes.BadNotConnected, "A fatal error occurred when trying to connect to the GDS.");
            }
        }

        /// <summary>
        /// Begins an asynchronous operation to connect to the GDS.
        /// </summary>
        public void BeginConnect(AsyncCallback callback, object callbackData)
        {
            if (m_endpointUrl == null)
            {
                throw new ArgumentNullException("An endpoint must be provided before connecting", "endpoint");
            }

            // Any earlier session is disconnected first, so the helper holds at most one session.
            Disconnect();

            Session session = new Session(m_application);

            // With no stored credentials, the AdminCredentialsRequired handlers are asked. If
            // there is no handler, the session's identity is set to null.
            if (AdminCredentials == null)
            {
                UserIdentity identity = RequestAdminCredentials();
                session.UserIdentity = identity;
            }
            else
            {
                session.UserIdentity = AdminCredentials;
            }

            session.UseDnsNameAndPortFromDiscoveryUrl = true;

            // The secure channel timeout and the operation timeout share one value. For example, a
            // configured 0 becomes 30000 ms for both.
            session.SecureChannelTimeout = session.DefaultRequestSettings.OperationTimeout =
                DefaultRequestSettings.OperationTimeout > 0 ? DefaultRequestSettings.OperationTimeout : 30000;

            session.DefaultRequestSettings.DiagnosticsMasks = DiagnosticsMasks.SymbolicIdAndText;

            // The handler is subscribed before BeginConnect, so the transition into Connected that
            // releases Connect cannot be missed.
            session.ConnectionStatusUpdate += Session_ConnectionStatusUpdate;

            // The session is stored before connecting because the status handler ignores events
            // from any session other than the current one.
            m_session = session;

            // Without a caller callback, OnConnectComplete ends the connect and receives the
            // session as its state.
            if (callback == null)
            {
                callback = OnConnectComplete;
                callbackData = session;
            }

            session.BeginConnect(m_endpointUrl, SecuritySelection.BestAvailable, null, RetryInitialConnect.No, DefaultRequestSettings, callback, callbackData);
        }

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        public void Disconnect()
        {
            Session session = m_session;

            if (session != null)
            {
                // The session is disconnected with the Delete policy and the reference is cleared,
                // but the session is not disposed here.
                session.Disconnect(SubscriptionCleanupPolicy.Delete);
                m_session = null;
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Gets a value indicating whether the client must close the session when done.
        /// </summary>
        protected bool MustCloseSession { get { return m_disposeSession; }}

        /// <summary>
        /// Requests admin credentials.
        /// </summary>
        /// <returns>The credentials.</returns>
        protected UserIdentity RequestAdminCredentials()
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            EventHandler<CredentialsRequiredEventArgs> callback = AdminCredentialsRequired;

            if (callback == null)
            {
                // With no handler, null is returned and the stored credentials are left as they
                // are.
                return null;
            }

            // The arguments start with the currently stored credentials, so a handler can inspect
            // or keep them.
            CredentialsRequiredEventArgs args = new CredentialsRequiredEventArgs(m_adminCredentials);
            callback(this, args);

            // Cancelling throws BadOperationAbandoned, and BeginConnect then never reaches the
            // session's own BeginConnect.
            if (args.CancelConnect)
            {
                throw new StatusException(StatusCodes.BadOperationAbandoned);
            }

            // Single-use credentials are returned for this attempt but not stored, so the next
            // connect asks again. Otherwise they are stored, and BeginConnect reuses them without
            // raising the event.
            if (!args.SingleUse)
            {
                m_adminCredentials = args.Credentials;
            }
            else
            {
                m_adminCredentials = null;
            }
            
            return args.Credentials;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when a connect operation completes.
        /// </summary>
        private void OnConnectComplete(IAsyncResult result)
        {
            Session session = (Session)result.AsyncState;

            try
            {
                session.EndConnect(result);
            }
            catch (Exception e)
            {
                // Errors are traced only for the current session. A failure from a session already
                // replaced by a newer connect is dropped silently.
                if (Object.ReferenceEquals(session, m_session))
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error connecting to server.");
                    m_event.Set();
                }
            }
        }
        /// <summary>
        /// Called when a disconnect operation completes.
        /// </summary>
        private void OnDisconnectComplete(IAsyncResult result)
        {
            Session session = (Session)result.AsyncState;

            try
            {
                session.EndDisconnect(result);
                session.Dispose();
            }
            catch (Exception e)
            {
                if (Object.ReferenceEquals(session, m_session))
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error disconnecting from server.");
                }
            }
        }

        /// <summary>
        /// Handles the DeleteSubscriptionComplete event.
        /// </summary>
        private void OnDeleteSubscriptionComplete(IAsyncResult result)
        {
            Subscription subscription = (Subscription)result.AsyncState;

            try
            {
                subscription.EndDelete(result);
            }
            catch (Exception e)
            {
                if (Object.ReferenceEquals(subscription.Session, m_session))
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error deleting subscription.");
                }
            }
        }

        /// <summary>
        /// Handles a session validation error.
        /// </summary>
        private void Session_SessionValidationError(Session sender, SessionValidationEventArgs e)
        {
            if (!Object.ReferenceEquals(sender, Session))
            {
                return;
            }

            TraceBase<TraceClientModuleInfo>.Warning("A validation error occurred while connecting to the server. {0}.", e.Error.ToString(true));
            e.Ignore = true;
        }

        /// <summary>
        /// Handles a connection status update.
        /// </summary>
        private void Session_ConnectionStatusUpdate(Session sender, ServerConnectionStatusUpdateEventArgs e)
        {
            try
            {
                // Events from any other session are ignored, including late updates from a session
                // that has been replaced.
                if (!Object.ReferenceEquals(sender, Session))
                {
                    return;
                }

                // Only the transition into Connected signals the event; repeated Connected updates
                // do not.
                if (e.Status == ServerConnectionStatus.Connected && e.PreviousStatus != ServerConnectionStatus.Connected)
                {
                    m_event.Set();
                }

                EventHandler handler = ServerStatusChanged;

                if (handler != null)
                {
                    // The subscribers receive plain EventArgs and read the new state from the
                    // helper itself.
                    handler(this, new EventArgs());
                }
            }
            catch (Exception exception)
            {
                // Exceptions, including those thrown by ServerStatusChanged subscribers, are
                // traced here and not passed back to the session that raised the update.
                TraceBase<TraceClientModuleInfo>.Error(exception, "Unexpected error processing connection status update.");
            }
        }

        #endregion

        ApplicationInstanceBase m_application;
        string m_endpointUrl;
        UserIdentity m_adminCredentials;
        Session m_session;
        ManualResetEvent m_event;
        bool m_disposeSession;
    }

    #region CredentialsRequiredEventArgs Class

    /// <summary>
    /// Provides context information when a user needs to supply credentials to connect to a server.
    /// </summary>
    public class CredentialsRequiredEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="credentials">The current credentials.</param>
        public CredentialsRequiredEventArgs(
            UserIdentity credentials)
        {
            Credentials = credentials;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        /// <value>The credentials.</value>
        public UserIdentity Credentials
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the credentials are used only once.
        /// </summary>
        /// <value><c>true</c> if used only once; otherwise, <c>false</c>.</value>
        public bool SingleUse
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connect is cancelled.
        /// </summary>
        /// <value>The cancel.</value>
        public bool CancelConnect
        {
            get;
            set;
        }

        #endregion
    }
    #endregion
}
