/*
 * Splits DeleteReferences, RegisterNodes and UnregisterNodes requests into batches and sends them
 * one after another on one session channel, then rebuilds and reactivates that channel after a
 * connection loss. For each of the three operations, the public Begin method checks the session
 * state. It stores the whole input list, a cursor and a results list in an async-result object,
 * then sends the first batch. Each completion handler appends that batch's results and either
 * finishes the operation or sends the next batch from the cursor. Completion handlers compare the
 * channel captured at start against m_session, so a reconnect in between abandons the operation.
 * The reconnect code holds m_lock while it disposes the old channel and clears publish state, then
 * activates a new channel.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;

using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public partial class Session : IDisposable, IMapperContext
    {
        #region DeleteReferences

        /// <summary>
        /// Synchronous form: starts the batched operation with no callback and blocks in
        /// EndDeleteReferences until every batch has been sent and answered, or the operation has
        /// faulted.
        /// </summary>
        public List<StatusCode> DeleteReferences(IList<DeleteReferencesItem> referencesToDelete, RequestSettings settings)
        {
            IAsyncResult ar = BeginDeleteReferences(referencesToDelete, settings, null, null);
            return EndDeleteReferences(ar);
        }

        public IAsyncResult BeginDeleteReferences(
            IList<DeleteReferencesItem> referencesToDelete,
            RequestSettings     settings,
            AsyncCallback       callback,
            object              userData)
        {
            // A null list is traced as Count=0, because this trace line runs before the null check
            // below throws.
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall(
                    "=> Session.BeginDeleteReferences(Count={0}, SessionId={1})", referencesToDelete != null ? referencesToDelete.Count : 0, m_sessionId);
            }

            try
            {
                // The state check sits inside the try so the exit trace in finally is still
                // written when it throws.
                CheckSessionState(State.Connected);

                if (referencesToDelete == null) throw new ArgumentNullException("referencesToDelete");

                // This header is built only to read TimeoutHint for the async result's timeout;
                // each batch later builds its own header.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // m_session is captured here so each completion can detect whether the channel was
                // replaced. A null settings argument falls back to DefaultRequestSettings, so the
                // batch loop can read MaxOperationsPerRequest without a null check.
                DeleteReferencesAsyncResult ar = new DeleteReferencesAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    ReferencesToDelete = referencesToDelete,
                    CurrentReferencesToDelete = new DeleteReferencesItemCollection(),
                    Results = new List<StatusCode>(referencesToDelete.Count)
                };

                // Sends the first batch before returning; an exception while sending it reaches
                // the caller of this method.
                BeginDeleteReferences(ar);
                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.BeginDeleteReferences");
                }
            }
        }

        /// <summary>
        /// The cast means only an IAsyncResult returned by BeginDeleteReferences can be passed
        /// here. Results are in input order because batches are sent one at a time and appended in
        /// sequence.
        /// </summary>
        public List<StatusCode> EndDeleteReferences(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall("=> Session.EndDeleteReferences(SessionId={0})", m_sessionId);
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);
                return ((DeleteReferencesAsyncResult)result).Results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.EndDeleteReferences");
                }
            }
        }

        /// <summary>
        /// Sends exactly one batch, starting at ar.CurrentIndex; the completion handler calls this
        /// again until the input is used up.
        /// </summary>
        private void BeginDeleteReferences(DeleteReferencesAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                TraceClient.ProgramFlow("=> Session.BeginDeleteReferences(SessionId={0})", m_sessionId);
            }

            try
            {
                // construct next request.
                ar.CurrentReferencesToDelete.Clear();

                // Example: 250 items with MaxOperationsPerRequest 100 give three requests covering
                // 0-99, 100-199 and 200-249. A limit of 0 means no limit, so all items go in one
                // request.
                for (int ii = ar.CurrentIndex; ii < ar.ReferencesToDelete.Count; ii++)
                {
                    // The limit is checked before each add, so a batch never holds more than
                    // MaxOperationsPerRequest items.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentReferencesToDelete.Count)
                    {
                        break;
                    }

                    ar.CurrentReferencesToDelete.Add(ar.ReferencesToDelete[ii]);
                    // CurrentIndex advances once per item taken, so after the loop it points at
                    // the first unsent item.
                    ar.CurrentIndex++;
                }

                // build request header.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // call service.
                if (TraceClient.IncludeData)
                {
                    // The range is derived from the cursor: after a batch of 100 that ends with
                    // CurrentIndex at 200, this logs [100 - 199].
                    TraceClient.Data("-- Delete {0} references [{1} - {2}]", ar.CurrentReferencesToDelete.Count, ar.CurrentIndex - ar.CurrentReferencesToDelete.Count, ar.CurrentIndex - 1);
                }

                // ar is passed as the async state so OnDeleteReferencesComplete can recover it. On
                // later batches, an exception thrown here lands in the completion handler's catch
                // and faults ar.
                ar.Session.BeginDeleteReferences(requestHeader, ar.CurrentReferencesToDelete, OnDeleteReferencesComplete, ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.BeginDeleteReferences");
                }
            }
        }

        /// <summary>
        /// Runs when one batch finishes. It merges that batch's results and then either completes
        /// the operation or starts the next batch.
        /// </summary>
        private void OnDeleteReferencesComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                TraceClient.ProgramFlow("=> Session.OnDeleteReferencesComplete(SessionId={0})", m_sessionId);
            }

            // ar is read before the try so that the catch block can fault it.
            DeleteReferencesAsyncResult ar = (DeleteReferencesAsyncResult)result.AsyncState;

            try
            {
                StatusCodeCollection results;
                DiagnosticInfoCollection diagnosticInfos;

                // EndDeleteReferences is called on the captured channel, so the underlying call is
                // finished even when m_session has been replaced since.
                ResponseHeader responseHeader = ar.Session.EndDeleteReferences(result, out results, out diagnosticInfos);

                // BeginReactivate disposes the channel and sets m_session to null before creating
                // a new one. A different reference therefore means a reconnect happened, and the
                // operation faults with BadOperationAbandoned without adding this batch's results.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault((uint)StatusCodes.BadOperationAbandoned);
                    return;
                }

                // The response is checked against the batch that was actually sent, not against
                // the full input list.
                ClientBase.ValidateResponse(results, ar.CurrentReferencesToDelete);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentReferencesToDelete);
                
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // A non-zero code is not Good. It is rebuilt with the diagnostic info at the
                    // same index and the response string table, so the caller gets the details.
                    // Good codes are kept as they are.
                    if (results[ii] != 0)
                    {
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Results.Add(results[ii]);
                }

                // check if all operations are complete.
                if (ar.Results.Count >= ar.ReferencesToDelete.Count)
                {
                    ar.OperationCompleted();
                    return;
                }

                // process the next batch.
                BeginDeleteReferences(ar);
            }
            catch (Exception e)
            {
                // Any exception, whether from validation, result handling or sending the next
                // batch, faults the whole operation.
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.OnDeleteReferencesComplete");
                }
            }
        }
        #endregion

        #region RegisterNodes

        /// <summary>
        /// Synchronous form: blocks until every batch has been registered and returns the
        /// registered ids in input order.
        /// </summary>
        public List<NodeId> RegisterNodes(IList<NodeId> nodesToRegister, RequestSettings settings)
        {
            IAsyncResult ar = BeginRegisterNodes(nodesToRegister, settings, null, null);
            return EndRegisterNodes(ar);
        }

        public IAsyncResult BeginRegisterNodes(
            IList<NodeId>   nodesToRegister,
            RequestSettings settings,
            AsyncCallback   callback,
            object          userData)
        {
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall(
                    "=> Session.BeginRegisterNodes(Count={0}, SessionId={1})", nodesToRegister != null ? nodesToRegister.Count : 0, m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                if (nodesToRegister == null) throw new ArgumentNullException("nodesToRegister");

                RequestHeader requestHeader = GetRequestHeader(settings);

                // Same setup as delete: the channel is captured, settings fall back to the
                // defaults, and Results gets room for one id per input node.
                RegisterNodesAsyncResult ar = new RegisterNodesAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    NodesToRegister = nodesToRegister,
                    CurrentNodesToAdd = new NodeIdCollection(),
                    Results = new List<NodeId>(nodesToRegister.Count)
                };

                // Sends the first batch immediately; a failure to send it throws to the caller.
                BeginRegisterNodes(ar);
                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.BeginRegisterNodes");
                }
            }
        }

        /// <summary>
        /// Waits for completion, then returns the ids gathered across all batches. The cast
        /// requires a result from BeginRegisterNodes.
        /// </summary>
        public List<NodeId> EndRegisterNodes(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall("=> Session.EndRegisterNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);
                return ((RegisterNodesAsyncResult)result).Results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.EndRegisterNodes");
                }
            }
        }

        private void BeginRegisterNodes(RegisterNodesAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                TraceClient.ProgramFlow("=> Session.BeginRegisterNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                // construct next request.
                ar.CurrentNodesToAdd.Clear();

                // Same batching as delete: the cursor runs from CurrentIndex and stops once
                // MaxOperationsPerRequest nodes are queued, with 0 meaning one request for
                // everything.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToRegister.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToAdd.Count)
                    {
                        break;
                    }

                    ar.CurrentNodesToAdd.Add(ar.NodesToRegister[ii]);
                    ar.CurrentIndex++;
                }

                // build request header.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // call service.
                if (TraceClient.IncludeData)
                {
                    // The logged range is derived from the cursor, as for delete.
                    TraceClient.Data("-- Register {0} nodes [{1} - {2}]", ar.CurrentNodesToAdd.Count, ar.CurrentIndex - ar.CurrentNodesToAdd.Count, ar.CurrentIndex - 1);
                }

                // The completion handler gets ar back through AsyncState and continues from the
                // updated CurrentIndex.
                ar.Session.BeginRegisterNodes(requestHeader, ar.CurrentNodesToAdd, OnRegisterNodesComplete, ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.BeginRegisterNodes");
                }
            }
        }

        private void OnRegisterNodesComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                TraceClient.ProgramFlow("=> Session.OnRegisterNodesComplete(SessionId={0})", m_sessionId);
            }

            // The state object is taken outside the try so the catch can fault it.
            RegisterNodesAsyncResult ar = (RegisterNodesAsyncResult)result.AsyncState;

            try
            {
                NodeIdCollection results;

                // Finishes the call on the channel captured at start. Only node ids come back; no
                // diagnostic infos are read.
                ar.Session.EndRegisterNodes(result, out results);

                // A replaced or cleared m_session means a reconnect happened, so the operation is
                // abandoned and this batch's ids are dropped.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault((uint)StatusCodes.BadOperationAbandoned);
                    return;
                }

                // Checks the returned ids against the batch that was sent.
                ClientBase.ValidateResponse(results, ar.CurrentNodesToAdd);

                // Ids are copied in order, so ar.Results[i] matches NodesToRegister[i] across
                // batch boundaries.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    ar.Results.Add(results[ii]);
                }

                // check if all operations are complete.
                if (ar.Results.Count >= ar.NodesToRegister.Count)
                {
                    // Completes once the ids collected cover the input count; otherwise the next
                    // batch is sent from the cursor.
                    ar.OperationCompleted();
                    return;
                }

                // process the next batch.
                BeginRegisterNodes(ar);
            }
            catch (Exception e)
            {
                // Any failure in this batch, or in sending the next one, faults the whole
                // operation.
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.OnRegisterNodesComplete");
                }
            }
        }
        #endregion

        #region UnregisterNodes

        /// <summary>
        /// Synchronous form: blocks until all batches are unregistered. No per-node results are
        /// returned.
        /// </summary>
        public void UnregisterNodes(IList<NodeId> nodesToUnregister, RequestSettings settings)
        {
            IAsyncResult ar = BeginUnregisterNodes(nodesToUnregister, settings, null, null);
            EndUnregisterNodes(ar);
        }

        public IAsyncResult BeginUnregisterNodes(
            IList<NodeId>   nodesToUnregister,
            RequestSettings settings,
            AsyncCallback   callback,
            object          userData)
        {
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall(
                    "=> Session.BeginUnregisterNodes(Count={0}, SessionId={1})", nodesToUnregister != null ? nodesToUnregister.Count : 0, m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                if (nodesToUnregister == null) throw new ArgumentNullException("nodesToUnregister");

                RequestHeader requestHeader = GetRequestHeader(settings);

                // A per-node Results list is still kept, because the completion handler uses its
                // count to decide when every batch is done.
                UnregisterNodesAsyncResult ar = new UnregisterNodesAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                    NodesToUnregister = nodesToUnregister,
                    CurrentNodesToUnregister = new NodeIdCollection(),
                    Results = new List<StatusCode>(nodesToUnregister.Count)
                };

                // Sends the first batch; an error while sending it throws to the caller.
                BeginUnregisterNodes(ar);
                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.BeginUnregisterNodes");
                }
            }
        }

        /// <summary>
        /// Only waits for completion. The Results list collected internally is not handed back.
        /// </summary>
        public void EndUnregisterNodes(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall("=> Session.EndUnregisterNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.EndUnregisterNodes");
                }
            }
        }

        private void BeginUnregisterNodes(UnregisterNodesAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                TraceClient.ProgramFlow("=> Session.BeginUnregisterNodes(SessionId={0})", m_sessionId);
            }

            try
            {
                // construct next request.
                ar.CurrentNodesToUnregister.Clear();

                // The same cursor and MaxOperationsPerRequest batching as the other two
                // operations.
                for (int ii = ar.CurrentIndex; ii < ar.NodesToUnregister.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentNodesToUnregister.Count)
                    {
                        break;
                    }

                    ar.CurrentNodesToUnregister.Add(ar.NodesToUnregister[ii]);
                    ar.CurrentIndex++;
                }

                // build request header.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // call service.
                if (TraceClient.IncludeData)
                {
                    // Logs the batch size and the input index range derived from the cursor.
                    TraceClient.Data("-- Unregister {0} nodes [{1} - {2}]", ar.CurrentNodesToUnregister.Count, ar.CurrentIndex - ar.CurrentNodesToUnregister.Count, ar.CurrentIndex - 1);
                }

                // Completion is routed to OnUnregisterNodesComplete with ar as the state.
                ar.Session.BeginUnregisterNodes(requestHeader, ar.CurrentNodesToUnregister, OnUnregisterNodesComplete, ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.BeginUnregisterNodes");
                }
            }
        }

        private void OnUnregisterNodesComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                TraceClient.ProgramFlow("=> Session.OnUnregisterNodesComplete(SessionId={0})", m_sessionId);
            }

            // Taken before the try so the catch can fault ar.
            UnregisterNodesAsyncResult ar = (UnregisterNodesAsyncResult)result.AsyncState;

            try
            {
                // This service returns no per-item results, only success or an exception.
                ar.Session.EndUnregisterNodes(result);

                // A reconnect since the operation started abandons it with BadOperationAbandoned.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault((uint)StatusCodes.BadOperationAbandoned);
                    return;
                }

                // Adds one Good entry per node sent, so that the Results count tracks progress.
                // Example: 3 batches of 100 for 250 nodes add 100, 100 and then 50 entries.
                for (int ii = 0; ii < ar.CurrentNodesToUnregister.Count; ii++)
                {
                    ar.Results.Add(StatusCodes.Good);
                }

                // check if all operations are complete.
                if (ar.Results.Count >= ar.NodesToUnregister.Count)
                {
                    // Completes once the Good entries cover the input count; otherwise the next
                    // batch is sent.
                    ar.OperationCompleted();
                    return;
                }

                // process the next batch.
                BeginUnregisterNodes(ar);
            }
            catch (Exception e)
            {
                // Any failure, including while sending the next batch, faults the whole operation.
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.OnUnregisterNodesComplete");
                }
            }
        }
        #endregion

        #region Reconnect Handling

        /// <summary>
        /// Replaces the channel after a connection loss. Under m_lock it disposes the old session
        /// client, drops publish state, and marks this attempt as the current reconnect request. It
        /// then creates a new channel and sends ActivateSession, with signatures built from the
        /// server certificate and nonce held in result.
        /// </summary>
        private void BeginReactivate(ReactivateAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow)
            {
                // The format indices are crossed: {1} takes ConnectCounter and {0} takes the
                // session id.
                TraceClient.ProgramFlow("=> Session.BeginReactivate(ConnectCounter={1}, SessionId={0})", m_sessionId, result.ConnectCounter);
            }

            try
            {
                // release objects used by the old channel.
                lock (m_lock)
                {
                    // Setting m_session to null is what makes in-flight batch completions see a
                    // changed channel and abandon their operations.
                    if (m_session != null)
                    {                        
                        m_session.Dispose();
                        m_session = null;
                    }

                    // Queued publish requests belong to the old channel, so they are cleared and
                    // the publish thread flag is reset.
                    m_publishRequests.Clear();
                    m_publishQueue.Clear();
                    m_publishThreadActive = false;
                    // The reference recorded here is compared again in the catch block below, so a
                    // failed attempt clears only its own registration.
                    m_currentReconnectRequest = result;
                }

                // Endpoint configuration comes from the reconnect's own request settings, and the
                // new channel shares the session's thread pool.
                result.Session = SessionClient.Create(Application, result.Endpoint, GetEndpointConfiguration(result.RequestSettings), m_threadPool);
                // The new message context is given the namespace table the session already holds.
                result.Session.MessageContext.NamespaceUris = m_currentNamespaceTable;

                // create the signature.
                SignatureData clientSignature = null;
                UserIdentityToken userIdentityToken = null;
                // userTokenSignature is filled as an out parameter by GetUserIdentityToken below.
                SignatureData userTokenSignature = null;

                // A client signature is only built for secured endpoints; with SecurityMode None
                // it stays null.
                if (result.Endpoint.SecurityMode != MessageSecurityMode.None)
                {
                    clientSignature = GetClientSignature(result.Endpoint.SecurityPolicyUri, result.ServerCertificate, result.ServerNonce);
                }

                // select the security token to use.
                userIdentityToken = GetUserIdentityToken(UserIdentity, result.Endpoint, result.ServerCertificate, result.ServerNonce, out userTokenSignature);

                // build request header.
                RequestHeader requestHeader = GetRequestHeader(result.RequestSettings);

                // call service.
                result.Session.BeginActivateSession(
                    requestHeader,
                    clientSignature,
                    new SignedSoftwareCertificateCollection(),
                    PreferredLocales != null ? new StringCollection(PreferredLocales) : new StringCollection(),
                    new ExtensionObject(userIdentityToken),
                    userTokenSignature,
                    OnReactivateSessionComplete,
                    result);
            }
            catch (Exception e)
            {
                // check if the session was closed before exception was genenerated.
                if (result.ConnectCounter < m_connectCounter)
                {
                    // A ConnectCounter below m_connectCounter means a newer connect or disconnect
                    // has happened since this attempt began. The attempt is then only faulted,
                    // with no further reconnect handling.
                    result.Fault(e);
                    return;
                }

                // log.
                TraceClient.Error(e, "Error during BeginReactivate.");

                // last chance to reconnect.
                lock (m_lock)
                {
                    // The current reconnect request is cleared only if it is still this attempt,
                    // so a newer attempt stays registered.
                    if (Object.ReferenceEquals(m_currentReconnectRequest, result))
                    {
                        m_currentReconnectRequest = null;
                    }
                }

                // When ReconnectRequired returns false, this attempt is faulted; otherwise the
                // result is left open.
                if (!ReconnectRequired(e, null))
                {
                    result.Fault(e);
                }
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow)
                {
                    TraceClient.ProgramFlow("<= Session.BeginReactivate");
                }
            }
        }

        /// <summary>
        /// Callback for a reactivation attempt. An exception raised by WaitForComplete counts as a
        /// failed reactivation.
        /// </summary>
        private void OnReactivateComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall)
            {
                TraceClient.InterfaceCall("=> Session.OnReactivateComplete(SessionId={0})", m_sessionId);
            }

            try
            {
                // Returns normally when the reactivation result completed without a fault.
                AsyncResultBase.WaitForComplete(result);
            }
            catch (Exception e)
            {
                // log.
                TraceClient.Error(e, "Error during EndReactivate.");

                // last chance to reconnect.
                if (!ReconnectRequired(e, null))
                {
                    // With no further reconnect, the session becomes Disconnected and listeners
                    // get the Disconnected status with StatusCodes.Good. The exception is then
                    // rethrown to whoever invoked this callback.
                    ChangeSessionState(State.Disconnected);
                    RaiseConnectionStatusUpdateEvent(ServerConnectionStatus.Disconnected, StatusCodes.Good);
                    TraceClient.Info("CONNECTION STATUS CHANGED: Disconnected (ReactivateComplete)");
                    throw;
                }
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall)
                {
                    TraceClient.InterfaceCall("<= Session.EndReactivate");
                }
            }
        }
        #endregion
    }
}
