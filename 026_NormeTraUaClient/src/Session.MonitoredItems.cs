/*
 * Sends the monitored-item services (modify, delete, set monitoring mode, set triggering,
 * republish) for a Session and merges the server's answers back into client objects. Modify,
 * delete and set monitoring mode are split into chunks: an async-result object holds the full
 * request list, a private Begin sends the next slice starting at CurrentIndex, and the completion
 * callback appends that slice's results and calls the private Begin again until every request has
 * a result, then calls OperationCompleted. The matching End method waits for that chain and, for
 * modify and monitoring mode, copies accepted settings onto the MonitoredItem objects.
 * SetTriggering and Republish go out as a single request each. Every callback compares the session
 * captured at Begin time with m_session and faults the operation if it has been replaced.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// Represents a session connection to an UA server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region ModifyMonitoredItems Support Functions
        /// <summary>
        /// Waits for the whole chunked modify chain, then pairs result ii with MonitoredItems[ii],
        /// which holds because the callback appends results in the same order the requests were
        /// queued. Items with a good status get the server's revised sampling interval and queue
        /// size as current values. The other requested settings are copied across as they stand,
        /// because the modify result carries revised values only for sampling interval and queue
        /// size. Returns one status per accumulated result.
        /// </summary>
        internal List<StatusCode> EndModifyMonitoredItems(IAsyncResult result)
        {
            // Entry and exit tracing sit in try/finally, so the exit line is also written when the
            // method throws.
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.EndModifyMonitoredItems(SessionId={0})", m_sessionId);

            try
            {
                // Results is only read once the chain started by the Begin call has finished.
                AsyncResultBase.WaitForComplete(result);
                var ar = (ModifyMonitoredItemsAsyncResult)result;

                var results = new List<StatusCode>();

                // The bound comes from Results.Count, not from MonitoredItems.Count, so items that
                // never got an answer are left untouched.
                for (int ii = 0; ii < ar.Results.Count; ii++)
                {
                    MonitoredItem monitoredItem = ar.MonitoredItems[ii];

                    if (StatusCode.IsGood(ar.Results[ii].StatusCode))
                    {
                        monitoredItem.CurrentSamplingInterval = ar.Results[ii].RevisedSamplingInterval;
                        monitoredItem.CurrentQueueSize = ar.Results[ii].RevisedQueueSize;
                        // DiscardOldest, deadband type, deadband and trigger are only applied on
                        // success, so after a rejected modify the Current values still show what
                        // the server last accepted.
                        monitoredItem.CurrentDiscardOldest = monitoredItem.DiscardOldest;

                        DataMonitoredItem item = monitoredItem as DataMonitoredItem;
                        if (item != null)
                        {
                            item.CurrentDeadbandType = item.DeadbandType;
                            item.CurrentDeadband = item.Deadband;
                            item.CurrentDataChangeTrigger = item.DataChangeTrigger;
                        }
                    }

                    // LastError and LastFilterError are set for every answered item, good or bad,
                    // so a caller can inspect each item after End returns.
                    monitoredItem.LastError = ar.Results[ii].StatusCode;
                    monitoredItem.LastFilterError = ExtensionObject.GetObject<MonitoringFilterResult>(ar.Results[ii].FilterResult);
                    results.Add(ar.Results[ii].StatusCode);
                }

                return results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.EndModifyMonitoredItems");
            }
        }

        /// <summary>
        /// Queues the next slice of ModifyRequests, starting at CurrentIndex, into the reused
        /// CurrentModifyRequests buffer and sends it. With 250 requests and MaxOperationsPerRequest
        /// 100, successive calls send 0-99, 100-199 and 200-249. A limit of 0 sends everything that
        /// remains in one request.
        /// </summary>
        private void BeginModifyMonitoredItems(ModifyMonitoredItemsAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.BeginModifyMonitoredItems(SessionId={0})", m_sessionId);

            try
            {
                // The buffer is shared across chunks, so it is emptied first; otherwise the
                // previous slice would be sent again.
                ar.CurrentModifyRequests.Clear();

                for (int ii = ar.CurrentIndex; ii < ar.ModifyRequests.Count; ii++)
                {
                    // The limit is checked before each add, so a chunk holds exactly
                    // MaxOperationsPerRequest entries when enough remain.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentModifyRequests.Count)
                    {
                        break;
                    }

                    ar.CurrentModifyRequests.Add(ar.ModifyRequests[ii]);
                    // CurrentIndex moves with every queued entry, so after the loop it points at
                    // the first unsent request, which is where the next call resumes.
                    ar.CurrentIndex++;
                }

                // A fresh header is built from the stored settings for each chunk rather than
                // reusing the one from the first call.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // The logged range is derived from CurrentIndex: after sending 100 items with
                // CurrentIndex at 200, it reads [100 - 199].
                if (TraceClient.IncludeData) TraceClient.Data("-- Modify {0} monitored items [{1} - {2}]", ar.CurrentModifyRequests.Count, ar.CurrentIndex - ar.CurrentModifyRequests.Count, ar.CurrentIndex - 1);

                // begin asynchronous call.
                ar.Session.BeginModifyMonitoredItems(
                    requestHeader,
                    ar.Subscription.SubscriptionId,
                    ar.TimestampsToReturn,
                    ar.CurrentModifyRequests,
                    OnModifyMonitoredItemsComplete,
                    ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.BeginModifyMonitoredItems");
            }
        }

        /// <summary>
        /// Runs when one modify chunk finishes. It merges that chunk's results and either sends the
        /// next chunk or completes the operation. Any exception, from ending the call or from
        /// starting the next chunk, is passed to ar.Fault instead of escaping the callback.
        /// </summary>
        private void OnModifyMonitoredItemsComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.OnModifyMonitoredItemsComplete(SessionId={0})", m_sessionId);

            var ar = (ModifyMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                // complete the request.
                MonitoredItemModifyResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                // results and diagnosticInfos cover only the chunk just answered, not the whole
                // operation.
                ResponseHeader responseHeader = ar.Session.EndModifyMonitoredItems(result, out results, out diagnosticInfos);

                // check if the session has been recreated.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    // A reply that arrives on a session object that has since been replaced is not
                    // merged. The whole operation faults with BadOutOfService and no further chunk
                    // is sent.
                    ar.Fault(StatusCodes.BadOutOfService);
                    return;
                }

                // The number of results gathered before this chunk equals the index of its first
                // item in MonitoredItems. For the second chunk of 100, offset is 100, so chunk
                // entry 5 belongs to item 105.
                int offset = ar.Results.Count;

                for (int ii = 0; ii < results.Count; ii++)
                {
                    ar.Results.Add(results[ii]);

                    if (results[ii].StatusCode != StatusCodes.Good)
                    {
                        // A status that is not Good is rebuilt with the chunk-relative index ii,
                        // because the diagnostic infos and string table belong to this response
                        // only.
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                        // The failing item's filter result is passed on with the same
                        // response-local diagnostics, again located through offset + ii.
                        UpdateFilterResult(ar.MonitoredItems[offset + ii], results[ii].FilterResult, diagnosticInfos, responseHeader.StringTable);
                    }
                }

                // The chain continues while fewer results than requests have been collected; each
                // pass re-enters the private Begin, which resumes at CurrentIndex.
                if (ar.Results.Count < ar.ModifyRequests.Count)
                {
                    BeginModifyMonitoredItems(ar);
                    return;
                }

                // Reached only after the last chunk, which lets the waiting End call read the full
                // Results list.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.OnModifyMonitoredItemsComplete");
            }
        }
        #endregion

        #region DeleteMonitoredItems Support Functions
        /// <summary>
        /// Starts a chunked delete of the given items. It requires the Connected state, collects
        /// each item's ServerHandle in list order and sends the first chunk. The returned object is
        /// what EndDeleteMonitoredItems expects.
        /// </summary>
        internal IAsyncResult BeginDeleteMonitoredItems(
            Subscription subscription,
            IList<MonitoredItem> monitoredItems,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            // monitoredItems.Count is read here for tracing, before any other use of the list.
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.BeginDeleteMonitoredItems(Count={0}, SessionId={1})", monitoredItems.Count, m_sessionId);

            try
            {
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                // m_session is captured here; every later chunk goes through this captured
                // session, and each callback compares it with m_session. When settings is null,
                // DefaultRequestSettings supplies the chunk limit for later chunks.
                var ar = new DeleteMonitoredItemsAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null) ? DefaultRequestSettings : settings,
                    Subscription = subscription,
                    MonitoredItems = monitoredItems,
                    DeleteRequests = new List<uint>(),
                    CurrentDeleteRequests = new UInt32Collection(),
                    Results = new List<StatusCode>()
                };

                // DeleteRequests[i] is the handle of monitoredItems[i], so the results collected
                // later line up with the caller's list.
                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    ar.DeleteRequests.Add(monitoredItem.ServerHandle);
                }

                // begin the operation.
                BeginDeleteMonitoredItems(ar);

                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.BeginDeleteMonitoredItems");
            }
        }

        /// <summary>
        /// Returns the accumulated status list as it is. Unlike modify and monitoring mode, it
        /// updates no MonitoredItem state.
        /// </summary>
        internal List<StatusCode> EndDeleteMonitoredItems(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.EndDeleteMonitoredItems(SessionId={0})", m_sessionId);

            try
            {
                AsyncResultBase.WaitForComplete(result);
                var ar = (DeleteMonitoredItemsAsyncResult)result;
                return ar.Results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.EndDeleteMonitoredItems");
            }
        }

        /// <summary>
        /// Same slicing as the modify chunker, over server handles: it clears the shared buffer,
        /// takes up to MaxOperationsPerRequest handles from CurrentIndex and sends them.
        /// </summary>
        private void BeginDeleteMonitoredItems(DeleteMonitoredItemsAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.BeginDeleteMonitoredItems(SessionId={0})", m_sessionId);

            try
            {
                ar.CurrentDeleteRequests.Clear();

                for (int ii = ar.CurrentIndex; ii < ar.DeleteRequests.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentDeleteRequests.Count)
                    {
                        break;
                    }

                    ar.CurrentDeleteRequests.Add(ar.DeleteRequests[ii]);
                    ar.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                // With 40 handles and a limit of 25, the second call logs 15 items as [25 - 39].
                if (TraceClient.IncludeData) TraceClient.Data("-- Delete {0} monitored items [{1} - {2}]", ar.CurrentDeleteRequests.Count, ar.CurrentIndex - ar.CurrentDeleteRequests.Count, ar.CurrentIndex - 1);

                // begin asynchronous call.
                ar.Session.BeginDeleteMonitoredItems(
                    requestHeader,
                    ar.Subscription.SubscriptionId,
                    ar.CurrentDeleteRequests,
                    OnDeleteMonitoredItemsComplete,
                    ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.BeginDeleteMonitoredItems");
            }
        }

        /// <summary>
        /// Merges one delete chunk and either sends the next chunk or completes; failures go to
        /// ar.Fault.
        /// </summary>
        private void OnDeleteMonitoredItemsComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.OnDeleteMonitoredItemsComplete(SessionId={0})", m_sessionId);

            var ar = (DeleteMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                // complete the request.
                StatusCodeCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                ResponseHeader responseHeader = ar.Session.EndDeleteMonitoredItems(result, out results, out diagnosticInfos);

                // check if the session has been recreated.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    // Results from a replaced session are dropped and the operation faults with
                    // BadOutOfService.
                    ar.Fault(StatusCodes.BadOutOfService);
                    return;
                }

                // Statuses are appended in response order, so Results keeps the same order as
                // DeleteRequests across chunks.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    if (results[ii] != StatusCodes.Good)
                    {
                        // Non-good entries are rebuilt with the chunk-local index ii, since the
                        // diagnostics refer only to this response.
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Results.Add(results[ii]);
                }

                // While results lag behind requests, the next slice is sent from CurrentIndex.
                if (ar.Results.Count < ar.DeleteRequests.Count)
                {
                    BeginDeleteMonitoredItems(ar);
                    return;
                }

                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.OnDeleteMonitoredItemsComplete");
            }
        }
        #endregion

        #region SetMonitoringMode Support Functions
        /// <summary>
        /// Starts a chunked change that applies one MonitoringMode to all the given items, queuing
        /// their ServerHandles in list order. It requires the Connected state and uses
        /// DefaultRequestSettings when settings is null.
        /// </summary>
        internal IAsyncResult BeginSetMonitoringMode(
            Subscription subscription,
            MonitoringMode monitoringMode,
            IList<MonitoredItem> monitoredItems,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.BeginSetMonitoringMode(SessionId={0})", m_sessionId);

            try
            {
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                var ar = new SetMonitoringModeAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null) ? DefaultRequestSettings : settings,
                    Subscription = subscription,
                    MonitoredItems = monitoredItems,
                    MonitoringMode = monitoringMode,
                    ModifyRequests = new List<uint>(),
                    CurrentModifyRequests = new UInt32Collection(),
                    Results = new List<StatusCode>()
                };

                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    // The handle order fixes the result order that EndSetMonitoringMode later
                    // pairs with MonitoredItems.
                    ar.ModifyRequests.Add(monitoredItem.ServerHandle);
                }

                // begin the operation.
                BeginSetMonitoringMode(ar);

                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.BeginSetMonitoringMode");
            }
        }

        /// <summary>
        /// Waits for the chain, then sets CurrentMonitoringMode to the requested mode only on items
        /// whose status is good, pairing Results[ii] with MonitoredItems[ii]. Failed items keep
        /// their previous mode. All statuses are returned in order.
        /// </summary>
        internal List<StatusCode> EndSetMonitoringMode(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.EndSetMonitoringMode(SessionId={0})", m_sessionId);

            try
            {
                AsyncResultBase.WaitForComplete(result);
                var ar = (SetMonitoringModeAsyncResult)result;

                var results = new List<StatusCode>();

                for (int ii = 0; ii < ar.Results.Count; ii++)
                {
                    MonitoredItem monitoredItem = ar.MonitoredItems[ii];

                    if (StatusCode.IsGood(ar.Results[ii]))
                    {
                        monitoredItem.CurrentMonitoringMode = ar.MonitoringMode;
                    }

                    results.Add(ar.Results[ii]);
                }

                return results;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.EndSetMonitoringMode");
            }
        }

        /// <summary>
        /// Sends the next slice of handles for the monitoring-mode change, bounded by
        /// MaxOperationsPerRequest (0 means no limit); the same mode goes with every chunk.
        /// </summary>
        private void BeginSetMonitoringMode(SetMonitoringModeAsyncResult ar)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.BeginSetMonitoringMode(SessionId={0})", m_sessionId);

            try
            {
                ar.CurrentModifyRequests.Clear();

                for (int ii = ar.CurrentIndex; ii < ar.ModifyRequests.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentModifyRequests.Count)
                    {
                        break;
                    }

                    ar.CurrentModifyRequests.Add(ar.ModifyRequests[ii]);
                    ar.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                if (TraceClient.IncludeData) TraceClient.Data("-- Set MonitoringMode of {0} monitored items [{1} - {2}]", ar.CurrentModifyRequests.Count, ar.CurrentIndex - ar.CurrentModifyRequests.Count, ar.CurrentIndex - 1);

                // begin asynchronous call.
                ar.Session.BeginSetMonitoringMode(
                    requestHeader,
                    ar.Subscription.SubscriptionId,
                    ar.MonitoringMode,
                    ar.CurrentModifyRequests,
                    OnSetMonitoringModeComplete,
                    ar);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.BeginSetMonitoringMode");
            }
        }

        /// <summary>
        /// Merges one monitoring-mode chunk, rebuilding non-good statuses with response-local
        /// diagnostics, and either continues the chain or completes it.
        /// </summary>
        private void OnSetMonitoringModeComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.OnSetMonitoringModeComplete(SessionId={0})", m_sessionId);

            var ar = (SetMonitoringModeAsyncResult)result.AsyncState;

            try
            {
                // complete the request.
                StatusCodeCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;

                ResponseHeader responseHeader = ar.Session.EndSetMonitoringMode(result, out results, out diagnosticInfos);

                // check if the session has been recreated.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    // A replaced session ends the operation with BadOutOfService and discards this
                    // reply.
                    ar.Fault(StatusCodes.BadOutOfService);
                    return;
                }

                for (int ii = 0; ii < results.Count; ii++)
                {
                    if (results[ii] != StatusCodes.Good)
                    {
                        results[ii] = new StatusCode(results[ii], ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Results.Add(results[ii]);
                }

                // Once Results reaches ModifyRequests.Count, the operation completes.
                if (ar.Results.Count < ar.ModifyRequests.Count)
                {
                    BeginSetMonitoringMode(ar);
                    return;
                }

                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.OnSetMonitoringModeComplete");
            }
        }
        #endregion

        #region SetTriggering Support Functions
        /// <summary>
        /// Adds and removes triggering links for triggeringItem in a single request, without the
        /// chunking used by the other services, so MaxOperationsPerRequest is not applied. A null
        /// linksToAdd or linksToRemove simply leaves that handle list empty.
        /// </summary>
        internal IAsyncResult BeginSetTriggering(
            Subscription subscription,
            MonitoredItem triggeringItem,
            IList<MonitoredItem> linksToAdd,
            IList<MonitoredItem> linksToRemove,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.BeginSetTriggering(SessionId={0})", m_sessionId);

            try
            {
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                var ar = new SetTriggeringAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null) ? DefaultRequestSettings : settings,
                    Subscription = subscription,
                    AddRequests = new UInt32Collection(),
                    RemoveRequests = new UInt32Collection()
                };

                // Both result lists are created up front, so the callback can append to them and
                // End returns empty lists for empty inputs.
                ar.Result = new SetTriggeringResult() { AddResults = new List<StatusCode>(), RemoveResults = new List<StatusCode>() };

                if (linksToAdd != null)
                {
                    foreach (MonitoredItem monitoredItem in linksToAdd)
                    {
                        ar.AddRequests.Add(monitoredItem.ServerHandle);
                    }
                }

                if (linksToRemove != null)
                {
                    foreach (MonitoredItem monitoredItem in linksToRemove)
                    {
                        ar.RemoveRequests.Add(monitoredItem.ServerHandle);
                    }
                }

                // begin asynchronous call.
                ar.Session.BeginSetTriggering(
                    requestHeader,
                    ar.Subscription.SubscriptionId,
                    triggeringItem.ServerHandle,
                    ar.AddRequests,
                    ar.RemoveRequests,
                    OnSetTriggeringComplete,
                    ar);

                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.BeginSetTriggering");
            }
        }

        /// <summary>
        /// Returns the add and remove status lists gathered by the callback, once the request has
        /// finished.
        /// </summary>
        internal SetTriggeringResult EndSetTriggering(IAsyncResult result)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.EndSetTriggering(SessionId={0})", m_sessionId);

            try
            {
                AsyncResultBase.WaitForComplete(result);
                var ar = (SetTriggeringAsyncResult)result;
                return ar.Result;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.EndSetTriggering");
            }
        }

        /// <summary>
        /// Handles the single SetTriggering reply. It converts non-good add and remove statuses
        /// separately, each with its own diagnostic info collection, then completes; failures go to
        /// ar.Fault.
        /// </summary>
        private void OnSetTriggeringComplete(IAsyncResult result)
        {
            if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("=> Session.OnSetTriggeringComplete(SessionId={0})", m_sessionId);

            var ar = (SetTriggeringAsyncResult)result.AsyncState;

            try
            {
                // complete the request.
                StatusCodeCollection addResults = null;
                DiagnosticInfoCollection addDiagnosticInfos = null;
                StatusCodeCollection removeResults = null;
                DiagnosticInfoCollection removeDiagnosticInfos = null;

                ResponseHeader responseHeader = ar.Session.EndSetTriggering(
                    result,
                    out addResults,
                    out addDiagnosticInfos,
                    out removeResults,
                    out removeDiagnosticInfos);

                // check if the session has been recreated.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    // A reply on a replaced session faults the operation with BadOutOfService.
                    ar.Fault(StatusCodes.BadOutOfService);
                    return;
                }

                // update add results.
                for (int ii = 0; ii < addResults.Count; ii++)
                {
                    if (addResults[ii] != StatusCodes.Good)
                    {
                        // The index ii points into addDiagnosticInfos, which lines up with the add
                        // list only.
                        addResults[ii] = new StatusCode(addResults[ii], ii, addDiagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Result.AddResults.Add(addResults[ii]);
                }

                // update remove results.
                for (int ii = 0; ii < removeResults.Count; ii++)
                {
                    if (removeResults[ii] != StatusCodes.Good)
                    {
                        // Remove statuses use removeDiagnosticInfos with their own index ii,
                        // independent of the add list.
                        removeResults[ii] = new StatusCode(removeResults[ii], ii, removeDiagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Result.RemoveResults.Add(removeResults[ii]);
                }

                // Unlike the chunked services, completion follows right after the one reply.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (TraceClient.IncludeProgramFlow) TraceClient.ProgramFlow("<= Session.OnSetTriggeringComplete");
            }
        }
        #endregion

        #region Republish Support Functions
        /// <summary>
        /// Asks the server, in a single request, to resend the notification message with the given
        /// sequence number for this subscription. The Connected check and the session capture work
        /// as in the other Begin methods.
        /// </summary>
        internal IAsyncResult BeginRepublish(
            Subscription subscription,
            uint retransmitSequenceNumber,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.BeginRepublish(SessionId={0})", m_sessionId);

            try
            {
                CheckSessionState(State.Connected);

                RequestHeader requestHeader = GetRequestHeader(settings);

                var ar = new RepublishAsyncResult(callback, userData, (int)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null) ? DefaultRequestSettings : settings,
                    Subscription = subscription,
                };

                // begin asynchronous call.
                ar.Session.BeginRepublish(
                    requestHeader,
                    ar.Subscription.SubscriptionId,
                    retransmitSequenceNumber,
                    OnRepublishComplete,
                    ar);

                return ar;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.BeginRepublish");
            }
        }

        /// <summary>
        /// Waits for the republish request to finish, then hands back the NotificationMessage
        /// stored on the async result.
        /// </summary>
        internal void EndRepublish(IAsyncResult result, out NotificationMessage notificationMessage)
        {
            if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("=> Session.EndRepublish(SessionId={0})", m_sessionId);

            try
            {
                AsyncResultBase.WaitForComplete(result);
                var ar = (RepublishAsyncResult)result;
                notificationMessage = ar.NotificationMessage;
            }
            finally
            {
                if (TraceClient.IncludeInterfaceCall) TraceClient.InterfaceCall("<= Session.EndRepublish");
            }
        }
        #endregion
    }
}
