// Stand-in for the OPC UA SDK (NormeTra.UaBase): certificate options, algorithms, licence activation status, certificate event delegates and the platform security providers.
using System;

namespace NormeTra.UaBase
{
    [Flags]
    public enum CertificateValidationOptions
    {
        SuppressCertificateExpired = 0x1,
        SuppressRevocationStatusUnknown = 0x8,
        TreatAsInvalid = 0x40
    }

    public enum LicenseActivationStatus
    {
        Demo,
        Valid
    }

    public enum PublicKeyAlgorithm
    {
        RSA1024,
        RSA2048,
        RSA3072,
        RSA4096
    }

    public enum HashAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }

    public delegate void CreateCertificateEventHandler(ApplicationInstanceBase sender, CreateCertificateEventArgs e);

    public delegate void UntrustedCertificateEventHandler(ApplicationInstanceBase sender, UntrustedCertificateEventArgs e);

    // The security provider the programs select for their platform; it works as the default provider.
    public class WindowsSecurityProvider : DefaultSecurityProvider
    {
        public override ICertificateFactory CreateCertificateFactory() { return new SelfSignedCertificateFactory(this); }
    }

    // The security provider for platforms without the Windows crypto API; it works as the default provider.
    public class BouncyCastleSecurityProvider : DefaultSecurityProvider
    {
        public override ICertificateFactory CreateCertificateFactory() { return new SelfSignedCertificateFactory(this); }
    }
}

namespace NormeTra.UaBase.Windows
{
}
