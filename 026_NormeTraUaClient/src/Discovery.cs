using System;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using Math=System.Math;
using TraceBase = NormeTra.UaBase.TraceBase<NormeTra.UaClient.TraceClientModuleInfo>;

namespace NormeTra.UaClient
{    
	/// <summary>
	/// Provides access to a discovery server for the purpose of obtaining information about an OPC UA Network.
	/// </summary>
	public class Discovery : IDisposable
	{
        #region Constructors
        /// <summary>
        /// Creates a new discovery client.
        /// </summary>
        public Discovery()
        {
            // start application in default mode. 
            Application = ApplicationInstanceBase.Default;

            // The shared default application is started on first use. If it is already running,
            // for example from another Discovery instance, it is reused as is.
            if (!Application.IsStarted)
            {
                Application.Start();
            }

            Initialize();
        }

        /// <summary>
        /// Creates a new discovery client using the specified application.
        /// </summary>
        /// <param name="application">The application.</param>
        public Discovery(ApplicationInstanceBase application)
        {
            // sets global classes
            Application = application;

            // start application in default mode.
            if (Application == null)
            {
                // A null application falls back to the shared default instance, the same as the
                // parameterless constructor.
                Application = ApplicationInstanceBase.Default;
            }

            if (!Application.IsStarted)
            {
                Application.Start();
            }
            // Initialize reads Application.ThreadPool and the configuration, so it must run after
            // Application is set and started.
            Initialize();
        }

        private void Initialize()
        {
            // Defaults are in milliseconds. The secure channel allows 120000 and each request
            // 30000, so the default request timeout stays below the cap applied in
            // GetRequestHeader.
            SecureChannelTimeout = 120000;
            DefaultRequestSettings = new RequestSettings();
            DefaultRequestSettings.DiagnosticsMasks = DiagnosticsMasks.ServiceAll;
            DefaultRequestSettings.OperationTimeout = 30000;            
            DefaultRequestSettings.RequestId = 0;

            // A pool supplied by the application is shared and used as is. A pool is created here
            // only when the application has none, and Dispose releases only that case.
            m_threadPool = Application.ThreadPool;

            if (m_threadPool == null)
            {
                uint minThreadCount = 10;
                uint maxRequestCount = 100;

                ThreadPoolSettings settings = Application.GetConfigurationExtension<ThreadPoolSettings>();

                if (settings != null)
                {
                    // A configured 0 means "not set" and keeps the default. Non-zero values are
                    // raised to at least 10 threads and 100 queued requests. For example,
                    // MinThreadCount 4 becomes 10 and 25 stays 25; MaxRequestCount 50 becomes 100.
                    minThreadCount = (settings.MinThreadCount != 0) ? Math.Max(settings.MinThreadCount, 10) : minThreadCount;
                    maxRequestCount = (settings.MaxRequestCount != 0) ? Math.Max(settings.MaxRequestCount, 100) : maxRequestCount;
                }

                // must ensure enough room in the queue.
                maxRequestCount = Math.Max(maxRequestCount, (uint)10);

                m_threadPool = new ApplicationThreadPool((int)minThreadCount, (int)maxRequestCount);
                m_threadPool.PoolName = Application.ApplicationName;
            }
        }

        private ApplicationThreadPool m_threadPool;
        #endregion

        #region IDisposeable
        /// <summary>
		/// The application configuration.
		/// </summary>
		public ApplicationInstanceBase Application { get; private set; }

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An overrideable version of the Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            //clean up managed resources.
            if (disposing)
            {
                // only dispose threadpool if it was created in constructor.
                if (Application.ThreadPool == null && m_threadPool != null)
                {
                    // This is skipped when the application supplies a pool, since that pool is the
                    // application's to release. Clearing the field keeps a second Dispose from
                    // disposing the pool again.
                    m_threadPool.Dispose();
                    m_threadPool = null;
                }
            }            
        }
        #endregion

        #region Public Members
        /// <summary>
        /// The default timeout to use when invoking requests on a server.
        /// </summary>
        public RequestSettings DefaultRequestSettings { get; set; }

        /// <summary>
        /// Gets or sets the secure channel timeout..
        /// </summary>
        /// <value>
        /// The secure channel timeout.
        /// </value>
        public int SecureChannelTimeout { get; set; }
        #endregion

        #region FindServers Functions
        /// <summary>
        /// Get the list of servers from the discovery server
        /// with default request settings
        /// && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <returns> A list of servers</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ApplicationDescription> FindServers(string discoveryUrl)
        {
            // Blocks inside EndFindServers until the call completes, faults or reaches its timeout
            // hint.
            IAsyncResult result = BeginFindServers(discoveryUrl, null, null, null, null, null, null);
            return EndFindServers(result);
        }

