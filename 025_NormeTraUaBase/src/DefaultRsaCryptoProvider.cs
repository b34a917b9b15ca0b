/*
 * Performs the RSA and AES operations of four security policies, with every key size, nonce
 * length, padding mode and algorithm URI fixed in the constructor from
 * settings.SecurityProfileUri. Asymmetric methods cut data into RSA blocks whose plain-text
 * capacity depends on key size and padding mode. The size helpers use the same block arithmetic,
 * so callers can size buffers before AsymmetricEncrypt or AsymmetricDecrypt. Symmetric methods use
 * AES-CBC without padding and HMAC, and DerviveKeys splits P_SHA output into keys. Basic128Rsa15
 * and Basic256 use SHA1 throughout, and the other two policies use SHA256.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Provides platform dependent cyrptography functions using an RSA based security policy.
    /// </summary>
    public class DefaultRsaCryptoProvider : ICryptoProvider
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public DefaultRsaCryptoProvider(ISecurityProvider provider, CryptoProviderSettings settings)
        {
            // check arguments.
            if (provider == null) throw new ArgumentNullException("provider");
            if (settings == null) throw new ArgumentNullException("settings");

            // This generator is the only disposable resource. GetRandomBytes draws from it, and
            // Dispose releases it.
            m_random = RandomNumberGenerator.Create();
            
            SecurityProvider = provider;
            Settings = settings;

            // set some default values.
            MaxAsymmetricKeySize               = 2048;
            // No policy below overrides the IV size or the block size, so every policy uses
            // 16-byte AES blocks and IVs.
            MinAsymmetricKeySize               = 1024;
            SymmetricInitializationVectorSize  = 16;
            SymmetricBlockSize                 = 16;
            SymmetricSigningKeySize            = 32;
            SymmetricEncryptingKeySize         = 32;
            SecureChannelNonceLength           = 32;
            // OaepSha1 stays in force for every accepted policy except Basic128Rsa15. The mode
            // drives both the per-block RSA overhead in GetPlainTextBlockSize and the
            // RSAEncryptionPadding passed to Encrypt and Decrypt.
            PaddingMode                        = RsaPaddingMode.OaepSha1;
            
            // override any default settings based on the sepcified profile.
            switch (settings.SecurityProfileUri)
            {
                // 16-byte encrypting keys select AES-128, the nonce shrinks to 16 bytes, and RSA
                // uses PKCS#1 v1.5 padding with the 1024 to 2048-bit key range.
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                {
                    PaddingMode              = RsaPaddingMode.Pkcs1;
                    SymmetricSigningKeySize  = 16;
                    SymmetricEncryptingKeySize = 16;
                    SecureChannelNonceLength = 16;
                    AsymmetricEnryptionAlgorithmUri = "http://www.w3.org/2001/04/xmlenc#rsa-1_5";
                    AsymmetricSignatureAlgorithmUri = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                    break;
                }

                // The signing key is 24 bytes for HMAC-SHA1, while the encrypting key stays 32
                // bytes, which is AES-256; RSA keys remain 1024 to 2048 bits.
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                {
                    SymmetricSigningKeySize = 24;
                    AsymmetricEnryptionAlgorithmUri = "http://www.w3.org/2001/04/xmlenc#rsa-oaep";
                    AsymmetricSignatureAlgorithmUri = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                    break;
                }

                // This policy pairs a 16-byte AES-128 encrypting key with a 32-byte HMAC-SHA256
                // signing key, and it requires RSA keys of 2048 to 4096 bits.
                case "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep":
                {
                    MaxAsymmetricKeySize = 4096;
                    MinAsymmetricKeySize = 2048;
                    SymmetricSigningKeySize = 32;
                    SymmetricEncryptingKeySize = 16;
                    AsymmetricEnryptionAlgorithmUri = "http://www.w3.org/2001/04/xmlenc#rsa-oaep";
                    AsymmetricSignatureAlgorithmUri = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                    break;
                }

                // This policy keeps the 32-byte signing, encrypting and nonce defaults and only
                // raises the RSA key range to 2048 to 4096 bits.
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256":
                {
                    MaxAsymmetricKeySize = 4096;
                    MinAsymmetricKeySize = 2048;
                    AsymmetricEnryptionAlgorithmUri = "http://www.w3.org/2001/04/xmlenc#rsa-oaep";
                    AsymmetricSignatureAlgorithmUri = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                    break;
                }

                default:
                {
                    // Construction fails for any other URI. Later switches therefore only ever see
                    // the four policies above, and their default branches cover
                    // Aes128_Sha256_RsaOaep and Basic256Sha256.
                    throw new StatusException(StatusCodes.BadSecurityPolicyRejected, "Provider does not support the specified policy.");
                }
            }
        }
        #endregion

        #region IDisposable Members
        private RandomNumberGenerator m_random;

        /// <summary cref="IDisposable.Dispose" />
        private bool m_disposed = false;

        /// <summary>
        /// An overrideable version of the Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless. The generator is released only on
            // the disposing path.
            if (!m_disposed)
            {
                if (disposing && m_random != null)
                {
                    m_random.Dispose();
                }

                m_disposed = true;
            }
        }
        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each mode maps to a matching RSAEncryptionPadding and a fixed per-block overhead: 11
        /// bytes for Pkcs1, 42 for OaepSha1 and 66 for OaepSha256.
        /// </summary>
        private enum RsaPaddingMode
        {
            Pkcs1,
            OaepSha1,
            OaepSha256
        }

        /// <summary>
        /// The Security Provider used to create the Crypto Provider.
        /// </summary>
        public ISecurityProvider    SecurityProvider  { get; private set; }

        /// <summary>
        /// The settings used to initialize the provider.
        /// </summary>
        public CryptoProviderSettings Settings { get; private set; }

        /// <summary>
        /// The URI for the security profile.
        /// </summary>
        public string SecurityProfileUri { get { return Settings.SecurityProfileUri; } }

        /// <summary>
        /// The URI for the asymmetric encryption algorithm.
        /// </summary>
        public string AsymmetricEnryptionAlgorithmUri { get; private set; }

        /// <summary>
        /// The URI for the asymmetric signature algorithm.
        /// </summary>
        public string AsymmetricSignatureAlgorithmUri { get; private set; }

        /// <summary>
        /// The maximum key size for asymmetric encryption.
        /// </summary>
        public int MaxAsymmetricKeySize { get; private set; }

        /// <summary>
        /// The minimum key size for asymmetric encryption.
        /// </summary>
        public int MinAsymmetricKeySize { get; private set; }

        /// <summary>
        /// The size of the keys for symmetric signature.
        /// </summary>
        public int SymmetricSigningKeySize { get; private set; }

        /// <summary>
        /// The size of the keys for symmetric encryption.
        /// </summary>
        public int SymmetricEncryptingKeySize { get; private set; }

        /// <summary>
        /// The size of the inititialisation vector for symmetric encryption.
        /// </summary>
        public int SymmetricInitializationVectorSize { get; private set; }

        /// <summary>
        /// The block size for symmetric encryption.
        /// </summary>
        public int SymmetricBlockSize { get; private set; }

        /// <summary>
        /// The length of the nonce.
        /// </summary>
        public int SecureChannelNonceLength { get; private set; }

        /// <summary>
        /// The padding mode used when asymmetrically encrypting the data.
        /// </summary>
        private RsaPaddingMode PaddingMode { get; set; }
        #endregion

        #region ICryptoProvider Members

        /// <summary cref="ICryptoProvider.UserData" />
        public object UserData { get; set; }

        /// <summary cref="ICryptoProvider.IsCertificateAllowed" />
        public bool IsCertificateAllowed(ICertificate certificate)
        {
            // A null certificate is refused rather than raising an exception.
            if (certificate == null)
            {
                return false;
            }

            // Only certificates whose public key is RSA can be used with these policies.
            if (!(certificate.PublicKey is RSA))
            {
                return false;
            }

            // The bounds are inclusive. For example, a 2048-bit key passes under Basic256Sha256
            // (2048 to 4096), but a 1024-bit key is refused there while still passing under
            // Basic256.
            int keySize = PlatformUtils.GetPublicKeySize(certificate);

            if (keySize < MinAsymmetricKeySize || keySize > MaxAsymmetricKeySize)
            {
                return false;
            }

            return true;
        }

        /// <summary cref="ICryptoProvider.GetAsymmetricPlainTextDataSize" />
        public int GetAsymmetricPlainTextDataSize(ICertificate certificate, int cipherTextLength)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");

            RSA rsa = certificate.PublicKey as RSA;

            if (rsa == null)
            {
                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "No public key for certificate.");
            }

            // With a 2048-bit key, each cipher block is 256 bytes. Under OaepSha1, it carries 214
            // plain-text bytes.
            int cipherTextBlockSize = rsa.KeySize / 8;
            int plainTextBlockSize = GetPlainTextBlockSize(certificate, PaddingMode);
            // The division is integer division, so only whole cipher blocks count. For example,
            // 512 cipher bytes give 2 blocks, and 2 × 214 = 428 plain-text bytes at most.
            return (cipherTextLength/cipherTextBlockSize)*plainTextBlockSize;
        }

        /// <summary cref="ICryptoProvider.AsymmetricDecrypt" />
        public void AsymmetricDecrypt(ICertificate certificate, ArraySegment<byte> cipherText, ArraySegment<byte> plainText)
        {  
            if (certificate == null) throw new ArgumentNullException("certificate");

            // Decryption needs the certificate's private key, unlike the size calculation, which
            // reads the public key.
            RSA rsa = certificate.PrivateKey as RSA;

            if (rsa == null)
            {
                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "No private key for certificate.");
            }

            int cipherTextBlockSize = rsa.KeySize / 8;
            int plainTextBlockSize = GetPlainTextBlockSize(certificate, PaddingMode);

            // RSA cipher text consists only of whole key-sized blocks, so any remainder means the
            // input is malformed.
            if ((cipherText.Count % cipherTextBlockSize) != 0)
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "Input buffer needs to be a multiple of the key size.");
            }

            // The output check counts whole blocks. For example, 512 cipher bytes with a 2048-bit
            // OaepSha1 key need room for 2 × 214 = 428 bytes.
            if ((plainText.Count / plainTextBlockSize) < (cipherText.Count / cipherTextBlockSize))
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "Output buffer is too small. Needs be {0} bytes.", (cipherText.Count / cipherTextBlockSize) * plainTextBlockSize);
            }

            // The stream wraps the caller's array without copying, so writes land directly in the
            // plainText segment. Writing past its Count raises NotSupportedException instead of
            // growing the buffer.
            using (MemoryStream ostrm = new MemoryStream(plainText.Array, plainText.Offset, plainText.Count, true))
            {
                // One block-sized buffer is reused for every block.
                byte[] buffer = new byte[cipherTextBlockSize];

                // process one block at a time.
                for (int ii = cipherText.Offset; ii < cipherText.Offset+cipherText.Count; ii += cipherTextBlockSize)
                {
                    Buffer.BlockCopy(cipherText.Array, ii, buffer, 0, buffer.Length);
                    
                    byte[] decryptedBytes = null;

                    // The padding mode chosen in the constructor must match the mode the sender
                    // used, or Decrypt throws a CryptographicException.
                    switch (PaddingMode)
                    {
                        case RsaPaddingMode.Pkcs1:
                        {
                            decryptedBytes = rsa.Decrypt(buffer, RSAEncryptionPadding.Pkcs1);
                            break;
                        }

                        case RsaPaddingMode.OaepSha1:
                        {
                            decryptedBytes = rsa.Decrypt(buffer, RSAEncryptionPadding.OaepSHA1);
                            break;
                        }

                        case RsaPaddingMode.OaepSha256:
                        {
                            decryptedBytes = rsa.Decrypt(buffer, RSAEncryptionPadding.OaepSHA256);
                            break;
                        }
                    }
                    
                    // The stream position advances by each decrypted length, so the block outputs
                    // are packed back to back.
                    ostrm.Write(decryptedBytes, 0, decryptedBytes.Length);
                }
            }
        }
        
        /// <summary cref="ICryptoProvider.GetAsymmetricEncryptedDataSize" />
        public int GetAsymmetricEncryptedDataSize(ICertificate certificate, int plainTextLength)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");

            RSA rsa = certificate.PublicKey as RSA;

            if (rsa == null)
            {
                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "No public key for certificate.");
            }

            int plainTextBlockSize = GetPlainTextBlockSize(certificate, PaddingMode);
            int cipherTextBlockSize = rsa.KeySize / 8;
            // The block count is rounded up. For example, 300 plain-text bytes at 214 per block
            // need 2 blocks, which is 512 bytes for a 2048-bit key.
            return ((plainTextLength / plainTextBlockSize) + ((plainTextLength % plainTextBlockSize) == 0 ? 0 : 1)) * cipherTextBlockSize;
        }
        
        /// <summary cref="ICryptoProvider.GetAsymmetricPadding" />
        public int GetAsymmetricPadding(ICertificate certificate, int plainTextLength)
        {
            // This returns how many bytes fill the last RSA block. For example, 300 % 214 = 86, so
            // 214 − 86 = 128; an exact multiple gives 0.
            int paddingSize = GetPlainTextBlockSize(certificate, PaddingMode);
            int padding = plainTextLength % paddingSize;

            if (padding > 0)
            {
                return paddingSize - padding;
            }

            return 0;
        }
        
        /// <summary cref="ICryptoProvider.AsymmetricEncrypt" />
        public void AsymmetricEncrypt(ICertificate certificate, ArraySegment<byte> plainText, ArraySegment<byte> cipherText)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");

            RSA rsa = certificate.PublicKey as RSA;

            if (rsa == null)
            {
                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "No public key for certificate.");
            }


            int plainTextBlockSize = GetPlainTextBlockSize(certificate, PaddingMode);
            int cipherTextBlockSize = rsa.KeySize / 8;

            // The check compares the plain-text blocks, rounded up, with how many whole cipher
            // blocks fit in the output.
            if ((plainText.Count / plainTextBlockSize + (((plainText.Count % plainTextBlockSize) == 0) ? 0 : 1)) > (cipherText.Count / cipherTextBlockSize))
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "Output buffer is too small. Needs be {0} bytes.", (plainText.Count / plainTextBlockSize) * cipherTextBlockSize);
            }

            // As in decryption, the stream writes straight into the caller's cipherText array and
            // cannot grow past its Count.
            using (MemoryStream ostrm = new MemoryStream(cipherText.Array, cipherText.Offset, cipherText.Count, true))
            {
                byte[] buffer = new byte[plainTextBlockSize];

                // process one block at a time.
                for (int ii = plainText.Offset; ii < plainText.Offset + plainText.Count; ii += plainTextBlockSize)
                {
                    // special case when data has been padded to exactly a block size.
                    if ((plainText.Offset + plainText.Count - ii) >= plainTextBlockSize)
                    {
                        // While at least one full block remains, a whole block is copied.
                        Buffer.BlockCopy(plainText.Array, ii, buffer, 0, buffer.Length);
                    }
                    // copy left over data.
                    else
                    {
                        // Only the remaining bytes are copied, starting at the front of the
                        // buffer.
                        Buffer.BlockCopy(plainText.Array, ii, buffer, 0, plainText.Offset + plainText.Count - ii);
                    }
                    
                    byte[] decryptedBytes = null;

                    switch (PaddingMode)
                    {
                        case RsaPaddingMode.Pkcs1:
                        {
                            decryptedBytes = rsa.Encrypt(buffer, RSAEncryptionPadding.Pkcs1);
                            break;
                        }


                        case RsaPaddingMode.OaepSha1:
                        {
                            decryptedBytes = rsa.Encrypt(buffer, RSAEncryptionPadding.OaepSHA1);
                            break;
                        }

                        case RsaPaddingMode.OaepSha256:
                        {
                            decryptedBytes = rsa.Encrypt(buffer, RSAEncryptionPadding.OaepSHA256);
                            break;
                        }
                    }

                    // Each encrypted block is exactly the key length in bytes, so the cipher text
                    // grows by 256 bytes per block for a 2048-bit key.
                    ostrm.Write(decryptedBytes, 0, decryptedBytes.Length);
                }
            }
        }

        /// <summary cref="ICryptoProvider.GetAsymmetricSignatureSize" />
        public int GetAsymmetricSignatureSize(ICertificate signingCertificate)
        {
            // An RSA PKCS#1 signature is as long as the modulus, so a 2048-bit key gives 256
            // bytes.
            return PlatformUtils.GetPublicKeySize(signingCertificate) / 8;
        }
        
        /// <summary cref="ICryptoProvider.AsymmetricSign" />
        public void AsymmetricSign(ICertificate certificate, ArraySegment<byte> dataToSign, ArraySegment<byte> signature)
        {
            // Signing uses the private key from the certificate.
            RSA rsa = certificate.PrivateKey as RSA;

            if (rsa == null)
            {
                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "No private key for certificate.");
            }

            // custom key container required if you want to call RSACryptoServiceProvider.SignData
            if (rsa is RSACryptoServiceProvider && ((RSACryptoServiceProvider)rsa).CspKeyContainerInfo.ProviderType == 1)
            {
                // Passing true exports the private parameters as well, since the rebuilt provider
                // has to sign.
                RSAParameters parameters = rsa.ExportParameters(true);
                // A throwaway default provider supplies the provider type and name for the
                // replacement, while the original key's container name is kept.
                CspKeyContainerInfo keyContainerInfo = new RSACryptoServiceProvider().CspKeyContainerInfo;

                rsa = new RSACryptoServiceProvider(new CspParameters(
                        keyContainerInfo.ProviderType,
                        keyContainerInfo.ProviderName,
                        ((RSACryptoServiceProvider)rsa).CspKeyContainerInfo.KeyContainerName));

                // The exported key is loaded into the replacement, so the replacement signs with
                // the same key as the original.
                rsa.ImportParameters(parameters);
            }

            try
            {
                // The hash follows the policy: SHA1 for Basic128Rsa15 and Basic256, and SHA256 for
                // the other two. Both use PKCS#1 v1.5 signature padding.
                switch (Settings.SecurityProfileUri)
                {
                    case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                    case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                    {
                        byte[] signedBytes = SignWithSHA1(rsa,
                            dataToSign.Array,
                            dataToSign.Offset,
                            dataToSign.Count);

                        // The signature is written at signature.Offset, so the segment needs
                        // GetAsymmetricSignatureSize bytes of room.
                        Buffer.BlockCopy(signedBytes, 0, signature.Array, signature.Offset, signedBytes.Length);
                        break;
                    }

                    default:
                    {
                        byte[] signedBytes = SignWithSHA256(rsa,
                            dataToSign.Array,
                            dataToSign.Offset,
                            dataToSign.Count);

                        Buffer.BlockCopy(signedBytes, 0, signature.Array, signature.Offset, signedBytes.Length);
                        break;
                    }
                }
            }

            catch (Exception ex)
            {
                // Only an inner InvalidOperationException is logged. The bare throw rethrows the
                // original exception with its stack trace intact.
                if (ex.InnerException != null && ex.InnerException.GetType() == typeof(InvalidOperationException))
                {
                    TraceBase<TraceStackModuleInfo>.Error("InvalidOperationException in Pkcs15Sha256_Sign: {0}. Make sure that \"Use FIPS compliant algorithms\" is disabled in Local Group Policy Editor", ex.InnerException.Message);
                }

                throw;
            }
        }

        /// <summary cref="ICryptoProvider.AsymmetricVerify" />
        public bool AsymmetricVerify(ICertificate certificate, ArraySegment<byte> dataToSign, ArraySegment<byte> signature)
        {
            // Verification only needs the public key, obtained from PlatformUtils.
            RSA rsa = PlatformUtils.GetPublicKey(certificate);

            if (rsa == null)
            {
                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "No public key for certificate.");
            }

            // custom key container required if you want to call RSACryptoServiceProvider.VerifyData
            if (rsa is RSACryptoServiceProvider && ((RSACryptoServiceProvider)rsa).CspKeyContainerInfo.ProviderType == 1)
            {
                // Passing false exports only the public parameters into the rebuilt provider.
                RSAParameters parameters = rsa.ExportParameters(false);
                CspKeyContainerInfo keyContainerInfo = new RSACryptoServiceProvider().CspKeyContainerInfo;

                rsa = new RSACryptoServiceProvider(new CspParameters(
                        keyContainerInfo.ProviderType,
                        keyContainerInfo.ProviderName,
                        ((RSACryptoServiceProvider)rsa).CspKeyContainerInfo.KeyContainerName));

                rsa.ImportParameters(parameters);
            }

            try
            {
                switch (Settings.SecurityProfileUri)
                {
                    case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                    case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                    {
                        // Whether the signature matches the data is returned as a bool rather than
                        // thrown. Exceptions raised while verifying still reach the catch below.
                        return VerifyWithSHA1(rsa, dataToSign, signature);
                    }

                    default:
                    {
                        return VerifyWithSHA256(rsa, dataToSign, signature);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException.GetType() == typeof(InvalidOperationException))
                {
                    TraceBase<TraceStackModuleInfo>.Error("InvalidOperationException in AsymmetricVerify: {0}. Make sure that \"Use FIPS compliant algorithms\" is disabled in Local Group Policy Editor", ex.InnerException.Message);
                }

                throw;
            }
        }

        /// <summary cref="ICryptoProvider.DerviveKeys" />
        public byte[][] DerviveKeys(byte[] secret, byte[] seed, params int[] lengths)
        {
            if (seed == null) throw new ArgumentNullException("seed");
            if (secret == null) throw new ArgumentNullException("secret");
            if (lengths == null) throw new ArgumentNullException("lengths");

            // compute the total size.
            int totalLength = 0;
            // Each output key gets its own array of the requested length, and totalLength sums all
            // requested lengths.
            byte[][] output = new byte[lengths.Length][];

            for (int ii = 0; ii < lengths.Length; ii++)
            {
                totalLength += lengths[ii];
                output[ii] = new byte[lengths[ii]];
            }
            
            byte[] rawOutput = null;

            switch (Settings.SecurityProfileUri)
            {
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                {
                    // SecurityUtils.PSHA1 is asked for exactly totalLength bytes derived from
                    // secret and seed; the SHA256 policies use PSHA256 instead.
                    rawOutput = SecurityUtils.PSHA1(secret, null, seed, 0, totalLength);
                    break;
                }

                default:
                {
                    rawOutput = SecurityUtils.PSHA256(secret, null, seed, 0, totalLength);
                    break;
                }
            }

            // split into constituent parts.
            int start = 0;

            // The raw stream is cut in request order. For example, lengths {24, 32, 16} take bytes
            // 0–23, 24–55 and 56–71 of a 72-byte output.
            for (int ii = 0; ii < lengths.Length; ii++)
            {
                Buffer.BlockCopy(rawOutput, start, output[ii], 0, lengths[ii]);
                start += lengths[ii];
            }

            return output;
        }
        
        /// <summary cref="ICryptoProvider.GetRandomBytes" />
        public void GetRandomBytes(byte[] buffer, int offset, int count)
        {
            // The generator fills a temporary array of count bytes, which is then copied into
            // buffer at offset.
            byte[] randomValue = new byte[count];
            m_random.GetBytes(randomValue);
            Buffer.BlockCopy(randomValue, 0, buffer, offset, count);
        }
        
        /// <summary cref="ICryptoProvider.GetSymmetricEncryptedDataSize" />
        public int GetSymmetricEncryptedDataSize(int plainTextLength)
        {
            // The length is rounded up to whole 16-byte AES blocks. For example, 33 bytes become 3
            // blocks, which is 48 bytes.
            return ((plainTextLength / SymmetricBlockSize) + ((plainTextLength % SymmetricBlockSize) == 0 ? 0 : 1)) * SymmetricBlockSize;
        }
        
        /// <summary cref="ICryptoProvider.GetSymmetricPadding" />
        public int GetSymmetricPadding(int plainTextLength)
        {
            // This returns the bytes needed to reach the next 16-byte boundary. For example, 33 %
            // 16 = 1 gives 15, and 32 gives 0.
            int padding = plainTextLength % SymmetricBlockSize;

            if (padding > 0)
            {
                return SymmetricBlockSize - padding;
            }

            return 0;
        }
        
        /// <summary cref="ICryptoProvider.GetSymmetricPlainTextDataSize" />
        public int GetSymmetricPlainTextDataSize(int cipherTextLength)
        {
            // With AES padding disabled, decryption yields as many bytes as it consumes, so the
            // length is returned unchanged.
            return cipherTextLength;
        }
        
        /// <summary cref="ICryptoProvider.GetSymmetricSignatureSize" />
        public int GetSymmetricSignatureSize()
        {
            switch (Settings.SecurityProfileUri)
            {
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                {
                    // 20 bytes is the HMAC-SHA1 output length, which matches the HMAC that
                    // CreateHMAC picks for these two policies.
                    return 20;
                }
            }

            // Every other accepted policy signs with HMAC-SHA256, which yields 32 bytes.
            return 32;
        }
        
        /// <summary cref="ICryptoProvider.SymmetricDecrypt" />
        public void SymmetricDecrypt(byte[] key, byte[] iv, ArraySegment<byte> cipherText, ArraySegment<byte> plainText)
        {
            // The key must be exactly the policy's encrypting key size, 16 or 32 bytes, and that
            // size decides AES-128 or AES-256.
            if (key == null || key.Length != SymmetricEncryptingKeySize)
            {
                throw new ArgumentException("Key is not the correct length.", "key");
            }

            if (iv == null || iv.Length != SymmetricInitializationVectorSize)
            {
                throw new ArgumentException("IV is not the correct length.", "iv");
            }

            if (cipherText.Count > plainText.Count)
            {
                throw new ArgumentException("Output buffer is not large enough.", "cipherText");
            }
            
            // Padding is disabled, so the cipher text must already be whole 16-byte blocks.
            if ((cipherText.Count % SymmetricBlockSize) != 0)
            {
                throw new ArgumentException("Input buffer size is not a multiple of the block size.", "plainText");
            }

            // need to use a custom implementation to disable padding.
            using (SymmetricAlgorithm aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                // Padding is None because message padding is handled by the caller through
                // GetSymmetricPadding, not by the AES transform.
                aes.Padding = System.Security.Cryptography.PaddingMode.None;
                aes.Key = key;
                aes.IV = iv;

                using (ICryptoTransform transform = aes.CreateDecryptor())
                {
                    // A single TransformBlock call handles the whole block-aligned segment and
                    // writes straight into plainText at its offset.
                    transform.TransformBlock(
                        cipherText.Array,
                        cipherText.Offset,
                        cipherText.Count,
                        plainText.Array,
                        plainText.Offset);
                }
            }
        }

        /// <summary cref="ICryptoProvider.SymmetricEncrypt" />
        public void SymmetricEncrypt(byte[] key, byte[] iv, ArraySegment<byte> plainText, ArraySegment<byte> cipherText)
        {
            if (key == null || key.Length != SymmetricEncryptingKeySize)
            {
                throw new ArgumentException("Key is not the correct length.", "key");
            }

            if (iv == null || iv.Length != SymmetricInitializationVectorSize)
            {
                throw new ArgumentException("IV is not the correct length.", "iv");
            }

            if (plainText.Count > cipherText.Count)
            {
                throw new ArgumentException("Output buffer is not large enough.", "cipherText");
            }

            // Plain text must already be padded to a multiple of 16 bytes, for example by adding
            // GetSymmetricPadding bytes.
            if ((plainText.Count % SymmetricBlockSize) != 0)
            {
                throw new ArgumentException("Input buffer size is not a multiple of the block size.", "plainText");
            }

            // need to use a custom implementation to disable padding.
            using (SymmetricAlgorithm aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = System.Security.Cryptography.PaddingMode.None;
                aes.Key = key;
                aes.IV = iv;

                using (ICryptoTransform transform = aes.CreateEncryptor())
                {
                    // The whole block-aligned input is encrypted in one TransformBlock call into
                    // cipherText at its offset.
                    transform.TransformBlock(
                        plainText.Array,
                        plainText.Offset,
                        plainText.Count,
                        cipherText.Array,
                        cipherText.Offset);
                }
            }
        }

        /// <summary cref="ICryptoProvider.SymmetricSign" />
        public void SymmetricSign(byte[] key, ArraySegment<byte> dataToSign, ArraySegment<byte> signature)
        {
            // The signing key length is checked against the policy's SymmetricSigningKeySize: 16,
            // 24 or 32 bytes.
            if (key == null || key.Length != SymmetricSigningKeySize)
            {
                throw new ArgumentException("Key is not the correct length.", "key");
            }

            using (HMAC hmac = CreateHMAC(SecurityProfileUri, key))
            {
                byte[] hash = hmac.ComputeHash(dataToSign.Array, dataToSign.Offset, dataToSign.Count);
                // Exactly signature.Count bytes of the hash are copied. A segment larger than the
                // hash, which is 20 or 32 bytes, makes Buffer.BlockCopy throw.
                Buffer.BlockCopy(hash, 0, signature.Array, signature.Offset, signature.Count);
            }
        }
        
        /// <summary cref="ICryptoProvider.SymmetricVerify" />
        public bool SymmetricVerify(byte[] key, ArraySegment<byte> dataToSign, ArraySegment<byte> signature)
        {
            if (key == null || key.Length != SymmetricSigningKeySize)
            {
                throw new ArgumentException("Key is not the correct length.", "key");
            }

            using (HMAC hmac = CreateHMAC(SecurityProfileUri, key))
            {
                byte[] calculated = hmac.ComputeHash(dataToSign.Array, dataToSign.Offset, dataToSign.Count);

                // A signature whose length differs from the computed HMAC fails without any bytes
                // being compared.
                if (calculated.Length != signature.Count)
                {
                    return false;
                }

                // The bytes are compared in order, and the method returns false at the first
                // mismatch.
                for (int ii = 0; ii < calculated.Length; ii++)
                {
                    if (calculated[ii] != signature.Array[signature.Offset+ii])
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Calculates the plain text block size.
        /// </summary>
        /// <param name="encryptingCertificate">The encrypting certificate.</param>
        /// <param name="paddingMode">The padding mode.</param>
        /// <returns>The plain text block size.</returns>
        private static int GetPlainTextBlockSize(ICertificate encryptingCertificate, RsaPaddingMode paddingMode)
        {
            // Worked for a 2048-bit key (256 bytes): Pkcs1 gives 256 − 11 = 245, OaepSha256 gives
            // 256 − 66 = 190, and the OaepSha1 fallback gives 256 − 42 = 214.
            int keySize = PlatformUtils.GetPublicKeySize(encryptingCertificate);

            switch (paddingMode)
            {
                case RsaPaddingMode.Pkcs1:
                {
                    return (keySize / 8) - 11;
                }

                case RsaPaddingMode.OaepSha256:
                {
                    return (keySize/8) - 66;
                }
            }

            // OaepSha1 takes this fallback path, as does any mode without its own case.
            return (keySize / 8) - 42;
        }

        /// <summary>
        /// Creates the HMAC used for the symmetric signature.
        /// </summary>
        /// <returns>The HMAC for the specified security profile.</returns>
        private static HMAC CreateHMAC(string securityProfileUri, byte[] key)
        {
            HMAC hmac;

            // The policy picks HMAC-SHA1 or HMAC-SHA256 the same way GetSymmetricSignatureSize
            // picks 20 or 32. The caller owns and disposes the returned HMAC.
            switch (securityProfileUri)
            {
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic256":
                case "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15":
                {
                    hmac = new HMACSHA1(key);
                    break;
                }

                default:
                {
                    hmac = new HMACSHA256(key);
                    break;
                }
            }

            return hmac;
        }

        /// <summary>
        /// Computes the signature using SHA1.
        /// </summary>
        /// <param name="rsa">The RSA.</param>
        /// <param name="dataToSign">The data to sign.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        /// <returns>The signature.</returns>
        private static byte[] SignWithSHA1(RSA rsa, byte[] dataToSign, int offset, int count)
        {
            using (SHA1 hash = SHA1.Create())
            {
                // Only the bytes from offset through offset + count are hashed, not the whole
                // array.
                byte[] hashvalue = hash.ComputeHash(dataToSign, offset, count);
                // SignHash needs the hash algorithm so the digest is wrapped with the matching
                // identifier.
                return rsa.SignHash(hashvalue, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            }
        }

        /// <summary>
        /// Verifies the signature using SHA1.
        /// </summary>
        /// <param name="rsa">The RSA.</param>
        /// <param name="data">The data to sign.</param>
        /// <param name="signature">The signature.</param>
        /// <returns>True if the signature matches the data.</returns>
        private static bool VerifyWithSHA1(RSA rsa, ArraySegment<byte> data, ArraySegment<byte> signature)
        {
            using (SHA1 hash = SHA1.Create())
            {
                byte[] hashvalue = hash.ComputeHash(data.Array, data.Offset, data.Count);
                // VerifyHash takes a whole array, so the signature segment is copied into an array
                // of exactly its length.
                byte[] signaturevalue = new byte[signature.Count];
                Buffer.BlockCopy(signature.Array, signature.Offset, signaturevalue, 0, signaturevalue.Length);
                return rsa.VerifyHash(hashvalue, signaturevalue, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            }
        }

        /// <summary>
        /// Computes the signature using SHA256.
        /// </summary>
        /// <param name="rsa">The RSA.</param>
        /// <param name="dataToSign">The data to sign.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        /// <returns>The signature.</returns>
        private static byte[] SignWithSHA256(RSA rsa, byte[] dataToSign, int offset, int count)
        {
            using (SHA256 hash = SHA256.Create())
            {
                byte[] hashvalue = hash.ComputeHash(dataToSign, offset, count);
                // The SHA256 digest is signed with PKCS#1 v1.5 signature padding, as in the SHA1
                // path.
                return rsa.SignHash(hashvalue, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
        }

        /// <summary>
        /// Verifies the signature using SHA256.
        /// </summary>
        /// <param name="rsa">The RSA.</param>
        /// <param name="data">The data to sign.</param>
        /// <param name="signature">The signature.</param>
        /// <returns>True if the signature matches the data.</returns>
        private static bool VerifyWithSHA256(RSA rsa, ArraySegment<byte> data, ArraySegment<byte> signature)
        {
            using (SHA256 hash = SHA256.Create())
            {
                byte[] hashvalue = hash.ComputeHash(data.Array, data.Offset, data.Count);
                // The signature segment is copied into an array of exactly its length, because
                // VerifyHash needs a standalone array.
                byte[] signaturevalue = new byte[signature.Count];
                Buffer.BlockCopy(signature.Array, signature.Offset, signaturevalue, 0, signaturevalue.Length);
                return rsa.VerifyHash(hashvalue, signaturevalue, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
        }
        #endregion
    }
}
