/*
 * Verifies XML-DSig signatures on configuration documents and gives subclasses shared signing
 * helpers. Verification runs in a fixed order. The first Signature element is loaded, and the
 * certificates in its KeyInfo are built into a chain. CertManager checks that chain against the
 * embedded CA certificates. The signature value is then checked with the leaf certificate, and
 * last the key usage extension is inspected. Each failure throws SecureConfigurationException with
 * its own Failure code, while an unsigned document either throws or only reports hasSignature as
 * false.
 */
namespace Landalia.SignXmlConfig
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Cryptography.Xml;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Xml;

    public abstract class BaseXmlDsig : ISecureConfiguration
    {
        /// <summary>
        /// The flag only tells subclasses whether to add a C14N transform when signing; the
        /// verification path in this class never reads it.
        /// </summary>
        protected BaseXmlDsig(bool c14)
        {
            C14 = c14;
        }
        public abstract string Name { get; }

        protected bool C14 { get; }

        /// <summary>
        /// Subclasses read certManager.Certificate before calling CreateKeyInfo, because that read
        /// is what builds CfX509Chain.
        /// </summary>
        public abstract string SignXml(XmlDocument document, CertManager certManager);

        /// <summary>
        /// Unsigned documents are rejected here: a missing Signature element throws NoSignature.
        /// </summary>
        public void VerifySignatureFromDocument(XmlDocument xmlDocument)
        {
            VerifySignatureFromDocument(xmlDocument, false, out _);
        }

        /// <summary>
        /// Unsigned documents are accepted here; hasSignature tells the caller whether any check
        /// ran.
        /// </summary>
        public void VerifySignatureFromDocument(XmlDocument xmlDocument, out bool hasSignature)
        {
            VerifySignatureFromDocument(xmlDocument, true, out hasSignature);
        }

        public void VerifySignatureFromDocument(XmlDocument xmlDocument, bool allowUnsignedDocument, out bool hasSignature)
        {
            // The using block disposes the manager's certificates and chain once the checks
            // finish, whether they pass or throw. The helper returns null only for an unsigned
            // document that is allowed, and then signedXml is null too.
            using (CertManager cm = InitializeCertificateManager(xmlDocument, allowUnsignedDocument, out var signedXml))
            {
                hasSignature = signedXml != null;

                if(!hasSignature)
                {
                    return;
                }

                // For a manager built from a chain, Certificate returns the leaf stored by the
                // constructor, so the chain is not rebuilt here.
                if (cm?.Certificate == null)
                {
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.NoCertificatesInSignature,
                        "The document doesn't include a valid certificate!");
                }

                // The chain built from the signature's own certificates must run through the
                // embedded signing CA and then the root CA.
                if (!cm.IsOfficialLandalia())
                {
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.NoLandaliaSignedCertificate,
                        $"The X.509 certificate used for signing '{cm.Certificate}' was not signed by an official " +
                        "Landalia CA.");
                }

                // With verifySignatureOnly set to true, CheckSignature validates only the digests
                // and signature value against the certificate's public key; trust in the chain was
                // settled by the steps above.
                if (signedXml == null || !signedXml.CheckSignature(cm.Certificate, true))
                {
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.SignatureInvalid,
                        "The document has been changed after signing! The signature is invalid.");
                }

                // Only the key usage extension counts. The first one found either returns or
                // throws, and a certificate that has no such extension leaves the loop and passes.
                foreach (var extension in cm.Certificate.Extensions)
                {
                    if (string.Compare(extension.Oid.Value, "2.5.29.15", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    var keyUsage = new X509KeyUsageExtension();
                    keyUsage.CopyFrom(extension);

                    // Check certificate is used for signing, bit 0 (0x80) value should equal digitalSignature.
                    if ((keyUsage.KeyUsages & X509KeyUsageFlags.DigitalSignature) != 0 ||
                        // or bit 1 (0x40)
                        ((uint) keyUsage.KeyUsages & 0x40) > 0)
                    {
                        // Either flag is enough; 0x40 is the NonRepudiation value in
                        // X509KeyUsageFlags.
                        return;
                    }

                    // Reached when the extension has neither flag, for example a certificate
                    // limited to KeyEncipherment.
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.InvalidCertificatesInSignature,
                        $"The signing certificate {cm.Certificate} is not valid for signing this document.");
                }
            }
        }

        /// <summary>
        /// Adds every element of the chain built by CertManager in chain order, so the leaf comes
        /// first; verification depends on this by taking the first KeyInfo certificate as the
        /// signer.
        /// </summary>
        protected static KeyInfo CreateKeyInfo(CertManager certManager)
        {
            KeyInfo keyInfo = new KeyInfo();
            KeyInfoX509Data data = new KeyInfoX509Data();

            foreach (X509ChainElement v in certManager.CfX509Chain.ChainElements)
            {
                data.AddCertificate(v.Certificate);
            }

            keyInfo.AddClause(data);
            return keyInfo;
        }

        /// <summary>
        /// Returns null, with signedXml also null, only when there is no signature and that is
        /// allowed. Otherwise it returns a manager over a successfully built chain or throws.
        /// </summary>
        private CertManager InitializeCertificateManager(
            XmlDocument xmlDocument,
            bool allowUnsignedDocument,
            out SignedXml signedXml)
        {
            signedXml = new SignedXml(xmlDocument);
            // Takes the first XML-DSig Signature element in the document.
            var nodeList = xmlDocument.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            // On an empty list the indexer yields null instead of throwing, which leads into the
            // unsigned branch below.
            var node = nodeList[0];

            if (node == null)
            {
                signedXml = null;

                if (!allowUnsignedDocument)
                {
                    throw new SecureConfigurationException(
                        SecureConfigurationException.Failure.NoSignature,
                        "The document does not include a signature xml-element.");
                }

                return null;
            }

            try
            {
                signedXml.LoadXml((XmlElement) node);
            }
            catch (System.Security.Cryptography.CryptographicException ce)
            {
                throw new SecureConfigurationException(
                    SecureConfigurationException.Failure.InvalidSignatureElement,
                    "The signature xml-element does not contain a valid SignatureValue or SignedInfo property.", ce);
            }

            // This policy accepts an unknown root and skips revocation, so a well-formed chain
            // builds even when its root is not installed. Whether the chain is the official one is
            // decided later by IsOfficialLandalia.
            var chain = new X509Chain
                        {
                            ChainPolicy = new X509ChainPolicy()
                            {
                                RevocationFlag = X509RevocationFlag.EndCertificateOnly,
                                RevocationMode = X509RevocationMode.NoCheck,
                                VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority,
                                UrlRetrievalTimeout = TimeSpan.FromMilliseconds(100)
                            }
                        };

            // Uses the first X509Data clause that holds certificates; the result is null when
            // KeyInfo has none.
            X509Certificate2[] certificates = signedXml.KeyInfo
                                                       .OfType<KeyInfoX509Data>()
                                                       .FirstOrDefault(x509Data => x509Data.Certificates.Count > 0)
                                                      ?.Certificates.OfType<X509Certificate2>().ToArray();

            if (certificates == null)
            {
                throw new SecureConfigurationException(
                    SecureConfigurationException.Failure.NoCertificatesInSignature,
                    "The signature xml-element does not include certificate information.");
            }

            // The first certificate is treated as the signer, matching the order CreateKeyInfo
            // writes; the rest only help Build find intermediates.
            X509Certificate2? signCertificate = certificates[0];

            chain.ChainPolicy.ExtraStore.AddRange(certificates.Skip(1).ToArray());

            try
            {
                if (chain.Build(signCertificate))
                {
                    return new CertManager(chain);
                }
            }
            catch (System.Security.Cryptography.CryptographicException ce)
            {
                throw new SecureConfigurationException(
                    SecureConfigurationException.Failure.CorruptedCertificatesInSignature,
                    "Error in certificate chain.", ce);
            }

            var sb = new StringBuilder("The X.509 chain using the policy specified is invalid. ");

            foreach (X509ChainStatus status in chain.ChainStatus)
            {
                sb.AppendFormat(" Status {0}, {1},", status.Status, status.StatusInformation);
            }

            throw new SecureConfigurationException(
                SecureConfigurationException.Failure.InvalidCertificatesInSignature, sb.ToString());
        }
    }
}
