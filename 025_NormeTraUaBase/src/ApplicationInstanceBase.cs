/*
 * Holds one application's identity, certificate stores, application certificate, certificate
 * validators and server endpoint list, and drives their set-up through Start. Start creates a
 * default protocol factory and security provider when none were set, builds an in-memory default
 * configuration when no settings were supplied, and then runs CheckConfiguration.
 * CheckConfiguration fills gaps in the settings, reopens the stores, loads or creates the
 * application certificate, builds the default validator, and for non-client types derives one
 * endpoint description per base address, security profile and message mode. Each endpoint
 * description carries its UaSchema.EndpointConfiguration in UserData, and the lookups by endpoint
 * URL read it from there. SetApplicationSettings must precede Start, and certificate groups are
 * rebuilt from the settings after configuration checks and certificate changes.
 */
namespace NormeTra.UaBase {
    using System;
    using System.Net;
    using System.Net.Security;
    using System.Threading;
    using System.Security.Cryptography.X509Certificates;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Diagnostics;
    using System.Xml;
    using UaSchema;

    /// <summary>
    /// Stores information about an application.
    /// </summary>
    public class ApplicationInstanceBase {
        /// <summary>
        /// Per-endpoint status, index-aligned with Endpoints as it was when SetEndpointStatus first
        /// created the list; read and written only while m_lock is held.
        /// </summary>
        private List<StatusCode> m_endpointStatus;
        /// <summary>
        /// Guards m_endpointStatus in GetEndpointStatus and SetEndpointStatus; no other state in
        /// the class is locked.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Created during type initialization, so the constructor, including its license
        /// initialization, runs for this shared instance the first time the class is used.
        /// </summary>
        private static ApplicationInstanceBase s_Default = new ApplicationInstanceBase();

        #region Constructors, Destructor, Initialization
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public ApplicationInstanceBase() {
            // Runs for every instance, including the shared Default, before any property is set.
            ApplicationLicenseManager.Initialize();
        }
        #endregion
        
        #region Public Members
        /// <summary>
        /// Returns the default application instance.
        /// </summary>
        /// <value>The default instance.</value>
        public static ApplicationInstanceBase Default
        {
            get
            {
                // There is no setter, so every caller and the HTTPS validation callback share this
                // one object.
                return s_Default;
            }
        }
        
        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        /// <remarks>
        /// <para>
        /// For most applications, this is equal to the <c>ApplicationSettings.ApplicationName</c> value.
        /// </para>
        /// </remarks>
        public  string ApplicationName
        {
			// Copied from ApplicationSettings.ApplicationName by CheckConfiguration after any
			// "@localhost" suffix there has been replaced by the DNS host name.
			get;set;
        }
		
        /// <summary>
        /// Gets the URI used to identify the application.
        /// </summary>
        /// <value>The URI used to identify the application.</value>
        public  string ApplicationUri
        {
			// Set by CheckConfiguration from the settings, then replaced by
			// LoadApplicationCertificate when the loaded certificate carries a different
			// application URI.
			get;set;
        }
		
        /// <summary>
        /// Gets the type of the application (client, server, combined, discovery server).
        /// </summary>
        /// <value>The type of the application.</value>
        public  ApplicationType ApplicationType
        {
			// Cast from the settings value in CheckConfiguration; any value other than Client
			// makes CheckConfiguration build the server application description and endpoints.
			get;set;
        }
		
        /// <summary>
        /// Gets the URI assigned to the software application.
        /// </summary>
        /// <value>The URI assigned to the software application.</value>
        public  string ProductUri
        {
			// Set by CheckConfiguration from ClientSettings, then overridden by ServerSettings
			// when both give one; when neither gives one, the value already here is kept.
			get;set;
        }
        
        /// <summary>
        /// Gets the Product Version String.
        /// </summary>
        /// <value>The Product Version.</value>
        public  string ProductVersion
        {
			get;set;
        }
        
        /// <summary>
        /// Gets or sets the transport protocol factory for the application.
        /// </summary>
        /// <value>The protocol factory.</value>
        public IProtocolFactory ProtocolFactory
        {
            // Start creates the default factory when this is null; GetEndpointDescription calls
            // SetTransportProfile on it, so it must be set before server endpoints are built.
            get;set;
        }

        /// <summary>
        /// Gets or sets the security service used by the application.
        /// </summary>
        /// <value>The security provider.</value>
        public ISecurityProvider SecurityProvider
        {
            // Creates every certificate store, validator, crypto provider and certificate factory
            // used here; Start fills in the default before loading configuration because
            // CheckConfiguration depends on it.
            get;set;
        }

        /// <summary>
        /// Gets the certificate used to identify the application when connecting to a server.
        /// </summary>
        /// <value>The application certificate.</value>
        public ICertificate ApplicationCertificate
        {
            // Loaded or created by LoadApplicationCertificate and replaced by ChangeCertificate;
            // while it is null, InitializeServerEndpoints skips every security profile except
            // None.
            get;set;
        }

        /// <summary>
        /// Gets the store that holds the trusted certificates.
        /// </summary>
        /// <value>The trusted store.</value>
        public ICertificateStore TrustedStore
        {
			// Disposed and reopened from the settings on each CheckConfiguration pass; endpoint
			// configurations without their own trusted store hold a reference to the instance
			// current at that time.
			get;set;
        }

        /// <summary>
        /// Gets the store that holds the issuer certificates.
        /// </summary>
        /// <value>The issuer store.</value>
        public ICertificateStore IssuerStore
        {
			// Handled like TrustedStore: disposed and reopened on each CheckConfiguration pass,
			// and shared by endpoints that name no issuer store of their own.
			get;set;
        }

        /// <summary>
        /// Gets the store to put certificate to be rejected.
        /// </summary>
        /// <value>The rejected store.</value>
        public ICertificateStore RejectedStore
        {
			// Reopened on each CheckConfiguration pass and handed to the default validator and to
			// every per-endpoint validator.
			get;set;
        }
		
        /// <summary>
        /// Gets the certificate validator.
        /// </summary>
        /// <value>The certificate validator.</value>           
        public ICertificateValidator CertificateValidator
        {
			// Application-wide validator, created lazily by InitializeCertificateValidator when
			// null; endpoints without their own stores or certificate override reuse this same
			// object.
			get;set;
        }		
        
        /// <summary>
        /// Gets the known type factory.
        /// </summary>
        /// <value>The known type factory.</value>
        public EncodeableFactory KnownTypeFactory
        {
			// LoadApplicationCertificate sets this to EncodeableFactory.GlobalFactory, and
			// GetServerMessageContext hands it to each new message context.
			get;set;
        }
        
        /// <summary>
        /// Gets the endpoint configuration that specifies the default behaviour.
        /// </summary>
        public EndpointConfiguration DefaultEndpointConfiguration
        {
			// LoadApplicationCertificate replaces this with a fresh default instance, and
			// CheckConfiguration then applies TransportSettings to it, so the update must follow
			// certificate loading.
			get;set;
        }
        
        /// <summary>
        /// Gets the application thread pool.
        /// </summary>
        /// <value>The thread pool.</value>
        public ApplicationThreadPool ThreadPool
        {
			get;set;
        }		
        
        /// <summary>
        /// Gets the certificates groups used by the application.
        /// </summary>
        /// <value>The certificates groups.</value>
        public IList<CertificateGroup> CertificateGroups
        {
			// Replaced as a whole by CreateCertificateGroups; the first element is the default
			// application group and any later elements are endpoint-specific groups.
			get;
			private set;
        }
        
        /// <summary>
        /// Certificate validator to be used for the specified endpoint or the default validator if no endpoint is specified.
        /// </summary>
        public ICertificateValidator FindCertificateValidator(string endpointUrl) {
            // Searches endpoint descriptions in order; several descriptions share one
            // configuration object, so the first match per URL is enough.
            if (Endpoints != null) {
                foreach (EndpointDescription endpoint in Endpoints) {
                    UaSchema.EndpointConfiguration configuration = endpoint.UserData as UaSchema.EndpointConfiguration;

                    if (configuration != null && String.Compare(configuration.EndpointUrl, endpointUrl, StringComparison.OrdinalIgnoreCase) == 0) {
                        // May return null if the matching configuration never received a
                        // validator.
                        return configuration.CertificateValidator;
                    }
                }
            }

            // Reached when Endpoints is null, no description carries an EndpointConfiguration, or
            // no URL matched.
            return this.CertificateValidator;
        }
        
        /// <summary>
        /// Updates the certificate validator to be used for a given endpoint.
        /// </summary>
        public void UpdateCertificateValidator(string endpointUrl, ICertificateValidator validator) {
            // The null check comes first, so a null validator is rejected even when the URL would
            // not match.
            if (validator == null) {
                throw new ArgumentNullException("validator");
            }

            // update the default validator.
            if (String.IsNullOrEmpty(endpointUrl)) {
                // A null or empty URL targets the default; endpoint configurations that already
                // copied the previous default keep that earlier reference.
                this.CertificateValidator = validator;
                return;
            }
            
            // update the validator for the endpoint - applies to both server and client.
            if (Endpoints != null) {
                foreach (EndpointDescription endpoint in Endpoints) {
                    UaSchema.EndpointConfiguration configuration = endpoint.UserData as UaSchema.EndpointConfiguration;

                    if (configuration != null && String.Compare(configuration.EndpointUrl, endpointUrl, StringComparison.OrdinalIgnoreCase) == 0) {
                        // Sets the validator on the shared configuration object, so every
                        // description built for that URL sees the new validator.
                        configuration.CertificateValidator = validator;
                        return;
                    }
                }
            }

            // Also thrown when Endpoints is null, which is the case for client applications that
            // never built server endpoints.
            throw new ArgumentException("No validator has been configured for the specified endpoint.", "endpointUrl");
        }
        
        /// <summary>
        /// Creates the default protocol factory.
        /// </summary>
        protected virtual void CreateDefaultProtocolFactory() {
            // Virtual so a subclass can supply another factory; Start calls it only while
            // ProtocolFactory is null.
            if (TraceBase<TraceStackModuleInfo>.IncludeProgramFlow) {
                TraceBase<TraceStackModuleInfo>.ProgramFlow("=> ApplicationInstanceBase.ProtocolFactory");
            }
            
            try {
                // The finally block writes the exit trace even when construction throws.
                ProtocolFactory = new DefaultProtocolFactory();
            } finally {
                if (TraceBase<TraceStackModuleInfo>.IncludeProgramFlow) {
                    TraceBase<TraceStackModuleInfo>.ProgramFlow("<= ApplicationInstanceBase.ProtocolFactory");
                }
            }
        }
        
        /// <summary>
        /// Creates the default crypto provider.
        /// </summary>
        protected virtual void CreateDefaultSecurityProvider() {
            // Start calls this only when SecurityProvider is null; the entry and exit traces
            // bracket the construction in the same way as the protocol factory.
            if (TraceBase<TraceStackModuleInfo>.IncludeProgramFlow) {
                TraceBase<TraceStackModuleInfo>.ProgramFlow("=> ApplicationInstanceBase.CreateSecurityProvider");
            }
            
            try {
                SecurityProvider = new DefaultSecurityProvider();
            } finally {
                if (TraceBase<TraceStackModuleInfo>.IncludeProgramFlow) {
                    TraceBase<TraceStackModuleInfo>.ProgramFlow("<= ApplicationInstanceBase.CreateSecurityProvider");
                }
            }
        }
        
