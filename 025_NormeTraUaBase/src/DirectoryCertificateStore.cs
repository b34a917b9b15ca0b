/*
 * Keeps certificates, private keys and revocation lists as files under one store directory: DER
 * certificates in a certs subfolder (or in the root for some stores without private keys), PFX
 * files with private keys in private, and CRLs in crl. Each file is named from a certificate's
 * common name plus its thumbprint, so a certificate's DER file, its PFX file and the CRL it issued
 * share one base name, and private-key lookup and deletion depend on that link. No index is kept:
 * lookups, enumeration and revocation checks rescan the folders and load files on every call, and
 * most scans log and skip files that fail to load. The constructor resolves the path and creates
 * missing folders before any other call, and Add, AddCRL, AddCRLs and Remove refuse to run when
 * the settings are read-only.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Base Directory Certificate Store class.
    /// </summary>
    public class DirectoryCertificateStore : ICertificateStore
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryCertificateStore"/> class.
        /// </summary>
        /// <param name="provider">Security Provider.</param>
        /// <param name="storePath">The store path.</param>
        /// <param name="noPrivateKeys">if set to <c>true</c> the store does not support private keys.</param>
        public DirectoryCertificateStore(ISecurityProvider provider, string storePath, bool noPrivateKeys)
            : this(provider, new CertificateStoreSettings()
              {
                  StorePath = storePath,
                  NoPrivateKeys = noPrivateKeys
              })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryCertificateStore"/> class.
        /// </summary>
        /// <param name="provider">Security Provider.</param>
        /// <param name="settings">The certificate store settings.</param>
        public DirectoryCertificateStore(ISecurityProvider provider, CertificateStoreSettings settings)
        {
            // The provider is stored before the null checks below, so a null provider still ends
            // in ArgumentNullException before any other work is done.
            SecurityProvider = provider;
            if (provider == null) { throw new ArgumentNullException("provider"); }
            if (settings == null) { throw new ArgumentNullException("settings"); }


            // Both null and empty paths are rejected with a configuration status rather than an
            // argument exception, so callers see a status code they can report.
            if (String.IsNullOrEmpty(settings.StorePath))
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "No store path provided.");
            }

            m_settings = settings;

            // The configured path is first resolved through FilePathUtils and then passed through
            // DirectoryInfo, whose FullName gives the absolute form that StorePath and ToString
            // report from here on.
            m_storePath = FilePathUtils.GetAbsoluteDirectoryPath(settings.StorePath, new FilePathSettings()
                                                                                     {
                                                                                         SuppressExceptions = true,
                                                                                         ReturnValidButMissing = true
                                                                                     });

            // normalize path.
            DirectoryInfo directory = new DirectoryInfo(m_storePath);
            m_storePath = directory.FullName;

            // Both subfolders are fixed relative to the normalized root, e.g. root "/pki/own"
            // gives "/pki/own/certs" and "/pki/own/private".
            m_publicKeys = new DirectoryInfo(Path.Combine(directory.FullName, SUBPATH_CERTS));
            m_privateKeys = new DirectoryInfo(Path.Combine(directory.FullName, SUBPATH_PRIVATE));
            // Copied into its own field; Find, GetEnumerator and GetPrivateKeyFilePath read this
            // field, while Add also checks the settings object directly.
            m_noPrivateKeys = settings.NoPrivateKeys;

            // Only stores without private keys may read certificates from the root folder instead
            // of the certs subfolder.
            if (settings.NoPrivateKeys)
            {
                // Example: a store at "/pki/trusted" holding "a.der" directly and no "certs"
                // folder switches m_publicKeys to "/pki/trusted", so no empty certs folder is
                // created below and the existing files are found.
                if (!m_publicKeys.Exists && m_publicKeys.Parent.Exists)
                {
                    // Only DER files count; a root holding other files keeps the certs subfolder,
                    // which is then created below.
                    FileInfo[] subFolderFiles = m_publicKeys.Parent.GetFiles(DER_FILE_PATTERN);
                    if (subFolderFiles != null && subFolderFiles.Length > 0)
                    {
                        // Switch to parent folder, read-only stores may keep certificates without the subfolder.
                        m_publicKeys = m_publicKeys.Parent;
                    }
                }
            }

            // Construction writes to disk: the root, the public folder and, unless private keys
            // are disabled, the private folder are created here even for read-only settings, so
            // later methods can assume these folders exist.
            if (!directory.Exists)
            {
                directory.Create();
            }

            if (!m_publicKeys.Exists)
            {
                m_publicKeys.Create();
            }

            // The private folder is never created for stores with NoPrivateKeys set, which is why
            // the private-key paths below also check Exists.
            if (!settings.NoPrivateKeys && !m_privateKeys.Exists)
            {
                m_privateKeys.Create();
            }
        }

        /// <summary>
        /// Finds the public key file path for the specified thumbprint.
        /// </summary>
        /// <param name="thumbprint">The thumbprint.</param>
        /// <returns>The file path for the public key.</returns>
        public string GetPublicKeyFilePath(string thumbprint)
        {
            // Returns the full path of the first DER file whose certificate has the given
            // thumbprint (compared ignoring case), or null when none matches; Add and
            // GetPrivateKeyFilePath use it to locate existing files.
            if (m_publicKeys.Exists)
            {
                // DirectoryInfo caches its state, so Refresh is needed to see files written or
                // removed since the last call.
                m_publicKeys.Refresh();

                foreach (FileInfo file in m_publicKeys.GetFiles(DER_FILE_PATTERN))
                {
                    try
                    {
                        // Every DER file is fully loaded, so the cost grows with the store size; a
                        // file that fails to load is logged and the scan continues.
                        Certificate certificate = new Certificate(file.FullName);

                        // find matching certificate.
                        if (Match(certificate, null, thumbprint))
                        {
                            // With a null or empty thumbprint Match accepts any certificate, so
                            // the first loadable file is returned.
                            return file.FullName;
                        }
                    }
                    catch (Exception e)
                    {
                        TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The security provider.
        /// </summary>
        public ISecurityProvider SecurityProvider { get; private set; }

        /// <summary>
        /// Add CRL
        /// </summary>
        /// <param name="crl">CRL.</param>
        public void AddCRL(ICertificateRevocationList crl)
        {
            // The CRL is stored under the file name of the certificate that issued it, so that
            // certificate must already be in the store.
            if (crl == null) { throw new ArgumentNullException("crl"); }

            if (m_settings.ReadOnly)
            {
                throw new StatusException(StatusCodes.BadNotWritable, "Cannot update a read-only store.");
            }

            // find issuer.
            ICertificate issuer = null;

            // Enumerating this loads every PFX and DER file in the store; the first certificate
            // whose subject equals the CRL issuer name and whose key verifies the CRL signature is
            // taken as issuer.
            foreach (ICertificate certificate in this)
            {
                if (SecurityUtils.CompareDistinguishedName(certificate.SubjectName, crl.IssuerName))
                {
                    if (crl.VerifySignature(certificate))
                    {
                        issuer = certificate;
                        break;
                    }
                }
            }

            // A CRL with no verified issuer in the store is rejected and nothing is written.
            if (issuer == null)
            {
                throw new StatusException(StatusCodes.BadCertificateInvalid, "Could not find issuer of the CRL.");
            }

            // Example: an issuer with CN "Root CA" and thumbprint "AB12" gives "Root CA
            // [AB12].crl", so a newer CRL from the same issuer overwrites the older file.
            StringBuilder buffer = new StringBuilder();
            buffer.Append(GetFileName(issuer));
            buffer.Append(CRL_FILEEXTENSION);
            var fileName = buffer.ToString();

            // The crl folder is not created by the constructor, so it is created here on the first
            // write.
            FileInfo file = new FileInfo(PlatformUtils.CombinePath(m_storePath, SUBPATH_CRL, fileName));

            if (!(file.Directory.Exists))
            {
                file.Directory.Create();
            }

            File.WriteAllBytes(file.FullName, crl.RawData);
        }

        /// <summary>
        /// Gets a filename for the certificate.
        /// </summary>
        /// <param name="certificate"></param>
        /// <returns></returns>
        private string GetFileName(ICertificate certificate)
        {
            // parse the subject name.
            string commonName = null;

            // Only the first "CN=" component of the parsed subject is used; other components such
            // as O or OU do not appear in the name.
            List<string> names = SecurityUtils.ParseDistinguishedName(certificate.SubjectName);

            for (int ii = 0; ii < names.Count; ii++)
            {
                if (names[ii].StartsWith("CN="))
                {
                    // The three characters "CN=" are cut off and spaces trimmed, e.g. "CN= My App
                    // " gives "My App".
                    commonName = names[ii].Substring(3).Trim();
                    break;
                }
            }

            // filter invalid characters.
            StringBuilder buffer = new StringBuilder();

            // Each character listed in INVALID_FILE_CHARS is replaced by '+', e.g. "a/b:c" becomes
            // "a+b+c", so the name can be used as a file name.
            for (int ii = 0; ii < commonName.Length; ii++)
            {
                char ch = commonName[ii];

                if (INVALID_FILE_CHARS.IndexOf(ch) != -1)
                {
                    ch = '+';
                }

                buffer.Append(ch);
            }

            // The thumbprint is appended in brackets, so two certificates with the same common
            // name still get distinct files, e.g. "My App [AB12]" and "My App [CD34]".
            buffer.Append(" [");
            buffer.Append(certificate.Thumbprint);
            buffer.Append("]");

            return buffer.ToString();
        }

        /// <summary>
        /// Checks if a certificate matches the search criteria.
        /// </summary>
        /// <param name="certificate"></param>
        /// <param name="subjectName"></param>
        /// <param name="thumbprint"></param>
        /// <returns></returns>
        private bool Match(Certificate certificate, string subjectName, string thumbprint)
        {
            // match thumbprint.
            if (!String.IsNullOrEmpty(thumbprint))
            {
                // Thumbprints are compared as ordinal strings ignoring case, so "ab12" matches
                // "AB12".
                if (String.Compare(certificate.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return false;
                }
            }

            // match subject name.
            if (!String.IsNullOrEmpty(subjectName))
            {
                // A full distinguished-name comparison is tried first; if it fails, a subject
                // without '=' is treated as a bare name and accepted when it occurs anywhere in
                // the certificate subject, e.g. "My App" matches "CN=My App, O=Org".
                if (!SecurityUtils.CompareDistinguishedName(certificate.SubjectName, subjectName))
                {
                    // check for complete common name match.
                    if (!(!subjectName.Contains("=") && certificate.SubjectName.Contains(subjectName)))
                    {
                        return false;
                    }
                }
            }

            // Both criteria are optional; when both are null or empty every certificate matches.
            return true;
        }

        /// <summary>
        /// Loads a certificate with its private key from a PFX file.
        /// </summary>
        /// <returns>The certificate, or null if it could not be loaded.</returns>
        private Certificate LoadPFXFile(FileInfo file, string password)
        {
            // A null password is passed on as an empty string, so callers may use either for
            // unprotected PFX files.
            try
            {
                return Certificate.LoadPrivateKey(file.FullName, String.IsNullOrEmpty(password) ? String.Empty : password);
            }
            catch (Exception e)
            {
                // sometimes an exception is thrown that does not need to evaluated.
                System.Security.Cryptography.CryptographicException ce = e as System.Security.Cryptography.CryptographicException;

                // Only a CryptographicException with this one HResult is kept in ce; any other
                // exception leaves ce null, which triggers the warning below.
                if (ce != null && ce.HResult != unchecked((int)0x80070056))
                {
                    ce = null;
                }

                // Either way the method returns null instead of throwing, so callers can skip the
                // file and continue their scan.
                if (ce == null)
                {
                    TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a string that explains the type of certificate store.
        /// </summary>
        public override string ToString()
        {
            // Returns the normalized absolute store path set by the constructor.
            return this.StorePath;
        }

        #region ICertificateStore Members

        /// <summary>
        /// Returns the type of the certificate store.
        /// </summary>
        public string StoreType
        {
            // Always the constant "Directory".
            get { return SETTING_STORE_TYPE; }
        }

        /// <summary>
        /// The path to the store.
        /// </summary>
        public string StorePath
        {
            get { return m_storePath; }
        }

        /// <summary>
        /// Gets the validation options.
        /// </summary>
        public CertificateValidationOptions ValidationOptions
        {
            // Read straight from the settings object given to the constructor, so later changes to
            // that object show here.
            get { return m_settings.ValidationOptions; }
        }

        /// <summary>
        /// Add a certificate to the store.
        /// </summary>
        public void Add(ICertificate certificate, bool replaceExisting = true, bool savePrivateKey = false, string privateKeyPassword = null)
        {
            // All checks run before any file is touched, so a rejected call leaves the store
            // unchanged.
            if (certificate == null) { throw new ArgumentNullException("certificate"); }

            if (m_settings.ReadOnly)
            {
                throw new StatusException(StatusCodes.BadNotWritable, "Cannot update a read-only store.");
            }

            // Asking to save a private key fails when the certificate has none or when the store
            // has private keys disabled.
            if (savePrivateKey)
            {
                if (!certificate.HasPrivateKey)
                {
                    throw new ArgumentException("Certificate does not have a PrivateKey that can be saved.", "certificate");
                }

                if (m_settings.NoPrivateKeys)
                {
                    throw new StatusException(StatusCodes.BadNotWritable, "Cannot save private keys in a store that does not support private keys.");
                }
            }

            string fileName = String.Empty;

            // check if certificate already exists.
            var publicKeyFilePath = GetPublicKeyFilePath(certificate.Thumbprint);
            // An existing entry is found by thumbprint; with replaceExisting false it is an error,
            // otherwise its old files are removed before the new ones are written.
            if (!String.IsNullOrEmpty(publicKeyFilePath))
            {
                if (!replaceExisting)
                {
                    throw new StatusException(StatusCodes.Bad, "Certificate already exists in store.");
                }

                // delete existing files.
                var privateKeyFilePath = GetPrivateKeyFilePath(certificate.Thumbprint);
                // The private key path was looked up first because GetPrivateKeyFilePath finds the
                // PFX through the name of the DER file; once the DER file is deleted it would
                // return null and the old private key would remain.
                File.Delete(publicKeyFilePath);

                if (!String.IsNullOrEmpty(privateKeyFilePath))
                {
                    File.Delete(privateKeyFilePath);
                }
            }

            // determine name of file.
            fileName = GetFileName(certificate);

            // write the private key.
            if (certificate.HasPrivateKey && savePrivateKey)
            {
                // File names come from GetFileName, e.g. "My App [AB12]" is written as "private/My
                // App [AB12].pfx" and "certs/My App [AB12].der".
                if (m_noPrivateKeys)
                {
                    throw new StatusException(StatusCodes.Bad, "Store does not allow private keys to be saved.");
                }

                if (!m_privateKeys.Exists)
                {
                    m_privateKeys.Create();
                }

                // The PFX is exported with the given password; GetEnumerator loads PFX files with
                // an empty password, so a protected file is seen there only if loading with an
                // empty password succeeds.
                byte[] privateKey = certificate.InternalCertificate.Export(X509ContentType.Pfx, privateKeyPassword);
                File.WriteAllBytes(m_privateKeys.FullName + System.IO.Path.AltDirectorySeparatorChar + fileName + PFX_FILE_EXTENSION, privateKey);
            }

            // write the public key.
            if (!m_publicKeys.Exists)
            {
                // Recreated here in case the folder was removed after construction.
                m_publicKeys.Create();
            }

            // The public part is always written, even when a private key is saved too, so lookups
            // by thumbprint and GetPrivateKeyFilePath find the certificate through its DER file.
            File.WriteAllBytes(m_publicKeys.FullName + System.IO.Path.AltDirectorySeparatorChar + fileName + DER_FILE_EXTENSION, certificate.GetRawData(false));
        }

        /// <summary>
        /// Add a CRLs to the store.
        /// </summary>
        public void AddCRLs(IList<ICertificateRevocationList> crls, bool deleteExisting = false)
        {
            // Every entry is checked for null before anything is deleted, so a null in the list
            // leaves the existing CRLs in place.
            if (crls == null) { throw new ArgumentNullException("crls"); }

            foreach (var crl in crls)
            {
                if (crl == null) { throw new ArgumentNullException("crl"); }
            }

            if (m_settings.ReadOnly)
            {
                throw new StatusException(StatusCodes.BadNotWritable, "Cannot update a read-only store.");
            }

            // Every file in the crl folder is removed, whatever its extension; if a later AddCRL
            // fails, the removed files are not restored and CRLs added before the failure stay.
            if (deleteExisting)
            {
                string crlsFolder = System.IO.Path.Combine(m_storePath, SUBPATH_CRL);
                if (Directory.Exists(crlsFolder))
                {
                    foreach (var file in Directory.GetFiles(crlsFolder))
                    {
                        File.Delete(file);
                    }
                }
            }

            // Each CRL goes through AddCRL, which needs its issuer to be in the store and rescans
            // the store once per CRL.
            foreach (ICertificateRevocationList crl in crls)
            {
                AddCRL(crl);
            }
        }

        /// <summary>
        /// Finds the certificate with the specified thumbprint.
        /// </summary>
        /// <param name="thumbprint">The thumbprint.</param>
        /// <param name="needPrivateKey">if set to <c>true</c> the private key is required.</param>
        public ICertificate Find(string thumbprint, bool needPrivateKey = false)
        {
            // No subject name is given, so only the thumbprint filters; a null thumbprint returns
            // the first loadable certificate.
            return this.Find(null, thumbprint, needPrivateKey, null);
        }

        /// <summary>
        /// Finds the specified certificate.
        /// </summary>
        /// <param name="subjectName">Name of the subject.</param>
        /// <param name="thumbprint">The thumbprint.</param>
        /// <param name="needPrivateKey">if set to <c>true</c> the private key is required.</param>
        /// <param name="privateKeyPassword">The password used to access the private key.</param>
        /// <returns></returns>
        public ICertificate Find(string subjectName, string thumbprint, bool needPrivateKey = false, string privateKeyPassword = null)
        {
            // With needPrivateKey only PFX files are searched; a store with private keys disabled
            // then returns null even when a DER file matches.
            if (needPrivateKey)
            {
                if (!m_noPrivateKeys)
                {
                    if (m_privateKeys != null)
                    {
                        m_privateKeys.Refresh();

                        if (m_privateKeys.Exists)
                        {
                            // The password is applied to every PFX file; files that do not open
                            // with it make LoadPFXFile return null and are skipped.
                            foreach (FileInfo file in m_privateKeys.GetFiles(PFX_FILE_PATTERN))
                            {
                                try
                                {
                                    Certificate certificate = LoadPFXFile(file, privateKeyPassword);

                                    if (certificate == null)
                                    {
                                        continue;
                                    }

                                    // find matching certificate.
                                    if (Match(certificate, subjectName, thumbprint))
                                    {
                                        // The store path is set on the returned certificate so
                                        // callers can tell which store it came from.
                                        certificate.StorePath = this.StorePath;
                                        return certificate;
                                    }
                                }
                                catch (Exception e)
                                {
                                    TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without needPrivateKey only DER files are searched, so the returned certificate
                // carries no private key even when a PFX exists.
                m_publicKeys.Refresh();

                if (m_publicKeys.Exists)
                {
                    foreach (FileInfo file in m_publicKeys.GetFiles(DER_FILE_PATTERN))
                    {
                        try
                        {
                            Certificate certificate = new Certificate(file.FullName);

                            // find matching certificate.
                            if (this.Match(certificate, subjectName, thumbprint))
                            {
                                certificate.StorePath = this.StorePath;
                                return certificate;
                            }
                        }
                        catch (Exception e)
                        {
                            TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                        }
                    }
                }
            }

            // Null means no match; a file that failed to load counts as no match.
            return null;
        }

        /// <summary>
        /// Returns all of the CRLs in the store.
        /// </summary>
        /// <param name="issuer">The issuer.</param>
        public IList<ICertificateRevocationList> GetCRLs(ICertificate issuer = null)
        {
            // Returns a new list on each call, built by parsing every .crl file in the crl folder;
            // with no crl folder the list is empty.
            List<ICertificateRevocationList> crls = new List<ICertificateRevocationList>();

            DirectoryInfo directory = new DirectoryInfo(System.IO.Path.Combine(m_storePath, SUBPATH_CRL));

            if (directory.Exists)
            {
                foreach (FileInfo file in directory.GetFiles(CRL_FILE_PATTERN))
                {
                    // There is no catch around parsing here, so a file that fails to parse stops
                    // the call with the parser's exception.
                    ICertificateRevocationList crl = ParseCRL(File.ReadAllBytes(file.FullName));

                    // filter by issuer.
                    if (issuer != null)
                    {
                        // A CRL that carries an Issuer certificate is matched by thumbprint; one
                        // without it is matched by comparing the issuer's subject with the CRL
                        // issuer name.
                        if (!((crl.Issuer != null && issuer.Thumbprint == crl.Issuer.Thumbprint) ||
                            (crl.Issuer == null && SecurityUtils.CompareDistinguishedName(issuer.SubjectName, crl.IssuerName))))
                        {
                             continue;
                        }
                    }

                    crls.Add(crl);
                }
            }

            return crls;
        }

        /// <summary>
        /// Enumerates all of the certificates in the store.
        /// </summary>
        public IEnumerator<ICertificate> GetEnumerator()
        {
            // Certificates are keyed by thumbprint, so a certificate present as both PFX and DER,
            // or in several files, appears once.
            Dictionary<string, ICertificate> certificates = new Dictionary<string, ICertificate>();

            if (!this.m_noPrivateKeys)
            {
                if (m_privateKeys != null)
                {
                    m_privateKeys.Refresh();

                    if (m_privateKeys.Exists)
                    {
                        // PFX files are read first with an empty password so that, when both
                        // exist, the entry with the private key wins.
                        foreach (FileInfo file in m_privateKeys.GetFiles(PFX_FILE_PATTERN))
                        {
                            Certificate certificate = LoadPFXFile(file, String.Empty);

                            if (certificate != null)
                            {
                                certificate.StorePath = this.StorePath;
                                // A later PFX with the same thumbprint replaces an earlier one.
                                certificates[certificate.Thumbprint] = certificate;
                            }
                        }

                    }
                }
            }

            m_publicKeys.Refresh();
            if (m_publicKeys.Exists)
            {
                foreach (FileInfo file in m_publicKeys.GetFiles(DER_FILE_PATTERN))
                {
                    try
                    {
                        // DER files that fail to load are logged and skipped; PFX failures are
                        // handled inside LoadPFXFile.
                        Certificate certificate = new Certificate(file.FullName) { StorePath = this.StorePath };

                        // can be overwritten if private key exists in the PFX.
                        if (!certificates.ContainsKey(certificate.Thumbprint))
                        {
                            // A DER certificate is added only when no PFX with the same thumbprint
                            // was loaded.
                            certificates[certificate.Thumbprint] = certificate;
                        }
                    }
                    catch (Exception e)
                    {
                        TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                    }
                }
            }

            // The enumerator runs over a snapshot taken by this call; files added or removed later
            // are not seen, and the order follows the dictionary rather than the file names.
            return certificates.Values.GetEnumerator();

        }

        /// <summary>
        /// Finds the private key file path for the specified thumbprint.
        /// </summary>
        /// <param name="thumbprint">The thumbprint.</param>
        /// <returns>The file path for the private key.</returns>
        public string GetPrivateKeyFilePath(string thumbprint)
        {
            // Returns null when private keys are disabled or the private folder is missing.
            if (!m_noPrivateKeys)
            {
                if (m_privateKeys != null)
                {
                    m_privateKeys.Refresh();

                    if (m_privateKeys.Exists)
                    {
                        // The PFX is found by name, not by content: the DER file for the
                        // thumbprint is located first, so a PFX without a matching DER file is
                        // never found.
                        string fileName = GetPublicKeyFilePath(thumbprint);

                        if (fileName == null)
                        {
                            return null;
                        }

                        // Example: "/pki/own/certs/My App [AB12].der" loses its extension to give
                        // "/pki/own/certs/My App [AB12]"; the last dot is taken, so dots inside
                        // the common name stay.
                        int index = fileName.LastIndexOf('.');

                        if (index > 0)
                        {
                            fileName = fileName.Substring(0, index);
                        }

                        // Everything up to the last separator is dropped, leaving "My App [AB12]".
                        index = fileName.LastIndexOf(Path.DirectorySeparatorChar);

                        if (index > 0)
                        {
                            fileName = fileName.Substring(index + 1);
                        }

                        // The pattern "My App [AB12].*" matches the private key file whatever its
                        // extension.
                        fileName += ".*";

                        foreach (FileInfo file in m_privateKeys.GetFiles(fileName))
                        {
                            try
                            {
                                // The first file matching the pattern is returned.
                                return file.FullName;
                            }
                            catch (Exception e)
                            {
                                TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a status code indicating whether or not the certificate has been revoked.
        /// </summary>
        /// <param name="issuer">The certificate for the authority that issued the certificate being checked.</param>
        /// <param name="certificate">The certificate being checked.</param>
        public StatusCode IsRevoked(ICertificate issuer, ICertificate certificate)
        {
            // not possible to verify.
            if (issuer == null)
            {
                // Without an issuer no CRL can be checked, so the certificate counts as not
                // revoked.
                return StatusCodes.Good;
            }

            // check for bad input.
            if (certificate == null)
            {
                return StatusCodes.BadCertificateInvalid;
            }

            DirectoryInfo directory = new DirectoryInfo(System.IO.Path.Combine(m_storePath, SUBPATH_CRL));

            if (!directory.Exists)
            {
                // Without a crl folder there is no CRL to check, so the status is unknown rather
                // than good.
                return StatusCodes.BadCertificateRevocationUnknown;
            }

            // revocation is unknown until a CRL for the issuer has been checked.
            bool noCrlsFound = true;

            // Scans every CRL; the first verified CRL from the issuer that lists the certificate
            // ends the check with a revoked status.
            foreach (FileInfo file in directory.GetFiles(CRL_FILE_PATTERN))
            {
                try
                {
                    // A file that fails to parse or verify is logged and skipped, and does not
                    // count as a checked CRL.
                    ICertificateRevocationList crl = ParseCRL(File.ReadAllBytes(file.FullName));

                    // check issuer.
                    if (!SecurityUtils.CompareDistinguishedName(crl.IssuerName, issuer.SubjectName))
                    {
                        // CRLs from other issuers are skipped by issuer name.
                        continue;
                    }

                    // crl has been signed by the issuer.
                    if (!(crl.VerifySignature(issuer)))
                    {
                        // A CRL is trusted only if the issuer's key verifies its signature;
                        // otherwise it is skipped and does not count as checked.
                        continue;
                    }

                    // check for revocation.
                    if (crl.IsRevoked(certificate))
                    {
                        // check if the certificate is used to sign other certificates.
                        if (certificate.IsCertificateAuthority)
                        {
                            // A revoked certificate that is itself a certificate authority gets
                            // its own status, as certificates it signed are affected.
                            return StatusCodes.BadCertificateIssuerRevoked;
                        }

                        return StatusCodes.BadCertificateRevoked;
                    }

                    // Set only after a CRL from this issuer was verified and did not list the
                    // certificate.
                    noCrlsFound = false;
                }
                catch (Exception e)
                {
                    TraceBase.Warning("Invalid CRL found in store: " + file.Name + " " + e.Message.Trim());
                }
            }

            // Good is returned only if at least one verified CRL from the issuer was checked;
            // otherwise the result is unknown.
            if (noCrlsFound)
            {
                return StatusCodes.BadCertificateRevocationUnknown;
            }

            return StatusCodes.Good;
        }

        /// <summary>
        /// Returns the CRL object for the buffer provided.
        /// </summary>
        public ICertificateRevocationList ParseCRL(byte[] derData)
        {
            // A new factory is created for every CRL and disposed right after loading, so nothing
            // from the provider is kept between calls.
            using (ICertificateFactory factory = SecurityProvider.CreateCertificateFactory())
            {
                return factory.LoadCRL(derData);
            }
        }

        /// <summary>
        /// Removes the certificate with the specified thumbprint from the store.
        /// </summary>
        /// <param name="thumbprint">The thumbprint.</param>
        public void Remove(string thumbprint)
        {
            // An unknown thumbprint is not an error; nothing is deleted.
            if (m_settings.ReadOnly)
            {
                throw new StatusException(StatusCodes.BadNotWritable, "Cannot update a read-only store.");
            }

            // After the loop certificate holds the last certificate loaded, which is the match
            // only when publicKeyFile is set; that is why both are checked below.
            FileInfo publicKeyFile = null;
            Certificate certificate = null;

            // delete the certificate.
            if (m_publicKeys.Exists)
            {
                foreach (FileInfo file in m_publicKeys.GetFiles(DER_FILE_PATTERN))
                {
                    try
                    {
                        // The thumbprint is compared with ==, so the text and its case must equal
                        // the certificate's Thumbprint exactly.
                        certificate = new Certificate(file.FullName);

                        // find matching certificate.
                        if (thumbprint == certificate.Thumbprint)
                        {
                            // Only the first matching DER file is deleted and the scan stops.
                            file.Delete();
                            publicKeyFile = file;
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        TraceBase.Warning("Invalid certificate found in store: " + file.Name + " " + e.Message.Trim());
                    }
                }
            }

            // delete CRLs issued by the certificate.
            if (publicKeyFile != null && certificate != null && certificate.IsCertificateAuthority)
            {
                // CRLs are removed only when the removed certificate is a certificate authority.
                DirectoryInfo directory = new DirectoryInfo(System.IO.Path.Combine(m_storePath, SUBPATH_CRL));

                if (directory.Exists)
                {
                    foreach (FileInfo file in directory.GetFiles(CRL_FILE_PATTERN))
                    {
                        // Unlike the DER scan above, this loop has no catch, so a CRL file that
                        // fails to parse stops the removal with an exception after the DER file is
                        // already gone.
                        ICertificateRevocationList crl = ParseCRL(File.ReadAllBytes(file.FullName));

                        if (SecurityUtils.CompareDistinguishedName(crl.IssuerName, certificate.SubjectName))
                        {
                            if (crl.VerifySignature(certificate))
                            {
                                // A CRL is deleted only when its issuer name equals the removed
                                // certificate's subject and its signature verifies with that
                                // certificate.
                                file.Delete();
                            }
                        }
                    }
                }
            }

            // delete the private key.
            if (publicKeyFile != null)
            {
                if (m_privateKeys != null)
                {
                    if (m_privateKeys.Exists)
                    {
                        // The private key is found by the removed DER file's name, e.g. "My App
                        // [AB12].der" gives the pattern "My App [AB12].*".
                        string fileName = String.Empty;

                        // strip of the file extension.
                        fileName += publicKeyFile.Name.Substring(0, publicKeyFile.Name.Length - DER_FILE_EXTENSION.Length);
                        fileName += ".*";

                        foreach (FileInfo file in m_privateKeys.GetFiles(fileName))
                        {
                            try
                            {
                                // Each matching file is deleted; a failure is logged and the rest
                                // are still tried.
                                file.Delete();
                            }
                            catch (Exception e)
                            {
                                TraceBase.Warning("Could not delete private key from store: " + file.Name + " " + e.Message);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region IEnumerable Members

        /// <summary>
        /// The non-generic enumerator returns the same snapshot as the generic one.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// An overrideable version of the Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the flag is set; no other resource is released here.
            if (!m_disposedValue)
            {
                m_disposedValue = true;
            }
        }

        private bool m_disposedValue = false;

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // Calls the virtual overload so that derived classes can add their own cleanup.
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// Settings given to the constructor; ReadOnly, NoPrivateKeys and ValidationOptions are
        /// read from it.
        /// </summary>
        private CertificateStoreSettings m_settings;
        private const string SETTING_STORE_TYPE = "Directory";
        /// <summary>
        /// Subfolder for DER certificates, under the store root.
        /// </summary>
        private const string SUBPATH_CERTS = "certs";
        /// <summary>
        /// Subfolder for CRLs; it is created on the first AddCRL, not by the constructor.
        /// </summary>
        private const string SUBPATH_CRL = "crl";
        /// <summary>
        /// Subfolder for PFX files holding private keys.
        /// </summary>
        private const string SUBPATH_PRIVATE = "private";
        /// <summary>
        /// File extension for certificates in DER format.
        /// </summary>
        private const string DER_FILE_EXTENSION = ".der";
        /// <summary>
        /// File pattern used in search for public keys.
        /// </summary>
        private const string DER_FILE_PATTERN = "*" + DER_FILE_EXTENSION;
        /// <summary>
        /// File extension for certificates in PFX format.
        /// </summary>
        private const string PFX_FILE_EXTENSION = ".pfx";
        /// <summary>
        /// File pattern used in search for private keys.
        /// </summary>
        private const string PFX_FILE_PATTERN = "*" + PFX_FILE_EXTENSION;
        /// <summary>
        /// File extension for revocation lists (CRLs).
        /// </summary>
        private const string CRL_FILEEXTENSION = ".crl";
        /// <summary>
        /// File pattern used in search for revocation lists (CRLs).
        /// </summary>
        private const string CRL_FILE_PATTERN = "*" + CRL_FILEEXTENSION;
        /// <summary>
        /// List of invalid characters for file names.
        /// </summary>
        private const string INVALID_FILE_CHARS = "<>:\"/\\|?*";

        /// <summary>
        /// Absolute, normalized store root; the crl folder path is built from it on each use.
        /// </summary>
        private string m_storePath;
        /// <summary>
        /// Folder scanned for DER files; usually root/certs, but the root itself when the
        /// constructor fell back for stores without private keys.
        /// </summary>
        private DirectoryInfo m_publicKeys;
        /// <summary>
        /// Folder for PFX files; it is always set, but exists only if created by the constructor or
        /// by Add.
        /// </summary>
        private DirectoryInfo m_privateKeys;
        /// <summary>
        /// Copy of settings.NoPrivateKeys taken at construction.
        /// </summary>
        private bool m_noPrivateKeys;
    }
}
