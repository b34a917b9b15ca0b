// Stand-in for the OPC UA SDK (NormeTra.UaBase): certificate factory that creates self-signed application certificates with .NET's CertificateRequest. Written from the callers in this tree.
using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    public class SelfSignedCertificateFactory : DefaultCertificateFactory
    {
        public SelfSignedCertificateFactory(ISecurityProvider provider) : base(provider) { }

        // Creates an RSA key and a self-signed certificate for the application URI and domain names, and saves it with its private key in the store.
        public override ICertificate CreateCertificate(string storePath, CreateCertificateSettings settings)
        {
            if (settings == null) throw new ArgumentNullException("settings");

            settings = SetSuitableDefaults(settings);

            HashAlgorithmName hashAlgorithm = HashAlgorithmName.SHA256;
            if (settings.HashSizeInBits == 160) hashAlgorithm = HashAlgorithmName.SHA1;
            if (settings.HashSizeInBits == 384) hashAlgorithm = HashAlgorithmName.SHA384;
            if (settings.HashSizeInBits == 512) hashAlgorithm = HashAlgorithmName.SHA512;

            using (RSA rsa = RSA.Create(settings.KeySize))
            {
                X500DistinguishedName subject = new X500DistinguishedName(SecurityUtils.ChangeSubjectNameDelimiter(settings.SubjectName, ','));
                CertificateRequest request = new CertificateRequest(subject, rsa, hashAlgorithm, RSASignaturePadding.Pkcs1);

                SubjectAlternativeNameBuilder alternativeNames = new SubjectAlternativeNameBuilder();
                alternativeNames.AddUri(new Uri(settings.ApplicationUri));

                foreach (string domainName in settings.DomainNames)
                {
                    IPAddress address;
                    if (IPAddress.TryParse(domainName, out address)) alternativeNames.AddIpAddress(address);
                    else alternativeNames.AddDnsName(domainName);
                }

                request.CertificateExtensions.Add(alternativeNames.Build());
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(settings.IsCA, false, 0, true));
                request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.DataEncipherment | X509KeyUsageFlags.KeyCertSign, true));
                request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1"), new Oid("1.3.6.1.5.5.7.3.2") }, false));
                request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));

                using (X509Certificate2 created = request.CreateSelfSigned(settings.StartTime, settings.StartTime.AddMonths(settings.LifetimeInMonths)))
                {
                    // Reloaded from PKCS#12 so the private key is exportable for the store's PFX file.
                    Certificate certificate = new Certificate(X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable));

                    using (ICertificateStore store = SecurityProvider.CreateCertificateStore(new CertificateStoreSettings { StorePath = storePath }))
                    {
                        store.Add(certificate, true, true, settings.PrivateKeyPassword);
                    }

                    certificate.StorePath = storePath;
                    return certificate;
                }
            }
        }
    }
}
