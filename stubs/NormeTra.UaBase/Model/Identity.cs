// Stand-in for the OPC UA SDK (NormeTra.UaBase): user identity tokens (OPC UA Part 4, 7.36) and the user identity built from them.
using System;
using System.Collections.Generic;
using System.Text;

namespace NormeTra.UaBase
{
    public class UserIdentityToken : IEncodeable, ICloneable
    {
        public string PolicyId { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.UserIdentityToken;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.UserIdentityToken_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.UserIdentityToken_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("PolicyId", PolicyId);
        }

        public virtual void Decode(IDecoder decoder)
        {
            PolicyId = decoder.ReadString("PolicyId");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());

        // Secret layout of Part 4 (legacy): length of secret and nonce (UInt32), the secret, the server nonce; RSA encrypted
        // with the server certificate. Policy None (or no policy) sends the secret unencrypted and leaves the algorithm null.
        protected static byte[] EncryptSecret(ISecurityProvider securityProvider, ICertificate certificate, byte[] secret, byte[] serverNonce, string securityPolicyUri, out string encryptionAlgorithm)
        {
            encryptionAlgorithm = null;
            if (String.IsNullOrEmpty(securityPolicyUri) || securityPolicyUri == SecurityPolicies.None || certificate == null)
            {
                return secret;
            }
            serverNonce = serverNonce ?? new byte[0];
            byte[] plainText = new byte[4 + secret.Length + serverNonce.Length];
            BitConverter.GetBytes((uint)(secret.Length + serverNonce.Length)).CopyTo(plainText, 0);
            secret.CopyTo(plainText, 4);
            serverNonce.CopyTo(plainText, 4 + secret.Length);
            byte[] cipherText;
            using (ICryptoProvider crypto = securityProvider.CreateCryptoProvider(new CryptoProviderSettings { SecurityProfileUri = securityPolicyUri }))
            {
                cipherText = new byte[crypto.GetAsymmetricEncryptedDataSize(certificate, plainText.Length)];
                crypto.AsymmetricEncrypt(certificate, new ArraySegment<byte>(plainText), new ArraySegment<byte>(cipherText));
                encryptionAlgorithm = (crypto as DefaultRsaCryptoProvider)?.AsymmetricEnryptionAlgorithmUri;
            }
            return cipherText;
        }

        protected static byte[] DecryptSecret(ISecurityProvider securityProvider, ICertificate certificate, byte[] cipherText, string encryptionAlgorithm, byte[] serverNonce, string securityPolicyUri)
        {
            if (String.IsNullOrEmpty(encryptionAlgorithm) || cipherText == null)
            {
                return cipherText;
            }
            byte[] plainText;
            using (ICryptoProvider crypto = securityProvider.CreateCryptoProvider(new CryptoProviderSettings { SecurityProfileUri = securityPolicyUri }))
            {
                byte[] buffer = new byte[crypto.GetAsymmetricPlainTextDataSize(certificate, cipherText.Length)];
                crypto.AsymmetricDecrypt(certificate, new ArraySegment<byte>(cipherText), new ArraySegment<byte>(buffer));
                plainText = buffer;
            }
            int length = (int)BitConverter.ToUInt32(plainText, 0);
            int nonceLength = serverNonce?.Length ?? 0;
            if (length < nonceLength || 4 + length > plainText.Length)
            {
                throw new StatusException(StatusCodes.BadIdentityTokenInvalid, "The encrypted secret is not valid.");
            }
            for (int ii = 0; ii < nonceLength; ii++)
            {
                if (plainText[4 + length - nonceLength + ii] != serverNonce[ii])
                {
                    throw new StatusException(StatusCodes.BadIdentityTokenInvalid, "The server nonce in the encrypted secret does not match.");
                }
            }
            byte[] secret = new byte[length - nonceLength];
            Array.Copy(plainText, 4, secret, 0, secret.Length);
            return secret;
        }
    }

    public class AnonymousIdentityToken : UserIdentityToken
    {
        public override ExpandedNodeId TypeId => DataTypeIds.AnonymousIdentityToken;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.AnonymousIdentityToken_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.AnonymousIdentityToken_Encoding_DefaultXml;
    }

    public class UserNameIdentityToken : UserIdentityToken
    {
        public string UserName { get; set; }
        public byte[] Password { get; set; }
        public string EncryptionAlgorithm { get; set; }

        // Not encoded: the plain password.
        public string DecryptedPassword { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.UserNameIdentityToken;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.UserNameIdentityToken_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.UserNameIdentityToken_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteString("UserName", UserName);
            encoder.WriteByteString("Password", Password);
            encoder.WriteString("EncryptionAlgorithm", EncryptionAlgorithm);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            UserName = decoder.ReadString("UserName");
            Password = decoder.ReadByteString("Password");
            EncryptionAlgorithm = decoder.ReadString("EncryptionAlgorithm");
        }