        /// <summary>
        /// Get the list of servers from the discovery server
        /// with specified request settings && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="applicationUris">The application uris.</param>
        /// <param name="settings">The settings.</param>
        /// <returns> A list of servers</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ApplicationDescription> FindServers(
            string discoveryUrl,
            List<string> localeIds,
            List<string> applicationUris,
            RequestSettings settings)
        {
            IAsyncResult result = BeginFindServers(discoveryUrl, null, localeIds, applicationUris, settings, null, null);
            return EndFindServers(result);
        }

        /// <summary>
        /// Get the list of servers from the discovery server using the passed
        /// request settings && Discovery.DefaultRequestSettings.AuditEntryId.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="transportProfileUri">The transport profile Uri.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="applicationUris">The application uris.</param>
        /// <param name="settings">The settings.</param>
        /// <returns> A list of servers</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ApplicationDescription> FindServers(
            string discoveryUrl,
            string transportProfileUri,
            List<string> localeIds,
            List<string> applicationUris,
            RequestSettings settings)
        {
            IAsyncResult result = BeginFindServers(discoveryUrl, transportProfileUri, localeIds, applicationUris, settings, null, null);
            return EndFindServers(result);
        }

        #region	Async BeginFindServers
        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="applicationUris">The application uris.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginFindServers( 
            string discoveryUrl, 
            List<string> localeIds, 
            List<string> applicationUris, 
            RequestSettings settings, 
            AsyncCallback callback, 
            object userData)
        {
            return BeginFindServers(discoveryUrl, null, localeIds, applicationUris, settings, callback, userData);
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="transportProfileUri">The transport profile Uri.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="applicationUris">The application uris.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginFindServers( 
            string discoveryUrl,
            string transportProfileUri, 
            List<string> localeIds, 
            List<string> applicationUris, 
            RequestSettings settings, 
            AsyncCallback callback, 
            object userData)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.BeginFindServers(DiscoveryUrl={0})", discoveryUrl);

            try
            {
                // This check runs before any client is created, so an invalid URL throws
                // ArgumentException without opening a connection. It must also precede the new
                // Uri(discoveryUrl) call further down. The finally block still traces the exit
                // when this throws.
                if (!Uri.IsWellFormedUriString(discoveryUrl, UriKind.Absolute))
                {
                    throw new ArgumentException("URL does not appear to be valid.", "discoveryUrl");
                }

                RequestHeader request = GetRequestHeader(settings);

                // The client connects to the derived discovery URL, which may have "/discovery"
                // appended. The request below still carries the caller's discoveryUrl string
                // unchanged.
                var client = DiscoveryClient.Create(Application, GetEndpointConfiguration(settings), GetDiscoveryUrlFromUrl(new Uri(discoveryUrl), transportProfileUri), transportProfileUri, m_threadPool);
                // The async result's timeout is the already capped TimeoutHint, cast back to int.
                // With the default settings that is 30000 ms.
                var result = new FindServersAsyncResult(callback, userData, (int)request.TimeoutHint)
                {
                    Client = client,
                    RequestSettings = settings==null?DefaultRequestSettings:settings,
                };
               
                // Null filter lists are sent as empty collections, never as null. Completion
                // arrives in OnFindServersComplete, which gets the async result back through
                // AsyncState.
                result.Client.BeginFindServers(
                    request,
                    discoveryUrl,
                    localeIds != null?new StringCollection(localeIds):new StringCollection(),
                    applicationUris != null?new StringCollection(applicationUris):new StringCollection(),
                    OnFindServersComplete,
                    result);
                return result;
            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.BeginFindServers");

            }
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server with default
        /// request settings && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginFindServers(string discoveryUrl, AsyncCallback callback, object userData)
        {
            return BeginFindServers(discoveryUrl, null, null, null, null, callback, userData);
        }
        #endregion

        #region	Async EndFindServers
        /// <summary>
        /// Finishes an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>Returns a list of OPC UA servers</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ApplicationDescription> EndFindServers(IAsyncResult result)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.EndFindServers()");

            try
            {
                // The cast below requires result to come from a BeginFindServers call of this
                // class. Any other IAsyncResult throws InvalidCastException.
                try
                {
                    AsyncResultBase.WaitForComplete(result);
                }
                catch
                {
                    FindServersAsyncResult failed = result as FindServersAsyncResult;
                    if (failed != null && failed.Client != null) failed.Client.Dispose();
                    throw;
                }

                using (FindServersAsyncResult result2 = (FindServersAsyncResult)result)
                {
                    // Close connection to server after use and have a
                    // shorter timeout time for closing than the default.
                    result2.Client.DefaultOperationTimeout = 2000;
                    // Each Begin/End pair owns its own DiscoveryClient, and it is closed and
                    // disposed here once the call has completed.
                    result2.Client.Close();
                    result2.Client.Dispose();

                    // Results is read before the using block disposes result2.
                    return result2.Results;
                }
            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.EndFindServers");
            }
        }
        #endregion

        #region Private Methods, Data, etc.
        /// <summary>
        /// Carries the per-call client from Begin through the completion callback to End, where the
        /// client is closed.
        /// </summary>
        private class FindServersAsyncResult : AsyncResultBase
        {
            public FindServersAsyncResult(AsyncCallback callback, object userData, int timeout) : base(callback, userData, timeout)
            {
            }

            public DiscoveryClient Client {get;set;}
            public RequestSettings RequestSettings { get; set; }
            public List<ApplicationDescription> Results { get; set; }
        }

        /// <summary>
        /// Handles a completion event for an IO operation.
        /// </summary>
        private void OnFindServersComplete(IAsyncResult result)
        {
            if (TraceBase.IncludeProgramFlow)
                TraceBase.ProgramFlow("=> Discovery.OnFindServersComplete()");

            FindServersAsyncResult async = (FindServersAsyncResult)result.AsyncState;

            try
            {
                ApplicationDescriptionCollection servers = null;
                async.Client.EndFindServers(result, out servers);

                // Results are stored before OperationCompleted, so anything released by the
                // completion already sees them.
                async.Results = servers;
                async.OperationCompleted();
            }
            catch (Exception e)
            {
                // Any exception, including one from EndFindServers, is recorded on the async
                // result instead of escaping from the completion callback.
                async.Fault(e);
            }
            finally
            {
                if (TraceBase.IncludeProgramFlow)
                    TraceBase.ProgramFlow("<= Discovery.OnFindServersComplete");

            }
        }
        #endregion
        #endregion

        #region GetEndpoints Functions
        /// <summary>
        /// Gets the endpoints at a discovery server
        /// with default request settings
        /// && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <returns>A list of endpoints</returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<EndpointDescription> GetEndpoints(string discoveryUrl)
        {
            // Blocks inside EndGetEndpoints until the call completes or faults.
            IAsyncResult result = BeginGetEndpoints(discoveryUrl, null, null, null, null, null, null);
            return EndGetEndpoints(result);
        }

        /// <summary>
        /// Gets the endpoints at a discovery server
        /// with specified request settings && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="profileUris">The profile uris which are of interest.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>A list of endpoints</returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<EndpointDescription> GetEndpoints(
            string discoveryUrl,
            List<string> localeIds,
            List<string> profileUris,
            RequestSettings settings)
        {
            IAsyncResult result = BeginGetEndpoints(discoveryUrl, null, localeIds, profileUris, settings, null, null);
            return EndGetEndpoints(result);
        }

        /// <summary>
        /// Gets the endpoints at a discovery server
        /// with specified request settings && Discovery.DefaultRequestSettings.AuditEntryId.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="transportProfileUri">The transport profile Uri.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="profileUris">The profile uris which are of interest.</param>
        /// <param name="settings">The request settings.</param>
        /// <returns>A list of endpoints</returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<EndpointDescription> GetEndpoints(
            string discoveryUrl,
            string transportProfileUri,
            List<string> localeIds,
            List<string> profileUris,
            RequestSettings settings)
        {
            IAsyncResult result = BeginGetEndpoints(discoveryUrl, transportProfileUri, localeIds, profileUris, settings, null, null);
            return EndGetEndpoints(result);
        }

        #region Async Get Endpoints
        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginGetEndpoints(string discoveryUrl, List<string> localeIds,
            List<string> profileUris, RequestSettings settings, AsyncCallback callback, object userData)
        {
            return BeginGetEndpoints(discoveryUrl, null, localeIds, profileUris, settings, callback, userData);
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="transportProfileUri">The transport profile Uri.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="profileUris">The profile uris which are of interest.</param>
        /// <param name="settings">The request settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginGetEndpoints(string discoveryUrl, string transportProfileUri, List<string> localeIds,
            List<string> profileUris, RequestSettings settings, AsyncCallback callback, object userData)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.BeginGetEndpoints(DiscoveryUrl={0})", discoveryUrl);

            try
            {
                if (!Uri.IsWellFormedUriString(discoveryUrl, UriKind.Absolute))
                {
                    throw new ArgumentException("URL does not appear to be valid.", "discoveryUrl");
                }

                RequestHeader request = GetRequestHeader(settings);

                var discoveryUrl2 = GetDiscoveryUrlFromUrl(new Uri(discoveryUrl), transportProfileUri);

                var client = DiscoveryClient.Create(
                    Application,
                    GetEndpointConfiguration(settings),
                    discoveryUrl2,
                    transportProfileUri,
                    m_threadPool);

                // DiscoveryUrl holds the derived URL, not the caller's string.
                // EndGetMostSecureEndpoint compares each endpoint's scheme and port against it.
                var result = new GetEndpointsAsyncResult(callback, userData, (int)request.TimeoutHint)
                {
                    Client = client,
                    DiscoveryUrl = discoveryUrl2,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                };

                // Null locale and profile lists are sent as empty collections. The request names
                // the caller's original discoveryUrl, not the derived one.
                result.Client.BeginGetEndpoints(
                    request,
                    discoveryUrl,
                    localeIds != null ? new StringCollection(localeIds) : new StringCollection(),
                    profileUris != null ? new StringCollection(profileUris) : new StringCollection(),
                    OnGetEndpointsComplete,
                    result);
                return result;
            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.BeginGetEndpoints");
            }
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server with default
        /// request settings && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginGetEndpoints(string discoveryUrl, AsyncCallback callback, object userData)
        {
            return BeginGetEndpoints(discoveryUrl, null, null, null, null, callback, userData);
        }
        #endregion

        #region Async EndGetEndpoints
        /// <summary>
        /// Finishes an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>Returns a list of OPC UA servers</returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<EndpointDescription> EndGetEndpoints(IAsyncResult result)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.EndGetEndpoints()");

            try
            {
                // The cast below requires result to come from BeginGetEndpoints or
                // BeginGetMostSecureEndpoint of this class.
                try
                {
                    AsyncResultBase.WaitForComplete(result);
                }
                catch
                {
                    GetEndpointsAsyncResult failed = result as GetEndpointsAsyncResult;
                    if (failed != null && failed.Client != null) failed.Client.Dispose();
                    throw;
                }

                GetEndpointsAsyncResult result2 = (GetEndpointsAsyncResult)result;
                // Close connection to server after use and have a
                // shorter timeout time for closing than the default.
                result2.Client.DefaultOperationTimeout = 2000;
                // The per-call client is closed and disposed once the call has completed.
                result2.Client.Close();
                result2.Client.Dispose();
                return result2.Results;

            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.EndGetEndpoints");
            }
        }
        #endregion

        #region Private Methods, Data, etc.
        /// <summary>
        /// Also keeps the derived discovery URL so endpoint selection can compare scheme and port
        /// after the call finishes.
        /// </summary>
        private class GetEndpointsAsyncResult : AsyncResultBase
        {
            public GetEndpointsAsyncResult(AsyncCallback callback, object userData, int timeout)
                :
                base(callback, userData, timeout)
            {
            }

            public DiscoveryClient Client { get; set; }
            public RequestSettings RequestSettings { get; set; }
            public Uri DiscoveryUrl { get; set; }
            public List<EndpointDescription> Results { get; set; }
        }

        /// <summary>
        /// Handles a completion event for an IO operation.
        /// </summary>
        private void OnGetEndpointsComplete(IAsyncResult result)
        {
            if (TraceBase.IncludeProgramFlow)
                TraceBase.ProgramFlow("=> Discovery.OnGetEndpointsComplete()");

            GetEndpointsAsyncResult async = (GetEndpointsAsyncResult)result.AsyncState;

            try
            {                
                EndpointDescriptionCollection results = null;
                async.Client.EndGetEndpoints(result, out results);

                if (TraceBase.IncludeData)
                    TraceBase.Data("Discovery.OnGetEndpointsComplete");

                // A null results collection throws here, and the exception is reported through
                // Fault below. Each endpoint's TransportProfileUri is normalized in place before
                // the list is stored for the caller.
                foreach (EndpointDescription endpoint in results)
                {
                    endpoint.TransportProfileUri = TransportProfiles.NormalizeUri(endpoint.TransportProfileUri);

                    // The data block is opened and closed for every endpoint even when IncludeData
                    // is off. Only the individual Data lines are gated.
                    TraceBlock traceBlock = TraceBase.StartDataBlock();
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "-- Endpoint {");
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "--    EndpointUrl={0}", endpoint.EndpointUrl);
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "--    SecurityLevel={0}", endpoint.SecurityLevel);
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "--    SecurityMode={0}", endpoint.SecurityMode);
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "--    SecurityPolicyUri={0}", endpoint.SecurityPolicyUri);
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "--    TransportProfileUri={0}", endpoint.TransportProfileUri);
                    if (TraceBase.IncludeData)
                        TraceBase.Data(traceBlock, "-- } Endpoint");
                    TraceBase.EndDataBlock(traceBlock);
                }

                // Results are stored before OperationCompleted, so anything released by the
                // completion already sees the normalized list.
                async.Results = results;
                async.OperationCompleted();
            }
            catch (Exception e)
            {
                // Any exception, including a null results collection, is recorded on the async
                // result instead of escaping from the callback.
                async.Fault(e);
            }
            finally
            {
                if (TraceBase.IncludeProgramFlow)
                    TraceBase.ProgramFlow("<= Discovery.OnGetEndpointsComplete");

            }
        }
        #endregion
        #endregion

        #region FindServersOnNetwork Functions
        /// <summary>
        /// Returns the servers which have been registered with the LDS-ME.
        ///
        /// The servers returned may include non-UA servers or servers which have not UANodeSets.
        /// Therefore it may be necessary to call GetEndpoints to fetch the UANodeSet WSDL from a specific server.
        /// UA Servers implementing LDS-ME must simply return the same set of records which are returned to queries to the 
        /// System Discovery Service Set.
        ///
        /// The last1started the count of results from last request is returned to allow
        /// the client to restart a query if the server is restarted.
        /// with default request settings
        /// && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <returns> A list of servers on the network</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ServerOnNetwork> FindServersOnNetwork(string discoveryUrl)
        {
            DateTime lastCounterResetTime;
            // Starting record 0 includes every record id. The reset time reported by the server is
            // discarded in this overload.
            IAsyncResult result = BeginFindServersOnNetwork(discoveryUrl, null, 0, 0, null, null, null, null);
            return EndFindServersOnNetwork(result, out lastCounterResetTime);
        }

        /// <summary>
        /// Returns the servers which have been registered with the LDS-ME.
        ///
        /// The servers returned may include non-UA servers or servers which have not UANodeSets.
        /// Therefore it may be necessary to call GetEndpoints to fetch the UANodeSet WSDL from a specific server.
        /// UA Servers implementing LDS-ME must simply return the same set of records which are returned to queries to the 
        /// System Discovery Service Set.
        ///
        /// The last1started the count of results from last request is returned to allow
        /// the client to restart a query if the server is restarted.
        /// with specified request settings && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="startingRecordId">Only records with an identifier greater than or equal to specifed value are returned.</param>
        /// <param name="maxRecordsToReturn">The maximum number of records to return in the response.</param>
        /// <param name="serverCapabilityFilter">A list of server capability filters. Only records with matching server capabilities are returned.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="lastCounterResetTime"></param>
        /// <returns> A list of servers on the network</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ServerOnNetwork> FindServersOnNetwork(
            string discoveryUrl,
            uint startingRecordId,
            uint maxRecordsToReturn,
            IList<string> serverCapabilityFilter,
            RequestSettings settings,
            out DateTime lastCounterResetTime)
        {
            IAsyncResult result = BeginFindServersOnNetwork(discoveryUrl, null,
                startingRecordId, maxRecordsToReturn, serverCapabilityFilter, settings, null, null);
            return EndFindServersOnNetwork(result, out lastCounterResetTime);
        }

        /// <summary>
        /// Returns the servers which have been registered with the LDS-ME.
        ///
        /// The servers returned may include non-UA servers or servers which have not UANodeSets.
        /// Therefore it may be necessary to call GetEndpoints to fetch the UANodeSet WSDL from a specific server.
        /// UA Servers implementing LDS-ME must simply return the same set of records which are returned to queries to the 
        /// System Discovery Service Set.
        ///
        /// The last1started the count of results from last request is returned to allow
        /// the client to restart a query if the server is restarted.
        /// with specified request settings && Discovery.DefaultRequestSettings.AuditEntryId.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="transportProfileUri">The transport profile Uri.</param>
        /// <param name="startingRecordId">Only records with an identifier greater than or equal to specifed value are returned.</param>
        /// <param name="maxRecordsToReturn">The maximum number of records to return in the response.</param>
        /// <param name="serverCapabilityFilter">A list of server capability filters. Only records with matching server capabilities are returned.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="lastCounterResetTime"></param>
        /// <returns> A list of servers on the network</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ServerOnNetwork> FindServersOnNetwork(
            string discoveryUrl,
            string transportProfileUri,
            uint startingRecordId,
            uint maxRecordsToReturn,
            IList<string> serverCapabilityFilter,
            RequestSettings settings,
            out DateTime lastCounterResetTime)
        {
            IAsyncResult result = BeginFindServersOnNetwork(discoveryUrl, transportProfileUri,
                startingRecordId, maxRecordsToReturn, serverCapabilityFilter, settings, null, null);
            return EndFindServersOnNetwork(result, out lastCounterResetTime);
        }

        #region Async FindServersOnNetwork
        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="startingRecordId">Only records with an identifier greater than or equal to specifed value are returned.</param>
        /// <param name="maxRecordsToReturn">The maximum number of records to return in the response.</param>
        /// <param name="serverCapabilityFilter">A list of server capability filters. Only records with matching server capabilities are returned.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginFindServersOnNetwork(
            string discoveryUrl,
            uint startingRecordId,
            uint maxRecordsToReturn,
            IList<string> serverCapabilityFilter,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            return BeginFindServersOnNetwork(discoveryUrl, null, startingRecordId, maxRecordsToReturn, serverCapabilityFilter, settings, callback, userData);
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="transportProfileUri">The transport profile Uri.</param>
        /// <param name="startingRecordId">Only records with an identifier greater than or equal to specifed value are returned.</param>
        /// <param name="maxRecordsToReturn">The maximum number of records to return in the response.</param>
        /// <param name="serverCapabilityFilter">A list of server capability filters. Only records with matching server capabilities are returned.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginFindServersOnNetwork(
            string discoveryUrl,
            string transportProfileUri,
            uint startingRecordId,
            uint maxRecordsToReturn,
            IList<string> serverCapabilityFilter,
            RequestSettings settings,
            AsyncCallback callback,
            object userData)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.BeginFindServersOnNetwork(DiscoveryUrl={0})", discoveryUrl);

            try
            {
                if (!Uri.IsWellFormedUriString(discoveryUrl, UriKind.Absolute))
                {
                    throw new ArgumentException("URL does not appear to be valid.", "discoveryUrl");
                }

                RequestHeader request = GetRequestHeader(settings);

                var client = DiscoveryClient.Create(Application, GetEndpointConfiguration(settings),
                    GetDiscoveryUrlFromUrl(new Uri(discoveryUrl), transportProfileUri),
                    transportProfileUri, m_threadPool);
                var result = new FindServersOnNetworkAsyncResult(callback, userData, (int)request.TimeoutHint)
                {
                    Client = client,
                    RequestSettings = settings == null ? DefaultRequestSettings : settings,
                };
                // A null capability filter is sent as an empty collection.
                result.Client.BeginFindServersOnNetwork(
                    request,
                    startingRecordId,
                    maxRecordsToReturn,
                    serverCapabilityFilter != null ? new StringCollection(serverCapabilityFilter) : new StringCollection(),
                    OnFindServersOnNetworkComplete,
                    result);
                return result;
            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.BeginFindServersOnNetwork");
            }
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server with default
        /// request settings && Discovery.DefaultRequestSettings.AuditEntryId and default transport profile.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginFindServersOnNetwork(string discoveryUrl, AsyncCallback callback, object userData)
        {
            return BeginFindServersOnNetwork(discoveryUrl, null, 0, 0, null, null, callback, userData);
        }
        #endregion

        #region Async EndFindServersOnNetwork
        /// <summary>
        /// Finishes an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="lastCounterResetTime">The last reset time.</param>
        /// <returns>Returns a list of OPC UA servers on the network</returns>
		/// <exception cref="ServiceResultException">If there are any communications errors.</exception>
		/// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public List<ServerOnNetwork> EndFindServersOnNetwork(IAsyncResult result, out DateTime lastCounterResetTime)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.EndFindServersOnNetwork()");

            try
            {
                // The cast below requires result to come from BeginFindServersOnNetwork of this
                // class.
                try
                {
                    AsyncResultBase.WaitForComplete(result);
                }
                catch
                {
                    FindServersOnNetworkAsyncResult failed = result as FindServersOnNetworkAsyncResult;
                    if (failed != null && failed.Client != null) failed.Client.Dispose();
                    throw;
                }

                FindServersOnNetworkAsyncResult result2 = (FindServersOnNetworkAsyncResult)result;
                // Close connection to server after use and have a
                // shorter timeout time for closing than the default.
                result2.Client.DefaultOperationTimeout = 2000;
                result2.Client.Close();
                result2.Client.Dispose();

                // The reset time is passed through as the server reported it. A caller paging with
                // startingRecordId can watch it change to tell that the server restarted and the
                // query has to start over.
                lastCounterResetTime = result2.LastCounterResetTime;
                return result2.Results;
            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.EndFindServersOnNetwork");
            }
        }
        #endregion

        #region Private Methods, Data, etc.
        /// <summary>
        /// Carries the client, the server's reset time and the records from Begin through the
        /// callback to End.
        /// </summary>
        private class FindServersOnNetworkAsyncResult : AsyncResultBase
        {
            public FindServersOnNetworkAsyncResult(AsyncCallback callback, object userData, int timeout)
                :
                base(callback, userData, timeout)
            {
            }

            public DiscoveryClient Client { get; set; }
            public RequestSettings RequestSettings { get; set; }
            public DateTime LastCounterResetTime { get; set; }
            public List<ServerOnNetwork> Results { get; set; }
        }

        /// <summary>
        /// Handles a completion event for an IO operation.
        /// </summary>
        private void OnFindServersOnNetworkComplete(IAsyncResult result)
        {
            if (TraceBase.IncludeProgramFlow)
                TraceBase.ProgramFlow("=> Discovery.OnFindServersOnNetworkComplete()");

            FindServersOnNetworkAsyncResult async = (FindServersOnNetworkAsyncResult)result.AsyncState;

            try
            {
                DateTime lastCounterResetTime;
                ServerOnNetworkCollection servers = null;
                async.Client.EndFindServersOnNetwork(result, out lastCounterResetTime, out servers);

                // Both outputs are stored before OperationCompleted, so the End method reads a
                // consistent pair.
                async.LastCounterResetTime = lastCounterResetTime;
                async.Results = servers;
                async.OperationCompleted();
            }
            catch (Exception e)
            {
                // Any exception from the client's End call is recorded on the async result rather
                // than leaving the callback.
                async.Fault(e);
            }
            finally
            {
                if (TraceBase.IncludeProgramFlow)
                    TraceBase.ProgramFlow("<= Discovery.OnFindServersOnNetworkComplete");

            }
        }
        #endregion
        #endregion

        #region GetMostSecureEnpoint Functions

        /// <summary>
        /// Selects a URL which matches the discovery URL used when the endpoint was found.
        /// Selects the first valid endpoint with the highest SecurityLevel.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <returns></returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public EndpointDescription GetMostSecureEndpoint(string discoveryUrl)
        {
            // Blocks until the endpoints arrive, then applies the most-secure selection to them.
            IAsyncResult result = BeginGetMostSecureEndpoint(discoveryUrl, null, null);
            return EndGetMostSecureEndpoint(result);
        }

        /// <summary>
        /// Starts an asynchronous call to the discovery server.
        /// </summary>
        /// <param name="discoveryUrl">The discovery URL.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public IAsyncResult BeginGetMostSecureEndpoint(string discoveryUrl, AsyncCallback callback, object userData)
        {
            // Uses the caller's URL with default locales, profiles, request settings and transport
            // profile.
            return (GetEndpointsAsyncResult)BeginGetEndpoints(discoveryUrl, null, null, null, callback, userData);
        }

        /// <summary>
        /// Finishes an asynchronous call to the discovery server.
        /// Selects the first valid endpoint with the highest SecurityLevel.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="ServiceResultException">If there are any communications errors.</exception>
        /// <exception cref="UnauthorizedAccessException">If the server denies access.</exception>
        public EndpointDescription EndGetMostSecureEndpoint(IAsyncResult result)
        {
            if (TraceBase.IncludeInterfaceCall)
                TraceBase.InterfaceCall("=> Discovery.GetMostSecureEndpoint()");

            // The cast happens before EndGetEndpoints so DiscoveryUrl can still be read
            // afterwards. result must come from BeginGetMostSecureEndpoint or BeginGetEndpoints,
            // otherwise this throws InvalidCastException.
            GetEndpointsAsyncResult result2 = (GetEndpointsAsyncResult)result;

            try
            {
                List<EndpointDescription> endpoints = EndGetEndpoints(result);
                // useSecurity is true, so a None endpoint is chosen only through the
                // first-endpoint fallback. The result is null only when the server returned no
                // endpoints.
                return SelectEndpoint(Application, result2.DiscoveryUrl, true, null, endpoints);
            }
            finally
            {
                if (TraceBase.IncludeInterfaceCall)
                    TraceBase.InterfaceCall("<= Discovery.GetMostSecureEndpoint");
            }
        }
        #endregion

        #region SelectEndpoint functions
        /// <summary>
        /// Returns the valid endpoint with the highest SecurityLevel among those sharing the
        /// discovery URL's scheme and port. Returns null only when the list is empty.
        /// </summary>
        internal static EndpointDescription SelectEndpoint(
            ApplicationInstanceBase application,
            Uri discoveryUrl,
            bool useSecurity, 
            string transportProfileUri, 
            List<EndpointDescription> endpoints)
        {
            EndpointDescription foundEndpoint = null;

            TraceBase<TraceStackModuleInfo>.Info("Selecting URL for DiscoveryUrl={0}/UseSecurity={1}/transportProfileUri={2}", discoveryUrl, useSecurity, transportProfileUri);

            // Filters run in this order: known security mode, certificate supports the policy,
            // absolute URL, crypto provider can be created, same scheme and port as discoveryUrl,
            // and security mode matching useSecurity. A null endpoints list throws when Count is
            // read.
            for (int ii = 0; ii < endpoints.Count; ii++)
            {
                EndpointDescription endpoint = endpoints[ii];

                bool valid = false;
                switch (endpoint.SecurityMode)
                {
                    case MessageSecurityMode.Sign:
                    case MessageSecurityMode.SignAndEncrypt:
                    case MessageSecurityMode.None:
                    {
                        valid = true;
                        break;
                    }
                }

                if (!valid)
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring invalid endpoint returned from server with SecurityMode={0}", endpoint.SecurityMode);
                    continue;
                }

                // check if endpoint supports the policy specified by the server config.
                valid = SecurityUtils.DoesCertificateSupportSecurityPolicy(application.ApplicationCertificate, endpoint.SecurityPolicyUri);

                if (!valid)
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring invalid endpoint returned from server with SecurityPolicyUri={0}", endpoint.SecurityPolicyUri);
                    continue;
                }

                if (!Uri.IsWellFormedUriString(endpoint.EndpointUrl, UriKind.Absolute))
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring invalid endpoint returned from server with EndpointUrl={0}", endpoint.EndpointUrl);
                    continue;
                }

                try
                {
                    // The provider is created only as a probe, and its return value is not kept.
                    // Any exception means this application cannot handle the SecurityPolicyUri, so
                    // the endpoint is skipped.
                    application.SecurityProvider.CreateCryptoProvider(
                        new CryptoProviderSettings()
                        {
                            SecurityProfileUri = endpoint.SecurityPolicyUri,
                        });
                }
                catch (Exception)
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring endpoint with unsupported SecurityPolicyUri={0}", endpoint.SecurityPolicyUri);
                    continue;
                }

                // The well-formed check above has already skipped strings that are not absolute
                // URLs. Only scheme and port are compared, so host and path may differ. A
                // discovery URL with "/discovery" appended still matches, because appending a path
                // changes neither scheme nor port.
                Uri endpointUrl = new Uri(endpoint.EndpointUrl);

                // ensure the port and URL scheme passed and returned match.
                if (endpointUrl.Scheme != discoveryUrl.Scheme || endpointUrl.Port != discoveryUrl.Port)
                {
                    continue;
                }

                // skip URL that do not match the security flag.
                if (useSecurity)
                {
                    // With useSecurity set, an endpoint with SecurityMode None never wins here. It
                    // can still be returned through the first-endpoint fallback below the loop.
                    if (endpoint.SecurityMode == MessageSecurityMode.None)
                    {
                        continue;
                    }
                }
                else
                {
                    if (endpoint.SecurityMode != MessageSecurityMode.None)
                    {
                        continue;
                    }
                }

                // The first survivor seeds the choice, and later ones replace it only on a
                // strictly higher SecurityLevel. Ties therefore go to the earliest endpoint in
                // server order: for levels 3, 5, 5 the first endpoint with level 5 wins.
                if (foundEndpoint == null)
                {
                    foundEndpoint = endpoint;
                }

                if (endpoint.SecurityLevel > foundEndpoint.SecurityLevel)
                {
                    foundEndpoint = endpoint;
                }
            }
            

            // re-connecting to a non-discovery endpoint - just return a default.
            if (foundEndpoint == null && endpoints.Count > 0)
            {
                // Fallback when no endpoint passed every filter: the first endpoint of the list is
                // returned unchanged, even if it failed the security mode, certificate, crypto,
                // scheme, port or useSecurity checks above. An empty list skips this, and the
                // method returns null.
                foundEndpoint = endpoints[0];

                TraceBase<TraceStackModuleInfo>.Error("No match for DiscoveryUrl. Choosing default EndpointUrl={0}", foundEndpoint.EndpointUrl);
            }
            if (foundEndpoint != null)
            {
                // Normalization is applied in place to the chosen element, so the caller's list
                // entry changes as well. The fallback endpoint is normalized too.
                foundEndpoint.TransportProfileUri = TransportProfiles.NormalizeUri(foundEndpoint.TransportProfileUri);
            }
            return foundEndpoint;
        }

        /// <summary>
        /// Selects a URL which matches the discovery URL used when the endpoint was found.
        /// </summary>
        internal static EndpointDescription SelectEndpoint(
            ApplicationInstanceBase application,
            EndpointDescription endpointTemplate,
            List<EndpointDescription> endpoints)
        {
            TraceBase<TraceStackModuleInfo>.Info("Selecting URL for DiscoveryUrl={0}/SecurityProfileUri={1}/transportProfileUri={2}", endpointTemplate.EndpointUrl, endpointTemplate.SecurityPolicyUri, endpointTemplate.TransportProfileUri);

            // Unlike the other overload, the first matching endpoint wins with no SecurityLevel
            // ranking. There is no fallback: null is returned when nothing matches, including for
            // an empty list.
            for (int ii = 0; ii < endpoints.Count; ii++)
            {
                EndpointDescription endpoint = endpoints[ii];

                bool valid = false;
                switch (endpoint.SecurityMode)
                {
                    case MessageSecurityMode.Sign:
                    case MessageSecurityMode.SignAndEncrypt:
                    case MessageSecurityMode.None:
                        {
                            valid = true;
                            break;
                        }
                }

                if (!valid)
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring invalid endpoint returned from server with SecurityMode={0}", endpoint.SecurityMode);
                    continue;
                }

                // Mode and policy must equal the template's exactly. The policy test is an
                // ordinary string equality, so any difference in spelling or case counts as a
                // mismatch. These cheap checks skip non-matching candidates before the certificate
                // and crypto checks run.
                if (endpoint.SecurityMode != endpointTemplate.SecurityMode)
                {
                    continue;
                }

                if (endpoint.SecurityPolicyUri != endpointTemplate.SecurityPolicyUri)
                {
                    continue;
                }

                // check if endpoint supports the policy specified by the server config.
                valid = SecurityUtils.DoesCertificateSupportSecurityPolicy(application.ApplicationCertificate, endpoint.SecurityPolicyUri);

                if (!valid)
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring invalid endpoint returned from server with SecurityPolicyUri={0}", endpoint.SecurityPolicyUri);
                    continue;
                }

                if (!Uri.IsWellFormedUriString(endpoint.EndpointUrl, UriKind.Absolute))
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring invalid endpoint returned from server with EndpointUrl={0}", endpoint.EndpointUrl);
                    continue;
                }

                try
                {
                    application.SecurityProvider.CreateCryptoProvider(
                        new CryptoProviderSettings()
                        {
                            SecurityProfileUri = endpoint.SecurityPolicyUri,
                        });
                }
                catch (Exception)
                {
                    TraceBase<TraceStackModuleInfo>.Warning("Ignoring endpoint with unsupported SecurityPolicyUri={0}", endpoint.SecurityPolicyUri);
                    continue;
                }

                // endpointTemplate.EndpointUrl must be an absolute URI. Otherwise this parse
                // throws as soon as any candidate gets this far, instead of the method returning
                // null.
                Uri endpointUrlTemplate = new Uri(endpointTemplate.EndpointUrl);
                Uri endpointUrl = new Uri(endpoint.EndpointUrl);
                
                if(endpointUrl.Scheme != endpointUrlTemplate.Scheme || endpointUrl.Port != endpointUrlTemplate.Port)
                {
                    continue;
                }
                // Only the returned endpoint is normalized, in place in the caller's list.
                endpoint.TransportProfileUri = TransportProfiles.NormalizeUri(endpoint.TransportProfileUri);
                return endpoint;
            }

            return  null;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// The configuration's OperationTimeout is SecureChannelTimeout, read at call time.
        /// Changing that property therefore affects only calls started afterwards.
        /// </summary>
        private EndpointConfiguration GetEndpointConfiguration(RequestSettings settings)
        {
            // create new configuration from application configuration.
            EndpointConfiguration configuration =
                new EndpointConfiguration(Application.DefaultEndpointConfiguration);

            // use secure channel timeout.
            configuration.OperationTimeout = SecureChannelTimeout;

            // The same SecureChannelTimeout value also caps each request's TimeoutHint in
            // GetRequestHeader.
            return configuration;
        }
        
        private Uri GetDiscoveryUrlFromUrl(Uri endpointUrl, string transportProfileUri)
        { 
            // use default discoveryUrl transport profle.
             if (!(string.IsNullOrEmpty(transportProfileUri) || 
                 transportProfileUri == "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml" ||
                 transportProfileUri == "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary"))
            {        
                // Any other transport profile uses the URL exactly as given, with no suffix.
                return endpointUrl;
            }

            UriBuilder builder = new UriBuilder(endpointUrl);

            string scheme = builder.Scheme;

            switch (scheme)
            {                
                case "http":
                case "net.pipe":
                case "net.tcp":
                    { 
                        // A URL that already ends in "/discovery" is left alone, so passing a
                        // derived URL through again does not append it twice.
                        if (!endpointUrl.PathAndQuery.EndsWith("/discovery"))
                        {
                            // This avoids a double slash: a root path "/" gets "discovery" added
                            // directly, while "/ua" gets "/discovery".
                            if (!endpointUrl.PathAndQuery.EndsWith("/"))
                            {
                                builder.Path += "/";
                            }

                            builder.Path += "discovery";
                        }
                        break;
                    }                   
            }
 
            // For schemes outside the list, this is the same URL rebuilt through UriBuilder.
            return builder.Uri;
        }

        private RequestHeader GetRequestHeader(RequestSettings settings)
        {
            // Null settings fall back to DefaultRequestSettings as it is at call time, so
            // replacing that property affects later calls.
            if (settings == null)
            {
                settings = DefaultRequestSettings;
            }

            RequestHeader header = new RequestHeader();

            header.Timestamp = DateTime.UtcNow;
            header.ReturnDiagnostics = (uint)settings.DiagnosticsMasks;
            // The int timeout is cast to uint. A negative OperationTimeout wraps to a value above
            // 2147483647, which the cap below then reduces to SecureChannelTimeout.
            header.TimeoutHint = (uint)settings.OperationTimeout;

            // cannot timeout longer than secure channel.
            if (header.TimeoutHint > SecureChannelTimeout)
            {
                // Example with defaults: a 30000 ms OperationTimeout stays 30000. A 300000 ms
                // setting becomes 120000, the SecureChannelTimeout.
                header.TimeoutHint = (uint)SecureChannelTimeout;
            }

            return header;
        }
        #endregion
    }
}
