/*
 * Runs the client's asynchronous connect chain and its disconnect path. GetEndpoints completion
 * picks and checks an endpoint, creates a SessionClient and starts CreateSession. CreateSession
 * completion checks the server certificate and signature, builds the client signature and identity
 * token, and starts ActivateSession. Activation completion copies the results from the shared
 * ConnectAsyncResult into the session's fields under m_lock, moves to Connected and reads the
 * namespace and server arrays, whose completion marks the connection Connected. Each stage
 * re-checks m_state, IsCompleted and ConnectCounter against m_connectCounter, and on failure lets
 * ReconnectRequired choose between Fault and BeginReconnectCycle.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public partial class Session : IDisposable, IMapperContext
    {
        #region Private Handler
        // Method called when a GetEndpoints request has returned the Endpoints of the server.
        private void OnGetEndpointsComplete(IAsyncResult result)
        {
            // The IncludeProgramFlow check keeps the entry trace call from running when
            // program-flow tracing is off; every handler here uses the same guard for its entry
            // and exit traces.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnGetEndpointsComplete");
            }

            // The cast sits before the try, so if AsyncState is not a ConnectAsyncResult, the
            // InvalidCastException leaves this callback without reaching the fault and reconnect
            // handling below.
            ConnectAsyncResult connectResult = (ConnectAsyncResult)result.AsyncState;

            try
            {
                EndpointDescriptionCollection endpoints;
                // With no discovery client this returns without ending the call and without
                // faulting or completing connectResult; only the finally trace runs.
                if (connectResult.Discovery == null)
                {
                    return;
                }

                // Read the result from giving asynchronous methods
                connectResult.Discovery.EndGetEndpoints(result, out endpoints);

                // Check if the session is still connecting
                if ((m_state != State.Connecting && m_state != State.Reconnecting) || connectResult.IsCompleted || connectResult.ConnectCounter < m_connectCounter)
                {
                    // The abandoned exception goes to the catch below. A superseded attempt (lower
                    // ConnectCounter) is faulted there at once, while an attempt that is merely no
                    // longer in Connecting or Reconnecting state still passes through
                    // ReconnectRequired.
                    throw new StatusException(StatusCodes.BadOperationAbandoned);
                }

                //Close down the connection to the discovery server
                connectResult.Discovery.Close();
                // Setting Discovery to null after disposing it keeps ReconnectRequired, which
                // disposes any Discovery it still finds on the result, from disposing the same
                // client a second time.
                connectResult.Discovery.Dispose();
                connectResult.Discovery = null;

                //Pick the endpoint to use according to the Security Mode
                EndpointDescription endpoint = null;
                if (connectResult.Endpoint == null)
                {
                    // With no endpoint given, the endpoint is chosen from the returned list by
                    // URL, security wish and transport profile, and the two checks below make sure
                    // the chosen security mode matches what was asked for.
                    endpoint = Discovery.SelectEndpoint(Application, connectResult.EndpointUrl, connectResult.UseSecurity, connectResult.TransportProfileUri, endpoints);

                    // For example, UseSecurity true with a chosen endpoint of mode None raises
                    // BadSecurityChecksFailed, a code that StopReconnectOnException treats as
                    // final when AutomaticReconnect is on.
                    if (connectResult.UseSecurity && endpoint.SecurityMode == MessageSecurityMode.None)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Security was requested but the server does not have any secure endpoints.");
                    }
                    else if (!connectResult.UseSecurity && endpoint.SecurityMode != MessageSecurityMode.None)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Security was NOT requested but the server does not have any endpoints without security.");
                    }

                }
                else
                {
                    // A given endpoint is matched against the freshly returned list, and the match
                    // replaces connectResult.Endpoint at the assignment below, so its server
                    // certificate comes from this discovery.
                    endpoint = Discovery.SelectEndpoint(Application, connectResult.Endpoint, endpoints);
                    if (endpoint == null)
                    {
                        throw new StatusException(StatusCodes.BadConfigurationError, "Endpoint could not be found");
                    }
                }

                // Load the certificate of the selected endpoint.
                ICertificate certificate = SecurityUtils.LoadCertificate(endpoint.ServerCertificate, true);
                // A 32-byte nonce is sent in CreateSession and kept on connectResult, because the
                // server signature is later checked over the client certificate bytes followed by
                // this nonce.
                byte[] clientNonce = SecurityUtils.GetNonce(32);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    TraceBlock block = TraceBase<TraceClientModuleInfo>.StartDataBlock();

                    TraceEndpoint(block, endpoint, "Endpoint");

                    TraceBase<TraceClientModuleInfo>.EndDataBlock(block);
                }

                // Supply the rest to the ConnectResult
                connectResult.ServerCertificate = certificate;
                connectResult.ClientNonce = clientNonce;
                connectResult.Endpoint = endpoint;

                // Certificate validation is considered only for a secured endpoint or a user-name
                // identity. For example, mode None with a user-name identity, a null server
                // certificate and AllowInsecureCredentials true skips validation, while the same
                // case with AllowInsecureCredentials false and no InsecureCredentials validates
                // the null certificate.
                if (endpoint.SecurityMode != MessageSecurityMode.None || (UserIdentity != null && UserIdentity.IdentityType == UserIdentityType.UserName))
                {
                    if (connectResult.ServerCertificate != null || (AllowInsecureCredentials == false && InsecureCredentials == null))
                    {
                        // validate the certificate
                        ValidateCertificate(connectResult.ServerCertificate, connectResult.ServerCertificateChain,
                            endpoint.Server.ApplicationUri ?? "", connectResult.EndpointUrl.ToString(),
                            endpoint.SecurityMode != MessageSecurityMode.None);
                    }
                }

                // save the endpoint if it was not discovered yet
                EndpointDescription = endpoint;

                // Get the certificate bytes for the session creation call

                byte[] clientCertificateBytes = null;
                // The raw client certificate is sent in CreateSession. It stays null when the
                // application has no certificate, and then the server-signature check in
                // OnCreateSessionComplete is skipped as well.
                if (Application.ApplicationCertificate != null)
                {
                    clientCertificateBytes = Application.ApplicationCertificate.GetRawData(false);
                }


                // let the application update the selected endpoint
                bool useDnsNameAndPortFromDiscoveryUrl = UseDnsNameAndPortFromDiscoveryUrl;
                // Listeners of UpdateEndpoint see the connect URL, the chosen endpoint and the
                // full list, and can replace the endpoint, cancel the connect, or change whether
                // host and port are rewritten.
                if (this.UpdateEndpoint != null)
                {
                    UpdateEndpointEventArgs args = new UpdateEndpointEventArgs(
                        connectResult.EndpointUrl,
                        endpoint,
                        endpoints);

                    // An exception thrown by a listener is only logged, so the connect goes on
                    // with whatever the args hold after the call.
                    try
                    {
                        // notify listeners registered to event
                        TraceBase<TraceClientModuleInfo>.ProgramFlow("Calling UpdateEndpoint EventHandler");
                        this.UpdateEndpoint(this, args);
                    }
                    catch (Exception e)
                    {
                        TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error raising UpdateEndpoint event.");
                    }

                    // A null SelectedEndpoint faults the connect with BadOperationAbandoned and
                    // returns without any reconnect. By this point EndpointDescription has already
                    // been set to the endpoint chosen before the event.
                    if (args.SelectedEndpoint == null)
                    {
                        // operation was cancelled by the listeners
                        connectResult.Fault(new StatusCode(StatusCodes.BadOperationAbandoned, "Connect cancelled by application."));
                        return;
                    }

                    useDnsNameAndPortFromDiscoveryUrl = args.UseDnsNameAndPortFromDiscoveryUrl;
                    // The listener's choice replaces the local endpoint and EndpointDescription,
                    // but connectResult.Endpoint keeps the endpoint chosen before the event, and
                    // that is the one later passed to GetUserIdentityToken.
                    EndpointDescription = endpoint = args.SelectedEndpoint;

                    if (TraceBase<TraceClientModuleInfo>.IncludeData)
                    {
                        TraceBlock block = TraceBase<TraceClientModuleInfo>.StartDataBlock();

                        TraceBase<TraceClientModuleInfo>.Data(block, "UpdateEndpoint result:");
                        TraceEndpoint(block, args.SelectedEndpoint, "SelectedEndpoint");
                        TraceBase<TraceClientModuleInfo>.Data(block, "--  UseDnsNameAndPortFromDiscoveryUrl={0}", args.UseDnsNameAndPortFromDiscoveryUrl);

                        TraceBase<TraceClientModuleInfo>.EndDataBlock(block);
                    }
                }

                // Update the Endpoint url, because the server returned other DNS-name (only the DnsName-portion, not the first part of the scheme!).
                if (useDnsNameAndPortFromDiscoveryUrl)
                {
                    // Host and port come from the URL the caller connected to, while scheme and
                    // path stay as the server returned them. For example, a server endpoint on
                    // port 4840 reached through port 48010 is rewritten to use 48010.
                    System.UriBuilder builder = new UriBuilder(endpoint.EndpointUrl);
                    // The warning is written only when the host differs, ignoring case; the port
                    // is replaced either way without any log line.
                    if (String.Compare(connectResult.EndpointUrl.DnsSafeHost, builder.Host, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        TraceBase<TraceStackModuleInfo>.Warning("Server returned URLs with the Domain='{0}'. Replacing with Domain={1}", builder.Host, connectResult.EndpointUrl.DnsSafeHost);
                    }
                    builder.Host = connectResult.EndpointUrl.DnsSafeHost;
                    builder.Port = connectResult.EndpointUrl.Port;
                    endpoint.EndpointUrl = builder.ToString();
                }

                // The new client is stored on connectResult.Session right away, so that later
                // stages can use it and ReconnectRequired can dispose it when it decides not to
                // retry.
                SessionClient session = connectResult.Session = SessionClient.Create(
                    Application,
                    endpoint,
                    GetEndpointConfiguration(connectResult.RequestSettings),
                    m_threadPool);

                // Validate the License
                var appDescr = GetApplicationDescription();
                // A failure here that is an ApplicationLicenseException makes ReconnectRequired
                // refuse any retry. CreateSession is then sent with SessionTimeout, or 300000 ms
                // when SessionTimeout is 0, and the MaxMessageSize of the new client's endpoint
                // configuration.
                ApplicationLicenseManager.CheckProductUri(appDescr);

                //Create a new session at the server
                session.BeginCreateSession(
                    GetRequestHeader(connectResult.RequestSettings),
                    appDescr,
                    endpoint.Server.ApplicationUri,
                    endpoint.EndpointUrl,
                    SessionName,
                    connectResult.ClientNonce,
                    clientCertificateBytes,
                    SessionTimeout != 0 ? (double)SessionTimeout : (double)300000,
                    (uint)session.EndpointConfiguration.MaxMessageSize,
                    OnCreateSessionComplete,
                    connectResult);
            }
            catch (Exception exception)
            {
                // A lower counter means a newer connect attempt has begun. The stale attempt is
                // faulted at once without tracing, clearing or reconnecting, so it cannot disturb
                // the newer one.
                if (connectResult.ConnectCounter < m_connectCounter)
                {
                    connectResult.Fault(exception);
                    return;
                }

                TraceBase<TraceClientModuleInfo>.Error(exception, "Error during OnGetEndpointsComplete.");

                // m_currentReconnectRequest is cleared under m_lock, and only when it still points
                // at this attempt; BeginDisconnect reads the same field under the same lock.
                lock (m_lock)
                {
                    if (m_currentReconnectRequest == connectResult)
                    {
                        m_currentReconnectRequest = null;
                    }
                }

                // Check if reconnect is required
                if (!ReconnectRequired(exception, connectResult))
                {
                    // Session cannot recover so go to disconnected state
                    connectResult.Fault(exception);
                    return;
                }

                // The attempt is completed before the reconnect cycle begins. False is passed
                // here, while the activation handler passes true only after setting
                // ServerCertificateUpdateRequired.
                connectResult.OperationCompleted();
                BeginReconnectCycle(connectResult, false);
                return;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnGetEndpointsComplete");
                }
            }
        }

        // Method called when a new session has been created by the server.
        private void OnCreateSessionComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnCreateSessionComplete");
            }

            ConnectAsyncResult connectResult = (ConnectAsyncResult)result.AsyncState;
            // The token is declared outside the inner try so that the catch can tell whether the
            // server has already created a session: a non-null token means one exists and must be
            // closed.
            NodeId authenticationToken = null;

            try
            {
                NodeId sessionId;
                double revisedSessionTimeout;
                byte[] serverNonce;
                byte[] serverCertificateBytes;
                EndpointDescriptionCollection serverEndpoints;
                SignedSoftwareCertificateCollection serverSoftwareCertificates;
                SignatureData serverSignature;
                uint maxRequestMessageSize;

                // The inner try holds all the work and the error handling, and the outer try
                // exists only for the exit trace in finally.
                try
                {
                    // Read the result from giving asynchronous methods
                    connectResult.Session.EndCreateSession(
                        result,
                        out sessionId,
                        out authenticationToken,
                        out revisedSessionTimeout,
                        out serverNonce,
                        out serverCertificateBytes,
                        out serverEndpoints,
                        out serverSoftwareCertificates,
                        out serverSignature,
                        out maxRequestMessageSize);

                    // Check if the session is still connecting
                    if ((m_state != State.Connecting && m_state != State.Reconnecting) || connectResult.IsCompleted || connectResult.ConnectCounter < m_connectCounter)
                    {
                        // This throw comes after EndCreateSession has set authenticationToken, so
                        // the catch also closes the session the server has just created.
                        throw new StatusException(StatusCodes.BadOperationAbandoned);
                    }

                    // Apply results
                    connectResult.SessionId = sessionId;
                    connectResult.AuthenticationToken = authenticationToken;
                    connectResult.RevisedSessionTimeout = revisedSessionTimeout;
                    connectResult.ServerNonce = serverNonce;
                    connectResult.ServerEndpoints = serverEndpoints;
                    connectResult.ServerSoftwareCertificates = serverSoftwareCertificates;
                    connectResult.MaxRequestMessageSize = maxRequestMessageSize;

                    // The policy is read from the SessionClient's endpoint description, which is
                    // the endpoint that was possibly rewritten in OnGetEndpointsComplete.
                    string securityPolicyUri = connectResult.Session.EndpointDescription.SecurityPolicyUri;
                    // The certificate in the CreateSession response is compared by thumbprint with
                    // the endpoint's certificate, but only for a non-None policy and when both
                    // byte strings are non-null.
                    if (securityPolicyUri != SecurityPolicies.None && !ByteString.IsNull(connectResult.Session.EndpointDescription.ServerCertificate) && !ByteString.IsNull(serverCertificateBytes))
                    {
                        // validate server certificate
                        ICertificate ServerCertificate = SecurityUtils.LoadCertificate(serverCertificateBytes, false);

                        ICertificate TempServerCertificate = SecurityUtils.LoadCertificate(connectResult.Session.EndpointDescription.ServerCertificate, false);

                        // A mismatch raises BadCertificateInvalid, which StopReconnectOnException
                        // treats as final when AutomaticReconnect is on.
                        if (ServerCertificate.Thumbprint != TempServerCertificate.Thumbprint)
                        {
                            throw new StatusException(StatusCodes.BadCertificateInvalid, "The certificate returned in the CreateSession response does not match the certificate used to create the secure channel.");
                        }
                    }

                    // Verify the server signature.
                    if (Application.ApplicationCertificate != null)
                    {
                        // The server must have signed the client certificate bytes followed by
                        // ClientNonce. The check needs an application certificate, a loaded server
                        // certificate and a non-None policy, and is skipped when any of them is
                        // missing.
                        if (connectResult.ServerCertificate != null && securityPolicyUri != SecurityPolicies.None)
                        {
                            byte[] dataToVerify = SecurityUtils.Concat(Application.ApplicationCertificate.GetRawData(false), connectResult.ClientNonce);

                            if (!SecurityUtils.Verify(Application.SecurityProvider, securityPolicyUri, connectResult.ServerCertificate, dataToVerify, serverSignature))
                            {
                                throw new StatusException(StatusCodes.BadApplicationSignatureInvalid, "Server did not provide a correct signature for the nonce data provided by the client.");
                            }
                        }
                    }


                    // create the client signature.
                    SignatureData clientSignature = null;
                    UserIdentityToken identityToken = null;
                    SignatureData tokenPolicy = null;

                    // Signature and identity token are built under m_lock, and the token is read
                    // from this.UserIdentity at that moment.
                    lock (m_lock)
                    {
                        clientSignature = GetClientSignature(securityPolicyUri, connectResult.ServerCertificate, serverNonce);
                        // The token uses the server nonce from CreateSession and
                        // connectResult.Endpoint. Its tokenPolicy out value is sent as the user
                        // token signature argument of ActivateSession.
                        identityToken = GetUserIdentityToken(this.UserIdentity, connectResult.Endpoint, connectResult.ServerCertificate, serverNonce, out tokenPolicy);
                    }

                    // Activate the session
                    RequestHeader requestHeader = GetRequestHeader(connectResult.RequestSettings);
                    // The token from CreateSession goes only on this request header;
                    // m_authenticationToken is not set until activation succeeds.
                    requestHeader.AuthenticationToken = authenticationToken;

                    //Activate the session to the server
                    connectResult.Session.BeginActivateSession(
                        requestHeader,
                        clientSignature,
                        new SignedSoftwareCertificateCollection(),
                        PreferredLocales != null ? new StringCollection(PreferredLocales) : new StringCollection(),
                        new ExtensionObject(identityToken),
                        tokenPolicy,
                        OnActivateSessionComplete,
                        connectResult);
                }
                catch (Exception exception)
                {
                    // As in OnGetEndpointsComplete, an attempt superseded by a newer connect is
                    // faulted without closing its server session or starting a reconnect.
                    if (connectResult.ConnectCounter < m_connectCounter)
                    {
                        connectResult.Fault(exception);
                        return;
                    }

                    TraceBase<TraceClientModuleInfo>.Error(exception, "Error during OnCreateSessionComplete.");

                    // try to close the current session if it was created
                    if (authenticationToken != null)
                    {
                        // The failed session is closed on the server with its token, and both the
                        // connectResult copies and the session fields of token and nonce are
                        // cleared.
                        CloseSessionOnFailedActivate(connectResult.Session, authenticationToken);

                        m_authenticationToken = connectResult.AuthenticationToken = null;
                        m_serverNonce = connectResult.ServerNonce = null;
                    }

                    lock (m_lock)
                    {
                        if (m_currentReconnectRequest == connectResult)
                        {
                            m_currentReconnectRequest = null;
                        }
                    }

                    // Check if reconnect is required
                    if (!ReconnectRequired(exception, connectResult))
                    {
                        // Session cannot recover so go to disconnected state
                        connectResult.Fault(exception);
                        return;
                    }

                    connectResult.OperationCompleted();
                    BeginReconnectCycle(connectResult, false);
                    return;
                }
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnCreateSessionComplete");
                }
            }
        }

        // Method called when a new session has been activated by the server.
        private void OnActivateSessionComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnActivateSessionComplete");
            }

            ConnectAsyncResult connectResult = (ConnectAsyncResult)result.AsyncState;
            // isError stays true until EndActivateSession has returned and the state check has
            // passed. The catch closes the server session only while it is true, so a failure in
            // the later steps leaves the activated session open.
            bool isError = true;

            try
            {
                // Read the result from giving asynchronous methods
                byte[] serverNonce;
                StatusCodeCollection results;
                DiagnosticInfoCollection diagnosticInfos;

                try
                {
                    // Read the result from the giving async method
                    connectResult.Session.EndActivateSession(result, out serverNonce, out results, out diagnosticInfos);

                    // Check if the session is still connecting
                    if ((m_state != State.Connecting && m_state != State.Reconnecting) || connectResult.IsCompleted || connectResult.ConnectCounter < m_connectCounter)
                    {
                        throw new StatusException(StatusCodes.BadOperationAbandoned);
                    }

                    isError = false;
                    // Once set, m_connectedOnce makes ReconnectRequired follow AutomaticReconnect
                    // instead of RetryInitialConnect for every later failure.
                    m_connectedOnce = true;
                    // Apply results
                    connectResult.ServerNonce = serverNonce;

                    // Store result in the __session
                    bool isConnected = false;

                    // All connection fields are copied together under m_lock, so that code holding
                    // the lock never sees a mix of the old and new sessions.
                    lock (m_lock)
                    {
                        // With a null SessionId nothing is copied and the state stays unchanged,
                        // yet the namespace read below is still started.
                        isConnected = !NodeId.IsNull(connectResult.SessionId);
                        if (isConnected)
                        {
                            m_authenticationToken = connectResult.AuthenticationToken;
                            m_sessionId = connectResult.SessionId;
                            m_revisedSessionTimeout = connectResult.RevisedSessionTimeout;
                            m_serverNonce = connectResult.ServerNonce;
                            m_serverCertificate = connectResult.ServerCertificate;
                            m_serverCertificateChain = connectResult.ServerCertificateChain;
                            m_serverEndpoints = connectResult.ServerEndpoints;
                            m_serverSoftwareCertificates = connectResult.ServerSoftwareCertificates;
                            m_maxRequestMessageSize = connectResult.MaxRequestMessageSize;
                            m_session = connectResult.Session;

                            if (TraceBase<TraceClientModuleInfo>.IncludeData)
                            {
                                TraceBlock block = TraceBase<TraceClientModuleInfo>.StartDataBlock();

                                TraceBase<TraceClientModuleInfo>.Data(block, "-- Session.Connected {");
                                TraceBase<TraceClientModuleInfo>.Data(block, "--    SessionId={0}", m_sessionId);
                                TraceBase<TraceClientModuleInfo>.Data(block, "--    AuthenticationToken={0}", m_authenticationToken);
                                TraceBase<TraceClientModuleInfo>.Data(block, "--    ServerNonce={0}", m_serverNonce);
                                TraceBase<TraceClientModuleInfo>.Data(block, "--    ServerCertificate={0}", m_serverCertificate);
                                TraceBase<TraceClientModuleInfo>.Data(block, "-- } Session.Connected");

                                TraceBase<TraceClientModuleInfo>.EndDataBlock(block);
                            }
                        }
                    }

                    if (isConnected)
                    {
                        // The state change is made outside m_lock, after the fields have been
                        // stored.
                        ChangeSessionState(State.Connected);
                    }

                    // query the namespace array.
                    ReadValueIdCollection nodesToRead = new ReadValueIdCollection();
                    // The order matters: OnReadNamespaceArrayComplete takes index 0 as the
                    // namespace array and index 1 as the server array.
                    nodesToRead.Add(new ReadValueId() { NodeId = VariableIds.Server_NamespaceArray, AttributeId = Attributes.Value });
                    nodesToRead.Add(new ReadValueId() { NodeId = VariableIds.Server_ServerArray, AttributeId = Attributes.Value });

                    // connectResult rides along as async state, and it is completed in the finally
                    // block of OnReadNamespaceArrayComplete, not here.
                    BeginRead(nodesToRead, 0, TimestampsToReturn.Neither, null, OnReadNamespaceArrayComplete, connectResult);
                }
                catch (Exception exception)
                {
                    if (connectResult.ConnectCounter < m_connectCounter)
                    {
                        connectResult.Fault(exception);
                        return;
                    }

                    TraceBase<TraceClientModuleInfo>.Error(exception, "Error during OnActivateSessionComplete.");

                    // try to close the current session if it was created
                    if (isError)
                    {
                        // The close is sent with the token that CreateSession put on
                        // connectResult, and that token is then cleared together with the nonce.
                        CloseSessionOnFailedActivate(connectResult.Session, connectResult.AuthenticationToken);

                        m_authenticationToken = connectResult.AuthenticationToken = null;
                        m_serverNonce = connectResult.ServerNonce = null;
                    }

                    lock (m_lock)
                    {
                        if (m_currentReconnectRequest == connectResult)
                        {
                            m_currentReconnectRequest = null;
                        }
                    }

                    // Only a reconnect attempt gets the extra retry below. A first connect goes
                    // straight to ReconnectRequired.
                    ReconnectAsyncResult reconnectResult = connectResult as ReconnectAsyncResult;
                    if (reconnectResult != null)
                    {
                        // check if this error can be resolved by doing a new discovery + update of server certificate
                        StatusException exp1 = exception as StatusException;
                        if (exp1 != null)
                        {
                            // For example, BadIdentityTokenInvalid with a user-name identity on a
                            // mode-None endpoint and the flag still false sets the flag and
                            // reconnects with true. If the same error comes back, the flag is
                            // already true, so the error goes through ReconnectRequired, where
                            // this code is on the stop list.
                            if (exp1.StatusCode.CodeBits == StatusCodes.BadIdentityTokenInvalid
                                && UserIdentity != null
                                && UserIdentity.IdentityType == UserIdentityType.UserName
                                && reconnectResult.Endpoint.SecurityMode == MessageSecurityMode.None
                                && reconnectResult.ServerCertificateUpdateRequired == false)
                            {
                                // try discovery & activate again
                                reconnectResult.ServerCertificateUpdateRequired = true;

                                // As on the normal retry path, the attempt is completed before the
                                // reconnect cycle begins.
                                connectResult.OperationCompleted();
                                BeginReconnectCycle(connectResult, true);
                                return;
                            }
                        }
                    }

                    // Check if reconnect is required
                    if (!ReconnectRequired(exception, connectResult))
                    {
                        // Session cannot recover so go to disconnected state
                        connectResult.Fault(exception);
                        return;
                    }

                    connectResult.OperationCompleted();
                    BeginReconnectCycle(connectResult, false);
                    return;
                }
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnActivateSessionComplete");
                }
            }
        }

        /// <summary>
        /// Closes the session on failed activate.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="authenticationToken">The authentication token.</param>
        private void CloseSessionOnFailedActivate(SessionClient session, NodeId authenticationToken)
        {
            // Every exception is swallowed, including one from a null session; only the trace line
            // guards against nulls itself.
            try
            {
                TraceBase<TraceClientModuleInfo>.Info("CLOSE SESSION ON FAIL [{0}]", (session != null && session.TransportChannel != null && session.TransportChannel.EndpointDescription != null) ? session.TransportChannel.EndpointDescription.EndpointUrl : "(unknown)");
                RequestHeader requestHeader = GetRequestHeader(DefaultRequestSettings);
                // A fixed 5000 ms hint replaces the default settings' timeout, so a close after a
                // failure does not wait as long as a normal request.
                requestHeader.TimeoutHint = 5000;
                requestHeader.AuthenticationToken = authenticationToken;
                // The second argument is the same flag that BeginDisconnect sets for
                // SubscriptionCleanupPolicy.Delete, and here it is always true.
                session.CloseSession(requestHeader, true);
            }
            catch (Exception)
            {
                // ignore all errors during close
            }
        }

        /// <summary>
        /// Called when the server returns the NamespaceUris and ServerUris.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnReadNamespaceArrayComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnReadNamespaceArrayComplete(SessionId={0})", m_sessionId);
            }

            // The result is cast directly to ReadAsyncResult. Its state is either a connect or a
            // reactivate result, and the as-casts leave the other one null.
            ReadAsyncResult operation = (ReadAsyncResult)result;
            ConnectAsyncResult connectResult = operation.AsyncState as ConnectAsyncResult;
            ReactivateAsyncResult reactivateResult = operation.AsyncState as ReactivateAsyncResult;

            try
            {
                // read the result from giving asynchronous methods
                // the returned array of values is in the same order and size as the requested
                List<DataValue> properties = EndRead(result);

                // When m_session is no longer this attempt's session, the early return skips the
                // table updates but still runs the finally block, which sets Connected and raises
                // the event.
                if (connectResult != null)
                {
                    if (m_session != connectResult.Session)
                    {
                        return;
                    }
                }
                else if (reactivateResult != null)
                {
                    if (m_session != reactivateResult.Session)
                    {
                        return;
                    }
                }

                // update namespace table.
                string[] namespaceArray = properties[0].GetValue<string[]>(null);
                if (namespaceArray != null)
                {
                    m_session.MessageContext.NamespaceUris = new NamespaceTable(namespaceArray);
                }

                // The current namespace table is captured after the possible update, whether or
                // not the server returned an array.
                m_currentNamespaceTable = this.NamespaceUris;

                // update ServerUris table.
                string[] serverUris = properties[1].GetValue<string[]>(null);
                if (serverUris != null)
                {
                    m_session.MessageContext.ServerUris = new StringTable(serverUris);
                }
            }
            catch (Exception exception)
            {
                // check for error.
                if (operation.Session != m_session)
                {
                    operation.Fault(exception);
                }
                else
                {
                    TraceBase<TraceClientModuleInfo>.Error(exception, "Could not fetch namespace array from the server.");
                }
            }
            finally
            {
                // This runs on every path, error and stale return included: status becomes
                // Connected, connectResult (not a reactivate result) is completed, and the event
                // is raised with Good and the previous status.
                ServerConnectionStatus oldStatus = this.ConnectionStatus;
                this.ConnectionStatus = ServerConnectionStatus.Connected;

                if (connectResult != null)
                {
                    connectResult.OperationCompleted();
                }

                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Connected, oldStatus, StatusCodes.Good);

                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnReadNamespaceArrayComplete");
                }
            }
        }

        /// <summary>
        /// Returns true if a reconnect is required for at least on of the reasons.
        /// </summary>
        private bool ReconnectRequired(Exception e, ConnectAsyncResult result)
        {
            // do not reconnect in case of license problems
            if (e is ApplicationLicenseException)
            {
                // A license failure is never retried, whatever AutomaticReconnect or
                // RetryInitialConnect say, and the clients on the result are left undisposed.
                return false;
            }

            bool reconnect = false;

            // true if initial connect failed (see RetryInitialConnect property) or any later connect
            if (m_connectedOnce)
            {
                reconnect = this.AutomaticReconnect;
            }
            else
            {
                reconnect = (result == null || result.RetryInitialConnect); // always retry if result==null, i.e. Discovery fault
            }

            // derived Session-class may overwrite this
            if (this.AutomaticReconnect)
            {
                StatusException statusException = e as StatusException;
                if (statusException != null && this.StopReconnectOnException(statusException))
                {
                    reconnect = false;
                }
            }

            // release the discovery and session clients if no reconnect
            if (!reconnect && (result != null))
            {
                if (result.Discovery != null)
                {
                    result.Discovery.Dispose();
                    result.Discovery = null;
                }

                if (result.Session != null)
                {
                    result.Session.Dispose();
                    result.Session = null;
                }
            }

            return reconnect;
        }

        /// <summary>
        /// Returns true if no reconnect should be attempted after the error (if AutomaticReconnect==true).
        /// This method may be overriden in derived classes.
        /// </summary>
        protected virtual bool StopReconnectOnException(StatusException se)
        {
            // Matching is done on CodeBits. Certificate, security-check, identity, user-access and
            // secure-channel-closed codes stop the retries, and every other code, such as
            // timeouts, returns false.
            switch (se.StatusCode.CodeBits)
            {
                case StatusCodes.BadCertificateInvalid:
                case StatusCodes.BadSecurityChecksFailed:
                case StatusCodes.BadCertificateTimeInvalid:
                case StatusCodes.BadCertificateIssuerTimeInvalid:
                case StatusCodes.BadCertificateHostNameInvalid:
                case StatusCodes.BadCertificateUriInvalid:
                case StatusCodes.BadCertificateUseNotAllowed:
                case StatusCodes.BadCertificateIssuerUseNotAllowed:
                case StatusCodes.BadCertificateUntrusted:
                case StatusCodes.BadCertificateRevocationUnknown:
                case StatusCodes.BadCertificateIssuerRevocationUnknown:
                case StatusCodes.BadCertificateRevoked:
                case StatusCodes.BadCertificateIssuerRevoked:
                case StatusCodes.BadUserAccessDenied:
                case StatusCodes.BadIdentityTokenInvalid:
                case StatusCodes.BadIdentityTokenRejected:
                case StatusCodes.BadUserSignatureInvalid:
                case StatusCodes.BadSecureChannelClosed:
                case StatusCodes.BadIdentityChangeNotSupported:
                    return true;

                // all other cases (Timeout, Communication, general Server and Client side errors): retry
                default:
                    return false;
            }
        }

        #endregion

        #region Disconnect
        #region Synchron
        /// <summary>
        /// Disconnects the Session normal from the Server.
        /// </summary>
        public void Disconnect()
        {
            // SubscriptionCleanupPolicy.Delete is used with null settings, so
            // DefaultRequestSettings apply, and EndDisconnect blocks until the operation
            // completes.
            IAsyncResult result = BeginDisconnect(SubscriptionCleanupPolicy.Delete, null, null, null);
            EndDisconnect(result);
        }

        /// <summary>
        /// Disconnects the Session normal from the Server.
        /// </summary>
        /// <param name="cleanupPolicy">The Policy how to cleanup the Subscriptions</param>
        public void Disconnect(SubscriptionCleanupPolicy cleanupPolicy)
        {
            // Same as the parameterless overload, but with the caller's cleanup policy.
            IAsyncResult result = BeginDisconnect(cleanupPolicy, null, null, null);
            EndDisconnect(result);
        }

        /// <summary>
        /// Disconnects the Session normal from the Server.
        /// </summary>
        /// <param name="cleanupPolicy">The Policy how to cleanup the Subscriptions</param>
        /// <param name="settings">The call settings which will be used instead of <see cref="Session.DefaultRequestSettings"/>. If this parameter is <see langword="null" />, the default settings will be used.</param>
        public void Disconnect(SubscriptionCleanupPolicy cleanupPolicy, RequestSettings settings)
        {
            // Null settings fall back to DefaultRequestSettings inside BeginDisconnect.
            IAsyncResult result = BeginDisconnect(cleanupPolicy, settings, null, null);
            EndDisconnect(result);
        }
        #endregion

        #region BeginDisconnect Asynchron
        /// <summary>
        /// Begins the asynchronous disconnect without any subscription cleanup policy.
        /// </summary>
        /// <param name="callback">The callback method which will be performed when disconnecting.</param>
        /// <param name="userData">The user data passed to the callback method.</param>
        /// <returns>An <see cref="IAsyncResult"/> object which stores the state of the async operation.</returns>
        public IAsyncResult BeginDisconnect(AsyncCallback callback, object userData)
        {
            // Passes SubscriptionCleanupPolicy.Delete and null settings, so this overload behaves
            // like the synchronous Disconnect() but without blocking.
            return BeginDisconnect(SubscriptionCleanupPolicy.Delete, null, callback, userData);
        }

        /// <summary>
        /// Begins the asynchronous disconnect optionally with a <see cref="SubscriptionCleanupPolicy"/>.
        /// </summary>
        /// <param name="cleanupPolicy">The subscription cleanup policy.</param>
        /// <param name="callback">The callback method which will be performed when disconnecting.</param>
        /// <param name="userData">The user data passed to the callback method.</param>
        /// <returns>An <see cref="IAsyncResult"/> object which stores the state of the async operation.</returns>
        public IAsyncResult BeginDisconnect(SubscriptionCleanupPolicy cleanupPolicy, AsyncCallback callback, object userData)
        {
            // Null settings are passed, so DefaultRequestSettings apply.
            return BeginDisconnect(cleanupPolicy, null, callback, userData);
        }

        /// <summary>
        /// Begins the asynchronous disconnect optionally with a <see cref="SubscriptionCleanupPolicy"/> and <see cref="RequestSettings"/>.
        /// </summary>
        /// <param name="cleanupPolicy">The subscription cleanup policy.</param>
        /// <param name="settings">Optionally the request settings. This parameters overrides the <see cref="Session.DefaultRequestSettings"/> for this request (if not null).</param>
        /// <param name="callback">The callback method which will be performed when disconnecting.</param>
        /// <param name="userData">The user data passed to the callback method.</param>
        /// <returns>An <see cref="IAsyncResult"/> object which stores the state of the async operation.</returns>
        public IAsyncResult BeginDisconnect(SubscriptionCleanupPolicy cleanupPolicy, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginDisconnect(SessionId={0})", m_sessionId);
            }

            try
            {
                // The header is built first because its TimeoutHint sets the timeout of the
                // disconnect operation.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // m_session is captured now. A null value means no session was ever activated and
                // no close request is needed.
                DisconnectAsyncResult operation = new DisconnectAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = settings == null ? this.DefaultRequestSettings : settings
                };

                // check if not connecting
                if (m_state == State.Disconnected)
                {
                    // An already disconnected session completes at once, with no event and no
                    // change to subscription status.
                    operation.OperationCompleted();
                    return operation;
                }

                // check if not connected
                if (operation.Session == null)
                {
                    // With no SessionClient the disconnect is purely local: the state changes, the
                    // event is raised, the operation completes and subscriptions are updated
                    // without any server call.
                    ChangeSessionState(State.Disconnected);
                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, StatusCodes.Good);
                    TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (BeginDisconnect)");
                    operation.OperationCompleted();

                    // update subscription state
                    ChangeSubscriptionStatusAfterDisconnect(cleanupPolicy);

                    return operation;
                }

                bool disconnected = false;

                lock (m_lock)
                {
                    // abort any pending requests.
                    if (m_currentReconnectRequest != null)
                    {
                        // A pending connect or reconnect attempt is faulted with BadDisconnect
                        // instead of sending a close request; the state is not changed in this
                        // branch.
                        m_currentReconnectRequest.Fault(StatusCodes.BadDisconnect);
                        disconnected = true;
                    }
                    else
                    {
                        // Any state other than Connected, such as Connecting with no pending
                        // request, is turned into Disconnected here, with the event raised under
                        // m_lock.
                        if (m_state != State.Connected)
                        {
                            ChangeSessionState(State.Disconnected);
                            RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, StatusCodes.Good);
                            TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (BeginDisconnect)");
                            disconnected = true;
                        }
                    }
                }

                if (disconnected)
                {
                    operation.OperationCompleted();
                    return operation;
                }

                // OnCloseSessionComplete finishes the operation. The subscription status is
                // updated right after the close request is sent, not after the reply arrives.
                operation.Session.BeginCloseSession(requestHeader, cleanupPolicy == SubscriptionCleanupPolicy.Delete, OnCloseSessionComplete, operation);

                // update subscription state
                ChangeSubscriptionStatusAfterDisconnect(cleanupPolicy);

                return operation;
            }
            catch (Exception ex)
            {
                // On any failure the session is set Disconnected and the event carries the
                // StatusException's code, or Bad for other exceptions, before the exception is
                // rethrown to the caller.
                ChangeSessionState(State.Disconnected);
                StatusException sex = ex as StatusException;
                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, (sex != null) ? sex.StatusCode : StatusCodes.Bad);
                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (BeginDisconnect)");
                throw ex;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginDisconnect");
                }
            }
        }
        #endregion
        #endregion
    }
}
