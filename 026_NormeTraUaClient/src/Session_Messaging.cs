/*
 * Exposes server queries and single-subscription transfer as Begin/End pairs with blocking
 * wrappers, and drives the session's automatic reconnect loop. Each query Begin method checks that
 * the session is connected and builds a request header. It stores the current inner session client
 * in a QueryAsyncResult and starts the inner call; the completion callback copies the response
 * into that result, and the End method blocks on it and returns the copied values. Reconnection
 * flows from BeginReconnectCycle, which arms a repeating timer, to OnReconnectCycle, which either
 * reactivates the existing session or builds a new connect result, then on to BeginReconnect and
 * OnReconnectComplete. These share m_session, m_currentReconnectRequest, m_connectCounter and the
 * publish queues under m_lock, and the connect counter lets a stale attempt see that a newer one
 * has started.
 */
namespace NormeTra.UaClient
{
    using System;
    using System.Collections.Generic;
    using System.IdentityModel.Selectors;
    using System.Threading;
    using NormeTra.UaBase;

    public partial class Session : IDisposable, IMapperContext
    {
        #region Public Methods
        #region BeginTransferSingleSubscription
        /// <summary>
        /// Begins the transfer of a single subscription to this session.
        /// </summary>
        /// <param name="subscription">The subscription to transfer.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An IAsyncResult object representing the operation.</returns>
        public IAsyncResult BeginTransferSingleSubscription(
            Subscription    subscription,
            RequestSettings settings,
            AsyncCallback   callback,
            object          userData)
        {
            // A one-element list lets the multi-subscription transfer do all the work;
            // EndTransferSingleSubscription relies on this by reading only index zero of the
            // returned status codes.
            List<Subscription> subscriptions = new List<Subscription>() { subscription };
            return BeginTransferSubscriptions(subscriptions, settings, callback, userData);
        }
        #endregion

        #region EndTransferSingleSubscription
        /// <summary>
        /// Finishes the transfer of a single subscription.
        /// </summary>
        /// <param name="result">The async result.</param>
        /// <returns>The result of the transfer.</returns>
        public StatusCode EndTransferSingleSubscription(IAsyncResult result)
        {
            // Index zero is the status for the one subscription that
            // BeginTransferSingleSubscription put in the list, so this must only be given results
            // created by that method.
            return EndTransferSubscriptions(result)[0];
        }
        #endregion

        #region Query
        /// <summary>
        /// Queries the server and waits for the result.
        /// </summary>
        /// <param name="queryContext">The query context.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="continuationPoint">The continuation point.</param>
        /// <param name="validationResult">The validation result.</param>
        /// <returns>The data sets returned by the server.</returns>
        public List<QueryDataSet> Query(
            QueryContext    queryContext,
            RequestSettings settings,
            out Byte[]      continuationPoint,
            out QueryValidationResult
                            validationResult)
        {
            // No callback or user data is passed because the caller blocks in EndQuery instead of
            // being notified; the continuation point and validation result come back through the
            // out parameters.
            IAsyncResult result = BeginQuery(queryContext, settings, null, null);
            return EndQuery(result, out continuationPoint, out validationResult);
        }
        #endregion

        #region BeginQuery
        /// <summary>
        /// Queries the server. First it gets a set of data matching the specified query context.
        /// The server wil return a query data set collection and an optional continuation point.
        /// The client can then call QueryNext() using the continuation point. 
        /// The query results can be processed by using the functionality of the QueryDataSet class.
        /// The results for each node returned by the QueryFirst are contained in a type specific
        /// data set which is a table with columns corresponding to the types attributes. 
        /// </summary>
        /// <param name="queryContext">The query context.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback to be called after query has been completed.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An IAsyncResult object representing the operation.</returns>
        /// <exception cref="InvalidOperationException">The session is disconnected.</exception>
        /// <exception cref="StatusNotGoodException">The StatusCode for the operation is not Good.</exception>
        /// <exception cref="SessionIdInvalidException">The session is no longer valid.</exception>
        public IAsyncResult BeginQuery(
            QueryContext    queryContext,
            RequestSettings settings,
            AsyncCallback   callback,
            object          userData)
        {
            TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginQuery(SessionId={0})", m_sessionId);

