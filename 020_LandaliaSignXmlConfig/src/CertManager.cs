/*
 * Loads one signing certificate and checks that it chains up to two CA certificates embedded in
 * the assembly. Each instance reads both CA certificates from manifest resources when it is
 * created. The leaf certificate comes from a file, from the current user's personal store by
 * subject name, or from a chain that has already been built. Building the leaf also builds the
 * chain that IsOfficialLandalia inspects. Dispose releases every certificate and chain the
 * instance holds, including a chain passed to the constructor.
 */
namespace Landalia.SignXmlConfig
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Security;
    using System.Security.Cryptography.X509Certificates;

    public class CertManager: IDisposable
    {
        private readonly string certificateName;
        private readonly string certificatePath;
        private readonly SecureString? password;

        private X509Certificate2? certificate;

        /// <summary>
        /// The path takes priority over any name when the certificate is loaded; the password is
        /// used only when it is non-empty.
        /// </summary>
        public CertManager(string certificatePath, SecureString? password)
        {
            this.certificatePath = certificatePath;
            this.password = password;
        }

        public CertManager(string certificateName)
        {
            this.certificateName = certificateName;
        }

        /// <summary>
        /// The first chain element is taken as the leaf, so Certificate returns it without loading
        /// or building anything, and this instance then owns and disposes the chain.
        /// </summary>
        public CertManager(X509Chain cfX509Chain)
        {
            certificate = cfX509Chain.ChainElements[0].Certificate;
            CfX509Chain = cfX509Chain;
        }

        public void Dispose()
        {
            password?.Dispose();
            certificate?.Dispose();
            RootCaCertificate?.Dispose();
            SignCaCertificate?.Dispose();
            CfX509Chain?.Dispose();
        }

        /// <summary>
        /// Property initializers run before every constructor body, so all three constructors read
        /// both embedded CA certificates.
        /// </summary>
        public X509Certificate2? RootCaCertificate { get; } = ReadCertificate("landalia_Opc_UA_Root_CA.der");

        public X509Certificate2? SignCaCertificate { get; } = ReadCertificate("landalia_Opc_UA_SignConfig_CA.der");

        public X509Certificate2? Certificate
        {
            get
            {
                if (certificate != null)
                {
                    return certificate;
                }

                // Loading is lazy; if the chain build below fails, the field is reset to null, so
                // the next access loads and builds again.
                certificate = InitializeCertificate();
                if (certificate == null)
                {
                    return certificate;
                }

                // The embedded CAs are added as extra candidates so the chain can be completed
                // without installing them; revocation is not checked, and with no verification
                // flags Build fails on any other chain error.
                CfX509Chain = new X509Chain
                              {
                                  ChainPolicy = new X509ChainPolicy()
                                                {
                                                    RevocationFlag = X509RevocationFlag.EndCertificateOnly,
                                                    RevocationMode = X509RevocationMode.NoCheck,
                                                    VerificationFlags = X509VerificationFlags.NoFlag,
                                                    ExtraStore = { RootCaCertificate, SignCaCertificate }
                                                }
                              };

                if (!CfX509Chain.Build(certificate))
                {
                    certificate.Dispose();
                    certificate = null;
                    return null;
                }

                return certificate;
            }
        }

        public X509Chain? CfX509Chain { get; private set; }

        /// <summary>
        /// At least three elements are required, for example leaf, then signing CA, then root
        /// (Count 3). Element 1 must match the signing CA and element 2 the root, compared by
        /// thumbprint ignoring case; a missing embedded CA makes the comparison false.
        /// </summary>
        public bool IsOfficialLandalia() =>
            Certificate != null && CfX509Chain.ChainElements.Count > 2 &&
            string.Equals(CfX509Chain.ChainElements[1].Certificate.Thumbprint, SignCaCertificate?.Thumbprint, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(CfX509Chain.ChainElements[2].Certificate.Thumbprint, RootCaCertificate?.Thumbprint, StringComparison.OrdinalIgnoreCase);

        private static X509Certificate2? ReadCertificate(string name)
        {
            // Resource names are the default namespace followed by the file name; a missing or
            // empty resource yields null rather than an exception.
            using (Stream? stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Landalia.SignXmlConfig." + name))
            {
                if (stream == null || stream.Length <= 0)
                {
                    return null;
                }

                byte[] buffer = new byte[stream.Length];
                stream.ReadExactly(buffer, 0, (int) stream.Length);
                return new X509Certificate2(buffer);
            }
        }

        private X509Certificate2? InitializeCertificate()
        {
            if (!string.IsNullOrEmpty(certificatePath))
            {
                try
                {
                    return password?.Length > 0 ? new X509Certificate2(certificatePath, password) : new X509Certificate2(certificatePath);
                }
                catch (System.Security.Cryptography.CryptographicException ce)
                {
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.CorruptedCertificateFile,
                        $"Certificate file '{certificatePath}' cannot be read.", ce);
                }
            }

            if (string.IsNullOrEmpty(certificateName))
            {
                throw new SecureConfigurationException(
                    SecureConfigurationException.Failure.NoNameDefined, "Certificate name not defined.");
            }

            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection collection =
                    store.Certificates.Find(X509FindType.FindBySubjectName, certificateName, true);

                // Both zero matches and several matches are rejected; passing true to Find keeps
                // only certificates that validate.
                if (collection.Count != 1)
                {
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.CertificateNotFoundInStore,
                        $"The certificate {certificateName} cannot be found in store {store.Name} at " +
                        $"{store.Location}.");
                }

                return collection[0];
            }
            finally
            {
                // Disposing the store in finally also runs when the not-found exception is thrown;
                // the returned certificate is still used after the store is closed.
                store.Dispose();
            }
        }
    }
}
