namespace NormeTra.UaBase
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;

    #endregion Using Directives

    public class Certificate : ICertificate, IFormattable
    {
        #region Public Members

        /// <summary>
        /// Creates a Certificate from file.
        /// </summary>
        /// <param name="fileName"> Path to the file containing the certificate </param>
        public Certificate(string fileName)
        {
            this.m_certificate = new X509Certificate2(fileName);
        }

        /// <summary>
        /// Creates a Certificate from Byte[] protected by a password.
        /// </summary>
        /// <param name="privateKey"> Bytes containing the certificate and its private key </param>
        /// <param name="password"> Password needed by the data </param>
        public Certificate(byte[] privateKey, string password)
        {
            // Exportable allows the private key to be exported later.
            this.m_certificate = new X509Certificate2(privateKey, FormatPassword(password), X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Creates a Certificate from file.
        /// </summary>
        /// <param name="fileName"> Path to the file containing the certificate </param>
        /// <param name="password"> Password needed by the file </param>
        public Certificate(string fileName, string password)
        {
            this.m_certificate = new X509Certificate2(fileName, FormatPassword(password), X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Creates a Certificate from Byte[].
        /// </summary>
        /// <param name="bytes"> Bytes </param>
        /// <param name="extractIssuers"></param>
        public Certificate(byte[] bytes, bool extractIssuers = true)
        {
            // The chain is read from the same bytes before the leaf certificate is built. With
            // extractIssuers false, Issuers starts empty.
            if (extractIssuers)
            {
                this.m_issuers = new List<ICertificate>(SecurityUtils.LoadCertificateChain(bytes) ?? new ICertificate[0]);
            }

            this.m_certificate = new X509Certificate2(bytes);
        }

        /// <summary>
        /// Creates a Certificate from X509Certificate2
        /// </summary>
        /// <param name="certificate"> the source X509Certificate2 </param>
        public Certificate(X509Certificate2 certificate)
        {
            // A null argument is replaced by an empty X509Certificate2, so m_certificate is never
            // null after this constructor.
            if (certificate != null)
            {
                this.m_certificate = certificate;
            }
            else
            {
                this.m_certificate = new X509Certificate2();
            }
        }

        /// <summary>
        /// Creates a Certificate from Handle.
        /// </summary>
        /// <param name="handle"> Handle </param>
        public Certificate(IntPtr handle)
        {
            this.m_certificate = new X509Certificate2(handle);
        }

        // cache of loaded private keys.
        static Dictionary<string, Certificate> s_certificates = new Dictionary<string, Certificate>();

        /// <summary>
        /// Gets the common name from the Subject fields
        /// </summary>
        public string CommonName
        {
            get
            {
                // The result is cached in m_commonName. A subject without a CN field yields
                // "(unknown)", which is cached too, so the name is parsed only once.
                if (String.IsNullOrEmpty(this.m_commonName))
                {
                    this.m_commonName = "(unknown)";
                    foreach (string current in SecurityUtils.ParseDistinguishedName(this.m_certificate.Subject))
                    {
                        if (current.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                        {
                            // Substring(3) drops the "CN=" prefix. For example, "CN=Server01"
                            // gives "Server01".
                            this.m_commonName = current.Substring(3);
                            break;
                        }
                    }
                }

                return this.m_commonName;
            }
        }

        /// <summary>
        /// Gets the Thumbprint.
        /// </summary>
        public string Thumbprint
        {
            get
            {
                return this.m_certificate.Thumbprint;
            }
        }

        /// <summary>
        /// Gets the SubjectName.
        /// </summary>
        public string SubjectName
        {
            get
            {
                return this.m_certificate.Subject;
            }
        }

        /// <summary>
        /// Gets the IssuerName.
        /// </summary>
        public string IssuerName
        {
            get
            {
                return this.m_certificate.Issuer;
            }
        }

        /// <summary>
        /// Gets the ValidTo.
        /// </summary>
        public DateTime ValidTo
        {
            get
            {
                return this.m_certificate.NotAfter;
            }
        }

        /// <summary>
        /// Gets the ValidFrom.
        /// </summary>
        public DateTime ValidFrom
        {
            get
            {
                return this.m_certificate.NotBefore;
            }
        }

        /// <summary>
        /// Gets the SerialNumber.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return this.m_certificate.SerialNumber;
            }
        }

        /// <summary>
        /// Gets the HasPrivateKey.
        /// </summary>
        public bool HasPrivateKey
        {
            get
            {
                return this.m_certificate.HasPrivateKey;
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the certificate is a certificate authority.
        /// </summary>
        public bool IsCertificateAuthority
        {
            get
            {
                // A certificate that carries an application URI is never reported as an authority,
                // even if its basic constraints allow it. Only the first basic constraints
                // extension found is used.
                if (!this.IsApplicationCertificate)
                {
                    X509ExtensionEnumerator enumerator = this.m_certificate.Extensions.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        X509BasicConstraintsExtension constraints = enumerator.Current as X509BasicConstraintsExtension;

                        if (constraints != null)
                        {
                            return constraints.CertificateAuthority;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the certificate is an ApplicationCertificate.
        /// </summary>
        public bool IsApplicationCertificate
        {
            get
            {
                return !String.IsNullOrEmpty(SecurityUtils.GetApplicationUriFromCertficate(m_certificate));
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the certificate is a self-signed certificate.
        /// </summary>
        public bool IsSelfSigned
        {
            get
            {
                // Self-signed status is decided by comparing subject and issuer names only, not by
                // checking a signature. The result is cached for the life of the instance.
                if (!this.m_isSelfSigned.HasValue)
                {
                    this.m_isSelfSigned = SecurityUtils.CompareDistinguishedName(this.m_certificate.Subject, this.m_certificate.Issuer);
                }

                return this.m_isSelfSigned.Value;
            }
        }

        /// <summary>
        /// Gets the Extensions.
        /// </summary>
        public X509ExtensionCollection Extensions
        {
            get
            {
                return this.m_certificate.Extensions;
            }
        }

        public string ApplicationUri
        {
            get
            {
                return SecurityUtils.GetApplicationUriFromCertficate(this.m_certificate);
            }
        }

        public IEnumerable<string> DomainNames
        {
            get
            {
                return SecurityUtils.GetDomainsFromCertficate(this.m_certificate);
            }
        }

        /// <summary>
        /// Gets the Bytes.
        /// </summary>
        /// <param name="includeChain"></param>
        public byte[] GetRawData(bool includeChain = false)
        {
            // With the chain included, the output is the leaf DER followed by each issuer's DER in
            // list order, with no separators. Issuers are written without their own chains.
            if (includeChain && this.Issuers != null && this.Issuers.Count > 0)
            {
                MemoryStream ostrm = null;
                using (ostrm = new MemoryStream())
                {
                    byte[] raw = this.m_certificate.RawData;
                    ostrm.Write(raw, 0, raw.Length);

                    for (int ii = 0; ii < this.Issuers.Count; ii++)
                    {
                        raw = this.Issuers[ii].GetRawData(false);
                        ostrm.Write(raw, 0, raw.Length);
                    }
                }

                // ToArray still works after the stream is disposed, which is why it is called
                // outside the using block.
                return ostrm.ToArray();
            }

            return this.m_certificate.RawData;
        }

        public object PublicKey
        {
            get
            {
                return PlatformUtils.GetPublicKey(this);
            }
        }

        public object PrivateKey
        {
            get
            {
                return PlatformUtils.GetPrivateKey(this);
            }
        }

        /// <summary>
        /// Gets the Issuers.
        /// </summary>
        public IList<ICertificate> Issuers
        {
            get
            {
                if (this.m_issuers == null)
                {
                    // The list is created on first access, so Issuers never returns null. Callers
                    // can add to the returned list to change the chain.
                    this.m_issuers = new List<ICertificate>();
                }

                return this.m_issuers;
            }
        }

        /// <summary>
        /// The file path to the certificate store for the certificate.
        /// </summary>
        public string StorePath { get; set; }

        public CertificateValidationOptions ValidationOptions { get; set; }

        public X509Certificate2 InternalCertificate
        {
            get
            {
                return m_certificate;
            }
        }

        /// <summary>
        /// A null Certificate converts to null. Otherwise the wrapped instance itself is returned,
        /// not a copy.
        /// </summary>
        public static explicit operator X509Certificate2(Certificate certificate)
        {
            if (certificate != null)
            {
                return certificate.m_certificate;
            }

            return null;
        }

        /// <summary>
        /// Sets a null password to string.Empty
        /// </summary>
        private static string FormatPassword(string password)
        {
            // A null password becomes String.Empty, so the X509Certificate2 constructors always
            // get a non-null string.
            if (String.IsNullOrEmpty(password))
            {
                return String.Empty;
            }

            return password;
        }

        /// <summary>
        /// Loads a PFX file, first into the user key set and, if that throws, into the machine key
        /// set. The lock covers the whole load so that lookup and insertion in s_certificates
        /// happen as one step. A thumbprint already in the cache returns the cached instance, so a
        /// second load of the same file with a different password still yields the first object.
        /// </summary>
        public static Certificate LoadPrivateKey(string filePath, string password)
        {
            lock (s_certificates)
            {
                X509Certificate2 certificate;
                bool machineKeySet = false;

                try
                {
                    certificate = new X509Certificate2(filePath, password, X509KeyStorageFlags.UserKeySet | X509KeyStorageFlags.Exportable);
                }
                catch (Exception)
                {
                    // Any exception from the user key set load leads to this retry; if this load
                    // fails too, its exception reaches the caller.
                    certificate = new X509Certificate2(filePath, password, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
                    machineKeySet = true;
                }

                Certificate cert = null;

                // The file is always parsed before the cache is checked, because the thumbprint
                // that keys the cache is only known after loading.
                if (s_certificates.TryGetValue(certificate.Thumbprint, out cert))
                {
                    return cert;
                }

                try
                {
                    // The key is cast with "as", so a key of another type gives null here.
                    // A null key skips the machine key container check below.
                    RSACryptoServiceProvider rsaKey = certificate.PrivateKey as RSACryptoServiceProvider;

                    if (machineKeySet && rsaKey != null)
                    {
                        StringBuilder buffer = new StringBuilder();
                        buffer.Append(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                        buffer.Append(@"\Microsoft\Crypto\RSA\MachineKeys\");
                        // If the key container file is absent from the machine keys folder, the
                        // certificate is exported to PFX with an empty password and imported again
                        // with MachineKeySet. Only this re-imported copy is added to the cache.
                        if (!File.Exists(buffer.ToString() + rsaKey.CspKeyContainerInfo.UniqueKeyContainerName))
                        {
                            cert = new Certificate(
                                new X509Certificate2(
                                    certificate.Export(X509ContentType.Pfx, string.Empty),
                                    string.Empty,
                                    X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable
                                )
                            );
                            // Only the re-import path stores anything in the cache. Every other
                            // path returns a new, uncached wrapper, so later calls for that
                            // thumbprint load again.
                            s_certificates[certificate.Thumbprint] = cert;
                            return cert;
                        }
                    }
                }
                catch (CryptographicException)
                {
                    // A CryptographicException while reaching the key is only logged, and the
                    // certificate as first loaded is still returned.
                    if (TraceBase<TraceStackModuleInfo>.IncludeWarning)
                    {
                        TraceBase<TraceStackModuleInfo>.Warning("Exception on accessing MachineKeys", new object[0]);
                    }
                }
                // Reached when the key set is the user's, when the container file exists, or after
                // a logged failure.
                return new Certificate(certificate);
            }
        }
        #endregion Public Members

        #region Methods

        public override string ToString()
        {
            return ToString(null, null);
        }
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // The full subject name is returned rather than CommonName. Thumbprint is used only
            // when the subject is null, and format and formatProvider are ignored.
            var commonName = SubjectName;

            if (commonName != null)
                return commonName;

            return Thumbprint;
        }

        #endregion Methods

        #region Private Members

        private X509Certificate2 m_certificate;
        private string m_commonName;
        private bool? m_isSelfSigned;
        private IList<ICertificate> m_issuers;

        /// <summary>
        /// Initializes a new instance of the Certificate class.
        /// </summary>
        private Certificate()
        {
        }

        #endregion Private Members
    }
}
