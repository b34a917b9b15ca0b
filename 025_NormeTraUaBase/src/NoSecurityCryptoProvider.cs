using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Supports the cryptography operations required by the OPC UA protocol.
    /// </summary>
    public class NoSecurityCryptoProvider : ICryptoProvider, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with a security provider and default configuration.
        /// </summary>
        public NoSecurityCryptoProvider(ISecurityProvider provider, CryptoProviderSettings settings)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            
            m_random = RandomNumberGenerator.Create();
            this.SecurityProvider = provider;
            this.Settings = settings;

            // All sizes are zero because this provider neither signs nor encrypts; the block size
            // is 1 so padding calculations never divide by zero.
            this.MaxAsymmetricKeySize = 0;
            this.MinAsymmetricKeySize = 0;
            this.SecureChannelNonceLength = 0;
            this.SymmetricInitializationVectorSize = 0;
            this.SymmetricSigningKeySize = 0;
            this.SymmetricEncryptingKeySize = 0;
            this.SymmetricBlockSize = 1;
            // The policy check runs after the generator is created, so a throw here leaves
            // m_random undisposed.
            if (this.Settings.SecurityProfileUri != "http://opcfoundation.org/UA/SecurityPolicy#None")
            {
                throw new StatusException(0x80550000, "Provider does not support the specified policy.");
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The random number generator.
        /// </summary>
        private RandomNumberGenerator m_random;
        private bool m_disposed = false;

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    m_random.Dispose();
                }

                m_disposed = true;
            }
        }

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region ICryptoProvider Members

        /// <summary>
        /// Gets or sets the security provider.
        /// </summary>
        public ISecurityProvider SecurityProvider
        {
            get; private set;
        }

        /// <summary>
        /// Gets or sets the settings used to initialize the crypto provider.
        /// </summary>
        public CryptoProviderSettings Settings
        {
            get; private set;
        }

        /// <summary>
        /// The profile for the message security mode.
        /// </summary>
        public String SecurityProfileUri
        {
            get
            {
                return this.Settings.SecurityProfileUri;
            }
        }

        /// <summary>
        /// The URI for the asymmetric encryption algorithm.
        /// </summary>
        public String AsymmetricEnryptionAlgorithmUri
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// The XML URI for the asymmetric signature algorithm.
        /// </summary>
        public string AsymmetricSignatureAlgorithmUri 
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the max length of an asymmetric key.
        /// </summary>
        public int MaxAsymmetricKeySize{ get; private set; }

        /// <summary>
        /// Gets the min length of an asymmetric key.
        /// </summary>
        public int MinAsymmetricKeySize{ get; private set; }

        /// <summary>
        /// The size of the symmetric initialization vector.
        /// </summary>
        public int SymmetricInitializationVectorSize { get; private set; }

        /// <summary>
        /// The size of the symmetric signing key.
        /// </summary>
        public int SymmetricSigningKeySize { get; private set; }

        /// <summary>
        /// The size of the symmetric encrypting key.
        /// </summary>
        public int SymmetricEncryptingKeySize { get; private set; }

        /// <summary>
        /// The size of the symmetric block.
        /// </summary>
        public int SymmetricBlockSize { get; private set; }

        /// <summary>
        /// The size of the nonce used in the secure channel.
        /// </summary>
        public int SecureChannelNonceLength { get; private set; }

        /// <summary>
        /// Gets or sets additional user-suppled data.
        /// </summary>
        public object UserData { get; set; }

        /// <summary>
        /// Returns true if the certificate is allowed by the security settings for the channel.
        /// </summary>
        public bool IsCertificateAllowed(ICertificate certificate)
        {
            // Under the None policy every certificate is accepted.
            return true;
        }

        /// <summary>
        /// Returns the size, in bytes, of the plain text data based on the length of the encypted data.
        /// </summary>
        public int GetAsymmetricPlainTextDataSize(ICertificate certificate, int cipherTextLength)
        {
            return cipherTextLength;
        }

        /// <summary>
        /// Decrypts the cipher text using the private key.
        /// </summary>
        public void AsymmetricDecrypt(
            ICertificate certificate,
            ArraySegment<byte> cipherText,
            ArraySegment<byte> plainText)
        {            
            // With no encryption, the data is copied as is; the target segment must hold at least
            // cipherText.Count bytes.
            Buffer.BlockCopy(
                cipherText.Array,
                cipherText.Offset,
                plainText.Array,
                plainText.Offset,
                cipherText.Count);
        }

        /// <summary>
        /// Returns the size, in bytes, of the encrypted data based on the length of the plain text data.
        /// </summary>
        public int GetAsymmetricEncryptedDataSize(ICertificate certificate, int plainTextLength)
        {
            return plainTextLength;
        }

        /// <summary>
        /// Returns the amount of padding the asymmetric algorithm will use when encrypting.
        /// </summary>
        public int GetAsymmetricPadding(ICertificate certificate, int plainTextLength)
        {
            return 0;
        }

        /// <summary>
        /// Encrypts the plain text using the public key.
        /// </summary>
        public void AsymmetricEncrypt(
            ICertificate certificate,
            ArraySegment<byte> plainText,
            ArraySegment<byte> cipherText)
        {
            Buffer.BlockCopy(
                plainText.Array,
                plainText.Offset,
                cipherText.Array,
                cipherText.Offset,
                plainText.Count);
        }

        /// <summary>
        /// Returns the size, in bytes, of the signature.
        /// </summary>
        public int GetAsymmetricSignatureSize(
            ICertificate signingCertificate)
        {
            return 0;
        }

        /// <summary>
        /// Signs the data using the private key described by the certificate.
        /// </summary>
        public void AsymmetricSign(
            ICertificate certificate,
            ArraySegment<byte> dataToSign,
            ArraySegment<byte> signature)
        {
        }

        /// <summary>
        /// Verifies the signature using the public key.
        /// </summary>
        public bool AsymmetricVerify(
            ICertificate certificate,
            ArraySegment<byte> dataToSign,
            ArraySegment<byte> signature)
        {
            // Verification always succeeds because no signature is produced.
            return true;
        }

        /// <summary>
        /// Derives multiple symmetric keys from a seed and a secret.
        /// </summary>
        public byte[][] DerviveKeys(byte[] seed, byte[] secret, params int[] lengths)
        {
            // Key derivation is never used under the None policy, so calling it throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Generates random bytes.
        /// </summary>
        public void GetRandomBytes(byte[] buffer, int offset, int count)
        {
            // A temporary array is filled and copied into place, so only count bytes starting at
            // offset in the buffer are changed.
            byte[] bytes = new byte[count];
            m_random.GetBytes(bytes);
            Buffer.BlockCopy(bytes, 0, buffer, offset, count);
        }

        /// <summary>
        /// Returns the length, in bytes, of the cipher text based on the length of the plain text.
        /// </summary>
        /// <param name="plainTextLength">Length of the plain text.</param>
        public int GetSymmetricEncryptedDataSize(int plainTextLength)
        {
            return plainTextLength;
        }
 
        /// <summary>
        /// Returns the length, in bytes, of the padding added to the cipher text.
        /// </summary>
        /// <param name="plainTextLength">Length of the plain text.</param>
        public int GetSymmetricPadding(int plainTextLength)
        {
            return 0;
        }

        /// <summary>
        /// Returns the length, in bytes, of the plaintext based on the length of the cipher text.
        /// </summary>
        public int GetSymmetricPlainTextDataSize(int cipherTextLength)
        {
            return cipherTextLength;
        }

        /// <summary>
        /// Returns the size, in bytes, of the signature.
        /// </summary>
        public int GetSymmetricSignatureSize()
        {
            return 0;
        }
 
        /// <summary>
        /// Decrypts the data using the symmetric key and initialization vector.
        /// </summary>
        public void SymmetricDecrypt(
            byte[] key,
            byte[] iv,
            ArraySegment<byte> cipherText, 
            ArraySegment<byte> plainText)
        {
            Buffer.BlockCopy(
                cipherText.Array,
                cipherText.Offset,
                plainText.Array,
                plainText.Offset,
                cipherText.Count);
        }
 
        /// <summary>
        /// Encrypts the data using the symmetric key and initialization vector.
        /// </summary>
        public void SymmetricEncrypt(
            byte[] key,
            byte[] iv,
            ArraySegment<byte> plainText,
            ArraySegment<byte> cipherText)
        {
            // Ciphertext length equals plaintext length, consistent with
            // GetSymmetricEncryptedDataSize.
            Buffer.BlockCopy(
                plainText.Array,
                plainText.Offset,
                cipherText.Array,
                cipherText.Offset,
                plainText.Count);
        }
 
        /// <summary>
        /// Signs the data using the key and algorithm implied by the URI.
        /// </summary>
        public void SymmetricSign(
            byte[] key,
            ArraySegment<byte> dataToSign,
            ArraySegment<byte> signature)
        {
        }
 
        /// <summary>
        /// Verifies the symmetric signature.
        /// </summary>
        public bool SymmetricVerify(
            byte[] key,
            ArraySegment<byte> dataToSign,
            ArraySegment<byte> signature)
        {
            return true;
        }
        #endregion
    }
}
