/*
 * Checks a server certificate presented during a TLS handshake, using the certificate and the
 * chain built for it. Each public check runs on its own: the chain status flags, a role value in
 * the subject, a thumbprint list, and whether a CA in the chain is byte-for-byte the root
 * certificate embedded as a manifest resource. The caller combines the results, and no check
 * throws on a mismatch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using TorteRen.Core.Trace;

namespace Landalia.OpcUaPublisher.MqttTransport
{
    public class CertificateValidator
    {
        private readonly X509Chain chain;

        private readonly X509Certificate2 certificate;

        // Cache root CA for performance benefit.
        private static X509Certificate2 rootCa;

        // The subject names the role attribute (2.5.4.72) by its OID on Windows and as "role" on Linux.
        // ReSharper disable once InconsistentNaming
        private static readonly Regex OidRegex = new Regex(
            "^(.*?(OID\\.2\\.5\\.4\\.72|role)=MQTT:(?<role>[^,&]*)(&(?<role>[^,&]*))*.*?)+$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled |
            RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace);

        public CertificateValidator(X509Certificate2 certificate, X509Chain chain)
        {
            this.certificate = certificate;
            this.chain = chain;
        }

        /// <summary>
        /// The static field means the resource is read once for all instances; a null result is not
        /// kept, so later instances read it again.
        /// </summary>
        private X509Certificate2 RootCaCertificate { get; } =
            rootCa ?? (rootCa = ReadCertificate("landalia_Opc_UA_Root_CA.der"));

        public bool IsChainValid()
        {
            // An empty ChainStatus, as for a chain with no problems, makes All return true.
            return chain.ChainStatus.All(IsStatusValid);
        }

        public bool IsLandaliaMqttCertificate()
        {
            // ExplicitCapture keeps only the named group, and each repeat adds a capture: a
            // subject containing role=MQTT:reader&landalia yields reader and landalia, so this
            // returns true; a subject with no role attribute gives no captures and false.
            return OidRegex.Match(certificate.Subject).Groups["role"].Captures.Cast<Capture>()
                .Any(capture => capture.Value.Equals("landalia", StringComparison.OrdinalIgnoreCase));
        }

        /// <param name="thumbprints">Custom certificate thumbprint filter.</param>
        public bool IsTrustedCertificate(IList<string> thumbprints)
        {
            // Ordinal, case-sensitive match against Thumbprint; an empty list returns false.
            return thumbprints.Any(s => s.Equals(certificate.Thumbprint));
        }

        public bool IsLandaliaSigned()
        {
            foreach (var chainElement in chain.ChainElements)
            {
                if (!IsCertificateAuthority(chainElement.Certificate)) continue;

                // Only certificates marked as a CA by basic constraints reach this comparison of
                // their full DER bytes with the embedded root.
                if (RootCaCertificate.RawData.SequenceEqual(chainElement.Certificate.RawData))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsCertificateAuthority(X509Certificate2 cert)
        {
            foreach (var extension in cert.Extensions)
            {
                if (!(extension is X509BasicConstraintsExtension bce)) continue;

                if (bce.CertificateAuthority)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsStatusValid(X509ChainStatus status)
        {
            // Only these four exact values pass, so an untrusted root or an unchecked revocation
            // is tolerated; any other value, including flags combined in one status, is logged and
            // rejected.
            switch (status.Status)
            {
                case X509ChainStatusFlags.NoError:
                case X509ChainStatusFlags.UntrustedRoot:
                case X509ChainStatusFlags.RevocationStatusUnknown:
                case X509ChainStatusFlags.OfflineRevocation:
                {
                    return true;
                }
                default:
                {
                    LandaliaLogger.Warning(
                        $"Status of certificate: {status.StatusInformation} is bad. Flags: {status.Status.ToString()}");
                    return false;
                }
            }
        }

        private static X509Certificate2 ReadCertificate(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"{typeof(CertificateValidator).Namespace}.{name}"))
            {
                // A missing or empty resource yields null rather than an exception.
                if (stream == null || stream.Length <= 0)
                {
                    return null;
                }

                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, (int) stream.Length);
                return new X509Certificate2(buffer);
            }
        }
    }
}