            // The finally block writes the exit trace whether the method returns or throws, for
            // example when CheckSessionState finds the session not connected.
            try
            {
                // check connected.
                CheckSessionState(State.Connected);

                // fill in request header.
                RequestHeader header = GetRequestHeader(settings);

                // A null context is replaced by a default one so the reads of View, NodeTypes,
                // ContentFilter and the two limits below never dereference null.
                if (queryContext == null)
                {
                    queryContext = new QueryContext();
                }

                // create asynchronous result to use.
                QueryAsyncResult result = new QueryAsyncResult(callback, userData, (int)header.TimeoutHint);
                // The inner session client current at this moment is captured; OnQueryComplete
                // compares it with m_session to tell whether a reconnect replaced the client while
                // the request was in flight. The result's timeout is the header's TimeoutHint.
                result.Session           = m_session;
                // Null settings fall back to DefaultRequestSettings, so the result records the
                // settings the header was built from.
                result.RequestSettings   = (settings == null)?DefaultRequestSettings:settings;
                result.View              = queryContext.View;
                result.NodesToQuery      = new NodeTypeDescriptionCollection(queryContext.NodeTypes);
                result.ContentFilter     = queryContext.ContentFilter;

                // call QueryFirst.
                result.Session.BeginQueryFirst(
                    header,
                    result.View,
                    result.NodesToQuery,
                    result.ContentFilter,
                    queryContext.MaxNumberOfDataSets,
                    queryContext.MaxNumberOfReferences,
                    OnQueryComplete,
                    result);

                // The result is returned before the server answers; it comes back to
                // OnQueryComplete as AsyncState, which fills it in and signals completion.
                return result;
            }
            finally
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginQuery");
            }
        }
        #endregion

