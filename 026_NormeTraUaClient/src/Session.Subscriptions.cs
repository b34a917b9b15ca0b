/*
 * Carries a session's subscription requests to the server and finishes a session reactivation.
 * Each subscription operation uses three methods. The Begin method checks that the session is
 * Connected, builds a request header and an async-result object that records the current channel
 * session in m_session, and sends the call. The On…Complete callback ends the channel call and
 * faults with BadOperationAbandoned if m_session has changed since then. Otherwise it stores the
 * results and signals completion. The End method waits and copies the outcome onto the
 * Subscription. The m_subscriptions map, guarded by m_lock, is shared with reactivation and with
 * StartPublishing, which sizes the publish pipeline.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using NormeTra.UaBase;

namespace NormeTra.UaClient {
    #region Session Class

    public partial class Session : IDisposable, IMapperContext {
        #region Private Methods

        /// <summary>
        /// The called when a reactivation operation completes.
        /// </summary>
        private void OnReactivateSessionComplete(IAsyncResult result)
        {
            // The flag check means the formatted trace line is only built when program-flow
            // tracing is on; the matching exit line is written in the finally block.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnReactivateSessionComplete(SessionId={0})", m_sessionId);
            }

            // The async state of the activate call is the ReactivateAsyncResult that started it.
            // This cast sits outside the try, so a different state object would throw to the
            // caller instead of going through the error handling below.
            ReactivateAsyncResult request = (ReactivateAsyncResult)result.AsyncState;

            try
            {                
                // complete the reactivation.
                byte [] serverNonce;
                StatusCodeCollection results;
                DiagnosticInfoCollection diagnosticInfos;
                // Any exception from ending the activation goes to the catch block, which disposes
                // this request's channel session and decides whether to fault, reconnect or wait.
                request.Session.EndActivateSession(result, out serverNonce, out results, out diagnosticInfos);

                // check the state.
                lock (m_lock)
                {
                    // The result is rejected in three cases: the session is no longer
                    // Reactivating, the request has already completed, or a newer connect attempt
                    // has raised m_connectCounter past this request's counter. Throwing here sends
                    // even a successful server reply down the error path.
                    if (m_state != State.Reactivating || request.IsCompleted || request.ConnectCounter < m_connectCounter)
                    {
                        throw new StatusException(StatusCodes.BadOperationAbandoned);
                    }

                    // clear the reconnect request.
                    if (Object.ReferenceEquals(m_currentReconnectRequest, request))
                    {
                        // The slot is only cleared when it still holds this request, so a newer
                        // reconnect request stored there is not lost.
                        m_currentReconnectRequest = null;
                    }

                    // update the authentication token and session id.
                    m_authenticationToken = request.AuthenticationToken;
                    // The token, id, nonce, certificates and channel session are replaced together
                    // under the lock. Other threads therefore never see a new session id paired
                    // with the old channel or token.
                    m_sessionId = request.SessionId;
                    m_serverNonce = request.ServerNonce = serverNonce;
                    m_serverCertificate = request.ServerCertificate;
                    m_serverCertificateChain = request.ServerCertificateChain;
                    m_session = request.Session;
                
                    // The nonce is cast to ByteString only so the trace can format it; the trace
                    // is written inside the lock, so the logged values match what was just stored.
                    if (TraceBase<TraceClientModuleInfo>.IncludeData)
                    {
                        TraceBlock tb = TraceBase<TraceClientModuleInfo>.StartDataBlock();

                        TraceBase<TraceClientModuleInfo>.Data(tb, "-- Session.Reactivated {");
                        TraceBase<TraceClientModuleInfo>.Data(tb, "--    SessionId={0}", m_sessionId);
                        TraceBase<TraceClientModuleInfo>.Data(tb, "--    AuthenticationToken={0}", m_authenticationToken);
                        TraceBase<TraceClientModuleInfo>.Data(tb, "--    ServerNonce={0}", (ByteString)m_serverNonce);
                        TraceBase<TraceClientModuleInfo>.Data(tb, "--    ServerCertificate={0}", m_serverCertificate);
                        TraceBase<TraceClientModuleInfo>.Data(tb, "-- } Session.Reactivated");

                        TraceBase<TraceClientModuleInfo>.EndDataBlock(tb);
                    }
                }

                // update the state.
                ChangeSessionState(State.Connected);

                // reactivate all the subscriptions registered with the session.
                List<Subscription> subscriptions = null;

                // The subscriptions are copied under the lock so that Reactivate runs outside it.
                // Adds and removes during the loop cannot then break the enumeration.
                lock (m_lock)
                {
                    subscriptions = new List<Subscription>(m_subscriptions.Values);
                }

                foreach (Subscription subscription in subscriptions)
                {
                    // Each subscription is reactivated with the same request settings as the
                    // session reactivation.
                    subscription.Reactivate(request.RequestSettings);
                }

                // signal complete.
                request.OperationCompleted();

                // read NamespaceArray
                ReadValueIdCollection nodesToRead = new ReadValueIdCollection();

                // Two values are read again after reactivation: the server's namespace array and
                // its server array. This is done because a restarted server may have changed them.
                nodesToRead.Add(new ReadValueId(){ NodeId = VariableIds.Server_NamespaceArray, AttributeId = Attributes.Value});
                nodesToRead.Add(new ReadValueId(){ NodeId = VariableIds.Server_ServerArray, AttributeId = Attributes.Value});

                // The read starts after the request is already signalled complete, so callers of
                // the reactivation do not wait for it. The request goes along as state to
                // OnReadNamespaceArrayComplete. A maxAge of 0 and no timestamps ask for current
                // values only.
                BeginRead(nodesToRead, 0, TimestampsToReturn.Neither, null, OnReadNamespaceArrayComplete, request);
            }
            catch (Exception e)
            {
                // ensure the channel is cleaned up.
                request.Session.Dispose();
                // The channel session is disposed and dropped on every failure path, before any
                // decision about retrying.
                request.Session = null;

                // ignore any errors if this is not the active reconnect request.
                if (request.ConnectCounter < m_connectCounter)
                {
                    // A request from an older connect attempt is only faulted: it is not logged,
                    // it does not clear the current request slot and it never triggers a
                    // reconnect.
                    request.Fault(e);
                    return;
                }

                // Failures of the active request are logged before the retry decision, so the
                // original exception is recorded even when a reconnect follows.
                TraceBase<TraceClientModuleInfo>.Error(e, "Error during OnReactivateSessionComplete.");

                // clear the reconnect request.
                lock (m_lock)
                {
                    // As on success, only this request is removed from the slot, so a newer one
                    // stays in place.
                    if (Object.ReferenceEquals(m_currentReconnectRequest, request))
                    {
                        m_currentReconnectRequest = null;
                    }
                }

                // check if reconnect is necessary.
                if (!ReconnectRequired(e, null))
                {
                    // When ReconnectRequired says no reconnect is needed, the error is passed to
                    // the caller through the request and nothing else happens.
                    request.Fault(e);
                    return;
                }

                // try to reconnect using a new channel if the session does not exist in the server.
                StatusException se = e as StatusException;

                // Task-based channel calls can wrap the real error in an AggregateException.
                // Flatten removes nested aggregates so a single underlying cause can be examined.
                var ae = e as AggregateException;

                if (ae != null)
                {
                    ae = ae.Flatten();

                    // Only a flattened aggregate with exactly one inner exception is unwrapped.
                    // With several, se stays null, because the aggregate itself is not a
                    // StatusException, and the request is disposed at the end.
                    if (ae.InnerExceptions != null && ae.InnerExceptions.Count == 1)
                    {
                        // A cancelled task means the activation ran out of time. The request is
                        // disposed without faulting and the watchdog retries later, which is why
                        // the log suggests a larger ReconnectTimeout.
                        if (ae.InnerExceptions[0] is TaskCanceledException)
                        {
                            request.Dispose();
                            TraceBase<TraceClientModuleInfo>.Error(e, "Could not reactivate session. Consider configuring a larger ReconnectTimeout. Watchdog will try again.");
                            return;
                        }

                        // If the single inner exception is not a StatusException, se becomes null
                        // and the code falls through to the watchdog path.
                        se = ae.InnerExceptions[0] as StatusException;
                    }
                }

                // Only status codes accepted by CreateNewSessionOnException lead to an immediate
                // reconnect with a fresh session. All other errors wait for the watchdog.
                if (se != null && CreateNewSessionOnException(se))
                {
                    // This code marks the request so the reconnect cycle knows the server
                    // certificate must be fetched again before a new session is created.
                    if (se.StatusCode.CodeBits == StatusCodes.BadSecurityChecksFailed)
                    {
                        request.ServerCertificateUpdateReqired = true;
                    }

                    TraceBase<TraceClientModuleInfo>.Error(e, "Could not reactivate session. Attempting to reconnect.");
                    // The session id and token are cleared and the state is set to Connecting
                    // before the reconnect cycle starts. The cycle reuses this request and is
                    // passed true.
                    m_sessionId = null;
                    m_authenticationToken = null;
                    ChangeSessionState(State.Connecting);

                    BeginReconnectCycle(request, true);
                    return;
                }

                // dispose reconnect request and wait for watchdog to call BeginReconnectCycle.
                request.Dispose();
                // On this path the request is disposed without being faulted; the periodic
                // watchdog starts the next reconnect attempt.
                TraceBase<TraceClientModuleInfo>.Error(e, "Could not reactivate session. Watchdog will try again.");
            }
            finally
            {
                // This runs on every exit, including the early returns in the catch block, so each
                // entry trace has a matching exit trace.
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnReactivateSessionComplete");
                }
            }
        }

        /// <summary>
        /// Compares only the CodeBits of the status, so exactly four codes (session closed, invalid
        /// session id, invalid application signature, failed security checks) ask for a new
        /// session. It is virtual, so a subclass can change the list.
        /// </summary>
        protected virtual bool CreateNewSessionOnException(StatusException se)
        {
            StatusCode statusCode = se.StatusCode;
            switch (statusCode.CodeBits) {
            case StatusCodes.BadSessionClosed:
            case StatusCodes.BadSessionIdInvalid:
            case StatusCodes.BadApplicationSignatureInvalid:
            case StatusCodes.BadSecurityChecksFailed:
                return true;
            }
            return false;
        }        
        
        /// <summary>
        /// Begins an asynchronous request that creates a new subscription.
        /// </summary>
        internal IAsyncResult BeginCreateSubscription(
            Subscription subscription,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            // Entry and exit tracing wrap the whole method. The try has no catch, so a failed
            // state check or send reaches the caller directly.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginCreateSubscription(SessionId={0})", m_sessionId);
            }
            
            // If CheckSessionState or the send throws, no request object reaches the caller and no
            // completion callback is registered.
            try
            {
                // check the session state.
                CheckSessionState(State.Connected);

                // create the request header.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create the request state object.
                CreateSubscriptionAsyncResult request = new CreateSubscriptionAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?DefaultRequestSettings:settings,
                    Subscription = subscription,
                    Priority = subscription.Priority,
                    MaxNotificationsPerPublish = subscription.MaxNotificationsPerPublish,
                    PublishingEnabled = subscription.PublishingEnabled
                };

                // Besides the request fields, these hold the keep-alive and lifetime counts that
                // the service call takes instead of the subscription's times.
                uint maxKeepAliveCount;
                uint lifetimeCount;
                // The subscription's keep-alive time and lifetime are turned into counts based on
                // the publishing interval. The interval itself is sent as it is.
                AdjustSubscriptionIntervals(subscription.PublishingInterval, subscription.MaxKeepAliveTime, subscription.Lifetime, out maxKeepAliveCount, out lifetimeCount);

                // sends the request.
                request.Session.BeginCreateSubscription(
                    requestHeader,
                    subscription.PublishingInterval,
                    lifetimeCount,
                    maxKeepAliveCount,
                    subscription.MaxNotificationsPerPublish,
                    subscription.PublishingEnabled,
                    subscription.Priority,
                    OnCreateSubscriptionComplete,
                    request);

                // return the request.
                return request;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginCreateSubscription");
                }
            }
        }
        
        /// <summary>
        /// Completes an asynchronous request that creates a new subscription.
        /// </summary>
        internal void EndCreateSubscription(
            IAsyncResult result)
        {
            // The End methods are the only place where server results are written onto the
            // Subscription object.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndCreateSubscription(SessionId={0})", m_sessionId);
            }

            // WaitForComplete blocks until OnCreateSubscriptionComplete has either completed or
            // faulted the request.
            try
            {                
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);

                // The server-assigned id and the revised times come from the callback. Priority,
                // notification limit and publishing flag are the values recorded at send time,
                // because the server does not revise them.
                CreateSubscriptionAsyncResult request = (CreateSubscriptionAsyncResult)result;
                request.Subscription.SubscriptionId = request.SubscriptionId;
                request.Subscription.CurrentPublishingInterval = request.RevisedPublishingInterval;
                request.Subscription.CurrentLifetime = request.RevisedLifetime;
                request.Subscription.CurrentMaxKeepAliveTime = request.RevisedMaxKeepAliveTime;
                request.Subscription.CurrentPriority = request.Priority;
                request.Subscription.CurrentMaxNotificationsPerPublish = request.MaxNotificationsPerPublish;
                request.Subscription.CurrentPublishingEnabled = request.PublishingEnabled;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndCreateSubscription");
                }
            }
        }
        
        /// <summary>
        /// Called when a CreateSubscription request completes.
        /// </summary>
        private void OnCreateSubscriptionComplete(IAsyncResult result)
        {
            // This runs on the channel's completion thread, not the thread that called
            // BeginCreateSubscription.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnCreateSubscriptionComplete(SessionId={0})", m_sessionId);
            }

            // The async state is the CreateSubscriptionAsyncResult built in
            // BeginCreateSubscription.
            CreateSubscriptionAsyncResult request = (CreateSubscriptionAsyncResult)result.AsyncState;

            try
            {
                // complete the result.
                uint subscriptionId;
                double revisedPublishingInterval;
                uint revisedLifetimeCount;
                uint revisedMaxKeepAliveCount;

                // If the channel call failed, the exception is stored on the request by the catch
                // block and raised to the caller from the End method.
                request.Session.EndCreateSubscription(
                    result,
                    out subscriptionId,
                    out revisedPublishingInterval,
                    out revisedLifetimeCount,
                    out revisedMaxKeepAliveCount);

                // check for disconnect.
                if (!Object.ReferenceEquals(request.Session, m_session))
                {
                    // If the channel session was replaced while the call was in flight, the new
                    // subscription is not registered locally and the request fails as abandoned.
                    request.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // Logged before the subscription is added to the session map, with the new
                // server-assigned id.
                TraceBase<TraceClientModuleInfo>.Info("SUBSCRIPTION CREATED: [{0}] #{1}", m_sessionId, subscriptionId);

                // save results.
                request.SubscriptionId = subscriptionId;
                request.RevisedPublishingInterval = revisedPublishingInterval;
                // The server returns counts, which are converted back to times by multiplying by
                // the revised interval. For example, an interval of 500 ms and a lifetime count of
                // 30 give 15000 ms.
                request.RevisedLifetime = revisedLifetimeCount * revisedPublishingInterval;
                // For example, a keep-alive count of 10 at 500 ms gives a MaxKeepAliveTime of 5000
                // ms.
                request.RevisedMaxKeepAliveTime = revisedMaxKeepAliveCount * revisedPublishingInterval;

                // add the subscription to the set mananaged by the session.
                lock (m_lock)
                {
                    // The map is keyed by the server's id; the indexer replaces any entry that
                    // already uses the same id.
                    m_subscriptions[request.SubscriptionId] = request.Subscription;
                }

                // signal completion.
                request.OperationCompleted();
            }
            catch (Exception exception)
            {
                // Every failure, including a cast or send error inside the try, ends in Fault so
                // that the End method does not wait forever.
                request.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnCreateSubscriptionComplete");
                }
            }
        }
        
        /// <summary>
        /// Begins an asynchronous request that modifies an existing subscription.
        /// </summary>
        internal IAsyncResult BeginModifySubscription(
            Subscription subscription,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            // Works like the create path, but targets an existing server subscription by its
            // current SubscriptionId.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginModifySubscription(SessionId={0})", m_sessionId);
            }

            // A subscription can only be modified while the session is Connected; otherwise the
            // state check throws to the caller.
            try
            {
                // check the session state.
                CheckSessionState(State.Connected);

                // create the request header.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create the request state object.
                ModifySubscriptionAsyncResult request = new ModifySubscriptionAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?DefaultRequestSettings:settings,
                    Subscription = subscription,
                    Priority = subscription.Priority,
                    MaxNotificationsPerPublish = subscription.MaxNotificationsPerPublish
                };

                // determine the value for lifetime and keep alive count.
                uint maxKeepAliveCount;
                // The publishing flag is not part of this request; publishing is switched through
                // BeginSetPublishingMode.
                uint lifetimeCount;
                // Counts are computed exactly as in BeginCreateSubscription, so a modify with
                // unchanged settings sends the same counts.
                AdjustSubscriptionIntervals(subscription.PublishingInterval, subscription.MaxKeepAliveTime, subscription.Lifetime, out maxKeepAliveCount, out lifetimeCount);

                // sends the request.
                request.Session.BeginModifySubscription(
                    requestHeader,
                    subscription.SubscriptionId,
                    subscription.PublishingInterval,
                    lifetimeCount,
                    maxKeepAliveCount,
                    subscription.MaxNotificationsPerPublish,
                    subscription.Priority,
                    OnModifySubscriptionComplete,
                    request);

                // return the request.
                return request;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginModifySubscription");
                }
            }
        }
        
        /// <summary>
        /// Completes an asynchronous request that modifies an existing subscription.
        /// </summary>
        internal void EndModifySubscription(
            IAsyncResult result)
        {
            // The subscription's id is not touched here, because a modify keeps the server id.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndModifySubscription(SessionId={0})", m_sessionId);
            }

            // This waits for OnModifySubscriptionComplete before reading any revised value.
            try
            {                
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);

                // The revised interval and times come from the server; priority and notification
                // limit are the values recorded when the request was sent.
                ModifySubscriptionAsyncResult request = (ModifySubscriptionAsyncResult)result;
                request.Subscription.CurrentPublishingInterval = request.RevisedPublishingInterval;
                request.Subscription.CurrentLifetime = request.RevisedLifetime;
                request.Subscription.CurrentMaxKeepAliveTime = request.RevisedMaxKeepAliveTime;
                request.Subscription.CurrentPriority = request.Priority;
                request.Subscription.CurrentMaxNotificationsPerPublish = request.MaxNotificationsPerPublish;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndModifySubscription");
                }
            }
        }
        
        /// <summary>
        /// Called when a ModifySubscription request completes.
        /// </summary>
        private void OnModifySubscriptionComplete(IAsyncResult result)
        {
            // Unlike the create callback, this one does not touch the subscription map, because
            // the id has not changed.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnModifySubscriptionComplete(SessionId={0})", m_sessionId);
            }

            // The async state is the ModifySubscriptionAsyncResult built in
            // BeginModifySubscription.
            ModifySubscriptionAsyncResult request = (ModifySubscriptionAsyncResult)result.AsyncState;

            try
            {
                // complete the result.
                double revisedPublishingInterval;
                uint revisedLifetimeCount;
                uint revisedMaxKeepAliveCount;
                // The revised counts are returned separately and converted to times further down.
                request.Session.EndModifySubscription(
                    result,
                    out revisedPublishingInterval,
                    out revisedLifetimeCount,
                    out revisedMaxKeepAliveCount);

                // check for disconnect.
                if (!Object.ReferenceEquals(request.Session, m_session))
                {
                    // A reply that arrives on a replaced channel session is discarded as abandoned
                    // and does not update the subscription.
                    request.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // save the result.
                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    TraceBlock tb = TraceBase<TraceClientModuleInfo>.StartDataBlock();

                    TraceBase<TraceClientModuleInfo>.Data(tb, "-- EndModifySubscription {");
                    TraceBase<TraceClientModuleInfo>.Data(tb, "--    RevisedPublishingInterval={0}", revisedPublishingInterval);
                    TraceBase<TraceClientModuleInfo>.Data(tb, "--    RevisedLifetimeCount={0}", revisedLifetimeCount);
                    TraceBase<TraceClientModuleInfo>.Data(tb, "--    RevisedMaxKeepAliveCount={0}", revisedMaxKeepAliveCount);
                    TraceBase<TraceClientModuleInfo>.Data(tb, "-- } EndModifySubscription");

                    TraceBase<TraceClientModuleInfo>.EndDataBlock(tb);
                }

                request.RevisedPublishingInterval = revisedPublishingInterval;
                // Uses the same conversion as create: a lifetime count of 60 at 250 ms gives 15000
                // ms.
                request.RevisedLifetime = revisedLifetimeCount * revisedPublishingInterval;
                request.RevisedMaxKeepAliveTime = revisedMaxKeepAliveCount * revisedPublishingInterval;

                // signal completion.
                request.OperationCompleted();
            }
            catch (Exception exception)
            {
                // Send and cast errors are also turned into a fault, so EndModifySubscription
                // always returns or throws.
                request.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnModifySubscriptionComplete");
                }
            }
        }
        
        /// <summary>
        /// Begins an asynchronous request that deletes an existing subscription.
        /// </summary>
        internal IAsyncResult BeginDeleteSubscription(
            uint subscriptionId,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            // Deletion takes only the id, not the Subscription object, so it can be used for
            // subscriptions that are no longer in the map.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginDeleteSubscription(SessionId={0})", m_sessionId);
            }

            // A session that is not Connected rejects the delete before the local map is changed.
            try
            {
                // check the session state.
                CheckSessionState(State.Connected);

                // create the request header.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create the request state object.
                DeleteSubscriptionAsyncResult request = new DeleteSubscriptionAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?DefaultRequestSettings:settings
                };

                // The log line and the removal from the local map happen before the request is
                // sent. The subscription therefore leaves the map even if the server call later
                // fails.
                TraceBase<TraceClientModuleInfo>.Info("SUBSCRIPTION DELETED [{0}] {1}", m_sessionId, subscriptionId);

                // remove the subscription.
                RemoveSubscription(subscriptionId);
                
                // sends the request.
                request.Session.BeginDeleteSubscriptions(
                    requestHeader,
                    new UInt32Collection(new uint[] { subscriptionId }),
                    OnDeleteSubscriptionComplete,
                    request);

                // return the request.
                return request;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginDeleteSubscription");
                }
            }
        }
        
        /// <summary>
        /// Completes an asynchronous request that deletes an existing subscription.
        /// </summary>
        internal void EndDeleteSubscription(
            IAsyncResult result)
        {
            // Unlike the other End methods, this one updates no Subscription; it only checks the
            // single result.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndDeleteSubscription(SessionId={0})", m_sessionId);
            }

            // This waits for OnDeleteSubscriptionComplete, which fills Results.
            try
            {                
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);

                // Exactly one result is expected because one id was sent. A missing list or any
                // other count throws BadUnknownResponse, and a bad result is thrown as its own
                // status.
                DeleteSubscriptionAsyncResult request = (DeleteSubscriptionAsyncResult)result;

                if (request.Results == null || request.Results.Count != 1)
                {
                    throw new StatusException(StatusCodes.BadUnknownResponse);
                }

                if (StatusCode.IsBad(request.Results[0]))
                {
                    throw new StatusException(request.Results[0]);
                }
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndDeleteSubscription");
                }
            }
        }
        
        /// <summary>
        /// Removes a subscription from the session.
        /// </summary>
        internal void RemoveSubscription(uint subscriptionId)
        {
            // The lock matches the one used by every other access to m_subscriptions. Removing an
            // id that is not in the dictionary does nothing.
            lock (m_lock)
            {
                TraceBase<TraceClientModuleInfo>.Info("REMOVE SUBSCRIPTION: #{0}", subscriptionId);
                m_subscriptions.Remove(subscriptionId);
            }
        }

        /// <summary>
        /// Registers a subscription under its current SubscriptionId and replaces any entry with
        /// the same id. The info trace is only built when info tracing is on.
        /// </summary>
        internal void AddSubscription(Subscription subscription)
        {
            lock (m_lock)
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInfo)
                {
                    TraceBase<TraceClientModuleInfo>.Info("ADD SUBSCRIPTION: #{0}", subscription.SubscriptionId);
                }
                m_subscriptions[subscription.SubscriptionId] = subscription;
            }
        }
        
        /// <summary>
        /// Called when a DeleteSubscription request completes.
        /// </summary>
        private void OnDeleteSubscriptionComplete(IAsyncResult result)
        {
            // Completes the server-side delete; the local map entry was already removed in
            // BeginDeleteSubscription.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnDeleteSubscriptionComplete(SessionId={0})", m_sessionId);
            }

            // The async state is the DeleteSubscriptionAsyncResult from BeginDeleteSubscription.
            DeleteSubscriptionAsyncResult request = (DeleteSubscriptionAsyncResult)result.AsyncState;

            try
            {
                // complete the result.
                StatusCodeCollection results;
                DiagnosticInfoCollection diagnosticInfos;
                
                // The response is kept because its string table is needed to expand bad status
                // codes.
                var response = request.Session.EndDeleteSubscriptions(
                    result,
                    out results,
                    out diagnosticInfos);

                // check for disconnect.
                if (!Object.ReferenceEquals(request.Session, m_session))
                {
                    // A reply that arrives after the channel session was replaced does not set
                    // Results and faults as abandoned.
                    request.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for bad status codes.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Each bad code is rebuilt together with the diagnostic info at the same index
                    // and the response's string table, so the exception thrown in the End method
                    // carries the server's details.
                    if (StatusCode.IsBad(results[ii]))
                    {
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, response.StringTable);
                    }
                }

                // save results.
                request.Results = results;

                // signal completion.
                request.OperationCompleted();
            }
            catch (Exception exception)
            {
                // Exceptions, including a null results list that makes the loop throw, end in
                // Fault.
                request.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnDeleteSubscriptionComplete");
                }
            }
        }
        
        /// <summary>
        /// Begins an asynchronous request to set the publishing mode for the subscription.
        /// </summary>
        internal IAsyncResult BeginSetPublishingMode(
            Subscription subscription,
            bool publishingEnabled,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            // Only the one subscription passed in is addressed; its current SubscriptionId is sent
            // as a one-element list.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginSetPublishingMode(SessionId={0})", m_sessionId);
            }

            // A publishing-mode change needs a Connected session; the state check throws
            // otherwise.
            try
            {
                // check the session state.
                CheckSessionState(State.Connected);

                // create the request header.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create the request state object.
                SetPublishingModeAsyncResult request = new SetPublishingModeAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?DefaultRequestSettings:settings,
                    Subscription = subscription,
                    PublishingEnabled = publishingEnabled
                };

                // sends the request.
                m_session.BeginSetPublishingMode(
                    requestHeader,
                    request.PublishingEnabled,
                    new UInt32Collection(new uint[] { request.Subscription.SubscriptionId }),
                    OnSetPublishingModeComplete,
                    request);

                // return the request.
                return request;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginSetPublishingMode");
                }
            }
        }
        
        /// <summary>
        /// Completes an asynchronous request to set the publishing mode for the subscription.
        /// </summary>
        internal void EndSetPublishingMode(
            IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndSetPublishingMode(SessionId={0})", m_sessionId);
            }

            try
            {                
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);

                // Results are filled by OnSetPublishingModeComplete, and one result is expected
                // for the one id sent.
                SetPublishingModeAsyncResult request = (SetPublishingModeAsyncResult)result;

                if (request.Results == null || request.Results.Count != 1)
                {
                    throw new StatusException(StatusCodes.BadUnknownResponse);
                }

                if (StatusCode.IsBad(request.Results[0]))
                {
                    throw new StatusException(request.Results[0]);
                }

                // CurrentPublishingEnabled changes only after the server reports a good result.
                // Any earlier throw leaves it as it was.
                request.Subscription.CurrentPublishingEnabled = request.PublishingEnabled;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndSetPublishingMode");
                }
            }
        }
        
        /// <summary>
        /// Called when a SetPublishingMode request completes.
        /// </summary>
        private void OnSetPublishingModeComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnSetPublishingModeComplete(SessionId={0})", m_sessionId);
            }

            // The async state is the SetPublishingModeAsyncResult built in BeginSetPublishingMode.
            SetPublishingModeAsyncResult request = (SetPublishingModeAsyncResult)result.AsyncState;

            try
            {
                // complete the result.
                StatusCodeCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                
                // The response is kept for its string table, which is used when bad codes are
                // rebuilt.
                var response = request.Session.EndSetPublishingMode(
                    result,
                    out results,
                    out diagnosticInfos);

                // check for disconnect.
                if (!Object.ReferenceEquals(request.Session, m_session))
                {
                    // Results from a replaced channel session are abandoned, so a stale reply
                    // never changes the publishing flag.
                    request.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for bad status codes.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Same expansion as for delete: bad codes are rebuilt with the diagnostics at
                    // their index.
                    if (StatusCode.IsBad(results[ii]))
                    {
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, response.StringTable);
                    }
                }

                // save results.
                request.Results = results;

                // signal completion.
                request.OperationCompleted();
            }
            catch (Exception exception)
            {
                // Every error is stored on the request and raised from EndSetPublishingMode.
                request.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnSetPublishingModeComplete");
                }
            }
        }

        /// <summary>
        /// Starts as many asynchronous publish operations as defined by <see cref="PublishPipelineDepth"/>.
        /// </summary>
        internal void StartPublishing()
        {
            // count is the desired number of outstanding publish requests. The lock block then
            // caps it and works out how many requests are already counted in
            // m_setPointPublishCount.
            int count = DefaultPublishCount();
            int startFrom;

            lock (m_lock)
            {
                // A pending decrement lowers the cap once and is then reset to 0. For example,
                // with the cap at 100, a set point of 6 and a decrement of 2, the cap becomes 6 −
                // 2 = 4 and the set point becomes 4.
                if (m_maxPublishDecrement > 0)
                {
                    // When the cap equals 100, it is first set to the current set point and the
                    // decrement is applied from there.
                    if (m_maxPublishCount == 100)
                    {
                        m_maxPublishCount = m_setPointPublishCount;
                    }

                    m_maxPublishCount -= m_maxPublishDecrement;
                    m_maxPublishDecrement = 0;
                    m_setPointPublishCount = m_maxPublishCount;
                }

                // Above the cap, the cap rises by one and count is clamped to it. A desired count
                // of 8 with a cap of 4 gives 5, so the cap can grow by at most one per call.
                if (count > m_maxPublishCount)
                {
                    m_maxPublishCount++;
                    count = m_maxPublishCount;
                }

                // With no publish requests outstanding, the set point is reset to 0, so the loop
                // below starts the full count.
                if (PublishRequestCount == 0)
                {
                    m_setPointPublishCount = 0;
                }

                // Only the requests between the set point and count are started. For example, a
                // set point of 3 and a count of 5 start two publishes.
                startFrom = m_setPointPublishCount;

                // The set point is only raised here, never lowered; a count at or below it starts
                // no publishes.
                if (count > m_setPointPublishCount)
                {
                    m_setPointPublishCount = count;
                }
            }

            // BeginPublish is called outside the lock, once for each missing request.
            for (int ii = startFrom; ii < count; ii++)
            {
                BeginPublish();
            }
        }

        /// <summary>
        /// Returns the target number of publish requests from the number of registered
        /// subscriptions and PublishPipelineDepth.
        /// </summary>
        internal int DefaultPublishCount()
        {
            int count = m_subscriptions.Count;

            // add publish requests to pipeline.
            if (PublishPipelineDepth > 0)
            {
                // With a positive depth, the target is subscriptions plus depth; for example, 3
                // subscriptions and a depth of 2 give 5.
                count += (int)PublishPipelineDepth;
            }
            else
            {
                // Without a depth, the target is twice the subscription count but at most 10 more
                // than it. So 3 gives 6, 20 gives 30, and 0 gives 0.
                count = Math.Min(count * 2, count + 10);
            }

            return count;
        }
        #endregion
    }
    #endregion
}
