using System;
using System.Collections.Generic;

using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// Partial Session class containing the implementations of the Service Sets specified
    /// Part 11 or UA Specification. 
    /// We have moved the implementations of the Service Sets into separate code files so
    /// they are easier to work with and will not overwhelm readers.
    /// </summary>
    public partial class Session
    {
        /// <summary>
        /// Called (via result.AsyncState) when the Begin() call finishes..
        /// Starts a Service call to update the specified nodes.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        private void OnHistoryUpdateDataComplete(System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnHistoryUpdateDataComplete(SessionId={0})", m_sessionId);

            // get the caller's async result object.
            HistoryUpdateDataAsyncResult pending = (HistoryUpdateDataAsyncResult)result.AsyncState;

            try
            {
                // session completed the update request.
                HistoryUpdateResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                // EndHistoryUpdate is called before the session check so the pending service call
                // is always completed, even when its results are then discarded.
                ResponseHeader responseHeader = pending.Session.EndHistoryUpdate(
                    result,
                    out results,
                    out diagnosticInfos);

                // check if session was disconnected or updated to a new session and bypass internal reconnect
                if (!Object.ReferenceEquals(pending.Session, m_session))
                {
                    // The session captured when the operation started is compared with the current
                    // one. If they differ, the session was closed or replaced while this batch was
                    // in flight. The operation is faulted with BadOperationAbandoned instead of
                    // sending the remaining batches on a different session, and the results of
                    // this batch are discarded.
                    pending.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // validate response.
                ClientBase.ValidateResponse(results, pending.CurrentNodesToUpdate);
                // Both checks run against the current batch, not the full list. They must pass
                // before the loop below, which indexes results and diagnosticInfos by the same
                // position ii. Any mismatch throws, and the catch block faults the whole
                // operation.
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, pending.CurrentNodesToUpdate);

                for (int ii = 0; ii < results.Count; ii++)
                {
                    // check for error.
                    if (StatusCode.IsBad(results[ii].StatusCode))
                    {
                        // Index ii is relative to the current batch, because the diagnostics and
                        // the string table come from this response only. A bad status is rebuilt
                        // so it carries the matching diagnostic details. Good and uncertain codes
                        // are passed through unchanged.
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    // save the result
                    HistoryDataUpdateResult updateResult = new HistoryDataUpdateResult();
                    updateResult.StatusCode = results[ii].StatusCode;
                    updateResult.OperationResults = new List<StatusCode>();
                    // When the server sends no operation results, the list stays empty rather than
                    // null, so callers can iterate it without a null check.
                    if (results[ii].OperationResults != null)
                    {
                        IList<StatusCode> operationResults = results[ii].OperationResults;
                        IList<DiagnosticInfo> operationDiagnosticInfos = results[ii].DiagnosticInfos;

                        for (int jj = 0; jj < operationResults.Count; jj++)
                        {
                            if (StatusCode.IsBad(operationResults[jj]))
                            {
                                // Each update result has its own diagnostic list, indexed by jj
                                // within that result. The server's collection is overwritten in
                                // place before it is copied, so both lists hold the enriched
                                // codes.
                                operationResults[jj] = new StatusCode(operationResults[jj], jj, operationDiagnosticInfos, responseHeader.StringTable);
                            }

                            updateResult.OperationResults.Add(operationResults[jj]);
                        }
                    }
                    // Results are appended in request order, so their position matches the input
                    // node across all batches.
                    pending.Results.Add(updateResult);

                }

                // all additions are complete.
                if (pending.Results.Count >= pending.NodesToUpdate.Count)
                {
                    // Results are appended batch by batch in request order. Once their count
                    // reaches the number of requested nodes, every batch has answered and waiters
                    // are released. For example, with 250 nodes and batches of 100, this happens
                    // after the third response, when the count is 250.
                    pending.OperationCompleted();
                }

                // start processing the next set of nodes.
                else
                {
                    // Fewer results than nodes means more batches remain. The next request is
                    // started from this completion callback, so batches always run one at a time
                    // and in order, never in parallel.
                    BeginHistoryUpdateData(pending);
                }
            }
            catch (Exception e)
            {
                // Any exception here, including a failed validation or a failed EndHistoryUpdate,
                // faults the pending operation. Without this, a caller blocked in an End method
                // would wait until the operation timeout.
                pending.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnHistoryUpdateDataComplete");
            }
        }

        #region HistoryUpdateStructureData
        /// <summary>
        /// Updates structure data values in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: StructureData.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryUpdateStructureData(IList{UpdateStructureDataDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToUpdate">The list of parameters which specify the data is to written.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of update structure data results.</returns>
        public List<HistoryDataUpdateResult> HistoryUpdateStructureData(IList<UpdateStructureDataDetails> nodesToUpdate)
        {
            // The synchronous form is the asynchronous one with no callback, followed by a
            // blocking End call. Errors therefore surface from the End call.
            IAsyncResult result = BeginHistoryUpdateStructureData(nodesToUpdate, null, null, null);
            return EndHistoryUpdateStructureData(result);
        }

        /// <summary>
        /// Updates structure data values in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: StructureData.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryUpdateStructureData(IList{UpdateStructureDataDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToUpdate">The list of parameters which specify the data is to written.</param>
        /// <param name="settings">Request related settings like operation timeout.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of update structure data results.</returns>
        public List<HistoryDataUpdateResult> HistoryUpdateStructureData(IList<UpdateStructureDataDetails> nodesToUpdate, RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryUpdateStructureData(nodesToUpdate, settings, null, null);
            return EndHistoryUpdateStructureData(result);
        }

        /// <summary>
        /// Updates structure data values in the Server asynchronously.
        /// </summary>
		/// <param name="nodesToUpdate">The list of parameters which specify the data is to written.</param>
		/// <param name="settings">Request related settings like operation timeout.</param>
        /// <param name="callback">The method called when the service is complete.</param>
        /// <param name="userData">Used to identify the request when multiple requests use the same callback method.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>An asynchronous result handle which must be passed to <see cref="EndHistoryUpdateStructureData"/> to complete the service.</returns>
        /// <remarks>
        /// When the callback occurs the application must call EndHistoryUpdateStructureData to complete the service
        /// and check the results.
        /// </remarks>
        public IAsyncResult BeginHistoryUpdateStructureData(IList<UpdateStructureDataDetails> nodesToUpdate, RequestSettings settings, AsyncCallback callback, Object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginHistoryUpdateStructureData(Count={0}, SessionId={1})", (nodesToUpdate != null) ? nodesToUpdate.Count : 0, m_sessionId);

            try
            {
                // check that the session is connected.
                CheckSessionState(State.Connected);

                if (nodesToUpdate == null || nodesToUpdate.Count == 0)
                {
                    // An empty list is rejected with the same exception as null, so the operation
                    // never starts with nothing to send.
                    throw new ArgumentNullException("nodesToUpdate");
                }

                // When no settings are passed, the session defaults apply. These supply both the
                // operation timeout and the batch size limit.
                settings = (settings == null) ? DefaultRequestSettings : settings;

                // create an object to track the operation.
                HistoryUpdateDataAsyncResult pending = new HistoryUpdateDataAsyncResult(callback, userData, settings.OperationTimeout);

                // The session is captured at start. Completion callbacks compare it with the
                // current session to detect a disconnect or replacement while batches are pending.
                pending.Session = m_session;
                pending.RequestSettings = settings;
                pending.NodesToUpdate = new List<ExtensionObject>();
                pending.CurrentNodesToUpdate = new ExtensionObjectCollection();
                // The result list starts empty and is filled in request order. Its count is the
                // completion criterion in OnHistoryUpdateDataComplete.
                pending.Results = new List<HistoryDataUpdateResult>();

                // Each details entry is wrapped in an ExtensionObject. This lets structure
                // updates, raw deletes and at-time deletes all share the same async result type
                // and the same batching and completion path.
                foreach (UpdateStructureDataDetails nodes in nodesToUpdate)
                {
                    pending.NodesToUpdate.Add(new ExtensionObject(nodes));
                }

                // start updating nodes.
                BeginHistoryUpdateData(pending);

                // return the handle.
                return pending;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryUpdateStructureData");
            }
        }

        /// <summary>
        /// Completes an asynchronous request to update structure data values in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: StructureData.<br/>
        /// </summary>
        /// <param name="result">The asynchronous result.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>Ordered list of update structure data results.</returns>
        public List<HistoryDataUpdateResult> EndHistoryUpdateStructureData(
            System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndHistoryUpdateStructureData(SessionId={0})", m_sessionId);

            try
            {
                // wait for the operation complete.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                HistoryUpdateDataAsyncResult pending = (HistoryUpdateDataAsyncResult)result;

                // The list has one entry per input node, in input order, because batches are sent
                // and appended strictly in sequence.
                return pending.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryUpdateStructureData");
            }
        }
        #endregion

        #region HistoryDeleteRaw
        /// <summary>
        /// Deletes History from nodes that contain Raw data in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: Raw.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryDeleteRaw(IList{DeleteRawModifiedDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToDelete">Specifies the nodes to delete and the time range to affect.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of delete historical data results.</returns>
        public List<HistoryDataUpdateResult> HistoryDeleteRaw(IList<DeleteRawModifiedDetails> nodesToDelete)
        {
            IAsyncResult result = BeginHistoryDeleteRaw(nodesToDelete, null, null, null);
            return EndHistoryDeleteRaw(result);
        }

        /// <summary>
        /// Deletes History from nodes that contain Raw data in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: Raw.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryDeleteRaw(IList{DeleteRawModifiedDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToDelete">Specifies the nodes to delete and the time range to affect.</param>
        /// <param name="settings">Request related settings like operation timeout.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of delete historical data results.</returns>
        public List<HistoryDataUpdateResult> HistoryDeleteRaw(IList<DeleteRawModifiedDetails> nodesToDelete, RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryDeleteRaw(nodesToDelete, settings, null, null);
            return EndHistoryDeleteRaw(result);
        }

        /// <summary>
        /// Deletes History from nodes that contain Raw data in the Server asynchronously.
        /// </summary>
		/// <param name="nodesToDelete">Specifies the nodes to delete and the time range to affect.</param>
		/// <param name="settings">Request related settings like operation timeout.</param>
        /// <param name="callback">The method called when the service is complete.</param>
        /// <param name="userData">Used to identify the request when multiple requests use the same callback method.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>An asynchronous result handle which must be passed to <see cref="EndHistoryDeleteRaw"/> to complete the service.</returns>
        /// <remarks>
        /// When the callback occurs the application must call EndHistoryDeleteRaw to complete the service
        /// and check the results.
        /// </remarks>
        public IAsyncResult BeginHistoryDeleteRaw(IList<DeleteRawModifiedDetails> nodesToDelete, RequestSettings settings, AsyncCallback callback, Object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginHistoryDeleteRaw(Count={0}, SessionId={1})", (nodesToDelete != null) ? nodesToDelete.Count : 0, m_sessionId);

            try
            {
                // check that the session is connected.
                CheckSessionState(State.Connected);

                if (nodesToDelete == null || nodesToDelete.Count == 0)
                {
                    throw new ArgumentNullException("nodesToDelete");
                }

                settings = (settings == null) ? DefaultRequestSettings : settings;

                // create an object to track the operation.
                HistoryUpdateDataAsyncResult pending = new HistoryUpdateDataAsyncResult(callback, userData, settings.OperationTimeout);

                pending.Session = m_session;
                pending.RequestSettings = settings;
                pending.NodesToUpdate = new List<ExtensionObject>();
                pending.CurrentNodesToUpdate = new ExtensionObjectCollection();
                // The same setup is used for raw deletes. Only the wrapped details type differs
                // from structure updates, and completion goes through the shared data update
                // handler.
                pending.Results = new List<HistoryDataUpdateResult>();

                foreach (DeleteRawModifiedDetails nodes in nodesToDelete)
                {
                    // The order of the input list is kept, and the index of each result matches
                    // the index of its delete request.
                    pending.NodesToUpdate.Add(new ExtensionObject(nodes));
                }

                // start updating nodes.
                BeginHistoryUpdateData(pending);

                // return the handle.
                return pending;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryDeleteRaw");
            }
        }

        /// <summary>
        /// Completes an asynchronous request to delete History from nodes that contain Raw data in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: Raw.<br/>
        /// </summary>
        /// <param name="result">The asynchronous result.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>Ordered list of delete historical data results.</returns>
        public List<HistoryDataUpdateResult> EndHistoryDeleteRaw(
            System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndHistoryDeleteRaw(SessionId={0})", m_sessionId);

            try
            {
                // wait for the operation complete.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                HistoryUpdateDataAsyncResult pending = (HistoryUpdateDataAsyncResult)result;

                return pending.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryDeleteRaw");
            }
        }
        #endregion

        #region HistoryDeleteAtTime
        /// <summary>
        /// Deletes History from nodes at specified times in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: AtTime.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryDeleteAtTime(IList{DeleteAtTimeDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToDelete">Specifies the nodes to delete and the concrete time to affect.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of delete historical data results.</returns>
        public List<HistoryDataUpdateResult> HistoryDeleteAtTime(IList<DeleteAtTimeDetails> nodesToDelete)
        {
            IAsyncResult result = BeginHistoryDeleteAtTime(nodesToDelete, null, null, null);
            return EndHistoryDeleteAtTime(result);
        }

        /// <summary>
        /// Deletes History from nodes at specified times in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: AtTime.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryDeleteAtTime(IList{DeleteAtTimeDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToDelete">Specifies the nodes to delete and the concrete time to affect.</param>
        /// <param name="settings">Request related settings like operation timeout.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of delete historical data results.</returns>
        public List<HistoryDataUpdateResult> HistoryDeleteAtTime(IList<DeleteAtTimeDetails> nodesToDelete, RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryDeleteAtTime(nodesToDelete, settings, null, null);
            return EndHistoryDeleteAtTime(result);
        }

        /// <summary>
        /// Deletes History from nodes at specified times in the Server asynchronously.
        /// </summary>
		/// <param name="nodesToDelete">Specifies the nodes to delete and the concrete time to affect.</param>
		/// <param name="settings">Request related settings like operation timeout.</param>
        /// <param name="callback">The method called when the service is complete.</param>
        /// <param name="userData">Used to identify the request when multiple requests use the same callback method.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>An asynchronous result handle which must be passed to <see cref="EndHistoryDeleteAtTime"/> to complete the service.</returns>
        /// <remarks>
        /// When the callback occurs the application must call EndHistoryDeleteAtTime to complete the service
        /// and check the results.
        /// </remarks>
        public IAsyncResult BeginHistoryDeleteAtTime(IList<DeleteAtTimeDetails> nodesToDelete, RequestSettings settings, AsyncCallback callback, Object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginHistoryDeleteAtTime(Count={0}, SessionId={1})", (nodesToDelete != null) ? nodesToDelete.Count : 0, m_sessionId);

            try
            {
                // check that the session is connected.
                CheckSessionState(State.Connected);

                if (nodesToDelete == null || nodesToDelete.Count == 0)
                {
                    throw new ArgumentNullException("nodesToDelete");
                }

                settings = (settings == null) ? DefaultRequestSettings : settings;

                // create an object to track the operation.
                HistoryUpdateDataAsyncResult pending = new HistoryUpdateDataAsyncResult(callback, userData, settings.OperationTimeout);

                pending.Session = m_session;
                pending.RequestSettings = settings;
                pending.NodesToUpdate = new List<ExtensionObject>();
                pending.CurrentNodesToUpdate = new ExtensionObjectCollection();
                // The same setup is used for at-time deletes. The results share the data update
                // result type with the other data operations.
                pending.Results = new List<HistoryDataUpdateResult>();

                foreach (DeleteAtTimeDetails nodes in nodesToDelete)
                {
                    // The input order is kept so each result lines up with its request.
                    pending.NodesToUpdate.Add(new ExtensionObject(nodes));
                }

                // start updating nodes.
                BeginHistoryUpdateData(pending);

                // return the handle.
                return pending;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryDeleteAtTime");
            }
        }

        /// <summary>
        /// Completes an asynchronous request to delete History from nodes at specified times in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: AtTime.<br/>
        /// </summary>
        /// <param name="result">The asynchronous result.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>Ordered list of delete historical data results.</returns>
        public List<HistoryDataUpdateResult> EndHistoryDeleteAtTime(
            System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndHistoryDeleteAtTime(SessionId={0})", m_sessionId);

            try
            {
                // wait for the operation complete.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                HistoryUpdateDataAsyncResult pending = (HistoryUpdateDataAsyncResult)result;

                return pending.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryDeleteAtTime");
            }
        }
        #endregion

        #region Event History

        #region HistoryReadEvent
        /// <summary>
        /// Obtains event values from nodes using HistoryRead.<br/>
        /// This method calls the synchronous HistoryRead service of the Server.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryReadEvent(IList{HistoryReadValueId},ReadEventDetails,RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToRead">The list of parameters which specify the data to read.</param>
        /// <param name="details">The event historical filter and read range.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of history event results.</returns>
        public List<HistoryEventReadResult> HistoryReadEvent(IList<HistoryReadValueId> nodesToRead, ReadEventDetails details)
        {
            IAsyncResult result = BeginHistoryReadEvent(nodesToRead, details, null, null, null);
            return EndHistoryReadEvent(result);
        }

        /// <summary>
        /// Obtains event values from nodes using HistoryRead.<br/>
        /// This method calls the synchronous HistoryRead service of the Server.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryReadEvent(IList{HistoryReadValueId},ReadEventDetails,RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToRead">The list of parameters which specify the data to read.</param>
        /// <param name="details">The event historical filter and read range.</param>
        /// <param name="settings">Request related settings like operation timeout.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of history event results.</returns>
        public List<HistoryEventReadResult> HistoryReadEvent(IList<HistoryReadValueId> nodesToRead, ReadEventDetails details, RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryReadEvent(nodesToRead, details, settings, null, null);
            return EndHistoryReadEvent(result);
        }

        /// <summary>
        /// Obtains event values from nodes using HistoryRead asynchronously.<br/>
        /// </summary>
        /// <param name="nodesToRead">The list of parameters which specify the data to read.</param>
        /// <param name="details">The event historical filter and read range.</param>
        /// <param name="callback">The method called when the service is complete.</param>
        /// <param name="userData">Used to identify the request when multiple requests use the same callback method.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>An asynchronous result handle which must be passed to <see cref="EndHistoryReadEvent"/> to complete the service.</returns>
        /// <remarks>
        /// When the callback occurs the application must call EndHistoryReadEvent to complete the service
        /// and check the results.
        /// </remarks>
        public IAsyncResult BeginHistoryReadEvent(IList<HistoryReadValueId> nodesToRead, ReadEventDetails details, AsyncCallback callback, Object userData)
        {
            // Passing null settings selects DefaultRequestSettings in the overload it calls.
            return BeginHistoryReadEvent(nodesToRead, details, null, callback, userData);
        }

        /// <summary>
        /// Obtains event values from nodes using HistoryRead asynchronously.<br/>
        /// </summary>
        /// <param name="nodesToRead">The list of parameters which specify the data to read.</param>
        /// <param name="details">The event historical filter and read range.</param>
        /// <param name="settings">Request related settings like operation timeout.</param>
        /// <param name="callback">The method called when the service is complete.</param>
        /// <param name="userData">Used to identify the request when multiple requests use the same callback method.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>An asynchronous result handle which must be passed to <see cref="EndHistoryReadEvent"/> to complete the service.</returns>
        /// <remarks>
        /// When the callback occurs the application must call EndHistoryReadEvent to complete the service
        /// and check the results.
        /// </remarks>
        public IAsyncResult BeginHistoryReadEvent(IList<HistoryReadValueId> nodesToRead, ReadEventDetails details, RequestSettings settings, AsyncCallback callback, Object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginHistoryReadEvent(Count={0}, SessionId={1})", (nodesToRead != null) ? nodesToRead.Count : 0, m_sessionId);

            try
            {
                // check that the session is connected.
                CheckSessionState(State.Connected);

                if (nodesToRead == null || nodesToRead.Count == 0)
                {
                    throw new ArgumentNullException("nodesToRead");
                }

                // Details cannot be empty here, because the same filter is sent with every batch.
                if (details == null)
                {
                    throw new ArgumentNullException("details");
                }

                settings = (settings == null) ? DefaultRequestSettings : settings;


                // create an object to track the operation.
                HistoryReadEventAsyncResult pending = new HistoryReadEventAsyncResult(callback, userData, settings.OperationTimeout);

                pending.Session = m_session;
                pending.RequestSettings = settings;
                pending.Details = details;
                // Continuation points are never released on this path. Each one is returned to the
                // caller in its result's ContinuationPoint, and it is not followed here.
                pending.ReleaseContinuationPoints = false;
                // The caller's list is kept by reference, not copied. Changing it while the
                // operation runs changes which nodes later batches read, and what count counts as
                // complete.
                pending.NodesToRead = nodesToRead;
                pending.CurrentNodesToRead = new HistoryReadValueIdCollection();
                // The results fill in request order, and their count decides when the read is
                // finished.
                pending.Results = new List<HistoryEventReadResult>();

                // start reading nodes.
                BeginHistoryReadEvent(pending);

                // return the handle.
                return pending;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryReadEvent");
            }
        }

        /// <summary>
        /// Completes an asynchronous request to obtain event values from nodes using HistoryRead.<br/>
        /// This method calls the synchronous HistoryRead service of the Server.<br/>
        /// </summary>
        /// <param name="result">The asynchronous result.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>Ordered list of history event results.</returns>
        public List<HistoryEventReadResult> EndHistoryReadEvent(
            System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndHistoryReadEvent(SessionId={0})", m_sessionId);

            try
            {
                // wait for the operation complete.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                HistoryReadEventAsyncResult pending = (HistoryReadEventAsyncResult)result;

                // Each entry matches the node at the same index in the input list.
                return pending.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryReadEvent");
            }
        }
        /// <summary>
        /// Prepares to reads History event data from nodes.
        /// </summary>
        /// <param name="ar">The historical read event async result.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        private void BeginHistoryReadEvent(HistoryReadEventAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginHistoryReadEvent(SessionId={0})", m_sessionId);

            try
            {
                // prepare the next set of nodes to read.
                ar.CurrentNodesToRead.Clear();

                // The loop starts at CurrentIndex, not 0, so nodes already sent in earlier batches
                // are never requested twice.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToRead.Count; ii++)
                {
                    // check if the request is full.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToRead.Count)
                    {
                        break;
                    }

                    ar.CurrentNodesToRead.Add(ar.NodesToRead[ii]);
                    // CurrentIndex moves forward together with each added node, so after the loop
                    // it points at the first node not yet sent. The next call resumes from there.
                    ar.CurrentIndex++;
                }

                // begin the request.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // The logged range is derived from CurrentIndex after the loop. For example, a
                // second batch of 100 out of 250 gives CurrentIndex 200, logged as nodes [100 -
                // 199].
                if (TraceBase<TraceClientModuleInfo>.IncludeData) TraceBase<TraceClientModuleInfo>.Data("-- Read event history of {0} nodes [{1} - {2}]", ar.CurrentNodesToRead.Count, ar.CurrentIndex - ar.CurrentNodesToRead.Count, ar.CurrentIndex - 1);

                // The same details object goes with every batch, so all nodes share one filter and
                // time range. Both timestamps are requested.
                ar.Session.BeginHistoryRead(
                    requestHeader,
                    new ExtensionObject(ar.Details),
                    TimestampsToReturn.Both,
                    ar.ReleaseContinuationPoints,
                    ar.CurrentNodesToRead,
                    OnHistoryReadEventComplete,
                    ar);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginHistoryReadEvent");
            }
        }

        /// <summary>
        /// Called (via result.AsyncState) when the Begin() call finishes.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        private void OnHistoryReadEventComplete(System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnHistoryReadEventComplete(SessionId={0})", m_sessionId);

            // get the caller's async result object.
            HistoryReadEventAsyncResult ar = (HistoryReadEventAsyncResult)result.AsyncState;

            try
            {
                // complete the request.
                HistoryReadResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // The read is ended before the session check for the same reason: the service call
                // completes, and only afterwards is it decided whether its results are used.
                ResponseHeader responseHeader = ar.Session.EndHistoryRead(
                    result,
                    out results,
                    out diagnosticInfos);

                // check if session was disconnected or updated to a new session and bypass internal reconnect
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // validate response.
                ClientBase.ValidateResponse(results, ar.CurrentNodesToRead);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentNodesToRead);

                // save historical data.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // check for error.
                    if (StatusCode.IsBad(results[ii].StatusCode))
                    {
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    // save the result
                    HistoryEventReadResult eventReadResult = new HistoryEventReadResult();
                    eventReadResult.StatusCode = results[ii].StatusCode;
                    // A non-empty continuation point means the server has more events for this
                    // node. Reading them is left to the caller.
                    eventReadResult.ContinuationPoint = results[ii].ContinuationPoint;
                    // The result is added before its events are attached. This works because the
                    // list holds the same object that is filled in just below.
                    ar.Results.Add(eventReadResult);

                    // get the actual historical data.
                    if (results[ii].HistoryData != null)
                    {
                        // The "as" cast leaves Events unset when the body is missing or not a
                        // HistoryEvent. Callers must handle null Events even when the status is
                        // good.
                        HistoryEvent history = results[ii].HistoryData.Body as HistoryEvent;

                        if (history != null)
                        {
                            eventReadResult.Events = history.Events;
                        }
                    }

                }

                // all reads are complete.
                if (ar.Results.Count >= ar.NodesToRead.Count)
                {
                    ar.OperationCompleted();
                }

                // start processing the next set of nodes.
                else
                {
                    // The next batch is requested only after this one has been fully processed,
                    // which keeps the results in the same order as the input nodes.
                    BeginHistoryReadEvent(ar);
                }
            }
            catch (Exception e)
            {
                // Faulting wakes any thread blocked in EndHistoryReadEvent, so a failed batch does
                // not leave the caller waiting.
                ar.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnHistoryReadEventComplete");
            }
        }
        #endregion

        #region HistoryUpdateEvent
        /// <summary>
        /// Updates event values in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: Event.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryUpdateEvent(IList{UpdateEventDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToUpdate">The list of parameters which specify the data is to written.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of update history event results.</returns>
        public List<HistoryEventUpdateResult> HistoryUpdateEvent(IList<UpdateEventDetails> nodesToUpdate)
        {
            IAsyncResult result = BeginHistoryUpdateEvent(nodesToUpdate, null, null, null);
            return EndHistoryUpdateEvent(result);
        }

        /// <summary>
        /// Updates event values in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: Event.<br/>
        /// To call this service asynchronously use the <see cref="BeginHistoryUpdateEvent(IList{UpdateEventDetails},RequestSettings,AsyncCallback,object)"/> method instead.
        /// </summary>
        /// <param name="nodesToUpdate">The list of parameters which specify the data is to written.</param>
        /// <param name="settings">Request related settings like operation timeout.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>ordered list of update history event results.</returns>
        public List<HistoryEventUpdateResult> HistoryUpdateEvent(IList<UpdateEventDetails> nodesToUpdate, RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryUpdateEvent(nodesToUpdate, settings, null, null);
            return EndHistoryUpdateEvent(result);
        }

        /// <summary>
        /// Updates event values in the Server asynchronously.
        /// </summary>
		/// <param name="nodesToUpdate">The list of parameters which specify the data is to written.</param>
		/// <param name="settings">Request related settings like operation timeout.</param>
        /// <param name="callback">The method called when the service is complete.</param>
        /// <param name="userData">Used to identify the request when multiple requests use the same callback method.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>An asynchronous result handle which must be passed to <see cref="EndHistoryUpdateEvent"/> to complete the service.</returns>
        /// <remarks>
        /// When the callback occurs the application must call EndHistoryUpdateEvent to complete the service
        /// and check the results.
        /// </remarks>
        public IAsyncResult BeginHistoryUpdateEvent(IList<UpdateEventDetails> nodesToUpdate, RequestSettings settings, AsyncCallback callback, Object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginHistoryUpdateEvent(Count={0}, SessionId={1})", (nodesToUpdate != null) ? nodesToUpdate.Count : 0, m_sessionId);

            try
            {
                // check that the session is connected.
                CheckSessionState(State.Connected);

                if (nodesToUpdate == null || nodesToUpdate.Count == 0)
                {
                    throw new ArgumentNullException("nodesToUpdate");
                }

                settings = (settings == null) ? DefaultRequestSettings : settings;

                // create an object to track the operation.
                HistoryUpdateEventAsyncResult pending = new HistoryUpdateEventAsyncResult(callback, userData, settings.OperationTimeout);

                pending.Session = m_session;
                pending.RequestSettings = settings;
                pending.NodesToUpdate = new List<ExtensionObject>();
                pending.CurrentNodesToUpdate = new ExtensionObjectCollection();
                // Event updates use their own result type and list. Completion is driven by
                // OnHistoryUpdateEventComplete, not by the data update handler.
                pending.Results = new List<HistoryEventUpdateResult>();

                foreach (UpdateEventDetails nodes in nodesToUpdate)
                {
                    // Each entry is wrapped like the data updates. The batch loop copies these
                    // wrapped objects into each request.
                    pending.NodesToUpdate.Add(new ExtensionObject(nodes));
                }

                // start updating nodes.
                BeginHistoryUpdateEvent(pending);

                // return the handle.
                return pending;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryUpdateEvent");
            }
        }

        /// <summary>
        /// Completes an asynchronous request to update event values in the Server.<br/>
        /// This method calls the synchronous HistoryUpdate service of the Server with updateType: Event.<br/>
        /// </summary>
        /// <param name="result">The asynchronous result.</param>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        /// <returns>Ordered list of update history event results.</returns>
        public List<HistoryEventUpdateResult> EndHistoryUpdateEvent(
            System.IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndHistoryUpdateEvent(SessionId={0})", m_sessionId);

            try
            {
                // wait for the operation complete.
                AsyncResultBase.WaitForComplete(result);

                // return the results.
                HistoryUpdateEventAsyncResult pending = (HistoryUpdateEventAsyncResult)result;

                // One result per input node is returned, in input order, after all batches have
                // finished.
                return pending.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall) TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryUpdateEvent");
            }
        }

        /// <summary>
        /// Prepares to update event data of nodes.
        /// </summary>
        /// <exception cref="UaResponseException">Thrown if the Server returns an error or is not available.</exception>
        private void BeginHistoryUpdateEvent(HistoryUpdateEventAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.BeginHistoryUpdateData(SessionId={0})", m_sessionId);

            try
            {
                // prepare the next set of nodes to update.
                ar.CurrentNodesToUpdate.Clear();

                // The same batching rule applies as for event reads. It starts at CurrentIndex,
                // stops at MaxOperationsPerRequest unless that is 0, and advances CurrentIndex for
                // every node taken.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToUpdate.Count; ii++)
                {
                    // check if the request is full.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToUpdate.Count)
                    {
                        break;
                    }

                    // The collection was cleared above, so each request carries only this batch
                    // and never leftovers from the previous one.
                    ar.CurrentNodesToUpdate.Add(ar.NodesToUpdate[ii]);
                    ar.CurrentIndex++;
                }

                // begin the request.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // The range is computed after the loop. For example, a first batch of 100 gives [0
                // - 99].
                if (TraceBase<TraceClientModuleInfo>.IncludeData) TraceBase<TraceClientModuleInfo>.Data("-- Update event history of {0} nodes [{1} - {2}]", ar.CurrentNodesToUpdate.Count, ar.CurrentIndex - ar.CurrentNodesToUpdate.Count, ar.CurrentIndex - 1);

                // The handler receives this async result as its state, which is how the completion
                // finds the shared progress and the result list.
                ar.Session.BeginHistoryUpdate(
                    requestHeader,
                    ar.CurrentNodesToUpdate,
                    OnHistoryUpdateEventComplete,
                    ar);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow) TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginHistoryUpdateData");
            }
        }
        #endregion

        #endregion

    }

}
