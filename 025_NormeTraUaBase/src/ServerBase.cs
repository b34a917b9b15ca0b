using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Resources;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>Manages the provider for the server.</summary>
    public class ServerBase : IServerBase, IDisposable
    {
        #region Constructors, Destructor, Initialization

        /// <summary>Initializes the object.</summary>
        public ServerBase()
        {
            // The server reports BadServerHalted until Start completes successfully, which sets it
            // to Good.
            m_serverError = new StatusCode(StatusCodes.BadServerHalted);
            m_listeners = new List<ITransportListener>();

            // The license is loaded before any configuration exists, so only the server-SDK flag
            // is checked at this point. The ProductUri check waits for Start.
            FindSdkLicense();

            m_endpoint = new SessionEndpoint(this);
        }

        /// <summary>Frees any unmanaged resources.</summary>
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
            if (disposing)
            {
                if (m_listeners != null)
                {
                    for (int ii = 0; ii < m_listeners.Count; ii++)
                    {
                        m_listeners[ii].Dispose();
                    }

                    m_listeners.Clear();
                }

                // The field is cleared before disposal so later calls to Dispose do not dispose
                // the same pool twice.
                ApplicationThreadPool threadPool = m_threadPool;
                m_threadPool = null;

                if (threadPool != null)
                {
                    // A thread pool supplied by the application instance is shared and is left for
                    // its owner to dispose. Only a pool that InitializeRequestQueue created itself
                    // is disposed here.
                    if (this.Application == null || threadPool != this.Application.ThreadPool)
                    {
                        threadPool.Dispose();
                    }
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The server's application configuration.
        /// </summary>
        public ApplicationInstanceBase Application
        {
            get { return m_application; }
        }

        /// <summary>
        /// The context to use when serializing/deserializing messages.
        /// </summary>
        public MessageContext MessageContext
        {
            get { return m_messageContext; }
        }

        /// <summary>
        /// The pool of threads used to process requests.
        /// </summary>
        public ApplicationThreadPool ThreadPool
        {
            get { return m_threadPool; }
        }

        /// <summary>
        /// The fatal error that caused the server to stop.
        /// </summary>
        public StatusCode ServerError
        {
            get { return m_serverError; }
        }

        /// <summary>Schedules an incoming request.</summary>
        /// <param name="request">The request.</param>
        public void ScheduleIncomingRequest(IEndpointIncomingRequest request)
        {
            // force the license file to be reloaded if the first request is a create session request.
            if (request.Request is CreateSessionRequest)
            {
                // Reloading the license here lets a license installed while the process is running
                // take effect on the next session. It can also throw ApplicationLicenseException
                // if the license found does not cover the server side or this ProductUri.
                FindSdkLicense();
            }

            // The trial window is enforced whenever there is no license, the license is a trial
            // one, or it has a real expiry date that is already past. An ExpiryDate of
            // DateTime.MinValue counts as "no expiry", so such a license never trips the expiry
            // branch.
            if (m_license == null || m_license.IsTrial || ((m_license.ExpiryDate != DateTime.MinValue) && (m_license.ExpiryDate < DateTime.UtcNow)))
            {
                using (Process currentProcess = Process.GetCurrentProcess())
                {
                    DateTime startTime = currentProcess.StartTime;
                    // Process.StartTime is reported in local time. It is converted here so the
                    // comparison with DateTime.UtcNow is not skewed by the machine's UTC offset.
                    startTime = startTime.ToUniversalTime();
                    // Requests are accepted for 60 minutes after the process started, not after
                    // the server started. For example, a process started at 10:00 UTC is refused
                    // from just after 11:00 UTC onward. Restarting the server object without
                    // restarting the process does not restart the window.
                    if (startTime.AddMinutes(60).CompareTo(DateTime.UtcNow) < 0)
                    {
                        string info = "Time trial has ended ";
                        if (m_license == null)
                        {
                            info += "(No license found).";
                        }
                        else if (m_license.IsTrial)
                        {
                            info += "(Trial license added).";
                        }
                        else
                        {
                            info += " (License expired).";
                        }

                        // The exception propagates to the caller of ScheduleIncomingRequest. The
                        // request is not queued, and the message says which of the three license
                        // conditions applied.
                        throw new ApplicationLicenseException(info);
                    }
                }
            }

            try
            {
                // The secure channel context is thread-scoped. It is set only around the dispatch
                // call and always cleared in the finally block, so a later request on this thread
                // never sees a stale channel.
                SecureChannelContext.Current = request.SecureChannelContext;

                DispatchRequest(request);
            }
            finally
            {
                SecureChannelContext.Current = null;
            }
        }

        #endregion

        #region License Check
        /// <summary>
        /// Returns the Product license (if any) associated with the application.
        /// </summary>
        /// <returns>A reference to the license if found, otherwise null.</returns>
        public ApplicationLicense GetProductLicense()
        {
            return ApplicationLicenseManager.FindLicense("<SDK_LICENSE_CERTIFICATE>");
        }
        #endregion

        #region Public Methods

        /// <summary>Initializes the service with a configuration file.</summary>
        /// <param name="application">The application.</param>
        public virtual void Start(ApplicationInstanceBase application)
        {
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> ServerBase.Start");
            }

            try
            {
                if (application == null)
                {
                    throw new ArgumentNullException(nameof(application));
                }

                if (application.Endpoints == null || application.Endpoints.Count == 0)
                {
                    throw new ArgumentException("Server configuration does not have any endpoints defined.", nameof(application));
                }

                m_application = application;
                m_messageContext = application.GetServerMessageContext();

                // The request queue must exist before InitializeServices opens listeners, because
                // incoming messages are dispatched into m_threadPool straight away.
                InitializeRequestQueue(application);

                // The license is reloaded after m_application is set, so the ProductUri
                // restriction now applies. A mismatch aborts Start before any listener opens.
                FindSdkLicense();

                OnServerStarting(application);

                InitializeServices(application);

                StartApplication(application);

                // This is reached only if every preceding step succeeded. Any exception leaves
                // ServerError at its previous value.
                m_serverError = StatusCodes.Good;
            }
            finally
            {
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= ServerBase.Start");
                }
            }
        }

        /// <summary>
        /// Stops the listener
        /// </summary>
        public virtual void Stop()
        {
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> ServerBase.Stop");
            }

            try
            {
                // A failure in OnServerStopping is recorded in ServerError but does not stop the
                // listeners from being closed.
                try
                {
                    OnServerStopping();
                }
                catch (Exception e)
                {
                    m_serverError = new StatusCode(e);
                }

                var listeners = m_listeners;

                if (listeners != null)
                {
                    for (int ii = 0; ii < listeners.Count; ii++)
                    {
                        // Each listener is closed inside its own try block, so one failing
                        // listener does not leave the rest open.
                        try
                        {
                            listeners[ii].Close();
                            listeners[ii].Dispose();
                        }
                        catch (Exception e)
                        {
                            TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error closing a listener. {0}", listeners[ii].GetType().FullName);
                        }
                    }

                    listeners.Clear();
                }
            }
            finally
            {
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= ServerBase.Stop");
                }
            }
        }
        #endregion

        #region Virtual Methods

        /// <summary>
        /// Initializes the service.
        /// </summary>
        protected void InitializeRequestQueue(ApplicationInstanceBase configuration)
        {
            // use the thread pool created by the application instance if possible.
            if (configuration.ThreadPool != null)
            {
                m_threadPool = configuration.ThreadPool;
                return;
            }

            uint minThreads = 10;
            uint maxRequests = 65536;

            ThreadPoolSettings settings = configuration.ApplicationSettings == null
                ? null
                : configuration.ApplicationSettings.ThreadPoolSettings;

            if (settings != null)
            {
                // A configured minimum thread count below 10 is raised to 10, and 0 means use the
                // default of 10. For example, 4 becomes 10 and 25 stays 25.
                minThreads = (settings.MinThreadCount != 0)
                    ? Math.Max(settings.MinThreadCount, 10)
                    : minThreads;

                // A configured request limit below 128 is raised to 128, and 0 means use the
                // default of 65536. For example, 50 becomes 128.
                maxRequests = (settings.MaxRequestCount != 0)
                    ? Math.Max(settings.MaxRequestCount, 128)
                    : maxRequests;
            }

            // Calling Start again replaces the previous privately created pool, so that pool is
            // disposed first.
            if (m_threadPool != null)
            {
                m_threadPool.Dispose();
            }

            // The uint values are cast to int. A setting above int.MaxValue would wrap to a
            // negative value.
            m_threadPool = new ApplicationThreadPool((int)minThreads, (int)maxRequests);
            m_threadPool.PoolName = configuration.ApplicationName;
        }

        /// <summary>
        /// Run work item in thread pool thread.
        /// </summary>
        public void RunInThreadPool(ThreadPoolEventHandler callback, object request)
        {
            // This throws if called before Start or after Dispose, because the pool is null at
            // those times.
            m_threadPool.Queue(request, callback);
        }

        /// <summary>
        /// The service to use when opening secure channels.
        /// </summary>
        public ISecurityProvider SecurityProvider
        {
            get { return m_application.SecurityProvider; }
        }

        /// <summary>
        /// Returns the transport listeners.
        /// </summary>
        protected IEnumerable<ITransportListener> TransportListeners
        {
            get { return m_listeners; }
        }

        /// <summary>
        /// Finds an endpoint with no security.
        /// </summary>
        private EndpointDescription FindNoneEndpoint(ITransportListenerMessage message)
        {
            if (message.SecurityMode != MessageSecurityMode.None)
            {
                throw new ArgumentException("message.SecurityMode != MessageSecurityMode.None");
            }

            EndpointDescription endpoint = null;

            // The first endpoint that matches on mode None, security policy and transport profile
            // wins. Order in Application.Endpoints decides ties.
            foreach (EndpointDescription ep in this.Application.Endpoints)
            {
                if (MessageSecurityMode.None == ep.SecurityMode)
                {
                    if (message.SecurityProfileUri == ep.SecurityPolicyUri)
                    {
                        if (message.TransportProfileUri == ep.TransportProfileUri)
                        {
                            endpoint = ep;
                            break;
                        }
                    }
                }
            }

            return endpoint;
        }

        /// <summary>
        /// Handles incoming messages from a transport listener.
        /// </summary>
        private void Listener_MessageReceived(object sender, TransportMessageEventArgs e)
        {
            ITransportListenerMessage message = e.Message;

            try
            {
                // determine if no security if being used - may not be valid with all listeners.
                if (message.SecurityMode == MessageSecurityMode.None)
                {
                    EndpointDescription endpoint = FindNoneEndpoint(message);

                    // verify there is an endpoint that supports no security.
                    if (endpoint == null)
                    {
                        // none security is used for the initial GetEndpoints and FindServers requests
                        // so pick an arbitrary endpoint. The endpoint returned is unused in these cases
                        if (e.Message.Request.TypeId == DataTypeIds.FindServersRequest
                            || e.Message.Request.TypeId == DataTypeIds.GetEndpointsRequest)
                        {
                            // Discovery requests arrive before the client knows the endpoints, so
                            // they are allowed even when no endpoint permits security None.
                            // Endpoints[0] exists because Start rejects a configuration with no
                            // endpoints.
                            endpoint = this.Application.Endpoints[0];
                        }
                    }

                    if (endpoint == null)
                    {
                        // ignore request - wrong security.
                        TraceBase<TraceStackModuleInfo>.Warning("Ignoring messages because no endpoint found. EndpointUrl={0}", message.EndpointUrl);
                        throw new StatusException(StatusCodes.BadNotSupported, "Request cannot be processed on this channel.");
                    }
                }

                // update the context for the current request.
                SecureChannelContext secureChannelContext = new SecureChannelContext(
                    message.SecureChannelId,
                    message.EndpointDescription,
                    message.LocalCertificate,
                    message.RemoteCertificate,
                    message.Encoding);

                // tag the thread with the context.
                SecureChannelContext.Current = secureChannelContext;

                // create a wrapper for the transport level request.
                IEndpointIncomingRequest wrapper = new IncomingRequest(
                    m_endpoint,
                    secureChannelContext,
                    message);

                // force the license file to be reloaded if the first request is a create session request.
                if (459u.Equals(message.Request.TypeId.Identifier))
                {
                    FindSdkLicense();
                }

                // This repeats the same trial-window rule as ScheduleIncomingRequest for messages
                // arriving directly from a transport listener. Here the exception is turned into a
                // service fault by the catch block below, instead of propagating.
                if (m_license == null || m_license.IsTrial || ((m_license.ExpiryDate != DateTime.MinValue) && (m_license.ExpiryDate < DateTime.UtcNow)))
                {
                    using (Process currentProcess = Process.GetCurrentProcess())
                    {
                        DateTime startTime = currentProcess.StartTime;
                        startTime = startTime.ToUniversalTime();
                        if (startTime.AddMinutes(60).CompareTo(DateTime.UtcNow) < 0)
                        {
                            throw new ApplicationLicenseException("Time trial has ended.");
                        }
                    }
                }

                // process the request.
                DispatchRequest(wrapper);
            }
            catch (Exception e2)
            {
                // Every failure on this path, whether wrong security, an expired trial or a
                // license error, is answered to the client as a ServiceFault. Nothing is rethrown
                // into the listener.
                ServiceFault fault = EndpointBase.CreateFault(message.Request, e2);

                // ensures any channel level tokens are revoked.
                message.ProcessingComplete(fault);
            }
        }

        /// <summary>
        /// Finds a license for the uaSdkCS that match the specified product URI.
        /// </summary>
        private void FindSdkLicense()
        {
            // load the license.
            m_license = ApplicationLicenseManager.FindLicense("<SDK_LICENSE_CERTIFICATE>");
            // A license that exists but is not enabled for the server SDK is fatal, and the
            // exception reaches the constructor, Start or the request path that triggered the
            // reload. A missing license only starts the trial window and does not throw.
            if (m_license != null && !m_license.ServerSDK)
            {
                throw new ApplicationLicenseException("License is not enabled for server side SDK.");
            }

            // if (the license is restricted wrt the product URI of the caller.
            if (m_license != null && !String.IsNullOrEmpty(m_license.ProductUriServer) && this.Application != null)
            {
                if (m_license.ProductUriServer != this.Application.ProductUri)
                {
                    throw new ApplicationLicenseException("License is restricted to the Product URI '" + m_license.ProductUriServer + "'.");
                }
            }
        }

        /// <summary>
        /// Schedules a work item to process the request.
        /// </summary>
        protected virtual void DispatchRequest(IEndpointIncomingRequest request)
        {
            m_threadPool.Queue(request, OnProcessRequest);
        }

        /// <summary>
        /// Called when a request work item comes due.
        /// <param name="request">The incoming request.</param>
        /// <param name="error">The error that prematurely terminated the wait for the request.</param>
        /// </summary>
        private void OnProcessRequest(object request, StatusCode error)
        {
            try
            {
                IEndpointIncomingRequest incomingRequest = request as IEndpointIncomingRequest;

                // abort request if an error occurred.
                if (StatusCode.IsBad(error))
                {
                    incomingRequest.OperationCompleted(null, StatusCodes.BadTooManyOperations);
                    return;
                }

                ProcessRequest(incomingRequest);
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error processing incoming request.");
            }
        }

        /// <summary>
        /// Processes the request.
        /// </summary>
        protected virtual void ProcessRequest(IEndpointIncomingRequest request)
        {
            // call the service.
            request.CallSynchronously();
        }

        /// <summary>
        /// Creates an instance of the by server.
        /// </summary>
        protected ITransportListener CreateListener(
            ApplicationInstanceBase application
            )
        {
            // map the endpoints to host/port number combinations.
            Dictionary<Uri, EndpointDescriptionCollection> addresses = new Dictionary<Uri, EndpointDescriptionCollection>();

            foreach (EndpointDescription endpoint in application.Endpoints)
            {
                UriBuilder uri = new UriBuilder(endpoint.EndpointUrl);
                // The query string is dropped so that endpoints differing only in their query
                // share one listener address.
                uri.Query = null;

                // check for network interface override.
                NormeTra.UaSchema.EndpointConfiguration configuration = endpoint.UserData as NormeTra.UaSchema.EndpointConfiguration;

                if (configuration != null && configuration.NetworkInterface != null)
                {
                    if (!String.IsNullOrEmpty(configuration.NetworkInterface))
                    {
                        // A NetworkInterface override replaces the host in the listen address
                        // only. An empty string is treated as no override.
                        uri.Host = configuration.NetworkInterface;
                    }
                }

                EndpointDescriptionCollection descriptions = null;

                // Endpoints are grouped by address so each distinct host and port gets exactly one
                // listener carrying all of its endpoint descriptions.
                if (!addresses.TryGetValue(uri.Uri, out descriptions))
                {
                    addresses[uri.Uri] = descriptions = new EndpointDescriptionCollection();
                }

                descriptions.Add(endpoint);
            }

            // check if there is nothing to do.
            if (addresses.Count == 0)
            {
                return null;
            }

            // open standard UA TCP listeners.
            foreach (KeyValuePair<Uri, EndpointDescriptionCollection> entry in addresses)
            {
                StatusCode error = StatusCodes.Good;

                EndpointDescriptionCollection endpoints = entry.Value;

                try
                {
                    // create the message context.
                    MessageContext context = new MessageContext(application.DefaultEndpointConfiguration);
                    context.NamespaceUris = this.MessageContext.NamespaceUris;
                    context.ServerUris.Add(application.ApplicationUri);
                    context.Factory = EncodeableFactory.GlobalFactory;

                    // determine transport profile.
                    string transportProfileUri = endpoints[0].TransportProfileUri;

                    // create an implementation of the transport.
                    ITransportListener listener = new UaTcpTransportListener();

                    // get the protocol factory.
                    IProtocolFactory protocolFactory = application.ProtocolFactory;

                    // create settings for exactly what one listener needs.
                    TransportListenerSettings settings = new TransportListenerSettings
                    {
                        ProtocolFactory = protocolFactory,
                        ProtocolSettings = protocolFactory.CreateListenerSettings(application, transportProfileUri, entry.Key),
                        SecurityProvider = application.SecurityProvider,
                        CertificateValidator = application.CertificateValidator,
                        Descriptions = entry.Value,
                        Configuration = (EndpointConfiguration)application.DefaultEndpointConfiguration.Clone(),
                        DisableIncludeChains = false,
                        MessageContext = context
                    };

                    // Get a certificate for each endpoint.
                    bool first = true;

                    HashSet<string> certificateList = new HashSet<string>();
                    List<ICertificate> serverCertificates = new List<ICertificate>();

                    foreach (EndpointDescription description in endpoints)
                    {
                        NormeTra.UaSchema.EndpointConfiguration configuration = description.UserData as NormeTra.UaSchema.EndpointConfiguration;

                        // get certificate specific to an endpoint (not always the same as the default certificate).
                        ICertificate certificate = application.ApplicationCertificate;

                        if (configuration != null && configuration.Certificate != null)
                        {
                            certificate = configuration.Certificate;
                        }

                        // Certificates are de-duplicated by thumbprint. Endpoints that share a
                        // certificate add it to the listener only once.
                        if (certificate != null && !certificateList.Contains(certificate.Thumbprint))
                        {
                            certificateList.Add(certificate.Thumbprint);
                            serverCertificates.Add(certificate);
                        }

                        // first endpoint determines the these transport settings.
                        if (first)
                        {
                            if (configuration != null)
                            {
                                settings.DisableIncludeChains = configuration.DisableIncludeChains;

                                if (configuration.CertificateValidator != null)
                                {
                                    settings.CertificateValidator = configuration.CertificateValidator;
                                }

                                // Zero or a negative value keeps the default channel count cloned
                                // from DefaultEndpointConfiguration.
                                if (configuration.MaxSecureChannelCount > 0)
                                {
                                    settings.Configuration.MaxChannelCount = (int)configuration.MaxSecureChannelCount;
                                }
                            }

                            first = false;
                        }

                        // check that issuers are available.
                        byte[] certificateBlob = description.ServerCertificate;

                        if (certificateBlob != null && certificate != null)
                        {
                            // Issuers are loaded from the endpoint's certificate blob only for a
                            // CA-signed certificate that has no issuers yet. Self-signed
                            // certificates need no chain.
                            if (!certificate.IsSelfSigned
                                && certificate.Issuers.Count == 0)
                            {
                                if (configuration == null || !configuration.DisableIncludeChains)
                                {
                                    // search the blob data.
                                    ICertificate[] certificates = SecurityUtils.LoadCertificateChain(certificateBlob);

                                    if (certificates != null)
                                    {
                                        // Add certificates to the issuer list. 
                                        foreach (ICertificate entry2 in certificates)
                                        {
                                            certificate.Issuers.Add(entry2);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    settings.ServerCertificates = serverCertificates;

                    // The handler is attached before Open so no message that arrives right after
                    // opening is missed.
                    listener.MessageReceived += Listener_MessageReceived;
                    listener.Open(
                        entry.Key,
                        settings);

                    m_listeners.Add(listener);
                }
                catch (Exception e)
                {
                    error = new StatusCode(e);
                }

                // update status code for all applicable endpoints.
                foreach (EndpointDescription endpoint in endpoints)
                {
                    application.SetEndpointStatus(endpoint, error);
                }
            }

            return null;
        }

        /// <summary>
        /// Validates the request.
        /// </summary>
        protected virtual void ValidateRequest(RequestHeader requestHeader)
        {
            if (requestHeader == null)
            {
                throw new StatusException(StatusCodes.BadRequestHeaderInvalid);
            }
        }

        /// <summary>
        /// Creates a response header using the specified error code.
        /// Is called when a fault occurs processing the request.
        /// </summary>
        protected virtual ResponseHeader CreateResponse(
            RequestHeader    requestHeader,
            uint statusCode)
        {
            if (StatusCode.IsBad(statusCode))
            {
                throw new StatusException(statusCode);
            }

            ResponseHeader responseHeader = new ResponseHeader()
            {
                Timestamp = DateTime.UtcNow,
                RequestHandle = requestHeader.RequestHandle
            };

            return responseHeader;
        }

        /// <summary>
        /// Loads the specified configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        protected virtual void OnUpdateConfiguration(ApplicationInstanceBase configuration)
        {
        }

        /// <summary>
        /// Loads the specified configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        protected virtual void OnServerStarting(
            ApplicationInstanceBase configuration)
        {
        }

        /// <summary>
        /// Initializes the by server.
        /// </summary>
        /// <remarks>
        /// The derived class must create the instance of the connection server.
        /// </remarks>
        /// <returns>A list of errors initializing the endpoints.</returns>
        protected virtual List<StatusCode> InitializeServices(
            ApplicationInstanceBase application)
        {
            List<StatusCode> errors = new List<StatusCode>();

            ITransportListener listener = CreateListener(application);

            if (listener != null)
            {
                m_listeners.Add(listener);
            }

            return errors;
        }

        /// <summary>
        /// Called after the application has started.
        /// </summary>
        /// <param name="configuration"></param>
        protected virtual void StartApplication(ApplicationInstanceBase configuration)
        {
        }

        /// <summary>
        /// Called before the application is stopped.
        /// </summary>
        protected virtual void OnServerStopping()
        {
        }
        #endregion

        protected string NormalizeHostname(string hostname)
        {
            string localHostName = Dns.GetHostName();

            // test if the url refers to the this machine (special case for localhost).
            if (SecurityUtils.AreDomainsEqual(hostname, "localhost"))
            {
                return localHostName.ToUpper();
            }

            // test for loopback address.
            IPAddress ipAddress = null;

            if (IPAddress.TryParse(hostname, out ipAddress))
            {
                if (IPAddress.IsLoopback(ipAddress))
                {
                    return localHostName.ToUpper();
                }

                IPAddress[] addresses = DnsUtils.GetHostAddresses(Dns.GetHostName());

                for (int ii = 0; ii < addresses.Length; ii++)
                {
                    if (addresses[ii].Equals(ipAddress))
                    {
                        return localHostName.ToUpper();
                    }
                }

                // A foreign IP address is returned upper-cased without any DNS lookup.
                return hostname.ToUpper();
            }

            IPHostEntry local = DnsUtils.GetHostEntry(localHostName);

            for (int ii = 0; ii < local.Aliases.Length; ii++)
            {
                if (SecurityUtils.AreDomainsEqual(hostname, local.Aliases[ii]))
                {
                    return localHostName.ToUpper();
                }
            }

            return hostname.ToUpper();
        }

        private string GetDiscoveryUrl(Uri clientUrl, string discoveryUrl)
        {
            // only need for bypass UA with https:
            string url = discoveryUrl;
            if (url == "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml" || url == "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary")
            {
                if (!url.EndsWith("discovery") && !url.EndsWith("discovery/"))
                {
                    url += "/discovery";
                }
            }
            return url;
        }

        /// <summary>
        /// Updates the description with localized text, discovery urls, etc.
        /// </summary>
        protected ApplicationDescription GetApplicationDescription(
            Uri clientUrl,
            ApplicationDescription description,
            LocalizedText applicationName)
        {
            ApplicationLicenseManager.CheckProductUri(description);

            // check for possible match with the client url.
            bool match = true;

            // With no client URL every discovery URL is kept. Otherwise, match records whether any
            // discovery URL shares the client's scheme and port.
            if (clientUrl != null)
            {
                match = false;

                foreach (string discoveryUrl in description.DiscoveryUrls)
                {
                    if (Uri.IsWellFormedUriString(discoveryUrl, UriKind.Absolute))
                    {
                        Uri uri = new Uri(discoveryUrl);

                        if (uri.Scheme == clientUrl.Scheme)
                        {
                            if (uri.Port == clientUrl.Port)
                            {
                                match = true;
                                break;
                            }
                        }
                    }
                }
            }

            // fill in the discovery uls.
            string hostName = Dns.GetHostName().ToUpperInvariant();
            StringCollection discoveryUrls = new StringCollection();

            foreach (string baseAddress in description.DiscoveryUrls)
            {
                // add a discover
                if (Uri.IsWellFormedUriString(baseAddress, UriKind.Absolute))
                {
                    UriBuilder uri = new UriBuilder(baseAddress);

                    // check if the listener supports the transport of the client url.
                    if (!match && clientUrl != null && uri.Scheme != clientUrl.Scheme)
                    {
                        continue;
                    }

                    // replace hostname with one the client might be able to reach.
                    if (clientUrl != null)
                    {
                        if (uri.Host == "localhost" || uri.Host.ToUpperInvariant() == hostName)
                        {
                            uri.Host = clientUrl.Host;
                        }
                    }

                    discoveryUrls.Add(uri.ToString());
                }
            }

            // create the updated description.
            ApplicationDescription result = new ApplicationDescription();

            result.ApplicationName = applicationName;
            result.ApplicationUri = description.ApplicationUri;
            result.ApplicationType = description.ApplicationType;
            result.ProductUri = description.ProductUri;
            result.GatewayServerUri = description.DiscoveryProfileUri;
            result.DiscoveryUrls = discoveryUrls;

            // An empty application name still ends up in the result, because the name is also
            // assigned above regardless of this check.
            if (!LocalizedText.IsNullOrEmpty(applicationName))
            {
                result.ApplicationName = applicationName;
            }

            return result;
        }

        /// <summary>
        /// Returns the Endponts supported by the server.
        /// </summary>
        protected EndpointDescriptionCollection GetEndpointDescriptions(
            Uri clientUrl,
            ApplicationDescription application)
        {
            EndpointDescriptionCollection endpoints = new EndpointDescriptionCollection();

            foreach (EndpointDescription endpoint in Application.Endpoints)
            {
                // Endpoints whose URL is not an absolute, well-formed URI are left out of the
                // returned list.
                if (Uri.IsWellFormedUriString(endpoint.EndpointUrl, UriKind.Absolute))
                {
                    endpoints.Add(endpoint);
                }
            }

            return endpoints;
        }



        #region Private Members

        private MessageContext m_messageContext;
        private StatusCode m_serverError;
        private ApplicationInstanceBase m_application;
        private List<ITransportListener> m_listeners;
        private ApplicationThreadPool m_threadPool;
        private ApplicationLicense m_license;
        [System.Security.SecurityCritical]
        private ApplicationLicense m_defaultLicense = new ApplicationLicense();

        private SessionEndpoint m_endpoint;

        #endregion

        #region Nested Class
        /// <summary>
        /// Keeps track of an incoming request and the processing state.
        /// </summary>
        protected class IncomingRequest : IEndpointIncomingRequest
        {
            #region Constructors
            /// <summary>
            /// Initializes a incoming request object.
            /// </summary>
            public IncomingRequest(SessionEndpoint endpoint, SecureChannelContext context, ITransportListenerMessage message)
            {
                // The context is captured when the message arrives, so the worker thread uses the
                // channel identity of the original listener thread.
                SecureChannelContext = context;
                m_endpoint = endpoint;
                m_message = message;
            }
            #endregion

            #region Public Methods
            /// <summary>
            /// Gets the context for the current SecureChannel.
            /// </summary>
            public SecureChannelContext SecureChannelContext
            {
                get;
                private set;
            }

            /// <summary>
            /// Gets the response to the request.
            /// </summary>
            /// <value>The response.</value>
            public IServiceResponse Response
            {
                get;
                set;
            }

            /// <summary>
            /// Gets the inner request object.
            /// </summary>
            public IServiceRequest Request
            {
                get { return m_message.Request; }
            }

            /// <summary>
            /// Invokes the operation synchronously.
            /// </summary>
            public void CallSynchronously()
            {
                IServiceResponse response = null;

                try
                {
                    // A service exception is converted into a fault response, so the client always
                    // gets a reply through OperationCompleted.
                    response = m_endpoint.ProcessRequest(Request);
                }
                catch (Exception e)
                {
                    response = EndpointBase.CreateFault(this.Request, e);
                }

                OperationCompleted(response, StatusCodes.Good);
            }

            /// <summary>
            /// Indicates the operation completed.
            /// </summary>
            public void OperationCompleted(IServiceResponse response, StatusCode error)
            {
                // post the reply to the transport channel.
                m_message.ProcessingComplete(response);
                // Response is set only after the reply has been posted to the transport channel.
                Response = response;
            }
            #endregion

            #region Private Members
            private ITransportListenerMessage m_message;
            private SessionEndpoint m_endpoint;
            #endregion
        }
        #endregion
    }
}