        public void Encrypt(ISecurityProvider securityProvider, ICertificate certificate, byte[] serverNonce, string securityPolicyUri)
        {
            byte[] secret = Encoding.UTF8.GetBytes(DecryptedPassword ?? String.Empty);
            Password = EncryptSecret(securityProvider, certificate, secret, serverNonce, securityPolicyUri, out string algorithm);
            EncryptionAlgorithm = algorithm;
        }

        public void Decrypt(ISecurityProvider securityProvider, ICertificate certificate, byte[] serverNonce, string securityPolicyUri)
        {
            byte[] secret = DecryptSecret(securityProvider, certificate, Password, EncryptionAlgorithm, serverNonce, securityPolicyUri);
            DecryptedPassword = secret == null ? null : Encoding.UTF8.GetString(secret);
        }
    }

    public class X509IdentityToken : UserIdentityToken
    {
        private ICertificate m_certificate;

        public byte[] CertificateData { get; set; }

        // Not encoded: the certificate, built from CertificateData when not set.
        public ICertificate Certificate
        {
            get
            {
                if (m_certificate == null && CertificateData != null)
                {
                    m_certificate = new Certificate(CertificateData);
                }
                return m_certificate;
            }
            set { m_certificate = value; }
        }

        public override ExpandedNodeId TypeId => DataTypeIds.X509IdentityToken;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.X509IdentityToken_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.X509IdentityToken_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteByteString("CertificateData", CertificateData);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            CertificateData = decoder.ReadByteString("CertificateData");
            m_certificate = null;
        }

        // Proof of possession: the user certificate's private key signs the data (server certificate and nonce).
        public SignatureData Sign(ISecurityProvider securityProvider, byte[] dataToSign, string securityPolicyUri)
        {
            if (String.IsNullOrEmpty(securityPolicyUri) || securityPolicyUri == SecurityPolicies.None)
            {
                return new SignatureData();
            }
            return SecurityUtils.Sign(securityProvider, securityPolicyUri, Certificate, dataToSign);
        }
    }

    public class IssuedIdentityToken : UserIdentityToken
    {
        public byte[] TokenData { get; set; }
        public string EncryptionAlgorithm { get; set; }

        // Not encoded: the plain token.
        public byte[] DecryptedTokenData { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.IssuedIdentityToken;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.IssuedIdentityToken_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.IssuedIdentityToken_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteByteString("TokenData", TokenData);
            encoder.WriteString("EncryptionAlgorithm", EncryptionAlgorithm);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            TokenData = decoder.ReadByteString("TokenData");
            EncryptionAlgorithm = decoder.ReadString("EncryptionAlgorithm");
        }

        public void Encrypt(ISecurityProvider securityProvider, ICertificate certificate, byte[] serverNonce, string securityPolicyUri)
        {
            TokenData = EncryptSecret(securityProvider, certificate, DecryptedTokenData ?? new byte[0], serverNonce, securityPolicyUri, out string algorithm);
            EncryptionAlgorithm = algorithm;
        }

        public void Decrypt(ISecurityProvider securityProvider, ICertificate certificate, byte[] serverNonce, string securityPolicyUri)
        {
            DecryptedTokenData = DecryptSecret(securityProvider, certificate, TokenData, EncryptionAlgorithm, serverNonce, securityPolicyUri);
        }
    }

    public class UserIdentity
    {
        public UserIdentity()
        {
            IdentityType = UserIdentityType.Anonymous;
            ScopeIds = new List<uint>();
        }

        public UserIdentity(AnonymousIdentityToken token) : this(token, false)
        {
        }

        public UserIdentity(X509IdentityToken token) : this(token, false)
        {
        }

        public UserIdentity(UserIdentityToken token, bool isAdministrator) : this()
        {
            Token = token;
            IsAdministrator = isAdministrator;
            switch (token)
            {
                case UserNameIdentityToken userName:
                    IdentityType = UserIdentityType.UserName;
                    UserName = userName.UserName;
                    Password = userName.DecryptedPassword;
                    break;
                case X509IdentityToken x509:
                    IdentityType = UserIdentityType.Certificate;
                    Certificate = x509.Certificate;
                    UserName = x509.Certificate?.SubjectName;
                    break;
                case IssuedIdentityToken issued:
                    IdentityType = UserIdentityType.IssuedToken;
                    XmlToken = issued.DecryptedTokenData == null ? null : Encoding.UTF8.GetString(issued.DecryptedTokenData);
                    break;
            }
        }

        public UserIdentityType IdentityType { get; set; }
        public UserTokenType TokenType => IdentityType <= UserIdentityType.IssuedToken ? (UserTokenType)IdentityType : UserTokenType.IssuedToken;
        public string UserName { get; set; }
        public string Password { get; set; }
        public ICertificate Certificate { get; set; }
        public string XmlToken { get; set; }
        public string XmlTokenType { get; set; }
        public bool IsAdministrator { get; set; }
        public List<uint> ScopeIds { get; private set; }
        public UserIdentityToken Token { get; private set; }
        public string DisplayName => IdentityType == UserIdentityType.Anonymous ? "Anonymous" : UserName;

        public override string ToString()
        {
            return IdentityType == UserIdentityType.Anonymous ? DisplayName : IdentityType + ": " + UserName;
        }
    }
}
