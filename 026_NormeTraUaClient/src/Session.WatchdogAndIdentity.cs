using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Text;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace NormeTra.UaClient
{
    #region Session Class
    /// <summary>
    /// Represents a Session with a UA Server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region Private Methods

        /// <summary>
        /// Sends the WatchdogRead request.
        /// </summary>
        private void OnWatchdogCycle(object data)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnWatchdogCycle(SessionId={0})", m_sessionId);

            try
            {
                // The reconnect has to be done usually if an error during the WatchdogRead
                // occurs, but not if the WatchdogRead has a pending asynchronous read call.
                bool triggerReconnect = false;

                bool watchdogPending = false;
                int watchdogsFailedCount = 0;
                State state = State.Disconnected;
                lock (m_lock)
                {
                    // If a reconnect already took place then the timer value was stale, so we need
                    // to exit and let the new timer process the cycle.
                    if (!m_connectCounter.Equals(data))
                    {
                        return;
                    }

                    watchdogPending = m_watchdogReadPending;
                    watchdogsFailedCount = m_watchdogsFailedCount;
                    state = m_state;
                }

                if (State.Disconnected == state)
                {
                    return;
                }


                if (State.Connected == state)
                {
                    // We can only start a new WatchdogRead if no call is already pending.
                    if (watchdogPending)
                    {
                        if (TraceBase<TraceClientModuleInfo>.IncludeInfo) TraceBase<TraceClientModuleInfo>.Info("WatchdogRead pending.");
                    }
                    else
                    {
                        // initialize the list of values to read.
                        ReadValueIdCollection readValueIdCollection = new ReadValueIdCollection();

                        readValueIdCollection.Add(new ReadValueId()
                        {
                            NodeId = VariableIds.Server_ServerStatus_CurrentTime,
                            AttributeId = Attributes.Value
                        });
                        readValueIdCollection.Add(new ReadValueId()
                        {
                            NodeId = VariableIds.Server_ServerStatus_State,
                            AttributeId = Attributes.Value
                        });
                        readValueIdCollection.Add(new ReadValueId()
                        {
                            NodeId = VariableIds.Server_ServerStatus_SecondsTillShutdown,
                            AttributeId = Attributes.Value
                        });
                        readValueIdCollection.Add(new ReadValueId()
                        {
                            NodeId = VariableIds.Server_ServerStatus_ShutdownReason,
                            AttributeId = Attributes.Value
                        });

                        // start a new read.
                        try
                        {
                            // initialize the request settings.
                            RequestSettings watchdogSettings = new RequestSettings();
                            // The operation timeout is tied to WatchdogTimeout, so a hung server
                            // is reported as a failed read instead of blocking the next cycle.
                            watchdogSettings.OperationTimeout = (int)WatchdogTimeout;
                            watchdogSettings.DiagnosticsMasks = DiagnosticsMasks.None;

                            lock (m_lock)
                            {
                                // The flag is set before BeginRead so that a cycle firing while
                                // the read is still out sees it as pending. OnWatchdogReadComplete
                                // clears it.
                                m_watchdogReadPending = true;
                            }

                            BeginRead(
                                readValueIdCollection,
                                0,
                                TimestampsToReturn.Neither,
                                watchdogSettings,
                                OnWatchdogReadComplete,
                                m_session);
                        }
                        catch (ApplicationLicenseException le)
                        {
                            // An expired license disconnects without a reconnect attempt and
                            // without changing subscriptions.
                            RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.LicenseExpired, new StatusCode(StatusCodes.BadSessionClosed, le.Message));
                            TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: LicenseExpired (OnWatchdogCycle)");
                            ChangeSessionState(State.Disconnected);
                            return;
                        }
                        catch (Exception e)
                        {
                            if (AutomaticReconnect)
                            {
                                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.ConnectionErrorClientReconnect, new StatusCode(e));
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ConnectionErrorClientReconnect (OnWatchdogCycle) " + e.Message);
                                triggerReconnect = true;
                            }
                            else
                            {
                                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, new StatusCode(StatusCodes.BadSessionClosed, e.Message));
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (OnWatchdogCycle), WatchdogRead failed");
                                ChangeSessionState(State.Disconnected);
                                // Without automatic reconnect, the subscriptions are deleted
                                // because nothing will restore them.
                                ChangeSubscriptionStatusAfterDisconnect(SubscriptionCleanupPolicy.Delete);
                            }
                        }
                    }
                }

                // Trigger a reconnect after the final operations com lock within OnWatchdogCycle
                if (triggerReconnect && State.Disconnected != m_state)
                {
                    BeginReconnectCycle(null, true);
                }
            }
            catch (Exception e)
            {
                TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error during watchdog cycle.");
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnWatchdogCycle");
            }
        }

        /// <summary>
        /// Called when the WatchdogRead request completes.
        /// </summary>
        private void OnWatchdogReadComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnWatchdogReadComplete(SessionId={0})", m_sessionId);

            try
            {
                bool triggerReconnect = false;
                int watchdogsFailedCount = 0;
                List<DataValue> values = null;

                lock (m_lock)
                {
                    m_watchdogReadPending = false;
                    watchdogsFailedCount = m_watchdogsFailedCount;
                }

                // If a reconnect already took place then the timer result was stale
                // and we should ignore this result.
                if (m_session != result.AsyncState)
                {
                    return;
                }

                try
                {
                    values = EndRead(result);
                    // Reading watchdogsFailedCount from the snapshot taken under the lock means
                    // "Connected" is raised only when a failure is being recovered from, not after
                    // every successful read.
                    if (watchdogsFailedCount > 0)
                    {
                        lock (m_lock)
                        {
                            m_watchdogsFailedCount = 0;
                        }

                        // reset the connection status if there are no errors.
                        RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Connected, StatusCodes.Good);
                        TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Connected (OnWatchdogReadComplete)");
                    }
                }
                catch (StatusException e)
                {
                    lock (m_lock)
                    {
                        // A disposed session is left alone, so no status event is raised after
                        // Dispose.
                        if (State.Disposed == m_state)
                        {
                            return;
                        }
                    }

                    // Check if Session was closed in another thread. Dispose old session client after disconnect or reconnect
                    if (m_session == result.AsyncState || m_session == null)
                    {
                        lock (m_lock)
                        {
                            m_watchdogsFailedCount++;
                        }

                        // there is no way to recover from certain faults.
                        if (watchdogsFailedCount == 0)
                        {
                            // While the server has announced a shutdown, watchdog failures are
                            // expected. No warning event is raised then, but the failure is still
                            // counted.
                            if (m_lastServerState != ServerState.Shutdown)
                            {
                                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.ConnectionWarningWatchdogTimeout, e.StatusCode);
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ConnectionWarningWatchdogTimeout (StatusCode {0}) (OnWatchdogReadComplete)", e.StatusCode);
                            }
                            return;
                        }
                        else if (AutomaticReconnect)
                        {
                            if (m_lastServerState != ServerState.Shutdown)
                            {
                                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.ConnectionErrorClientReconnect, e.StatusCode);
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ConnectionErrorClientReconnect (StatusCode {0}) (OnWatchdogReadComplete)", e.StatusCode);
                            }
                            // Trigger a reconnect after the final operations com lock within OnWatchdogReadComplete
                            triggerReconnect = true;
                        }
                        else
                        {
                            RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, e.StatusCode);
                            TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (OnWatchdogCycle), WatchdogRead failed with StatusCode {0}", e.StatusCode);
                            ChangeSessionState(State.Disconnected);
                            ChangeSubscriptionStatusAfterDisconnect(SubscriptionCleanupPolicy.Delete);
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Check if Session was closed in another thread. Dispose old session client after disconnect or reconnect
                    if (m_session == result.AsyncState || m_session == null)
                    {
                        lock (m_lock)
                        {
                            m_watchdogsFailedCount++;
                        }

                        // Only a timeout gets the warn-first grace. Any other exception goes
                        // straight to a reconnect or a disconnect.
                        if (e is TimeoutException)
                        {
                            // there is no way to recover from certain faults.
                            if (watchdogsFailedCount == 0)
                            {
                                if (m_lastServerState != ServerState.Shutdown)
                                {
                                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.ConnectionWarningWatchdogTimeout, StatusCodes.Good);
                                    TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ConnectionWarningWatchdogTimeout (OnWatchdogReadComplete)");
                                }
                                return;
                            }
                            else
                            {
                                if (AutomaticReconnect)
                                {
                                    if (m_lastServerState != ServerState.Shutdown)
                                    {
                                        RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.ConnectionErrorClientReconnect, StatusCodes.Good);
                                        TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ConnectionErrorClientReconnect (OnWatchdogReadComplete)");
                                    }
                                    // Trigger a reconnect after the final operations com lock within OnWatchdogReadComplete
                                    triggerReconnect = true;
                                }
                                else
                                {
                                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, StatusCodes.BadTimeout);
                                    TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (OnWatchdogCycle), WatchdogRead timed out");
                                    ChangeSessionState(State.Disconnected);
                                    ChangeSubscriptionStatusAfterDisconnect(SubscriptionCleanupPolicy.Delete);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (AutomaticReconnect)
                            {
                                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.ConnectionErrorClientReconnect, StatusCodes.Good);
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ConnectionErrorClientReconnect (OnWatchdogCycle)");
                                // Trigger a reconnect after the final operations com lock within OnWatchdogReadComplete
                                triggerReconnect = true;
                            }
                            else
                            {
                                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, StatusCodes.BadTimeout);
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected (OnWatchdogCycle), WatchdogRead failed with message " + e.Message);
                                ChangeSessionState(State.Disconnected);
                                ChangeSubscriptionStatusAfterDisconnect(SubscriptionCleanupPolicy.Delete);
                                return;
                            }
                        }
                    }
                }
                if (triggerReconnect)
                {
                    // m_reconnectTimer being non-null means a reconnect cycle is already running.
                    // Starting another would duplicate it.
                    if (State.Disconnected != m_state && State.Disposed != m_state && m_reconnectTimer == null)
                    {
                        BeginReconnectCycle(null, true);
                    }
                    return;
                }

                lock (m_lock)
                {
                    // Indexes 1 to 3 follow the order the read list was built in: 0 CurrentTime, 1
                    // State, 2 SecondsTillShutdown, 3 ShutdownReason. Reordering the ReadValueIds
                    // above without changing these indexes would read the wrong values. A value
                    // that cannot be converted becomes -1 here, which matches no ServerState
                    // member.
                    ServerState serverState = (ServerState)values[1].GetValue<int>(-1);

                    UInt32 secondsTillShutdown = values[2].GetValue<UInt32>(0);
                    LocalizedText shutdownReason = values[3].GetValue<LocalizedText>(null);

                    // logging of state changes.
                    if (m_lastServerState != serverState)
                    {
                        if (ServerState.Shutdown == serverState)
                        {
                            if (secondsTillShutdown != 0)
                            {
                                // notify the application about the change.
                                RaiseConnectionStatusUpdateEvent(
                                    ServerConnectionStatus.ServerShutdownInProgress,
                                    new StatusCode(StatusCodes.BadShutdown, "{0} ({1}s)", shutdownReason, secondsTillShutdown));
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ServerShutdownInProgress (OnWatchdogReadComplete)");
                            }
                            else
                            {
                                // notify the application about the change.
                                RaiseConnectionStatusUpdateEvent(
                                    ServerConnectionStatus.ServerShutdown,
                                    new StatusCode(StatusCodes.BadServerHalted, "{0}", shutdownReason));
                                TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: ServerShutdown (OnWatchdogReadComplete)");
                            }
                        }

                        m_lastServerState = serverState;
                    }

                    if (ServerState.Shutdown == serverState && AutomaticReconnect)
                    {
                        // The product is computed in UInt32, so a SecondsTillShutdown above about
                        // 4294967 seconds wraps around and can fall below WatchdogCycleTime.
                        // Example: 2 s gives 2000 ms, which is below a 5000 ms cycle, so the
                        // watchdog timer is stopped. The server would be gone before the next
                        // cycle fired.
                        if (secondsTillShutdown * 1000 < WatchdogCycleTime)
                        {
                            if (TraceBase<TraceClientModuleInfo>.IncludeInfo) TraceBase<TraceClientModuleInfo>.Info("Stopping WatchDog timer (secondsTilShutdown {0} * 1000 < WatchdogCycleTime {1})", secondsTillShutdown, WatchdogCycleTime);
                            // With m_watchdogTimer null, no further cycles run. Only the shutdown
                            // timer below can bring the session back.
                            m_watchdogTimer.Dispose();
                            m_watchdogTimer = null;
                        }

                        if (m_serverShutDownTimer == null)
                        {
                            if (TraceBase<TraceClientModuleInfo>.IncludeInfo) TraceBase<TraceClientModuleInfo>.Info("Reconnecting in {0} seconds (SecondsTillShutdown {1})", secondsTillShutdown + 2, secondsTillShutdown);
                            // The reconnect is scheduled two seconds after the announced shutdown.
                            // Example: 10 s gives a due time of 12000 ms. The period is
                            // Timeout.Infinite, so the timer fires only once. The null check keeps
                            // repeated Shutdown reads from starting a second timer.
                            m_serverShutDownTimer = new Timer(OnServerShutDownTimer, null, secondsTillShutdown * 1000 + 2000, Timeout.Infinite);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Log only endReads mapped to the currently active session.
                if (m_session == result.AsyncState)
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error during Session.WatchdogRead.");
                }
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnWatchdogReadComplete");
            }
        }

        /// <summary>
        /// Occurrs on expiration of the m_serverShutDownTimer.
        /// </summary>
        private void OnServerShutDownTimer(object state)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnServerShutDownTimer");

            try
            {
                // Disposing the Watchdog timer before starting the reconnect cycle
                if (m_watchdogTimer != null)
                {
                    if (TraceBase<TraceClientModuleInfo>.IncludeInfo) TraceBase<TraceClientModuleInfo>.Info("Disposing WatchdogTimer (OnServerShutDownTimer)");

                    // The watchdog is stopped first so that a cycle cannot run against the session
                    // while it is being reconnected.
                    m_watchdogTimer.Dispose();
                    m_watchdogTimer = null;
                }

                BeginReconnectCycle(null, true);
                // This Dispose runs after BeginReconnectCycle returns. If that call throws, the
                // shutdown timer is left set, and later Shutdown reads do not schedule a new one.
                m_serverShutDownTimer.Dispose();
                m_serverShutDownTimer = null;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnServerShutDownTimer");
            }
        }
        
        /// <summary>
        /// Gets the application description that should be sent to the server.
        /// </summary>
        private ApplicationDescription GetApplicationDescription()
        {
            return new ApplicationDescription()
            {
                ApplicationName = Application.ApplicationName,
                ApplicationUri = Application.ApplicationUri,
                ApplicationType = Application.ApplicationType,
                ProductUri = Application.ProductUri
            };
        }

        /// <summary>
        /// Gets the endpoint configuration that should be used to create the channel.
        /// </summary>
        private EndpointConfiguration GetEndpointConfiguration(RequestSettings settings)
        {
            EndpointConfiguration configuration = new EndpointConfiguration(Application.DefaultEndpointConfiguration);
            configuration.ChannelLifetime = SecureChannelLifetime;
            configuration.OperationTimeout = SecureChannelTimeout;

            return configuration;
        }

        /// <summary>
        /// Create a proof of possession for the server's certificate.
        /// </summary>
        private SignatureData GetClientSignature(
            string securityPolicyUri,
            ICertificate serverCertificate,
            Byte[] serverNonce)
        {
            // check if there is anything to sign.
            if (Application.ApplicationCertificate != null && serverCertificate != null)
            {
                // The proof signs the server certificate followed by the server nonce. A null
                // certificate or a missing application certificate yields an empty signature
                // instead.
                byte[] dataToSign = SecurityUtils.Concat(serverCertificate.GetRawData(false), serverNonce);
                return SecurityUtils.Sign(Application.SecurityProvider, securityPolicyUri, Application.ApplicationCertificate, dataToSign);
            }

            return new SignatureData();
        }

        /// <summary>
        /// Method is checking if the AllowInsecureCredentials switch was set (~ already by the user).
        /// If not it is asking the application via InsecureCredentialsEventHandler if insecure credentials are allowed.
        ///
        /// Method is throwing StatusException in case insecure credentials are not allowed.
        /// </summary>
        private void CheckAllowInsecureCredentials(string reason, string encryptionAlgorithm, byte[] serverNonce, StatusCode statusCode)
        {
            InsecureCredentialsEventHandler handler = InsecureCredentials;
            // An AllowInsecureCredentials value that is already true skips the event. The
            // application is asked only when the switch is off.
            bool allow = AllowInsecureCredentials;

            // check for callback to application if we might want to ask the user
            if (handler != null && !allow)
            {
                var args = new InsecureCredentialsEventArgs();
                args.EncryptionAlgorithm = encryptionAlgorithm;
                args.ServerNonce = serverNonce;
                args.StatusCode = statusCode;

                try
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("Calling InsecureCredentials EventHandler");
                    // A handler that throws is logged and treated as not having allowed it.
                    // args.AllowInsecureCredentials keeps whatever the handler set before failing.
                    handler(this, args);
                }
                catch (Exception e)
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error raising InsecureCredentials event.");
                }
                allow = args.AllowInsecureCredentials;
            }

            // throw Exception in case insecure credentials are not allowed
            if (!allow)
            {
                // statusCode tells the caller which condition blocked the credentials. For
                // example, BadNonceInvalid means a short nonce and BadSecurityModeInsufficient
                // means no encryption.
                throw new StatusException(statusCode.Code, "Cannot send user credentials over an insecure connection [{0}].", reason);
            }
        }

        /// <summary>
        /// Checks that the Endpoint has a user token type "User Name + Unencrypted Password" with SecurityPolicy "None".
        /// In this case the password is send unencrypted as described in Part 4 7.36.3.
        /// </summary>
        private bool HasUserTokenWithUsernameAndPolicyNone(EndpointDescription endpoint)
        {
            foreach (UserTokenPolicy token in endpoint.UserIdentityTokens)
            {
                if (UserTokenType.UserName == token.TokenType)
                {
                    // A null or empty SecurityPolicyUri is treated the same as the None policy.
                    if (token.SecurityPolicyUri == "http://opcfoundation.org/UA/SecurityPolicy#None" || String.IsNullOrEmpty(token.SecurityPolicyUri))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns a copy of the user identity.
        /// </summary>
        private UserIdentityToken GetUserIdentityToken(
            UserIdentity identity,
            EndpointDescription endpoint,
            ICertificate serverCertificate,
            Byte[] serverNonce,
            out SignatureData tokenSignature)
        {
            tokenSignature = null;
            UserTokenPolicy policyToUse = null; // remember policy which we found to be used. Beginning with null simplifies code statements.

            // look through the endpoints.
            if (endpoint != null && endpoint.UserIdentityTokens != null)
            {
                foreach (UserTokenPolicy policy in endpoint.UserIdentityTokens)
                {
                    // always accept an anonymous token.
                    if (identity == null && policy.TokenType == UserTokenType.Anonymous)
                    {
                        policyToUse = policy;
                        break;
                    }

                    // always accept an anonymous token.
                    if (identity != null && identity.IdentityType == UserIdentityType.Anonymous && policy.TokenType == UserTokenType.Anonymous)
                    {
                        policyToUse = policy;
                        break;
                    }

                    // accept WS-Security username token.
                    if (identity != null && identity.IdentityType == UserIdentityType.UserName && policy.TokenType == UserTokenType.UserName)
                    {
                        // UA Stack implementation expects only policies with the same SecurityPolicyUri for policies
                        // per EndpointDescription.
                        // Ignore UserTokenPolicy with unsupported SecurityPolicyUri.
                        if (!IsSecurityPolicySupportedForUserNameToken(policy.SecurityPolicyUri, serverCertificate))
                        {
                            continue;
                        }

                        // initialiaze with first policy that has supported security profile
                        if (policyToUse == null)
                        {
                            policyToUse = policy;
                            continue;
                        }

                        // always update to profile with the better security profile
                        if (IndicatesSecurityProfileBetterSecurity(policy.SecurityPolicyUri, policyToUse.SecurityPolicyUri))
                        {
                            policyToUse = policy;
                        }

                        continue;
                    }

                    // check for X509 token.
                    if (identity != null && identity.IdentityType == UserIdentityType.Certificate && policy.TokenType == UserTokenType.Certificate)
                    {
                        policyToUse = policy;
                        break;
                    }

                    // check for issued token.
                    if (identity != null && identity.IdentityType == UserIdentityType.XmlToken && policy.TokenType == UserTokenType.IssuedToken)
                    {
                        // select token if policy has same IssuedToken type (WS-* or JSON)
                        if (identity.XmlTokenType == policy.IssuedTokenType)
                        {
                            policyToUse = policy;
                            break;
                        }
                        continue;
                    }
                }
            }

            // have a valid policy to use, so now instantiate the IdentityToken:
            if (policyToUse != null)
            {
                TraceBase<TraceClientModuleInfo>.Info("GetUserIdentityToken: TokenType={0} SecurityPolicyUri={1}",
                    policyToUse.TokenType, policyToUse.SecurityPolicyUri);

                string policyUri = policyToUse.SecurityPolicyUri;
                // An empty token policy falls back to the endpoint's own SecurityPolicyUri for
                // encryption and signing.
                if (endpoint != null && String.IsNullOrEmpty(policyUri))
                {
                    policyUri = endpoint.SecurityPolicyUri;
                }

                // process anonymous identity token.
                if (policyToUse.TokenType == UserTokenType.Anonymous)
                {
                    AnonymousIdentityToken token = new AnonymousIdentityToken();
                    token.PolicyId = policyToUse.PolicyId;
                    tokenSignature = new SignatureData();
                    return token;
                }

                // process user name identity token.
                if (policyToUse.TokenType == UserTokenType.UserName)
                {
                    UserNameIdentityToken token = new UserNameIdentityToken();
                    token.PolicyId = policyToUse.PolicyId;
                    token.UserName = identity.UserName;
                    token.DecryptedPassword = identity.Password;

                    // do encryption.
                    if (serverCertificate != null)
                    {
                        TraceBase<TraceClientModuleInfo>.Info("Encypting UserName: Certificate={0} Nonce={1} Policy={2}",
                            serverCertificate.Thumbprint, (ByteString)serverNonce, policyUri);
                        token.Encrypt(Application.SecurityProvider, serverCertificate, serverNonce, policyUri);

                        // Check stated that unencrypted tokens must not be send in InsecureProfileForPasswords
                        // so we check whether UserToken SecurityPolicy is equal to "Insecure profile" here.
                        // https://reference.opcfoundation.org/v1.04/Core/docs/Part4/7.36/ notes on "InsecureProfileForPasswords"
                        if (token.EncryptionAlgorithm == null)
                        {
                            CheckAllowInsecureCredentials(
                                "The UserToken SecurityPolicy provided by the Server allows unencrypted passwords",
                                token.EncryptionAlgorithm,
                                serverNonce,
                                StatusCodes.BadSecurityModeInsufficient);

                            TraceBase<TraceClientModuleInfo>.Error("Sending Plaintext UserName/Password because of security policy {0}!", policyUri);
                        }

                        // The the nonce does not match the encryption profile we must send the password unencrypted or
                        // not send any user token at all.
                        else if (serverNonce == null || serverNonce.Length < 32)
                        {
                            CheckAllowInsecureCredentials(
                                "The Server did not provide enough random data to use for encryption",
                                token.EncryptionAlgorithm,
                                serverNonce,
                                StatusCodes.BadNonceInvalid);

                            TraceBase<TraceClientModuleInfo>.Error(StatusCodes.BadNonceInvalid, "The serverNonce is not valid for encrypting a password: {0}", serverNonce);
                        }
                    }        
                    else
                    {
                        // Without a server certificate, plain text is allowed only if the endpoint
                        // offers a user-name token under the None policy. Otherwise the request is
                        // rejected outright.
                        if (HasUserTokenWithUsernameAndPolicyNone(endpoint))
                        {
                            CheckAllowInsecureCredentials(
                                "The Server does not have a Certificate available for the selected Endpoint",
                                token.EncryptionAlgorithm,
                                serverNonce,
                                StatusCodes.BadSecurityModeInsufficient);

                            TraceBase<TraceClientModuleInfo>.Error("Sending Plaintext UserName/Password!");

                            // require encryption be set before local encoding.
                            token.Password = TypeUtils.UTF8.GetBytes(token.DecryptedPassword);
                        }
                        else
                        {
                            throw new StatusException(StatusCodes.BadSecurityPolicyRejected, "Cannot send user credentials over an insecure connection [The server does not provide a certificate which is required for encryption the password].");
                        }
                    }

                    tokenSignature = new SignatureData();
                    return token;
                }

                // process x509 identity token.
                if (policyToUse.TokenType == UserTokenType.Certificate)
                {
                    // ensure a certificate is configured.
                    if (identity.Certificate == null)
                    {
                        throw new StatusException(StatusCodes.BadConfigurationError, "IdentityType.Certificate is selected, but Certificate is not set at the UserIdentity.");
                    }

                    X509IdentityToken token = new X509IdentityToken();
                    token.PolicyId = policyToUse.PolicyId;
                    token.Certificate = identity.Certificate;
                    token.CertificateData = identity.Certificate.GetRawData(false);

                    // sign certificate.
                    if (serverCertificate != null)
                    {
                        // This is the same certificate-plus-nonce proof as GetClientSignature,
                        // made with the user's certificate.
                        Byte[] dataToSign = SecurityUtils.Concat(serverCertificate.GetRawData(false), serverNonce);
                        tokenSignature = token.Sign(Application.SecurityProvider, dataToSign, policyUri);
                    }
                    else
                    {
                        tokenSignature = new SignatureData();
                    }

                    return token;
                }

                // process issued token.
                if (policyToUse.TokenType == UserTokenType.IssuedToken)
                {
                    IssuedIdentityToken token = new IssuedIdentityToken();

                    token.PolicyId = policyToUse.PolicyId;
                    token.DecryptedTokenData = Encoding.UTF8.GetBytes(identity.XmlToken);

                    // do encryption.
                    if (serverCertificate != null)
                    {
                        TraceBase<TraceClientModuleInfo>.Info("Encypting IssuedToken: Certificate={0} Nonce={1} Policy={2}",
                        serverCertificate.Thumbprint, (ByteString)serverNonce, policyUri);
                        token.Encrypt(Application.SecurityProvider, serverCertificate, serverNonce, policyUri);

                        // Check stated that unencrypted tokens must not be send in InsecureProfileForPasswords
                        // so we check whether UserToken SecurityPolicy is equal to "Insecure profile" here.
                        // https://reference.opcfoundation.org/v1.04/Core/docs/Part4/7.36/ notes on "InsecureProfileForPasswords"
                        if (token.EncryptionAlgorithm == null)
                        {
                            CheckAllowInsecureCredentials(
                                "The UserToken SecurityPolicy provided by the Server allows unencrypted passwords",
                                token.EncryptionAlgorithm,
                                serverNonce,
                                StatusCodes.BadSecurityModeInsufficient);

                            TraceBase<TraceClientModuleInfo>.Error("Sending Plaintext UserName/Password because of security policy {0}!", policyUri);
                        }

                        // The the nonce does not match the encryption profile we must send the password unencrypted or
                        // not send any user token at all.
                        else if (serverNonce == null || serverNonce.Length < 32)
                        {
                            CheckAllowInsecureCredentials(
                                "The Server did not provide enough random data to use for encryption",
                                token.EncryptionAlgorithm,
                                serverNonce,
                                StatusCodes.BadNonceInvalid);

                            TraceBase<TraceClientModuleInfo>.Error(StatusCodes.BadNonceInvalid, "The serverNonce is not valid for encrypting a password: {0}", serverNonce);
                        }
                    }
                    // Maybe client and server are on localhost and
                    // we are allowing a the transport to use a signed token.
                    else
                    {
                        if (HasUserTokenWithUsernameAndPolicyNone(endpoint))
                        {
                            CheckAllowInsecureCredentials(
                                "The Server does not have a Certificate available for the selected Endpoint",
                                token.EncryptionAlgorithm,
                                serverNonce,
                                StatusCodes.BadSecurityModeInsufficient);

                            TraceBase<TraceClientModuleInfo>.Error("Sending Plaintext IssuedToken!");

                            // require encryption be set before local encoding.
                            token.TokenData = token.DecryptedTokenData;
                        }
                        else
                        {
                            throw new StatusException(StatusCodes.BadSecurityPolicyRejected, "Cannot send user credentials over an insecure connection [The server does not provide a certificate which is required for encryption the IssuedToken].");
                        }
                    }

                    tokenSignature = new SignatureData();
                    return token;
                }
            }

            // use anonymous token.
            if (identity == null || identity.IdentityType == UserIdentityType.Anonymous)
            {
                AnonymousIdentityToken token = new AnonymousIdentityToken();
                tokenSignature = new SignatureData();
                return token;
            }

            throw new StatusException(StatusCodes.BadNotSupported, "The current endpoint does not support the specified user identity token.");
        }

        /// <summary>
        /// Tries to create a crypto provider for the security policy.
        /// It indicates that the security policy is unsupported if this fails.
        /// </summary>
        /// <returns>Returns true if a CryptoProvider for the Security Policy can be created; otherwise returns false</returns>
        private bool IsSecurityPolicySupportedForUserNameToken(string securityPolicyUri, ICertificate serverCertificate)
        {
            // Simplifies code: Assume supported if policy is not explicitly provided
            // Attention: No CryptoProvider can be created for null or empty security policy
            if (String.IsNullOrEmpty(securityPolicyUri))
            {
                return true;
            }

            // Check whether a CryptoProvider can be created
            // Note: using doesn not work here because of return false in catch
            try
            {
                CryptoProviderSettings settings = new CryptoProviderSettings();
                settings.SecurityProfileUri = securityPolicyUri;
                // The provider is created only as a probe and is disposed at once. Any exception
                // counts as unsupported.
                NormeTra.UaBase.ICryptoProvider testCrypto = Application.SecurityProvider.CreateCryptoProvider(settings);
                testCrypto.Dispose();
            }
            catch (Exception)
            {
                TraceBase<TraceStackModuleInfo>.Info("Ignoring UserIdentityToken with unsupported SecurityPolicyUri={0}", securityPolicyUri);
                return false;
            }
            return true;
        }
        #endregion
    }
    #endregion
}
