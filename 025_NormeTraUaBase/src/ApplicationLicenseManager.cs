/*
 * Keeps one encrypted license per process and turns it into a verified ApplicationLicense on
 * request. AddProcessLicenses reads an XML-serialized EncryptedLicense from an assembly manifest
 * resource, verifies it, checks its expiry and caches it in s_license under s_lock. FindLicense,
 * GetAvailableLicense and CheckProductUri all read that cache and return null or skip their checks
 * while it is empty. Verification goes through LicensedProduct, which rebuilds a certificate from
 * the base64 product key and checks the signature appended to the license bytes with a crypto
 * provider from the shared security provider. EncryptLicense goes the other way: it signs
 * serialized license bytes and packs the key and the data as base64 strings, which SaveLicence and
 * LoadLicense move to and from files or streams as XML.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Manages the application license and validates it by using the product key.
    /// </summary>
    public static class ApplicationLicenseManager
    {
        /// <summary>
        /// Initializes the license seed.
        /// </summary>
        internal static void Initialize()
        {
            // s_seed is written under the same lock object that guards s_license, so the write is
            // ordered with the other locked members.
            lock(s_lock)
            {
                // Each call replaces the seed with a fresh random Guid.
                s_seed = Guid.NewGuid();
            }
        }
        #region Private Properties

        /// <summary>
        /// Gets the security provider.
        /// </summary>
        /// <value>The security provider.</value>
        private static ISecurityProvider SecurityProvider
        {
            get
            {
                // Returns the one DefaultSecurityProvider created by the field initializer. Every
                // validation in ApplicationLicenseManager goes through this instance.
                return s_securityProvider;
            }
        }

        #endregion

        /// <summary>
        /// Find the license for the specified product.
        /// </summary>
        /// <remarks>
        /// If no product key is specified the default product key is used.
        /// </remarks>
        public static ApplicationLicense FindLicense(string productKey)
        {
            // A null key falls back to TestKey, so the empty check below only fires for an empty
            // string.
            if (productKey == null)
            {
                productKey = TestKey;
            }

            // Only an empty string reaches this branch, because null was replaced above. The
            // method returns null without looking at the cache.
            if (String.IsNullOrEmpty(productKey))
            {
                productKey = TestKey;
                TraceBase<TraceStackModuleInfo>.Error("FindLicense Failed: ProductKey is empty.");
                return null;
            }

            ApplicationLicense license = null;

            // The cache is read and validated under the lock, so a concurrent ClearProcessLicenses
            // or AddProcessLicenses cannot swap the license in the middle of the check.
            lock (s_lock)
            {
                // s_license stays null until AddProcessLicenses succeeds, and becomes null again
                // after ClearProcessLicenses.
                if (s_license == null)
                {
                    TraceBase<TraceStackModuleInfo>.Error("FindLicense failed because AddProcessLicenses was not called.");
                    return null;
                }

                // This object is built before the key comparison. A key that is not valid base64
                // or not a readable certificate therefore throws out of FindLicense here instead
                // of producing a null result.
                LicensedProduct requestedProduct = new LicensedProduct(productKey);

                // This is an exact, case-sensitive string comparison. The requested key must equal
                // the cached base64 key character for character.
                if (s_license.ProductKey != productKey)
                {
                    TraceBase<TraceStackModuleInfo>.Error("FindLicense Failed: ProductKey mismatch ({0} != {1}).", s_license.ProductKey, productKey);
                    return null;
                }

                // ValidateLicense traps errors and returns null, so this step only acts as a gate.
                // Its result is overwritten below.
                license = ValidateLicense(s_license);

                if (license == null)
                {
                    TraceBase<TraceStackModuleInfo>.Error("Validate License against self failed: Id={0} Key={1}", s_license.ProductId, s_license.ProductKey);
                    return null;
                }

                // The license is verified a second time, this time with the caller's
                // LicensedProduct. Unlike ValidateLicense, exceptions from ValidateLicence
                // propagate to the caller here. Because the keys are equal, both checks use the
                // same certificate.
                license = requestedProduct.ValidateLicence(SecurityProvider, s_license.EncryptedData);
            }

            return license;
        }

        /// <summary>
        /// Get the license without checking the product key. Returns null if no license is available.
        /// </summary>
        public static ApplicationLicense GetAvailableLicense()
        {
            ApplicationLicense license = null;

            // A null result means either that nothing is cached or that validation failed. Callers
            // cannot tell these two cases apart.
            lock (s_lock)
            {
                if (s_license != null)
                {
                    license = ValidateLicense(s_license);
                }
            }

            return license;
        }
        
        /// <summary>
        /// Validates the specified license.
        /// </summary>
        /// <returns>
        /// The validated license or null if the license could not be validated.
        /// </returns>
        private static ApplicationLicense ValidateLicense(EncryptedLicense license)
        {
            // This is a two-stage check. A product key that cannot become a certificate, or
            // encrypted data that fails verification, is traced and turned into null instead of an
            // exception.
            LicensedProduct product = null;
                        
            try
            {
                product = new LicensedProduct(license.ProductKey);
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.Error(
                    e, 
                    "The ProductKey for ProductId ({0}) does not appear to be valid. Ignoring.",
                    license.ProductId);

                return null;
            }

            ApplicationLicense applicationLicense = null;

            try
            {
                // ValidateLicence throws on a bad signature or on unreadable data. An expired
                // license is not rejected there: it comes back with only a traced warning.
                applicationLicense = product.ValidateLicence(SecurityProvider, license.EncryptedData);
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.Error(
                    e, 
                    "The application license for ProductId ({0}) does not appear to be valid. Ignoring.",
                    license.ProductId);

                return null;
            }

            return applicationLicense;
        }

        #region Load and Save Function

        /// <summary>
        /// Saves the license to a file.
        /// </summary>
        /// <params name="filePath">The file path.</params>
        /// <params name="license">The license to save.</params>
        public static void SaveLicence(string filePath, EncryptedLicense license)
        {
            // FileMode.Create truncates an existing file, and FileShare.None keeps other handles
            // out while the XML is written. The using block closes the file even when
            // serialization fails.
            using (Stream ostrm = File.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SaveLicence(ostrm, license);
            }
        }

        /// <summary>
        /// Saves the license to a stream.
        /// </summary>
        /// <params name="istrm">The output stream.</params>
        /// <params name="license">The license to save.</params>
        public static void SaveLicence(Stream ostrm, EncryptedLicense license)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EncryptedLicense));
                serializer.Serialize(ostrm, license);
            }
            catch (Exception)
            {
                // Any serializer failure is replaced by an ApplicationLicenseException with no
                // product and no inner exception.
                throw new ApplicationLicenseException((LicensedProduct)null, "Could not save license.");
            }
        }

        /// <summary>
        /// Loads a set of licenses from the file.
        /// </summary>
        /// <params name="filePath">The file path.</params>
        /// <returns></returns>
        public static EncryptedLicense LoadLicenses(string filePath)
        {
            // FileShare.ReadWrite lets the file be read while another handle has it open for
            // writing. Despite the plural name, a single EncryptedLicense is returned.
            using (Stream istrm = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return LoadLicense(istrm);
            }
        }

        /// <summary>
        /// Loads the license from the stream.
        /// </summary>
        /// <params name="istrm">The input stream.</params>
        /// <returns></returns>
        public static EncryptedLicense LoadLicense(Stream istrm)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(EncryptedLicense));
            // No exception translation happens here, so a malformed document surfaces as the
            // InvalidOperationException thrown by XmlSerializer.
            return (EncryptedLicense)serializer.Deserialize(istrm);
        }
        #endregion

        #region Internal Functions

        /// <summary>
        /// Adds a set of encrypted licenses the licenses for the current process.
        /// </summary>
        /// <param name="assembly">The assembly which is requesting a license.</param>
        /// <param name="resourcePath">The path of the assembly from the root namespace.</param>
        public static void AddProcessLicenses(Assembly assembly, string resourcePath)
        {
            // This entry trace is paired with the exit trace in the finally block below.
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> ApplicationLicenseManager.AddProcessLicenses");
            }

            // An empty path also throws ArgumentNullException. This throw happens before the try,
            // so the exit trace in finally is not written.
            if (String.IsNullOrEmpty(resourcePath))
            {
                throw new ArgumentNullException("resourcePath");
            }

            // The source assembly is chosen in order: the argument, then the platform entry
            // assembly, then the calling assembly.
            if (assembly == null)
            {
                assembly = PlatformUtils.GetEntryAssembly();
            }
            #region Default LicenseLoading (Uses Resources)

            try
            {
                // determine the calling assembly.
                if (assembly == null)
                {
                    // GetCallingAssembly returns the assembly of the method that called
                    // AddProcessLicenses.
                    assembly = Assembly.GetCallingAssembly();
                }

                // The exact manifest resource name is tried first. GetManifestResourceStream
                // returns null when no resource has that name.
                Stream istrm = assembly.GetManifestResourceStream(resourcePath);

                if (istrm == null)
                {
                    var resources = assembly.GetManifestResourceNames();
                    foreach (var resource in resources)
                    {
                        // The fallback takes the first resource whose name ends with the path,
                        // ignoring case. For example, "License.xml" matches
                        // "App.Resources.License.xml". When several names share the suffix, the
                        // first one in GetManifestResourceNames order wins.
                        if (resource.EndsWith(resourcePath, StringComparison.OrdinalIgnoreCase))
                        {
                            istrm = assembly.GetManifestResourceStream(resource);
                            break;
                        }
                    }

                    if (istrm == null)
                    {
                        // Format puts the assembly name at index 0 and the path at index 1, so
                        // Path shows resourcePath even though it is listed second in the
                        // arguments.
                        throw new ApplicationLicenseException(String.Format(
                            "The application license was not found. Path='{1}' Assembly='{0}'",
                            assembly.GetName().Name,
                            resourcePath));
                    }
                }

                // load license.
                using (istrm)
                {
                    // The enclosing using disposes the resource stream on every exit from this
                    // block, including the throws below.
                    XmlSerializer serializer = new XmlSerializer(typeof(EncryptedLicense));
                    EncryptedLicense licence = null;

                    try
                    {
                        licence = (EncryptedLicense)serializer.Deserialize(istrm);
                    }
                    catch (Exception e)
                    {
                        // A parse failure is traced and rethrown with the executing assembly's
                        // four-part version in the message. The original exception is not attached
                        // as the inner exception.
                        Version version = Assembly.GetExecutingAssembly().GetName().Version;
                        string text = "The application license at '" + resourcePath + "' could not be parsed. ";
                        text += "Please ensure you have a license file for NormeTra .NET SDK Version " + String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
                        TraceBase<TraceStackModuleInfo>.Error(e, text);
                        throw new ApplicationLicenseException(text);
                    }

                    // validate.
                    LicensedProduct product = null;

                    try
                    {
                        product = new LicensedProduct(licence.ProductKey);
                    }
                    catch (Exception e)
                    {
                        TraceBase<TraceStackModuleInfo>.Error(e, "The ProductKey for ProductId ({0}) does not appear to be valid. Ignoring.", licence.ProductId);
                    }

                    ApplicationLicense applicationLicense = null;

                    try
                    {
                        // On a verification failure the message carries the version of the
                        // assembly that defines NodeId, and the original exception is kept as the
                        // inner exception.
                        applicationLicense = product.ValidateLicence(SecurityProvider, licence.EncryptedData);
                    }
                    catch (Exception e)
                    {
                        Version version = PlatformUtils.GetAssembly(typeof(NodeId)).GetName().Version;
                        string text = "The application license for ProductId (" + licence.ProductId + ") is not valid. ";
                        text += "Please ensure you have a license file for NormeTra .NET SDK Version " + String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
                        TraceBase<TraceStackModuleInfo>.Error(e, text);
                        throw new ApplicationLicenseException(product, text, e);
                    }

                    // check if license has expired.
                    if (applicationLicense.ExpiryDate > DateTime.MinValue)
                    {
                        // An ExpiryDate of DateTime.MinValue means no expiry. Any later date that
                        // lies before the current UTC time aborts loading, and a license cached
                        // earlier stays in place.
                        if (applicationLicense.ExpiryDate < DateTime.UtcNow)
                        {
                            string text = "The application license for ProductId (" + licence.ProductId + ") expired on " + applicationLicense.ExpiryDate.ToString("yyyy-MM-dd") + ".";
                            TraceBase<TraceStackModuleInfo>.Error(text);
                            throw new ApplicationLicenseException(product, text);
                        }

                        // A dated license that is still valid is only reported, and only when Info
                        // tracing is on.
                        string warning = "The application license for ProductId (" + licence.ProductId + ") expires on " + applicationLicense.ExpiryDate.ToString("yyyy-MM-dd") + ".";

                        if (TraceBase<TraceStackModuleInfo>.IncludeInfo)
                        {
                            TraceBase<TraceStackModuleInfo>.Info(warning);
                        }
                    }

                    if (applicationLicense.IsTrial)
                    {
                        // The trial notice is traced at Error level, but loading continues and the
                        // trial license is cached like any other.
                        TraceBase<TraceStackModuleInfo>.Error("The application license for ProductId (" + licence.ProductId + ") is only a trial and will stop working after 1 hour.");
                    }

                    // cache license for process.
                    lock (s_lock)
                    {
                        // This replaces any license cached earlier. Only one license is kept per
                        // process: the last one that loaded successfully.
                        s_license = licence;
                    }
                }
            }
            finally
            {
                // The finally block writes the exit trace both on success and when anything inside
                // the try throws.
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= ApplicationLicenseManager.AddProcessLicenses");
                }
            }
            #endregion

        }

        /// <summary>
        /// Clears any licenses the process has cached.
        /// </summary>
        public static void ClearProcessLicenses()
        {
            lock (s_lock)
            {
                TraceBase<TraceStackModuleInfo>.Info("ClearProcessLicenses called!!!");
                // After this call FindLicense and GetAvailableLicense return null until
                // AddProcessLicenses succeeds again.
                s_license = null;
            }
        }

        /// <summary>
        /// Checks if the application description is licensed to provide the server functionality.
        /// </summary>
        public static void CheckProductUri(ApplicationDescription application)
        {
            // A null description is accepted and causes no check.
            if (application != null)
            {
                if (application.ApplicationType == ApplicationType.Client || application.ApplicationType == ApplicationType.ClientAndServer)
                {
                    // FindLicense(TestKey) returns a license only when the cached license's key
                    // equals TestKey. Otherwise it returns null and the check is skipped. An empty
                    // ProductUriClient also disables the check, and the URI comparison is exact
                    // and case-sensitive.
                    ApplicationLicense license = FindLicense(TestKey);

                    if (license != null && !String.IsNullOrEmpty(license.ProductUriClient))
                    {
                        if (license.ProductUriClient != application.ProductUri)
                        {
                            throw new ApplicationLicenseException("Client Product URI does not match the license Product URI.");
                        }
                    }
                }

                // ClientAndServer runs both branches. Its ProductUri must therefore match the
                // client URI and the server URI whenever both are set.
                if (application.ApplicationType == ApplicationType.Server || application.ApplicationType == ApplicationType.ClientAndServer)
                {
                    ApplicationLicense license = FindLicense(TestKey);

                    if (license != null && !String.IsNullOrEmpty(license.ProductUriServer))
                    {
                        if (license.ProductUriServer != application.ProductUri)
                        {
                            throw new ApplicationLicenseException("Server Product URI does not match the license Product URI.");
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// FindLicense uses this key when it is given null, and CheckProductUri always passes it.
        /// </summary>
        private const string TestKey = "YOUR_PRODUCT_KEY";
        /// <summary>
        /// Written only by Initialize.
        /// </summary>
        private static Guid s_seed;
        /// <summary>
        /// The single cached license. AddProcessLicenses writes it, ClearProcessLicenses resets it,
        /// and it is read only under s_lock.
        /// </summary>
        private static EncryptedLicense s_license;
        /// <summary>
        /// Created once, when the type is initialized, and shared by all static calls.
        /// </summary>
        private static ISecurityProvider s_securityProvider = new DefaultSecurityProvider();
        /// <summary>
        /// Guards s_seed and s_license.
        /// </summary>
        private static object s_lock = new SecureLock();
        #endregion
    }

    /// <summary>
    /// Holds information about the licensed product.
    /// </summary>
    [XmlRoot(Namespace = "http://www.normetra.com/licensing/")]
    public class LicensedProduct : IFormattable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensedProduct"/> class.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        public LicensedProduct(ICertificate certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            // The subject is split into distinguished-name fields. "CN=" becomes ProductId and
            // "O=" becomes ProductVendorName. Other fields are ignored, and a later duplicate
            // overwrites an earlier one. For example, "CN=X, O=Y" gives ProductId X and vendor Y.
            var fields = SecurityUtils.ParseDistinguishedName(certificate.SubjectName);

            foreach (string field in fields)
            {
                if (field.StartsWith("CN="))
                {
                    this.ProductId = field.Substring(3);
                    // A CN field skips the O check.
                    continue;
                }

                if (field.StartsWith("O="))
                {
                    this.ProductVendorName = field.Substring(2);
                }
            }

            this.Certificate = certificate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensedProduct"/> class.
        /// </summary>
        /// <param name="productKey">The product key.</param>
        public LicensedProduct(string productKey)
        {
            // An empty key is rejected the same way as null.
            if (String.IsNullOrEmpty(productKey))
            {
                throw new ArgumentNullException("productKey");
            }

            // The key is the base64 form of a certificate blob. FormatException on invalid base64
            // propagates to the caller.
            byte[] rawData = Convert.FromBase64String(productKey);

            using (SecureString password = new SecureString())
            {
                // The certificate is loaded with an empty SecureString as its password. UserKeySet
                // and Exportable govern how a private key in the blob, if there is one, is stored.
                X509Certificate2 certificate = new X509Certificate2(
                    rawData,
                    password,
                    X509KeyStorageFlags.UserKeySet | X509KeyStorageFlags.Exportable);

                var fields = SecurityUtils.ParseDistinguishedName(certificate.Subject);

                foreach (string field in fields)
                {
                    if (field.StartsWith("CN="))
                    {
                        this.ProductId = field.Substring(3);
                        continue;
                    }

                    if (field.StartsWith("O="))
                    {
                        this.ProductVendorName = field.Substring(2);
                    }
                }

                // The platform certificate is wrapped so that the crypto provider receives an
                // ICertificate.
                this.Certificate = new Certificate(certificate);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        [XmlElement]
        public string ProductId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the product vendor.
        /// </summary>
        /// <value>The name of the product vendor.</value>
        [XmlElement]
        public string ProductVendorName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the certificate associated with the product.
        /// </summary>
        /// <value>The certificate.</value>
        public ICertificate Certificate
        {
            get;
            // Set only by the constructors. Signing and verification both use this certificate.
            private set;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Encrypts the license using the certificate.
        /// </summary>
        public EncryptedLicense EncryptLicense(ISecurityProvider securityProvider, ApplicationLicense license)
        {
            try
            {
                // generate a license id.
                if (String.IsNullOrEmpty(license.Guid))
                {
                    // A missing Guid is generated, so the license object the caller passed in is
                    // modified.
                    license.Guid = Guid.NewGuid().ToString();
                }

                // generate the serialized license bytes.
                MemoryStream ostrm = new MemoryStream();
                // These serialized bytes are exactly what gets signed, and what ValidateLicence
                // later deserializes.
                license.Serialize(ostrm);
                ostrm.ToArray();
                byte[] data = ostrm.ToArray();

                // calculate the signature.
                byte[] signature = null;
                // EncryptLicense and ValidateLicence request the same security profile URI, so the
                // signature algorithm and size match between signing and verifying.
                ICryptoProvider cryptoProvider = securityProvider.CreateCryptoProvider(new CryptoProviderSettings()
                {
                    SecurityProfileUri = "http://opcfoundation.org/UA/SecurityPolicy#Basic256"
                });

                using (cryptoProvider)
                {
                    // The buffer is sized to the provider's asymmetric signature size for this
                    // certificate. ValidateLicence uses the same size to split the data from the
                    // signature, because the concatenated blob has the data first and the
                    // signature last.
                    signature = new byte[cryptoProvider.GetAsymmetricSignatureSize(Certificate)];

                    cryptoProvider.AsymmetricSign(
                        Certificate,
                        new ArraySegment<byte>(data),
                        new ArraySegment<byte>(signature));
                }

                // compile encrypted license.
                byte[] encryptedLicense = SecurityUtils.Concat(data, signature);

                // return the encrypted license.
                return new EncryptedLicense()
                {
                    ProductId = license.ProductId,
                    ProductKey = Convert.ToBase64String(Certificate.GetRawData(false)),
                    EncryptedData = Convert.ToBase64String(encryptedLicense)
                };
            }
            catch (Exception)
            {
                // Every failure, including a null argument, becomes this exception, without the
                // inner exception.
                throw new ApplicationLicenseException(this, "Could not create license.");
            }
        }

        /// <summary>
        /// Verifies the key and throws an exception if the product or licence key is invalid.
        /// </summary>
        public ApplicationLicense ValidateLicence(ISecurityProvider securityProvider, string licence)
        {
            ApplicationLicense license = null;

            try
            {
                // Invalid base64 throws FormatException, which is caught below and wrapped.
                byte[] encryptedLicense = Convert.FromBase64String(licence);

                // extract the signature from the end of the licence.
                int count = encryptedLicense.Length;
                
                ICryptoProvider cryptoProvider = securityProvider.CreateCryptoProvider(new CryptoProviderSettings()
                {
                    SecurityProfileUri = "http://opcfoundation.org/UA/SecurityPolicy#Basic256"
                });

                bool verified = false;

                using (cryptoProvider)
                {
                    // get the size of asymmetric signature
                    int signatureSize = cryptoProvider.GetAsymmetricSignatureSize(Certificate);
                    // Example: with a 556-byte blob and a 256-byte signature size, count becomes
                    // 300. Bytes 0 to 299 are the signed data and bytes 300 to 555 are the
                    // signature. A blob shorter than the signature makes the ArraySegment
                    // arguments invalid, which also ends up in the catch block.
                    count -= signatureSize;

                    // calculate hash of the signed content
                    verified = cryptoProvider.AsymmetricVerify(
                        Certificate,
                        new ArraySegment<byte>(encryptedLicense, 0, count),
                        new ArraySegment<byte>(encryptedLicense, count, signatureSize));
                }

                // verify with certificate.
                if (verified)
                {
                    // Only the verified bytes, without the signature tail, are deserialized.
                    using (MemoryStream istrm = new MemoryStream(encryptedLicense, 0, count))
                    {
                        license = ApplicationLicense.Deserialize(istrm);
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try is reported as this exception, with the original
                // exception attached.
                throw new ApplicationLicenseException(this, "Could not verify license key.", e);
            }

            // sanity check.
            if (license == null)
            {
                // Reached when the signature did not verify, since license then stays null, or
                // when deserialization produced null.
                throw new ApplicationLicenseException(this, "License is not valid.");
            }

            // check expiry.
            if (license.ExpiryDate != DateTime.MinValue && license.ExpiryDate < DateTime.UtcNow)
            {
                // An expired license is still returned, with only a warning traced. Rejecting it
                // on expiry is left to callers such as AddProcessLicenses.
                TraceBase<TraceStackModuleInfo>.Warning("License key has expired. Falling back to trial");
            }

            return license;
        }

        /// <summary>
        /// Returns the product id.
        /// </summary>
        public override string ToString()
        {
            // ProductId is returned as is, so the result can be null when no CN field was found.
            return ToString(null, null);
        }

        /// <summary>
        /// Returns the product id.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Only a null or empty format is accepted, and formatProvider is ignored.
            if (!string.IsNullOrEmpty(format))
            {
                throw new FormatException("The format string is not supported. '" + format + "'");
            }

            return ProductId;
        }
        #endregion
    }
}
