#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using NormeTra.UaBase;
#endregion

namespace NormeTra.UaClient
{
    #region Session Class
    /// <summary>
    /// Manages a session with a server.
    /// </summary>
    public partial class Session : IDisposable, IMapperContext
    {
        #region Public User-defined Methods
        #region TranslateBrowsePath Methods

        /// <summary>
        /// Translates the specified browse paths.
        /// </summary>
        /// <param name="startingNodeId">The starting node id.</param>
        /// <param name="browsePaths">The browse paths.</param>
        /// <returns>The list of results.</returns>
        public List<BrowsePathResult> TranslateBrowsePath(NodeId startingNodeId, IList<string> browsePaths)
        {
            // The blocking form runs the same Begin/End pair, so batching and error details behave
            // the same. No namespace remapping is done.
            IAsyncResult result = BeginTranslateBrowsePath(startingNodeId, browsePaths, null, null, null, null);
            return EndTranslateBrowsePath(result);
        }
        
        /// <summary>
        /// Translates the specified browse paths.
        /// </summary>
        /// <param name="startingNodeId">The starting node id.</param>
        /// <param name="browsePaths">The browse paths.</param>
        /// <param name="namespaceUris">The namespace uris.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>The list of results.</returns>
        public List<BrowsePathResult> TranslateBrowsePath(NodeId startingNodeId, IList<string> browsePaths, NamespaceTable namespaceUris, RequestSettings settings)
        {
            IAsyncResult result = BeginTranslateBrowsePath(startingNodeId, browsePaths, namespaceUris, settings, null, null);
            return EndTranslateBrowsePath(result);
        }

        #endregion
        #region BeginTranslateBrowsePath Methods

