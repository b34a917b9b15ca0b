/*
 * Moves server subscriptions into this session: from another disconnected session, as a batched
 * list of ids, after a reconnect with recreation on failure, and through the public
 * TransferSubscriptions overloads; it also finishes republish calls. Each Begin method stores the
 * underlying session (m_session) in an async-result object and sends the request with an
 * On...Complete callback and that object as state. The callback ends the call on the stored
 * session and abandons the work if m_session has changed since. Otherwise it updates
 * m_subscriptions under m_lock, calls StartPublishing and completes or faults the result. Each End
 * method blocks in AsyncResultBase.WaitForComplete and reads the results the callback left behind;
 * the reconnect path schedules delayed recreation through the shared m_recreateSubscriptionsTimer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;
using ReadValueId = NormeTra.UaBase.ReadValueId;

namespace NormeTra.UaClient
{
    #region Session Class
    /// <summary>
    /// Manages the communication layer between a client and server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region OnRepublishComplete Functions
        /// <summary>
        /// Called when the republish operation completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnRepublishComplete(IAsyncResult result)
        {
            // The Include... flag is tested before each trace call so the call and its arguments
            // are skipped when that trace level is off; the same guard wraps every trace in this
            // file.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnRepublishComplete(SessionId={0})", m_sessionId);
            }
            // AsyncState is the RepublishAsyncResult passed as state when the republish was
            // started; the cast sits outside the try because ar must exist before anything can be
            // reported through it.
            var ar = (RepublishAsyncResult)result.AsyncState;
            try
            {
                var notificationMessage = default(NotificationMessage);
                // The call is ended on ar.Session, the object the request was sent on, not on
                // m_session, which may have been replaced while the request was in flight.
                ar.Session.EndRepublish(result, out notificationMessage);
                // If m_session changed during the call, the message belongs to the old session, so
                // it is dropped and the waiter gets BadOperationAbandoned instead.
                if (ar.Session != m_session)
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }
                ar.NotificationMessage = notificationMessage;
                ar.OperationCompleted();
            }
            catch (Exception exception)
            {
                // Any exception, including one thrown by EndRepublish, is stored in the async
                // result so it reaches whoever waits on it instead of escaping on the callback
                // thread.
                ar.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnRepublishComplete");
                }
            }
        }
        #endregion

        #region TransferFromSession Functions
        /// <summary>
        /// Transfers a subscription from a different session.
        /// </summary>
        /// <param name="sourceSession">The session.</param>
        /// <param name="sendInitialValues">if set to <c>true</c> all monitored items will refresh themselves.</param>
        /// <param name="settings">The settings.</param>
        ///<returns>List of all the <see cref="List{TResult}"/> objects that contain the detailed results.</returns>
        public List<TransferFromSessionResult> TransferFromSession(Session sourceSession, bool sendInitialValues, RequestSettings settings)
        {
            // Synchronous form: no callback or user data is given, and EndTransferFromSession
            // blocks until OnTransferFromSessionComplete completes or faults the operation.
            var asyncResult = BeginTransferFromSession(sourceSession, sendInitialValues, settings, null, null);
            return EndTransferFromSession(asyncResult);
        }

        /// <summary>
        /// Begins an asynchronous operation to transfer a subscription from a different session.
        /// </summary>
        /// <param name="sourceSession">The session.</param>
        /// <param name="sendInitialValues">if set to <c>true</c> all monitored items will refresh themselves.</param>
        /// <param name="settings">The request settings used for this method.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>IAsyncResult object that represents the state of the asynchronous operation.</returns>
        public IAsyncResult BeginTransferFromSession(Session sourceSession, bool sendInitialValues, RequestSettings settings, System.AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginTransferFromSession(SessionId={0})", m_sessionId);
            }
            try
            {
                if (sourceSession == null)
                {
                    throw new ArgumentNullException("sourceSession");
                }

                // This session must be connected, while the source must already be disconnected,
                // so subscriptions are only taken from a session that is no longer in use.
                CheckSessionState(State.Connected);
                if (sourceSession.ConnectionStatus != ServerConnectionStatus.Disconnected)
                {
                    throw new InvalidOperationException("Cannot transfer subscriptions from sessions that have not been disconnected.");
                }

                var subscriptionIdsToTransfer = new UInt32Collection();
                var results = new List<TransferFromSessionResult>();

                // The source's m_lock is held while its dictionary is emptied; Values is copied
                // into a new list first because removing entries while enumerating the dictionary
                // itself would throw.
                lock (sourceSession.m_lock)
                {
                    foreach (var subscription in new List<Subscription>(sourceSession.m_subscriptions.Values))
                    {
                        subscriptionIdsToTransfer.Add(subscription.SubscriptionId);
                        results.Add(new TransferFromSessionResult { Subscription = subscription });
                        // Each subscription is re-pointed at this session and removed from the
                        // source before the server answers. Until the callback runs, results is
                        // the only place that holds it, and it enters this session's
                        // m_subscriptions only if its transfer status is good.
                        subscription.ChangeSession(this);
                        sourceSession.m_subscriptions.Remove(subscription.SubscriptionId);
                    }
                }

                // The request header comes from the caller's settings; its TimeoutHint is also
                // cast to int as the timeout of the async result.
                var requestHeader = GetRequestHeader(settings);
                // Session captures m_session as it is now; the callback compares it with m_session
                // later to detect a replacement during the call.
                var ar = new TransferFromSessionAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    SourceSession = sourceSession,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    Results = results,
                };
                // A source with no subscriptions completes at once with an empty list, and no
                // request is sent to the server.
                if (results.Count == 0)
                {
                    ar.OperationCompleted();
                    return ar;
                }
                // Ids were added in the same order as the result entries, so the callback can pair
                // the server's results[ii] with ar.Results[ii] by index.
                ar.Session.BeginTransferSubscriptions(
                    requestHeader,
                    subscriptionIdsToTransfer,
                    sendInitialValues,
                    OnTransferFromSessionComplete,
                    ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginTransferFromSession");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to transfer a subscription from a different session.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>List of all the <see cref="List{TResult}"/> objects that contain the detailed results.</returns>
        public List<TransferFromSessionResult> EndTransferFromSession(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginTransferFromSession(SessionId={0})", m_sessionId);
            }
            try
            {
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);
                // The cast requires the IAsyncResult returned by BeginTransferFromSession; each
                // entry carries its Subscription and, once the callback ran, the server's
                // StatusCode and AvailableSequenceNumbers.
                return ((TransferFromSessionAsyncResult)result).Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginTransferFromSession");
                }
            }
        }

        /// <summary>
        /// Called when the transfer from session operation completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnTransferFromSessionComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnTransferFromSessionComplete(SessionId={0})", m_sessionId);
            }
            // State is the TransferFromSessionAsyncResult built in BeginTransferFromSession.
            var ar = (TransferFromSessionAsyncResult)result.AsyncState;
            try
            {
                var results = default(TransferResultCollection);
                var diagnosticInfos = default(DiagnosticInfoCollection);

                // Ended on the session object the request went out on; the replacement check
                // follows.
                ar.Session.EndTransferSubscriptions(result, out results, out diagnosticInfos);
                if (ar.Session != m_session)
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // ar.Results has one entry per id sent, so it serves as the request list that the
                // server's results and diagnostics are checked against.
                ClientBase.ValidateResponse(results, ar.Results);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.Results);

                // m_lock guards this session's m_subscriptions, as the source's m_lock guarded its
                // dictionary above.
                lock (m_lock)
                {
                    // Entries are matched by position. Example: ids 5 and 9 are sent and
                    // results[1] is bad; subscription 5 is added under key 5 and publishing is
                    // started, while subscription 9 only gets its bad StatusCode recorded.
                    for (int ii = 0; ii < results.Count; ii++)
                    {
                        var item = ar.Results[ii];

                        item.StatusCode = results[ii].StatusCode;
                        item.AvailableSequenceNumbers = results[ii].AvailableSequenceNumbers;

                        // insert into new session.
                        if (item.StatusCode.IsGood())
                        {
                            // Keyed by SubscriptionId, so an existing entry with the same id is
                            // overwritten rather than duplicated.
                            m_subscriptions[item.Subscription.SubscriptionId] = item.Subscription;
                            // Called once for each good transfer while m_lock is still held.
                            StartPublishing();
                        }

                    }
                }

                // Completion is signalled only after all good subscriptions are registered, so
                // EndTransferFromSession returns a list that matches m_subscriptions.
                ar.OperationCompleted();
            }
            catch (Exception exception)
            {
                ar.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnTransferFromSessionComplete");
                }
            }
        }
        #endregion

        #region Transfer Subscription Functions
        /// <summary>
        /// Transfers the specified subscriptions in batches.
        /// </summary>
        /// <param name="subscriptionsToTransfer">The subscriptions to transfer.</param>
        /// <param name="sendInitialValues">if set to <c>true</c> all monitored items will refresh themselves.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>List of all the <see cref="TransferResult"/> objects that contain the detailed results.</returns>
        public List<TransferResult> InternalTransferSubscriptions(IList<uint> subscriptionsToTransfer, bool sendInitialValues, RequestSettings settings)
        {
            // Synchronous form of the batched transfer; it blocks in
            // EndInternalTransferSubscriptions until the last batch has answered or a batch
            // faulted.
            var ar = BeginInternalTransferSubscriptions(subscriptionsToTransfer, sendInitialValues, settings, null, null);
            return EndInternalTransferSubscriptions(ar);
        }

        /// <summary>
        /// Begins an asynchronous operation to transfer the specified subscriptions in batches.
        /// </summary>
        /// <param name="subscriptionsToTransfer">The subscriptions to transfer.</param>
        /// <param name="sendInitialValues">if set to <c>true</c> all monitored items will refresh themselves.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>IAsyncResult object that represents the state of the asynchronous operation.</returns>
        public IAsyncResult BeginInternalTransferSubscriptions(IList<uint> subscriptionsToTransfer, bool sendInitialValues, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginInternalTransferSubscriptions(Count={0}, SessionId={1})", (subscriptionsToTransfer != null) ? subscriptionsToTransfer.Count : 0, m_sessionId);
            }
            try
            {
                // The session state is checked before the argument, so a disconnected session
                // reports its state even when the list is null.
                CheckSessionState(State.Connected);
                if (subscriptionsToTransfer == null)
                {
                    throw new ArgumentNullException("subscriptionsToTransfer");
                }

                var requestHeader = GetRequestHeader(settings);
                // Results is sized for the full list and fills across batches;
                // CurrentSubscriptionsToTransfer is one collection that is cleared and refilled
                // for each batch.
                var ar = new TransferSubscriptionsAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    SendInitialValues = sendInitialValues,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    SubscriptionsToTransfer = subscriptionsToTransfer,
                    Results = new List<TransferResult>(subscriptionsToTransfer.Count),
                    CurrentSubscriptionsToTransfer = new UInt32Collection()
                };

                // send first request.
                BeginInternalTransferSubscriptions(ar);

                // return results.
                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginInternalTransferSubscriptions");
                }
            }
        }

        /// <summary>
        /// Finishes the asynchronous operation to transfer the specified subscriptions.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>List of all the <see cref="TransferResult"/> objects that contain the detailed results.</returns>
        public List<TransferResult> EndInternalTransferSubscriptions(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndTransferSubscriptions(SessionId={0})", m_sessionId);
            }
            try
            {
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);
                // Results holds the server's TransferResult entries from all batches, in the order
                // of the requested ids.
                return ((TransferSubscriptionsAsyncResult)result).Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndTransferSubscriptions");
                }
            }
        }

        /// <summary>
        /// Begins the internal transfer subscription.
        /// </summary>
        /// <param name="ar">The result object.</param>
        private void BeginInternalTransferSubscriptions(TransferSubscriptionsAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginInternalTransferSubscriptions(SessionId={0})", m_sessionId);
            }
            try
            {
                // get subscriptions that are to be transferred.
                ar.CurrentSubscriptionsToTransfer.Clear();
                // The batch starts at CurrentIndex and advances it per id taken, so the next call
                // continues where this one stopped. Example: MaxOperationsPerRequest 2 and five
                // ids give batches of indices 0-1, 2-3 and 4. A limit of 0 means no limit, and
                // every id goes into one request.
                for (int ii = ar.CurrentIndex; ii < ar.SubscriptionsToTransfer.Count; ii++)
                {
                    // apply batch limit.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= (uint)ar.CurrentSubscriptionsToTransfer.Count)
                    {
                        // The limit is checked before adding, so the loop stops once the batch
                        // already holds MaxOperationsPerRequest ids.
                        break;
                    }
                    ar.CurrentSubscriptionsToTransfer.Add(ar.SubscriptionsToTransfer[ii]);
                    ar.CurrentIndex++;
                }
                // send request.
                var requestHeader = GetRequestHeader(ar.RequestSettings);
                // The logged range is derived from CurrentIndex; for the second batch in the
                // example above, CurrentIndex is 4 and the count 2, so it logs 2 subscriptions [2
                // - 3].
                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    TraceBase<TraceClientModuleInfo>.Data(
                        "-- Transfer {0} subscriptions [{1} - {2}]",
                        ar.CurrentSubscriptionsToTransfer.Count,
                        (ar.CurrentIndex - ar.CurrentSubscriptionsToTransfer.Count), (ar.CurrentIndex - 1));
                }

                // The same ar is passed as state, so the callback can add its results and start
                // the next batch from CurrentIndex.
                ar.Session.BeginTransferSubscriptions(
                    requestHeader,
                    ar.CurrentSubscriptionsToTransfer,
                    ar.SendInitialValues,
                    OnTransferSubscriptionsComplete,
                    ar);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginInternalTransferSubscriptions");
                }
            }
        }

        /// <summary>
        /// Called when the transfer subscriptions operation completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnTransferSubscriptionsComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnTransferSubscriptionsComplete(SessionId={0})", m_sessionId);
            }
            // State is the TransferSubscriptionsAsyncResult shared by every batch of this
            // operation.
            var ar = (TransferSubscriptionsAsyncResult)result.AsyncState;
            try
            {
                var results = default(TransferResultCollection);
                var diagnosticInfos = default(DiagnosticInfoCollection);

                // The response header is kept because its StringTable is needed to expand bad
                // status codes below.
                var responseHeader = ar.Session.EndTransferSubscriptions(result, out results, out diagnosticInfos);
                if (ar.Session != m_session)
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // Only the current batch is checked here, since the response covers only the ids
                // sent in this request.
                ClientBase.ValidateResponse(results, ar.CurrentSubscriptionsToTransfer);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentSubscriptionsToTransfer);
                // update final results.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Any code other than Good, including uncertain ones, is rebuilt with the
                    // diagnostic info at the same index and the response's string table, so the
                    // caller gets the server's detail with the code.
                    if (results[ii].StatusCode != StatusCodes.Good)
                    {
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }
                    // Batches are sent one at a time and in order, so appending keeps ar.Results
                    // aligned with SubscriptionsToTransfer.
                    ar.Results.Add(results[ii]);
                }

                // check if operation complete.
                if (ar.Results.Count >= ar.SubscriptionsToTransfer.Count)
                {
                    ar.OperationCompleted();
                    return;
                }

                // send next request.
                BeginInternalTransferSubscriptions(ar);
            }
            catch (Exception exception)
            {
                // A failure in any batch faults the whole operation, and no further batches are
                // sent.
                ar.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnTransferSubscriptionsComplete");
                }
            }
        }

        /// <summary>
        /// Begins transferring the subscriptions after a reconnect.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="subscriptions">The subscriptions.</param>
        /// <param name="reconnectResult">The reconnect result.</param>
        /// <returns>IAsyncResult object that represents the state of the asynchronous operation.</returns>
        private IAsyncResult BeginInternalTransferSubscriptions(
            RequestSettings settings,
            List<Subscription> subscriptions,
            ReconnectAsyncResult reconnectResult)
        {
            // This overload is used with a ReconnectAsyncResult: it has no caller callback, and
            // failed transfers are recreated instead of reported.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginInternalTransferSubscriptions(SessionId={0})", m_sessionId);
            }
            try
            {
                // An empty or null list is rejected before the session state is checked.
                if (subscriptions == null || subscriptions.Count == 0)
                {
                    throw new ArgumentException("One or more subscriptions must be specified.", "subscriptions");
                }

                CheckSessionState(State.Connected);

                var requestHeader = GetRequestHeader(settings);
                // InnerResult keeps the reconnect result, whose NamespaceUris are passed to
                // Recreate when a transfer fails.
                var ar = new TransferSubscriptionAsyncResult(null, null, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    Subscriptions = subscriptions,
                    InnerResult = reconnectResult
                };

                // collect the subscription ids.
                var subscriptionIdsToTransfer = new UInt32Collection();
                // Ids are collected in list order so results[ii] in the callback refers to
                // Subscriptions[ii].
                foreach (var subscription in subscriptions)
                {
                    subscriptionIdsToTransfer.Add(subscription.SubscriptionId);
                }

                // send request.
                ar.Session.BeginTransferSubscriptions(
                    requestHeader,
                    subscriptionIdsToTransfer,
                    true,
                    OnTransferSubscriptionComplete,
                    ar);

                // return results.
                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginInternalTransferSubscriptions");
                }
            }
        }

        /// <summary>
        /// Called when the transfer subscription complete.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnTransferSubscriptionComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnTransferSubscriptionComplete(SessionId={0})", m_sessionId);
            }
            var ar = (TransferSubscriptionAsyncResult)result.AsyncState;
            try
            {
                var results = default(TransferResultCollection);
                var diagnosticInfos = default(DiagnosticInfoCollection);

                // Ended on the session object the request was sent on.
                ar.Session.EndTransferSubscriptions(result, out results, out diagnosticInfos);
                // If m_session was replaced in the meantime, the results are ignored and nothing
                // is recreated or started here.
                if (ar.Session != m_session)
                {
                    return;
                }

                // Created only when a transfer fails while a recreate delay is configured; it
                // stays null otherwise, and then no timer is set.
                List<TransferSubscriptionData> recreateData = null;

                // Each entry is paired by index with the subscription whose id was sent in that
                // position.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    if (StatusCode.IsBad(results[ii].StatusCode))
                    {
                        var namespaceTable = (ar.InnerResult as ReconnectAsyncResult).NamespaceUris;
                        // With a positive delay, failed subscriptions are queued for one shared
                        // timer; otherwise they are recreated right here on the callback thread.
                        // Example: delay 2000 with subscriptions 3 and 7 failing puts both in one
                        // list that is recreated together after 2000 ms.
                        if (ReconnectCreateSubscriptionsDelay > 0)
                        {
                            if (recreateData == null)
                            {
                                recreateData = new List<TransferSubscriptionData>();
                            }

                            recreateData.Add(new TransferSubscriptionData
                            {
                                Subscription = ar.Subscriptions[ii],
                                NamespaceTable = namespaceTable,
                                RequestSettings = ar.RequestSettings
                            });

                            TraceBase<TraceClientModuleInfo>.Info("Subscription #{0} transfer failed! Recreating in {1} msecs.", ar.Subscriptions[ii].SubscriptionId, ReconnectCreateSubscriptionsDelay);
                        }
                        else
                        {
                            TraceBase<TraceClientModuleInfo>.Info("Subscription #{0} transfer failed! Recreating.", ar.Subscriptions[ii].SubscriptionId);

                            ar.Subscriptions[ii].Recreate(namespaceTable, ar.RequestSettings);
                        }
                    }
                    else
                    {
                        // A good result keeps the same subscription id, and the server's available
                        // sequence numbers are handed to the subscription with the request
                        // settings.
                        ar.Subscriptions[ii].Transfer(ar.Subscriptions[ii].SubscriptionId, results[ii].AvailableSequenceNumbers, ar.RequestSettings);
                        TraceBase<TraceClientModuleInfo>.Info("Subscription #{0} transfer succeeded.", ar.Subscriptions[ii].SubscriptionId);
                    }
                }

                if (recreateData != null)
                {
                    // Only one recreate timer is kept; the previous one is disposed before it is
                    // replaced, and the list it was given is not recreated by it.
                    if (m_recreateSubscriptionsTimer != null)
                    {
                        m_recreateSubscriptionsTimer.Dispose();
                    }
                    // A period of -1 makes the timer fire once after the delay;
                    // OnRecreateSubscriptions then disposes it.
                    m_recreateSubscriptionsTimer = new Timer(OnRecreateSubscriptions, recreateData, (int)ReconnectCreateSubscriptionsDelay, -1);
                }

                // Publishing is started after every result is handled, including when all
                // transfers failed.
                StartPublishing();
            }
            catch (Exception e)
            {
                // Errors are handled only if the session was not replaced. While still connected,
                // every subscription in the request is recreated, including any already
                // transferred before the exception.
                if (ar.Session == m_session)
                {
                    TraceBase<TraceClientModuleInfo>.Error(e, "Unexpected error while transferring subscriptions.");

                    if (m_state == State.Connected)
                    {
                        RecreateSubscriptions(ar);
                    }
                }
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnTransferSubscriptionComplete");
                }
            }
        }

        /// <summary>
        /// Recreates the subscriptions.
        /// </summary>
        /// <param name="ar">The result object.</param>
        private void RecreateSubscriptions(TransferSubscriptionAsyncResult ar)
        {
            // check if resubscription should be attempted without delay.
            if (ReconnectCreateSubscriptionsDelay == 0)
            {
                // With no delay, every subscription is recreated at once on the calling thread,
                // using the reconnect result's namespace table.
                for (int ii = 0; ii < ar.Subscriptions.Count; ii++)
                {
                    var namespaceTable = (ar.InnerResult as ReconnectAsyncResult).NamespaceUris;
                    ar.Subscriptions[ii].Recreate(namespaceTable, ar.RequestSettings);
                }
                return;
            }

            // check if there are subscriptions in the list.

            if (ar.Subscriptions.Count > 0)
            {
                // collect the data needed to recreate the subscriptions.
                var recreateData = new List<TransferSubscriptionData>();
                // Each entry captures the namespace table and request settings now, so the timer
                // callback does not need ar.
                for (int ii = 0; ii < ar.Subscriptions.Count; ii++)
                {
                    var namespaceTable = (ar.InnerResult as ReconnectAsyncResult).NamespaceUris;
                    recreateData.Add(new TransferSubscriptionData { Subscription = ar.Subscriptions[ii], NamespaceTable = namespaceTable, RequestSettings = ar.RequestSettings });
                }
                // Replaces any pending recreate timer, as in OnTransferSubscriptionComplete.
                if (m_recreateSubscriptionsTimer != null)
                {
                    m_recreateSubscriptionsTimer.Dispose();
                }
                // A single-shot timer; its state is the list built above.
                m_recreateSubscriptionsTimer = new Timer(OnRecreateSubscriptions, recreateData, (int)ReconnectCreateSubscriptionsDelay, -1);
            }
        }

        /// <summary>
        /// Recreates subscriptions after a configured delay.
        /// </summary>
        private void OnRecreateSubscriptions(Object state)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnRecreateSubscriptions");
            }
            try
            {
                // State is the List<TransferSubscriptionData> given when the timer was created.
                var subscriptionsToRecreate = state as List<TransferSubscriptionData>;
                foreach (var transferData in subscriptionsToRecreate)
                {
                    // Each subscription is recreated with the namespace table and settings
                    // captured when its transfer failed.
                    transferData.Subscription.Recreate(transferData.NamespaceTable, transferData.RequestSettings);
                }
            }
            finally
            {
                // The timer is disposed and the field cleared even if a Recreate call throws, so a
                // later failure creates a new timer.
                m_recreateSubscriptionsTimer.Dispose();
                m_recreateSubscriptionsTimer = null;
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnRecreateSubscriptions");
                }
            }
        }

        /// <summary>
        /// Transfers all subscriptions.
        /// </summary>
        /// <remarks>
        /// If the transfer fails because the subscription does not exist anymore then
        /// the subscription is recreated.
        /// </remarks>
        public List<StatusCode> TransferSubscriptions()
        {
            // With no subscriptions, an empty list is returned without a server call;
            // BeginTransferSubscriptions would throw ArgumentException for an empty list.
            if (SubscriptionCount == 0)
            {
                return new List<StatusCode>();
            }

            // Default request settings are used, and the call blocks until OnTransferComplete
            // finishes.
            var asyncResult = BeginTransferSubscriptions(Subscriptions, null, null, null);
            return EndTransferSubscriptions(asyncResult);
        }

        /// <summary>
        /// Transfers the specified subscriptions.
        /// </summary>
        /// <param name="subscriptions">The subscriptions.</param>
        /// <remarks>
        /// If the transfer fails because the subscription does not exist anymore then
        /// the subscription is recreated.
        /// </remarks>
        public List<StatusCode> TransferSubscriptions(List<Subscription> subscriptions)
        {
            // A null or empty list makes BeginTransferSubscriptions throw ArgumentException before
            // any request is sent.
            var asyncResult = BeginTransferSubscriptions(subscriptions, null, null, null);
            return EndTransferSubscriptions(asyncResult);
        }

        /// <summary>
        /// Transfers the specified subscriptions.
        /// </summary>
        /// <param name="subscriptions">The subscriptions.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>List of all the <see cref="List{TResult}"/> objects that contain the detailed results</returns>
        /// <remarks>
        /// If the transfer fails because the subscription does not exist anymore then
        /// the subscription is recreated.
        /// </remarks>
        public List<StatusCode> TransferSubscriptions(List<Subscription> subscriptions, RequestSettings settings)
        {
            // Same as the overload above, with caller-supplied request settings.
            var asyncResult = BeginTransferSubscriptions(subscriptions, settings, null, null);
            return EndTransferSubscriptions(asyncResult);
        }

        /// <summary>
        /// Begins an asynchronous operations to transfer the specified subscriptions.
        /// </summary>
        /// <param name="subscriptions">The subscriptions.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>IAsyncResult object that represents the state of the asynchronous operation.</returns>
        public IAsyncResult BeginTransferSubscriptions(IList<Subscription> subscriptions, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginTransferSubscriptions(SessionId={0})", m_sessionId);
            }
            try
            {
                // Validation happens before any request, so a bad argument throws synchronously
                // from Begin.
                if (subscriptions == null || subscriptions.Count == 0)
                {
                    throw new ArgumentException("One or more subscriptions must be specified.", "subscriptions");
                }
                CheckSessionState(State.Connected);

                // check for disconnected subscriptions.
                foreach (var subscription in subscriptions)
                {
                    // Subscriptions already attached to this session pass; a subscription from
                    // another session is accepted only if that session is disconnected, and
                    // otherwise the whole call throws.
                    if (subscription.Session != this)
                    {
                        if (subscription.Session.ConnectionStatus != ServerConnectionStatus.Disconnected)
                        {
                            throw new ArgumentException("Transfering from a connected session");
                        }
                    }
                }

                // initialize the call state.
                var requestHeader = GetRequestHeader(settings);
                // Results is left unset here; OnTransferComplete assigns the server's collection.
                var ar = new TransferSubscriptionAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    Subscriptions = subscriptions
                };

                // collect the subscription ids.
                var subscriptionIdsToTransfer = new UInt32Collection();
                // Ids are taken in list order so the callback can match results[ii] with
                // Subscriptions[ii].
                foreach (var subscription in subscriptions)
                {
                    subscriptionIdsToTransfer.Add(subscription.SubscriptionId);
                }

                // send request.
                ar.Session.BeginTransferSubscriptions(
                    requestHeader,
                    subscriptionIdsToTransfer,
                    true,
                    OnTransferComplete,
                    ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginTransferSubscriptions");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to transfer the specified subscriptions.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>List of all the <see cref="StatusCode"/> objects representing the status codes</returns>
        public List<StatusCode> EndTransferSubscriptions(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndTransferSubscriptions(SessionId={0})", m_sessionId);
            }
            try
            {
                // wait for completion.
                AsyncResultBase.WaitForComplete(result);

                // The cast requires a result from BeginTransferSubscriptions; the returned list
                // has one StatusCode per requested subscription, in request order.
                var ar = (TransferSubscriptionAsyncResult)result;
                var results = new List<StatusCode>();

                foreach (var item in ar.Results)
                {
                    results.Add(item.StatusCode);
                }

                return results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndTransferSubscriptions(SessionId={0})", m_sessionId);
                }
            }
        }

        /// <summary>
        /// Called when the transfer operation completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnTransferComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnTransferComplete(SessionId={0})", m_sessionId);
            }
            // State is the TransferSubscriptionAsyncResult built in BeginTransferSubscriptions.
            var ar = (TransferSubscriptionAsyncResult)result.AsyncState;
            try
            {
                var results = default(TransferResultCollection);
                var diagnosticInfos = default(DiagnosticInfoCollection);

                ar.Session.EndTransferSubscriptions(result, out results, out diagnosticInfos);
                // The count is checked before the session-replacement check; a mismatch faults the
                // operation with BadUnexpectedError through the catch below.
                if (results == null || results.Count != ar.Subscriptions.Count)
                {
                    throw new StatusException(StatusCodes.BadUnexpectedError, "The server returned a result without the expected number of elements.");
                }

                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.Results);

                if (ar.Session != m_session)
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // From here on, ar.Results is the server's collection, which
                // EndTransferSubscriptions reads.
                ar.Results = results;

                for (int ii = 0; ii < ar.Subscriptions.Count; ii++)
                {
                    if (results[ii].StatusCode.IsGood())
                    {
                        var subscription = ar.Subscriptions[ii];
                        // A good subscription is moved to this session, registered in
                        // m_subscriptions under m_lock, and then given its available sequence
                        // numbers through Transfer.
                        subscription.ChangeSession(this);
                        lock (m_lock)
                        {
                            m_subscriptions[subscription.SubscriptionId] = subscription;
                        }
                        subscription.Transfer(subscription.SubscriptionId, results[ii].AvailableSequenceNumbers, ar.RequestSettings);

                        ar.Results = results;
                        // Publishing is started for each successful transfer.
                        StartPublishing();

                        if (TraceBase<TraceClientModuleInfo>.IncludeInfo)
                        {
                            TraceBase<TraceClientModuleInfo>.Info("Subscription #{0} transfer succeeded.", subscription.SubscriptionId);
                        }
                    }
                    else if (TraceBase<TraceClientModuleInfo>.IncludeInfo)
                    {
                        TraceBase<TraceClientModuleInfo>.Info("Subscription #{0} transfer failed.", ar.Subscriptions[ii].SubscriptionId);
                    }
                }

                ar.OperationCompleted();
            }
            catch (Exception exception)
            {
                ar.Fault(exception);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnTransferComplete");
                }
            }
        }

        /// <summary>
        /// Transfers the single subscription.
        /// </summary>
        /// <param name="subscription">The subscription.</param>
        public StatusCode TransferSingleSubscription(Subscription subscription)
        {
            // The single subscription goes through the list-based transfer.
            var subscriptions = new List<Subscription>() { subscription };
            var asyncResult = BeginTransferSubscriptions(subscriptions, null, null, null);
            // Index 0 is always present after a successful wait, because OnTransferComplete faults
            // unless the server returns exactly one result per subscription.
            return EndTransferSubscriptions(asyncResult)[0];
        }

        /// <summary>
        /// Transfers the single subscription.
        /// </summary>
        /// <param name="subscription">The subscription.</param>
        /// <param name="settings">The settings.</param>
        public StatusCode TransferSingleSubscription(Subscription subscription, RequestSettings settings)
        {
            var subscriptions = new List<Subscription>() { subscription };
            var asyncResult = BeginTransferSubscriptions(subscriptions, settings, null, null);
            // Same as above, with caller-supplied request settings.
            return EndTransferSubscriptions(asyncResult)[0];
        }
        #endregion
    }
    #endregion
}
