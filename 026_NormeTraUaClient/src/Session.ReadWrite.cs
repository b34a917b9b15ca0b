using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// A session with a server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region Public Members

        /// <summary>
        /// Change the status of all subscriptions for this session.
        /// </summary>
        /// <param name="cleanupPolicy">The cleanup policy.</param>
        private void ChangeSubscriptionStatusAfterDisconnect(SubscriptionCleanupPolicy cleanupPolicy)
        {
            // The snapshot is taken under the lock, but UpdateStatus is called outside it.
            // Subscription handlers therefore run without holding m_lock, which also lets them
            // call back into the session.
            List<Subscription> subscriptions = null;

            lock (m_lock)
            {
                subscriptions = new List<Subscription>(m_subscriptions.Values);
                // Pending publish requests and queued responses are dropped, and the publish loop
                // is marked inactive, so nothing is sent on the closed connection.
                m_publishRequests.Clear();
                m_publishQueue.Clear();
                m_publishThreadActive = false;

                // Under the Delete policy the subscriptions are forgotten by the session. Under
                // any other policy they stay registered. In both cases every one is notified as
                // Deleted with BadSessionClosed.
                if (cleanupPolicy == SubscriptionCleanupPolicy.Delete)
                {
                    m_subscriptions.Clear();
                }
            }

            foreach (Subscription subscription in subscriptions)
            {
                subscription.UpdateStatus(SubscriptionConnectionStatus.Deleted, StatusCodes.BadSessionClosed);
            }
        }
        #region Disconnect

        /// <summary>
        /// Ends a call to <see cref="BeginDisconnect" /> and handles error conditions.
        /// </summary>
        /// <param name="result">The asynchronous operation result.</param>
        public void EndDisconnect(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.EndDisconnect(SessionId={0})", m_sessionId); }
            
            var ar = (DisconnectAsyncResult)result;

            try
            {
                // This blocks until the close completes. If the close failed and
                // OnCloseSessionComplete faulted the result, the saved error is rethrown here.
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.EndDisconnect"); }
            }
        }

        /// <summary>
        /// Called after CloseSession has returned.
        /// </summary>
        /// <param name="result">The asynchronous operation result.</param>
        private void OnCloseSessionComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("=> Session.OnCloseSessionComplete(SessionId={0})", m_sessionId); }
            
            Exception saveError = null;
            bool staleChannel = false;

            var ar = (DisconnectAsyncResult)result.AsyncState;

            try
            {
                // complete the operation.
                ar.Session.EndCloseSession(result);

                // release any session resources.
                ar.Session.Close();
                
                // change state.
                ChangeSessionState(State.Disconnected);

                // raise status update event.
                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, StatusCodes.Good);
                TraceClient.Info("CONNECTION STATUS CHANGED: Disconnected (CloseSession)");
                return;
            }
            catch (Exception e)
            {
                // ignore errors if a different transport channel was used to close the session.
                if (ar.ConnectCounter < m_connectCounter)
                {
                    staleChannel = true;
                    return;
                }
                
                // change state.
                ChangeSessionState(State.Disconnected);
                
                // raise status update event.
                StatusException se = e as StatusException;
                // A StatusException keeps its own status code in the event. Any other exception
                // type is reported as plain Bad.
                RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, se != null ? se.StatusCode : StatusCodes.Bad);
                TraceClient.Info("CONNECTION STATUS CHANGED: Disconnected (CloseSession) " + e.Message);

                // save error for throw after clean up.
                saveError = e;
                return;
            }
            finally
            {
                // This runs on every path, success, failure or stale connection. Except for a stale
                // connection, all per-session server data is cleared under the lock, so no later
                // request can reuse a token, nonce or certificate from the closed session.
                lock (m_lock)
                {
                    if (ar.Session != null)
                    {
                        // The result's session reference is disposed and nulled once, so a second
                        // completion pass finds null and skips disposal.
                        ar.Session.Dispose();
                        ar.Session = null;
                    }

                    if (!staleChannel)
                    {
                        // forget connection.
                        m_session = null;
                        
                        // forget session.
                        m_authenticationToken = null;
                        m_sessionId = null;
                        m_revisedSessionTimeout = 0;
                        m_serverNonce = null;
                        m_serverCertificate = null;
                        m_serverCertificateChain = null;
                        m_serverEndpoints = null;
                        m_serverSoftwareCertificates = null;
                        m_maxRequestMessageSize = 0;
                        m_state = State.Disconnected;
                    }
                }
                
                // The async result is completed only after state has been cleared. A caller waking
                // in EndDisconnect therefore already sees the session as Disconnected.
                if (saveError != null)
                {
                    ar.Fault(saveError);
                }
                else
                {
                    ar.OperationCompleted();
                }

                if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("<= Session.OnCloseSessionComplete"); }
            }
        }
        #endregion
        #region Cancel
        
        /// <summary>
        /// Cancels an outstanding service request.
        /// </summary>
        /// <param name="requestHandle">The request handle.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <returns>The number of cancelled requests.</returns>
        public uint Cancel(uint requestHandle, RequestSettings settings)
        {
            IAsyncResult result = BeginCancel(requestHandle, settings, null, null);
            return EndCancel(result);
        }
        
        /// <summary>
        /// Begins an asynchronous cancelation of an outstanding service request.
        /// </summary>
        /// <param name="requestHandle">The request handle.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The result.</returns>
        public IAsyncResult BeginCancel(uint requestHandle, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.BeginCancel(SessionId={0})", m_sessionId); }
            
            try
            {
                // check the state first.
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                // The timeout hint from the request header also bounds how long the async result
                // waits. Its cast to int assumes that the hint fits.
                CancelAsyncResult ar = new CancelAsyncResult(callback, userData, (int) requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?this.DefaultRequestSettings:settings
                };

                ar.Session.BeginCancel(requestHeader, requestHandle, OnCancelComplete, ar);
                
                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.BeginCancel"); }
            }
        }
        
        /// <summary>
        /// Ends an asynchronous cancelation of an outstanding service request.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>The number of cancelled requests.</returns>
        public uint EndCancel(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.EndCancel(SessionId={0})", m_sessionId); }
            
            try
            {
                // This waits for completion, and a fault raised in OnCancelComplete is rethrown
                // from here.
                AsyncResultBase.WaitForComplete(result);
                CancelAsyncResult ar = (CancelAsyncResult) result;
                // CancelCount is the number of requests the server reported as cancelled. It stays
                // at zero if the operation faulted before the count was saved.
                return ar.CancelCount;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.EndCancel"); }
            }
        }

        /// <summary>
        /// Called when BeginCancel completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnCancelComplete(IAsyncResult result)
        {
            // trace.
            if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("=> Session.OnCancelComplete(SessionId={0})", m_sessionId); }

            CancelAsyncResult ar = (CancelAsyncResult)result.AsyncState;

            // complete the cancel operation.
            try
            {
                // get the result from the asynchronous call.
                uint cancelCount = 0;
                ar.Session.EndCancel(result, out cancelCount);

                // check session has changed.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // save the results.
                ar.CancelCount = cancelCount;
                
                // signal operation completed.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                // signal operation completed with exception.
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("<= Session.OnCancelComplete"); }
            }
        }

        #endregion
        #region Read
        
        /// <summary>
        /// Reads the specified nodes to read.
        /// </summary>
        /// <param name="nodesToRead">The list of nodes to read.</param>
        /// <param name="maxAge">The maxumum age of the value to read.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <returns>The list of values returned from the server.</returns>
        public List<DataValue> Read(IList<ReadValueId> nodesToRead, uint maxAge, TimestampsToReturn timestampsToReturn, RequestSettings settings)
        {
            IAsyncResult result = BeginRead(nodesToRead, maxAge, timestampsToReturn, settings, null, null);
            return EndRead(result);
        }
        
        /// <summary>
        /// Reads the specified nodes to read.
        /// </summary>
        /// <param name="nodesToRead">The list of nodes to read.</param>
        /// <returns>The list of values returned from the server.</returns>
        public List<DataValue> Read(IList<ReadValueId> nodesToRead)
        {
            // A maxAge of zero asks the server for a fresh value rather than a cached one.
            IAsyncResult result = BeginRead(nodesToRead, 0, DefaultTimestampToReturn, null, null, null);
            return EndRead(result);
        }
                
        /// <summary>
        /// Begins an asynchronous read operation.
        /// </summary>
        /// <param name="nodesToRead">The list of nodes to read.</param>
        /// <param name="maxAge">The maxumum age of the value to read.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The asynchronous operation result.</returns>
        public IAsyncResult BeginRead(
            IList<ReadValueId> nodesToRead,
            uint maxAge,
            TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.BeginRead(Count={0}, SessionId={1})", nodesToRead.Count, this.SessionId); }
            if (TraceClient.IncludeData)
            {
                var block = TraceClient.StartDataBlock();

                for (var i = 0; i < nodesToRead.Count; i++)
                {
                    var item = nodesToRead[i];
                    TraceClient.Data(block, "--  Node[{0}] NodeId={1} AtrId={2}", i, item.NodeId, item.AttributeId);
                }

                TraceClient.EndDataBlock(block);
            }

            try
            {
                // check the state first.
                CheckSessionState(State.Connected);
                
                RequestHeader requestHeader = GetRequestHeader(settings);

                ReadAsyncResult ar = new ReadAsyncResult(callback, userData, (int) requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?this.DefaultRequestSettings:settings,
                    NodesToRead = nodesToRead,
                    MaxAge = maxAge,
                    TimestampsToReturn = timestampsToReturn,
                    CurrentNodesToRead = new ReadValueIdCollection(),
                    Results = new List<DataValue>()
                };

                BeginRead(ar);
                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.BeginRead"); }
            }
        }
        
        public IAsyncResult BeginRead(
            IList<ReadValueId> nodesToRead,
            uint maxAge,
            TimestampsToReturn timestampsToReturn,
            AsyncCallback callback,
            object userData)
        {
            return BeginRead(nodesToRead, maxAge, timestampsToReturn, null, callback, userData);
        }
        

        /// <summary>
        /// Begins an asynchronous read operation.
        /// </summary>
        /// <param name="nodesToRead">The list of nodes to read.</param>
        /// <param name="maxAge">The maxumum age of the value to read.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The asynchronous operation result.</returns>
        public IAsyncResult BeginRead(
            IList<ReadValueId> nodesToRead,
            uint maxAge,
            AsyncCallback callback,
            object userData)
        {
            return BeginRead(nodesToRead, maxAge, DefaultTimestampToReturn, null, callback, userData);
        }

        /// <summary>
        /// Ends an asynchronous read operation.
        /// </summary>
        /// <param name="result">The asynchronous operation result.</param>
        /// <returns>The list of values returned from the server.</returns>
        public List<DataValue> EndRead(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.EndRead(SessionId={0})", m_sessionId); }
            
            try
            {
                AsyncResultBase.WaitForComplete(result);
                ReadAsyncResult ar = (ReadAsyncResult) result;
                // The returned list holds one DataValue per input node, in the same order as
                // NodesToRead.
                return ar.Results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.EndRead"); }
            }
        }

        /// <summary>
        /// Sends the next block of nodes to read.
        /// </summary>
        /// <param name="ar">The asynchronous operation result.</param>
        private void BeginRead(ReadAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("=> Session.BeginRead(SessionId={0})", m_sessionId); }

            try
            {
                // The same collection is reused for every batch, so it is cleared before being
                // refilled.
                ar.CurrentNodesToRead.Clear();

                // The batch starts at CurrentIndex and advances it per item added, so each call
                // picks up where the previous response left off. With 250 nodes and
                // MaxOperationsPerRequest of 100, the calls send items 0-99, then 100-199, then
                // 200-249.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToRead.Count; ii++)
                {
                    // A MaxOperationsPerRequest of zero means no limit, so every remaining node
                    // goes out in a single request.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0)
                    {
                        // The limit is checked before adding, so a batch holds at most
                        // MaxOperationsPerRequest items and never one more.
                        if (ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToRead.Count)
                        {
                            break;
                        }
                    }

                    ar.CurrentNodesToRead.Add(ar.NodesToRead[ii]);
                    ar.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);
                  
                // A null session here ends the whole read with BadOperationAbandoned instead of a
                // null dereference when the request is sent. This check runs for every batch,
                // including follow-up batches started from OnReadComplete.
                if (ar.Session == null)
                {
                    ar.Fault(new StatusException(StatusCodes.BadOperationAbandoned));
                    return;
                }
                
                // This logs the zero-based inclusive range of the batch. With CurrentIndex at 200
                // after a batch of 100, it logs nodes [100 - 199].
                if (TraceClient.IncludeData) { TraceClient.Data("-- Read {0} nodes [{1} - {2}]", ar.CurrentNodesToRead.Count, ar.CurrentIndex - ar.CurrentNodesToRead.Count, ar.CurrentIndex - 1); }
                    
                ar.Session.BeginRead(
                    requestHeader,
                    ar.MaxAge,
                    ar.TimestampsToReturn,
                    ar.CurrentNodesToRead,
                    OnReadComplete,
                    ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("<= Session.BeginRead"); }
            }
        }

        /// <summary>
        /// Called when BeginRead completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnReadComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("=> Session.OnReadComplete(SessionId={0})", m_sessionId); }

            ReadAsyncResult ar = (ReadAsyncResult)result.AsyncState;

            // process the response.
            try
            {
                // get the result from the asynchronous call.
                DataValueCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                ResponseHeader responseHeader = ar.Session.EndRead(result, out results, out diagnosticInfos);

                // check session has changed.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // ensure service authored a valid response.
                ClientBase.ValidateResponse(results, ar.CurrentNodesToRead);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentNodesToRead);
                
                // process the results.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // get wrapped status code.
                    if (results[ii].StatusCode != StatusCodes.Good)
                    {
                        // A non-Good code is rebuilt with its index into diagnosticInfos and the
                        // response string table, so the caller gets the server's diagnostic text
                        // attached to that one result. Good codes are left untouched.
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }
                    
                    ar.Results.Add(results[ii]);
                }
                
                // Completion depends on the running count of collected results, not on
                // CurrentIndex. It relies on the server returning exactly one result per node
                // sent, which the validation above enforces. Otherwise the next batch would be
                // requested again or skipped.
                if (ar.Results.Count < ar.NodesToRead.Count)
                {
                    // This sends the next batch from inside the completion callback, so a large
                    // read runs as a chain of sequential requests and never overlaps them. Results
                    // keep the order of NodesToRead.
                    BeginRead(ar);
                    return;
                }

                // signal operation completed.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("<= Session.OnReadComplete"); }
            }
        }

        #endregion
        #region Write
        
        /// <summary>
        /// Writes the specified nodes to write.
        /// </summary>
        /// <param name="nodesToWrite">The nodes to write.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <returns>The list of status codes returned from the server.</returns>
        public List<StatusCode> Write(IList<WriteValue> nodesToWrite, RequestSettings settings)
        {
            IAsyncResult result = BeginWrite(nodesToWrite, settings, null, null);
            return EndWrite(result);
        }
        
        /// <summary>
        /// Writes the specified nodes to write.
        /// </summary>
        /// <param name="nodesToWrite">The nodes to write.</param>
        /// <returns>The list of status codes returned from the server.</returns>
        public List<StatusCode> Write(IList<WriteValue> nodesToWrite)
        {
            return Write(nodesToWrite, null);
        }
        
        /// <summary>
        /// Begins an asynchronous write operation.
        /// </summary>
        /// <param name="nodesToWrite">The nodes to write.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The asynchronous operation result.</returns>
        public IAsyncResult BeginWrite(
            IList<WriteValue> nodesToWrite,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.BeginWrite(Count={0}, SessionId={1})", nodesToWrite.Count, m_sessionId); }

            try
            {
                // check the state first.
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                WriteAsyncResult ar = new WriteAsyncResult(callback, userData, (int) requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?this.DefaultRequestSettings:settings,
                    NodesToWrite = nodesToWrite,
                    CurrentNodesToWrite = new WriteValueCollection(),
                    Results = new List<StatusCode>()
                };

                BeginWrite(ar);

                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.BeginWrite"); }
            }
        }
        
        public IAsyncResult BeginWrite(
            IList<WriteValue> nodesToWrite,
            AsyncCallback callback,
            object userData)
        {
            return BeginWrite(nodesToWrite, null, callback, userData);
        }

        /// <summary>
        /// Ends an asynchronous write operation.
        /// </summary>
        /// <param name="result">The asynchronous operation result.</param>
        /// <returns>The list of status codes returned from the server.</returns>
        public List<StatusCode> EndWrite(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.EndWrite(SessionId={0})", m_sessionId); }
            
            try
            {
                AsyncResultBase.WaitForComplete(result);
                WriteAsyncResult ar = (WriteAsyncResult) result;
                // The returned list holds one StatusCode per input WriteValue, in input order.
                return ar.Results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.EndWrite"); }
            }
        }

        /// <summary>
        /// Sends the next block of nodes to write.
        /// </summary>
        /// <param name="ar">The asynchronous operation result.</param>
        private void BeginWrite(WriteAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("=> Session.BeginWrite(SessionId={0})", m_sessionId); }
            
            try
            {
                ar.CurrentNodesToWrite.Clear();

                // Batching follows the same rule as the read path. Zero means a single request,
                // and otherwise at most MaxOperationsPerRequest writes are sent per call, starting
                // at CurrentIndex.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToWrite.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0)
                    {
                        if (ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToWrite.Count)
                        {
                            break;
                        }
                    }

                    ar.CurrentNodesToWrite.Add(ar.NodesToWrite[ii]);
                    ar.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);
                
                if (TraceClient.IncludeData) { TraceClient.Data("-- Write {0} nodes [{1} - {2}]", ar.CurrentNodesToWrite.Count, ar.CurrentIndex - ar.CurrentNodesToWrite.Count, ar.CurrentIndex - 1); }
                    
                ar.Session.BeginWrite(
                    requestHeader,
                    ar.CurrentNodesToWrite,
                    OnWriteComplete,
                    ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("<= Session.BeginWrite"); }
            }
        }
        
        /// <summary>
        /// Called when BeginWrite completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnWriteComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("=> Session.OnWriteComplete(SessionId={0})", m_sessionId); }

            WriteAsyncResult ar = (WriteAsyncResult)result.AsyncState;

            // complete the write operation.
            try
            {
                // get the result from the asynchronous call.
                StatusCodeCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                ResponseHeader responseHeader = ar.Session.EndWrite(result, out results, out diagnosticInfos);

                // check session has changed.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // ensure service authored a valid response.
                ClientBase.ValidateResponse(results, ar.CurrentNodesToWrite);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentNodesToWrite);
                
                // process the results.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // get wrapped status code.
                    if (results[ii] != StatusCodes.Good)
                    {
                        // A failed write status is wrapped with its per-item diagnostics. The
                        // index ii is relative to the current batch, matching the diagnosticInfos
                        // of this response, not the position in the full input list.
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Results.Add(results[ii]);
                }   
                
                // Like the read, this loops by sending the next batch until one status code has
                // been collected for every entry in NodesToWrite. Results keep the input order.
                if (ar.Results.Count < ar.NodesToWrite.Count)
                {
                    BeginWrite(ar);
                    return;
                }

                // signal operation completed.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) { TraceClient.ProgramFlow("<= Session.OnWriteComplete"); }
            }
        }

        #endregion
        #region ChangeUser

        /// <summary>
        /// Changes the user for the session.
        /// </summary>
        public void ChangeUser()
        {
            ChangeUser(this.UserIdentity, null);
        }

        /// <summary>
        /// Changes the user for the session.
        /// </summary>
        /// <param name="userIdentity">The new user identity.</param>
        public void ChangeUser(UserIdentity userIdentity)
        {
            ChangeUser(userIdentity, null);
        }

        /// <summary>
        /// Changes the user for the session.
        /// </summary>
        /// <param name="userIdentity">The new user identity.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        public void ChangeUser(UserIdentity userIdentity, RequestSettings settings)
        {
            IAsyncResult result = BeginChangeUser(userIdentity, settings, null, null);
            EndChangeUser(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to change the user for the session.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The result.</returns>
        public IAsyncResult BeginChangeUser(AsyncCallback callback, object userData)
        {
            return BeginChangeUser(this.UserIdentity, null, callback, userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to change the user for the session.
        /// </summary>
        /// <param name="userIdentity">The new user identity.</param>
        /// <param name="settings">The prameters used to fine tune the session processing.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>The asynchronous operation result.</returns>
        public IAsyncResult BeginChangeUser(
            UserIdentity userIdentity,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.BeginChangeUser(UserIdentity={0}, SessionId={1})", userIdentity, m_sessionId); }

            try
            {
                // check the state first.
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                ChangeUserAsyncResult ar = new ChangeUserAsyncResult(callback, userData, (int) requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?this.DefaultRequestSettings:settings,
                    UserIdentity = userIdentity
                };
                
                SignatureData clientSignature = null;
                UserIdentityToken identityToken = null;
                SignatureData certificateSignature = null;

                // Extra server certificate validation applies only when the channel has no message
                // security and the new identity is a user name. In that case the
                // password has no channel protection, so the server's identity is checked first.
                if (EndpointDescription.SecurityMode == MessageSecurityMode.None
                 && userIdentity != null
                 && userIdentity.IdentityType == UserIdentityType.UserName)
                {
                    // get the server certificate.
                    ICertificate serverCertificate = SecurityUtils.LoadCertificate(EndpointDescription.ServerCertificate, false);
                    ICertificate[] serverCertificateChain = SecurityUtils.LoadCertificateChain(EndpointDescription.ServerCertificate);

                    string serverUri = null;

                    if (EndpointDescription.Server != null)
                    {
                        serverUri = EndpointDescription.Server.ApplicationUri;

                        // A gateway URI without an application URI is rejected before validation,
                        // because the certificate check would have no server URI to compare
                        // against.
                        if (String.IsNullOrEmpty(serverUri) && !String.IsNullOrEmpty(EndpointDescription.Server.GatewayServerUri))
                        {
                            throw new ArgumentException("The Server.ApplicationUri must not be null when Server.GatewayServerUri is specified.", "EndpointDescription");
                        }
                    }

                    // validate server certificate.
                    if (serverCertificate != null || (!AllowInsecureCredentials && InsecureCredentials == null))
                    {
                        ValidateCertificate(
                            serverCertificate,
                            serverCertificateChain,
                            serverUri,
                            EndpointDescription.EndpointUrl,
                            false);
                    }
                }
                
                // The signature and token are built under the lock because they read
                // m_serverCertificate and m_serverNonce, which a concurrent disconnect clears.
                lock (m_lock)
                {
                    // create signature.
                    clientSignature = GetClientSignature(EndpointDescription.SecurityPolicyUri, m_serverCertificate, m_serverNonce);

                    // create user identity token.
                    identityToken = GetUserIdentityToken(userIdentity, EndpointDescription, m_serverCertificate, m_serverNonce, out certificateSignature);
                }
                
                // The user is changed by reactivating the existing session with the new identity
                // token. The session id and subscriptions remain the same.
                ar.Session.BeginActivateSession(
                    requestHeader,
                    clientSignature,
                    new SignedSoftwareCertificateCollection(),
                    (this.PreferredLocales != null) ? new StringCollection(this.PreferredLocales) : new StringCollection(),
                    new ExtensionObject(identityToken),
                    certificateSignature,
                    OnChangeUserComplete,
                    ar);
                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.BeginChangeUser"); }
            }
        }

        /// <summary>
        /// Ends an asynchronous operation to change the user for the session.
        /// </summary>
        /// <param name="result">The asynchronous operation result.</param>
        public void EndChangeUser(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("=> Session.EndChangeUser(SessionId={0})", m_sessionId); }
            
            try
            {
                // Any activation error is rethrown here, so the synchronous ChangeUser throws on
                // failure.
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) { TraceClient.InterfaceCall("<= Session.EndChangeUser"); }
            }
        }

        #endregion

        #endregion
    }
}
