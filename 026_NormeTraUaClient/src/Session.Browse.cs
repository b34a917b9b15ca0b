using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// Describes a Session with a UA Server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region ActivateSession/ChangeUser Functions
        /// <summary>
        /// Handles the result of ChangeUser after the ChangeUser service completed.
        /// </summary>
        private void OnChangeUserComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnChangeUserComplete(SessionId={0})", this.m_sessionId);
            }
            ChangeUserAsyncResult requestResult = (ChangeUserAsyncResult)result.AsyncState;
            try
            {
                byte[] serverNonce;
                StatusCodeCollection results;
                DiagnosticInfoCollection diagnosticInfos;
                // The service call is ended before the state check, so a service failure faults
                // the request through the catch below.
                requestResult.Session.EndActivateSession(result, out serverNonce, out results, out diagnosticInfos);

                // Check that the session is still connected and the request was not completed yet
                if (m_state != State.Connected || requestResult.IsCompleted)
                {
                    // A late answer after a disconnect, or for a request that is already
                    // completed, is not applied: identity and nonce stay as they were.
                    requestResult.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // UserIdentity and the server nonce are updated together under m_lock so other
                // threads never see the new identity paired with the old nonce.
                lock (m_lock)
                {
                    this.UserIdentity = requestResult.UserIdentity;
                    // The nonce from the activation response is kept both on the session and on
                    // the request result.
                    this.m_serverNonce = requestResult.ServerNonce = serverNonce;
                }
                // Completion is signalled only after the new identity is stored, so a waiting
                // caller sees the changed user.
                requestResult.OperationCompleted();
            }
            catch (System.Exception ex)
            {
                requestResult.Fault(ex);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnChangeUserComplete");
                }
            }
        }
        #endregion

        #region Browse Functions

        /// <summary>
        /// Executes synchronous browse request.
        /// </summary>
        /// <param name="nodeToBrowse">The node to browse.</param>
        /// <param name="browseContext">Optional settings for the browse request.</param>
        /// <param name="settings">Optional settings (callback timeout) for the request.</param>
        /// <param name="continuationPoint">Gets the continuation point, if there are more references available (maxReferencesToReturn exceeded).</param>
        /// <returns>Returns the list of found references.</returns>
        /// See <c cref="BeginBrowse(NodeId, BrowseContext, RequestSettings, AsyncCallback, object)"/> for corresponding async function.
        public List<ReferenceDescription> Browse(NodeId nodeToBrowse, BrowseContext browseContext, RequestSettings settings, out byte[] continuationPoint)
        {
            IAsyncResult result = BeginBrowse(nodeToBrowse, browseContext, settings, null, null);
            return EndBrowse(result, out continuationPoint);
        }

        /// <summary>
        /// Executes synchronous browse request (with given BrowseContext and default RequestSettings).
        /// </summary>
        /// <param name="nodeToBrowse">The node to browse.</param>
        /// <param name="browseContext">Optional settings for the browse request.</param>
        /// <param name="continuationPoint">Gets the continuation point, if there are more references available (maxReferencesToReturn exceeded).</param>
        /// <returns>Returns the list of found references.</returns>
        /// See <c cref="BeginBrowse(NodeId, BrowseContext, RequestSettings, AsyncCallback, object)"/> for corresponding async function.
        public List<ReferenceDescription> Browse(NodeId nodeToBrowse, BrowseContext browseContext, out byte[] continuationPoint)
        {
            IAsyncResult result = BeginBrowse(nodeToBrowse, browseContext, null, null, null);
            return EndBrowse(result, out continuationPoint);
        }

        /// <summary>
        /// Executes synchronous browse request (with default BrowseContext and default RequestSettings).
        /// </summary>
        /// <param name="nodeToBrowse">The node to browse.</param>
        /// <param name="continuationPoint">Gets the continuation point, if there are more references available (maxReferencesToReturn exceeded).</param>
        /// <returns>Returns the list of found references.</returns>
        /// See <c cref="BeginBrowse(NodeId, BrowseContext, RequestSettings, AsyncCallback, object)"/> for corresponding async function.
        public List<ReferenceDescription> Browse(NodeId nodeToBrowse, out byte[] continuationPoint)
        {
            // Default filter: forward hierarchical references including subtypes, every node
            // class, all result fields, and no client-side limit on the number of references
            // returned.
            BrowseContext browseContext = new BrowseContext()
            {
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                MaxReferencesToReturn = 0,
                NodeClassMask = (uint)NodeClass.Unspecified,
                ResultMask = (uint)BrowseResultMask.All
            };
            IAsyncResult result = BeginBrowse(nodeToBrowse, browseContext, null, null, null);
            return EndBrowse(result, out continuationPoint);
        }

        /// <summary>
        /// Executes asynchronous Browse request request (with default BrowseContext and default RequestSettings).
        /// </summary>
        /// <param name="nodeToBrowse">The node to browse.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowse(IAsyncResult, out byte[])"/>
        public IAsyncResult BeginBrowse(NodeId nodeToBrowse, AsyncCallback callback, object userData)
        {
            // Same defaults as the synchronous Browse overload without a context.
            BrowseContext browseContext = new BrowseContext()
            {
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                MaxReferencesToReturn = 0,
                NodeClassMask = (uint)NodeClass.Unspecified,
                ResultMask = (uint)BrowseResultMask.All
            };
            return BeginBrowse(nodeToBrowse, browseContext, null, callback, userData);
        }
        /// <summary>
        /// Executes asynchronous Browse request request (with given BrowseContext and default RequestSettings).
        /// </summary>
        /// <param name="nodeToBrowse">The node to browse.</param>
        /// <param name="browseContext">Optional settings for the browse request - see <see cref="BrowseContext"/>.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowse(IAsyncResult, out byte[])"/>
        public IAsyncResult BeginBrowse(NodeId nodeToBrowse, BrowseContext browseContext, AsyncCallback callback, object userData)
        {
            return BeginBrowse(nodeToBrowse, browseContext, null, callback, userData);
        }

        /// <summary>
        /// Executes asynchronous Browse request.
        /// </summary>
        /// <param name="nodeToBrowse">The node to browse.</param>
        /// <param name="browseContext">Optional settings for the browse request - see <see cref="BrowseContext"/>.</param>
        /// <param name="settings">Optional settings for the service request , see <see cref="RequestSettings"/>.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowse(IAsyncResult, out byte[])"/>
        public IAsyncResult BeginBrowse(NodeId nodeToBrowse, BrowseContext browseContext, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginBrowse(SessionId={0})", m_sessionId);
            }
            // The try has no catch: errors such as a disconnected session reach the caller
            // directly, and the finally only writes the exit trace.
            try
            {
                CheckSessionState(State.Connected);
                RequestHeader header = GetRequestHeader(settings);
                // A null context falls back to a default-constructed BrowseContext.
                if (browseContext == null)
                {
                    browseContext = new BrowseContext();
                }

                // The session is captured here so the completion handler can tell whether it was
                // replaced meanwhile; null settings fall back to DefaultRequestSettings.
                BrowseAsyncResult requestResult =
                    new BrowseAsyncResult(callback, userData, (int)header.TimeoutHint)
                    {
                        Session = m_session,
                        RequestSettings = (settings == null) ? this.DefaultRequestSettings : settings
                    };
                BrowseDescriptionCollection nodesToBrowse = requestResult.NodesToBrowse = new BrowseDescriptionCollection();
                // Exactly one node is sent, which is why the completion handler reads only
                // results[0].
                nodesToBrowse.Add(new BrowseDescription()
                {
                    NodeId = nodeToBrowse,
                    BrowseDirection = browseContext.BrowseDirection,
                    ReferenceTypeId = browseContext.ReferenceTypeId,
                    IncludeSubtypes = browseContext.IncludeSubtypes,
                    NodeClassMask = browseContext.NodeClassMask,
                    ResultMask = browseContext.ResultMask
                });
                // View and MaxReferencesToReturn apply to the whole request, not per node.
                requestResult.Session.BeginBrowse(
                    header,
                    browseContext.View,
                    browseContext.MaxReferencesToReturn,
                    nodesToBrowse,
                    this.OnBrowseComplete,
                    requestResult);
                return requestResult;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginBrowse");
                }
            }
        }

        /// <summary>
        /// Completes asynchronous Browse request.
        /// </summary>
        /// <param name="result">Gets IAsyncResult implementation to identify the service call.</param>
        /// <param name="continuationPoint">Gets the continuation point, if there are more references available.</param>
        /// <returns>Returns list of found references.</returns>
        /// <seealso cref="BeginBrowse(NodeId, AsyncCallback, object)"/>
        public List<ReferenceDescription> EndBrowse(IAsyncResult result, out byte[] continuationPoint)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndBrowse(SessionId={0})", m_sessionId);
            }
            try
            {
                // Blocks until the request is completed or faulted.
                AsyncResultBase.WaitForComplete(result);
                BrowseAsyncResult browseRequestResult = (BrowseAsyncResult)result;
                // Without a continuation point all references were delivered; otherwise it should
                // be passed to BrowseNext or released so the server can free it.
                continuationPoint = browseRequestResult.ContinuationPoint;
                return browseRequestResult.Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndBrowse");
                }
            }
        }

        /// <summary>
        /// Handles the result of Browse after the Browse service completed.
        /// </summary>
        private void OnBrowseComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnBrowseComplete(SessionId={0})", this.m_sessionId);
            }
            BrowseAsyncResult requestResult = (BrowseAsyncResult)result.AsyncState;
            try
            {
                BrowseResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                ResponseHeader responseHeader = requestResult.Session.EndBrowse(result, out results, out diagnosticInfos);
                // If the session was replaced while the call was in flight, the answer is
                // abandoned rather than applied to the new session.
                if (!Object.ReferenceEquals(requestResult.Session, this.m_session))
                {
                    requestResult.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }
                // Validation against NodesToBrowse happens before results is indexed below.
                ClientBase.ValidateResponse(results, requestResult.NodesToBrowse);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, requestResult.NodesToBrowse);
                for (int ii = 0; ii < results.Count; ii++)
                {
                    // Any status that is not Good, including Uncertain, becomes a StatusException
                    // carrying the index and diagnostics, which the catch below turns into a
                    // fault.
                    if (!StatusCode.IsGood(results[ii].StatusCode))
                    {
                        throw new StatusException(new StatusCode(
                            results[ii].StatusCode,
                            ii,
                            diagnosticInfos,
                            responseHeader.StringTable));
                    }
                }

                // This service allows the Client to browse the Server’s AddressSpace.
                // It accepts one node as input and returns references that meet the
                // filter criteria specified by the Client. The filter criteria includes
                // direction, ReferenceType and the Node Class of the target Nodes.
                requestResult.ContinuationPoint = results[0].ContinuationPoint;
                // The references are copied into a new list for the caller.
                requestResult.Results = new List<ReferenceDescription>(results[0].References);
                requestResult.OperationCompleted();
            }
            catch (System.Exception ex)
            {
                requestResult.Fault(ex);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnBrowseComplete");
                }
            }
        }
        #endregion
        #region BrowseNext Functions

        /// <summary>
        /// Executes synchronous BrowseNext (with default RequestSettings).
        /// </summary>
        /// <param name="continuationPoint">Reference to the current ContinuationPoint. If the new results contain another ContinuationPoint, the reference is set to this new ContinuationPoint.</param>
        /// <returns>Returns the list of found references.</returns>
        /// <seealso cref="BeginBrowseNext(byte[], RequestSettings, AsyncCallback, object)"/>
        public List<ReferenceDescription> BrowseNext(ref byte[] continuationPoint)
        {
            // The ref argument is overwritten with the next continuation point, so calling in a
            // loop until none comes back pages through all references.
            IAsyncResult result = BeginBrowseNext(continuationPoint, null, null, null);
            return EndBrowse(result, out continuationPoint);
        }

        /// <summary>
        /// Executes synchronous BrowseNext.
        /// </summary>
        /// <param name="continuationPoint">Reference to the current ContinuationPoint. If the new results contain another ContinuationPoint, the reference is set to this new ContinuationPoint.</param>
        /// <param name="settings">Optional settings (callback timeout) for the request.</param>
        /// <returns>Returns the list of found references.</returns>
        /// <seealso cref="BeginBrowseNext(byte[], RequestSettings, AsyncCallback, object)"/>
        public List<ReferenceDescription> BrowseNext(RequestSettings settings, ref byte[] continuationPoint)
        {
            IAsyncResult result = BeginBrowseNext(continuationPoint, settings, null, null);
            return EndBrowse(result, out continuationPoint);
        }

        /// <summary>
        /// Executes asynchronous BrowseNext request (with default RequestSettings).
        /// </summary>
        /// <param name="continuationPoint">The continuation point returned by a previous Browse service call.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowse(IAsyncResult, out byte[])"/>
        public IAsyncResult BeginBrowseNext(byte[] continuationPoint, AsyncCallback callback, object userData)
        {
            return BeginBrowseNext(continuationPoint, null, callback, userData);
        }

        /// <summary>
        /// Executes asynchronous BrowseNext request.
        /// </summary>
        /// <param name="continuationPoint">The continuation point returned by a previous Browse service call.</param>
        /// <param name="settings">Optional settings for the service request , see <see cref="RequestSettings"/>.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowse(IAsyncResult, out byte[])"/>
        public IAsyncResult BeginBrowseNext(byte[] continuationPoint, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginBrowseNext(SessionId={0})", this.m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);
                RequestHeader header = GetRequestHeader(settings);
                BrowseAsyncResult requestResult =
                    new BrowseAsyncResult(callback, userData, (int)header.TimeoutHint)
                    {
                        Session = m_session,
                        RequestSettings = (settings == null) ? this.DefaultRequestSettings : settings,
                    };
                ByteStringCollection continuationPoints = requestResult.ContinuationPoints = new ByteStringCollection();
                continuationPoints.Add(continuationPoint);
                // false asks the server for the next page; the same call with true releases the
                // point instead.
                requestResult.Session.BeginBrowseNext(header, false, continuationPoints, this.OnBrowseNextComplete, requestResult);
                return requestResult;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginBrowseNext");
                }
            }
        }

        /// <summary>
        /// Handles the result of BrowseNext after the BrowseNext service completed.
        /// </summary>
        private void OnBrowseNextComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnBrowseNextComplete(SessionId={0})", this.m_sessionId);
            }
            // Shared by BrowseNext and ReleaseBrowseContinuationPoint, both of which send exactly
            // one continuation point.
            BrowseAsyncResult requestResult = (BrowseAsyncResult)result.AsyncState;
            try
            {
                BrowseResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                ResponseHeader responseHeader = requestResult.Session.EndBrowseNext(result, out results, out diagnosticInfos);
                // Same session-replacement check as in OnBrowseComplete.
                if (!Object.ReferenceEquals(requestResult.Session, this.m_session))
                {
                    requestResult.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }
                ClientBase.ValidateResponse(results, requestResult.ContinuationPoints);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, requestResult.ContinuationPoints);
                for (int ii = 0; ii < results.Count; ii++)
                {
                    if (!StatusCode.IsGood(results[ii].StatusCode))
                    {
                        throw new StatusException(new StatusCode(
                            results[ii].StatusCode,
                            ii,
                            diagnosticInfos,
                            responseHeader.StringTable));
                    }
                }

                // Only one continuation point was sent, so only results[0] is read.
                requestResult.ContinuationPoint = results[0].ContinuationPoint;
                requestResult.Results = new List<ReferenceDescription>(results[0].References);
                requestResult.OperationCompleted();
            }
            catch (System.Exception ex)
            {
                requestResult.Fault(ex);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnBrowseNextComplete");
                }
            }
        }
        #endregion
        #region  BrowseList Functions

        /// <summary>
        /// Executes synchronous BrowseList request (with default settings).
        /// </summary>
        /// <param name="nodesToBrowse">The list of nodes to browse.</param>
        /// <returns>Returns the list of all results for all nodes to browse.</returns>
        /// See <c cref="BeginBrowseList(List&lt;BrowseDescription&gt;, AsyncCallback, object)"/> for corresponding async function.
        /// See also <c cref="Session.Browse(NodeId, BrowseContext, RequestSettings, out byte[])"/> for synchronous browse.
        public List<List<ReferenceDescription>> BrowseList(List<BrowseDescription> nodesToBrowse)
        {
            // Uses the default view, no reference limit and the default request settings.
            IAsyncResult result = BeginBrowseList(
                null,
                nodesToBrowse,
                0,
                null,
                null,
                null);
            return EndBrowseList(result);
        }

        /// <summary>
        /// Executes synchronous BrowseList request.
        /// </summary>
        /// <param name="view">The view to use for the service request (if null, a view of type <see cref="ViewDescription"/> is used).</param>
        /// <param name="nodesToBrowse">The list of nodes to browse.</param>
        /// <param name="maxReferencesPerBrowse">The maximum references for one Browse service call.</param>
        /// <param name="settings">Settings for the request service request. This contains a flag to activate batching when more browsedescriptions are provided than allowed by the server. If the batching is not activated, a ServiceResultException will occur if the MaxOperationsPerRequest is exceeded.</param>
        /// <returns>Returns the list of all results for all nodes to browse.</returns>
        /// See <c cref="BeginBrowseList(List&lt;BrowseDescription&gt;, AsyncCallback, object)"/> for corresponding async function.
        /// See also <c cref="Session.Browse(NodeId, BrowseContext, RequestSettings, out byte[])"/> for synchronous browse.

        public List<List<ReferenceDescription>> BrowseList(ViewDescription view, List<BrowseDescription> nodesToBrowse, uint maxReferencesPerBrowse, RequestSettings settings)
        {
            IAsyncResult result = BeginBrowseList(
                view,
                nodesToBrowse,
                maxReferencesPerBrowse,
                settings,
                null,
                null);
            return EndBrowseList(result);
        }

        /// <summary>
        /// Executes asynchronous BrowseList request (with default settings).
        /// </summary>
        /// <param name="nodesToBrowse">List of the Nodes to Browse.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowseList(IAsyncResult)"/>
        public IAsyncResult BeginBrowseList(List<BrowseDescription> nodesToBrowse, AsyncCallback callback, object userData)
        {
            return BeginBrowseList(
                null,
                nodesToBrowse,
                0,
                null,
                callback,
                userData);
        }

        /// <summary>
        /// Executes asynchronous BrowseList request.
        /// </summary>
        /// <param name="view">The view to use for the service request (if null, a view of type <see cref="ViewDescription"/> is used).</param>
        /// <param name="nodesToBrowse">List of Nodes to Browse.</param>
        /// <param name="maxReferencesPerBrowse">The maximum references for one Browse service call.</param>
        /// <param name="settings">Optional settings for the service request , see <see cref="RequestSettings"/>.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>Returns IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndBrowseList(IAsyncResult)"/>
        public IAsyncResult BeginBrowseList(ViewDescription view, List<BrowseDescription> nodesToBrowse, uint maxReferencesPerBrowse, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                // nodesToBrowse must not be null; it is dereferenced here when tracing and again
                // when the first batch is built.
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginBrowseList(Count={0}, SessionId={1})", nodesToBrowse.Count, this.m_sessionId);
            }
            try
            {
                // Throws to the caller if the session is not connected; then no request is sent
                // and the callback is never invoked.
                CheckSessionState(State.Connected);
                RequestHeader header = GetRequestHeader(settings);

                // Create request state.
                BrowseListAsyncResult requestResult =
                    new BrowseListAsyncResult(callback, userData, (int)header.TimeoutHint)
                    {
                        Session = m_session,
                        View = (view == null) ? new ViewDescription() : view,
                        NodesToBrowse = nodesToBrowse,
                        NodesToReBrowse = new BrowseDescriptionCollection(),
                        NodesToReBrowseIndex = new List<int>(),
                        ContinuationPoints = new ByteStringCollection(),
                        MaxReferencesPerBrowse = maxReferencesPerBrowse,
                        RequestSettings = (settings == null) ? this.DefaultRequestSettings : settings
                    };

                // Initialize lists
                requestResult.CurrentNodesToBrowse = new BrowseDescriptionCollection();
                requestResult.CurrentNodesToBrowseIndex = new List<int>();
                requestResult.References = new List<List<ReferenceDescription>>();
                // References gets one null slot per input node up front so it can be indexed by
                // input position; a node that never gets a usable answer stays null.
                for (int i = 0; i < requestResult.NodesToBrowse.Count; i++)
                {
                    requestResult.References.Add(null);
                    // The first batch holds at most MaxOperationsPerRequest nodes, 0 meaning all
                    // of them. Example: 10 nodes with a limit of 4 send nodes 0 to 3 now.
                    if (requestResult.RequestSettings.MaxOperationsPerRequest == 0 ||
                        i < requestResult.RequestSettings.MaxOperationsPerRequest)
                    {
                        requestResult.CurrentNodesToBrowse.Add(requestResult.NodesToBrowse[i]);
                        requestResult.CurrentNodesToBrowseIndex.Add(i);
                    }
                }
                // CurrentIndex is the first input position not yet sent; in the example above it
                // is 4.
                requestResult.CurrentIndex = requestResult.CurrentNodesToBrowse.Count;

                // Start Browse service
                requestResult.Session.BeginBrowse(
                    header,
                    requestResult.View,
                    maxReferencesPerBrowse,
                    requestResult.CurrentNodesToBrowse,
                    this.OnBrowseListComplete,
                    requestResult);
                return requestResult;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginBrowseList");
                }
            }
        }

        /// <summary>
        /// Completes asynchronous BrowseList request.
        /// </summary>
        /// <param name="result">Gets IAsyncResult implementation to identify the service call.</param>
        /// <returns>Returns the list of all results for all nodes to browse.</returns>
        /// <seealso cref="BeginBrowseList(List&lt;BrowseDescription&gt;, AsyncCallback, object)"/>
        public List<List<ReferenceDescription>> EndBrowseList(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndBrowseList(SessionId={0})", m_sessionId);
            }
            try
            {
                // The result has one entry per input node, in input order.
                AsyncResultBase.WaitForComplete(result);
                BrowseListAsyncResult requestResult = (BrowseListAsyncResult)result;
                return requestResult.References;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndBrowseList");
                }
            }
        }

        /// <summary>
        /// Handles the result of BrowseList after the Browse or BrowseNext service completed.
        /// </summary>
        private void OnBrowseListComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow("=> Session.OnBrowseListComplete(SessionId={0})", this.m_sessionId);
            }
            BrowseListAsyncResult requestResult = (BrowseListAsyncResult)result.AsyncState;
            try
            {
                // End Browse (for new ContinuationPoints) or BrowseNext (for rebrowsing and ContinuationPoints)
                BrowseResultCollection results = null;
                DiagnosticInfoCollection diagnosticInfos = null;
                if (requestResult.ContinuationPoints.Count > 0)
                {
                    requestResult.Session.EndBrowseNext(result, out results, out diagnosticInfos);
                }
                else
                {
                    requestResult.Session.EndBrowse(result, out results, out diagnosticInfos);
                }
                // If the session was replaced while the call was in flight, the answer belongs to
                // the old connection and is abandoned.
                if (!Object.ReferenceEquals(requestResult.Session, this.m_session))
                {
                    requestResult.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }
                // Results and diagnostics are checked against the current batch, not the full
                // NodesToBrowse, because each call sent only that batch.
                ClientBase.ValidateResponse(results, requestResult.CurrentNodesToBrowse);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, requestResult.CurrentNodesToBrowse);

                // Manage results
                BrowseDescriptionCollection nodesToConBrowse = new BrowseDescriptionCollection();
                List<int> nodesToConBrowseIndex = new List<int>();
                ByteStringCollection continuationPoints = new ByteStringCollection();
                for (int i = 0; i < requestResult.CurrentNodesToBrowse.Count; i++)
                {
                    // CurrentNodesToBrowseIndex maps each position in this batch back to the
                    // caller's position, so results land at the same index as in NodesToBrowse
                    // however batches and BrowseNext rounds regroup the nodes.
                    List<ReferenceDescription> referenceDescriptions = requestResult.References[requestResult.CurrentNodesToBrowseIndex[i]];
                    // The list for a node is created on its first answer and then extended on
                    // every BrowseNext round, so all pages of one node end up in one list.
                    if (referenceDescriptions == null)
                    {
                        requestResult.References[requestResult.CurrentNodesToBrowseIndex[i]] = referenceDescriptions = new List<ReferenceDescription>();
                    }
                    // The server had no continuation point left for this node. Its partial
                    // references are dropped by resetting the entry to null, and the node is
                    // queued to be browsed again from the start in a later batch, once the pending
                    // continuation points have been used up.
                    if (results[i].StatusCode == StatusCodes.BadNoContinuationPoints)
                    {
                        // the number of ContinuationPoint has exceeded the maximum. releases a ContinuationPoint and try again in a second pass to browse the node.
                        requestResult.References[requestResult.CurrentNodesToBrowseIndex[i]] = null;
                        requestResult.NodesToReBrowse.Add(requestResult.CurrentNodesToBrowse[i]);
                        requestResult.NodesToReBrowseIndex.Add(requestResult.CurrentNodesToBrowseIndex[i]);
                    }
                    else if (StatusCode.IsBad(results[i].StatusCode))
                    {
                        requestResult.References[requestResult.CurrentNodesToBrowseIndex[i]] = null;
                    }
                    else
                    {
                        referenceDescriptions.AddRange(results[i].References);
                        // A continuation point means the server holds more references for this
                        // node; only such nodes take part in the next BrowseNext round.
                        if (!ByteString.IsNull(results[i].ContinuationPoint))
                        {
                            // need a second call of BrowseNext to read all references
                            nodesToConBrowse.Add(requestResult.CurrentNodesToBrowse[i]);
                            nodesToConBrowseIndex.Add(requestResult.CurrentNodesToBrowseIndex[i]);
                            continuationPoints.Add(results[i].ContinuationPoint);
                        }
                    }
                }

                // Batching for additional service requests
                RequestHeader header = GetRequestHeader(requestResult.RequestSettings);
                // Pending continuation points are drained before any new node is sent, so this
                // operation holds continuation points from only one batch at a time. A new request
                // header is built for every follow-up call.
                if (continuationPoints.Count > 0)
                {
                    // The batch shrinks to the nodes that returned a continuation point, in the
                    // same order as continuationPoints, so result i of the BrowseNext answer maps
                    // back through CurrentNodesToBrowseIndex[i].
                    requestResult.CurrentNodesToBrowse = nodesToConBrowse;
                    requestResult.CurrentNodesToBrowseIndex = nodesToConBrowseIndex;
                    requestResult.ContinuationPoints = continuationPoints;
                    // browse all ContinuationPoints
                    requestResult.Session.BeginBrowseNext(header, false, continuationPoints, this.OnBrowseListComplete, requestResult);
                }
                else if (requestResult.CurrentIndex < requestResult.NodesToBrowse.Count || requestResult.NodesToReBrowse.Count > 0)
                {
                    // browse next NodesToBrowse
                    requestResult.CurrentNodesToBrowse = new BrowseDescriptionCollection();
                    requestResult.CurrentNodesToBrowseIndex = new List<int>();
                    requestResult.ContinuationPoints = new ByteStringCollection();
                    // first rebrowse failed browse requests for ContinuationPoints
                    if (requestResult.NodesToReBrowse.Count > 0)
                    {
                        requestResult.CurrentNodesToBrowse.AddRange(requestResult.NodesToReBrowse);
                        requestResult.CurrentNodesToBrowseIndex.AddRange(requestResult.NodesToReBrowseIndex);
                        requestResult.NodesToReBrowse.Clear();
                        requestResult.NodesToReBrowseIndex.Clear();
                    }
                    // Fills the batch up to MaxBrowsesPerRequest nodes, 0 meaning no cap, and
                    // moves CurrentIndex past every node taken. Example: 10 nodes and a first
                    // batch of 0 to 3 give CurrentIndex 4; with a cap of 4 and one queued rebrowse
                    // node, this batch takes nodes 4 to 6 and CurrentIndex becomes 7.
                    for (int i = requestResult.CurrentIndex; (requestResult.MaxBrowsesPerRequest == 0 || requestResult.CurrentNodesToBrowse.Count < requestResult.MaxBrowsesPerRequest) && i < requestResult.NodesToBrowse.Count; i++)
                    {
                        requestResult.CurrentNodesToBrowse.Add(requestResult.NodesToBrowse[i]);
                        requestResult.CurrentNodesToBrowseIndex.Add(i);
                        requestResult.CurrentIndex++;
                    }
                    requestResult.Session.BeginBrowse(
                        header,
                        requestResult.View,
                        0,
                        requestResult.CurrentNodesToBrowse,
                        this.OnBrowseListComplete,
                        requestResult);
                }
                else
                {
                    // Reached only when no continuation point is pending and no unsent node is
                    // left; References then holds one entry per input node.
                    requestResult.OperationCompleted();
                }
            }
            catch (System.Exception ex)
            {
                // An exception in any round, from validation or from a follow-up Begin call,
                // faults the whole BrowseList operation.
                requestResult.Fault(ex);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnBrowseListComplete");
                }
            }
        }
        #endregion

        #region ReleaseBrowseContinuationPoint Functions
        /// <summary>
        /// Releases a continuation point (with default settings).
        /// </summary>
        /// <param name="continuationPoint">The continuation point returned by a previous Browse service call.</param>
        /// See <c cref="BeginReleaseBrowseContinuationPoint(byte[], RequestSettings, AsyncCallback, object)"/> for corresponding async function.
        public void ReleaseBrowseContinuationPoint(byte[] continuationPoint)
        {
            IAsyncResult result = BeginReleaseBrowseContinuationPoint(continuationPoint, null, null, null);
            EndReleaseBrowseContinuationPoint(result);
        }

        /// <summary>
        /// Releases a continuation point.
        /// </summary>
        /// <param name="continuationPoint">The continuation point returned by a previous Browse service call.</param>
        /// <param name="settings">Optional settings for the service request , see <see cref="RequestSettings"/>.</param>
        /// See <c cref="BeginReleaseBrowseContinuationPoint(byte[], RequestSettings, AsyncCallback, object)"/> for corresponding async function.
        public void ReleaseBrowseContinuationPoint(byte[] continuationPoint, RequestSettings settings)
        {
            IAsyncResult result = BeginReleaseBrowseContinuationPoint(continuationPoint, settings, null, null);
            EndReleaseBrowseContinuationPoint(result);
        }

        /// <summary>
        /// Begin call for ReleaseBrowseContinuationPoint service (with default RequestSettings).
        /// </summary>
        /// <param name="continuationPoint">The continuation point returned by a previous Browse service call.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndReleaseBrowseContinuationPoint(IAsyncResult)"/>
        public IAsyncResult BeginReleaseBrowseContinuationPoint(byte[] continuationPoint, AsyncCallback callback, object userData)
        {
            return BeginReleaseBrowseContinuationPoint(continuationPoint, null, callback, userData);
        }

        /// <summary>
        /// Begin call for ReleaseBrowseContinuationPoint service.
        /// </summary>
        /// <param name="continuationPoint">The continuation point returned by a previous Browse service call.</param>
        /// <param name="settings">Optional settings for the service request , see <see cref="RequestSettings"/>.</param>
        /// <param name="callback">The calling function to call when the operation is completed.</param>
        /// <param name="userData">User data to identify the request, if multiple service calls are active simultaneous.</param>
        /// <returns>IAsyncResult implementation to identify the service call.</returns>
        /// <seealso cref="EndReleaseBrowseContinuationPoint(IAsyncResult)"/>
        public IAsyncResult BeginReleaseBrowseContinuationPoint(byte[] continuationPoint, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.BeginReleaseBrowseContinuationPoint(SessionId={0})", this.m_sessionId);
            }

            try
            {
                CheckSessionState(State.Connected);
                RequestHeader header = GetRequestHeader(settings);
                BrowseAsyncResult requestResult =
                    new BrowseAsyncResult(callback, userData, (int)header.TimeoutHint)
                    {
                        Session = m_session,
                        RequestSettings = (settings == null) ? this.DefaultRequestSettings : settings
                    };
                ByteStringCollection continuationPoints = requestResult.ContinuationPoints = new ByteStringCollection();
                continuationPoints.Add(continuationPoint);
                // Releasing is a BrowseNext with the release flag set; it reuses the BrowseNext
                // handler, so a bad status for the point faults the release.
                requestResult.Session.BeginBrowseNext(header, true, continuationPoints, this.OnBrowseNextComplete, requestResult); // releaseContinuationPoints = true
                return requestResult;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginReleaseBrowseContinuationPoint");
                }
            }
        }

        /// <summary>
        /// Completes asynchronous ReleaseBrowseContinuationPoint request.
        /// </summary>
        /// <param name="result">Gets IAsyncResult implementation to identify the service call.</param>
        /// <seealso cref="BeginReleaseBrowseContinuationPoint(byte[], RequestSettings, AsyncCallback, object)"/>
        public void EndReleaseBrowseContinuationPoint(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall("=> Session.EndReleaseBrowseContinuationPoint(SessionId={0})", m_sessionId);
            }
            try
            {
                // Any references in the answer are ignored; only completion or failure matters
                // here.
                AsyncResultBase.WaitForComplete(result);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndReleaseBrowseContinuationPoint");
                }
            }
        }
        #endregion

        #region TranslateBrowsePath
        /// <summary>
        /// Calls the TranslateBrowsePath service synchronously (with default settings).
        /// </summary>
        /// <param name="pathsToTranslate">The list of paths.</param>
        public List<BrowsePathResult> TranslateBrowsePath(IList<BrowsePath> pathsToTranslate)
        {
            // Blocks the calling thread until the asynchronous call ends.
            IAsyncResult result = BeginTranslateBrowsePath(pathsToTranslate, null, null, null);
            return EndTranslateBrowsePath(result);
        }


        /// <summary>
        /// Calls the TranslateBrowsePath service synchronously.
        /// </summary>
        /// <param name="pathsToTranslate">The list of paths.</param>
        /// <param name="settings">Optional settings for the service request , see <see cref="RequestSettings"/>.</param>
        public List<BrowsePathResult> TranslateBrowsePath(IList<BrowsePath> pathsToTranslate, RequestSettings settings)
        {
            IAsyncResult result = BeginTranslateBrowsePath(pathsToTranslate, settings, null, null);
            return EndTranslateBrowsePath(result);
        }
        #endregion
    }
}
