// Tests of 020: the signing certificate that CertManager loads.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Landalia.SignXmlConfig;
using Xunit;

namespace Libraries.Tests
{
    public class CertManagerTests
    {
        [Fact]
        public void ACertificateOutsideTheLandaliaChainIsRefusedOnEveryRead()
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=Not Landalia", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cer");
            // The certificate is valid from yesterday to tomorrow, so its dates give no ground for
            // a refusal; only its self-signed issuer outside the Landalia chain does.
            using (var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1)))
            {
                File.WriteAllBytes(file, certificate.Export(X509ContentType.Cert));
            }

            try
            {
                using var manager = new CertManager(file, null);
                // Certificate is read twice: a null on the second read as well shows that the
                // refusal holds on every access, not only on the first.
                Assert.Null(manager.Certificate);
                Assert.Null(manager.Certificate);
            }
            finally
            {
                // In finally, so the temporary file is removed even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
