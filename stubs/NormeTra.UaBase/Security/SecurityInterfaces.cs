// Stand-in for the OPC UA SDK (NormeTra.UaBase): the certificate, store, validator, crypto and security provider interfaces that 025's classes implement.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Declares only interfaces: certificate, revocation list, certificate store, validator,
    /// certificate factory, crypto provider, security provider and an empty scope mapper. The
    /// security provider works as the factory for the others. It creates the certificate factory,
    /// stores, validator, crypto provider and secure channel from settings objects, and it sets an
    /// application's security level for an endpoint.
    /// </summary>
    public interface ICertificate
    {
        string CommonName { get; }
        string Thumbprint { get; }
        string SubjectName { get; }
        string IssuerName { get; }
        DateTime ValidTo { get; }
        DateTime ValidFrom { get; }
        string SerialNumber { get; }
        bool HasPrivateKey { get; }
        bool IsCertificateAuthority { get; }
        bool IsApplicationCertificate { get; }
        bool IsSelfSigned { get; }
        X509ExtensionCollection Extensions { get; }
        string ApplicationUri { get; }
        IEnumerable<string> DomainNames { get; }
        object PublicKey { get; }
        object PrivateKey { get; }
        IList<ICertificate> Issuers { get; }
        string StorePath { get; set; }
        CertificateValidationOptions ValidationOptions { get; set; }
        X509Certificate2 InternalCertificate { get; }
        byte[] GetRawData(bool includeChain = false);
    }

    public interface ICertificateRevocationList
    {
        ICertificate Issuer { get; }
        string IssuerName { get; }
        byte[] RawData { get; }
        bool IsRevoked(ICertificate certificate);
        bool VerifySignature(ICertificate certificate);
    }

    public interface ICertificateStore : IEnumerable<ICertificate>, IDisposable
    {
        string StorePath { get; }
        CertificateValidationOptions ValidationOptions { get; }
        ICertificate Find(string thumbprint, bool needPrivateKey = false);
        ICertificate Find(string subjectName, string thumbprint, bool needPrivateKey = false, string privateKeyPassword = null);
        void Add(ICertificate certificate, bool replaceExisting = true, bool savePrivateKey = false, string privateKeyPassword = null);
        void Remove(string thumbprint);
        StatusCode IsRevoked(ICertificate issuer, ICertificate certificate);
        string GetPrivateKeyFilePath(string thumbprint);
    }

    public interface ICertificateValidator : IDisposable
    {
        event EventHandler<CertificateValidationEventArgs> ValidationError;
        void Validate(ICertificate certificate, IList<ICertificate> chain, string applicationUri = null, string endpointUrl = null);
        void Validate(ICertificate certificate, string applicationUri = null, string endpointUrl = null);
        void ChangeApplicationCertificate(ICertificate certificate);
        IList<ICertificate> GetIssuers(ICertificate certificate);
    }

    public interface ICertificateFactory : IDisposable
    {
        ICertificate CreateCertificate(string storePath, CreateCertificateSettings settings);
        ICertificateRevocationList LoadCRL(byte[] derData);
    }

    public interface ICryptoProvider : IDisposable
    {
        string SecurityProfileUri { get; }
        string AsymmetricSignatureAlgorithmUri { get; }
        int SymmetricSigningKeySize { get; }
        int SymmetricEncryptingKeySize { get; }
        int SymmetricBlockSize { get; }
        int SecureChannelNonceLength { get; }
        bool IsCertificateAllowed(ICertificate certificate);
        int GetAsymmetricPlainTextDataSize(ICertificate certificate, int cipherTextLength);
        void AsymmetricDecrypt(ICertificate certificate, ArraySegment<byte> cipherText, ArraySegment<byte> plainText);
        int GetAsymmetricEncryptedDataSize(ICertificate certificate, int plainTextLength);
        int GetAsymmetricPadding(ICertificate certificate, int plainTextLength);
        void AsymmetricEncrypt(ICertificate certificate, ArraySegment<byte> plainText, ArraySegment<byte> cipherText);
        int GetAsymmetricSignatureSize(ICertificate signingCertificate);
        void AsymmetricSign(ICertificate certificate, ArraySegment<byte> dataToSign, ArraySegment<byte> signature);
        bool AsymmetricVerify(ICertificate certificate, ArraySegment<byte> dataToSign, ArraySegment<byte> signature);
        byte[][] DerviveKeys(byte[] secret, byte[] seed, params int[] lengths);
        void GetRandomBytes(byte[] buffer, int offset, int count);
        int GetSymmetricPadding(int plainTextLength);
        int GetSymmetricSignatureSize();
        void SymmetricDecrypt(byte[] key, byte[] iv, ArraySegment<byte> cipherText, ArraySegment<byte> plainText);
        void SymmetricEncrypt(byte[] key, byte[] iv, ArraySegment<byte> plainText, ArraySegment<byte> cipherText);
        void SymmetricSign(byte[] key, ArraySegment<byte> dataToSign, ArraySegment<byte> signature);
        bool SymmetricVerify(byte[] key, ArraySegment<byte> dataToSign, ArraySegment<byte> signature);
    }

    public interface ISecurityProvider : IDisposable
    {
        ICertificateFactory CreateCertificateFactory();
        ICertificateStore CreateCertificateStore(string storePath, bool noPrivateKeys, bool readOnly);
        ICertificateStore CreateCertificateStore(CertificateStoreSettings settings);
        void SetSecurityLevel(ApplicationInstanceBase application, EndpointDescription endpoint);
        ICertificateValidator CreateCertificateValidator(CertificateValidatorSettings settings);
        ICryptoProvider CreateCryptoProvider(CryptoProviderSettings settings);
        ISecureChannel CreateSecureChannel(SecureChannelSettings settings);
    }

    public interface IScopeMapper
    {
    }
}