        #region EndQuery
        /// <summary>
        /// Returns the query result
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="continuationPoint">The continuation point.</param>
        /// <param name="validationResult">The validation result <see cref="QueryValidationResult"/>.</param>
        /// <returns></returns>
        public List<QueryDataSet> EndQuery(
            IAsyncResult        result,
            out Byte[]          continuationPoint,
            out QueryValidationResult
                                validationResult)
        {
            TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndQuery(SessionId={0})", m_sessionId);

            // WaitForComplete blocks until OnQueryComplete has either completed or faulted the
            // result; the cast below assumes the IAsyncResult was returned by BeginQuery.
            try
            {
                // wait for request to complete.
                AsyncResultBase.WaitForComplete(result);

                // extract the results.
                QueryAsyncResult queryResult = (QueryAsyncResult)result;

                // assign out parameters.
                continuationPoint = queryResult.ContinuationPoint;
                // ValidationResult holds the parsing and content-filter results, with every
                // non-Good status code already rebuilt with its diagnostics by OnQueryComplete.
                validationResult = queryResult.ValidationResult;

                return queryResult.DataSets;
            }
            finally
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndQuery");
            }
        }                
        #endregion

        #region OnQueryComplete
        /// <summary>
        /// Called when a query has completed.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnQueryComplete(IAsyncResult result)
        {
            TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnQueryComplete(SessionId={0})", m_sessionId);

            // get async result object.
            QueryAsyncResult queryResult = (QueryAsyncResult)result.AsyncState;

            // Any exception while reading or validating the response faults the result instead of
            // escaping the callback, so the failure is recorded on the result that EndQuery waits
            // for.
            try
            {
                // read response.
                QueryDataSetCollection dataSets;
                byte[] continuationPoint;
                ParsingResultCollection parsingResults;
                DiagnosticInfoCollection operationDiagnostics;
                ContentFilterResult filterResults;

                // The inner call is ended first, so its response is read even when the result is
                // then abandoned by the check below.
                ResponseHeader responseHeader = queryResult.Session.EndQueryFirst(
                    result,
                    out dataSets,
                    out continuationPoint,
                    out parsingResults,
                    out operationDiagnostics,
                    out filterResults);

                // If m_session no longer refers to the client that started this query, a reconnect
                // replaced or cleared it in between (BeginReconnect disposes the old client and
                // sets m_session to null). The response is then discarded and the caller gets
                // BadOperationAbandoned.
                if (!Object.ReferenceEquals(queryResult.Session, m_session))
                {
                    queryResult.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                #region ValidateResponse
                // Each parsing result whose status is not Good has its code rebuilt from the code,
                // its own index, operationDiagnostics and the response's string table; a failure
                // at index 2 is passed 2 together with operationDiagnostics. Good codes are left
                // untouched.
                if (parsingResults != null)
                {
                    for (int ii = 0; ii < parsingResults.Count; ii++)
                    {
                        if (parsingResults[ii].StatusCode != StatusCodes.Good)
                        {
                            parsingResults[ii].StatusCode = new StatusCode(
                                parsingResults[ii].StatusCode,
                                ii,
                                operationDiagnostics,
                                responseHeader.StringTable);
                        }

                        // The same rebuilding is done one level down for the per-data status
                        // codes, using this parsing result's own DataDiagnosticInfos with the data
                        // index jj.
                        StatusCodeCollection dataStatusCodes = parsingResults[ii].DataStatusCodes;

                        if (dataStatusCodes != null)
                        {
                            for (int jj = 0; jj < dataStatusCodes.Count; jj++)
                            {
                                if (dataStatusCodes[jj] != StatusCodes.Good)
                                {
                                    dataStatusCodes[jj] = new StatusCode(
                                        dataStatusCodes[jj],
                                        jj,
                                        parsingResults[ii].DataDiagnosticInfos,
                                        responseHeader.StringTable);
                                }
                            }
                        }

                        // The per-result diagnostic list is dropped only after the inner loop,
                        // which still reads it while rebuilding the data codes.
                        parsingResults[ii].DataDiagnosticInfos = null;
                    }
                }

                // Content-filter results follow the same two-level pattern: element codes are
                // rebuilt with ElementDiagnosticInfos, operand codes with the element's own
                // OperandDiagnosticInfos.
                if (filterResults != null)
                {
                    ContentFilterElementResultCollection elementResults = filterResults.ElementResults;

                    if (elementResults != null)
                    {
                        for (int ii = 0; ii < elementResults.Count; ii++)
                        {
                            if (elementResults[ii].StatusCode != StatusCodes.Good)
                            {
                                elementResults[ii].StatusCode = new StatusCode(
                                    elementResults[ii].StatusCode,
                                    ii,
                                    filterResults.ElementDiagnosticInfos,
                                    responseHeader.StringTable);
                            }

                            StatusCodeCollection operandStatusCodes = elementResults[ii].OperandStatusCodes;

                            if (operandStatusCodes != null)
                            {
                                for (int jj = 0; jj < operandStatusCodes.Count; jj++)
                                {
                                    if (operandStatusCodes[jj] != StatusCodes.Good)
                                    {
                                        operandStatusCodes[jj] = new StatusCode(
                                            operandStatusCodes[jj],
                                            jj,
                                            elementResults[ii].OperandDiagnosticInfos,
                                            responseHeader.StringTable);
                                    }
                                }
                            }

                            // Cleared only after its operand loop finishes, since that loop passes
                            // it into each rebuilt operand code.
                            elementResults[ii].OperandDiagnosticInfos = null;
                        }
                    }

                    // ElementDiagnosticInfos is cleared after all elements, because each non-Good
                    // element's rebuild reads from it.
                    filterResults.ElementDiagnosticInfos = null;
                }
                    #endregion

                // Built even when both parts are null, so a completed query always yields a
                // validation result object, though its Results and FilterResult may be null.
                queryResult.ValidationResult = new QueryValidationResult();
                queryResult.ValidationResult.Results = parsingResults;
                queryResult.ValidationResult.FilterResult = filterResults;

                // save outputs.
                queryResult.ContinuationPoint = continuationPoint;
                // Outputs are stored before OperationCompleted, so a caller released from
                // WaitForComplete reads the final values.
                queryResult.DataSets = dataSets;

                // mark operation complete
                queryResult.OperationCompleted();
            }
            catch (Exception e)
            {
                queryResult.Fault(e);
            }
            finally
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnQueryComplete");
            }
        }
        #endregion

        /// <summary>
        /// Queries the next using the continuationPoint obtained from a previous query
        /// </summary>
        /// <param name="continuationPoint">The continuation point.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="revisedContinuationPoint">The revised continuation point.
        /// If the result is null the revised continuation point will be null.</param>
        /// <returns></returns>
        public List<QueryDataSet> QueryNext(
            Byte[] continuationPoint,
            Boolean releaseContinuationPoint,
            RequestSettings settings,
            out Byte[] revisedContinuationPoint)
        {
            // Blocking wrapper with no callback: EndQueryNext waits for OnQueryNextComplete before
            // returning the next data sets and the server's revised continuation point.
            IAsyncResult result = BeginQueryNext(
                continuationPoint,
                releaseContinuationPoint,
                settings,
                null,
                null);

            return EndQueryNext(result, out revisedContinuationPoint);
        }

        #region BeginQueryNext
        /// <summary>
        /// Queries the next.
        /// </summary>
        /// <param name="continuationPoint">The continuation point. Cannot be null.</param>
        /// <param name="releaseContinuationPoint">If set to <c>true</c> then continuationPoint will be released.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
        public IAsyncResult BeginQueryNext(
            Byte[]          continuationPoint,
            Boolean         releaseContinuationPoint,
            RequestSettings settings,
            AsyncCallback   callback,
            Object          userData)
        {
            TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginQueryNext(SessionId={0})", m_sessionId);

            try
            {
                // check connected.
                CheckSessionState(State.Connected);

                // fill in request header.
                RequestHeader header = GetRequestHeader(settings);

                // create asynchronous result to use.
                QueryAsyncResult result = new QueryAsyncResult(callback, userData, (int)header.TimeoutHint);
                // As in BeginQuery, the current inner client is captured so OnQueryNextComplete
                // can abandon the response if a reconnect swapped it. No view, node types or
                // filter are recorded; the continuation point alone identifies the query to the
                // server.
                result.Session         = m_session;
                result.RequestSettings = (settings == null)?DefaultRequestSettings:settings;

                // call QueryNext.
                result.Session.BeginQueryNext(
                    header,
                    releaseContinuationPoint,
                    continuationPoint,
                    OnQueryNextComplete,
                    result);

                return result;
            }
            finally
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginQueryNext");
            }
        }
        #endregion

        #region EndQueryNext
        /// <summary>
        /// Executes the EndQueryNext.
        /// </summary>
        /// <param name="result">The async result for EndQueryNext.</param>
        /// <param name="revisedContinuationPoint">The revised continuation point.</param>
        /// <returns>The query next result.</returns>
        public List<QueryDataSet> EndQueryNext(
            IAsyncResult result,
            out Byte[] revisedContinuationPoint)
        {
            TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndQueryNext(SessionId={0})", m_sessionId);

            try
            {
                // wait for request to complete.
                AsyncResultBase.WaitForComplete(result);

                // extract the results.
                QueryAsyncResult queryResult = (QueryAsyncResult)result;

                // assign out parameters.
                revisedContinuationPoint = queryResult.ContinuationPoint;

                // Only ContinuationPoint and DataSets are set by OnQueryNextComplete, so
                // ValidationResult is not returned for a QueryNext call.
                return queryResult.DataSets;
            }
            finally
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndQueryNext");
            }
        }
        #endregion

        #region OnQueryNextComplete
        /// <summary>
        /// Called when a QueryNext has completed.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnQueryNextComplete(IAsyncResult result)
        {
            TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnQueryNextComplete(SessionId={0})", m_sessionId);

            // get async result object.
            QueryAsyncResult queryResult = (QueryAsyncResult)result.AsyncState;

            try
            {
                // read response.
                QueryDataSetCollection dataSets;
                byte[] continuationPoint;

                queryResult.Session.EndQueryNext(
                    result,
                    out dataSets,
                    out continuationPoint);

                // Same guard as in OnQueryComplete: a response for an inner client that has since
                // been replaced faults with BadOperationAbandoned instead of delivering its data.
                if (!Object.ReferenceEquals(queryResult.Session, m_session))
                {
                    queryResult.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }
                
                // save outputs.
                queryResult.ContinuationPoint = continuationPoint;
                queryResult.DataSets = dataSets;

                // mark operation complete
                queryResult.OperationCompleted();
            }
            catch (Exception e)
            {
                queryResult.Fault(e);
            }
            finally
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnQueryNextComplete");
            }
        }
        #endregion
        #endregion

        #region BeginReconnect (Client Internal)
        /// <summary>
        /// Starts one reconnect attempt. It tears down the old inner client, then either asks
        /// discovery for endpoints, continuing in OnGetEndpointsComplete, or creates a new inner
        /// client and sends CreateSession directly, continuing in OnCreateSessionComplete. The
        /// direct path generates a 32-byte client nonce, checks the application description with
        /// ApplicationLicenseManager, caches the endpoint, and sends a SessionTimeout of 0 as
        /// 300000. The application certificate's raw data is sent only when a certificate is set.
        /// Failures in this synchronous part are handled in the catch block and not thrown to the
        /// caller.
        /// </summary>
        private void BeginReconnect(ConnectAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginReconnect(ConnectCounter={0}, SessionId={1})", result.ConnectCounter, m_sessionId);
            }

            try
            {
                // The old client is disposed and the publish requests and queue are cleared so
                // nothing from the dead connection is carried over. Recording this attempt as
                // current makes OnReconnectCycle skip its timer ticks until the attempt is
                // cleared.
                lock (m_lock)
                {
                    // clean up old sessions.
                    if (m_session != null)
                    {
                        m_session.Dispose();
                        m_session = null;
                    }

                    m_publishRequests.Clear();
                    m_publishQueue.Clear();
                    m_publishThreadActive = false;
                    m_currentReconnectRequest = result;
                }

                // The header uses the attempt's own settings, which OnReconnectCycle builds with
                // ReconnectTimeout as the operation timeout.
                RequestHeader requestHeader = GetRequestHeader(result.RequestSettings);

                // only need to call GetEndpoints if server uses new transport profile.
                if (result.Endpoint == null
                ||  String.IsNullOrEmpty(result.Endpoint.TransportProfileUri)
                || (result as ReconnectAsyncResult)?.ServerCertificateUpdateRequired == true)
                {
                    // discovery endpoints for initial connect.
                    result.Discovery = DiscoveryClient.Create(
                        Application,
                        null,
                        GetDiscoveryUrlFromUrl(result.EndpointUrl, result.TransportProfileUri),
                        result.TransportProfileUri,
                        m_threadPool);

                    // Discovery runs when there is no endpoint (OnReconnectCycle drops one without
                    // a SecurityPolicyUri), when its TransportProfileUri is empty, or when a
                    // reconnect result says the server certificate must be refreshed. Preferred
                    // locales are copied when set, otherwise an empty list is sent.
                    result.Discovery.BeginGetEndpoints(
                        requestHeader,
                        result.EndpointUrl.ToString(),
                        (PreferredLocales != null)?new StringCollection(this.PreferredLocales):new StringCollection(),
                        new StringCollection(),
                        OnGetEndpointsComplete,
                        result);
                }

                else
                {
                    // create the session client and open the transport channel.
                    result.Session = SessionClient.Create(
                        Application,
                        result.Endpoint,
                        GetEndpointConfiguration(result.RequestSettings),
                        m_threadPool);

                    // create a nonce for authentication purposes.
                    result.ClientNonce = SecurityUtils.GetNonce(32);

                    // box the application certificate.
                    ApplicationDescription description = GetApplicationDescription();

                    // validate the ApplicationDescription according to the SDK license.
                    ApplicationLicenseManager.CheckProductUri(description);

                    // log the creation.
                    if (TraceBase<TraceClientModuleInfo>.IncludeData)
                    {
                        // The endpoint trace block is built only when data tracing is enabled.
                        TraceBlock block = TraceBase<TraceClientModuleInfo>.StartDataBlock();
                        TraceBase<TraceClientModuleInfo>.Data(block, "Creating new Session");
                        TraceEndpoint(block, result.Endpoint, "Endpoint");
                        TraceBase<TraceClientModuleInfo>.EndDataBlock(block);
                    }

                    // cache the endpoint
                    EndpointDescription = result.Endpoint;

                    // call the create session method.
                    result.Session.BeginCreateSession(
                        requestHeader,
                     description,
                        result.Endpoint.Server.ApplicationUri,
                        result.Endpoint.EndpointUrl,
                        SessionName,
                        result.ClientNonce,
                        (Application.ApplicationCertificate != null) ? Application.ApplicationCertificate.GetRawData(false) : null,
                        (SessionTimeout != 0)?SessionTimeout:300000,
                        (uint)result.Session.EndpointConfiguration.MaxMessageSize,
                        OnCreateSessionComplete,
                        result);
                }
            }
            catch (Exception e)
            {
                // dont log a message if there is a new reconnect in progress.
                lock (m_lock)
                {
                    // The attempt stops being current only if no newer one has replaced it, so
                    // this failure cannot clear the marker that belongs to a later attempt.
                    if (Object.ReferenceEquals(m_currentReconnectRequest, result))
                    {
                        m_currentReconnectRequest = null;
                    }
                }

                // A counter below m_connectCounter means OnReconnectCycle has issued a newer
                // attempt since this one, so this attempt is faulted without logging. For example,
                // attempt 4 failing after attempt 5 was issued just faults result 4.
                if (result.ConnectCounter < m_connectCounter)
                {
                    result.Fault(e);
                    return;
                }

                TraceBase<TraceClientModuleInfo>.Error(e, "Error during BeginReconnect.");

                // check if the StatusCode is something that allows us to try reconnecting again.
                if (!ReconnectRequired(e, result))
                {
                    // ReconnectRequired decides whether this failure allows another try; when it
                    // returns true the result is neither faulted nor completed here.
                    result.Fault(e);
                }
                return;
            }

            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginReconnect");
                }
            }
        }
        #endregion

        #region OnReconnectComplete
        /// <summary>
        /// Completion callback for reconnect results built by OnReconnectCycle. It waits for the
        /// connect result, reports a failure as Disconnected and stops, or, once the session is
        /// Connected, clears the current attempt, reports the recreated session and transfers the
        /// subscriptions carried by the result.
        /// </summary>
        private void OnReconnectComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnReconnectComplete(SessionId={0})", m_sessionId);
            }

            try
            {
                ConnectAsyncResult connectResult = (ConnectAsyncResult)result;

                TraceBase<TraceClientModuleInfo>.Info(
                    "Reconnect completed for ({0}) ConnectCounter={1}",
                    connectResult.EndpointUrl,
                    connectResult.ConnectCounter);

                // A timeout is ignored and leaves the state and the current attempt untouched; the
                // steps below then act only if the state is already Connected.
                try
                {
                    AsyncResultBase.WaitForComplete(result);
                }
                catch (TimeoutException)
                {
                    // did not complete in the given time. Noop silently.
                }
                catch (Exception e)
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Error during EndConnect during Reconnect.");
                    // On any other failure the session is marked Disconnected and listeners get
                    // the exception's status code, or BadCommunicationError when the exception is
                    // not a StatusException.
                    ChangeSessionState(State.Disconnected);
                    StatusException statusException = e as StatusException;
                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, statusException != null ? statusException.StatusCode : StatusCodes.BadCommunicationError);
                    TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: Disconnected");
                    // This rethrow is caught by the outer handler, which only logs it, so the
                    // subscription transfer is skipped and nothing leaves the callback.
                    throw; // The application should not start another reconnect without user interaction after server has been verified
                }

                // The state is read without the lock; only clearing m_currentReconnectRequest is
                // done under it.
                if (m_state == State.Connected)
                {
                    // clear reconnect request.
                    lock (m_lock)
                    {
                        if (m_currentReconnectRequest != null)
                        {
                            m_currentReconnectRequest = null;
                        }
                    }

                    // inform the event subscribers that the session has been restored.
                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.SessionAutomaticallyRecreated, StatusCodes.Good);
                    TraceBase<TraceClientModuleInfo>.Info("CONNECTION STATUS CHANGED: SessionAutomaticallyRecreated (ReconnectComplete)");

                    // recreate the subscriptions.
                    if (connectResult.Subscriptions != null && connectResult.Subscriptions.Count > 0)
                    {
                        // The subscriptions come from the result, which OnReconnectCycle filled
                        // either from the previous connect result or from a snapshot of
                        // m_subscriptions; the result is passed as a ReconnectAsyncResult, or null
                        // if it is another ConnectAsyncResult.
                        BeginInternalTransferSubscriptions(connectResult.RequestSettings, connectResult.Subscriptions, connectResult as ReconnectAsyncResult);
                    }
                }
            }
            catch (Exception e)
            {
                // SWALLOW exception; not much else to do...
                TraceBase<TraceClientModuleInfo>.Error("{0} during Reconnect. '{1}'.", e.GetType(), e.Message);
            }

            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnReconnectComplete");
                }
            }
        }
        #endregion

        #region BeginReconnectCycle
        /// <summary>
        /// Puts the session into a recovering state and arms the timer that drives
        /// OnReconnectCycle. The state is Reactivating when an authentication token is held and
        /// Reconnecting otherwise, matching the choice OnReconnectCycle later makes between
        /// reactivating and reconnecting.
        /// </summary>
        private void BeginReconnectCycle(IAsyncResult result, bool immediate)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginReconnectCycle(SessionId={0})", m_sessionId);
            }

            try
            {
                lock (m_lock)
                {
                    if (m_authenticationToken != null && !NodeId.IsNull(m_authenticationToken))
                    {
                        ChangeSessionState(State.Reactivating);
                    }
                    else
                    {
                        ChangeSessionState(State.Reconnecting);
                    }

                    // Any earlier timer is disposed first, so a second call restarts the cycle
                    // rather than adding a parallel timer.
                    if (m_reconnectTimer != null)
                    {
                        m_reconnectTimer.Dispose();
                        m_reconnectTimer = null;
                    }

                    // reconnect on a regular interval.
                    int reconnectDelay = (int)ReconnectDelay;

                    // must wait at least 10 seconds.
                    if (reconnectDelay < 10000)
                    {
                        // The delay has a floor of 10000 ms: a ReconnectDelay of 3000 becomes
                        // 10000, while 25000 is kept.
                        reconnectDelay = 10000;
                    }

                    // Watchdog failure tracking restarts from zero, so failures counted on the
                    // dead connection do not carry into the new one.
                    m_watchdogsFailedCount = 0;
                    m_watchdogReadPending = false;

                    // The timer fires at once when immediate is set, otherwise after one delay,
                    // and then every delay period. result is the timer state and reaches
                    // OnReconnectCycle as data. Because the timer repeats, OnReconnectCycle must
                    // tolerate ticks while an attempt is still running.
                    m_reconnectTimer = new System.Threading.Timer(OnReconnectCycle, result, immediate?0:reconnectDelay, reconnectDelay);

                    TraceBase<TraceClientModuleInfo>.Info("SESSION ({0}) Reconnecting in {1}s", SessionName, reconnectDelay);
                }
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginReconnectCycle");
                }
            }
        }
        #endregion

        #region GetEndpointForReconnect
        /// <summary>
        /// Builds the endpoint for the next attempt from a clone of the cached EndpointDescription,
        /// or from a blank one. The URL is overridden by endpointUrl when one is given, then
        /// rotated through AlternativeEndpointUrls.
        /// </summary>
        private EndpointDescription GetEndpointForReconnect(Uri endpointUrl)
        {
            EndpointDescription endpoint = null;

            if (EndpointDescription != null)
            {
                endpoint = (EndpointDescription)EndpointDescription.Clone();
            }
            else
            {
                endpoint = new EndpointDescription();
            }

            if (endpointUrl != null)
            {
                endpoint.EndpointUrl = endpointUrl.ToString();
            }

            #region AlternativeEndpointUrl
            // Entries that are not absolute URIs are skipped, and so are entries whose scheme
            // differs from endpointUrl, which is checked only when endpointUrl is given. Among the
            // rest, the entry after the one matching the current URL (case-insensitive) is chosen,
            // falling back to the first usable entry.
            if (AlternativeEndpointUrls != null && AlternativeEndpointUrls.Count > 0)
            {
                bool currentFound = false;

                String nextUrl = null;

                foreach (var url in AlternativeEndpointUrls)
                {
                    if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                    {
                        TraceBase<TraceClientModuleInfo>.Warning("Ignoring invalid AlternativeEndpointUrl={0}", url);
                        continue;
                    }

                    // use the first URL that uses the same protocol as the current URL.
                    Uri alternativeEndpointUrl = new Uri(url);

                    if (endpointUrl != null && alternativeEndpointUrl.Scheme != endpointUrl.Scheme)
                    {
                        TraceBase<TraceClientModuleInfo>.Warning("Ignoring AlternativeEndpointUrl={0} dur to scheme mismatch.", url);
                        continue;
                    }

                    // The first usable entry is remembered as the wrap-around choice.
                    if (nextUrl == null)
                    {
                        nextUrl = url;
                    }

                    // already found current URL. Assume next is a better choice.
                    if (currentFound)
                    {
                        nextUrl = url;
                        break;
                    }

                    // find current URL.
                    if (String.Compare(url, endpoint.EndpointUrl, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        currentFound = true;
                    }
                }

                // Worked example: with usable entries A, B, C and a current URL of B, the loop
                // sets nextUrl to A, marks B as found, then picks C and stops. With a current URL
                // of C nothing follows it, so nextUrl stays A and the rotation wraps. If no entry
                // matches, A is used.
                if (nextUrl != null)
                {
                    endpoint.EndpointUrl = nextUrl;
                }
            }
            #endregion

            return endpoint;
        }
        #endregion

        #region OnReconnectCycle (Client Internal)
        /// <summary>
        /// Called when then reconnect cycle is executed.
        /// </summary>
        /// <param name="data">A ConnectAsyncResult instance.</param>
        private void OnReconnectCycle(object data)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnReconnectCycle(SessionId={0})", m_sessionId);
            }

            try
            {
                // result is still null while the lock is held, so the check on
                // m_currentReconnectRequest below only tests whether any reconnect or reactivate
                // attempt is still current.
                AsyncResultBase result = null;
                bool reactivate = false;

                // The decision and the building of the next attempt happen under m_lock; the
                // attempt itself is started only after the lock is released.
                lock (m_lock)
                {
                    // check if there is nothing to do.
                    if (m_state == State.Closed)
                    {
                        // A closed or disposed session ignores timer ticks.
                        return;
                    }

                    if (m_state == State.Disposed)
                    {
                        return;
                    }

                    // do not start a reconnect until the last one has completed.
                    if (m_currentReconnectRequest != null && m_currentReconnectRequest != result)
                    {
                        if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                        {
                            TraceBase<TraceClientModuleInfo>.ProgramFlow("Waiting for a previous Reconnect/Reactivate to complete.");
                        }

                        // With the timer firing repeatedly, this return is what stops attempts
                        // from overlapping: each tick is skipped while an attempt is current.
                        return;
                    }

                    // use reactivate instead of reconnect if possible.
                    if (m_authenticationToken != null && !NodeId.IsNull(m_authenticationToken))
                    {
                        // Reactivation reuses the existing server session. The header carries the
                        // stored authentication token, and the result carries the session id,
                        // server nonce and server certificate for BeginReactivate, with
                        // ReconnectTimeout as the operation timeout.
                        RequestHeader requestHeader = GetRequestHeader(null);
                        requestHeader.AuthenticationToken = m_authenticationToken;

                        result = new ReactivateAsyncResult(
                            OnReactivateComplete,
                            null,
                            (int)requestHeader.TimeoutHint)
                        {
                            Endpoint = EndpointDescription,
                            SessionId = this.m_sessionId,
                            AuthenticationToken = m_authenticationToken,
                            ServerNonce = m_serverNonce,
                            ServerCertificate = m_serverCertificate,
                            ServerCertificateChain = m_serverCertificateChain,
                            ConnectCounter = Interlocked.Increment(ref m_connectCounter),
                            RequestSettings = new RequestSettings()
                            {
                                DiagnosticsMasks = DefaultRequestSettings.DiagnosticsMasks,
                                MaxOperationsPerRequest = DefaultRequestSettings.MaxOperationsPerRequest,
                                OperationTimeout = (int)ReconnectTimeout
                            }
                        };

                        // Reactivation also takes a new connect counter value, so an older
                        // reconnect attempt that fails later sees a lower counter in
                        // BeginReconnect and is only faulted.
                        reactivate = true;
                    }
                    else
                    {
                        // Without a token a new session must be created. data is the timer state
                        // from BeginReconnectCycle and is built on only when it is a
                        // ConnectAsyncResult.
                        ConnectAsyncResult connectResult = data as ConnectAsyncResult;

                        // refresh subscription and endpoint settings after the initial connect.
                        if (connectResult != null)
                        {
                            // refresh endpoint.
                            if (connectResult.IsCompleted)
                            {
                                // A completed result is replaced by a new ReconnectAsyncResult
                                // that copies its security, retry, subscription and namespace
                                // settings onto a freshly chosen endpoint.
                                EndpointDescription endpoint = GetEndpointForReconnect(connectResult.EndpointUrl);

                                // use subscriptions from last successful connect operation.
                                ReconnectAsyncResult newResult = new ReconnectAsyncResult(OnReconnectComplete, null, connectResult.RequestSettings.OperationTimeout)
                                {
                                    Endpoint = endpoint,
                                    UseSecurity = connectResult.UseSecurity,
                                    RetryInitialConnect = connectResult.RetryInitialConnect,
                                    RequestSettings = connectResult.RequestSettings,
                                    ServerCertificate = m_serverCertificate,
                                    ServerCertificateChain = m_serverCertificateChain,
                                    Subscriptions = connectResult.Subscriptions,
                                    NamespaceUris = m_currentNamespaceTable
                                };

                                // A certificate embedded in the endpoint takes precedence over the
                                // stored server certificate and chain.
                                if (endpoint.ServerCertificate != null)
                                {
                                    newResult.ServerCertificate = SecurityUtils.LoadCertificate(endpoint.ServerCertificate, false);
                                    newResult.ServerCertificateChain = SecurityUtils.LoadCertificateChain(endpoint.ServerCertificate);
                                }

                                // determine the request settings.
                                newResult.RequestSettings = new RequestSettings()
                                {
                                    DiagnosticsMasks = DefaultRequestSettings.DiagnosticsMasks,
                                    MaxOperationsPerRequest = DefaultRequestSettings.MaxOperationsPerRequest,
                                    OperationTimeout = (int)ReconnectTimeout
                                };

                                // The flag saying the server certificate must be refreshed carries
                                // over from a previous reconnect result; BeginReconnect uses it to
                                // force discovery.
                                if (connectResult is ReconnectAsyncResult reconnectResult)
                                {
                                    newResult.ServerCertificateUpdateRequired = reconnectResult.ServerCertificateUpdateRequired;
                                }

                                // The settings copied from the old result were just replaced by
                                // ones that keep the default diagnostics masks and operation limit
                                // but use ReconnectTimeout as the timeout.
                                connectResult = newResult;
                            }
                            else
                            {
                                // An attempt that has not completed is reused with only its
                                // endpoint refreshed, which also moves it to the next alternative
                                // URL.
                                connectResult.Endpoint = GetEndpointForReconnect(connectResult.EndpointUrl);
                            }
                        }
                        
                        else
                        {
                            // With no connect result to build on, for example when the timer state
                            // is a ReactivateAsyncResult after a reactivation, a new attempt is
                            // built from the cached endpoint, the default settings and the
                            // session's current subscriptions.
                            RequestHeader requestHeader = GetRequestHeader(DefaultRequestSettings);
                            EndpointDescription endpoint = GetEndpointForReconnect(null);

                            // create a new connect result.
                            connectResult = new ReconnectAsyncResult(OnReconnectComplete, null, (int)requestHeader.TimeoutHint)
                            {
                                Endpoint = endpoint,
                                RequestSettings = DefaultRequestSettings,
                                ServerCertificate = m_serverCertificate,
                                ServerCertificateChain = m_serverCertificateChain,
                                NamespaceUris = m_currentNamespaceTable,
                                ServerCertificateUpdateRequired = data is ReactivateAsyncResult response ? response.ServerCertificateUpdateReqired : false
                            };

                            // The certificate-refresh flag was taken from the reactivate result
                            // when that is the timer state; the endpoint's own certificate, if
                            // present, then overrides the stored one.
                            if (endpoint != null && endpoint.ServerCertificate != null)
                            {
                                connectResult.ServerCertificate = SecurityUtils.LoadCertificate(endpoint.ServerCertificate, false);
                                connectResult.ServerCertificateChain = SecurityUtils.LoadCertificateChain(endpoint.ServerCertificate);
                            }

                            // The subscriptions are copied into a new list so later changes to
                            // m_subscriptions do not alter this attempt's set; the nested lock on
                            // m_lock is reentrant for this thread.
                            lock (m_lock)
                            {
                                connectResult.Subscriptions = new List<Subscription>(m_subscriptions.Values);
                            }

                            // determine the request settings.
                            connectResult.RequestSettings = new RequestSettings()
                            {
                                DiagnosticsMasks = DefaultRequestSettings.DiagnosticsMasks,
                                MaxOperationsPerRequest = DefaultRequestSettings.MaxOperationsPerRequest,
                                OperationTimeout = (int)ReconnectTimeout
                            };
                        }

                        // add a new connection count.
                        connectResult.ConnectCounter = Interlocked.Increment(ref m_connectCounter);

                        // After a new counter value is taken, EndpointUrl is derived from the
                        // chosen endpoint. An endpoint with no SecurityPolicyUri, such as the
                        // blank one built when nothing was cached, is then dropped, which sends
                        // BeginReconnect down the discovery path.
                        if (connectResult.Endpoint != null)
                        {
                            connectResult.EndpointUrl = new Uri(connectResult.Endpoint.EndpointUrl);

                            if (connectResult.Endpoint.SecurityPolicyUri == null)
                            {
                                connectResult.Endpoint = null;
                            }
                        }

                        result = connectResult;
                    }
                }

                // BeginReconnect takes m_lock itself and makes network calls, so the attempt
                // starts only after the lock above is released.
                if (reactivate)
                {
                    TraceBase<TraceClientModuleInfo>.Info("REACTIVATE Starting: {0}", ((ReactivateAsyncResult)result).Endpoint.EndpointUrl);
                    BeginReactivate((ReactivateAsyncResult)result);
                }
                else
                {
                    TraceBase<TraceClientModuleInfo>.Info("RECONNECT Starting: {0}", ((ConnectAsyncResult)result).EndpointUrl);
                    BeginReconnect((ConnectAsyncResult)result);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown from this timer callback; later ticks run
                // the cycle again.
                TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error during reconnect cycle.");
            }

            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnReconnectCycle");
                }
            }
        }
        #endregion

    }
}
