// Tests of 020: XML-DSig signing, verification against the embedded Landalia CAs, and JSON reading.
using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Landalia.SignXmlConfig;
using Xunit;

namespace Libraries.Tests
{
    public class SignXmlConfigTests
    {
        private static X509Certificate2 MakeCertificate(string name, X509Certificate2 issuer, bool authority)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + name, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(authority, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(
                authority ? X509KeyUsageFlags.KeyCertSign : X509KeyUsageFlags.DigitalSignature, true));
            var from = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(-1));
            if (issuer == null)
            {
                return request.CreateSelfSigned(from, from.AddDays(2));
            }

            using var certificate = request.Create(issuer, from, from.AddDays(2), Guid.NewGuid().ToByteArray());
            return certificate.CopyWithPrivateKey(key);
        }

        // The test's own enveloped signature (SHA-256, C14N, chain in KeyInfo), by a signer under a
        // test-made two-level CA: 020 signs only with a certificate chained to the embedded Landalia CAs.
        private static XmlDocument SignWithTestChain(string xml)
        {
            var root = MakeCertificate("Test Root CA", null, true);
            var signCa = MakeCertificate("Test SignConfig CA", root, true);
            var signer = MakeCertificate("Test Signer", signCa, false);
            var document = Load(xml);
            var signedXml = new SignedXml(document) { SigningKey = signer.GetRSAPrivateKey(), KeyInfo = new KeyInfo() };
            var reference = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA256Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signedXml.AddReference(reference);
            var certificates = new KeyInfoX509Data(signer);
            certificates.AddCertificate(signCa);
            certificates.AddCertificate(root);
            signedXml.KeyInfo.AddClause(certificates);
            signedXml.ComputeSignature();
            document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            return document;
        }

        private static XmlDocument Load(string xml)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(xml);
            return document;
        }

        private static bool SignatureValueHolds(XmlDocument document)
        {
            var signedXml = new SignedXml(document);
            signedXml.LoadXml((XmlElement)document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            return signedXml.CheckSignature();
        }

        [Fact]
        public void SignatureNotChainedToTheLandaliaCasIsRefused()
        {
            var signed = SignWithTestChain("<config><value>1</value></config>");
            var tampered = Load(signed.OuterXml.Replace("<value>1</value>", "<value>2</value>"));
            Assert.True(SignatureValueHolds(signed));
            Assert.False(SignatureValueHolds(tampered));

            foreach (var document in new[] { signed, tampered })
            {
                var exception = Assert.Throws<SecureConfigurationException>(() => SerializationUtil.VerifySignatureFromDocument(document));
                Assert.Equal(SecureConfigurationException.Failure.NoLandaliaSignedCertificate, exception.Failures);
            }

            Assert.Equal("<config><value>1</value></config>", new SerializationUtil(new FileSystem()).StripSignature(signed).OuterXml);
        }

        [Fact]
        public void UnsignedDocumentIsRefusedUnlessAllowed()
        {
            var unsigned = Load("<config><value>1</value></config>");

            var exception = Assert.Throws<SecureConfigurationException>(() => SerializationUtil.VerifySignatureFromDocument(unsigned));
            Assert.Equal(SecureConfigurationException.Failure.NoSignature, exception.Failures);
            Assert.False(SerializationUtil.VerifySignatureFromDocument(unsigned, true));
        }

        [Fact]
        public void JsonConfigurationIsReadAsXml()
        {
            using var input = new MemoryStream(Encoding.UTF8.GetBytes("{ \"config\": { \"value\": [1, 2] } }"));

            var document = new SerializationUtil(new FileSystem()).ReadXmlDocument(input, out bool jsonFormat);

            Assert.True(jsonFormat);
            Assert.Equal("RootJsonDocument", document.DocumentElement.Name);
            Assert.Equal(2, document.SelectNodes("/RootJsonDocument/config/value").Count);
        }
    }
}