        /// <summary>
        /// Changes the certificate after loading the configuration file.
        /// </summary>
        public void ChangeCertificate(ICertificate oldCertificate, ICertificate newCertificate) {
            // oldCertificate may be null; newCertificate may not.
            if (newCertificate == null) {
                throw new ArgumentNullException("newCertificate");
            }
  
            // The application certificate is replaced only when none is loaded yet or the current
            // one has the old thumbprint; with a null oldCertificate and a loaded certificate,
            // neither this block nor the endpoint loop changes anything and only the groups are
            // rebuilt.
            if (ApplicationCertificate == null || (oldCertificate != null && ApplicationCertificate.Thumbprint == oldCertificate.Thumbprint)) {
                // Writes into the settings' certificate identifier, which must exist at this
                // point.
                ApplicationSettings.ApplicationCertificate.SubjectName = newCertificate.SubjectName;
                ApplicationSettings.ApplicationCertificate.Thumbprint = newCertificate.Thumbprint;

                ApplicationCertificate = newCertificate;
                // The default validator is told about the new certificate so that it stops using
                // the old one; it must already exist.
                this.CertificateValidator.ChangeApplicationCertificate(newCertificate);
            }

            bool dirty = false;

            // The settings object is read once; matching entries below are edited in place and the
            // same object is written back.
            EndpointSettings endpointSettings = ApplicationSettings.EndpointSettings;

            if (Endpoints != null) {
                foreach (EndpointDescription endpoint in Endpoints) {
                    UaSchema.EndpointConfiguration configuration = endpoint.UserData as UaSchema.EndpointConfiguration;

                    // Only endpoints whose own certificate has the old thumbprint are touched; one
                    // configuration appears once per security profile and mode, so the same
                    // settings entry may be rewritten several times with identical values.
                    if (configuration != null && configuration.Certificate != null && oldCertificate != null && configuration.Certificate.Thumbprint == oldCertificate.Thumbprint) {
                        foreach (UaSchema.EndpointConfiguration e in endpointSettings.Endpoint) {
                            // Exact, case-sensitive URL match against the settings entries; only
                            // the first matching entry is updated, and the configuration's own
                            // Certificate property is left as it is.
                            if (e.EndpointUrl == configuration.EndpointUrl) {
                                e.ApplicationCertificateSubjectName = newCertificate.SubjectName;
                                e.ApplicationCertificateThumbprint = newCertificate.Thumbprint;
                                dirty = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (dirty) {
                // Reassigns the same object so the configuration's setter sees the change; it is
                // skipped when no endpoint entry matched.
                ApplicationSettings.EndpointSettings = endpointSettings;
            }
            
            // Rebuilds the groups so their thumbprints and subject names reflect the new
            // certificate.
            CreateCertificateGroups();
        }
        
        /// <summary>
        /// Gets the endpoints available for the application.
        /// </summary>
        /// <value>The endpoints.</value>
        public IList<EndpointDescription> Endpoints
        {
			get;set;
        }
    
        /// <summary>
        /// Gets a value indicating whether the application has been started.
        /// </summary>
        /// <value><c>true</c> if this instance is started; otherwise, <c>false</c>.</value>
        public bool IsStarted
        {
            // Set to true by Start only after configuration, the license check and the optional
            // server start succeed, and before the callback runs.
            get;
            protected set;
		}
        /// <summary>
        /// Gets or sets a value indicating whether <see cref="AutoCreateCertificate" />.
        /// </summary>
        /// <value><c>true</c> if <see cref="AutoCreateCertificate" />; otherwise, <c>false</c>.</value>
        public bool AutoCreateCertificate {
            // When true, a missing application certificate or endpoint certificate makes
            // CreateCertificate raise MissingApplicationCertificate and, if no handler supplies
            // one, generate a new certificate.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether error reporting is suppressed.
        /// </summary>
        /// <value><c>true</c> if <see cref="SuppressErrorReporting" />; otherwise, <c>false</c>.</value>
        public bool SuppressErrorReporting
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the configuration of the application.
        /// </summary>
        /// <value>The application settings.</value>
        public IConfiguration ApplicationSettings
        {
            // Set either by SetApplicationSettings or by LoadDefaultConfiguration; most methods
            // here read it without a null check, so it must be set before they run.
            get;
            protected set;
        }

        /// <summary>
        /// Raised when a valid certificate has not been found.
        /// </summary>
        public event CreateCertificateEventHandler MissingApplicationCertificate;

        /// <summary>
        /// Raised when an untrusted certificate has been received.
        /// </summary>
        public event UntrustedCertificateEventHandler UntrustedCertificate;

		/// <summary>
		/// Raised after the configuration is changed.
		/// </summary>
		public event EventHandler ConfigurationChanged;
        
        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ConfigurationDirty" />.
        /// </summary>
        /// <value><c>true</c> if <see cref="ConfigurationDirty" />; otherwise, <c>false</c>.</value>
        protected bool ConfigurationDirty { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether <see cref="ConfigurationLoaded" />.
        /// </summary>
        /// <value><c>true</c> if <see cref="ConfigurationLoaded" />; otherwise, <c>false</c>.</value>
        protected bool ConfigurationLoaded { get; set; }

        #region HTTPS Certificate Validation
        /// <summary>
        /// Handlers decide whether an HTTPS server certificate not yet accepted is taken; with no
        /// handler attached, every certificate outside the accepted list is refused.
        /// </summary>
        private static event UntrustedCertificateEventHandler s_UntrustedHttpsCertificate;
        /// <summary>
        /// Thumbprints a handler accepted, kept for the life of the process so the event is not
        /// raised again for them.
        /// </summary>
        private static List<string> s_AcceptedHttpsCertificates = new List<string>();

        /// <summary>
        /// Has the RemoteCertificateValidationCallback signature; chain element zero is the server
        /// certificate and the remaining elements become its issuers.
        /// </summary>
        private static bool HttpsCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            ICertificate target = null;
            List<ICertificate> issuers = new List<ICertificate>();

            // The chain is walked in the order the platform built it, so issuers keep their order
            // from the server certificate towards the root.
            for (int ii = 0; ii < chain.ChainElements.Count; ii++)
            {
                X509ChainElement element = chain.ChainElements[ii];

                if (ii == 0) {
                    target = new Certificate(element.Certificate);
                }
                else {
                    issuers.Add(new Certificate(element.Certificate));
                }
            }

            // check if certificate has been accepted.
            if (s_AcceptedHttpsCertificates.Contains(target.Thumbprint)) {
                // A cached thumbprint is accepted before any chain status is examined, so later
                // errors for that certificate, such as expiry, are not looked at again.
                return true;
            }

            // map errors.
            StatusCode error = StatusCodes.Good;
            
            // UntrustedRoot and PartialChain map to Untrusted. Other chain errors and SSL policy
            // errors map to more specific codes that take precedence. The certificate still goes
            // to the event and is accepted only if a handler accepts it.
            foreach (X509ChainStatus status in chain.ChainStatus) {
                // Later specific statuses overwrite earlier ones, while Untrusted only fills an
                // empty slot; statuses [PartialChain, NotTimeValid] give TimeInvalid,
                // [NotTimeValid, PartialChain] also give TimeInvalid, and [Revoked, NotTimeValid]
                // give TimeInvalid.
                switch (status.Status) {
                    case X509ChainStatusFlags.NoError: {
                        break;
                    }
                    // Untrusted is recorded only while nothing else has been found, so it never
                    // hides a more specific code.
                    case X509ChainStatusFlags.UntrustedRoot:
                    case X509ChainStatusFlags.PartialChain: {
                        if (error == StatusCodes.Good) {
                            error = StatusCodes.BadCertificateUntrusted;
                        }
                        break;
                    }
                    // NotTimeValid, Revoked and the default branch replace whatever was recorded
                    // before them.
                    case X509ChainStatusFlags.NotTimeValid: {
                        error = StatusCodes.BadCertificateTimeInvalid;
                        break;
                    }
                    case X509ChainStatusFlags.Revoked: {
                        error = StatusCodes.BadCertificateRevoked;
                        break;
                    }
                    default: {
                        error = StatusCodes.BadCertificateInvalid;
                        break;
                    }
                }
            }

            // A host name mismatch replaces every chain-derived code, including Revoked.
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0) {
                error = StatusCodes.BadCertificateHostNameInvalid;
            }
            else if (sslPolicyErrors != SslPolicyErrors.None && error == StatusCodes.Good) {
                error = StatusCodes.BadCertificateInvalid;
            }
            
            // raise the event.
            CertificateValidationEventArgs e = new CertificateValidationEventArgs(null, null, null, null, error, target, issuers.ToArray());
            // The shared Default instance is the sender, whatever application made the HTTPS
            // request.
            UntrustedCertificateEventArgs ee = new UntrustedCertificateEventArgs(Default, e);

            // Even a chain with no errors needs a handler to accept it, because only an accepting
            // handler leads to a true result here.
            if (s_UntrustedHttpsCertificate != null) {      
                s_UntrustedHttpsCertificate(Default, ee);

                if (ee.Accept) {
                    // Recording the thumbprint lets the next connection with the same certificate
                    // skip the event.
                    s_AcceptedHttpsCertificates.Add(target.Thumbprint);
                    return true;
                }
            }

            // Refused when no handler exists or the handler left Accept false.
            return false;
        }
        #endregion

        /// <summary>
        /// Returns null, not an empty array, when the client settings disable chain inclusion, so
        /// callers can tell "disabled" from "no issuers".
        /// </summary>
        internal X509Certificate2[] GetDefaultCertificateChain() {
            ClientSettings clientSettings = this.ApplicationSettings.ClientSettings;
            // Missing ClientSettings counts as chains enabled.
            if (clientSettings != null && clientSettings.DisableIncludeChains) {
                return null;
            }

            List<X509Certificate2> certificates = new List<X509Certificate2>();

            if (this.ApplicationCertificate != null) {
                // Issuers come from the default validator, which must exist whenever an
                // application certificate is loaded; the certificate itself is not part of the
                // result.
                IList<ICertificate> issuers = this.CertificateValidator.GetIssuers(this.ApplicationCertificate);

                if (issuers != null) {
                    foreach (ICertificate certificate in issuers) {
                        certificates.Add(certificate.InternalCertificate);
                    }
                }
            }
            // Empty when no application certificate is loaded or the validator found no issuers.
            return certificates.ToArray();
        }

        /// <summary>
        /// Get the message context for the server application instance.
        /// </summary>
        public MessageContext GetServerMessageContext() {
            // A new context is built on each call; the collection initializers call Add, appending
            // ApplicationUri to the namespace and server URI collections the constructor created.
            return new MessageContext(this.DefaultEndpointConfiguration) {
                Factory = this.KnownTypeFactory,
                NamespaceUris = { this.ApplicationUri },
                ServerUris = { this.ApplicationUri }
            };
        }
        
        /// <summary>
        /// Returns the status of the endpoint.
        /// </summary>
        public StatusCode GetEndpointStatus(EndpointDescription endpoint) {
            // Lookup is by reference over Endpoints, so a copy of a description, even with equal
            // contents, is not found.
            lock (m_lock) {
                if (m_endpointStatus != null) {
                    for (int ii = 0; ii < this.Endpoints.Count; ii++) {
                        if (Object.ReferenceEquals(endpoint, this.Endpoints[ii])) {
                            // Relies on the status list being index-aligned with Endpoints.
                            return m_endpointStatus[ii];
                        }
                    }
                }
            }

            // Returned when no status has been set yet or the endpoint is not in the list; after
            // the first SetEndpointStatus call, other known endpoints report Uncertain instead.
            return StatusCodes.BadNoData;
        }

        /// <summary>
        /// Sets the status of an endpoint.
        /// </summary>
        public void SetEndpointStatus(EndpointDescription endpoint, StatusCode status) {
            lock (m_lock) {
                // Created on first use with one Uncertain entry per current endpoint; Endpoints
                // must be non-null.
                if (m_endpointStatus == null) {
                    m_endpointStatus = new List<StatusCode>(this.Endpoints.Count);
                    for (int ii = 0; ii < this.Endpoints.Count; ii++) {
                        m_endpointStatus.Add(StatusCodes.Uncertain);
                    }
                }
                
                // An endpoint not found by reference is ignored without an error.
                for (int ii = 0; ii < this.Endpoints.Count; ii++) {
                    if (Object.ReferenceEquals(endpoint, this.Endpoints[ii])) {
                        m_endpointStatus[ii] = status;
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads the application configuration from a file.
        /// </summary>
        public virtual void SetApplicationSettings(IConfiguration settings) {
            // ConfigurationLoaded is set in Start only after CheckConfiguration succeeds, so this
            // still works after a Start call that failed earlier.
            if (this.ConfigurationLoaded) {
                throw new System.InvalidOperationException("This method cannot be called after Start() has been called.");
            }

            // Trace settings take effect at once rather than waiting for Start.
            this.ApplicationSettings = settings;
            this.ApplyTraceSettings();
        }
        
        /// <summary>
        /// Gets extension of the configuration.
        /// </summary>
        public T GetConfigurationExtension<T>(bool silent = false, XmlQualifiedName elementName = null) where T : class, new() {
            // The silent flag and element name go unchanged to the configuration's Get;
            // ApplicationSettings must be set.
            return this.ApplicationSettings.Get<T>(silent, elementName);
        }
        
        /// <summary>
        /// Sets extension of the configuration.
        /// </summary>
        public void SetConfigurationExtension<T>(T extension) where T : class {
            // Always passes a null element name, so the configuration chooses the element for the
            // type.
            this.ApplicationSettings.Set<T>(extension, null);
        }

        /// <summary>
        /// Validates the certificate.
        /// </summary>
        public virtual void ValidateCertificate(ICertificate certificate) {
            // Virtual single-argument form that validates without an application URI or endpoint
            // URL.
            ValidateCertificate(certificate, null, null);
        }

        /// <summary>
        /// Validates the certificate for the application instance.
        /// </summary>
        public void ValidateCertificate(ICertificate certificate, string applicationUri, string endpointUrl) {
            // The default validator is built lazily here, which needs ApplicationSettings and
            // SecurityProvider to be set already.
            if (this.CertificateValidator == null) {
                InitializeCertificateValidator();
            }

            // Failures surface as exceptions from the validator; AddCertificateToTrustList depends
            // on them being StatusException.
            this.CertificateValidator.Validate(certificate, applicationUri, endpointUrl);
        }

        private void InitializeCertificateValidator() {
            // Repeats the null check so that calling it when a validator exists does nothing.
            if (this.CertificateValidator == null) {
                CertificateCheckSettings certificateCheckSettings = this.ApplicationSettings.CertificateCheckSettings;
                if (certificateCheckSettings != null)
                {
                    // The index is built before the Default and PerCertificateSettings values are
                    // read below.
                    certificateCheckSettings.BuildIndex();
                }
                CertificateValidatorSettings settings = new CertificateValidatorSettings {
                    ApplicationCertificate = this.ApplicationCertificate,
                    TrustedStore = this.TrustedStore,
                    IssuersStore = this.IssuerStore,
                    RejectedStore = this.RejectedStore,
                    DefaultCheckSettings = ((certificateCheckSettings != null) ? certificateCheckSettings.Default : null),
                    PerCertificateCheckSettings = ((certificateCheckSettings != null) ? certificateCheckSettings.PerCertificateSettings : null),
                    CacheAfterValidation = true
                };
                // The settings capture the current certificate and store objects; a later
                // reopening of the stores does not reach a validator that already exists.
                this.CertificateValidator = this.SecurityProvider.CreateCertificateValidator(settings);
                // Routes validation errors to UntrustedCertificate handlers through
                // CertificateValidator_ValidationError.
                this.CertificateValidator.ValidationError += new EventHandler<CertificateValidationEventArgs>(this.CertificateValidator_ValidationError);
            }
        }

        /// <summary>
        /// Adds the certificate to the trust list.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        public virtual void AddCertificateToTrustList(ICertificate certificate) {
            // Validation runs first, so a revoked, expired or otherwise invalid certificate never
            // reaches the trust list.
            try {
                ValidateCertificate(certificate);
            } catch (StatusException e) {
                // Untrusted is the expected outcome for a certificate not yet trusted; any other
                // status is rethrown.
                if (e.StatusCode != StatusCodes.BadCertificateUntrusted) {
                    throw;
                }
            }

            // Checked after validation, so a certificate with some other fault reports that fault
            // rather than the missing trust list.
            if (this.TrustedStore == null) {
                throw new StatusException(StatusCodes.BadConfigurationError, "The application does not have a trust list defined.");
            }

            // Adds to the application-wide trusted store, not to any endpoint's own store.
            this.TrustedStore.Add(certificate, true, false, null);
        }

        /// <summary>
        /// Starts the application as a server or client.
        /// </summary>
        public void Start() {
            // Client-style start: no server object, no callback, errors not suppressed.
            Start((ServerBase)null, null, null, /*silent*/false);
        }

        /// <summary>
        /// Starts the application as a server or client.
        /// </summary>
        public void Start(WaitCallback callback, object userData) {
            // Same as the parameterless form, with a callback run once start-up succeeds.
            Start((ServerBase)null, callback, userData, /*silent*/false);
        }

        /// <summary>
        /// Starts the application as a server or client.
        /// </summary>
        public virtual void Start(ServerBase server, WaitCallback callback, object userData, bool silent = false) {
            // Order matters: default factories first, then configuration loading and checking,
            // then the license check, thread pool minimum, server start, IsStarted and finally the
            // callback.
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> ApplicationInstanceBase.Start");
            }
            
            try {
                //Load configuration
				this.ConfigurationDirty = false;

				// Defaults are created before configuration loading because CheckConfiguration
				// opens stores and validators through SecurityProvider.
				if (this.ProtocolFactory == null) {
					CreateDefaultProtocolFactory();
				}

				if (this.SecurityProvider == null) {
					CreateDefaultSecurityProvider();
				}

				// Defaults are built only when no settings were supplied; a non-null server
				// selects the server type and a default base address.
				if (this.ApplicationSettings == null) {
					LoadConfiguration(silent, server != null);
				}

				if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
					TraceBase<TraceStackModuleInfo>.InterfaceCall("=> ApplicationInstanceBase.Start");
				}
                // The boolean result is not used here; failures arrive as exceptions unless silent
                // lets CheckConfiguration continue.
                CheckConfiguration(silent);
                // ConfigurationDirty is set by CreateCertificate when it changed settings, so
                // ConfigurationChanged fires only after such a change.
                if (this.ConfigurationDirty) {
                    ChangesCompleted();
                }
                // From here on SetApplicationSettings throws.
                this.ConfigurationLoaded = true;

                ApplicationLicense license = null;
                // The server flag and ProductUri go to the license check; any result other than
                // Valid calls the demo-mode hook and start-up continues.
                if (LicenceManager.CheckLicense("LICENSE_CERTIFICATE_PLACEHOLDER", server != null, ProductUri, out license) != LicenceManager.LicenseState.Valid) {
                    ApplicationInDemoMode(license);
                }

                // set the minimum number threads in the thread pool.
                int minimumThreads = 25;
                int currentThreads = 25;
                int availableThreads = 25;

                // The out parameters overwrite the initial values; the worker minimum is raised to
                // at least 25 and the I/O minimum is kept, e.g. a minimum of 8 becomes 25 while 32
                // stays 32.
                System.Threading.ThreadPool.GetMinThreads(out currentThreads, out availableThreads); 
                System.Threading.ThreadPool.SetMinThreads(Math.Max(currentThreads, minimumThreads), availableThreads);
                
                // The server starts only after configuration and endpoints exist, receiving this
                // instance.
                if (server != null) {
                    server.Start(this);
                }
                
                // Set before the callback so the callback sees a started instance; any earlier
                // exception leaves it false.
                this.IsStarted = true;

                // The callback runs on the calling thread before Start returns.
                if (callback != null) {
                    callback(userData);
                }
            } finally {
                // The exit trace is written even when start-up throws.
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= ApplicationInstanceBase.Start");
                }
            }
        }
        
        /// <summary>
        /// Called when configuration changes. Sub-classes can override this method to perform cleanup
        /// after changes are completed.
        /// </summary>
        protected virtual void ChangesCompleted() {
            // The delegate is copied to a local so the null check and the call use the same
            // handler list.
            EventHandler handler = this.ConfigurationChanged;
            
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when the application is started without a license key. Sub-classes can override this method to perform cleanup
        /// after changes are completed.
        /// </summary>
        protected virtual void ApplicationInDemoMode(ApplicationLicense license) {
            // Default reaction writes one informational event log entry; the license argument is
            // not read here.
            PlatformUtils.WriteEventLog(
                this,
                "OPC UA Application is running in demo mode",
                PlatformUtils.LogEntryType.Information);
        }
        
        /// <summary>
        /// Handles the CertificateValidator.CertificateUntrusted event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NormeTra.UaBase.CertificateValidationEventArgs"/> instance containing the event data.</param>
        private void CertificateValidator_ValidationError(object sender, CertificateValidationEventArgs e)
        {
            // Without handlers the event arguments are left untouched, so the validator's own
            // decision stands.
            UntrustedCertificateEventHandler handler = this.UntrustedCertificate;
            
            if (handler != null)
            {
                UntrustedCertificateEventArgs args = new UntrustedCertificateEventArgs(this, e);
                // perform the callback.
                if (TraceBase<TraceStackModuleInfo>.IncludeProgramFlow) {
                    TraceBase<TraceStackModuleInfo>.ProgramFlow("CALL UntrustedCertificate");
                }
                
                try {                    
                    // Handler exceptions are traced and then rethrown to the validator that raised
                    // the error.
                    handler(this, args);
                } catch (Exception exception) {
                    if (TraceBase<TraceStackModuleInfo>.IncludeError) {
                        TraceBase<TraceStackModuleInfo>.Error(exception, "Unexpected error raising UntrustedCertificate event");
                    }
                    
                    // Rethrowing keeps the handler's failure visible to the validation caller.
                    throw;
                }

                // update results.
                e.Accept    = args.Accept;
                // The handler's decision is copied back so the validator acts on it.
                e.AcceptAll = args.AcceptAll;

                // Persisting applies only to untrusted certificates or failed security checks; an
                // accepted certificate with another error, such as expiry, is accepted for this
                // call only.
                if (args.Accept || args.AcceptAll)
                {
                    if ((e.Error == StatusCodes.BadSecurityChecksFailed) ||
                        (e.Error == StatusCodes.BadCertificateUntrusted))
                    {
                        // Persist needs a trusted store on the event arguments; without one the
                        // certificate is accepted but not stored.
                        if (args.Persist && 
                            e.TrustedStore != null)
                        {
                            e.TrustedStore.Add(args.Certificate, true, false, null);

                            // Issuers are stored only after the certificate itself and only when
                            // both an issuer store and an issuer list exist.
                            if (e.IssuerStore != null && args.Issuers != null)
                            {
                                foreach (ICertificate issuer in args.Issuers)
                                {
                                    e.IssuerStore.Add(issuer, true, false, null);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the name of the application (using the AssemblyTitle attribute or the entry assembly name).
        /// </summary>
        private string GetDefaultApplicationName() {
            // Tries the entry assembly's title, then the program path, then a fixed placeholder,
            // and always appends "@localhost", which CheckConfiguration later swaps for the host
            // name.
            string name = null;

            if (PlatformUtils.GetEntryAssembly() != null) {
                object[] attributes = PlatformUtils.GetCustomAttributes(PlatformUtils.GetEntryAssembly(), true);
                foreach (object attribute in attributes) {
                    AssemblyTitleAttribute ee = attribute as AssemblyTitleAttribute;

                    if (ee != null) {
                        // Removes the literal suffix and then every space, so the title "My
                        // Server" becomes "MyServer" and finally "MyServer@localhost".
                        name = ee.Title.Replace(" ([FRAMEWORK])", "");
                        name = name.Replace(" ", "");
                        break;
                    }
                }
            }

            if (String.IsNullOrEmpty(name)) {                
                // Element zero of the command line is the program path.
                name = Environment.GetCommandLineArgs()[0];

                // Only a backslash counts as a separator here.
                int index = name.LastIndexOf("\\");

                if (index >= 0) {
                    name = name.Substring(index+1);
                }

                // Only the last dot is cut, so "C:\apps\Demo.Server.exe" gives "Demo.Server" and
                // then "Demo.Server@localhost".
                index = name.LastIndexOf(".");

                if (index >= 0) {
                    name = name.Substring(0, index);
                }
            }

            // Reached when both the title and the program path produced nothing.
            if (String.IsNullOrEmpty(name)) {
                name = "InsertApplicationName";
            }

            // Appended on every path, including the placeholder, giving
            // "InsertApplicationName@localhost".
            name += "@localhost";

            return name;
        }
        
        /// <summary>
        /// Returns the product name using the AssemblyProduct attribute or the entry assembly name.
        /// </summary>
        private string GetDefaultProductName() {
            // Prefers the assembly's product attribute; the fallback is the application name,
            // which includes the "@localhost" suffix.
            string name = null;

            if (PlatformUtils.GetEntryAssembly() != null) {
                object[] attributes = PlatformUtils.GetCustomAttributes(PlatformUtils.GetEntryAssembly(), true);
                foreach (object attribute in attributes) {
                    AssemblyProductAttribute ee = attribute as AssemblyProductAttribute;
                    
                    if (ee != null) {
                        name = ee.Product;
                        break;
                    }
                }
            }

            // An empty product attribute counts as missing.
            if (String.IsNullOrEmpty(name)) {
                name = GetDefaultApplicationName();
            }
            
            return name;
        }
        
        /// <summary>
        /// Returns the organisation name using the AssemblyCompany attribute or the entry assembly name.
        /// </summary>
        protected string GetDefaultOrganisationName() {
            // Any exception while reading attributes yields the placeholder rather than failing.
            try {                
                string name = null;

                if (PlatformUtils.GetEntryAssembly() != null) {
                    object[] attributes = PlatformUtils.GetCustomAttributes(PlatformUtils.GetEntryAssembly(), true);
                    foreach (object attribute in attributes) {
                        AssemblyCompanyAttribute ee;

                        if ((ee = attribute as AssemblyCompanyAttribute) != null) {
                            name = ee.Company;
                            break;
                        }
                    }
                }
                
                if (String.IsNullOrEmpty(name)) {
                    name = "InsertCompanyName";
                }
                
                return name;
            } catch (Exception) {
                // The same placeholder as the empty-attribute case, so callers see one fallback
                // value.
                return "InsertCompanyName";
            }
        }

        /// <summary>
        /// Checks the configuration and updates values if necessary.
        /// </summary>
        protected virtual bool CheckConfiguration(bool silent) {
            // Fills gaps in the settings, normalizes names and URIs to the host, rebuilds stores,
            // certificate, validator, endpoints and groups; every successful pass returns false.
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> Application.CheckConfiguration");
            }
            
            try {
                // initialize the application.
                string hostName = Dns.GetHostName();

                // Defaults come from the entry assembly and end in "@localhost".
                if (String.IsNullOrEmpty(this.ApplicationSettings.ApplicationName)) {
                    this.ApplicationSettings.ApplicationName = GetDefaultApplicationName();
                }

                // Replace swaps every "localhost" in the name, e.g. "MyServer@localhost" on host
                // PLC01 becomes "MyServer@PLC01".
                if (this.ApplicationSettings.ApplicationName.EndsWith("@localhost")) {
                    this.ApplicationSettings.ApplicationName = this.ApplicationSettings.ApplicationName.Replace("localhost", hostName);
                }

                // Product name falls back to the assembly's product attribute or the application
                // name.
                if (String.IsNullOrEmpty(this.ApplicationSettings.ProductName)) {
                    this.ApplicationSettings.ProductName = GetDefaultProductName();
                }

                // Only the host is lower-cased: host PLC01 and name "MyServer@PLC01" give
                // "urn:plc01:MyServer@PLC01".
                if (String.IsNullOrEmpty(this.ApplicationSettings.ApplicationUri)) {
                    this.ApplicationSettings.ApplicationUri = "urn:" + hostName.ToLowerInvariant() + ":" + this.ApplicationSettings.ApplicationName;
                    TraceBase<TraceStackModuleInfo>.Warning("Using auto-generated ApplicationUri: {0}", this.ApplicationSettings.ApplicationUri);
                }
                
                if (String.IsNullOrEmpty(this.ApplicationSettings.ExecutableFile)) {
                    this.ApplicationSettings.ExecutableFile = PlatformUtils.GetExecutableFileName();
                }
                
                // An ill-formed URI throws unless silent, in which case the URI is regenerated
                // from host and name.
                if (!Uri.IsWellFormedUriString(this.ApplicationSettings.ApplicationUri, UriKind.Absolute)) {
                    StatusCode error = new StatusCode(StatusCodes.BadConfigurationError, "Application URI is not a valid URI: {0}", this.ApplicationSettings.ApplicationUri);
                    TraceBase<TraceStackModuleInfo>.Error(error);

                    if (!silent) {
                        throw new StatusException(error);
                    } 
                    else {
                        this.ApplicationSettings.ApplicationUri = "urn:" + hostName.ToLowerInvariant() + ":" + this.ApplicationSettings.ApplicationName;
                        TraceBase<TraceStackModuleInfo>.Warning("Using auto-generated ApplicationUri: {0}", this.ApplicationSettings.ApplicationUri);
                    }
                }

                // A URN has no host, so its text after "urn:" lands in Path; both that case and an
                // explicit localhost host take the rewriting branch below.
                UriBuilder builder = new UriBuilder(this.ApplicationSettings.ApplicationUri);
                
                if (String.IsNullOrEmpty(builder.Host) || SecurityUtils.AreDomainsEqual("localhost", builder.Host)) {
                    if (builder.Scheme != "urn") {
                        builder.Host = hostName.ToLowerInvariant();
                    } else {
                            // For URNs only a leading "localhost" in the path is replaced, e.g.
                            // "urn:localhost:App" becomes "urn:plc01:App"; other URNs are rebuilt
                            // unchanged.
                            if (builder.Path.StartsWith("localhost", StringComparison.OrdinalIgnoreCase)) {
                                string fullHostname = hostName.ToLowerInvariant();
                                fullHostname = fullHostname + builder.Path.Substring("localhost".Length);
                                builder.Path = fullHostname;
                            }
                    }
                    // The settings are rewritten only when this branch runs.
                    this.ApplicationSettings.ApplicationUri = builder.ToString();
                }

                // Instance properties are copied only after all normalization above.
                this.ApplicationName = this.ApplicationSettings.ApplicationName;    
                this.ApplicationType = (ApplicationType)this.ApplicationSettings.ApplicationType;  
                this.ApplicationUri = this.ApplicationSettings.ApplicationUri;

                // initialize product uri.
                ClientSettings clientConfiguration = this.ApplicationSettings.ClientSettings;

                // An ill-formed product URI only produces a warning and is still used.
                if (clientConfiguration != null && !String.IsNullOrEmpty(clientConfiguration.ProductUri)) {
                    if (!Uri.IsWellFormedUriString(clientConfiguration.ProductUri, UriKind.Absolute)) {
                            TraceBase<TraceStackModuleInfo>.Warning("ClientSettings.ProductUri is not a valid URI: " + clientConfiguration.ProductUri);
                    }

                    this.ProductUri = clientConfiguration.ProductUri;
                }
                
                // initialize product uri.
                ServerSettings serverConfiguration = this.ApplicationSettings.ServerSettings;

                // When both client and server settings give a product URI, the server value wins.
                if (serverConfiguration != null && !String.IsNullOrEmpty(serverConfiguration.ProductUri)) {
                    if (!Uri.IsWellFormedUriString(serverConfiguration.ProductUri, UriKind.Absolute)) {
                            TraceBase<TraceStackModuleInfo>.Warning("ServerSettings.ProductUri is not a valid URI: " + serverConfiguration.ProductUri);
                    }
					
                    if (clientConfiguration != null && !String.IsNullOrEmpty(clientConfiguration.ProductUri)) {
                        TraceBase<TraceStackModuleInfo>.Warning("Using ServerSettings.ProductUri to override ClientSettings.ProductUri.");                                                    
                    }
                    
                    this.ProductUri = serverConfiguration.ProductUri;
                }

                // initialize application description.
                ApplicationDescription application = null;

                if (this.ApplicationType != ApplicationType.Client) {
                    // get local discovery urls.
                    if (this.ApplicationSettings.BaseAddresses == null || this.ApplicationSettings.BaseAddresses.Count == 0) {
                        // A server without base addresses gets one opc.tcp address on localhost at
                        // the default UA TCP port.
                        this.ApplicationSettings.BaseAddresses = new ListOfBaseAddresses();
                        this.ApplicationSettings.BaseAddresses.Add("opc.tcp://localhost:" + DefaultPorts.UaTcp);
                    }
                    
                    // Without profiles, three are enabled: two signed and encrypted policies and
                    // the None policy.
                    if (this.ApplicationSettings.SecurityProfiles == null || this.ApplicationSettings.SecurityProfiles.Count == 0) {
                        this.ApplicationSettings.SecurityProfiles = new ListOfSecurityProfiles();
                        this.ApplicationSettings.SecurityProfiles.Add(new SecurityProfile() { ProfileUri = "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep", Enabled = true});
                        this.ApplicationSettings.SecurityProfiles.Add(new SecurityProfile() { ProfileUri = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256"      , Enabled = true});
                        this.ApplicationSettings.SecurityProfiles.Add(new SecurityProfile() { ProfileUri = "http://opcfoundation.org/UA/SecurityPolicy#None"               , Enabled = true});
                    }
                    
                    List<string> discoveryUrls = new List<string>();
                    
                    // An ill-formed base address throws whatever the silent flag says.
                    foreach (string baseAddress in this.ApplicationSettings.BaseAddresses) {
                        if (!Uri.IsWellFormedUriString(baseAddress, UriKind.Absolute)) {
                            throw new StatusException(StatusCodes.BadConfigurationError, "Invalid URL in server configuration. " + baseAddress);
                        }
                        
                        UriBuilder discoveryURL = new UriBuilder(baseAddress);
                        
                        // Discovery URLs use the host name as returned by DNS, not lower-cased as
                        // in the application URI.
                        if (SecurityUtils.AreDomainsEqual(discoveryURL.Host, "localhost"))
							{
							discoveryURL.Host = hostName;
							}

                        if (baseAddress.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) {
                            if (!baseAddress.EndsWith("/")) {
                                discoveryURL.Path += "/";
                            }

                            discoveryURL.Path += "discovery";
                        }

                        // One discovery URL per base address, in the same order.
                        discoveryUrls.Add(discoveryURL.ToString());
                    }

                    // Built only for non-client types; clients keep a null description through the
                    // rest of this method.
                    application = new ApplicationDescription();    
           
                
                    // The name is published with the fixed "en-US" locale.
                    application.ApplicationName = new LocalizedText("en-US", this.ApplicationName);
                    application.ApplicationType = this.ApplicationType;                    
                    application.ApplicationUri  = this.ApplicationUri;                    
                    application.ProductUri      = this.ProductUri;                    
                    application.DiscoveryUrls   = new StringCollection(discoveryUrls);
                }
                
                // update other refereces.
                if (this.TrustedStore != null)
                {
                    // Existing stores are disposed before reopening, so a changed path in the
                    // settings takes effect and no store stays open twice.
                    this.TrustedStore.Dispose();
                    this.TrustedStore = null;
                }

                // Stores named in the settings are opened without private keys; a store missing
                // from the settings stays null.
                if (this.ApplicationSettings.TrustedCertificateStore != null)
                {
                    this.TrustedStore = this.SecurityProvider.CreateCertificateStore(
                        new CertificateStoreSettings{StorePath = this.ApplicationSettings.TrustedCertificateStore.StorePath,NoPrivateKeys = true});
                }
                
                if (this.IssuerStore != null)
                {
                    this.IssuerStore.Dispose();
                    this.IssuerStore = null;
                }

                if (this.ApplicationSettings.IssuerCertificateStore != null)
                {
                    this.IssuerStore = this.SecurityProvider.CreateCertificateStore(
                        new CertificateStoreSettings{StorePath = this.ApplicationSettings.IssuerCertificateStore.StorePath,NoPrivateKeys = true});
                }
                
                if (this.RejectedStore != null)
                {
                    this.RejectedStore.Dispose();
                    this.RejectedStore = null;
                }

                if (this.ApplicationSettings.RejectedCertificatesStore != null)
                {
                    this.RejectedStore = this.SecurityProvider.CreateCertificateStore(
                        new CertificateStoreSettings{StorePath = this.ApplicationSettings.RejectedCertificatesStore.StorePath,NoPrivateKeys = true});
                }
                
                // Runs after the stores are opened; it also resets KnownTypeFactory and
                // DefaultEndpointConfiguration, which is why transport settings are applied
                // afterwards.
                LoadApplicationCertificate(application, hostName, silent);

                // load transport configuration.
                TransportSettings transportSettings = this.ApplicationSettings.TransportSettings;

                if (transportSettings != null)
                {
                    // Applies transport limits to the configuration just recreated by
                    // LoadApplicationCertificate.
                    this.DefaultEndpointConfiguration.Update(transportSettings);
                }
                
                // The validator is created after the certificate is loaded so it captures that
                // certificate; an existing validator is kept.
                if (this.CertificateValidator == null)
                {
                    InitializeCertificateValidator();
                }
                
                // load server endpoints.
                if (this.ApplicationType != ApplicationType.Client) {
                    // Needs the validator, because endpoints without their own stores share it and
                    // GetEndpointDescription asks it for issuers.
                    InitializeServerEndpoints(application, serverConfiguration, silent);
                }
                
                // initialize certificate groups.
                CreateCertificateGroups();

                // done.
                return false;
            }
            finally {
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= Application.CheckConfiguration");
                }
            }
        }
        
        /// <summary>
        /// Creates the certificate groups from the current endpoint settings.
        /// </summary>
        public virtual void CreateCertificateGroups() {
            // The default group is always first; endpoint entries either merge into it or add
            // their own group.
            List<CertificateGroup> groups = new List<CertificateGroup>();

            // create the default application group.
            CertificateGroup defaultGroup = CreateDefaultGroup();
            // Added before the endpoint loop, so merges below change the object already in the
            // list.
            groups.Add(defaultGroup);
            
            // create a group for the individual endpoints.
            EndpointSettings endpointSettings = this.ApplicationSettings.EndpointSettings;

            if (endpointSettings != null) {
                // Each settings entry is handled whether or not it matches a base address.
                foreach (UaSchema.EndpointConfiguration endpoint in endpointSettings.Endpoint) {
                    CertificateGroup group = CreateGroupFromEndpointSettings(endpoint);

                    // check if the endpoint is using the application group.
                    if (group.TrustedStoreLocation == defaultGroup.TrustedStoreLocation) {
                        // An endpoint using the application's trusted store, certificate store and
                        // subject merges into the default group and passes on its algorithms; with
                        // two such entries the last one's algorithms win.
                        if (group.CertificateTypes[0].StorePath == defaultGroup.CertificateTypes[0].StorePath
                            && group.CertificateTypes[0].SubjectName == defaultGroup.CertificateTypes[0].SubjectName) {
                            defaultGroup.CertificateTypes[0].PublicKeyAlgorithm = group.CertificateTypes[0].PublicKeyAlgorithm;
                            defaultGroup.CertificateTypes[0].HashAlgorithm      = group.CertificateTypes[0].HashAlgorithm;
                            continue;
                        }
                    }

                    // Entries that differ in any of the compared values keep a separate group.
                    groups.Add(group);
                }
            }
            
            // The list is swapped in one assignment after it is complete.
            this.CertificateGroups = groups;
        }
        
        /// <summary>
        /// Creates the default group for the application.
        /// </summary>
        private CertificateGroup CreateDefaultGroup() {
            // Built only from the settings and the loaded certificate; the certificate type is
            // fixed at RSA 2048 with SHA-256.
            CertificateGroup group = new CertificateGroup();             
            
            group.Name = "DefaultApplicationGroup";

            // Store locations stay unset when the settings name no store.
            if (this.ApplicationSettings.TrustedCertificateStore != null) {
                group.TrustedStoreLocation = this.ApplicationSettings.TrustedCertificateStore.StorePath;
            }
            
            if (this.ApplicationSettings.IssuerCertificateStore != null) {
                group.IssuersStoreLocation = this.ApplicationSettings.IssuerCertificateStore.StorePath;
            }
                
            CertificateGroup.CertificateType type = new CertificateGroup.CertificateType();
            type.Id                    = ObjectTypeIds.RsaSha256ApplicationCertificateType;
            type.PublicKeyAlgorithm    = PublicKeyAlgorithm.RSA2048;
            type.HashAlgorithm         = HashAlgorithm.SHA256;

            // The thumbprint comes from the loaded certificate, and only when the settings also
            // identify a certificate.
            if (this.ApplicationSettings.ApplicationCertificate != null) {
                type.StorePath  = this.ApplicationSettings.ApplicationCertificate.StorePath;
                type.SubjectName= this.ApplicationSettings.ApplicationCertificate.SubjectName;                                    

                if (this.ApplicationCertificate != null) {
                    type.Thumbprint = this.ApplicationCertificate.Thumbprint;
                }
            }

            group.CertificateTypes = new CertificateGroup.CertificateType[] { type };

            return group;
        }
        
        /// <summary>
        /// Creates the certificate group from endpoint settings.
        /// </summary>
        private CertificateGroup CreateGroupFromEndpointSettings(UaSchema.EndpointConfiguration endpoint) {
            // Starts from the endpoint's own store paths and falls back to the application's.
            CertificateGroup group = new CertificateGroup();            
            group.Name = endpoint.EndpointUrl;            
            group.TrustedStoreLocation = endpoint.TrustedCertificateStore;
            group.IssuersStoreLocation = endpoint.IssuerCertificateStore;
            
            // When no trusted store is given, both trusted and issuer locations switch to the
            // application's, replacing an issuer path the endpoint did set.
            if (String.IsNullOrEmpty(endpoint.TrustedCertificateStore)) {
                if (this.ApplicationSettings.TrustedCertificateStore != null) {
                    group.TrustedStoreLocation = this.ApplicationSettings.TrustedCertificateStore.StorePath;
                }
                
                if (this.ApplicationSettings.IssuerCertificateStore != null) {
                    group.IssuersStoreLocation = this.ApplicationSettings.IssuerCertificateStore.StorePath;
                }
            }
            
            CertificateGroup.CertificateType type = new CertificateGroup.CertificateType();
            type.StorePath          = endpoint.ApplicationCertificateStore;
            type.SubjectName        = endpoint.ApplicationCertificateSubjectName;
            type.PublicKeyAlgorithm = PublicKeyAlgorithm.RSA2048;
            type.HashAlgorithm      = HashAlgorithm.SHA256;
                                    
            // With no certificate store of its own, the endpoint adopts the application's
            // identifier, and the thumbprint is then refined from the store.
            if (String.IsNullOrEmpty(type.StorePath) && this.ApplicationSettings.ApplicationCertificate != null) {
                type.StorePath = this.ApplicationSettings.ApplicationCertificate.StorePath;
                type.SubjectName = this.ApplicationSettings.ApplicationCertificate.SubjectName;
                type.Thumbprint = this.ApplicationSettings.ApplicationCertificate.Thumbprint;
                
                // LoadCertificateForEndpoint throws when only a public-key copy exists, and that
                // exception leaves CreateCertificateGroups.
                using (ICertificateStore store = this.SecurityProvider.CreateCertificateStore(new CertificateStoreSettings {StorePath = type.StorePath})) {
                    ICertificate certificate = LoadCertificateForEndpoint(endpoint, store);
                    if (certificate != null) {
                        type.Thumbprint = certificate.Thumbprint;
                    }
                }
            }
            // Unknown sizes fall back to SHA-256 and RSA 2048; a KeySize of 3076 is treated like
            // 3072.
            if (endpoint.CertificateConfiguration != null)
            {
                switch (endpoint.CertificateConfiguration.HashSize)
                {
                    case 160: type.HashAlgorithm = HashAlgorithm.SHA1; break;
                    case 256: type.HashAlgorithm = HashAlgorithm.SHA256; break;
                    case 384: type.HashAlgorithm = HashAlgorithm.SHA384; break;
                    case 512: type.HashAlgorithm = HashAlgorithm.SHA512; break;
                    default: type.HashAlgorithm = HashAlgorithm.SHA256; break;
                }
                switch (endpoint.CertificateConfiguration.KeySize)
                {
                    case 1024: type.PublicKeyAlgorithm = PublicKeyAlgorithm.RSA1024; break;
                    case 2048: type.PublicKeyAlgorithm = PublicKeyAlgorithm.RSA2048; break;
                    // A configured KeySize of 3072 (or the older value 3076) yields RSA3072; the
                    // key-size switch in CreateCertificate matches the same values.
                    case 3072:
                    case 3076: type.PublicKeyAlgorithm = PublicKeyAlgorithm.RSA3072; break;
                    case 4096: type.PublicKeyAlgorithm = PublicKeyAlgorithm.RSA4096; break;
                    default: type.PublicKeyAlgorithm = PublicKeyAlgorithm.RSA2048; break;
                }
            }

            // SHA-1 or a 1024-bit key selects the minimum certificate type, e.g. HashSize 160 with
            // KeySize 2048 gives RsaMin.
            if (type.HashAlgorithm == HashAlgorithm.SHA1 || 
                type.PublicKeyAlgorithm == PublicKeyAlgorithm.RSA1024) {
                type.Id = ObjectTypeIds.RsaMinApplicationCertificateType;
            }
            else {
                type.Id = ObjectTypeIds.RsaSha256ApplicationCertificateType;
            }

            group.CertificateTypes = new CertificateGroup.CertificateType[] { type };

            return group;
        }
        
        /// <summary>
        /// Sets the user identity policies.
        /// </summary>
        private void InitializeServerEndpoints(ApplicationDescription application, ServerSettings settings, bool silent) {
            // Token policies are built once and then copied per endpoint with PolicyIds naming the
            // profile and mode.
            UserTokenPolicyCollection userTokenPolicies = new UserTokenPolicyCollection();
            
            // Each enabled token kind adds one policy whose PolicyId is the enum name, e.g.
            // "UserName".
            if (settings != null && settings.UserIdentity != null) {
                if (settings.UserIdentity.EnableAnonymous) {
                    userTokenPolicies.Add(new UserTokenPolicy() { PolicyId = UserTokenType.Anonymous.ToString(), TokenType = UserTokenType.Anonymous });
                }
                
                if (settings.UserIdentity.EnableUserName) {
                    userTokenPolicies.Add(new UserTokenPolicy() { PolicyId = UserTokenType.UserName.ToString(), TokenType = UserTokenType.UserName });
                }
                
                if (settings.UserIdentity.EnableCertificate) {

                    userTokenPolicies.Add(new UserTokenPolicy() { PolicyId = UserTokenType.Certificate.ToString(), TokenType = UserTokenType.Certificate });
                }
                // Each issued-token entry adds its own policy with its own PolicyId, token type
                // and issuer URL.
                if (settings.UserIdentity.IssuedToken != null && settings.UserIdentity.IssuedToken.Length > 0) {
                    foreach (IssuedTokenSettings issuedToken in settings.UserIdentity.IssuedToken) {
                        userTokenPolicies.Add(new UserTokenPolicy() { PolicyId = issuedToken.PolicyId, TokenType = UserTokenType.IssuedToken, IssuedTokenType = issuedToken.TokenType, IssuerEndpointUrl = issuedToken.EndpointUrl});
                    }
                }
            }
            
            // Missing user identity settings, or settings that enable nothing, leave anonymous as
            // the only policy.
            if (userTokenPolicies.Count == 0) {
                userTokenPolicies.Add(new UserTokenPolicy() { PolicyId = UserTokenType.Anonymous.ToString(), TokenType = UserTokenType.Anonymous });
            }
            
            // Maps base address to endpoint configuration; a duplicate URL overwrites the earlier
            // entry.
            Dictionary<string,UaSchema.EndpointConfiguration> configurations = new Dictionary<string,UaSchema.EndpointConfiguration>();
            
            EndpointSettings endpointSettings = this.ApplicationSettings.EndpointSettings;

            // BuildIndex runs on the shared check settings before any endpoint is initialized.
            if (endpointSettings != null && endpointSettings.Endpoint != null) {
                CertificateCheckSettings certificateCheckSettings = this.ApplicationSettings.CertificateCheckSettings;

                if (certificateCheckSettings != null)
                {
                    certificateCheckSettings.BuildIndex();
                }
                foreach (UaSchema.EndpointConfiguration endpoint in endpointSettings.Endpoint) {
                    // Only entries whose URL appears in BaseAddresses are initialized; other
                    // entries get no stores, validator or certificate.
                    if (this.ApplicationSettings.BaseAddresses.Contains(endpoint.EndpointUrl)) {
                        InitializeEndpointConfiguration(endpoint, certificateCheckSettings, silent);
                        configurations[endpoint.EndpointUrl] = endpoint;
                    }
                }
            }
            
            List<EndpointDescription> endpoints = new List<EndpointDescription>();

            // Produces up to two descriptions per base address and secured profile, and at most
            // one for None.
            foreach (string baseAddress in this.ApplicationSettings.BaseAddresses) {
                
                UaSchema.EndpointConfiguration configuration = null;
                // A base address without a settings entry builds endpoints from application
                // defaults.
                if (!configurations.TryGetValue(baseAddress, out configuration)) {
                    configuration = null;
                }
                
                foreach (SecurityProfile securityProfile in this.ApplicationSettings.SecurityProfiles) {
                    // Runs before the Enabled check, so a disabled secured profile still logs this
                    // error when no certificate is loaded.
                    if (this.ApplicationCertificate == null && securityProfile.ProfileUri != "http://opcfoundation.org/UA/SecurityPolicy#None") {
                        TraceBase<TraceStackModuleInfo>.Error("Cannot open endpoint with SecurityProfile {0} because an ApplicationInstanceBase certificate is not available.", securityProfile.ProfileUri);
                        continue;
                    }

                    // Disabled profiles are skipped before the deprecated-policy check, so a
                    // disabled deprecated profile does not throw.
                    if (!securityProfile.Enabled) {
                        continue;
                    }

                    // check if the depreciated policies are not allowed.
                    if (settings == null || !settings.AllowDepreciatedPolicies) {
						// basic128Rsa15
                        if (securityProfile.ProfileUri == "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15" ||
                            securityProfile.ProfileUri == "http://opcfoundation.org/UA/SecurityPolicy#Basic256") {
                            // Missing server settings count as deprecated policies not allowed.
                            throw new StatusException(StatusCodes.BadConfigurationError, "AllowDepreciatedPolicies is FALSE and the Server is configured to use a depreciated SecurityPolicy: {0}.", securityProfile.ProfileUri);
                        }
                    }
                    
                    // ensure the security profile is supported.
                    try {
                        // A crypto provider is created and disposed only to prove the profile is
                        // supported.
                        using (var provider = this.SecurityProvider.CreateCryptoProvider(new CryptoProviderSettings {
                            SecurityProfileUri = securityProfile.ProfileUri
                        })) {}
                    }
                    catch (Exception) {
                        // Any failure while creating the provider becomes a configuration error
                        // naming the profile.
                        throw new StatusException(StatusCodes.BadConfigurationError, "SecurityProfile {0} not supported", securityProfile.ProfileUri);
                    }
                    
                    EndpointDescription endpointDescription = null;

                    // Secured profiles need a certificate that supports the policy; None is
                    // handled in the last branch.
                    if (securityProfile.ProfileUri != "http://opcfoundation.org/UA/SecurityPolicy#None")
                    {
                        // The endpoint's own certificate is checked when present, otherwise the
                        // application certificate.
                        if (SecurityUtils.DoesCertificateSupportSecurityPolicy((configuration != null && configuration.Certificate != null) ? configuration.Certificate : this.ApplicationCertificate, securityProfile.ProfileUri))
                        {
                            // SignAndEncrypt is published unless the endpoint disables it.
                            if (configuration == null || !configuration.DisableSignAndEncrypt)
                            {
                                UserTokenPolicyCollection userTokenPolicies2 = CreateUserTokensWithCorrectPolicyIds(userTokenPolicies, securityProfile, MessageSecurityMode.SignAndEncrypt);

                                endpointDescription = GetEndpointDescription(baseAddress, configuration, securityProfile.ProfileUri, MessageSecurityMode.SignAndEncrypt, application);
                                endpointDescription.UserIdentityTokens = userTokenPolicies2;
                                endpoints.Add(endpointDescription);
                                TraceBase<TraceStackModuleInfo>.Info("Added Endpoint (SignAndEncrypt): {0}", endpointDescription);
                            }
                            // Sign-only is published only when the endpoint enables it.
                            if (configuration != null && configuration.EnableSignOnly)
                            {
                                UserTokenPolicyCollection userTokenPolicies2 = CreateUserTokensWithCorrectPolicyIds(userTokenPolicies, securityProfile, MessageSecurityMode.Sign);

                                endpointDescription = GetEndpointDescription(baseAddress, configuration, securityProfile.ProfileUri, MessageSecurityMode.Sign, application);
                                endpointDescription.UserIdentityTokens = userTokenPolicies2;
                                endpointDescription.UserData = configuration;
                                endpoints.Add(endpointDescription);
                                TraceBase<TraceStackModuleInfo>.Info("Added Endpoint (Sign): {0}", endpointDescription);
                            }
                        }
                        else
                        {
                            TraceBase<TraceStackModuleInfo>.Error("Cannot add SecurityProfile {0} to endpoint because the ApplicationInstanceBase certificate does not support this security profile", securityProfile.ProfileUri);
                        }

                    } else if (configuration == null || !configuration.DisableNoSecurity) {
						// Non-anonymous tokens on a None endpoint are given this policy unless the
						// endpoint names another.
						string noSecurityUserIdentitySecurityProfile = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256";

                        if (configuration != null && !String.IsNullOrEmpty(configuration.NoSecurityUserSecurityPolicy)) {
                            noSecurityUserIdentitySecurityProfile = configuration.NoSecurityUserSecurityPolicy;
						}
						
                        // One None endpoint per base address, unless its configuration disables
                        // it.
                        endpointDescription = GetEndpointDescription(baseAddress, configuration, securityProfile.ProfileUri, MessageSecurityMode.None, application);
						// create a none policy user token
						endpointDescription.UserIdentityTokens = new UserTokenPolicyCollection();
						// PolicyIds get " - None - None", e.g. "UserName - None - None"; anonymous
						// tokens keep their security policy as cloned.
						for (int ii = 0; ii < userTokenPolicies.Count; ii++) {
							UserTokenPolicy userTokenPolicy = (UserTokenPolicy)userTokenPolicies[ii].Clone();

							// give it a new name
							userTokenPolicy.PolicyId =  userTokenPolicy.PolicyId + " - None - None";

                            if (userTokenPolicies[ii].TokenType != UserTokenType.Anonymous)
                            {
                                userTokenPolicy.SecurityPolicyUri = noSecurityUserIdentitySecurityProfile;
                            }
							endpointDescription.UserIdentityTokens.Add(userTokenPolicy);
						}
                        endpoints.Add(endpointDescription);
                        TraceBase<TraceStackModuleInfo>.Info("Added Endpoint (None): {0}", endpointDescription);
                    }

					
                }
            }
                        
            // No usable endpoint at all is a configuration error, even in silent mode.
            if (endpoints.Count == 0) {
                throw new StatusException(StatusCodes.BadConfigurationError, "Server has no endpoints available given the current configuration.");                
            }
			

			
            // Endpoints is replaced only when the whole build succeeded.
            this.Endpoints = endpoints;
        }

        /// <summary>
        /// Creates the usertokens with the right policyIds.
        /// </summary>
        private static UserTokenPolicyCollection CreateUserTokensWithCorrectPolicyIds(UserTokenPolicyCollection userTokenPolicies, SecurityProfile securityProfile, MessageSecurityMode mode)
        {
            // Each policy is cloned, so the shared input collection keeps its original PolicyIds.
            UserTokenPolicyCollection result = new UserTokenPolicyCollection();
            foreach (UserTokenPolicy userTokenPolicy in userTokenPolicies)
            {
                UserTokenPolicy newUserTokenPolicy = userTokenPolicy.Clone() as UserTokenPolicy;
                // Removes the length of the policy URI prefix from the profile URI, giving e.g.
                // "UserName - Basic256Sha256 - SignAndEncrypt".
                newUserTokenPolicy.PolicyId = userTokenPolicy.PolicyId + " - " + securityProfile.ProfileUri.Remove(0, "http://opcfoundation.org/UA/SecurityPolicy#".Length) + " - " + mode;
                result.Add(newUserTokenPolicy);
            }
            return result;
        }
        
        /// <summary>
        /// Loads the certificate for the application.
        /// </summary>
        private void LoadApplicationCertificate(ApplicationDescription application, string hostName, bool silent) {
            // Without a certificate identifier no certificate is looked for, but the factory and
            // default endpoint configuration below are still reset.
            if (this.ApplicationSettings.ApplicationCertificate != null) {
                CertificateIdentifier id = this.ApplicationSettings.ApplicationCertificate;
                string subjectName = null;
                // The original subject and path are kept for the warning logged when nothing is
                // found.
                string storePath = id.StorePath;
                
                try {
                    // update values with computer name..
                    subjectName = id.SubjectName;

                    if (subjectName != null) {
                        // Updates the settings identifier in place, e.g. "CN=App/DC=localhost" on
                        // host PLC01 becomes "CN=App/DC=PLC01".
                        if (subjectName.Contains("DC=localhost")) {
                            id.SubjectName = subjectName.Replace("DC=localhost", "DC=" + hostName);
                        }

                        // Applied to the already updated subject, so both replacements can apply
                        // to one name.
                        if (subjectName.Contains("@localhost")) {
                            id.SubjectName = id.SubjectName.Replace("@localhost", "@" + hostName);
                        }
                    }

                    // Opened with private keys allowed, since the application certificate needs
                    // its private key.
                    ICertificateStore store = this.SecurityProvider.CreateCertificateStore(
                        new CertificateStoreSettings { StorePath = id.StorePath, NoPrivateKeys = false}
                        );
                    using (store){
                        // With a thumbprint the store search requires a private key; without one
                        // the loop below chooses among matching subjects.
                        if (!String.IsNullOrEmpty(id.Thumbprint)) {
                            this.ApplicationCertificate = store.Find(id.SubjectName, id.Thumbprint, /*requirePrivateKey*/true, null);
                        } else {
                            // select a certificate with the largest hash size.
                            ICertificate selectedCertificate = null;

                            // Rules in order: skip entries without a private key, prefer unexpired
                            // over expired, then a larger hash size, then a larger public key
                            // size.
                            foreach (ICertificate certificate in store) {
                                if (SecurityUtils.CompareDistinguishedName(certificate.SubjectName, id.SubjectName)) {
                                    // Such certificates are only logged and never chosen.
                                    if (!certificate.HasPrivateKey) {
                                        TraceBase<TraceStackModuleInfo>.Warning("Certificate with SubjectName {0} does not have a private key.", certificate.SubjectName);
                                    }
                                    else if (selectedCertificate == null) {
                                        // The first usable match becomes the starting choice.
                                        selectedCertificate = certificate;
                                    }
                                    else if (selectedCertificate.ValidTo < DateTime.UtcNow && certificate.ValidTo > DateTime.UtcNow) {
                                        // An unexpired certificate replaces an expired choice
                                        // regardless of its sizes.
                                        selectedCertificate = certificate;
                                    }
                                    else if (selectedCertificate.ValidTo >= DateTime.UtcNow && certificate.ValidTo < DateTime.UtcNow) {
                                        // An expired certificate never replaces an unexpired
                                        // choice.
                                        continue;
                                    }
                                    else if (SecurityUtils.GetHashSize(selectedCertificate) < SecurityUtils.GetHashSize(certificate)) {
                                        // With equal validity, a larger hash wins: a valid SHA-1
                                        // choice is replaced by a valid SHA-256 candidate.
                                        selectedCertificate = certificate;
                                    }
                                    else if (SecurityUtils.GetPublicKeySize(selectedCertificate) < SecurityUtils.GetPublicKeySize(certificate)) {
                                        // Reached only when the hash test did not replace the
                                        // choice; a larger public key then wins.
                                        selectedCertificate = certificate;
                                    }
                                }
                            }

                            // Null when no matching certificate with a private key exists.
                            this.ApplicationCertificate = selectedCertificate;
                        }
                    }
                } catch (Exception e) {
                    // Any store or lookup failure becomes a configuration error, thrown unless
                    // silent.
                    StatusCode error = new StatusCode(e, StatusCodes.BadConfigurationError, "Could not load the application certificate.");
                    TraceBase<TraceStackModuleInfo>.Error(error);

                    if (!silent) {
                        throw new StatusException(error);
                    }
                }

                // check if a valid certificate has been found generate a new one or create one silently.
                if (this.ApplicationCertificate == null) {
                    // Auto-creation may go through the MissingApplicationCertificate event or
                    // generate a certificate; otherwise start-up continues without a certificate.
                    if (this.AutoCreateCertificate)
                        this.ApplicationCertificate = CreateCertificate(null, silent);
                    else {
                        TraceBase<TraceStackModuleInfo>.Warning("No application certificate available. SubjectName={0}, StorePath={1}", subjectName, storePath);
                    }
                }
                
                // save the actual applicationURI from the cert as next time we load it might be something different
                // because the first load may not find the cert and thus the applicationURI is wrong
                if (this.ApplicationCertificate != null) {
                    // Thrown unless silent; in silent mode the comparison below still runs.
                    if (String.IsNullOrEmpty(this.ApplicationCertificate.ApplicationUri)) {
                        StatusCode error = new StatusCode(StatusCodes.BadConfigurationError, "Application certificate does not have an application URI: {0}", this.ApplicationCertificate.SubjectName);
                        TraceBase<TraceStackModuleInfo>.Error(error);

                        if (!silent) {
                            throw new StatusException(error);
                        }
                    }

                    // The certificate's URI wins over the configured one and is written to the
                    // settings, the instance and the application description.
                    if (this.ApplicationCertificate.ApplicationUri != this.ApplicationUri) {
                        TraceBase<TraceStackModuleInfo>.Error(
                            "ERROR: Overriding ApplicationUri ({0}) with URI from ApplicationCertificate ({1}).",
                            this.ApplicationUri,
                            this.ApplicationCertificate.ApplicationUri);

                        // Keeps later start-ups consistent with the certificate actually in use.
                        this.ApplicationSettings.ApplicationUri = this.ApplicationUri = this.ApplicationCertificate.ApplicationUri;
                        
                        if (application != null) {
                            application.ApplicationUri = this.ApplicationUri;
                        }
                    }
                }
            }

            // create the default known type factory.
            this.KnownTypeFactory = EncodeableFactory.GlobalFactory;

            // create the default endpoint configuration.
            this.DefaultEndpointConfiguration = new EndpointConfiguration();
            // Runs on every pass, even without a certificate identifier, so earlier transport
            // updates are lost until CheckConfiguration applies them again.
            this.DefaultEndpointConfiguration.SetDefaults();           
        }
        
        /// <summary>
        /// Loads the certificate for the specified endpoint.
        /// </summary>
        private ICertificate LoadCertificateForEndpoint(UaSchema.EndpointConfiguration endpoint, ICertificateStore store){
            // First searches for a copy with a private key, using the endpoint's subject and
            // thumbprint.
            ICertificate certificate = store.Find(endpoint.ApplicationCertificateSubjectName, endpoint.ApplicationCertificateThumbprint, /*requirePrivateKey*/true, null);

            if (certificate == null) {
                // A second search without the private-key requirement tells a public-key-only copy
                // apart from no certificate at all.
                certificate = store.Find(endpoint.ApplicationCertificateSubjectName, endpoint.ApplicationCertificateThumbprint, /*requirePrivateKey*/false, null);
                if (certificate != null) {
                    // A public-key-only copy is an error, because the endpoint could not sign with
                    // it.
                    throw new StatusException(StatusCodes.BadCertificateInvalid, "No private key available for certificate override for endpoint. Endpoint={0}, Store={1}, Subject={2}, Thumbprint={3}.", endpoint.EndpointUrl, endpoint.ApplicationCertificateStore, endpoint.ApplicationCertificateSubjectName, endpoint.ApplicationCertificateThumbprint);
                }
                // Null means no match at all; callers may then create a certificate.
                return null;
            }

            // Expired and not-yet-valid certificates are still returned, only with warnings.
            if (certificate.ValidTo < DateTime.UtcNow) {
                TraceBase<TraceStackModuleInfo>.Warning("Application Certificate for {1} expired on {0:yyyy-MM-dd}", certificate.ValidTo, endpoint.EndpointUrl);
            }
            if (certificate.ValidFrom > DateTime.UtcNow) {
                TraceBase<TraceStackModuleInfo>.Warning("Application Certificate for {1} is not yet valid on {0:yyyy-MM-dd}", certificate.ValidFrom, endpoint.EndpointUrl);
            }

            if (endpoint.CertificateConfiguration != null) {
                // Size mismatches here only warn, while LoadCertificateFromSubjectName skips such
                // certificates.
                if (endpoint.CertificateConfiguration.HashSize > 0 && (SecurityUtils.GetHashSize(certificate) != endpoint.CertificateConfiguration.HashSize)) {
                    TraceBase<TraceStackModuleInfo>.Warning("Application Certificate for {2} has the wrong hash size. Expected:{1} Actual:{0}", SecurityUtils.GetHashSize(certificate), endpoint.CertificateConfiguration.HashSize, endpoint.EndpointUrl);
                }
                if (endpoint.CertificateConfiguration.KeySize > 0 && (SecurityUtils.GetPublicKeySize(certificate) != endpoint.CertificateConfiguration.KeySize)) {
                    TraceBase<TraceStackModuleInfo>.Warning("Application Certificate for {2} has the wrong public key size. Expected:{1} Actual:{0}", SecurityUtils.GetPublicKeySize(certificate), endpoint.CertificateConfiguration.KeySize, endpoint.EndpointUrl);
                }
            }

            // Returned regardless of the warnings above.
            return certificate;
        }
        
        /// <summary>
        /// Loads the certificate for the specified endpoint.
        /// </summary>
        private ICertificate LoadCertificateFromSubjectName(UaSchema.EndpointConfiguration endpoint, IEnumerable<ICertificate> store) {
            // Returns the first certificate whose subject matches and whose sizes fit the endpoint
            // settings; a private key is not checked.
            foreach (ICertificate certificate in store) {
                if (SecurityUtils.CompareDistinguishedName(certificate.SubjectName, endpoint.ApplicationCertificateSubjectName)) {
                    // make sure the certificate aligns with the endpoint settings.
                    if (endpoint.CertificateConfiguration != null) {
                        // A configured size of zero or less means any size is accepted.
                        if (endpoint.CertificateConfiguration.HashSize > 0 && (SecurityUtils.GetHashSize(certificate) != endpoint.CertificateConfiguration.HashSize)) {
                            continue;
                        }

                        if (endpoint.CertificateConfiguration.KeySize > 0 && (SecurityUtils.GetPublicKeySize(certificate) != endpoint.CertificateConfiguration.KeySize)) {
                            continue;
                        }
                    }
                    
                    // Validity dates only produce warnings; an expired match is still returned.
                    if (certificate.ValidTo < DateTime.UtcNow) {
                        TraceBase<TraceStackModuleInfo>.Warning("Application Certificate for {1} expired on {0:yyyy-MM-dd}", certificate.ValidTo, endpoint.EndpointUrl);
                    }

                    if (certificate.ValidFrom > DateTime.UtcNow) {
                        TraceBase<TraceStackModuleInfo>.Warning("Application Certificate for {1} is not yet valid on {0:yyyy-MM-dd}", certificate.ValidFrom, endpoint.EndpointUrl);
                    }

                    // Store order decides among several matching certificates.
                    return certificate;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Initializes the endpoint configuration.
        /// </summary>
        /// <param name="endpoint">The endpoint.</param>
        private void InitializeEndpointConfiguration(UaSchema.EndpointConfiguration endpoint, CertificateCheckSettings settings, bool silent) {
            // Null entries are skipped without changes.
            if (endpoint == null) {
                return;
            }
             
            // An override is a certificate store path that differs from the application's; the
            // settings must identify an application certificate.
            bool certificateOverride = !String.IsNullOrEmpty(endpoint.ApplicationCertificateStore)
                && endpoint.ApplicationCertificateStore != this.ApplicationSettings.ApplicationCertificate.StorePath;

            // create a store that holds trusted certificates for the endpoint.
            if (!String.IsNullOrEmpty(endpoint.TrustedCertificateStore)) {
                // Endpoint stores are opened without private keys, like the application stores.
                endpoint.TrustedStore = this.SecurityProvider.CreateCertificateStore(new CertificateStoreSettings { StorePath = endpoint.TrustedCertificateStore, NoPrivateKeys = true });
            }

            // create a store to hold issuer certificates for the endpoint.
            if (!String.IsNullOrEmpty(endpoint.IssuerCertificateStore)) {
                endpoint.IssuerStore = this.SecurityProvider.CreateCertificateStore(new CertificateStoreSettings { StorePath = endpoint.IssuerCertificateStore, NoPrivateKeys = true });
            }
            
            // fall back to default stores.
            if (endpoint.TrustedStore == null) {
                // Missing endpoint stores fall back to the application's stores, sharing the same
                // objects.
                endpoint.TrustedStore = this.TrustedStore;
            }
            
            if (endpoint.IssuerStore == null) {
                endpoint.IssuerStore = this.IssuerStore;
            }
            
            // update application certificate overrides for endpoint.
            CertificateIdentifier appCert = this.ApplicationSettings.ApplicationCertificate;
            
            if (!certificateOverride) {
                // Without an override, the endpoint uses the application's certificate store path.
                endpoint.ApplicationCertificateStore = appCert.StorePath;
            }
            
            // The application subject is used only when the endpoint names neither a thumbprint
            // nor a subject.
            if (String.IsNullOrEmpty(endpoint.ApplicationCertificateThumbprint) && String.IsNullOrEmpty(endpoint.ApplicationCertificateSubjectName)) {
                endpoint.ApplicationCertificateSubjectName = appCert.SubjectName;
            }

            // look up application certificate override for endpoint.
            ICertificate certificate = null;
            
            try {
                // A store opened only for this lookup and disposed afterwards.
                using (ICertificateStore store = this.SecurityProvider.CreateCertificateStore(new CertificateStoreSettings { StorePath = endpoint.ApplicationCertificateStore })) {
                    // A thumbprint takes the strict lookup, which throws for public-key-only
                    // copies; otherwise the subject lookup is used.
                    if (!String.IsNullOrEmpty(endpoint.ApplicationCertificateThumbprint)) {
                        certificate = LoadCertificateForEndpoint(endpoint, store);
                    } else {
                        certificate = LoadCertificateFromSubjectName(endpoint, store);
                    }
                }
            } catch (Exception e) {
                // Every lookup failure, including a public-key-only copy, is logged and treated as
                // not found.
                TraceBase<TraceStackModuleInfo>.Warning(e, "Could not location certificate override for endpoint. Endpoint={0}, Store={1}, Subject={2}, Thumbprint={3}.", endpoint.EndpointUrl, endpoint.ApplicationCertificateStore, endpoint.ApplicationCertificateSubjectName, endpoint.ApplicationCertificateThumbprint);
                certificate = null;
            }

            // check if a valid certificate has been found generate a new one or create one silently.
            if (certificate == null && this.AutoCreateCertificate) {
                // Auto-creation for this endpoint also records the new certificate's store,
                // subject and thumbprint on the endpoint.
                certificate = CreateCertificate(endpoint, silent);
            }
            
            // Keeps any certificate already on the endpoint when nothing was found.
            if (certificate != null) {
                endpoint.Certificate = certificate;
            }
            
            // Endpoints with their own stores or certificate override get their own validator;
            // others share the default.
            if (!String.IsNullOrEmpty(endpoint.TrustedCertificateStore) || !String.IsNullOrEmpty(endpoint.IssuerCertificateStore) || certificateOverride) {

                // The shared check settings are re-indexed before their values are read.
                CertificateCheckSettings settings2 = this.ApplicationSettings.CertificateCheckSettings;
                
                if (settings2 != null) {
                    settings2.BuildIndex();
                }
                
                // create a custom certificate validation for the endpoint.
                endpoint.CertificateValidator = this.SecurityProvider.CreateCertificateValidator(new CertificateValidatorSettings {
                    ApplicationCertificate = endpoint.Certificate,
                    TrustedStore = endpoint.TrustedStore,
                    IssuersStore = endpoint.IssuerStore,
                    RejectedStore = this.RejectedStore,
                    DefaultCheckSettings = (settings2 != null) ? settings2.Default : null,
                    PerCertificateCheckSettings = (settings2 != null) ? settings2.PerCertificateSettings : null,
                    CacheAfterValidation = true
                });

                // set up a validation error callback.
                endpoint.CertificateValidator.ValidationError += CertificateValidator_ValidationError;
            } else {
                // The default validator is shared by reference.
                endpoint.CertificateValidator = this.CertificateValidator;
            }
            
            // set the application certificate if there is no override.
            if (endpoint.Certificate == null)
            {
                // Endpoints without their own certificate use the application certificate, which
                // may itself be null.
                endpoint.Certificate = ApplicationCertificate;
            }
        }

        /// <summary>
        /// Creates a certificate for the application using the settings provided in the applcation.xml file.
        /// </summary>
        private ICertificate CreateCertificate(UaSchema.EndpointConfiguration endpoint, bool silent) {
            // A MissingApplicationCertificate handler may supply a certificate first; only if none
            // is supplied is one generated through the security provider.
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> Application.CreateCertificate");
            }

            ICertificate certificate = null;

            // The application identifier is edited in place when a handler asks for a
            // configuration update.
            CertificateIdentifier id = this.ApplicationSettings.ApplicationCertificate;

            if (endpoint != null) {
                // A separate identifier built from the endpoint's fields, so the application
                // identifier stays untouched.
                id = new CertificateIdentifier () {
                    StorePath  = endpoint.ApplicationCertificateStore,
                    SubjectName= endpoint.ApplicationCertificateSubjectName,
                    Thumbprint = endpoint.ApplicationCertificateThumbprint
                };
            }

            List<string> urls = new List<string>();
            string hostName = Dns.GetHostName();
            
            List<string> domainNames = new List<string>();
            // Domain names come from the base addresses for the application certificate and from
            // its own URL for an endpoint.
            if (endpoint == null) {
                if (this.ApplicationSettings.BaseAddresses != null) {
                    urls.AddRange(this.ApplicationSettings.BaseAddresses);
                }
                else {
                    // The bare host name is used only when no base addresses are configured.
                    domainNames.Add(hostName);
                }
            }
            else {
                urls.Add(endpoint.EndpointUrl);
            }
            
            // Ill-formed URLs are skipped without an error.
            foreach (string url in urls) {
                if (Uri.IsWellFormedUriString(url, UriKind.Absolute)) {
                    UriBuilder builder = new UriBuilder(url);
                    
                    if (SecurityUtils.AreDomainsEqual(builder.Host, "localhost")) {
                        builder.Host = hostName;
                    }
                    
                    // Duplicates are removed by exact string comparison.
                    if (!domainNames.Contains(builder.Host)) {
                        domainNames.Add(builder.Host);
                    }
                }
            }

            // fire event to allow subscribers to supply certificate.
            CreateCertificateEventHandler handler = this.MissingApplicationCertificate;

            // The handler gets the identifier, the domain names and the silent flag.
            if (handler != null) {
                CreateCertificateEventArgs args = new CreateCertificateEventArgs(
                    this, id, domainNames, silent
                    );

                string applicationUri = "";

                // Handler exceptions are logged and swallowed, so generation still takes place.
                try {
                    if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                        TraceBase<TraceStackModuleInfo>.InterfaceCall("CALL MissingApplicationCertificate {0}", applicationUri);
                    }
                    handler(this, args);
                } catch (Exception e) {
                    TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error raising MissingApplicationCertificate event.");
                } finally {
                    if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                        TraceBase<TraceStackModuleInfo>.InterfaceCall("DONE MissingApplicationCertificate {0}", applicationUri);
                    }
                }

                // A handler certificate is returned as is; the caller assigns it to the
                // application or the endpoint.
                if (args.NewCertificate != null) {
                    certificate = args.NewCertificate;

                    TraceBase<TraceStackModuleInfo>.Info("Certificate Assigned: {0}", certificate.SubjectName);

                    // Only when the handler asks are identifiers written back, and for the
                    // application the certificate's URI as well.
                    if (args.UpdateConfiguration) {
                        if (endpoint != null) {
                            endpoint.ApplicationCertificateStore = certificate.StorePath;
                            endpoint.ApplicationCertificateSubjectName = certificate.SubjectName;
                            endpoint.ApplicationCertificateThumbprint = certificate.Thumbprint;
                        }
                        else {
                            id.StorePath = certificate.StorePath;
                            id.SubjectName = certificate.SubjectName;
                            id.Thumbprint = certificate.Thumbprint;
                            this.ApplicationSettings.ApplicationUri = certificate.ApplicationUri;
                        }

                        // Makes Start raise ConfigurationChanged.
                        this.ConfigurationDirty = true;
                    }
                } else {
                    // Generation follows below.
                    TraceBase<TraceStackModuleInfo>.Info("Certificate NOT created by MissingApplicationCertificate EventHandler");
                }
            }

            if (certificate == null) {
                // Defaults are a 2048-bit key and SHA-256.
                ushort keySize = 2048;
                ushort hashSizeInBits = 256;
                InstallationSettings installationSettings = this.ApplicationSettings.InstallationSettings;

                if (installationSettings != null) {
                    // Only nonzero multiples of 1024 up to 4096 are accepted: 3072 passes, 2000
                    // keeps 2048.
                    if (installationSettings.CertificateKeyLength != 0 && (installationSettings.CertificateKeyLength % 1024) == 0 && installationSettings.CertificateKeyLength <= 4096) {
                        keySize = installationSettings.CertificateKeyLength;
                    }

                    if (!String.IsNullOrEmpty(installationSettings.CertificateHashAlgorithm)) {
                        // Case-sensitive: "sha1" gives 160 bits, "sha256" 256 bits, and any other
                        // value keeps 256.
                        switch (installationSettings.CertificateHashAlgorithm) {
                            case "sha1": {
                                hashSizeInBits = 160;
                                break;
                            }

                            case "sha256": {
                                hashSizeInBits = 256;
                                break;
                            }
                        }
                    }
                }

                // Ten-year lifetime, with the application name as common name and the current
                // application URI.
                CreateCertificateSettings settings = new CreateCertificateSettings {
                    CommonName = this.ApplicationSettings.ApplicationName,
                    ApplicationUri = this.ApplicationSettings.ApplicationUri,
                    SubjectName = id.SubjectName,
                    DomainNames = domainNames,
                    LifetimeInMonths = 120,
                    HashSizeInBits = hashSizeInBits,
                    KeySize = keySize,
                };

                // Endpoint certificate settings replace the installation values; unknown sizes
                // become SHA-256 and 2048 bits.
                if (endpoint != null && endpoint.CertificateConfiguration != null) {
                    switch (endpoint.CertificateConfiguration.HashSize)
                    {
                        case 160: settings.HashSizeInBits = 160; break;
                        case 256: settings.HashSizeInBits = 256; break;
                        case 384: settings.HashSizeInBits = 384; break;
                        case 512: settings.HashSizeInBits = 512; break;
                        default: settings.HashSizeInBits = 256; break;
                    }
                    switch (endpoint.CertificateConfiguration.KeySize)
                    {
                        case 1024: settings.KeySize = 1024; break;
                        case 2048: settings.KeySize = 2048; break;
                        case 3072:
                        case 3076: settings.KeySize = 3072; break;
                        case 4096: settings.KeySize = 4096; break;
                        default: settings.KeySize = 2048; break;
                    }
                }
                
                TraceBase<TraceStackModuleInfo>.Info("Creating Certificate in Store: {0}", id.StorePath);

                try {
                    // Created in the store named by the identifier.
                    certificate = this.SecurityProvider.CreateCertificateFactory().CreateCertificate(
                        id.StorePath, settings);

                    TraceBase<TraceStackModuleInfo>.Info("Created Certificate: {0} {1}", certificate.SubjectName, certificate.Thumbprint);

                    // For the application, the settings get a new identifier holding only store
                    // path and subject, so a later start-up searches by subject.
                    if (endpoint == null) {
                        this.ApplicationCertificate = certificate;
                        this.ApplicationSettings.ApplicationCertificate = new CertificateIdentifier {
                            StorePath = this.ApplicationCertificate.StorePath,
                            SubjectName = this.ApplicationCertificate.SubjectName,
                        };                        
                    } else {
                        // For an endpoint, the certificate and all three identifying fields are
                        // set on the endpoint.
                        endpoint.Certificate = certificate;
                        endpoint.ApplicationCertificateStore = certificate.StorePath;
                        endpoint.ApplicationCertificateSubjectName = certificate.SubjectName;
                        endpoint.ApplicationCertificateThumbprint = certificate.Thumbprint;
                    }

                    // Settings changed, so Start raises ConfigurationChanged.
                    this.ConfigurationDirty = true;
                }
                catch (Exception e) {
                    // Failure is logged only; the caller receives null.
                    TraceBase<TraceStackModuleInfo>.Error(e, "Could not create a new certificate.");
                }
            }
            
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("<= Application.CreateCertificate");
            }

            // Null when no handler supplied a certificate and generation failed.
            return certificate;
        }

        /// <summary>
        /// Builds one endpoint description for a URL, profile and mode, filling in security level,
        /// transport profile, the configuration as UserData, and the certificate with its issuers
        /// as ServerCertificate.
        /// </summary>
        protected EndpointDescription GetEndpointDescription(
            string endpointUrl, 
            UaSchema.EndpointConfiguration configuration, 
            string securityProfileUri, 
            MessageSecurityMode securityMode, 
            ApplicationDescription application) {

            EndpointDescription endpointDescription = new EndpointDescription();            
            endpointDescription.SecurityPolicyUri = securityProfileUri;
            endpointDescription.Server = application;
            endpointDescription.SecurityMode = securityMode;
            // Starts at zero before the security provider assigns the level for this policy and
            // mode.
            endpointDescription.SecurityLevel = 0;

            this.SecurityProvider.SetSecurityLevel(this, endpointDescription);

            UriBuilder builder = new UriBuilder(endpointUrl);

            // localhost becomes the DNS host name, matching the discovery URLs.
            if (SecurityUtils.AreDomainsEqual(builder.Host, "localhost")) {
                builder.Host = Dns.GetHostName();
            }
			
            // Any query string is removed from the published URL.
            builder.Query = null;
            endpointDescription.EndpointUrl = builder.ToString();
			
			
            // Called once EndpointUrl is final.
            this.ProtocolFactory.SetTransportProfile(this, endpointDescription);

            // The endpoint's own certificate replaces the application one whenever a configuration
            // is given.
            ICertificate certificate = this.ApplicationCertificate; 

            if (configuration != null) {
                certificate = configuration.Certificate;
            }
            
            // A host that the certificate does not cover only causes a warning.
            if (certificate != null && !SecurityUtils.DoesUrlMatchCertificate(certificate.InternalCertificate, builder.Uri)) {
                TraceBase<TraceStackModuleInfo>.Warning("Domain ({0}) used in URL does not match certificate ({1}).", builder.Host, new Variant(certificate.DomainNames));
            }

            // Lookups by URL later read the configuration back from here.
            endpointDescription.UserData = configuration;

            // Without a certificate, ServerCertificate stays unset.
            if (certificate != null) {
                List<byte[]> serverCertificateChain = new List<byte[]>();

                byte[] raw = certificate.GetRawData(/*processed*/false);
                serverCertificateChain.Add(raw);

                // Issuers are appended unless the endpoint disables chains.
                if (configuration == null || !configuration.DisableIncludeChains) {
                    ICertificateValidator validator = this.CertificateValidator;

                    // The endpoint's own validator, when set, supplies the issuers.
                    if (configuration != null && configuration.CertificateValidator != null) {
                        validator = configuration.CertificateValidator;
                    }

                    // Issuers follow in the validator's order after the certificate itself.
                    foreach (ICertificate issuer in validator.GetIssuers(certificate)) {
                        serverCertificateChain.Add(issuer.GetRawData(/*processed*/false));
                    }
                }

                // The byte arrays are joined into one, e.g. certificate plus one intermediate
                // gives two concatenated certificates.
                endpointDescription.ServerCertificate = SecurityUtils.Concat(serverCertificateChain.ToArray());
            }
            
            return endpointDescription;
        }

        /// <summary>
        /// Applies the trace settings to the PlatformBase library.
        /// </summary>
        protected void ApplyTraceSettings() {
            // ApplicationSettings must be set; missing trace settings leave global tracing as it
            // was.
            TraceSettings traceSettings = this.ApplicationSettings.TraceSettings;

            if (traceSettings != null) {
                TraceBase.ApplyGlobalSettings(traceSettings, false);
            }
        }
        /// <summary>
        /// Loads the application configuration from a file.
        /// </summary>
        public virtual void LoadConfiguration(bool silent, bool isServer) {
            // The base version ignores silent and builds defaults; subclasses can load from a file
            // instead.
            LoadDefaultConfiguration(isServer);
        }

        /// <summary>
        /// Create a default application configuration.
        /// </summary>
        protected virtual void LoadDefaultConfiguration(bool isServer) {
            // Replaces any existing settings with a new in-memory configuration.
            this.ApplicationSettings = new ConfigurationInMemory();

            // application info.
            this.ApplicationSettings.ApplicationName = GetDefaultApplicationName();
            // Built as "urn:host:organisation:name", where the name still ends in "@localhost".
            this.ApplicationSettings.ApplicationUri = String.Format("urn:{0}:{1}:{2}", Dns.GetHostName(), GetDefaultOrganisationName(), this.ApplicationSettings.ApplicationName);
            // If the result is not a well-formed URI, for instance when the organisation name
            // contains a space, placeholders are used.
            if (!Uri.IsWellFormedUriString(this.ApplicationSettings.ApplicationUri, UriKind.Absolute)) {
                this.ApplicationSettings.ApplicationUri = "urn:localhost:InsertCompanyName:" + this.ApplicationSettings.ApplicationName;
            }

            // Servers get a base address below; clients get none.
            this.ApplicationSettings.ApplicationType = isServer ? ApplicationType.Server : ApplicationType.Client;
            this.ApplicationSettings.ProductName = GetDefaultProductName();
            
            // private key store
            this.ApplicationSettings.ApplicationCertificate          = new CertificateIdentifier();
            this.ApplicationSettings.ApplicationCertificate.StoreType = "Directory";
            // Store paths keep the "%CommonApplicationData%" token as text.
            this.ApplicationSettings.ApplicationCertificate.StorePath = PlatformUtils.CombinePath(new string[] { "%CommonApplicationData%", "NormeTra", "CertificateStores", "PrivateKeys"});
            // DC carries the real host, while CN still ends in "@localhost", e.g.
            // "CN=MyServer@localhost/O=Org/DC=PLC01"; LoadApplicationCertificate later replaces
            // that suffix.
            this.ApplicationSettings.ApplicationCertificate.SubjectName = String.Format("CN={0}/O={1}/DC={2}", this.ApplicationSettings.ApplicationName, this.GetDefaultOrganisationName(), Dns.GetHostName());
                        
            // trusted certificate store
            this.ApplicationSettings.TrustedCertificateStore          = new CertificateStoreIdentifier();
            this.ApplicationSettings.TrustedCertificateStore.StoreType = "Directory";
            // Trusted, issuer and rejected stores sit next to the private-key store in separate
            // folders.
            this.ApplicationSettings.TrustedCertificateStore.StorePath = PlatformUtils.CombinePath(new string[] { "%CommonApplicationData%", "NormeTra", "CertificateStores", "Trusted"});

            // issuer certificate store
            this.ApplicationSettings.IssuerCertificateStore          = new CertificateStoreIdentifier();
            this.ApplicationSettings.IssuerCertificateStore.StoreType = "Directory";
            this.ApplicationSettings.IssuerCertificateStore.StorePath = PlatformUtils.CombinePath(new string[] { "%CommonApplicationData%", "NormeTra", "CertificateStores", "Issuers"});
            
            // rejected certificates store
            this.ApplicationSettings.RejectedCertificatesStore          = new CertificateStoreIdentifier();
            this.ApplicationSettings.RejectedCertificatesStore.StoreType = "Directory";
            this.ApplicationSettings.RejectedCertificatesStore.StorePath = PlatformUtils.CombinePath(new string[] { "%CommonApplicationData%", "NormeTra", "CertificateStores", "Rejected"});
                        
            // set server endpoint data (needed to create application certificate).
            if (isServer) {
                this.ApplicationSettings.BaseAddresses = new ListOfBaseAddresses();
                // Port 4840 on localhost, which CheckConfiguration and GetEndpointDescription
                // later turn into the host name.
                this.ApplicationSettings.BaseAddresses.Add("opc.tcp://localhost:4840");
            }
            
            // tracing settings.
            TraceSettings traceSettings = new TraceSettings();
            // Info level with five log file backups.
            traceSettings.MasterTraceEnabled = true;
            traceSettings.DefaultTraceLevel = UaSchema.TraceLevel.Info;
            traceSettings.MaxLogFileBackups = 5;
            // The file name is derived from the application name, made valid for the file system.
            traceSettings.TraceFile = PlatformUtils.CombinePath(new string[] { "%CommonApplicationData%", "NormeTra", "Logs", FilePathUtils.MakeValidFileName(this.ApplicationSettings.ApplicationName) + ".log.txt" });
            traceSettings.ModuleSettings = new ModuleTraceSettings[] { 
                new ModuleTraceSettings { ModuleName = "NormeTra.Stack" }};
            this.ApplicationSettings.TraceSettings = traceSettings;
                
            // apply trace settings.
            ApplyTraceSettings();
        }

        /// <summary>
        /// Saves the application configuration to file.
        /// </summary>
        public virtual void SaveConfiguration(bool silent) {
            // Writes the current settings through the configuration's own Save.
            try {
                ApplicationSettings.Save();
            } catch (Exception) {
                // In silent mode any save failure is swallowed.
                if (!silent) {
                    throw;
                }
            }
        }
        #endregion
    }
}
