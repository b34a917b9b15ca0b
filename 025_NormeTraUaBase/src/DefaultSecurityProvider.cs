using System;
using System.Collections.Generic;

namespace NormeTra.UaBase
{    
    /// <summary>
    /// Provides an abstract interface that defines an interface for providing certificate and security related services.
    /// </summary>
    public class DefaultSecurityProvider : ISecurityProvider, IDisposable
    {
        #region Public Methods
        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <remarks>
        /// Boilerplate code to clean up any resources held by the object.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #region ISecurityProvider Members
        /// <summary>
        /// Creates a certificate factory.
        /// </summary>
        public virtual ICertificateFactory CreateCertificateFactory()
        {
            #region Leave API trace           
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> DefaultSecurityProvider.CreateCertificateFactory"); }
            try {
            #endregion
            // This base class never provides a certificate factory; callers must handle null or
            // use a subclass.
            return null;
            #region Leave API trace           
            } finally { if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) { TraceBase<TraceStackModuleInfo>.InterfaceCall("<= DefaultSecurityProvider.CreateCertificateFactory"); }                                  }
            #endregion
        }

        /// <summary>
        /// Creates a certificate store.
        /// </summary>
        public virtual ICertificateStore CreateCertificateStore(string storePath, bool noPrivateKeys, bool readOnly)
        {
            return CreateCertificateStore(new CertificateStoreSettings() 
            {
                StorePath = storePath, 
                NoPrivateKeys = noPrivateKeys,
                ReadOnly = readOnly
            });
        }
        
        /// <summary>
        /// Creates a certificate store.
        /// </summary>
        public virtual ICertificateStore CreateCertificateStore(CertificateStoreSettings settings)
        {
            // A null settings object or a null StorePath is rejected before the lock is taken; an
            // empty StorePath is not rejected here.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (settings.StorePath == null)
            {
                throw new ArgumentException("A store path must be provided.", "settings");
            }

            // check for existing store instance (use locks since opening a store can be a time consuming operation).
            lock (m_lock)
            {
                ICertificateStore store = null;

                // The cache key is the lower-cased path, so paths that differ only in letter case
                // share one store instance.
                string key = settings.StorePath.ToLower();
            

                // create the in-memory store.
                if (IsInMemoryStorePath(settings.StorePath))
                {
                    // check for existing  store instance (only one supported).
                    if (m_stores.TryGetValue(key, out store))
                    {
                        return store;
                    }

                    // create an in-memory store.
                    m_stores[key] = store = new DefaultCertificateStore(this, settings);
                    return store;
                }

                if (SecurityUtils.IsWindowStorePath(settings.StorePath))
                {
                    m_stores[key] = store = CreateWindowsStore(settings);
                    return store;
                }              

                // create a directory store.
                {
                    m_stores[key] = store = new DirectoryCertificateStore(this, settings);
                    return store;
                }
            }
        }

        /// <summary>
        /// Sets the security level.
        /// </summary>
        public virtual void SetSecurityLevel(ApplicationInstanceBase application, EndpointDescription endpoint)
        {
            // Unknown policy URIs leave SecurityLevel and SecurityMode unchanged. Only the None
            // policy also sets the security mode; every other case sets only the level.
            switch (endpoint.SecurityPolicyUri)
            {
                #region none
            // Levels rise with policy strength: None 0, Basic128Rsa15 1, Basic256 2,
            // Aes128_Sha256_RsaOaep 3, Basic256Sha256 4, Aes256_Sha256_RsaPss 5.
            case "http://opcfoundation.org/UA/SecurityPolicy#None":
                {
                    endpoint.SecurityMode = MessageSecurityMode.None;
                    endpoint.SecurityLevel = 0;
                    break;
                }
                #endregion

                #region Deprecated
            case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
            {
                endpoint.SecurityLevel = 1;
                break;
            }
            case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
            {
                endpoint.SecurityLevel = 2;
                break;
            }
                #endregion

                #region default

            case "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep":
            {
                endpoint.SecurityLevel = 3;
                break;
            }
            case "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256":
            {
                endpoint.SecurityLevel = 4;
                break;
            }

            case "http://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss":
            {
                endpoint.SecurityLevel = 5;
                break;
            }

            default:
            {
                break;
            }

                #endregion
            }
        }

        /// <summary>
        /// Creates a Windows store (not supported on this platform).
        /// </summary>
        protected virtual ICertificateStore CreateWindowsStore(CertificateStoreSettings settings)
        {
            // Subclasses override this to support Windows store paths; the base class always
            // throws.
            throw new StatusException(0x80890000, "Windows store not supported");
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                m_disposed = true;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true if the store is a in-memory store.
        /// </summary>
        protected static bool IsInMemoryStorePath(string storePath)
        {
            // The check is case-sensitive and matches prefixes, so "currentprocess" is not treated
            // as in-memory.
            return 
                storePath.StartsWith("CurrentProcess") ||
                storePath.StartsWith("/dev/null");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates a certificate validator.
        /// </summary>
        public virtual ICertificateValidator CreateCertificateValidator(CertificateValidatorSettings settings)
        {
            return new DefaultCertificateValidator(this, settings);
        }

        /// <summary>
        /// Creates a crypto provider.
        /// </summary>
        public virtual ICryptoProvider CreateCryptoProvider(CryptoProviderSettings settings)
        {
            // Only the exact None URI selects the pass-through provider; every other value,
            // including null, goes to the RSA provider.
            if (settings.SecurityProfileUri == "http://opcfoundation.org/UA/SecurityPolicy#None")
            {
                return new NoSecurityCryptoProvider(this, settings);
            }

            return new DefaultRsaCryptoProvider(this, settings);
        }

        /// <summary>
        /// Creates a SecureChannel.
        /// </summary>
        public virtual ISecureChannel CreateSecureChannel(SecureChannelSettings settings)
        {
            return new DefaultSecureChannel(this, settings);
        }
        #endregion

        #region Private Members
        private object m_lock = new object();
        private Dictionary<string, ICertificateStore> m_stores = new Dictionary<string, ICertificateStore>();
        private bool m_disposed = false;		
        #endregion
    }
}
