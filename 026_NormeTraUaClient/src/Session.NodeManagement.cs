/*
 * Adds nodes, adds references, deletes nodes and deletes history events on a server, each offered
 * as a blocking wrapper, a public Begin/End pair and a private loop that sends the work in
 * batches. A public Begin method checks that the Session is connected and stores the caller's
 * list, the request settings and the current m_session in a per-call async result object. It then
 * starts the first request. That object carries the full list, the current batch, the next index
 * and the results gathered so far from one request to the next. Each completion callback ends its
 * request and drops the results with BadOperationAbandoned if m_session has changed; otherwise it
 * adds diagnostics to failed codes, appends the results, and either signals completion or sends
 * the next batch. The End methods wait for completion and return the gathered list.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;
#endregion

namespace NormeTra.UaClient
{
    /// <summary>
    /// Allows access to a server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region Public Methods

        /// <summary>
        /// Called when event history update operation is complete.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnHistoryUpdateEventComplete(IAsyncResult result)
        {
            // Each trace call sits behind its Include check, so the format arguments are only
            // evaluated when that trace level is switched on.
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnHistoryUpdateEventComplete(SessionId={0})", m_sessionId);
            }

            // The async result object comes back as the AsyncState of the call it was passed to,
            // and it holds the Session used for the request, the batch that was sent and the
            // results gathered so far.
            HistoryUpdateEventAsyncResult callback = (HistoryUpdateEventAsyncResult)result.AsyncState;

            try
            {
                HistoryUpdateResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // The request is ended on the Session stored in the async result rather than on
                // m_session, so the call that was started is the one that gets completed, even if
                // m_session refers to something else by now.
                ResponseHeader responseHeader = callback.Session.EndHistoryUpdate(result, out results, out diagnosticInfos);

                // If m_session no longer refers to the object that carried the request, the
                // results are dropped and the whole operation is faulted with
                // BadOperationAbandoned, so results from two session objects are never mixed in
                // one list.
                if (!Object.ReferenceEquals(callback.Session, m_session))
                {
                    callback.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // Both checks take the batch that was sent, CurrentNodesToUpdate, as their
                // reference list; any exception they throw reaches the catch below and faults the
                // operation.
                ClientBase.ValidateResponse(results, callback.CurrentNodesToUpdate);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, callback.CurrentNodesToUpdate);

                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Only bad item codes are rebuilt. The StatusCode constructor gets the item
                    // index ii, the response-level diagnostic list and the header's string table,
                    // so each code is paired with the diagnostics at its own position.
                    if (StatusCode.IsBad(results[ii].StatusCode))
                    {
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    // Each server result is copied into a HistoryEventUpdateResult;
                    // OperationResults starts as an empty list, so a server result whose
                    // OperationResults is null still produces an empty list, never null.
                    HistoryEventUpdateResult summarayResult = new HistoryEventUpdateResult();
                    summarayResult.StatusCode = results[ii].StatusCode;
                    summarayResult.OperationResults = new List<StatusCode>();

                    if (results[ii].OperationResults != null)
                    {
                        IList<StatusCode> statusCodes = results[ii].OperationResults;
                        // Per-operation codes are paired with this result's own DiagnosticInfos at
                        // index jj, not with the response-level list used for the item code above.
                        IList<DiagnosticInfo> diagnosticInfo = results[ii].DiagnosticInfos;

                        for (int jj = 0; jj < statusCodes.Count; jj++)
                        {
                            if (StatusCode.IsBad(statusCodes[jj]))
                            {
                                // The rebuilt code is written back into the server's list as well,
                                // and then copied into the summary on the next line.
                                statusCodes[jj] = new StatusCode(statusCodes[jj], jj, diagnosticInfo, responseHeader.StringTable);
                            }

                            summarayResult.OperationResults.Add(statusCodes[jj]);
                        }
                    }

                    // Summaries are appended in the order the server returned them, after any
                    // gathered in earlier rounds.
                    callback.Results.Add(summarayResult);

                }

                // Completion is decided by count alone: once there are as many summaries as
                // NodesToUpdate entries, the async result is signalled; because the test is >=,
                // surplus results also end the loop instead of starting another round.
                if (callback.Results.Count >= callback.NodesToUpdate.Count)
                {
                    callback.OperationCompleted();
                    return;
                }

                // Otherwise another round starts on the same async result, which keeps its
                // gathered Results; an exception while starting it is caught below.
                BeginHistoryUpdateEvent(callback);
            }
            catch (Exception e)
            {
                // This runs on the completion path, where no caller is waiting on the stack, so
                // every failure, including one from the End call or the validation, is passed to
                // the async result.
                callback.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnHistoryUpdateEventComplete");
                }
            }
        }

        /// <summary>
        /// Does a delete history event request.
        /// </summary>
        /// <param name="nodesToUpdate">The requests.</param>
        /// <returns>The results.</returns>
        public List<HistoryEventUpdateResult> HistoryDeleteEvent(IList<DeleteEventDetails> nodesToUpdate)
        {
            // Blocking form: it starts the delete with no callback and no user data, so
            // BeginHistoryDeleteEvent uses DefaultRequestSettings, and then waits in
            // EndHistoryDeleteEvent.
            IAsyncResult result = BeginHistoryDeleteEvent(nodesToUpdate, null, null, null);
            return EndHistoryDeleteEvent(result);
        }

        /// <summary>
        /// Does a delete history event request.
        /// </summary>
        /// <param name="nodesToUpdate">The requests.</param>
        /// <param name="settings">The  the request settings.</param>
        /// <returns>The results.</returns>
        public List<HistoryEventUpdateResult> HistoryDeleteEvent(IList<DeleteEventDetails> nodesToUpdate, RequestSettings settings)
        {
            // Same as the overload above but with caller settings; null settings are still
            // replaced by DefaultRequestSettings inside BeginHistoryDeleteEvent.
            IAsyncResult result = BeginHistoryDeleteEvent(nodesToUpdate, settings, null, null);
            return EndHistoryDeleteEvent(result);
        }

        /// <summary>
        /// Begins an asynchronous call to delete a history event.
        /// </summary>
        /// <param name="nodesToUpdate">The requests.</param>
        /// <param name="settings">The request settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An async result object that can be used to wait for or cancel the asynchronous operation call.</returns>
        /// <exception cref="System.ArgumentNullException">nodesToUpdate</exception>
        public IAsyncResult BeginHistoryDeleteEvent(
            IList<DeleteEventDetails> nodesToUpdate,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                // A null list is logged with a count of 0, so the trace line itself cannot throw
                // before the argument check runs.
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginHistoryDeleteEvent(Count={0}, SessionId={1})", ((nodesToUpdate != null) ? nodesToUpdate.Count : 0), m_sessionId);
            }

            // There is no catch here, so any exception raised while starting goes straight to the
            // caller; the finally block only writes the exit trace.
            try
            {
                CheckSessionState(State.Connected);

                // An empty list is rejected with ArgumentNullException just like a null one, so
                // this call never sends a request without items; the other public Begin methods in
                // this class accept an empty list.
                if (nodesToUpdate == null || nodesToUpdate.Count == 0)
                {
                    throw new ArgumentNullException("nodesToUpdate");
                }

                // After this line the async result always holds non-null settings. Its timeout is
                // settings.OperationTimeout, whereas the other Begin methods take the TimeoutHint
                // from a request header.
                settings = (settings != null) ? settings : DefaultRequestSettings;

                // create an async result object that is used to pass information between the 
                // various asynchronous operations.
                HistoryUpdateEventAsyncResult result = new HistoryUpdateEventAsyncResult(callback, userData, settings.OperationTimeout)
                {
                    Session = m_session,
                    RequestSettings = settings,
                    NodesToUpdate = new List<ExtensionObject>(),
                    CurrentNodesToUpdate = new ExtensionObjectCollection(),
                    Results = new List<HistoryEventUpdateResult>()
                };

                // convert nodes to extension objects
                foreach (DeleteEventDetails item in nodesToUpdate)
                {
                    // Each DeleteEventDetails is wrapped in an ExtensionObject, so NodesToUpdate
                    // holds one entry per input item, and its Count is the total that
                    // OnHistoryUpdateEventComplete waits for.
                    result.NodesToUpdate.Add(new ExtensionObject(item));
                }

                // do the update.
                BeginHistoryUpdateEvent(result);

                // return the result.
                return result;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryDeleteEvent");
                }
            }
        }

        /// <summary>
        /// Waits for the async request to complete and returns results.
        /// </summary>
        /// <param name="result">The async result.</param>
        /// <returns>The results.</returns>
        public List<HistoryEventUpdateResult> EndHistoryDeleteEvent(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndHistoryDeleteEvent(SessionId={0})", m_sessionId);
            }

            try
            {
                // wait in case it has not completed yet.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                HistoryUpdateEventAsyncResult response = (HistoryUpdateEventAsyncResult)result;
                // The cast means a result object that came from a different Begin method throws
                // InvalidCastException here.
                return response.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryDeleteEvent");
                }
            }
        }

        /// <summary>
        /// Adds the nodes.
        /// </summary>
        /// <param name="nodesToAdd">The nodes to add.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>The results.</returns>
        public List<AddNodesResult> AddNodes(
            IList<AddNodesItem> nodesToAdd,
            RequestSettings settings)
        {
            // Blocking form: it starts the batched add with no callback and returns only after
            // EndAddNodes has every batch's results.
            IAsyncResult result = BeginAddNodes(nodesToAdd, settings, null, null);
            return EndAddNodes(result);
        }

        /// <summary>
        /// Begins the add nodes.
        /// </summary>
        /// <param name="nodesToAdd">The nodes to add.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An async result object that can be used to wait for or cancel the asynchronous operation call.</returns>
        public IAsyncResult BeginAddNodes(
            IList<AddNodesItem> nodesToAdd,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginAddNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                // Only null is rejected. An empty list makes the private BeginAddNodes send one
                // request with no items, and the callback then completes at once because 0 >= 0.
                if (nodesToAdd == null)
                {
                    throw new ArgumentNullException("nodesToAdd");
                }

                // This header is built from the caller's settings, possibly null, only to supply
                // TimeoutHint for the async result; each batch later builds its own header from
                // the stored RequestSettings.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create an async result object that is used to pass information between the 
                // various asynchronous operations.
                AddNodesAsyncResult result = new AddNodesAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings != null) ? settings : DefaultRequestSettings,
                    NodesToAdd = nodesToAdd,
                    CurrentNodesToAdd = new AddNodesItemCollection(),
                    Results = new List<AddNodesResult>(nodesToAdd.Count)
                };

                // do the add.
                BeginAddNodes(result);

                // return the result.
                return result;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginAddNodes");
                }
            }
        }

        /// <summary>
        /// Waits for the add nodes call to complete.
        /// </summary>
        /// <param name="result">The async result object that was returned from call to BeginAddNodes.</param>
        /// <returns>
        /// The results.
        /// </returns>
        public List<AddNodesResult> EndAddNodes(
            IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndAddNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                // wait in case it has not completed yet.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                AddNodesAsyncResult response = (AddNodesAsyncResult)result;
                // The list holds one AddNodesResult per item of nodesToAdd, in input order,
                // because batches are sent one after another and each batch's results are appended
                // in order.
                return response.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndAddNodes");
                }
            }
        }

        /// <summary>
        /// Begins the add nodes.
        /// </summary>
        /// <param name="result">The async result object.</param>
        private void BeginAddNodes(AddNodesAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginAddNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                // The batch collection is reused from round to round, so it is cleared before it
                // is filled. CurrentIndex is kept in the async result and points to the first item
                // not yet sent.
                result.CurrentNodesToAdd.Clear();

                // A MaxOperationsPerRequest of zero or less means no limit, so everything left
                // goes into one request. For example, 250 items with a limit of 100 give batches
                // 0-99, 100-199 and 200-249, sent one at a time.
                for (int ii = result.CurrentIndex; ii < result.NodesToAdd.Count; ii++)
                {
                    // check if the request size is restricted.
                    if (result.RequestSettings.MaxOperationsPerRequest > 0 && result.RequestSettings.MaxOperationsPerRequest <= result.CurrentNodesToAdd.Count)
                    {
                        break;
                    }

                    result.CurrentNodesToAdd.Add(result.NodesToAdd[ii]);
                    // CurrentIndex moves forward with each item taken, so the next round starts
                    // just after the last item of this batch.
                    result.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(result.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    // The logged range gives this batch's positions in the full list: after the
                    // second batch of 100, CurrentIndex is 200 and the trace prints 100 nodes [100
                    // - 199].
                    TraceBase<TraceClientModuleInfo>.Data("-- Add {0} nodes [{1} - {2}]", result.CurrentNodesToAdd.Count, result.CurrentIndex - result.CurrentNodesToAdd.Count, result.CurrentIndex - 1);
                }

                // The request goes out on the Session captured at start, with the async result as
                // its state so that OnAddNodesComplete can recover it; this method returns without
                // waiting.
                result.Session.BeginAddNodes(requestHeader, result.CurrentNodesToAdd, new AsyncCallback(OnAddNodesComplete), result);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginAddNodes");
                }
            }
        }

        /// <summary>
        /// Called when async request is completed.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnAddNodesComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnAddNodesComplete(SessionId={0})", m_sessionId);
            }

            AddNodesAsyncResult callback = (AddNodesAsyncResult)result.AsyncState;

            try
            {
                AddNodesResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // The call is completed on the stored Session before the identity check, so the
                // underlying request is always ended, even when its results are then dropped.
                ResponseHeader responseHeader = callback.Session.EndAddNodes(result, out results, out diagnosticInfos);

                // A change of m_session since the request was sent faults the operation with
                // BadOperationAbandoned, and no results from this batch are kept.
                if (!Object.ReferenceEquals(callback.Session, m_session))
                {
                    callback.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // Validation uses CurrentNodesToAdd, the batch just sent, not the full NodesToAdd
                // list, because each response covers only one batch.
                ClientBase.ValidateResponse(results, callback.CurrentNodesToAdd);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, callback.CurrentNodesToAdd);

                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Any code other than Good is rebuilt with its diagnostics, so uncertain codes
                    // get them too; this differs from the IsBad test used for history events.
                    if (results[ii].StatusCode != StatusCodes.Good)
                    {
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    // Results grows by one entry per item in the batch, so entry k always answers
                    // NodesToAdd[k].
                    callback.Results.Add(results[ii]);
                }

                // When the count reaches NodesToAdd.Count, every batch has been answered;
                // otherwise CurrentIndex already points at the next unsent item.
                if (callback.Results.Count >= callback.NodesToAdd.Count)
                {
                    callback.OperationCompleted();
                    return;
                }

                // Sending the next batch from inside the callback chains the rounds without a
                // loop; an exception while starting it is caught below.
                BeginAddNodes(callback);
            }
            catch (Exception e)
            {
                // Faulting the async result is how an error reaches the code that waits in
                // EndAddNodes.
                callback.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnAddNodesComplete");
                }
            }
        }

        /// <summary>
        /// Adds the references.
        /// </summary>
        /// <param name="referencesToAdd">The references to add.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>The results.</returns>
        public List<StatusCode> AddReferences(
            IList<AddReferencesItem> referencesToAdd,
            RequestSettings settings)
        {
            // Blocking form: it returns one StatusCode per reference, in input order, after all
            // batches have finished.
            IAsyncResult result = BeginAddReferences(referencesToAdd, settings, null, null);
            return EndAddReferences(result);
        }

        /// <summary>
        /// Begins the add references.
        /// </summary>
        /// <param name="referencesToAdd">The references to add.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An async result object that can be used to wait for or cancel the asynchronous operation call.</returns>
        public IAsyncResult BeginAddReferences(
            IList<AddReferencesItem> referencesToAdd,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginAddReferences(SessionId={0})", m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                // Null is rejected, but an empty list is sent as a single request with no items
                // and finishes with an empty result list.
                if (referencesToAdd == null)
                {
                    throw new ArgumentNullException("referencesToAdd");
                }

                // As in BeginAddNodes, this header only supplies the timeout for the async result;
                // each batch builds a fresh header.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create an async result object that is used to pass information between the 
                // various asynchronous operations.
                AddReferencesAsyncResult result = new AddReferencesAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings != null) ? settings : DefaultRequestSettings,
                    ReferencesToAdd = referencesToAdd,
                    CurrentReferencesToAdd = new AddReferencesItemCollection(),
                    Results = new List<StatusCode>(referencesToAdd.Count)
                };

                // do the add.
                BeginAddReferences(result);

                // return the result.
                return result;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginAddReferences");
                }
            }
        }

        /// <summary>
        /// Waits for the add references call to complete.
        /// </summary>
        /// <param name="result">The async result object that was returned from call to BeginAddReferences.</param>
        /// <returns>
        /// The results.
        /// </returns>
        public List<StatusCode> EndAddReferences(
            IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndAddReferences(SessionId={0})", m_sessionId);
            }

            try
            {
                // wait in case it has not completed yet.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                AddReferencesAsyncResult addReferencesResult = (AddReferencesAsyncResult)result;
                // The cast fails with InvalidCastException if the result object came from a
                // different Begin method.
                return addReferencesResult.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndAddReferences");
                }
            }
        }

        /// <summary>
        /// Begins the add references.
        /// </summary>
        /// <param name="result">The async result object.</param>
        private void BeginAddReferences(AddReferencesAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginAddReferences(SessionId={0})", m_sessionId);
            }

            try
            {
                // The batch from the previous round is cleared; the items already sent are skipped
                // by starting at CurrentIndex.
                result.CurrentReferencesToAdd.Clear();

                // The limit check runs before each item is added. For example, 5 references with a
                // limit of 2 are sent as batches of 2, 2 and 1, which makes three requests.
                for (int ii = result.CurrentIndex; ii < result.ReferencesToAdd.Count; ii++)
                {
                    // check if the request size is restricted.
                    if (result.RequestSettings.MaxOperationsPerRequest > 0 && result.RequestSettings.MaxOperationsPerRequest <= result.CurrentReferencesToAdd.Count)
                    {
                        break;
                    }

                    result.CurrentReferencesToAdd.Add(result.ReferencesToAdd[ii]);
                    result.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(result.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    // For that example, the last round logs 1 references [4 - 4], because
                    // CurrentIndex is 5 and the batch size is 1.
                    TraceBase<TraceClientModuleInfo>.Data("-- Add {0} references [{1} - {2}]", result.CurrentReferencesToAdd.Count, result.CurrentIndex - result.CurrentReferencesToAdd.Count, result.CurrentIndex - 1);
                }

                // OnAddReferencesComplete gets this same async result back as AsyncState and
                // either finishes the operation or calls this method again.
                result.Session.BeginAddReferences(requestHeader, result.CurrentReferencesToAdd, new AsyncCallback(OnAddReferencesComplete), result);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginAddReferences");
                }
            }
        }

        /// <summary>
        /// Called when async request is completed.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnAddReferencesComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnAddReferencesComplete(SessionId={0})", m_sessionId);
            }

            AddReferencesAsyncResult callback = (AddReferencesAsyncResult)result.AsyncState;

            try
            {
                StatusCodeCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // The response is a plain list of StatusCode values, one per reference in the
                // batch, with no per-item result object.
                ResponseHeader responseHeader = callback.Session.EndAddReferences(result, out results, out diagnosticInfos);

                // Results from a request sent on a Session object other than the current m_session
                // are discarded, and the operation fails with BadOperationAbandoned.
                if (!Object.ReferenceEquals(callback.Session, m_session))
                {
                    callback.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                ClientBase.ValidateResponse(results, callback.CurrentReferencesToAdd);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, callback.CurrentReferencesToAdd);

                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Codes other than Good are replaced in the collection by a copy that carries
                    // the diagnostics at index ii and the header's string table.
                    if (results[ii] != StatusCodes.Good)
                    {
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    callback.Results.Add(results[ii]);
                }

                // The operation ends once Results holds as many codes as ReferencesToAdd has
                // items; otherwise the next batch is sent.
                if (callback.Results.Count >= callback.ReferencesToAdd.Count)
                {
                    callback.OperationCompleted();
                    return;
                }

                // Another round on the same async result; the gathered Results and CurrentIndex
                // carry over.
                BeginAddReferences(callback);
            }
            catch (Exception e)
            {
                callback.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnAddReferencesComplete");
                }
            }
        }

        /// <summary>
        /// Deletes the nodes.
        /// </summary>
        /// <param name="nodesToDelete">The nodes to delete.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>The results.</returns>
        public List<StatusCode> DeleteNodes(
            IList<DeleteNodesItem> nodesToDelete,
            RequestSettings settings)
        {
            // Blocking form: it returns one StatusCode per DeleteNodesItem, in input order, after
            // all batches have finished.
            IAsyncResult result = BeginDeleteNodes(nodesToDelete, settings, null, null);
            return EndDeleteNodes(result);
        }

        /// <summary>
        /// Begins the delete nodes.
        /// </summary>
        /// <param name="nodesToDelete">The nodes to delete.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An async result object that can be used to wait for or cancel the asynchronous operation call.</returns>
        public IAsyncResult BeginDeleteNodes(
            IList<DeleteNodesItem> nodesToDelete,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                // A null list is traced with a count of 0, so the argument check below is the
                // place that reports it.
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginDeleteNodes(Count={0}, SessionId={1})", ((nodesToDelete != null) ? nodesToDelete.Count : 0), m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                // An empty list is allowed and produces one request with no items, as in
                // BeginAddNodes.
                if (nodesToDelete == null)
                {
                    throw new ArgumentNullException("nodesToDelete");
                }

                // The header's TimeoutHint, cast to int, becomes the async result's timeout; the
                // header itself is not sent.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create an async result object that is used to pass information between the 
                // various asynchronous operations.
                DeleteNodesAsyncResult result = new DeleteNodesAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings != null) ? settings : DefaultRequestSettings,
                    NodesToDelete = nodesToDelete,
                    CurrentNodesToDelete = new DeleteNodesItemCollection(),
                    Results = new List<StatusCode>(nodesToDelete.Count)
                };

                // do the delete.
                BeginDeleteNodes(result);

                // return the result.
                return result;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginDeleteNodes");
                }
            }
        }

        /// <summary>
        /// Waits for the delete nodes call to complete.
        /// </summary>
        /// <param name="result">The async result object that was returned from call to BeginDeleteNodes.</param>
        /// <returns>
        /// The results.
        /// </returns>
        public List<StatusCode> EndDeleteNodes(
            IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndDeleteNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                // wait in case it has not completed yet.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                DeleteNodesAsyncResult deleteNodesResult = (DeleteNodesAsyncResult)result;
                // The cast fails with InvalidCastException if the result object was not created by
                // BeginDeleteNodes.
                return deleteNodesResult.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndDeleteNodes");
                }
            }
        }

        /// <summary>
        /// Begins the delete nodes.
        /// </summary>
        /// <param name="result">The async result object.</param>
        private void BeginDeleteNodes(DeleteNodesAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginDeleteNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                // Clearing the reused batch keeps items from the previous round out of this
                // request.
                result.CurrentNodesToDelete.Clear();

                // Items are taken from CurrentIndex until the per-request limit is reached or the
                // list ends; with no positive limit, all remaining items are sent at once.
                for (int ii = result.CurrentIndex; ii < result.NodesToDelete.Count; ii++)
                {
                    // check if the request size is restricted.
                    if (result.RequestSettings.MaxOperationsPerRequest > 0 && result.RequestSettings.MaxOperationsPerRequest <= result.CurrentNodesToDelete.Count)
                    {
                        break;
                    }

                    result.CurrentNodesToDelete.Add(result.NodesToDelete[ii]);
                    result.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(result.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    // The logged bounds come from CurrentIndex after filling, so an empty list
                    // logs 0 nodes [0 - -1].
                    TraceBase<TraceClientModuleInfo>.Data("-- Delete {0} nodes [{1} - {2}]", result.CurrentNodesToDelete.Count, result.CurrentIndex - result.CurrentNodesToDelete.Count, result.CurrentIndex - 1);
                }

                // The callback OnDeleteNodesComplete gets this async result back and decides
                // whether another batch is needed.
                result.Session.BeginDeleteNodes(requestHeader, result.CurrentNodesToDelete, new AsyncCallback(OnDeleteNodesComplete), result);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginDeleteNodes");
                }
            }
        }

        /// <summary>
        /// Called when async request is completed.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnDeleteNodesComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnDeleteNodesComplete(SessionId={0})", m_sessionId);
            }

            DeleteNodesAsyncResult callback = (DeleteNodesAsyncResult)result.AsyncState;

            try
            {
                StatusCodeCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // The request is ended on the Session it was sent on, which is stored in the async
                // result.
                ResponseHeader responseHeader = callback.Session.EndDeleteNodes(result, out results, out diagnosticInfos);

                // If m_session has changed in the meantime, the delete results are discarded and
                // the operation fails with BadOperationAbandoned.
                if (!Object.ReferenceEquals(callback.Session, m_session))
                {
                    callback.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                ClientBase.ValidateResponse(results, callback.CurrentNodesToDelete);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, callback.CurrentNodesToDelete);

                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Codes other than Good, including uncertain ones, are rebuilt with the
                    // diagnostics at index ii.
                    if (results[ii] != StatusCodes.Good)
                    {
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    callback.Results.Add(results[ii]);
                }

                // Completion is decided by count against NodesToDelete, the full list, so it is
                // signalled only after the last batch.
                if (callback.Results.Count >= callback.NodesToDelete.Count)
                {
                    callback.OperationCompleted();
                    return;
                }

                // The next batch starts from CurrentIndex, which the previous fill left just past
                // the last item sent.
                BeginDeleteNodes(callback);
            }
            catch (Exception e)
            {
                // Exceptions from ending, validating or sending the next batch all end here and
                // fault the operation for the waiting EndDeleteNodes.
                callback.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnDeleteNodesComplete");
                }
            }
        }
        #endregion
    }
}
