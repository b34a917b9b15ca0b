// Signs XML for the tests as stubs/LandaliaCa/sign.cs signs an access configuration: a signer issued under a CA, the
// enveloped signature that 020 verifies, the chain in KeyInfo.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Libraries.Tests
{
    internal static class TestSignature
    {
        /// A stand-in CA of stubs/LandaliaCa (copied beside the tests) with its private key.
        public static X509Certificate2 StandInCa(string name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "LandaliaCa", "landalia_Opc_UA_" + name + "_CA");
            return X509Certificate2.CreateFromPem(PemEncoding.WriteString("CERTIFICATE", File.ReadAllBytes(file + ".der")), File.ReadAllText(file + ".key"));
        }

        /// Signed by a signer under the CA (by default the stand-in SignConfig CA under the stand-in root).
        public static XmlDocument Sign(string xml, X509Certificate2 ca = null, X509Certificate2 root = null)
        {
            ca ??= StandInCa("SignConfig");
            root ??= StandInCa("Root");
            using RSA key = RSA.Create(2048);
            CertificateRequest request = new CertificateRequest("CN=Test Signer", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
            using X509Certificate2 signer = request.Create(ca, DateTimeOffset.UtcNow, ca.NotAfter, Guid.NewGuid().ToByteArray());

            XmlDocument document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(xml);
            SignedXml signedXml = new SignedXml(document) { SigningKey = key, KeyInfo = new KeyInfo() };
            Reference reference = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA256Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signedXml.AddReference(reference);
            KeyInfoX509Data certificates = new KeyInfoX509Data(signer);
            certificates.AddCertificate(ca);
            certificates.AddCertificate(root);
            signedXml.KeyInfo.AddClause(certificates);
            signedXml.ComputeSignature();
            document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            return document;
        }
    }
}