        /// <summary>
        /// Begins an asynchronous operation to translate the specified path.
        /// </summary>
        /// <param name="pathsToTranslate">The paths to translate.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        public IAsyncResult BeginTranslateBrowsePath(IList<BrowsePath> pathsToTranslate, AsyncCallback callback, object userData)
        {
            // Null settings select DefaultRequestSettings.
            return BeginTranslateBrowsePath(pathsToTranslate, null, callback, userData);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to translate the specified path.
        /// </summary>
        /// <param name="startingNodeId">The starting node id.</param>
        /// <param name="browsePaths">The browse paths.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        public IAsyncResult BeginTranslateBrowsePath(NodeId startingNodeId, IList<string> browsePaths, AsyncCallback callback, object userData)
        {
            return BeginTranslateBrowsePath(startingNodeId, browsePaths, null, null, callback, userData);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to translate the specified path.
        /// </summary>
        /// <param name="startingNodeId">The starting node id.</param>
        /// <param name="browsePaths">The browse paths.</param>
        /// <param name="namespaceUris">The namespace uris.</param>
        /// <param name="settings">The request settings.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        public IAsyncResult BeginTranslateBrowsePath(NodeId startingNodeId, IList<string> browsePaths, NamespaceTable namespaceUris, RequestSettings settings, AsyncCallback callback, object userData)
        {
            // These arguments are checked before any remapping, and before the state check in the
            // overload this delegates to.
            if (startingNodeId == null)
            {
                throw new ArgumentNullException("startingNodeId");
            }
            
            if (browsePaths == null)
            {
                throw new ArgumentNullException("browsePaths");
            }
            
            // create the collection of browse paths to translate.
            List<BrowsePath> pathsToTranslate = new List<BrowsePath>();
            
            foreach (string browsePath in browsePaths)
            {
                // Each path string yields one BrowsePath. Each name in it becomes one element, so
                // results line up with browsePaths by index.
                QualifiedName[] names = AbsoluteName.ToQualifiedNames(browsePath);
                
                BrowsePath pathToTranslate = new BrowsePath();
                pathToTranslate.StartingNode = startingNodeId;
                
                foreach (QualifiedName name in names)
                {
                    QualifiedName target = name;
                    
                    // Remapping happens only when a caller table is given and the index is above 0
                    // and inside that table. Index 0 and indexes outside the caller's table are
                    // sent unchanged.
                    if (namespaceUris != null && name.NamespaceIndex > 0 && name.NamespaceIndex < namespaceUris.Count)
                    {
                        string uri = namespaceUris[(int)name.NamespaceIndex];
                        
                        int index = NamespaceUris.IndexOf(uri);
                        
                        if (index != -1)
                        {
                            // The caller's index becomes the index of the same URI in
                            // NamespaceUris. For example, a name at caller index 2 whose URI sits
                            // at position 5 here is sent with index 5.
                            target = new QualifiedName(name.Name, (ushort)index);
                        }
                        else
                        {
                            // The caller's URI is absent from this session's NamespaceUris, so the
                            // name gets UInt16.MaxValue. Keeping the caller's index would send a
                            // number that, in the server's table, may stand for a different
                            // namespace.
                            target = new QualifiedName(name.Name, UInt16.MaxValue);
                        }
                    }

                    // Every step follows hierarchical references forward, including subtypes.
                    var element = new RelativePathElement()
                    {
                        ReferenceTypeId  = ReferenceTypeIds.HierarchicalReferences, 
                        IncludeSubtypes  = true, 
                        IsInverse        = false, 
                        TargetName       = target
                    };

                    pathToTranslate.RelativePath.Elements.Add(element);
                }

                pathsToTranslate.Add(pathToTranslate);
            }
            
            return BeginTranslateBrowsePath(pathsToTranslate, settings, callback, userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to translate the specified path.
        /// </summary>
        /// <param name="pathsToTranslate">The paths to translate.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        public IAsyncResult BeginTranslateBrowsePath(IList<BrowsePath> pathsToTranslate, RequestSettings settings, AsyncCallback callback, object userData)
        {
            // A null list is traced with a count of 0, before the null check throws.
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginTranslateBrowsePath(Count={0}, SessionId={1})",
                    (pathsToTranslate != null)?pathsToTranslate.Count:0,
                    SessionId);
            }

            try
            {                
                // The session state is checked before the null check, so a disconnected session is
                // reported even when the argument is also null.
                CheckSessionState(Session.State.Connected);

                // check for required parameters.
                if (pathsToTranslate == null)
                {
                    throw new ArgumentNullException("pathsToTranslate");
                }

                // This header is built only to take the TimeoutHint for the async result. Each
                // batch builds its own header when it is sent.
                RequestHeader requestHeader = GetRequestHeader(settings);

                // create the asynchronous result.
                TranslateBrowsePathAsyncResult ar = new TranslateBrowsePathAsyncResult(
                    callback,
                    userData,
                    (int)requestHeader.TimeoutHint);

                // save context information.
                ar.Session = this.m_session;
                // A null settings argument falls back to DefaultRequestSettings for batching and
                // for every batch header.
                ar.RequestSettings = (settings == null)?DefaultRequestSettings:settings;
                ar.PathsToTranslate = new BrowsePathCollection(pathsToTranslate);
                ar.CurrentPathsToTranslate = new BrowsePathCollection();
                ar.Results = new List<BrowsePathResult>();

                // start operation.
                BeginTranslateBrowsePath(ar);

                // return the asynchronous result.
                return ar;
            }
            finally
            {
                // The exit trace is written even when the call throws.
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginTranslateBrowsePath");
                }
            }
        }

        /// <summary>
        /// Ends an asynchronous operation to translate paths in the server address space.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        /// <returns>The full list of browse results.</returns>
        /// <exception cref="ArgumentNullException">If the result is null.</exception>
        /// <exception cref="ArgumentException">If the result did not come from the corresponding BeginTranslateBrowsePath call.</exception>
        /// <exception cref="StatusException">If the server could not process the request.</exception>
        public List<BrowsePathResult> EndTranslateBrowsePath(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndTranslateBrowsePath(SessionId={0})",
                    this.m_sessionId);
            }

