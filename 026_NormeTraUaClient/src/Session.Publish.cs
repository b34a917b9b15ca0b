/*
 * Keeps a set of Publish requests outstanding for the session, hands each response to its
 * subscription, and also splits CreateMonitoredItems calls into batches and builds
 * ModifyMonitoredItems requests. BeginPublish records each request in m_publishRequests, keyed by
 * request handle, and sends the acknowledgements that every subscription has pending.
 * OnPublishComplete removes the entry and enqueues the response on m_publishQueue. A single
 * thread-pool worker, OnProcessPublishQueue, drains that queue, and m_publishThreadActive stops a
 * second worker from being scheduled. After each response or failure, SendPublishRequestRequired
 * compares the outstanding count with DefaultPublishCount to decide whether a replacement request
 * is sent. All of these shared fields are read and written under m_lock.
 */
using System;
using System.Collections.Generic;

namespace NormeTra.UaClient
{
    public partial class Session : IDisposable, NormeTra.UaBase.IMapperContext
    {
        #region Private Methods
        /// <summary>
        /// Sends one Publish request on the current session and returns its async result, or throws
        /// if the session is not connected or the send fails. It is also called from the completion
        /// paths below to replace a finished request.
        /// </summary>
        internal IAsyncResult BeginPublish()
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginPublish(SessionId={0})",
                    m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                NormeTra.UaBase.RequestHeader requestHeader = GetRequestHeader(this.DefaultRequestSettings);
                // A non-positive PublishTimeout falls back to the secure channel timeout. For
                // example, PublishTimeout 0 and SecureChannelTimeout 600000 give a hint of 600000.
                // The same value also becomes the async result's timeout.
                requestHeader.TimeoutHint = this.PublishTimeout <= 0 ? (UInt32)this.SecureChannelTimeout : (UInt32)this.PublishTimeout;

                // The async result has no user callback or state because OnPublishComplete is its
                // only consumer. The acknowledgements are gathered at this point, so they reflect
                // what the subscriptions hold just before the send.
                PublishAsyncResult ar = new PublishAsyncResult(null, null, (Int32)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestId = requestHeader.RequestHandle,
                    RequestSettings = DefaultRequestSettings,
                    Acknowledgements = GetAcknowledgements()
                };

                // m_session can be null once the underlying session is gone. Failing here keeps a
                // dead request out of m_publishRequests.
                if (ar.Session == null)
                {
                    throw new NormeTra.UaBase.StatusException(NormeTra.UaBase.StatusCodes.BadSessionClosed);
                }

                // The request is registered before it is sent, so a completion that arrives
                // quickly finds an entry to remove. Its count is what SendPublishRequestRequired
                // compares against the maximum.
                lock (m_lock)
                {
                    m_publishRequests[ar.RequestId] = ar;
                }

                try
                {
                    ar.Session.BeginPublish(requestHeader, ar.Acknowledgements, OnPublishComplete, ar);
                }
                catch
                {
                    // A failed send must not stay counted as outstanding, or
                    // SendPublishRequestRequired would refuse replacements that are actually
                    // needed.
                    lock (m_lock)
                    {
                        m_publishRequests.Remove(ar.RequestId);
                    }

                    throw;
                }

