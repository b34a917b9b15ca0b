using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public partial class Session
    {
        #region Private Methods
        /// <summary>
        /// Sends the next batch of a history read that may span several requests. Each call takes
        /// nodes from CurrentIndex onward until the batch reaches MaxOperationsPerRequest. A value
        /// of 0 or less means no limit, so everything left goes in one request. For example, 25
        /// nodes with a limit of 10 are sent as three requests covering nodes 0-9, 10-19 and 20-24.
        /// </summary>
        private void BeginHistoryReadData(HistoryReadDataAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.BeginHistoryReadData(SessionId={0})",
                    m_sessionId);
            }

            try
            {
                // The same collection is reused for every batch. It has to be emptied first, or
                // nodes from the previous batch would be sent again and the results would no
                // longer line up with NodesToRead.
                ar.CurrentNodesToRead.Clear();

                // The loop starts at CurrentIndex, which carries over between batches, so each
                // node is sent exactly once and in its original order.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToRead.Count; ii++)
                {
                    // The size check comes before the add, so a batch never holds more than the
                    // limit. With a limit of 10, the eleventh node stops the loop and stays for
                    // the next batch.
                    if (ar.RequestSettings.MaxOperationsPerRequest > 0 &&
                        ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToRead.Count)
                    {
                        break;
                    }

                    ar.CurrentNodesToRead.Add(ar.NodesToRead[ii]);
                    // CurrentIndex moves forward only for nodes that were actually added. A node
                    // skipped by the break is picked up at the start of the next batch.
                    ar.CurrentIndex++;
                }

                // A header is built for each batch, so every request in a split operation is sent
                // as its own service call.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    // The first and last indexes are worked out from CurrentIndex after the loop.
                    // For the second batch of the example above, CurrentIndex is 20 and the count
                    // is 10, so the trace shows [10 - 19].
                    TraceBase<TraceClientModuleInfo>.Data(
                        "-- Read data history of {0} nodes [{1} - {2}]",
                        ar.CurrentNodesToRead.Count,
                        ar.CurrentIndex-ar.CurrentNodesToRead.Count,
                        ar.CurrentIndex-1);
                }

                // The details are wrapped again for every batch, so all batches use the same read
                // configuration and the same release flag. The AsyncResult is passed as state so
                // the completion handler can carry on with the same operation.
                ar.Session.BeginHistoryRead(
                    requestHeader, 
                    new ExtensionObject(ar.Details), 
                    ar.TimestampsToReturn, 
                    ar.ReleaseContinuationPoints, 
                    ar.CurrentNodesToRead,
                    OnHistoryReadDataComplete,
                    ar);

            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginHistoryReadData");
                }
            }
        }

        /// <summary>
        /// Completion handler for one batch. It adds that batch's results to the operation, then
        /// either completes the operation or starts the next batch. Any exception, including one
        /// thrown while starting the next batch, faults the whole operation instead of escaping the
        /// callback thread.
        /// </summary>
        private void OnHistoryReadDataComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.OnHistoryReadDataComplete(SessionId={0})",
                    m_sessionId);
            }

            // The state is the AsyncResult passed in BeginHistoryReadData, so this cast holds for
            // every request started there.
            HistoryReadDataAsyncResult ar = (HistoryReadDataAsyncResult)result.AsyncState;

            try
            {
                HistoryReadResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // EndHistoryRead is called before the session check, so the channel call is always
                // finished, even when its results are then thrown away.
                ResponseHeader responseHeader = ar.Session.EndHistoryRead(
                    result, 
                    out results, 
                    out diagnosticInfos);

                // The operation keeps the session that was current when it began. If m_session has
                // changed since then, these results belong to a session that is no longer in use,
                // so the operation is abandoned instead of continuing on the new one.
                if (!ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // The two checks run against the batch that was sent, not the full node list,
                // because the server answers only for this request. After these checks the loop
                // below can index results, and diagnosticInfos when present, by position.
                ClientBase.ValidateResponse(results, ar.CurrentNodesToRead);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentNodesToRead);

                // Results come back in the order of CurrentNodesToRead and are appended in that
                // order. Because batches are also taken in order, Results[i] always matches
                // NodesToRead[i] across all batches.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Only bad codes are rebuilt. This pulls the matching diagnostic entry and the
                    // response string table into the status code while the response that owns them
                    // is still at hand.
                    if (StatusCode.IsBad(results[ii].StatusCode))
                    {
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    // A result is added for every node, even a failed one, so the count still
                    // matches the nodes read. The continuation point is kept so the caller can ask
                    // for more data or release it later.
                    HistoryDataReadResult readResult = new HistoryDataReadResult() { StatusCode = results[ii].StatusCode, ContinuationPoint = results[ii].ContinuationPoint};
                    ar.Results.Add(readResult);

                    // A result with no body keeps null DataValues and ModificationInfo. Callers
                    // have to be ready for that, which is the normal case for bad results and for
                    // released continuation points.
                    if (results[ii].HistoryData != null)
                    {
                        // The two type checks run independently of each other. A body that matches
                        // both types fills both fields, and a body that matches neither leaves
                        // both null.
                        HistoryData historyData = results[ii].HistoryData.Body as HistoryData;

                        // check for HistoryData.
                        if (historyData != null)
                        {
                            readResult.DataValues = historyData.DataValues;
                        }

                        HistoryModifiedData historyModifiedData = results[ii].HistoryData.Body as HistoryModifiedData;

                        // check for HistoryModifiedData.
                        if (historyModifiedData != null)
                        {
                            readResult.ModificationInfo = historyModifiedData.ModificationInfos;
                        }
                    }
                }

                // The operation is finished once there is a result for every requested node. Since
                // every batch adds one result per node sent, this is reached right after the last
                // batch.
                if (ar.Results.Count >= ar.NodesToRead.Count)
                {
                    ar.OperationCompleted();
                    return;
                }
                
                // Starts the next batch from this callback. The chain goes on until all nodes have
                // been sent or a batch fails.
                BeginHistoryReadData(ar);
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnHistoryReadDataComplete");
                }
            }
        }
        #endregion
        
        #region ReadHistoryModified Methods
        /// <summary>
        /// Returns modified values for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> HistoryReadModified(
            IList<HistoryReadValueId> nodesToRead,
            ReadRawModifiedDetails details)
        {
            // The synchronous form is built on the asynchronous one. With no callback,
            // EndHistoryReadModified blocks until every batch has finished. Neither is passed and
            // is replaced by Source further down.
            IAsyncResult result = BeginHistoryReadModified(
                nodesToRead,
                details,
                TimestampsToReturn.Neither,
                null,
                null,
                null);

            return EndHistoryReadModified(result);
        }

        /// <summary>
        /// Returns modified values for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="timestampsToReturn">
        /// Whether the server return DataValue.SourceTimestamp or DataValue.ServerTimestamp or both in the results.
        /// </param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> HistoryReadModified(
            IList<HistoryReadValueId> nodesToRead,
            ReadRawModifiedDetails details, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryReadModified(
                nodesToRead,
                details,
                timestampsToReturn,
                settings,
                null,
                null);
                                                
            return EndHistoryReadModified(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to returns modified values for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryReadModified(
            IList<HistoryReadValueId> nodesToRead,
            ReadRawModifiedDetails details,
            AsyncCallback callback, 
            object userData)
        {
            return BeginHistoryReadModified(
                nodesToRead,
                details,
                TimestampsToReturn.Neither,
                null,
                callback,
                userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to returns modified values for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="timestampsToReturn">
        /// Whether the server return DataValue.SourceTimestamp or DataValue.ServerTimestamp or both in the results.
        /// </param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryReadModified(
            IList<HistoryReadValueId> nodesToRead,
            ReadRawModifiedDetails details,
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            // The count is logged as 0 when nodesToRead is null, so the trace call cannot throw
            // before the argument checks run.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginHistoryReadModified(Count={0}, SessionId={1})",
                    nodesToRead != null ? nodesToRead.Count : 0,
                    m_sessionId
                    );
            }

            try
            {
                // The session state is checked first, so a disconnected session fails before the
                // arguments are looked at.
                CheckSessionState(State.Connected);

                // An empty list is rejected the same way as null. With zero nodes no request would
                // ever be sent, and the operation would never complete through the batch chain.
                if (nodesToRead == null || nodesToRead.Count == 0)
                {
                    throw new ArgumentNullException("nodesToRead");
                }

                if (details == null)
                {
                    throw new ArgumentNullException("details");
                }

                // When settings is null, DefaultRequestSettings is used instead. These settings
                // control the timeout and the batch size for the whole operation.
                settings = (settings == null) ? DefaultRequestSettings : settings;

                // The current session is captured here. The completion handler compares against
                // it, so a reconnect in the middle of an operation abandons the operation instead
                // of mixing results from two sessions.
                var ar = new HistoryReadDataAsyncResult(callback, userData, settings.OperationTimeout)
                {
                    Session = m_session,
                    RequestSettings = settings,
                    Details = details,
                    TimestampsToReturn = (timestampsToReturn == TimestampsToReturn.Neither) ? TimestampsToReturn.Source : timestampsToReturn,
                    ReleaseContinuationPoints = false,
                    NodesToRead = nodesToRead,
                    CurrentNodesToRead = new HistoryReadValueIdCollection(),
                    Results = new List<HistoryDataReadResult>()
                };

                // The first batch is started before the handle is returned. Argument and state
                // errors are therefore thrown to the caller, while errors after this point reach
                // the caller through the AsyncResult.
                BeginHistoryReadData(ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryReadModified");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to returns modified values for the nodes.
        /// </summary>
        /// <param name="result">The asynchonous result object returned by call to BeginHistoryReadModified.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> EndHistoryReadModified(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndHistoryReadModified(SessionId={0})",
                    m_sessionId
                    );
            }

            try
            {
                // Blocks until every batch has finished or the operation has faulted. A fault is
                // expected to surface here instead of as partial results.
                AsyncResultBase.WaitForComplete(result);

                // Only a handle returned by one of the history read Begin methods can be passed
                // here. Any other IAsyncResult fails this cast.
                HistoryReadDataAsyncResult ar = (HistoryReadDataAsyncResult)result;
                return ar.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryReadModified");
                }
            }
        }
        #endregion

        #region ReadHistoryProcessed Methods
        /// <summary>
        /// Returns historical aggregated values for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> HistoryReadProcessed(
            IList<HistoryReadValueId> nodesToRead,
            ReadProcessedDetails details)
        {
            // Processed reads go through the same batching path as modified reads. Only the type
            // of details differs.
            IAsyncResult result = BeginHistoryReadProcessed(
                nodesToRead,
                details,
                TimestampsToReturn.Neither,
                null,
                null,
                null);

            return EndHistoryReadProcessed(result);
        }

        /// <summary>
        /// Returns historical aggregate values for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="timestampsToReturn">
        /// Whether the server return DataValue.SourceTimestamp or DataValue.ServerTimestamp or both in the results.
        /// </param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> HistoryReadProcessed(
            IList<HistoryReadValueId> nodesToRead,
            ReadProcessedDetails details, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryReadProcessed(
                nodesToRead,
                details,
                timestampsToReturn,
                settings,
                null,
                null);

            return EndHistoryReadProcessed(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to return historical aggregated values for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryReadProcessed(
            IList<HistoryReadValueId> nodesToRead,
            ReadProcessedDetails details,
            AsyncCallback callback, 
            object userData)
        {
            return BeginHistoryReadProcessed(
                nodesToRead,
                details,
                TimestampsToReturn.Neither,
                null,
                callback,
                userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to return historical aggregated values for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="timestampsToReturn">
        /// Whether the server return DataValue.SourceTimestamp or DataValue.ServerTimestamp or both in the results.
        /// </param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryReadProcessed(
            IList<HistoryReadValueId> nodesToRead,
            ReadProcessedDetails details,
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginHistoryReadProcessed(Count={0}, SessionId={1})",
                    nodesToRead != null ? nodesToRead.Count : 0,
                    m_sessionId
                    );
            }

            try
            {
                CheckSessionState(State.Connected);

                if (nodesToRead == null || nodesToRead.Count == 0)
                {
                    throw new ArgumentNullException("nodesToRead");
                }

                if (details == null)
                {
                    throw new ArgumentNullException("details");
                }

                // When settings is null, DefaultRequestSettings is used instead. The batch size it
                // sets also controls how many aggregate requests are sent.
                settings = (settings == null) ? DefaultRequestSettings : settings;

                var ar = new HistoryReadDataAsyncResult(callback, userData, settings.OperationTimeout)
                {
                    Session = m_session,
                    RequestSettings = settings,
                    Details = details,
                    TimestampsToReturn = (timestampsToReturn == TimestampsToReturn.Neither) ? TimestampsToReturn.Source : timestampsToReturn,
                    ReleaseContinuationPoints = false,
                    NodesToRead = nodesToRead,
                    CurrentNodesToRead = new HistoryReadValueIdCollection(),
                    Results = new List<HistoryDataReadResult>()
                };

                BeginHistoryReadData(ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryReadProcessed");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to return historical aggregate values for the nodes.
        /// </summary>
        /// <param name="result">The asynchonous result object returned by call to BeginHistoryReadProcessed.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> EndHistoryReadProcessed(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndHistoryReadProcessed(SessionId={0})",
                    m_sessionId);
            }

            try
            {
                // Blocks until all batches are done. Results holds one entry per node, in request
                // order.
                AsyncResultBase.WaitForComplete(result);

                var ar = (HistoryReadDataAsyncResult)result;
                return ar.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryReadProcessed");
                }
            }
        }
        #endregion

        #region ReadHistoryAtTime Methods
        /// <summary>
        /// Returns historical values at a point in times for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> HistoryReadAtTime(
            IList<HistoryReadValueId> nodesToRead,
            ReadAtTimeDetails details)
        {
            // At-time reads use the same batching and completion path as the other history reads.
            IAsyncResult result = BeginHistoryReadAtTime(
                nodesToRead,
                details,
                TimestampsToReturn.Neither,
                null,
                null,
                null);

            return EndHistoryReadAtTime(result);
        }

        /// <summary>
        /// Returns historical values for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="timestampsToReturn">
        /// Whether the server return DataValue.SourceTimestamp or DataValue.ServerTimestamp or both in the results.
        /// </param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> HistoryReadAtTime(
            IList<HistoryReadValueId> nodesToRead,
            ReadAtTimeDetails details, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryReadAtTime(
                nodesToRead,
                details, 
                timestampsToReturn, 
                settings, 
                null, 
                null);
                                                
            return EndHistoryReadAtTime(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to returns historical values at a point in times for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryReadAtTime(
            IList<HistoryReadValueId> nodesToRead,
            ReadAtTimeDetails details,
            AsyncCallback callback, 
            object userData)
        {
            return BeginHistoryReadAtTime(
                nodesToRead,
                details,
                TimestampsToReturn.Neither,
                null,
                callback,
                userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to returns historical value at a point in times for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Configuration of the read operation.</param>
        /// <param name="timestampsToReturn">
        /// Whether the server return DataValue.SourceTimestamp or DataValue.ServerTimestamp or both in the results.
        /// </param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryReadAtTime(
            IList<HistoryReadValueId> nodesToRead,
            ReadAtTimeDetails details, 
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginHistoryReadAtTime(Count={0}, SessionId={1})",
                    nodesToRead != null ? nodesToRead.Count : 0,
                    m_sessionId
                    );
            }

            try
            {
                CheckSessionState(State.Connected);

                if (nodesToRead == null || nodesToRead.Count == 0)
                {
                    throw new ArgumentNullException("nodesToRead");
                }

                if (details == null)
                {
                    throw new ArgumentNullException("details");
                }
                
                settings = (settings == null) ? DefaultRequestSettings : settings;

                var ar = new HistoryReadDataAsyncResult(callback, userData, settings.OperationTimeout)
                {
                    Session = m_session,
                    RequestSettings = settings,
                    Details = details,
                    TimestampsToReturn = (timestampsToReturn == TimestampsToReturn.Neither) ? TimestampsToReturn.Source : timestampsToReturn,
                    ReleaseContinuationPoints = false,
                    NodesToRead = nodesToRead,
                    CurrentNodesToRead = new HistoryReadValueIdCollection(),
                    Results = new List<HistoryDataReadResult>()
                };

                BeginHistoryReadData(ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryReadAtTime");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to return historical values at a point in times for the nodes.
        /// </summary>
        /// <param name="result">The asynchonous result object returned by call to BeginHistoryReadAtTime.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> EndHistoryReadAtTime(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndHistoryReadAtTime(SessionId={0})",
                    m_sessionId
                    );
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);

                HistoryReadDataAsyncResult ar = (HistoryReadDataAsyncResult)result;
                return ar.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryReadAtTime");
                }
            }
        }
        #endregion

        #region ReleaseContinuationPoints Methods
        /// <summary>
        /// Releases the continuation points for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> ReleaseHistoryContinuationPoints(
            IList<HistoryReadValueId> nodesToRead)
        {
            // Both details and settings are left null. The Begin method fills in a default for
            // each.
            IAsyncResult result = BeginReleaseHistoryContinuationPoints(
                nodesToRead,
                null,
                null,
                null,
                null);

            return EndReleaseHistoryContinuationPoints(result);
        }

        /// <summary>
        /// Releases the continuation points for the nodes in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">Additional configuration for read specific parameter.</param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> ReleaseHistoryContinuationPoints(
            IList<HistoryReadValueId> nodesToRead, HistoryReadDetails details, RequestSettings settings)
        {
            IAsyncResult result = BeginReleaseHistoryContinuationPoints(
                nodesToRead,
                details,
                settings,
                null,
                null);

            return EndReleaseHistoryContinuationPoints(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to releases the continuation points for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginReleaseHistoryContinuationPoints(
            IList<HistoryReadValueId> nodesToRead,
            AsyncCallback callback, 
            object userData)
        {
            return BeginReleaseHistoryContinuationPoints(
                nodesToRead,
                null,
                null,
                callback,
                userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to releases the continuation points for the nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">A read-specific additional parameter.</param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToRead"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginReleaseHistoryContinuationPoints(
            IList<HistoryReadValueId> nodesToRead,
            HistoryReadDetails details,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginReleaseHistoryContinuationPoints(Count={0}, SessionId={1})",
                    nodesToRead != null ? nodesToRead.Count : 0,
                    m_sessionId
                    );
            }

            try
            {
                CheckSessionState(State.Connected);

                if (nodesToRead == null || nodesToRead.Count == 0)
                {
                    throw new ArgumentNullException("nodesToRead");
                }

                settings = (settings == null) ? DefaultRequestSettings : settings;

                // Release uses the same batched read path, but with ReleaseContinuationPoints set
                // to true. Each HistoryReadValueId should carry the continuation point to free.
                var ar = new HistoryReadDataAsyncResult(callback, userData, settings.OperationTimeout)
                {
                    Session = m_session,
                    RequestSettings = settings,
                    Details = details ?? new ReadRawModifiedDetails { IsReadModified = false },
                    TimestampsToReturn = TimestampsToReturn.Source,
                    ReleaseContinuationPoints = true,
                    NodesToRead = nodesToRead,
                    CurrentNodesToRead = new HistoryReadValueIdCollection(),
                    Results = new List<HistoryDataReadResult>()
                };

                BeginHistoryReadData(ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginReleaseHistoryContinuationPoints");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to releases the continuation points for the nodes.
        /// </summary>
        /// <param name="result">The asynchonous result object returned by call to BeginReleaseHistoryContinuationPoints.</param>
        /// <returns>
        /// A list of results for the nodes to read, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.Read(ReadValueIdCollection,out DataValueCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataReadResult> EndReleaseHistoryContinuationPoints(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndReleaseHistoryContinuationPoints(SessionId={0})",
                    m_sessionId
                    );
            }

            try
            {
                // Blocks until every continuation point in every batch has been sent for release.
                // The results give a status for each node.
                AsyncResultBase.WaitForComplete(result);

                HistoryReadDataAsyncResult ar = (HistoryReadDataAsyncResult)result;
                return ar.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryReadRaw");
                }
            }
        }
        #endregion

        #region UpdateHistoryData Methods
        /// <summary>
        /// Updates one or more data values with historical context in the server in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToUpdate">The nodes to update.</param>
        /// <returns>
        /// A list of results for the nodes to update, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.UpdateHistoryData(ExtensionObjectCollection,out StatusCodeCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataUpdateResult> HistoryUpdateData(
            IList<UpdateDataDetails> nodesToUpdate)
        {
            // Synchronous update built on the batched asynchronous path, with default settings and
            // no callback.
            IAsyncResult result = BeginHistoryUpdateData(
                nodesToUpdate,
                null,
                null,
                null);

            return EndHistoryUpdateData(result);
        }

        /// <summary>
        /// Updates one or more data values with historical context in the server in a single synchronous service call.
        /// </summary>
        /// <param name="nodesToUpdate">The nodes to update.</param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <returns>
        /// A list of results for the nodes to update, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.UpdateHistoryData(ExtensionObjectCollection,out StatusCodeCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataUpdateResult> HistoryUpdateData(
            IList<UpdateDataDetails> nodesToUpdate,
            RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryUpdateData(
                nodesToUpdate,
                settings,
                null,
                null);

            return EndHistoryUpdateData(result);
        }

        /// <summary>
        /// Begins an asynchronous operation update one or more data values with historical context in the server.
        /// </summary>
        /// <param name="nodesToUpdate">The nodes to update.</param>
        /// <param name="settings">The settings for the operation (uses the default values if null).</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The handle to the asynchronous operation.</returns>
        /// <exceptions>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToUpdate"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodesToUpdate"/> is null or empty.</exception>
        /// </exceptions>
        public IAsyncResult BeginHistoryUpdateData(
            IList<UpdateDataDetails> nodesToUpdate,
            RequestSettings settings,
            AsyncCallback callback, 
            object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginHistoryUpdateData(Count={0}, SessionId={1})",
                    nodesToUpdate != null ? nodesToUpdate.Count : 0,
                    m_sessionId
                    );
            }

            try
            {
                CheckSessionState(State.Connected);

                // Empty input is rejected, because the batch chain needs at least one node to
                // reach completion.
                if (nodesToUpdate == null || nodesToUpdate.Count == 0)
                {
                    throw new ArgumentNullException("nodesToUpdate");
                }

                settings = (settings == null) ? DefaultRequestSettings : settings;

                // A separate AsyncResult type holds the wrapped update details and the per-node
                // update results. The session is captured at the start, as for reads.
                var ar = new HistoryUpdateDataAsyncResult(callback, userData, settings.OperationTimeout)
                {
                    Session = m_session,
                    RequestSettings = settings,
                    NodesToUpdate = new List<ExtensionObject>(),
                    CurrentNodesToUpdate = new ExtensionObjectCollection(),
                    Results = new List<HistoryDataUpdateResult>()
                };

                // Every UpdateDataDetails is wrapped in an ExtensionObject once, before any batch
                // is sent. Batches then only take slices of NodesToUpdate, and the caller's list
                // is not touched again.
                foreach (UpdateDataDetails nodeToUpdate in nodesToUpdate)
                {
                    ar.NodesToUpdate.Add(new ExtensionObject(nodeToUpdate));
                }

                BeginHistoryUpdateData(ar);

                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryUpdateData");
                }
            }
        }

        /// <summary>
        /// Finishes an asynchronous operation to update one or more data values with historical context in the server.
        /// </summary>
        /// <param name="result">The asynchonous result object returned by call to BeginHistoryUpdateData.</param>
        /// <returns>
        /// A list of results for the nodes to update, one result for each node.
        /// </returns>
        /// <exceptions><currentExceptions cref="ClientBase.UpdateHistoryData(ExtensionObjectCollection,out StatusCodeCollection,out DiagnosticInfoCollection)"/></exceptions>
        public List<HistoryDataUpdateResult> EndHistoryUpdateData(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndHistoryUpdateData(SessionId={0})",
                    m_sessionId
                    );
            }

            try
            {
                // Blocks until every update batch has finished. Results is expected to line up
                // with nodesToUpdate by index.
                AsyncResultBase.WaitForComplete(result);

                var ar = (HistoryUpdateDataAsyncResult)result;
                return ar.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndHistoryUpdateData");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sends the next batch of history updates. It follows the same rules as
        /// BeginHistoryReadData: a limit of 0 or less means one request, and CurrentIndex carries
        /// over between batches so each update is sent once and in order.
        /// </summary>
        private void BeginHistoryUpdateData(HistoryUpdateDataAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.BeginHistoryUpdateData(SessionId={0})",
                    m_sessionId
                    );
            }

            try
            {
                // The reused batch collection is emptied so updates from the previous batch are
                // not written a second time.
                ar.CurrentNodesToUpdate.Clear();

                for (int ii = ar.CurrentIndex; ii < ar.NodesToUpdate.Count; ii++)
                {
                    // The size check comes before the add, so no request holds more than
                    // MaxOperationsPerRequest updates.
                    if (ar.RequestSettings.MaxOperationsPerRequest > 0 &&
                        ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToUpdate.Count)
                    {
                        break;
                    }

                    ar.CurrentNodesToUpdate.Add(ar.NodesToUpdate[ii]);
                    ar.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    TraceBase<TraceClientModuleInfo>.Data(
                        "-- Update data history of {0} nodes [{1} - {2}]",
                        ar.CurrentNodesToUpdate.Count,
                        ar.CurrentIndex - ar.CurrentNodesToUpdate.Count,
                        ar.CurrentIndex - 1);
                }

                // The AsyncResult is passed as state so the completion handler can collect this
                // batch's results and start the next batch.
                ar.Session.BeginHistoryUpdate(
                    requestHeader,
                    ar.CurrentNodesToUpdate,
                    OnHistoryUpdateDataComplete,
                    ar);

            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginHistoryUpdateData");
                }
            }
        }
        #endregion
    }
}