            try
            {
                // This blocks until all batches finish. The result must come from
                // BeginTranslateBrowsePath, since the cast requires a
                // TranslateBrowsePathAsyncResult.
                AsyncResultBase.WaitForComplete(result);
                return ((TranslateBrowsePathAsyncResult)result).Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndTranslateBrowsePath");
                }
            }
        }
        #endregion
        #region BeginTranslateBrowsePath Implementation

        /// <summary>
        /// Sets up the async read.
        /// </summary>
        /// <param name="ar">The ar.</param>
        private void BeginTranslateBrowsePath(TranslateBrowsePathAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.BeginTranslateBrowsePath(SessionId={0})",
                    this.m_sessionId);
            }

            try
            {
                // set up the next batch.
                ar.CurrentPathsToTranslate.Clear();

                // Batches continue from CurrentIndex, which persists across callbacks. A
                // MaxOperationsPerRequest of 0 means no limit. For example, 250 paths with a limit
                // of 100 go out as items 0-99, 100-199 and 200-249, in three requests.
                for (int ii = ar.CurrentIndex; ii < ar.PathsToTranslate.Count; ii++)
                {
                    // The limit is checked before adding, so a batch never holds more than
                    // MaxOperationsPerRequest items.
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentPathsToTranslate.Count)
                    {
                        break;
                    }

                    ar.CurrentPathsToTranslate.Add(ar.PathsToTranslate[ii]);
                    ar.CurrentIndex++;
                }

                // Every batch gets a fresh request header instead of reusing the one from the
                // public Begin call.
                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    // The trace shows the first and last overall indexes covered by this batch.
                    TraceBase<TraceClientModuleInfo>.Data(
                        "-- Translate {0} nodes [{1} - {2}]",
                        ar.CurrentPathsToTranslate.Count,
                        ar.CurrentIndex - ar.CurrentPathsToTranslate.Count,
                        ar.CurrentIndex - 1);
                }

                // start the first read.
                ar.Session.BeginTranslateBrowsePathsToNodeIds(
                    requestHeader,
                    ar.CurrentPathsToTranslate,
                    OnTranslateBrowsePathComplete,
                    ar);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginTranslateBrowsePath");
                }
            }
        }

        /// <summary>
        /// Called when the operation completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnTranslateBrowsePathComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.OnTranslateBrowsePathComplete(SessionId={0})",
                    this.m_sessionId);
            }

            // get the context for the asynchronous operation.
            TranslateBrowsePathAsyncResult ar = (TranslateBrowsePathAsyncResult)result.AsyncState;

            try
            {
                // get the results.
                BrowsePathResultCollection results;
                DiagnosticInfoCollection diagnosticInfos;

                // Any exception from ending the request, such as a service fault, reaches the
                // catch below.
                ResponseHeader responseHeader = ar.Session.EndTranslateBrowsePathsToNodeIds(
                    result,
                    out results,
                    out diagnosticInfos);

                // check if session was reconnected.
                if (ar.Session != this.m_session)
                {
                    // The response came over a session that has since been replaced, so the whole
                    // operation fails with BadOperationAbandoned. No further batches are sent and
                    // results already collected are not returned.
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // validate the response.
                ClientBase.ValidateResponse(results, ar.CurrentPathsToTranslate);
                // If the response count does not match the batch, the validation throws and the
                // catch below faults the operation.
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentPathsToTranslate);

                // check for error.
                for (int ii = 0; ii < results.Count; ii++)
                {
                    if (results[ii].StatusCode != StatusCodes.Good)
                    {
                        // The index ii is relative to the current batch, which matches
                        // diagnosticInfos because they come from the same response. The status is
                        // replaced only when it is not Good.
                        results[ii].StatusCode = new StatusCode(results[ii].StatusCode, ii, diagnosticInfos, responseHeader.StringTable);
                    }

                    // Results are appended batch by batch in request order, so Results[i] belongs
                    // to PathsToTranslate[i]. The operation completes once the count reaches the
                    // total. An empty list still sends one request with no paths and then
                    // completes, since 0 >= 0.
                    ar.Results.Add(results[ii]);
                }

                // check if more reads required
                if (ar.Results.Count >= ar.PathsToTranslate.Count)
                {
                    // call back client and signal end of processing.
                    ar.OperationCompleted();
                }
                else
                {
                    // read the next batch.
                    BeginTranslateBrowsePath(ar);
                }
            }
            catch (Exception e)
            {
                // Any failure, including one thrown while starting the next batch, ends the whole
                // operation as a fault.
                ar.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnTranslateBrowsePathComplete");
                }
            }
        }

        #endregion

        #region Call Methods

        /// <summary>
        /// Calls a method defined on an object in the server address space.
        /// </summary>
        /// <param name="objectToCall">The object.</param>
        /// <param name="methodToCall">The method.</param>
        /// <returns>The call results.</returns>
        public List<Variant> Call(NodeId objectToCall, NodeId methodToCall)
        {
            List<StatusCode> inputArgumentErrors;
            List<Variant> outputArguments;

            // No input arguments are passed, so the request carries an empty argument list.
            StatusCode result = Call(objectToCall, methodToCall, null, null, out inputArgumentErrors, out outputArguments);

	        // Only Bad codes throw. With an Uncertain status the output arguments are still
	        // returned.
	        if (StatusCode.IsBad(result))
	        {
		        throw new StatusException(result);
	        }

	        return outputArguments;
        }

        /// <summary>
        /// Calls a method defined on an object in the server address space.
        /// </summary>
        /// <param name="objectToCall">The object.</param>
        /// <param name="methodToCall">The method.</param>
        /// <param name="inputArguments">The input arguments.</param>
        /// <param name="inputArgumentErrors">The input argument errors.</param>
        /// <param name="outputArguments">The output arguments.</param>
        /// <returns>The status code for the operation.</returns>        
        public StatusCode Call(NodeId objectToCall, NodeId methodToCall, List<Variant> inputArguments, out List<StatusCode> inputArgumentErrors, out List<Variant> outputArguments)
        {
            return Call(objectToCall, methodToCall, inputArguments, null, out inputArgumentErrors, out outputArguments);
        }
        
        /// <summary>
        /// Calls a method defined on an object in the server address space.
        /// </summary>
        /// <param name="objectToCall">The object.</param>
        /// <param name="methodToCall">The method.</param>
        /// <param name="inputArguments">The input arguments.</param>
        /// <param name="settings">The request setttings.</param>
        /// <param name="inputArgumentErrors">The input argument errors.</param>
        /// <param name="outputArguments">The output arguments.</param>
        /// <returns>The status code for the operation.</returns>      
        public StatusCode Call(NodeId objectToCall, NodeId methodToCall, List<Variant> inputArguments, RequestSettings settings, out List<StatusCode> inputArgumentErrors, out List<Variant> outputArguments)
        {
            // The request holds exactly one method, so results[0] is its only result.
            CallMethodRequestCollection methodsToCall = new CallMethodRequestCollection();
            
            // create the input data.
            CallMethodRequest methodToCallData = new CallMethodRequest();
            
            methodToCallData.ObjectId = objectToCall;
            methodToCallData.MethodId = methodToCall;

            // A null list becomes an empty collection, so the request always carries an argument
            // list.
            if (inputArguments != null)
            {
                methodToCallData.InputArguments = new VariantCollection(inputArguments);
            }
            else
            {
                methodToCallData.InputArguments = new VariantCollection();
            }

            methodsToCall.Add(methodToCallData);
            
            // make the call.
            IAsyncResult result = BeginCallList(methodsToCall, settings, null, null);
            List<CallMethodResult> results = EndCallList(result);

            // return the results.
            inputArgumentErrors = results[0].InputArgumentResults;
            outputArguments = results[0].OutputArguments;

            // A bad method status is returned, not thrown. Callers must check it before trusting
            // outputArguments.
            return results[0].StatusCode;
        }
        #endregion
        #region BeginCall Methods

        /// <summary>
        /// Begins an asynchronous operation to call a method on the server.
        /// </summary>
        /// <param name="objectToCall">The object.</param>
        /// <param name="methodToCall">The method.</param>
        /// <param name="inputArguments">The input arguments.</param>
        /// <param name="settings">The request settings.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        /// <exception cref="ArgumentNullException">If any of the arguments are null.</exception>
        /// <exception cref="StatusException">If the request could be be transmitted to the server.</exception>
        public IAsyncResult BeginCall(NodeId objectToCall, NodeId methodToCall, List<Variant> inputArguments, RequestSettings settings, AsyncCallback callback, object userData)
        {
            CallMethodRequestCollection methodsToCall = new CallMethodRequestCollection();
            
            // create the input data.
            CallMethodRequest methodToCallData = new CallMethodRequest();
            
            methodToCallData.ObjectId = objectToCall;
            methodToCallData.MethodId = methodToCall;

            if (inputArguments != null)
            {
                methodToCallData.InputArguments = new VariantCollection(inputArguments);
            }
            else
            {
                methodToCallData.InputArguments = new VariantCollection();
            }

            methodsToCall.Add(methodToCallData);

            // make the call.
            return BeginCallList(methodsToCall, settings, callback, userData);
        }

        /// <summary>
        /// Finishes an asynchronous operation to call a method on the server.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        /// <returns>The list of output arguments.</returns>
        /// <exception cref="ArgumentNullException">If the result is null.</exception>
        /// <exception cref="ArgumentException">If the result did not come from the corresponding BeginCall call.</exception>
        /// <exception cref="StatusException">If the server could not process the request.</exception>
        public List<Variant> EndCall(IAsyncResult result)
        {
            // The method status and argument errors are dropped here, and a bad status does not
            // throw.
            return EndCallList(result)[0].OutputArguments;
        }

        /// <summary>
        /// Finishes an asynchronous operation to call a method on the server.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        /// <param name="inputArgumentErrors">The input argument errors.</param>
        /// <param name="outputArguments">The list of output arguments.</param>
        /// <returns>The status code for the operation.</returns>
        /// <exception cref="ArgumentNullException">If the result is null.</exception>
        /// <exception cref="ArgumentException">If the result did not come from the corresponding BeginCall call.</exception>
        /// <exception cref="StatusException">If the server could not process the request.</exception>
        public StatusCode EndCall(IAsyncResult result, out List<StatusCode> inputArgumentErrors, out List<Variant> outputArguments)
        {
            // Unlike the single-output overload, this one hands back the method status so the
            // caller can tell failure from success.
            List<CallMethodResult> results = EndCallList(result);

            inputArgumentErrors = results[0].InputArgumentResults;
            outputArguments = results[0].OutputArguments;

            return results[0].StatusCode;
        }
        #endregion
        #region CallList Methods

        /// <summary>
        /// Calls the specified list of methods.
        /// </summary>
        /// <param name="methodsToCall">The methods to call.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>The list of call results.</returns>
        public List<CallMethodResult> CallList(IList<CallMethodRequest> methodsToCall, RequestSettings settings)
        {
            IAsyncResult result = BeginCallList(methodsToCall, settings, null, null);
            return EndCallList(result);
        }
        #endregion
        #region BeginCallList Methods

        /// <summary>
        /// Begins an asynchronous operation to call a list of methods on the server.
        /// </summary>
        /// <param name="methodsToCall">The methods to call.</param>
        /// <param name="settings">The request settings.</param>
        /// <param name="callback">The user callback to invoke when the operation completes.</param>
        /// <param name="userData">The user data to pass to the callback function.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        /// <exception cref="ArgumentNullException">If the methodsToCall are not specified.</exception>
        /// <exception cref="StatusException">If the request could be be transmitted to the server.</exception>
        public IAsyncResult BeginCallList(IList<CallMethodRequest> methodsToCall, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginCall(Count={0}, SessionId={1})",
                    (methodsToCall != null)?methodsToCall.Count:0,
                    this.m_sessionId);
            }

            try
            {                
                // The session state is checked before the arguments, so a disconnected session is
                // reported first.
                CheckSessionState(Session.State.Connected);

                // check for required parameters.
                if (methodsToCall == null)
                {
                    throw new ArgumentNullException("methodsToCall");
                }

                RequestHeader requestHeader = GetRequestHeader(settings);

                // create the asynchronous result.
                CallListAsyncResult ar = new CallListAsyncResult(
                    callback,
                    userData,
                    (int)requestHeader.TimeoutHint);

                // save context information.
                ar.Session = this.m_session;
                ar.RequestSettings = (settings == null)?DefaultRequestSettings:settings;
                // This holds the caller's list itself, and later batches read from it in
                // callbacks. The list must stay unchanged until the operation completes.
                ar.MethodsToCall = methodsToCall;
                ar.CurrentMethodsToCall = new CallMethodRequestCollection();
                ar.Results = new List<CallMethodResult>();

                // start operation.
                BeginCallList(ar);

                // return the asynchronous result.
                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginCall");
                }
            }
        }

        /// <summary>
        /// Ends an asynchronous operation to call methods in the server address space.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        /// <returns>The list of call results.</returns>
        /// <exception cref="ArgumentNullException">If the result is null.</exception>
        /// <exception cref="ArgumentException">If the result did not come from the corresponding BeginCall call.</exception>
        /// <exception cref="StatusException">If the server could not process the request.</exception>
        public List<CallMethodResult> EndCallList(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndCallList(SessionId={0})",
                    this.m_sessionId);
            }

            try
            {
                // This waits for every batch. The result must come from BeginCallList or
                // BeginCall.
                AsyncResultBase.WaitForComplete(result);
                return ((CallListAsyncResult)result).Results;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.EndCall");
                }
            }
        }
        #endregion

        #region BeginCall Implementation

        /// <summary>
        /// Sets up the async read.
        /// </summary>
        /// <param name="ar">The ar.</param>
        private void BeginCallList(CallListAsyncResult ar)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.BeginCallList(SessionId={0})",
                    this.m_sessionId);
            }

            try
            {
                // set up the next batch.
                ar.CurrentMethodsToCall.Clear();

                // This uses the same batching rule as translation: 0 means no limit, and
                // CurrentIndex carries over between batches.
                for (int ii = ar.CurrentIndex; ii < ar.MethodsToCall.Count; ii++)
                {
                    if (ar.RequestSettings.MaxOperationsPerRequest != 0 && ar.RequestSettings.MaxOperationsPerRequest <= ar.CurrentMethodsToCall.Count)
                    {
                        break;
                    }

                    ar.CurrentMethodsToCall.Add(ar.MethodsToCall[ii]);
                    ar.CurrentIndex++;
                }

                RequestHeader requestHeader = GetRequestHeader(ar.RequestSettings);

                if (TraceBase<TraceClientModuleInfo>.IncludeData)
                {
                    TraceBase<TraceClientModuleInfo>.Data(
                        "-- Call {0} methods [{1} - {2}]",
                        ar.CurrentMethodsToCall.Count,
                        ar.CurrentIndex - ar.CurrentMethodsToCall.Count,
                        ar.CurrentIndex - 1);
                }

                // start the first read.
                ar.Session.BeginCall(
                    requestHeader,
                    ar.CurrentMethodsToCall,
                    OnCallListComplete,
                    ar);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.BeginCallList");
                }
            }
        }

        /// <summary>
        /// Called when the operation completes.
        /// </summary>
        /// <param name="result">The result.</param>
        private void OnCallListComplete(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
            {
                TraceBase<TraceClientModuleInfo>.ProgramFlow(
                    "=> Session.OnCallListComplete(SessionId={0})",
                    this.m_sessionId);
            }

            // get the context for the asynchronous operation.
            CallListAsyncResult ar = (CallListAsyncResult)result.AsyncState;

            try
            {
                // get the results.
                CallMethodResultCollection results;
                DiagnosticInfoCollection diagnosticInfos;

                ResponseHeader responseHeader = ar.Session.EndCall(
                    result,
                    out results,
                    out diagnosticInfos);

                // check if session was reconnected.
                if (ar.Session != this.m_session)
                {
                    // The session was replaced while this batch was in flight, so the operation is
                    // abandoned. No more batches are started.
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // validate the response.
                ClientBase.ValidateResponse(results, ar.CurrentMethodsToCall);
                ClientBase.ValidateDiagnosticInfos(diagnosticInfos, ar.CurrentMethodsToCall);

                // check for error.
                for (int ii = 0; ii < results.Count; ii++)
                {
				    if (results[ii].StatusCode != StatusCodes.Good)
				    {
                        // The method-level status gets its diagnostic details using the
                        // batch-relative index and the response's string table.
                        results[ii].StatusCode = new StatusCode(
                            results[ii].StatusCode,
                            ii,
                            diagnosticInfos,
                            responseHeader.StringTable);

                        // Per-argument errors are decorated only when the method status is not
                        // Good, and only if the server returned an argument result list. Each
                        // argument uses its own index jj into InputArgumentDiagnosticInfos.
                        if (results[ii].InputArgumentResults != null)
                        {
                            for (int jj = 0; jj < results[ii].InputArgumentResults.Count; jj++)
                            {
						        if (results[ii].InputArgumentResults[jj] != StatusCodes.Good)
						        {
                                    results[ii].InputArgumentResults[jj] = new StatusCode(
                                        results[ii].InputArgumentResults[jj],
                                        jj,
                                        results[ii].InputArgumentDiagnosticInfos,
                                        responseHeader.StringTable);
						        }
                            }
                        }
				    }

                    // Results[i] corresponds to MethodsToCall[i] because batches are taken and
                    // answered in order.
                    ar.Results.Add(results[ii]);
                }

                // check if more reads required
                if (ar.Results.Count >= ar.MethodsToCall.Count)
                {
                    // call back client and signal end of processing.
                    ar.OperationCompleted();
                }
                else
                {
                    // read the next batch.
                    BeginCallList(ar);
                }
            }
            catch (Exception e)
            {
                // Failures while ending this batch or starting the next one fault the whole
                // operation.
                ar.Fault(e);
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeProgramFlow)
                {
                    TraceBase<TraceClientModuleInfo>.ProgramFlow("<= Session.OnCallListComplete");
                }
            }
        }

        #endregion

        #region HistoryRead Operations
        #region HistoryReadRaw Methods

        /// <summary>
        /// Reads the raw data for a set of nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">The details.</param>
        /// <returns>The results.</returns>
        public List<HistoryDataReadResult> HistoryReadRaw(IList<HistoryReadValueId> nodesToRead, ReadRawModifiedDetails details)
        {
            // Neither is passed but sent as Source.
            IAsyncResult result = BeginHistoryReadRaw(nodesToRead, details, TimestampsToReturn.Neither, null, null, null);
            return EndHistoryReadRaw(result);
        }

        /// <summary>
        /// Reads the raw data for a set of nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">The details.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>The results.</returns>
        public List<HistoryDataReadResult> HistoryReadRaw(IList<HistoryReadValueId> nodesToRead, ReadRawModifiedDetails details, TimestampsToReturn timestampsToReturn, RequestSettings settings)
        {
            IAsyncResult result = BeginHistoryReadRaw(nodesToRead, details, timestampsToReturn, settings, null, null);
            return EndHistoryReadRaw(result);
        }
        #endregion

        #region BeginHistoryReadRaw Methods

        /// <summary>
        /// Begins an asynchronous operation to read the raw data for a set of nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">The details.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        public IAsyncResult BeginHistoryReadRaw(IList<HistoryReadValueId> nodesToRead, ReadRawModifiedDetails details, AsyncCallback callback, object userData)
        {
            return BeginHistoryReadRaw(nodesToRead, details, TimestampsToReturn.Neither, null, callback, userData);
        }

        /// <summary>
        /// Begins an asynchronous operation to read the raw data for a set of nodes.
        /// </summary>
        /// <param name="nodesToRead">The nodes to read.</param>
        /// <param name="details">The details.</param>
        /// <param name="timestampsToReturn">The timestamps to return.</param>
        /// <param name="settings">The request settings.</param>
        /// <param name="callback">The method to call when the operation completes.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>An object which can be used to monitor the status of the operation.</returns>
        public IAsyncResult BeginHistoryReadRaw(IList<HistoryReadValueId> nodesToRead, ReadRawModifiedDetails details, TimestampsToReturn timestampsToReturn, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.BeginHistoryReadRaw(Count={0}, SessionId={1})",
                    (nodesToRead != null)?nodesToRead.Count:0,
                    this.m_sessionId);
            }
            
            try
            {  
                CheckSessionState(Session.State.Connected);

                // An empty list is rejected here with ArgumentNullException, unlike translation
                // and method calls, which accept empty lists.
                if (nodesToRead == null || nodesToRead.Count==0)
                {
                    throw new ArgumentNullException("nodesToRead");
                }

                if (details == null)
                {
                    throw new ArgumentNullException("details");
                }

                // Settings are resolved first because the timeout for this operation is taken from
                // OperationTimeout. The other Begin methods use the request header's TimeoutHint
                // instead.
                settings = (settings == null)?DefaultRequestSettings:settings;

                // create the asynchronous result.
                HistoryReadDataAsyncResult ar = new HistoryReadDataAsyncResult(
                    callback,
                    userData,
                    settings.OperationTimeout);

                // save context information.
                ar.Session = this.m_session;
                ar.RequestSettings = settings;
                ar.Details = details;
                // Neither is never sent for a raw read; it becomes Source. This is also the case
                // for the overloads that pass Neither by default.
                ar.TimestampsToReturn = (timestampsToReturn == TimestampsToReturn.Neither)?TimestampsToReturn.Source:timestampsToReturn;
                // false asks the server to keep continuation points rather than release them.
                ar.ReleaseContinuationPoints = false;
                // This holds the caller's list, so it must not be changed while the read is
                // running.
                ar.NodesToRead = nodesToRead;
                ar.CurrentNodesToRead = new HistoryReadValueIdCollection();
                ar.Results = new List<HistoryDataReadResult>();
                    
                // start operation.
                BeginHistoryReadData(ar);

                // return the asynchronous result.
                return ar;
            }
            finally
            {
                if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceClientModuleInfo>.InterfaceCall("<= Session.BeginHistoryReadRaw");
                }
            }
        }

        /// <summary>
        /// Ends an asynchronous operation to raw data for a set of nodes.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        /// <returns>The results.</returns>
        public List<HistoryDataReadResult> EndHistoryReadRaw(IAsyncResult result)
        {
            if (TraceBase<TraceClientModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceClientModuleInfo>.InterfaceCall(
                    "=> Session.EndHistoryReadRaw(SessionId={0})",
                    this.m_sessionId);
            }

            try
            {
                // This waits for the whole read. The result must come from BeginHistoryReadRaw.
                AsyncResultBase.WaitForComplete(result);
                return ((HistoryReadDataAsyncResult)result).Results;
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
        #endregion        
        #endregion     
    }
    #endregion
}