                return ar;
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                        "<= Session.BeginPublish");
                }
            }
        }

        /// <summary>
        /// Builds one collection and lets each subscription append its pending acknowledgements to
        /// it. With no subscriptions, the collection is empty.
        /// </summary>
        private NormeTra.UaBase.SubscriptionAcknowledgementCollection GetAcknowledgements()
        {
            NormeTra.UaBase.SubscriptionAcknowledgementCollection acknowledgements = new NormeTra.UaBase.SubscriptionAcknowledgementCollection();

            // Holding the lock keeps m_subscriptions from changing while it is enumerated.
            lock (m_lock)
            {
                foreach (Subscription subscription in m_subscriptions.Values)
                {
                    subscription.GetAcknowledgements(acknowledgements);
                }
            }

            return acknowledgements;
        }

        /// <summary>
        /// Completion callback for every Publish request. sendPublish starts true, so any early
        /// return or unhandled failure ends with the finally block trying to issue a replacement
        /// request. Only the success path and known fatal errors clear it.
        /// </summary>
        private void OnPublishComplete(IAsyncResult result)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.OnPublishComplete(SessionId={0})",
                    m_sessionId);
            }

            PublishAsyncResult ar = (PublishAsyncResult)result.AsyncState;

            Boolean sendPublish = true;

            try
            {
                UInt32 subscriptionId;
                NormeTra.UaBase.UInt32Collection availableSequenceNumbers;
                Boolean moreNotifications;
                NormeTra.UaBase.NotificationMessage notificationMessage;
                NormeTra.UaBase.StatusCodeCollection acknowledgeResults;
                NormeTra.UaBase.DiagnosticInfoCollection acknowledgeDiagnosticInfos;

                // The entry is removed before EndPublish, so the request stops counting as
                // outstanding even when EndPublish throws.
                lock (m_lock)
                {
                    m_publishRequests.Remove(ar.RequestId);
                }

                NormeTra.UaBase.ResponseHeader responseHeader = ar.Session.EndPublish(
                    result,
                    out subscriptionId,
                    out availableSequenceNumbers,
                    out moreNotifications,
                    out notificationMessage,
                    out acknowledgeResults,
                    out acknowledgeDiagnosticInfos);

                // The session was replaced while this request was in flight. The result is faulted
                // and the response discarded, but sendPublish is still true, so the finally block
                // may start a new request on the current session.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(NormeTra.UaBase.StatusCodes.BadOperationAbandoned);
                    return;
                }

                Subscription subscription = null;

                lock (m_lock)
                {
                    // Each bad acknowledgement code is rebuilt from its index, the diagnostic
                    // infos and the response's string table. The index matters because diagnostic
                    // entries line up with acknowledgement positions.
                    for (int ii = 0; ii < acknowledgeResults.Count; ii++)
                    {
                        if (NormeTra.UaBase.StatusCode.IsBad(acknowledgeResults[ii]))
                        {
                            acknowledgeResults[ii] = new NormeTra.UaBase.StatusCode(acknowledgeResults[ii], ii, acknowledgeDiagnosticInfos, responseHeader.StringTable);
                        }
                    }

                    // The server reported a subscription this client does not hold. The response
                    // is dropped, and the return leaves sendPublish true so another request
                    // replaces this one.
                    if (!m_subscriptions.TryGetValue(subscriptionId, out subscription))
                    {
                        NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                            "SendPublish=True due to missing Subcription ('{0}') - Server out of synch with Client (may be temporary).",
                            subscriptionId);

                        return;
                    }
                }

                // SendPublish is copied while it is still true. The queue worker then issues the
                // replacement request after the notification has been delivered.
                QueuePublishReponse response = new QueuePublishReponse()
                {
                    Subscription = subscription,
                    AvailableSequenceNumbers = availableSequenceNumbers,
                    MoreNotifications = moreNotifications,
                    NotificationMessage = notificationMessage,
                    SendPublish = sendPublish
                };

                lock (m_lock)
                {
                    // Enqueueing and checking the worker flag in one locked block pairs with the
                    // worker's own locked empty check. A response can therefore never sit in the
                    // queue with no worker scheduled.
                    m_publishQueue.Enqueue(response);

                    if (!m_publishThreadActive && m_publishQueue.Count > 0)
                    {
                        m_threadPool.Queue(this, OnProcessPublishQueue);
                        m_publishThreadActive = true;
                    }
                }

                // The replacement is now owned by the queued response, so the finally block must
                // not send a second one.
                sendPublish = false;
            }
            catch (ObjectDisposedException)
            {
                // A disposed object means the session is shutting down, so the publish loop stops
                // here.
                sendPublish = false;

                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                    "SendPublish=False due to ObjectDisposedException");

                return;
            }
            catch (AggregateException ae)
            {
                // Only an aggregate that flattens to exactly one StatusException goes to the
                // status handler. Anything else is logged, keeps sendPublish true, and is
                // therefore followed by a replacement request.
                ae = ae.Flatten();

                if (ae.InnerExceptions != null && ae.InnerExceptions.Count == 1 && ae.InnerExceptions[0] is NormeTra.UaBase.StatusException)
                {
                    if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                    {
                        NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                            "AggregateException containing StatusException caught on OnPublishComplete");
                    }
                    sendPublish = OnPublishComplete_StatusException(sendPublish, ae.InnerExceptions[0] as NormeTra.UaBase.StatusException);
                }
                else if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeError)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Error(
                        ae,
                        "Unexpected error for EndPublish.");
                }

                return;
            }
            catch (NormeTra.UaBase.StatusException ex)
            {
                // In each catch block sendPublish is still true, because it is cleared only as the
                // last step of the success path.
                sendPublish = OnPublishComplete_StatusException(sendPublish, ex);
                return;
            }
            catch (Exception ex)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Error(
                    ex,
                    "Unexpected error for EndPublish.");

                return;
            }
            finally
            {
                if (sendPublish)
                {
                    // Even when a replacement is wanted, it is sent only while the outstanding
                    // count is below the maximum. That check may lower m_setPointPublishCount as a
                    // side effect.
                    sendPublish = SendPublishRequestRequired();
                }

                if (sendPublish)
                {
                    try
                    {
                        // A failure to send is only logged, so one failed attempt does not escape
                        // the callback.
                        BeginPublish();
                    }
                    catch (Exception ex)
                    {
                        NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Error(
                            ex,
                            "Unexpected error sending BeginPublish.");
                    }
                }

                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                        "<= Session.OnPublishComplete");
                }
            }
        }

        /// <summary>
        /// Handles status exceptions that occur in the publish method.
        /// </summary>
        /// <param name="sendPublish">Whether or not to call the Send Publish method afterwards.</param>
        /// <param name="e">The status exception that was raised.</param>
        /// <returns>Returns the new value for the parameter sendPublish</returns>
        private Boolean OnPublishComplete_StatusException(Boolean sendPublish, NormeTra.UaBase.StatusException e)
        {
            // These codes mean the session or secure channel is no longer usable, so sending
            // another Publish would fail as well.
            if (e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadServerHalted
                || e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadSecureChannelIdInvalid
                || e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadSessionIdInvalid
                || e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadSessionClosed
                || e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadSecureChannelClosed)
            {
                sendPublish = false;

                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                    "SendPublish=False due to known error ('{0}')",
                    e.StatusCode);
            }
            else if (e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadTooManyPublishRequests)
            {
                lock (m_lock)
                {
                    // A replacement is sent only when the set point equals m_maxPublishDecrement +
                    // 1. For example, with a set point of 3 and a decrement of 0, the first two
                    // rejections return false and raise the decrement to 1 and then 2. The third
                    // rejection meets 3 == 3 and sends again.
                    sendPublish = m_setPointPublishCount == m_maxPublishDecrement + 1;
                }

                if (!sendPublish)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                        "SendPublish=False due to known error ('{0}')",
                        e.StatusCode);
                    lock (m_lock)
                    {
                        m_maxPublishDecrement++;
                    }
                }
                else
                {
                    if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeWarning)
                    {
                        NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Warning("BadTooManyPublishRequests received for all PublishRequests. Sending an additional PublishRequest.");
                    }
                }
            }
            else if (e.StatusCode.CodeBits == NormeTra.UaBase.StatusCodes.BadNoSubscription)
            {
                // The subscriptions are copied under the lock, and Recreate is then called outside
                // it, so recreation does not run while m_lock is held.
                List<Subscription> subscriptions = new List<Subscription>();
                lock (m_lock)
                {
                    if (m_subscriptions.Count > 0)
                    {
                        subscriptions = new List<Subscription>(m_subscriptions.Values);
                    }
                }

                Boolean subscriptionRecreated = false;
                foreach (Subscription subscription in subscriptions)
                {
                    // Only subscriptions already in the Error state are recreated. If none are,
                    // publishing stops, because the server has no subscription to publish for.
                    if(subscription.ConnectionStatus == SubscriptionConnectionStatus.Error)
                    {
                        subscription.Recreate(null);
                        subscriptionRecreated = true;
                    }
                }

                if (!subscriptionRecreated)
                {
                    sendPublish = false;
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                        "SendPublish=False due to known error ('{0}')",
                        e.StatusCode);
                }
                else
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info("Recreated subscriptions that timed out.");
                }
            }
            else
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                    "SendPublish=True due to unknown error ('{0}')",
                    e.StatusCode);
            }
            return sendPublish;
        }

        /// <summary>
        /// Thread-pool worker that drains m_publishQueue. A bad error from the pool means the work
        /// item did not run properly, so the flag is cleared and a later completion can schedule a
        /// new worker.
        /// </summary>
        private void OnProcessPublishQueue(Object data, NormeTra.UaBase.StatusCode error)
        {
            try
            {
                if (NormeTra.UaBase.StatusCode.IsBad(error))
                {
                    lock (m_lock)
                    {
                        m_publishThreadActive = false;
                    }

                    return;
                }

                // Each pass dequeues one response under the lock and delivers it outside the lock,
                // so subscription processing never runs while m_lock is held.
                while (true)
                {
                    QueuePublishReponse response = null;

                    lock (m_lock)
                    {
                        // The flag is cleared inside the same lock as the empty check. A response
                        // enqueued right after this point sees the flag false and schedules a new
                        // worker.
                        if (m_publishQueue.Count == 0)
                        {
                            m_publishThreadActive = false;
                            break;
                        }

                        response = m_publishQueue.Dequeue();
                    }

                    try
                    {
                        // Delivery errors are logged per subscription so one failing subscription
                        // does not stop the rest of the queue.
                        response.Subscription.PublishReceived(
                            response.AvailableSequenceNumbers,
                            response.MoreNotifications,
                            response.NotificationMessage);
                    }
                    catch (Exception e)
                    {
                        NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Warning(
                            e,
                            "Unexpected error calling PublishReceived on Subscription {0}.",
                            response.Subscription.SubscriptionId);
                    }
                    finally
                    {
                        // This is the replacement request deferred from OnPublishComplete. A throw
                        // from BeginPublish here leaves the loop and reaches the outer catch.
                        if (response.SendPublish)
                        {
                            if (SendPublishRequestRequired())
                            {
                                BeginPublish();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                lock (m_lock)
                {
                    // After an unexpected failure, the worker reschedules itself only while
                    // responses remain and the session is neither disposed nor terminated.
                    // Otherwise the flag is cleared so OnPublishComplete can start a worker later.
                    m_publishThreadActive = m_publishQueue.Count > 0;

                    if (m_state == State.Disposed || m_state == State.Terminated)
                    {
                        m_publishThreadActive = false;
                    }

                    if (m_publishThreadActive)
                    {
                        m_threadPool.Queue(this, OnProcessPublishQueue);
                    }
                }

                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Error(
                    e,
                    "Unexpected error sending ProcessPublishQueue.");
            }
        }

        /// <summary>
        /// Returns false when the outstanding requests already reach DefaultPublishCount, lowering
        /// m_setPointPublishCount by one each time. For example, with a maximum of 3, 3 outstanding
        /// requests and a set point of 5, it returns false and the set point becomes 4.
        /// </summary>
        private Boolean SendPublishRequestRequired()
        {
            lock (m_lock)
            {
                Int32 maxPublishCount = this.DefaultPublishCount();

                if (m_publishRequests.Count >= maxPublishCount)
                {
                    m_setPointPublishCount--;

                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Info(
                        "SendPublish=False because there are too many requests outstanding. MaxPublishCount={0}, RequestCount={1}",
                        maxPublishCount,
                        m_publishRequests.Count);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Completion callback that ends a DeleteSubscription call. Failures are only logged, and
        /// nothing else changes.
        /// </summary>
        private void OnDeleteExtraSubscription(IAsyncResult result)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.OnDeleteExtraSubscription");
            }

            try
            {
                EndDeleteSubscription(result);
            }
            catch (Exception e)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Error(
                    e,
                    "Unexpected error deleting extra subscription.");
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                        "<= Session.OnDeleteExtraSubscription");
                }
            }
        }


        #endregion


        #region Internal Methods

        /// <summary>
        /// Builds one create request per monitored item, in input order, then starts the batched
        /// send. The order matters because EndCreateMonitoredItems pairs Results[ii] with
        /// MonitoredItems[ii].
        /// </summary>
        internal IAsyncResult BeginCreateMonitoredItems(
            Subscription subscription,
            IList<MonitoredItem> monitoredItems,
            NormeTra.UaBase.TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginCreateMonitoredItems(Count={0}, SessionId={1})",
                    monitoredItems.Count,
                    m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                // This header only supplies the async result's timeout. Each batch builds its own
                // header when it is sent.
                NormeTra.UaBase.RequestHeader requestHeader = GetRequestHeader(settings);

                // A null settings argument falls back to DefaultRequestSettings. Its
                // MaxOperationsPerRequest then decides the batch size.
                CreateMonitoredItemsAsyncResult ar = new CreateMonitoredItemsAsyncResult(callback, userData, (Int32)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?DefaultRequestSettings:settings,
                    Subscription = subscription,
                    MonitoredItems = monitoredItems,
                    TimestampsToReturn = timestampsToReturn,
                    CreateRequests = new NormeTra.UaBase.MonitoredItemCreateRequestCollection(),
                    CurrentCreateRequests = new NormeTra.UaBase.MonitoredItemCreateRequestCollection(),
                    Results = new List<NormeTra.UaBase.MonitoredItemCreateResult>()
                };

                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    NormeTra.UaBase.MonitoredItemCreateRequest request = new NormeTra.UaBase.MonitoredItemCreateRequest()
                    {
                        MonitoringMode = monitoredItem.MonitoringMode,
                        ItemToMonitor = new NormeTra.UaBase.ReadValueId()
                        {
                            NodeId = monitoredItem.NodeId,
                            AttributeId = monitoredItem.AttributeId
                        },
                        RequestedParameters = new NormeTra.UaBase.MonitoringParameters()
                        {
                            ClientHandle = monitoredItem.ClientHandle,
                            DiscardOldest = monitoredItem.DiscardOldest,
                            QueueSize = monitoredItem.QueueSize,
                            SamplingInterval = monitoredItem.SamplingInterval
                        }
                    };

                    DataMonitoredItem dataMonitoredItem = monitoredItem as DataMonitoredItem;

                    if (dataMonitoredItem != null)
                    {
                        request.ItemToMonitor.IndexRange = dataMonitoredItem.IndexRange;
                        request.ItemToMonitor.DataEncoding = dataMonitoredItem.DataEncoding;

                        // A DataChangeFilter is attached only when a deadband is set or the
                        // trigger differs from StatusValue. Otherwise no filter is sent.
                        if (dataMonitoredItem.DeadbandType != NormeTra.UaBase.DeadbandType.None || dataMonitoredItem.DataChangeTrigger != NormeTra.UaBase.DataChangeTrigger.StatusValue)
                        {
                            NormeTra.UaBase.DataChangeFilter filter = new NormeTra.UaBase.DataChangeFilter()
                            {
                                DeadbandType = (UInt32)dataMonitoredItem.DeadbandType,
                                DeadbandValue = dataMonitoredItem.Deadband,
                                Trigger = dataMonitoredItem.DataChangeTrigger,
                            };

                            request.RequestedParameters.Filter = new NormeTra.UaBase.ExtensionObject(filter);
                        }
                    }

                    EventMonitoredItem eventMonitoredItem = monitoredItem as EventMonitoredItem;

                    // Event items always carry an EventFilter copied from the item's select and
                    // where clauses.
                    if (eventMonitoredItem != null)
                    {
                        NormeTra.UaBase.EventFilter filter = new NormeTra.UaBase.EventFilter();
                        filter.SelectClauses.AddRange(eventMonitoredItem.Filter.SelectClauses);
                        filter.WhereClause.Elements.AddRange(eventMonitoredItem.Filter.WhereClauses);

                        request.RequestedParameters.Filter = new NormeTra.UaBase.ExtensionObject(filter);
                    }

                    ar.CreateRequests.Add(request);
                }

                // With an empty list, one request with no items is still sent. Its completion
                // finishes the operation, since 0 >= 0.
                BeginCreateMonitoredItems(ar);

                return ar;
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                        "<= Session.BeginCreateMonitoredItems");
                }
            }
        }

        /// <summary>
        /// Waits for every batch, then copies the server's revised values onto each monitored item
        /// whose result is good. It returns the status codes in the same order as the input items.
        /// </summary>
        internal List<NormeTra.UaBase.StatusCode> EndCreateMonitoredItems(IAsyncResult result)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndCreateMonitoredItems(SessionId={0})",
                    m_sessionId);
            }

            try
            {
                NormeTra.UaBase.AsyncResultBase.WaitForComplete(result);

                CreateMonitoredItemsAsyncResult ar = (CreateMonitoredItemsAsyncResult)result;

                List<NormeTra.UaBase.StatusCode> errors = new List<NormeTra.UaBase.StatusCode>();

                for (Int32 ii = 0; ii < ar.Results.Count; ii++)
                {
                    MonitoredItem monitoredItem = ar.MonitoredItems[ii];

                    // Only good results update the server handle and the current settings. The
                    // requested discard, mode, deadband and trigger are copied as current because
                    // the create result does not revise them.
                    if (NormeTra.UaBase.StatusCode.IsGood(ar.Results[ii].StatusCode))
                    {
                        monitoredItem.ServerHandle = ar.Results[ii].MonitoredItemId;
                        monitoredItem.CurrentSamplingInterval = ar.Results[ii].RevisedSamplingInterval;
                        monitoredItem.CurrentQueueSize = ar.Results[ii].RevisedQueueSize;
                        monitoredItem.CurrentDiscardOldest = monitoredItem.DiscardOldest;
                        monitoredItem.CurrentMonitoringMode = monitoredItem.MonitoringMode;

                        DataMonitoredItem dataMonitoredItem = monitoredItem as DataMonitoredItem;

                        if (dataMonitoredItem != null)
                        {
                            dataMonitoredItem.CurrentDeadbandType = dataMonitoredItem.DeadbandType;
                            dataMonitoredItem.CurrentDeadband = dataMonitoredItem.Deadband;
                            dataMonitoredItem.CurrentDataChangeTrigger = dataMonitoredItem.DataChangeTrigger;
                        }
                    }

                    // Error fields are written for every item, good or bad, so a previous error is
                    // cleared by a good result.
                    monitoredItem.LastError = ar.Results[ii].StatusCode;
                    monitoredItem.LastFilterError = NormeTra.UaBase.ExtensionObject.GetObject<NormeTra.UaBase.MonitoringFilterResult>(ar.Results[ii].FilterResult);

                    errors.Add(ar.Results[ii].StatusCode);
                }

                return errors;
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                        "<= Session.EndCreateMonitoredItems");
                }
            }
        }

        /// <summary>
        /// Sends the next batch, starting at ar.CurrentIndex. A MaxOperationsPerRequest of 0 means
        /// no limit. For example, 250 requests with a limit of 100 go out as items 0-99, 100-199
        /// and 200-249 across three calls.
        /// </summary>
        private void BeginCreateMonitoredItems(CreateMonitoredItemsAsyncResult ar)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.BeginCreateMonitoredItems(SessionId={0})",
                    m_sessionId);
            }

            try
            {
                // The batch collection is reused for each call, so it is cleared before it is
                // refilled.
                ar.CurrentCreateRequests.Clear();

                for (Int32 ii = ar.CurrentIndex; ii < ar.CreateRequests.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0)
                    {
                        if (ar.RequestSettings.MaxOperationsPerRequest <= (UInt32)ar.CurrentCreateRequests.Count)
                        {
                            break;
                        }
                    }

                    ar.CurrentCreateRequests.Add(ar.CreateRequests[ii]);
                    // CurrentIndex advances only for requests actually added, so the next call
                    // resumes at the first unsent request.
                    ar.CurrentIndex++;
                }

                NormeTra.UaBase.RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.Data(
                        "-- Create {0} monitored items [{1} - {2}]",
                        ar.CurrentCreateRequests.Count,
                        ar.CurrentIndex - ar.CurrentCreateRequests.Count,
                        ar.CurrentIndex - 1);
                }

                ar.Session.BeginCreateMonitoredItems(
                    requestHeader,
                    ar.Subscription.SubscriptionId,
                    ar.TimestampsToReturn,
                    ar.CurrentCreateRequests,
                    OnCreateMonitoredItemsComplete,
                    ar);
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                        "<= Session.BeginCreateMonitoredItems");
                }
            }
        }

        /// <summary>
        /// Completion callback for one batch. It appends the batch results to ar.Results and either
        /// completes the operation or sends the next batch. Any exception faults the whole
        /// operation.
        /// </summary>
        private void OnCreateMonitoredItemsComplete(IAsyncResult result)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.OnCreateMonitoredItemsComplete(SessionId={0})",
                    m_sessionId);
            }

            CreateMonitoredItemsAsyncResult ar = (CreateMonitoredItemsAsyncResult)result.AsyncState;

            try
            {
                NormeTra.UaBase.MonitoredItemCreateResultCollection results;
                NormeTra.UaBase.DiagnosticInfoCollection diagnosticInfos;

                NormeTra.UaBase.ResponseHeader responseHeader = ar.Session.EndCreateMonitoredItems(
                    result,
                    out results,
                    out diagnosticInfos);

                // The session was replaced while this batch was in flight, so the remaining
                // batches are abandoned.
                if (!Object.ReferenceEquals(ar.Session, m_session))
                {
                    ar.Fault(NormeTra.UaBase.StatusCodes.BadOperationAbandoned);
                    return;
                }

                for (Int32 ii = 0; ii < results.Count; ii++)
                {
                    // Any result that is not exactly Good, including an uncertain one, is rebuilt
                    // with its diagnostic details, and its filter result is passed to the matching
                    // item.
                    if (results[ii].StatusCode != NormeTra.UaBase.StatusCodes.Good)
                    {
                        results[ii].StatusCode = new NormeTra.UaBase.StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);

                        // ar.Results.Count is the absolute index of this result across all batches.
                        UpdateFilterResult(ar.MonitoredItems[ar.Results.Count], results[ii].FilterResult, diagnosticInfos, responseHeader.StringTable);
                    }

                    ar.Results.Add(results[ii]);
                }

                // Completion is measured against the total request count, not against the size of
                // this batch.
                if (ar.Results.Count >= ar.CreateRequests.Count)
                {
                    ar.OperationCompleted();
                    return;
                }

                BeginCreateMonitoredItems(ar);
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.ProgramFlow(
                        "<= Session.OnCreateMonitoredItemsComplete");
                }
            }
        }

        /// <summary>
        /// Builds one modify request per monitored item, addressed by the item's ServerHandle, so
        /// the items must already exist on the server. The prepared state is then passed to the
        /// overload that takes the async result.
        /// </summary>
        internal IAsyncResult BeginModifyMonitoredItems(
            Subscription subscription,
            IList<MonitoredItem> monitoredItems,
            NormeTra.UaBase.TimestampsToReturn timestampsToReturn,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginModifyMonitoredItems(Count={0}, SessionId={1})",
                    monitoredItems.Count,
                    m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);

                NormeTra.UaBase.RequestHeader requestHeader = GetRequestHeader(settings);

                ModifyMonitoredItemsAsyncResult ar = new ModifyMonitoredItemsAsyncResult(callback, userData, (Int32)requestHeader.TimeoutHint)
                {
                    Session = m_session,
                    RequestSettings = (settings == null)?DefaultRequestSettings:settings,
                    Subscription = subscription,
                    MonitoredItems = monitoredItems,
                    TimestampsToReturn = timestampsToReturn,
                    ModifyRequests = new List<NormeTra.UaBase.MonitoredItemModifyRequest>(),
                    CurrentModifyRequests = new NormeTra.UaBase.MonitoredItemModifyRequestCollection(),
                    Results = new List<NormeTra.UaBase.MonitoredItemModifyResult>()
                };

                foreach (MonitoredItem monitoredItem in monitoredItems)
                {
                    NormeTra.UaBase.MonitoredItemModifyRequest request = new NormeTra.UaBase.MonitoredItemModifyRequest()
                    {
                        MonitoredItemId = monitoredItem.ServerHandle,
                        RequestedParameters = new NormeTra.UaBase.MonitoringParameters()
                        {
                            ClientHandle = monitoredItem.ClientHandle,
                            DiscardOldest = monitoredItem.DiscardOldest,
                            QueueSize = monitoredItem.QueueSize,
                            SamplingInterval = monitoredItem.SamplingInterval
                        }
                    };

                    // TimestampsToReturn is written to the item while the request is built, before
                    // any response arrives.
                    monitoredItem.TimestampsToReturn = timestampsToReturn;

                    DataMonitoredItem dataMonitoredItem = monitoredItem as DataMonitoredItem;

                    if (dataMonitoredItem != null)
                    {
                        // The same rule as for create decides whether a DataChangeFilter is sent.
                        // IndexRange and DataEncoding are not set, because a modify request
                        // carries only monitoring parameters.
                        if (dataMonitoredItem.DeadbandType != NormeTra.UaBase.DeadbandType.None || dataMonitoredItem.DataChangeTrigger != NormeTra.UaBase.DataChangeTrigger.StatusValue)
                        {
                            NormeTra.UaBase.DataChangeFilter filter = new NormeTra.UaBase.DataChangeFilter()
                            {
                                DeadbandType = (UInt32)dataMonitoredItem.DeadbandType,
                                DeadbandValue = dataMonitoredItem.Deadband,
                                Trigger = dataMonitoredItem.DataChangeTrigger,
                            };

                            request.RequestedParameters.Filter = new NormeTra.UaBase.ExtensionObject(filter);
                        }
                    }

                    EventMonitoredItem eventMonitoredItem = monitoredItem as EventMonitoredItem;

                    // Event items always send their filter again, rebuilt from the item's current
                    // select and where clauses.
                    if (eventMonitoredItem != null)
                    {
                        NormeTra.UaBase.EventFilter filter = new NormeTra.UaBase.EventFilter();
                        filter.SelectClauses.AddRange(eventMonitoredItem.Filter.SelectClauses);
                        filter.WhereClause.Elements.AddRange(eventMonitoredItem.Filter.WhereClauses);

                        request.RequestedParameters.Filter = new NormeTra.UaBase.ExtensionObject(filter);
                    }

                    ar.ModifyRequests.Add(request);
                }

                BeginModifyMonitoredItems(ar);

                return ar;
            }
            finally
            {
                if (NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    NormeTra.UaBase.TraceBase<TraceClientModuleInfo>.InterfaceCall(
                        "<= Session.BeginModifyMonitoredItems");
                }
            }
        }

        #endregion
    }
}
