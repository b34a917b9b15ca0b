#region Using Directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Collections;

using NormeTra.UaBase;

#endregion

namespace NormeTra.UaClient
{
    /// <summary>
    /// Client Session
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region Protected Methods
        /// <summary>
        /// Determines if SecurityProfileToCheck has a higher or equal security level than SecurityProfileToCheckAgainst.
        /// </summary>
        /// <param name="securityProfileToCheck">The security profile uri to check</param>
        /// <param name="securityProfileToCheckAgainst">The security profile uri to check against</param>
        /// <returns>true, if SecurityProfileToCheck equals or indicates better security</returns>
        bool IndicatesSecurityProfileBetterSecurity(string securityProfileToCheck, string securityProfileToCheckAgainst)
        {
            // An empty or null reference policy makes any candidate acceptable, including an empty
            // one, because this check comes first.
            if (string.IsNullOrEmpty(securityProfileToCheckAgainst))
            {
                // ok to use empty securityProfileToCheckAgainst, everything is better than nothing
                return true;
            }

            // With a non-empty reference, an empty or null candidate is never better or equal.
            if (string.IsNullOrEmpty(securityProfileToCheck))
            {
                return false;
            }

            // Policies are matched as exact strings, so a URI with different casing or an unknown
            // policy falls to the default case and returns false.
            switch (securityProfileToCheck)
            {
                // None is never reported as better, even when compared with None itself.
                case "http://opcfoundation.org/UA/SecurityPolicy#None":
                    return false;
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                    // Each known policy ranks above the ones listed in its case; the order is
                    // None, Basic128Rsa15, Basic256, Basic256Sha256, Aes128_Sha256_RsaOaep.
                    if (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#None")
                        return true;
                    // Breaking out of a case leads to the false at the end; a policy compared with
                    // itself returns false as well.
                    break;
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                    if ((securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#None")
                        || (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15"))
                        return true;
                    break;
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256":
                    if ((securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#None")
                        || (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15")
                        || (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#Basic256"))
                        return true;
                    break;
                case "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep":
                    if ((securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#None")
                        || (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15")
                        || (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#Basic256")
                        || (securityProfileToCheckAgainst == "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256"))
                        return true;
                    break;
                case "http://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss":
                    return false;
                default:
                    break;
            }
            // Only the listed case branches can return true for a non-empty reference policy.
            return false;
        }

        /// <summary>
        /// Validates the certificate.
        /// </summary>
        void ValidateCertificate(
            ICertificate certificate,
            ICertificate[] chain,
            string applicationUri,
            string endpointUrl,
            bool checkOwnCertificate)
        {
            // Checking the client's own certificate requires that the application has one; without
            // it no secured connection can be made, so this fails before the validator runs.
            if (checkOwnCertificate && Application.ApplicationCertificate == null)
            {
                // The exception carries BadCertificateInvalid as its status code.
                throw new StatusException(StatusCodes.BadCertificateInvalid, "The client application does not have a certificate assigned. Secured connections are not possible.");
            }

            // Validation errors from the validator pass through to the caller unchanged.
            Application.CertificateValidator.Validate(certificate, chain, applicationUri, endpointUrl);
        }

        /// <summary>
        /// Checks the state used for an operation.
        /// </summary>
        /// <param name="state">The state.</param>
        protected void CheckSessionState(Session.State state)
        {
            // The session must be in exactly the given state; any other state, including a related
            // one, throws.
            if (m_state != state)
            {
                // The message names the current state so the caller can see why the operation was
                // refused.
                throw new InvalidOperationException("The operation is not available because the session is in the '" + m_state.ToString() + "' state.");
            }
        }


        /// <summary>
        /// Adapt the WatchDogTimes to the SessionTimeout
        /// </summary>
        private void AdaptWatchDogTimes()
        {
            // The watchdog must run at least twice per session timeout; a longer cycle is lowered
            // here and a shorter one is left as it is.
            if (WatchdogCycleTime > (RevicedSessionTimeout / 2))
            {
                // The trace text is built only when info tracing is on.
                if (TraceClient.IncludeInfo)
                {
                    // The trace shows the cycle time that will actually be used.
                    TraceClient.Info("Overriding WatchdogCycleTime to {0}.", (uint)RevicedSessionTimeout / 2);
                }

                // Example: a revised session timeout of 10000 ms caps the cycle at 5000 ms, so at
                // least two keep-alive reads fit into one session timeout.
                WatchdogCycleTime = (uint)RevicedSessionTimeout / 2;
            }
        }

        private void ChangeSessionState(Session.State state)
        {
            // Every state change and its timer and transport cleanup happen under one lock, so
            // concurrent callers see either the old or the new state with its resources, never a
            // mix.
            lock (m_lock)
            {
                // The old and new states are traced before any change is made, so the trace still
                // shows the state being left.
                if (TraceClient.IncludeData)
                {
                    // All entries go into one data block so the state change is traced as a single
                    // group.
                    TraceBlock block = TraceClient.StartDataBlock();
                    TraceClient.Data(block, "-- Session.State {");
                    TraceClient.Data(block, "--    OldState={0}", m_state);
                    TraceClient.Data(block, "--    NewState={0}", state);
                    TraceClient.Data(block, "-- } Session.State");
                    TraceClient.EndDataBlock(block);
                }

                // handle new state.
                if (state == Session.State.Connected)
                {
                    // A timer that already exists is kept as it is, so entering Connected again
                    // does not restart the cycle or create a second timer.
                    if (m_watchdogTimer == null)
                    {
                        // The cycle time must be adapted before the timer is created, because the
                        // timer takes its due time and period from WatchdogCycleTime once and does
                        // not re-read it.
                        AdaptWatchDogTimes();

                        // start watchdog cycle.
                        m_watchdogReadPending = false;
                        // The first watchdog read is due one full cycle after connecting, which
                        // matches the timer's first due time.
                        m_watchdogReadTime = Utils.GetTickCount() + WatchdogCycleTime;
                        // The timer state is the connect counter at start time, so a callback from
                        // an earlier connection can be told apart from one for the current
                        // connection.
                        m_watchdogTimer = new Timer(OnWatchdogCycle, m_connectCounter, (int)WatchdogCycleTime, (int)WatchdogCycleTime);
                    }
                }

                // handle old state.
                else
                {
                    if (m_watchdogTimer != null)
                    {
                        m_watchdogReadPending = false;
                        // The read time is reset to now so no pending read deadline from the old
                        // connection remains.
                        m_watchdogReadTime = Utils.GetTickCount();
                        // The timer is disposed and nulled together, so the null check on the next
                        // Connected transition creates a fresh timer.
                        m_watchdogTimer.Dispose();
                        m_watchdogTimer = null;
                    }
                }

                // The reconnect timer only runs in the states between these two; reaching
                // Connected or Disconnected ends any reconnect attempt.
                if (state == Session.State.Connected || state == Session.State.Disconnected)
                {
                    // Stop reconnecting if the session is connected or we are disconnected
                    if (m_reconnectTimer != null)
                    {
                        // The reconnect timer is disposed inside the same lock that guards its
                        // creation.
                        m_reconnectTimer.Dispose();
                        m_reconnectTimer = null;
                    }
                }

                // clean up transport.
                if (state == Session.State.Disconnected)
                {
                    // The transport session is disposed only on Disconnected; other non-connected
                    // states keep it so a reconnect can reuse it.
                    if (m_session != null)
                    {
                        // The transport session is disposed inside the lock, so no other thread
                        // can use it while it is released.
                        m_session.Dispose();
                        m_session = null;
                    }

                    // Pending publish requests and queued publish data belong to the dropped
                    // transport and are discarded with it.
                    m_publishRequests.Clear();
                    // The publish queue is cleared together with the requests, so no stale data is
                    // delivered after a reconnect.
                    m_publishQueue.Clear();
                    // Marking the publish thread inactive lets a later connect start publishing
                    // again.
                    m_publishThreadActive = false;
                    // Clearing this makes the next successful connect count as a first connect
                    // again.
                    m_connectedOnce = false;
                }

                if (state != Session.State.Connected)
                {
                    // Outside Connected the last known server state is no longer valid, so it is
                    // reset to Unknown.
                    m_lastServerState = ServerState.Unknown;
                }

                // The new state is stored last, so every cleanup above runs while m_state still
                // holds the old state, and all of it happens under m_lock.
                m_state = state;
            }
        }

        /// <summary>
        /// Forms the request header.
        /// </summary>
        /// <param name="settings">The settings.</param>
        protected RequestHeader GetRequestHeader(RequestSettings settings)
        {
            // A null settings argument falls back to the session defaults, so callers may pass
            // null.
            if (settings == null)
            {
                settings = DefaultRequestSettings;
            }

            // The audit entry id is always null in headers built here.
            RequestHeader header = new RequestHeader()
            {
                RequestHandle = settings.RequestId,
                Timestamp = DateTime.UtcNow,
                AuditEntryId = null,
                AuthenticationToken = m_authenticationToken,
                ReturnDiagnostics = (uint)settings.DiagnosticsMasks,
                TimeoutHint = (uint)settings.OperationTimeout
            };

            // A RequestId of zero in the settings means none was given, and a handle is taken from
            // the session's own counter.
            if (header.RequestHandle == 0)
            {
                // The counter is advanced through the shared increment helper rather than with a
                // plain ++.
                int requestId = Utils.IncrementIdentifier(ref m_requestCounter);

                // Generated handles never drop below 1000000, which keeps them apart from small
                // handles a caller passes in settings; on a wrap or a first use the counter jumps
                // to 1000000.
                if (requestId < 1000000)
                {
                    requestId = 1000000;
                    // The counter is stored so the next increment continues from 1000000 rather
                    // than from the low value.
                    m_requestCounter = requestId;
                }

                // A generated handle is always at least 1000000, so it fits in uint without
                // change.
                header.RequestHandle = (uint)requestId;
            }

            // make sure the request timeout is not larger than the secure channel timeout.
            if ((long)header.TimeoutHint > SecureChannelTimeout)
            {
                // After this cap the timeout hint is never larger than the secure channel timeout.
                header.TimeoutHint = (uint)SecureChannelTimeout;
            }

            return header;
        }


        /// <summary>
        /// Generates a discovery url from an endpoint url.
        /// </summary>
        /// <param name="endpointUrl">The endpoint url.</param>
        /// <param name="transportProfileUri">The transport profile uri.</param>
        /// <returns></returns>
        Uri GetDiscoveryUrlFromUrl(Uri endpointUrl, string transportProfileUri)
        {
            // check for well known transports.
            if (!String.IsNullOrEmpty(transportProfileUri))
            {
                // Any transport other than the two SOAP/HTTP profiles uses the endpoint URL itself
                // for discovery.
                if (transportProfileUri != "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml"
                    && transportProfileUri != "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary")
                {
                    // The endpoint URL is returned as it is, with no /discovery suffix.
                    return endpointUrl;
                }
            }

            // check for standard discovery urls.
            UriBuilder discoveryUrl = new UriBuilder(endpointUrl);

            // The scheme is taken from the builder, so it matches the URL that is returned.
            string scheme = discoveryUrl.Scheme;

            // Only http, net.pipe and net.tcp get a discovery suffix; other schemes keep the
            // endpoint path.
            if (scheme == "http" || scheme == "net.pipe" || scheme == "net.tcp")
            {
                // The suffix is appended only once; a URL whose path and query already end with
                // /discovery is left as it is.
                if (!endpointUrl.PathAndQuery.EndsWith("/discovery"))
                {
                    discoveryUrl.Path += "/discovery";
                }
            }

            // When no suffix is added, the returned URI is rebuilt from the endpoint URL with the
            // same parts.
            return discoveryUrl.Uri;
        }

        /// <summary>
        /// Calculates the keep alive and lifetime counts from the requested times.
        /// </summary>
        /// <param name="requestedPublishingInterval">The requested publishing interval.</param>
        /// <param name="requestedMaxKeepAliveTime">The requested max keep alive time.</param>
        /// <param name="requestedLifetime">The requested lifetime.</param>
        /// <param name="requestedMaxKeepAliveCount">The resulting max keep alive count.</param>
        /// <param name="requestedLifetimeCount">The resulting lifetime count.</param>
        void AdjustSubscriptionIntervals(
            double requestedPublishingInterval,
            double requestedMaxKeepAliveTime,
            double requestedLifetime,
            out uint requestedMaxKeepAliveCount,
            out uint requestedLifetimeCount)
        {
            // A zero or negative publishing interval is replaced with 100 ms, which also keeps the
            // divisions below from dividing by zero.
            if (requestedPublishingInterval <= 0)
            {
                requestedPublishingInterval = 100;
            }

            // Counts are whole multiples of the publishing interval, truncated. Example: a
            // keep-alive time of 10000 ms at a 1000 ms interval gives a count of 10; 10500 ms also
            // gives 10.
            requestedMaxKeepAliveCount = (uint)(requestedMaxKeepAliveTime / requestedPublishingInterval);

            // A keep-alive time shorter than one interval still yields a count of 1, never 0.
            if (requestedMaxKeepAliveCount < 1)
            {
                // At least one keep-alive per count is needed, so a zero result is raised to one.
                requestedMaxKeepAliveCount = 1;
            }

            requestedLifetimeCount = (uint)(requestedLifetime / requestedPublishingInterval);

            // The lifetime count is likewise never 0.
            if (requestedLifetimeCount < 1)
            {
                // A lifetime shorter than one interval would give zero, so it is raised to one.
                requestedLifetimeCount = 1;
            }

            // the lifetime count must be at least three times the keep alive count.
            if (requestedLifetimeCount < requestedMaxKeepAliveCount * 3)
            {
                // This runs after the minimum of 1 is applied, so a lifetime count is never below
                // 3.
                requestedLifetimeCount = requestedMaxKeepAliveCount * 3;
            }
        }
        #endregion

        /// <summary>
        /// Logs the endpoints.
        /// </summary>
        void TraceEndpoint(TraceBlock block, EndpointDescription endpoint, string name)
        {
            // The block markers around the endpoint name let the entries of one endpoint be
            // grouped in the data trace.
            TraceClient.Data(block, "--  {0} [", name);
            TraceClient.Data(block, "--    EndpointUrl={0}", endpoint.EndpointUrl);
            TraceClient.Data(block, "--    SecurityLevel={0}", endpoint.SecurityLevel);
            TraceClient.Data(block, "--    SecurityMode={0}", endpoint.SecurityMode);
            TraceClient.Data(block, "--    SecurityPolicyUri={0}", endpoint.SecurityPolicyUri);
            TraceClient.Data(block, "--    TransportProfileUri={0}", endpoint.TransportProfileUri);
            TraceClient.Data(block, "--  ] {0}", name);
        }

        /// <summary>
        /// Sends the connection status update event.
        /// </summary>
        void RaiseConnectionStatusUpdateEvent(ServerConnectionStatus status, StatusCode error)
        {
            // The previous status is read before the overload overwrites ConnectionStatus, so the
            // event carries both values.
            RaiseConnectionStatusUpdateEvent(status, ConnectionStatus, error);
        }

        /// <summary>
        /// Sends the connection status update event.
        /// </summary>
        void RaiseConnectionStatusUpdateEvent(
            ServerConnectionStatus status,
            ServerConnectionStatus previousStatus, 
            StatusCode error)
        {
            // The new status is stored before handlers run, so a handler that reads
            // ConnectionStatus already sees the new value.
            ConnectionStatus = status;
            // The delegate is copied to a local so a handler removed on another thread between the
            // check and the call cannot cause a null call.
            ServerConnectionStatusUpdateEventHandler callback = ConnectionStatusUpdate;

            if (callback != null)
            {
                // Event args are created only when a handler is attached.
                ServerConnectionStatusUpdateEventArgs e = new ServerConnectionStatusUpdateEventArgs(status, previousStatus, error);

                // An exception from a handler is logged and swallowed, so application code cannot
                // break the connection logic that raised the event.
                try
                {
                    TraceClient.ProgramFlow("Calling ConnectionStatusUpdate EventHandler");

                    // The session itself is passed as the sender.
                    callback(this, e);
                }
                catch (Exception ex)
                {
                    // The exception is logged with its details.
                    TraceClient.Error(ex, "Unexpected error raising ConnectionStatusUpdate event.");
                }
            }
        }

        /// <summary>
        /// Update the filterResult to the monitored items.
        /// </summary>
        void UpdateFilterResult(MonitoredItem monitoredItem, ExtensionObject result, DiagnosticInfoCollection diagnosticInfos, IList<string> stringTable)
        {
            // Only event monitored items carry filter results; other monitored items are left
            // untouched.
            EventMonitoredItem item = monitoredItem as EventMonitoredItem;
            if (item != null)
            {
                if (result != null)
                {
                    // A result body of another type yields null here, which clears any earlier
                    // filter errors.
                    item.FilterErrors = result.Body as EventFilterResult;
                }
                else
                {
                    // A missing result clears earlier filter errors instead of keeping stale ones.
                    item.FilterErrors = null;
                }
                // With no filter errors there is nothing to map.
                if (item.FilterErrors != null)
                {
                    // Select clause codes are rebuilt only when both the results and their
                    // diagnostics are present; otherwise the codes stay as the server sent them.
                    if (item.FilterErrors.SelectClauseResults != null && item.FilterErrors.SelectClauseDiagnosticInfos != null)
                    {
                        // The collection is changed in place, so callers holding the same
                        // collection see the rebuilt codes.
                        StatusCodeCollection selectClauseResults = item.FilterErrors.SelectClauseResults;
                        // Results and diagnostic infos are matched by index; the loop runs over
                        // the results count.
                        for (int ii = 0; ii < item.FilterErrors.SelectClauseResults.Count; ii++)
                        {
                            // Each status code is rebuilt with its index into the diagnostics list
                            // and the string table, so the code carries its own diagnostic text.
                            selectClauseResults[ii] = new StatusCode(selectClauseResults[ii], ii, item.FilterErrors.SelectClauseDiagnosticInfos, stringTable);
                        }
                        // do not copy the diagnosticInfos into all the struct. So we save transport bandwidth
                        item.FilterErrors.SelectClauseDiagnosticInfos = null;
                    }
                    // The where clause is handled separately from the select clauses, so either
                    // can be present without the other.
                    if (item.FilterErrors.WhereClauseResult != null)
                    {
                        // The where clause result is changed in place through this reference.
                        ContentFilterResult whereClauseResult = item.FilterErrors.WhereClauseResult;
                        // Element codes are rebuilt only when both element results and element
                        // diagnostics exist.
                        if (whereClauseResult.ElementResults != null && whereClauseResult.ElementDiagnosticInfos != null)
                        {
                            // The loop runs over the element results count and uses each index
                            // into the element diagnostics.
                            for (int ii = 0; ii < whereClauseResult.ElementResults.Count; ii++)
                            {
                                // Each element's status code takes its diagnostics by element
                                // index.
                                whereClauseResult.ElementResults[ii].StatusCode = new StatusCode(whereClauseResult.ElementResults[ii].StatusCode, ii, whereClauseResult.ElementDiagnosticInfos, stringTable);
                                // Operand codes need their own diagnostics list; without it they
                                // keep the server's plain codes.
                                if (whereClauseResult.ElementResults[ii].OperandStatusCodes != null && whereClauseResult.ElementResults[ii].OperandDiagnosticInfos != null)
                                {
                                    for (int jj = 0; jj < whereClauseResult.ElementResults[ii].OperandStatusCodes.Count; jj++)
                                    {
                                        // Operand codes are matched to operand diagnostics by
                                        // operand index within the element, not by element index.
                                        whereClauseResult.ElementResults[ii].OperandStatusCodes[jj] = new StatusCode(whereClauseResult.ElementResults[ii].OperandStatusCodes[jj], jj, whereClauseResult.ElementResults[ii].OperandDiagnosticInfos, stringTable);
                                    }
                                    // do not copy the diagnosticInfos into all the struct. So we save transport bandwidth
                                    whereClauseResult.ElementResults[ii].OperandDiagnosticInfos = null;
                                }
                            }
                            // do not copy the diagnosticInfos into all the struct. So we save transport bandwidth
                            whereClauseResult.ElementDiagnosticInfos = null;
                        }
                    }
                }
            }
        }

        #region SessionAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus request with a session
        /// </summary>
        protected class SessionAsyncResult : AsyncResultBase
        {
            /// <summary>
            /// Constructs a new instance of a SessionAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public SessionAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the session.
            /// </summary>
            /// <value>The session.</value>
            public SessionClient Session { get; set; }

            /// <summary>
            /// Gets or sets the request settings.
            /// </summary>
            /// <value>The request settings.</value>
            public RequestSettings RequestSettings { get; set; }
        }
        #endregion

        #region ConnectAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus connect request.
        /// </summary>
        private class ConnectAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a ConnectAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public ConnectAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the connect counter at the time the request was made.
            /// </summary>
            /// <value>The connect counter.</value>
            public int ConnectCounter { get; set; }

            /// <summary>
            /// Gets or sets the discovery endpoint url.
            /// </summary>
            /// <value>The discovery endpoint url.</value>
            public Uri EndpointUrl { get; set; }

            /// <summary>
            /// Gets or sets the discovery endpoint.
            /// </summary>
            /// <value>The discovery endpoint.</value>
            public EndpointDescription Endpoint { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether to use security for the communication to the server.
            /// </summary>
            /// <value><c>true</c> if [use security]; otherwise, <c>false</c>.</value>
            public bool UseSecurity { get; set; }

            /// <summary>
            /// Gets or sets the transport profile uri.
            /// </summary>
            /// <value>The transport profile uri.</value>
            public string TransportProfileUri { get; set; }

            /// <summary>
            /// gets or sets a value indicating whether to retry the initial connect.
            /// </summary>
            /// <value><c>true</c> if retry initial connect is enabled; otherwise, <c>false</c>.</value>
            public bool RetryInitialConnect { get; set; }

            /// <summary>
            /// Gets or sets the discovery client.
            /// </summary>
            /// <value>The discovery client.</value>
            public DiscoveryClient Discovery { get; set; }

            /// <summary>
            /// Gets or sets the client nonce.
            /// </summary>
            /// <value>The client nonce.</value>
            public byte[] ClientNonce { get; set; }

            /// <summary>
            /// Gets or sets the session id.
            /// </summary>
            /// <value>The session id.</value>
            public NodeId SessionId { get; set; }

            /// <summary>
            /// Gets or sets the authentication token.
            /// </summary>
            /// <value>The authentication token.</value>
            public NodeId AuthenticationToken { get; set; }

            /// <summary>
            /// Gets or sets the revised session timeout.
            /// </summary>
            /// <value>The revised session timeout.</value>
            public double RevisedSessionTimeout { get; set; }

            /// <summary>
            /// Gets or sets the server nonce.
            /// </summary>
            /// <value>The server nonce.</value>
            public byte[] ServerNonce { get; set; }

            /// <summary>
            /// Gets or sets the server certificate.
            /// </summary>
            /// <value>The server certificate.</value>
            public ICertificate ServerCertificate { get; set; }

            /// <summary>
            /// Gets or sets the server certificate chain.
            /// </summary>
            /// <value>The server certificate chain.</value>
            public ICertificate[] ServerCertificateChain { get; set; }

            /// <summary>
            /// Gets or sets the server endpoints.
            /// </summary>
            /// <value>The server endpoints.</value>
            public EndpointDescriptionCollection ServerEndpoints { get; set; }

            /// <summary>
            /// Gets or sets the server software certificates.
            /// </summary>
            /// <value>The server software certificates.</value>
            public SignedSoftwareCertificateCollection ServerSoftwareCertificates { get; set; }

            /// <summary>
            /// Gets or sets the maximum request message size.
            /// </summary>
            /// <value>The maximum request message size.</value>
            public uint MaxRequestMessageSize { get; set; }

            /// <summary>
            /// Gets or sets the subscriptions to transfer to the new session.
            /// </summary>
            /// <value>The subscriptions to transfer to the new session.</value>
            public List<Subscription> Subscriptions { get; set; }
        }
        #endregion

        #region ReconnectAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus reconnect request.
        /// </summary>
        private class ReconnectAsyncResult : ConnectAsyncResult 
        {
            /// <summary>
            /// Constructs a new instance of a ReconnectAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public ReconnectAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the namespace uris.
            /// </summary>
            /// <value>The namespace uris.</value>
            public NamespaceTable NamespaceUris { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the server certificate should be validated.
            /// </summary>
            /// <value><c>true</c> if [server certificate validation is pending]; otherwise, <c>false</c>.</value>
            public bool ServerCertificateUpdateRequired { get; set; }
        }
        #endregion

        #region DisconnectAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus disconnect request.
        /// </summary>
        private class DisconnectAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a <see cref="DisconnectAsyncResult"/> object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public DisconnectAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the connect counter at the time the request was made.
            /// </summary>
            /// <value>The connect counter.</value>
            public int ConnectCounter { get; set; }
        }
        #endregion

        #region CancelAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus cancel request.
        /// </summary>
        private class CancelAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a <see cref="CancelAsyncResult"/> object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public CancelAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the cancel count.
            /// </summary>
            /// <value>The cancel count.</value>
            public uint CancelCount { get; set; }
        }
        #endregion

        #region ReadAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus read request.
        /// </summary>
        private class ReadAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a ReadAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public ReadAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to read.
            /// </summary>
            /// <value>The nodes to read.</value>
            public IList<ReadValueId> NodesToRead { get; set; }

            /// <summary>
            /// Gets or sets the max age.
            /// </summary>
            /// <value>The max age.</value>
            public uint MaxAge { get; set; }

            /// <summary>
            /// Gets or sets the timestamps to return.
            /// </summary>
            /// <value>The timestamps to return.</value>
            public TimestampsToReturn TimestampsToReturn { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to read.
            /// </summary>
            /// <value>The current nodes to read.</value>
            public ReadValueIdCollection CurrentNodesToRead { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<DataValue> Results { get; set; }
        }
        #endregion

        #region WriteAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus write request.
        /// </summary>
        private class WriteAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a WriteAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public WriteAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to write.
            /// </summary>
            /// <value>The nodes to write.</value>
            public IList<WriteValue> NodesToWrite { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to write.
            /// </summary>
            /// <value>The current nodes to write.</value>
            public WriteValueCollection CurrentNodesToWrite { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<StatusCode> Results { get; set; }
        }
        #endregion

        #region ChangeUserAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus ChangeUser request.
        /// </summary>
        private class ChangeUserAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a ChangeUserAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public ChangeUserAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the user identity.
            /// </summary>
            /// <value>The user identity.</value>
            public UserIdentity UserIdentity { get; set; }

            /// <summary>
            /// Gets or sets the server nonce.
            /// </summary>
            /// <value>The server nonce.</value>
            public byte[] ServerNonce { get; set; }
        }
        #endregion

        #region BrowseAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus browse request.
        /// </summary>
        private class BrowseAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a BrowseAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public BrowseAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to browse.
            /// </summary>
            /// <value>The nodes to browse.</value>
            public BrowseDescriptionCollection NodesToBrowse { get; set; }

            /// <summary>
            /// Gets or sets the continuation points.
            /// </summary>
            /// <value>The continuation points.</value>
            public ByteStringCollection ContinuationPoints { get; set; }

            /// <summary>
            /// Gets or sets the continuation point.
            /// </summary>
            /// <value>The continuation point.</value>
            public byte[] ContinuationPoint { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<ReferenceDescription> Results { get; set; }
        }
        #endregion

        #region BrowseListAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus browse list request.
        /// </summary>
        private class BrowseListAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a BrowseListAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public BrowseListAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the view.
            /// </summary>
            /// <value>The view.</value>
            public ViewDescription View { get; set; }

            /// <summary>
            /// Gets or sets the nodes to browse.
            /// </summary>
            /// <value>The nodes to browse.</value>
            public List<BrowseDescription> NodesToBrowse { get; set; }

            /// <summary>
            /// Gets or sets the maximum references per browse.
            /// </summary>
            /// <value>The maximum references per browse.</value>
            public uint MaxReferencesPerBrowse { get; set; }

            /// <summary>
            /// Gets or sets the max browses per request.
            /// </summary>
            /// <value>The max browses per request.</value>
            public int MaxBrowsesPerRequest { get; set; }

            /// <summary>
            /// Gets or sets the index of the first node being browsed.
            /// </summary>
            /// <value>The index of the first node browsed.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the nodes to re-browse.
            /// </summary>
            /// <value>The nodes to re-browse.</value>
            public BrowseDescriptionCollection NodesToReBrowse { get; set; }

            /// <summary>
            /// Gets the index to use for the nodes to re-browse.
            /// </summary>
            /// <value>The nodes to re-browse index.</value>
            public List<int> NodesToReBrowseIndex { get; set; }

            /// <summary>
            /// Gets the nodes currently being browsed.
            /// </summary>
            /// <value>The nodes currently being browsed.</value>
            public BrowseDescriptionCollection CurrentNodesToBrowse { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to browse index.
            /// </summary>
            /// <value>The current nodes to browse index.</value>
            public List<int> CurrentNodesToBrowseIndex { get; set; }

            /// <summary>
            /// Gets or sets the continuation points.
            /// </summary>
            /// <value>The continuation points.</value>
            public ByteStringCollection ContinuationPoints { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<List<ReferenceDescription>> References { get; set; }
        }
        #endregion

        #region TranslateBrowsePathAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus translate browse paths.
        /// </summary>
        private class TranslateBrowsePathAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a TranslateBrowsePathAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public TranslateBrowsePathAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets paths to translate.
            /// </summary>
            /// <value>The paths to translate.</value>
            public List<BrowsePath> PathsToTranslate { get; set; }

            /// <summary>
            /// Gets or sets the current paths to translate.
            /// </summary>
            /// <value>The current paths to translate.</value>
            public BrowsePathCollection CurrentPathsToTranslate { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<BrowsePathResult> Results { get; set; }
        }
        #endregion

        #region CallListAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus call request.
        /// </summary>
        private class CallListAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a CallListAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public CallListAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the methods to call.
            /// </summary>
            /// <value>The methods to call.</value>
            public IList<CallMethodRequest> MethodsToCall { get; set; }

            /// <summary>
            /// Gets or sets methods currently being called.
            /// </summary>
            /// <value>The methods currently being called.</value>
            public CallMethodRequestCollection CurrentMethodsToCall { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<CallMethodResult> Results { get; set; }
        }
        #endregion

        #region HistoryReadDataAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus read history value request.
        /// </summary>
        private class HistoryReadDataAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a HistoryReadDataAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public HistoryReadDataAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the timestamps to return.
            /// </summary>
            /// <value>The timestamps to return.</value>
            public TimestampsToReturn TimestampsToReturn { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether ReleaseContinuationPoints property is set.
            /// </summary>
            /// <value>
            /// 	<c>true</c> if release continuation points; otherwise, <c>false</c>.
            /// </value>
            public bool ReleaseContinuationPoints { get; set; }

            /// <summary>
            /// Gets or sets the details.
            /// </summary>
            /// <value>The details.</value>
            public HistoryReadDetails Details { get; set; }

            /// <summary>
            /// Gets or sets the nodes to read.
            /// </summary>
            /// <value>The nodes to read.</value>
            public IList<HistoryReadValueId> NodesToRead { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to read.
            /// </summary>
            /// <value>The current nodes to read.</value>
            public HistoryReadValueIdCollection CurrentNodesToRead { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<HistoryDataReadResult> Results { get; set; }
        }
        #endregion

        #region HistoryUpdateDataAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus write history value request.
        /// </summary>
        private class HistoryUpdateDataAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a HistoryUpdateDataAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public HistoryUpdateDataAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to update.
            /// </summary>
            /// <value>The nodes to update.</value>
            public IList<ExtensionObject> NodesToUpdate { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to read.
            /// </summary>
            /// <value>The current nodes to read.</value>
            public ExtensionObjectCollection CurrentNodesToUpdate { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<HistoryDataUpdateResult> Results { get; set; }
        }
        #endregion

        #region HistoryReadEventAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus history read events request.
        /// </summary>
        private class HistoryReadEventAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a HistoryReadEventAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public HistoryReadEventAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets a value indicating whether ReleaseContinuationPoints property is set.
            /// </summary>
            /// <value>
            /// 	<c>true</c> if release continuation points; otherwise, <c>false</c>.
            /// </value>
            public bool ReleaseContinuationPoints { get; set; }

            /// <summary>
            /// Gets or sets the details.
            /// </summary>
            /// <value>The details.</value>
            public ReadEventDetails Details { get; set; }

            /// <summary>
            /// Gets or sets the nodes to read.
            /// </summary>
            /// <value>The nodes to read.</value>
            public IList<HistoryReadValueId> NodesToRead { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to read.
            /// </summary>
            /// <value>The current nodes to read.</value>
            public HistoryReadValueIdCollection CurrentNodesToRead { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<HistoryEventReadResult> Results { get; set; }
        }
        #endregion

        #region HistoryUpdateEventAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus write history event request.
        /// </summary>
        private class HistoryUpdateEventAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a HistoryUpdateEventAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public HistoryUpdateEventAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to update.
            /// </summary>
            /// <value>The nodes to update.</value>
            public IList<ExtensionObject> NodesToUpdate { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to update.
            /// </summary>
            /// <value>The current nodes to update.</value>
            public ExtensionObjectCollection CurrentNodesToUpdate { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<HistoryEventUpdateResult> Results { get; set; }
        }
        #endregion

        #region AddNodesAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus add nodes request.
        /// </summary>
        private class AddNodesAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a AddNodesAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public AddNodesAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to add.
            /// </summary>
            /// <value>The nodes to add.</value>
            public IList<AddNodesItem> NodesToAdd { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to add.
            /// </summary>
            /// <value>The current nodes to add.</value>
            public AddNodesItemCollection CurrentNodesToAdd { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<AddNodesResult> Results { get; set; }
        }
        #endregion

        #region AddReferencesAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus add references request.
        /// </summary>
        private class AddReferencesAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a AddReferencesAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public AddReferencesAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the references to add.
            /// </summary>
            /// <value>The references to add.</value>
            public IList<AddReferencesItem> ReferencesToAdd { get; set; }

            /// <summary>
            /// Gets or sets the current references to add.
            /// </summary>
            /// <value>The current references to add.</value>
            public AddReferencesItemCollection CurrentReferencesToAdd { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<StatusCode> Results { get; set; }
        }
        #endregion

        #region DeleteNodesAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus delete nodes request.
        /// </summary>
        private class DeleteNodesAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a DeleteNodesAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public DeleteNodesAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to delete.
            /// </summary>
            /// <value>The nodes to delete.</value>
            public IList<DeleteNodesItem> NodesToDelete { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to delete.
            /// </summary>
            /// <value>The current nodes to delete.</value>
            public DeleteNodesItemCollection CurrentNodesToDelete { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<StatusCode> Results { get; set; }
        }
        #endregion

        #region DeleteReferencesAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus delete references request.
        /// </summary>
        private class DeleteReferencesAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a DeleteReferencesAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public DeleteReferencesAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the references to delete.
            /// </summary>
            /// <value>The references to delete.</value>
            public IList<DeleteReferencesItem> ReferencesToDelete { get; set; }

            /// <summary>
            /// Gets or sets the current references to delete.
            /// </summary>
            /// <value>The current references to delete.</value>
            public DeleteReferencesItemCollection CurrentReferencesToDelete { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<StatusCode> Results { get; set; }
        }
        #endregion

        #region RegisterNodesAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus register nodes request.
        /// </summary>
        private class RegisterNodesAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a RegisterNodesAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public RegisterNodesAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to register.
            /// </summary>
            /// <value>The nodes to register.</value>
            public IList<NodeId> NodesToRegister { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to add.
            /// </summary>
            /// <value>The current nodes to add.</value>
            public NodeIdCollection CurrentNodesToAdd { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<NodeId> Results { get; set; }
        }
        #endregion

        #region UnregisterNodesAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus unregister nodes request.
        /// </summary>
        private class UnregisterNodesAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a UnregisterNodesAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public UnregisterNodesAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the nodes to unregister.
            /// </summary>
            /// <value>The nodes to unregister.</value>
            public IList<NodeId> NodesToUnregister { get; set; }

            /// <summary>
            /// Gets or sets the current nodes to unregister.
            /// </summary>
            /// <value>The current nodes to unregister.</value>
            public NodeIdCollection CurrentNodesToUnregister { get; set; }

            /// <summary>
            /// Gets or sets the current index.
            /// </summary>
            /// <value>The current index.</value>
            public int CurrentIndex { get; set; }

            /// <summary>
            /// Gets or sets the results.
            /// </summary>
            /// <value>The results.</value>
            public List<StatusCode> Results { get; set; }
        }
        #endregion

        #region ReactivateAsyncResult Class
        /// <summary>
        /// An object that describes an asynchronus reactivate request.
        /// </summary>
        private class ReactivateAsyncResult : SessionAsyncResult
        {
            /// <summary>
            /// Constructs a new instance of a ReactivateAsyncResult object
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="userData">The user data.</param>
            /// <param name="timeout">The timeout.</param>
            public ReactivateAsyncResult(AsyncCallback callback, object userData, int timeout)
                : base(callback, userData, timeout)
            {
            }

            /// <summary>
            /// Gets or sets the connect counter.
            /// </summary>
            /// <value>The connect counter.</value>
            public int ConnectCounter { get; set; }

            /// <summary>
            /// Gets or sets the endpoint description.
            /// </summary>
            /// <value>The endpoint.</value>
            public EndpointDescription Endpoint { get; set; }

            /// <summary>
            /// Gets or sets the session id.
            /// </summary>
            /// <value>The session id.</value>
            public NodeId SessionId { get; set; }

            /// <summary>
            /// Gets or sets the authentication token.
            /// </summary>
            /// <value>The authentication token.</value>
            public NodeId AuthenticationToken { get; set; }

            /// <summary>
            /// Gets or sets the server nonce.
            /// </summary>
            /// <value>The server nonce.</value>
            public byte[] ServerNonce { get; set; }

            /// <summary>
            /// Gets or sets the server certificate.
            /// </summary>
            /// <value>The server certificate.</value>
            public ICertificate ServerCertificate { get; set; }

            /// <summary>
            /// Gets or sets the server certificate chain.
            /// </summary>
            /// <value>The server certificate chain.</value>
            public ICertificate[] ServerCertificateChain { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [server certificate update reqired].
            /// </summary>
            /// <value>
            ///   <c>true</c> if [server certificate update reqired]; otherwise, <c>false</c>.
            /// </value>
            public bool ServerCertificateUpdateReqired { get; set; }
        }
        #endregion

    }
}
