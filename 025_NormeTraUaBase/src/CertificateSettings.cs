using System;
using System.Collections.Generic;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{    
    /// <summary>
    /// Contains the arguments and flags passed to the CreateCertificate method of a CertificateFactory class.
    /// </summary>
    public class CreateCertificateSettings
    {
        #region Public Properties
        /// <summary>
        /// The subject name to used when creating a certifican.
        /// </summary>
        public string CommonName { get; set; }
        /// <summary>
        /// The distinguished name to use when creating a certificate.
        /// </summary>
        public string SubjectName { get; set; }
        /// <summary>
        /// The application uri to include in the certificate.
        /// </summary>
        public string ApplicationUri { get; set; }
        /// <summary>
        /// The host names to specify as Subject Alternative Names in the certificate.
        /// </summary>
        public IList<string> DomainNames { get; set; }
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// The lifetime (in months) of the certificate.
        /// Use 0 to set expiry to long duration.
        /// </summary>
        public UInt16 LifetimeInMonths { get; set; }
        /// <summary>
        /// The hash algorithm to use (Sha1, Sha256, Sha384, Sha512).
        /// </summary>
        public UInt16 HashSizeInBits { get; set; }
        /// <summary>
        /// The key size.
        /// </summary>
        public UInt16 KeySize { get; set; }        
        /// <summary>
        /// Indicates if the certificate is a CA certificate.
        /// </summary>
        public Boolean IsCA { get; set; }
        /// <summary>
        /// Indicates if the private key should be saved in PEM or PFX format.
        /// </summary>
        [Obsolete("Property has been replaced by the PrivateKeyFormat property.")]
        public bool UsePEMFormat { 
            // Any PrivateKeyFormat other than exactly "PEM", including null or "pem", reads as
            // false.
            get { return this.PrivateKeyFormat == "PEM"; }
            set { this.PrivateKeyFormat = value ? "PEM" : "PFX"; }
        }
        /// <summary>
        /// The format for the private key. Valid options are PEM, PFX or a custom format supported by the security provider.
        /// </summary>
        public string PrivateKeyFormat { get; set; }
        /// <summary>
        /// The password to use to encrypt the private key.
        /// </summary>
        public String PrivateKeyPassword { get; set; }
        /// <summary>
        /// The path to the issuer key file.
        /// </summary>
        [Obsolete("Property has been replaced by the Issuer property.")]
        public string IssuerKeyFilePath { get; set; }
        /// <summary>
        /// The password for the issuer key file.
        /// </summary>
        [Obsolete("Property has been replaced by the Issuer property.")]
        public string IssuerKeyFilePassword { get; set; }
        /// <summary>
        /// The issuer certifiate and private key. This parameter is required when signing an application certificate.
        /// </summary>
        public CertificateKeyPair Issuer { get; set; }
        #endregion
    }
    
    /// <summary>
    /// Contains the arguments and flags passed to the SignCertificate method of a CertificateFactory class.
    /// </summary>
    public class SignCertificateSettings
    {
        #region Public Properties
        /// <summary>
        /// The distinguished name  to used when creating a certifican.
        /// </summary>
        public string SubjectName { get; set; }
        /// <summary>
        /// The application uri to include in the certificate.
        /// </summary>
        public string ApplicationUri { get; set; }
        /// <summary>
        /// The host names to specifiy as Subject Alternative Names in the certificate.
        /// </summary>
        public IList<string> DomainNames { get; set; }
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// The lifetime (in months) of the certificate.
        /// </summary>
        public UInt16 LifetimeInMonths { get; set; }
        /// <summary>
        /// The hash size in bits.
        /// </summary>
        public UInt16 HashSizeInBits { get; set; }
        #endregion
    }
    
    /// <summary>
    /// Contains the arguments and flags passed to the CreateRequest method of a CertificateFactory class.
    /// </summary>
    public class CreateRequestSettings
    {
        #region Public Properties
        /// <summary>
        /// The distinguished name  to used when creating a certifican.
        /// </summary>
        public string SubjectName { get; set; }
        /// <summary>
        /// The application uri to include in the certificate.
        /// </summary>
        public string ApplicationUri { get; set; }
        /// <summary>
        /// The host names to specifiy as Subject Alternative Names in the certificate.
        /// </summary>
        public IList<string> DomainNames { get; set; }
        /// <summary>
        /// The lifetime (in months) of the certificate.
        /// </summary>
        public UInt16 LifetimeInMonths { get; set; }
        /// <summary>
        /// The hash size in bits.
        /// </summary>
        public UInt16 HashSizeInBits { get; set; }
        #endregion
    }

    /// <summary>
    /// Combines a certificate and its private key.
    /// </summary>
    public class CertificateKeyPair
    {
        #region Public Properties
        /// <summary>
        /// The certificate.
        /// </summary>
        public ICertificate Certificate { get; set; }
        /// <summary>
        /// The private key.
        /// </summary>
        public byte[] PrivateKey { get; set; }
        /// <summary>
        /// The format for the private key. Valid options are PEM, PFX or a custom format supported by the security provider.
        /// </summary>
        public string PrivateKeyFormat { get; set; }
        /// <summary>
        /// The password to use to encrypt the private key.
        /// </summary>
        public String PrivateKeyPassword { get; set; }
        #endregion
    }

    /// <summary>
    /// Contains the configuration settings for an ICertificateStore class.
    /// </summary>
    public class CertificateStoreSettings
    {
        #region Public Properties
        /// <summary>
        /// The path to the store folder
        /// </summary>
        public string StorePath { get; set; }
        /// <summary>
        /// Whether the store is read only
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Whether to read and store private keys.
        /// </summary>
        public bool NoPrivateKeys { get; set; }
        /// <summary>
        /// The certificate validation options.
        /// </summary>
        public CertificateValidationOptions ValidationOptions { get; set; }
        #endregion
    }

    /// <summary>
    /// Stores the arguments when validating a certificate.
    /// </summary>
    public class CertificateValidationEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes the object with an error.
        /// </summary>
        internal CertificateValidationEventArgs(
            ICertificateValidator validator,
            string endpointUrl,
            ICertificateStore trustedStore,
            ICertificateStore issuerStore,
            StatusCode error,
            ICertificate certificate,
            IList<ICertificate> issuers)
        {            
            // The constructor is internal, so only this assembly raises validation events;
            // handlers can change only Accept and AcceptAll.
            this.CertificateValidator = validator;
            this.EndpointUrl = endpointUrl;
            this.TrustedStore = trustedStore;
            this.IssuerStore = issuerStore;
            this.Error = error;
            this.Certificate = certificate;
            this.Issuers = issuers;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The error that triggered the validation event.
        /// </summary>
        public StatusCode Error{ get; private set; }
        /// <summary>
        /// The certificate validator that triggered the event.
        /// </summary>
        public ICertificateValidator CertificateValidator { get; private set; }
        /// <summary>
        /// The certtificate being validated.
        /// </summary>
        public ICertificate Certificate { get; private set; }
        /// <summary>
        /// The certificate chain.
        /// </summary>
        public IList<ICertificate> Issuers { get; private set; }
        /// <summary>
        /// The endpoint that the certificate is being validated for.
        /// </summary>
        public string EndpointUrl { get; private set; }
        /// <summary>
        /// The trusted certificate store.
        /// </summary>
        public ICertificateStore TrustedStore { get; private set; }
        /// <summary>
        /// The issuer certificate store.
        /// </summary>
        public ICertificateStore IssuerStore { get; private set; }
        /// <summary>
        /// Suppresses the exception that caused the validation error and accepts the certificate.
        /// </summary>
        public bool Accept { get; set; }
        /// <summary>
        /// Suppresses the exception that caused the validation error and accepts all certificates from the endpoint URL.
        /// </summary>
        public bool AcceptAll { get; set; }
        #endregion
    }    

    /// <summary>
    /// Contains the settings used to create a CertificateValidator object.
    /// </summary>
    public class CertificateValidatorSettings
    {
        #region Public Properties

        /// <summary>
        /// The application certificate.
        /// </summary>
        public ICertificate ApplicationCertificate { get; set; }
        /// <summary>
        /// The certificate store containing the trusted certificates.
        /// </summary>
        public ICertificateStore TrustedStore { get; set; }
        /// <summary>
        /// The certificate store containing the issuer certificate.
        /// </summary>
        public ICertificateStore IssuersStore { get; set; }
        /// <summary>
        /// The certificate store containing rejected certificates.
        /// </summary>
        public ICertificateStore RejectedStore { get; set; }
        /// <summary>
        /// Indicates if accepted certificates should be flagged as trusted in the in-memory certificate cache.
        /// </summary>
        public bool CacheAfterValidation { get; set; }
        /// <summary>
        /// The default certificate validation settings.
        /// </summary>
        public SingleCertificateCheckSettings DefaultCheckSettings { get; set; }
        /// <summary>
        /// The overriden certificate validation settings.
        /// </summary>
        public IDictionary<string, SingleCertificateCheckSettings> PerCertificateCheckSettings { get; set; }
        #endregion
    }

    /// <summary>
    /// Contains the configuration settings used to create an ICrypto object.
    /// </summary>
    public class CryptoProviderSettings
    {
        #region Public Properties
        /// <summary>
        /// The security profile URI for the crypto provider.
        /// </summary>
        public String SecurityProfileUri { get; set; }
        #endregion
    }

    /// <summary>
    /// Contains the configuration settings used to create a secure channel.
    /// </summary>
    public class SecureChannelSettings
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the message context.
        /// </summary>
        /// <value>The message context.</value>
        public MessageContext MessageContext { get; set; }
        /// <summary>
        /// Gets or sets the buffer manager.
        /// </summary>
        /// <value>The buffer manager.</value>
        public BufferManager BufferManager { get; set; }
        /// <summary>
        /// Gets or sets the allowed security profile uris.
        /// </summary>
        /// <value>The allowed security profile uris.</value>
        public IList<string> AllowedSecurityProfileUris { get; set; }
        /// <summary>
        /// Gets or sets the allowed security mode.
        /// </summary>
        /// <value>The allowed security mode.</value>
        public IList<MessageSecurityMode> AllowedSecurityModes { get; set; }
        /// <summary>
        /// Gets or sets the local certificates.
        /// </summary>
        /// <value>The local certificates.</value>
        public IList<ICertificate> LocalCertificates { get; set; }
        /// <summary>
        /// Gets or sets the max buffer size.
        /// </summary>
        /// <value>The max buffer size.</value>
        public UInt32 MaxBufferSize { get; set; }
        /// <summary>
        /// Gets or sets the max message size.
        /// </summary>
        /// <value>The max message size.</value>
        public UInt32 MaxMessageSize { get; set; }
        /// <summary>
        /// Gets or sets the max chunk count.
        /// </summary>
        /// <value>The max chunk count.</value>
        public UInt32 MaxChunkCount { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether certificate chains are left out.
        /// </summary>
        public bool DisableIncludeChains { get; set; }
        /// <summary>
        /// Gets or sets the min token lifetime.
        /// </summary>
        /// <value>The min token lifetime.</value>
        public UInt32 MinTokenLifetime { get; set; }

        /// <summary>
        /// Gets or sets the max token lifetime.
        /// </summary>
        /// <value>The max token lifetime.</value>
        public UInt32 MaxTokenLifetime { get; set; }

        /// <summary>
        /// Gets or sets the secure channel lifetime.
        /// </summary>
        /// <value>The secure channel lifetime.</value>
        public UInt32 SecureChannelLifetime { get; set; }

        /// <summary>
        /// Gets or sets additional user-supplied data.
        /// </summary>
        public object UserData { get; set; }

        #endregion
    }    
}
