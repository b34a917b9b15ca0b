// Tests of 020: XML-DSig verification against the embedded Landalia CAs (stand-ins), and JSON reading.
using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Landalia.SignXmlConfig;
using Xunit;

namespace Libraries.Tests
{
    public class SignXmlConfigTests
    {
        private static X509Certificate2 MakeCa(string name, X509Certificate2 issuer)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + name, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // A CA certificate: critical basic constraints with the CA flag set and no path length
            // limit, and critical key usage limited to certificate signing, so it can issue the
            // signing certificate.
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign, true));
            // Valid from yesterday's midnight for two days, so the chain is in date whenever the
            // test runs.
            var from = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(-1));
            if (issuer == null)
            {
                return request.CreateSelfSigned(from, from.AddDays(2));
            }

            using var certificate = request.Create(issuer, from, from.AddDays(2), Guid.NewGuid().ToByteArray());
            // The certificate from Create carries no private key; the copy adds it so this CA can
            // sign in turn.
            return certificate.CopyWithPrivateKey(key);
        }

        private static XmlDocument Load(string xml)
        {
            // Whitespace is kept, so a signed document reloaded from its text keeps exactly the
            // content the signature covers.
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(xml);
            return document;
        }

        [Fact]
        public void OnlyAnUnchangedSignatureUnderTheLandaliaCasIsAccepted()
        {
            var signed = TestSignature.Sign("<config><value>1</value></config>");
            Assert.True(SerializationUtil.VerifySignatureFromDocument(signed));

            // Only the signed value changes, so the failure reported is SignatureInvalid and
            // nothing else.
            var tampered = Load(signed.OuterXml.Replace("<value>1</value>", "<value>2</value>"));
            var exception = Assert.Throws<SecureConfigurationException>(() => SerializationUtil.VerifySignatureFromDocument(tampered));
            Assert.Equal(SecureConfigurationException.Failure.SignatureInvalid, exception.Failures);

            var root = MakeCa("Test Root CA", null);
            // A correct signature under a freshly made root and intermediate: sound in itself but
            // outside the embedded CAs, hence NoLandaliaSignedCertificate.
            var foreign = TestSignature.Sign("<config><value>1</value></config>", MakeCa("Test SignConfig CA", root), root);
            exception = Assert.Throws<SecureConfigurationException>(() => SerializationUtil.VerifySignatureFromDocument(foreign));
            Assert.Equal(SecureConfigurationException.Failure.NoLandaliaSignedCertificate, exception.Failures);

            // Stripping the signature gives back exactly the original text.
            Assert.Equal("<config><value>1</value></config>", new SerializationUtil(new FileSystem()).StripSignature(signed).OuterXml);
        }

        [Fact]
        public void UnsignedDocumentIsRefusedUnlessAllowed()
        {
            var unsigned = Load("<config><value>1</value></config>");

            var exception = Assert.Throws<SecureConfigurationException>(() => SerializationUtil.VerifySignatureFromDocument(unsigned));
            Assert.Equal(SecureConfigurationException.Failure.NoSignature, exception.Failures);
            // With the second argument true, an unsigned document returns false instead of
            // throwing.
            Assert.False(SerializationUtil.VerifySignatureFromDocument(unsigned, true));
        }

        [Fact]
        public void JsonConfigurationIsReadAsXml()
        {
            using var input = new MemoryStream(Encoding.UTF8.GetBytes("{ \"config\": { \"value\": [1, 2] } }"));

            var document = new SerializationUtil(new FileSystem()).ReadXmlDocument(input, out bool jsonFormat);

            Assert.True(jsonFormat);
            // The JSON object is wrapped in a RootJsonDocument element, and jsonFormat reports
            // that the input was JSON.
            Assert.Equal("RootJsonDocument", document.DocumentElement.Name);
            // The two-item array becomes two sibling value elements.
            Assert.Equal(2, document.SelectNodes("/RootJsonDocument/config/value").Count);
        }

        [Fact]
        public void XmlNodeIsConvertedToAnXElement()
        {
            var element = Load("<config><value>1</value></config>").DocumentElement.GetXElement();

            // DisableFormatting keeps the output on one line so it compares with the source text;
            // the ?. turns a null result into a failed equality rather than an exception.
            Assert.Equal("<config><value>1</value></config>", element?.ToString(SaveOptions.DisableFormatting));
        }
    }
}
