/*
 * Defines an exception for configuration signature checks that carries combinable Failure flags
 * besides the message and inner error; each public constructor sets those flags.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Landalia.SignXmlConfig
{
    [Serializable]
    public class SecureConfigurationException : Exception
    {
        /// <summary>
        /// The message embeds the flags' enum text, so a combined value such as NoSignature |
        /// SignatureInvalid appears as a comma-separated list of names.
        /// </summary>
        public SecureConfigurationException(Failure failures)
            :base($"Signature is invalid! {failures.ToString()}")
        {
            this.Failures = failures;
        }

        public SecureConfigurationException(Failure failures, string message)
            : base(message)
        {
            this.Failures = failures;
        }

        public SecureConfigurationException(Failure failures, string message, CryptographicException ex)
            : base(message, ex)
        {
            this.Failures = failures;
        }

        /// <summary>
        /// Wraps a bare cryptographic error, classing it as CorruptedCertificatesInSignature.
        /// </summary>
        public SecureConfigurationException(CryptographicException ex)
            : base("Unexpected error in certificate!",ex)
        {
            this.Failures = Failure.CorruptedCertificatesInSignature;
        }

        protected SecureConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public Failure Failures { get; }

        /// <summary>
        /// Each named value is a distinct bit, so failures can be ORed together and tested with
        /// HasFlag; None (0) sets no bit.
        /// </summary>
        [Flags]
        public enum Failure
        {
            None = 0,
            NoSignature = 0x0001,
            InvalidSignatureElement = 0x0002,
            NoCertificatesInSignature = 0x0004,
            CorruptedCertificatesInSignature = 0x0008,
            InvalidCertificatesInSignature = 0x0010,
            NoLandaliaSignedCertificate = 0x0020,
            SignatureInvalid = 0x0040,
            CorruptedCertificateFile = 0x0200,
            NoNameDefined = 0x0400,
            CertificateNotFoundInStore = 0x0800
        }
    }    
}
