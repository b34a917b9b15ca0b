// Stand-in for the OPC UA SDK (NormeTra.UaBase): certificate, distinguished-name, nonce, key-derivation and signature helpers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace NormeTra.UaBase
{
    public static class SecurityUtils
    {
        private const string SubjectAltNameOid = "2.5.29.17";

        // Splits a distinguished name ("CN=a, O=b" or "CN=a/O=b") into its "KEY=value" fields; quoted values keep their delimiters.
        public static List<string> ParseDistinguishedName(string name)
        {
            List<string> fields = new List<string>();

            if (String.IsNullOrEmpty(name))
            {
                return fields;
            }

            char delimiter = (name.IndexOf('/') >= 0 && name.IndexOf(',') < 0) ? '/' : ',';
            StringBuilder builder = new StringBuilder();
            bool quoted = false;

            foreach (char ch in name)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                }

                if (ch == delimiter && !quoted)
                {
                    AddField(fields, builder);
                    continue;
                }

                builder.Append(ch);
            }

            AddField(fields, builder);
            return fields;
        }

        private static void AddField(List<string> fields, StringBuilder builder)
        {
            string field = builder.ToString().Trim();
            builder.Length = 0;

            if (field.Length == 0)
            {
                return;
            }

            int index = field.IndexOf('=');

            if (index > 0)
            {
                field = field.Substring(0, index).Trim().ToUpperInvariant() + "=" + field.Substring(index + 1).Trim();
            }

            fields.Add(field);
        }

        // True when both names hold the same fields, in any order; keys compare ignoring case, values ordinally.
        public static bool CompareDistinguishedName(string name1, string name2)
        {
            if (String.Equals(name1, name2, StringComparison.Ordinal))
            {
                return true;
            }

            if (name1 == null || name2 == null)
            {
                return false;
            }

            List<string> fields1 = ParseDistinguishedName(name1);
            List<string> fields2 = ParseDistinguishedName(name2);

            if (fields1.Count != fields2.Count)
            {
                return false;
            }

            fields1.Sort(StringComparer.Ordinal);
            fields2.Sort(StringComparer.Ordinal);

            for (int ii = 0; ii < fields1.Count; ii++)
            {
                if (!String.Equals(fields1[ii].Trim('"'), fields2[ii].Trim('"'), StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }

        // Writes the fields of a distinguished name again, separated by the delimiter ('/' or ',').
        public static string ChangeSubjectNameDelimiter(string name, char delimiter)
        {
            if (String.IsNullOrEmpty(name))
            {
                return name;
            }

            StringBuilder builder = new StringBuilder();

            foreach (string field in ParseDistinguishedName(name))
            {
                if (builder.Length > 0)
                {
                    builder.Append(delimiter);

                    if (delimiter == ',')
                    {
                        builder.Append(' ');
                    }
                }

                builder.Append(field);
            }

            return builder.ToString();
        }

        // True when both host names name the same host (ignoring case; "localhost", the loopback addresses and this host's name count as one).
        public static bool AreDomainsEqual(string domain1, string domain2)
        {
            if (String.IsNullOrEmpty(domain1) || String.IsNullOrEmpty(domain2))
            {
                return false;
            }

            if (String.Equals(domain1, domain2, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return IsLocalHost(domain1) && IsLocalHost(domain2);
        }

        private static bool IsLocalHost(string domain)
        {
            IPAddress address;

            if (IPAddress.TryParse(domain.Trim('[', ']'), out address))
            {
                return IPAddress.IsLoopback(address);
            }

            return String.Equals(domain, "localhost", StringComparison.OrdinalIgnoreCase) || String.Equals(domain, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
        }

        // True for a Windows certificate store path ("LocalMachine\My", "CurrentUser\...").
        public static bool IsWindowStorePath(string storePath)
        {
            if (String.IsNullOrEmpty(storePath))
            {
                return false;
            }

            return storePath.StartsWith("LocalMachine\\", StringComparison.OrdinalIgnoreCase) || storePath.StartsWith("CurrentUser\\", StringComparison.OrdinalIgnoreCase);
        }

        // Loads the first certificate of a DER blob (which may hold a chain).
        public static ICertificate LoadCertificate(byte[] rawData, bool extractIssuers)
        {
            if (rawData == null || rawData.Length == 0)
            {
                return null;
            }

            List<byte[]> blobs = SplitCertificates(rawData);
            Certificate certificate = new Certificate(blobs.Count > 0 ? blobs[0] : rawData, false);

            for (int ii = 1; extractIssuers && ii < blobs.Count; ii++)
            {
                certificate.Issuers.Add(new Certificate(blobs[ii], false));
            }

            return certificate;
        }

        // Loads the issuer certificates that follow the first certificate in a DER blob.
        public static ICertificate[] LoadCertificateChain(byte[] rawData)
        {
            if (rawData == null || rawData.Length == 0)
            {
                return null;
            }

            List<byte[]> blobs = SplitCertificates(rawData);
            ICertificate[] chain = new ICertificate[Math.Max(0, blobs.Count - 1)];

            for (int ii = 1; ii < blobs.Count; ii++)
            {
                chain[ii - 1] = new Certificate(blobs[ii], false);
            }

            return chain;
        }

        private static List<byte[]> SplitCertificates(byte[] rawData)
        {
            List<byte[]> blobs = new List<byte[]>();
            int offset = 0;

            while (offset < rawData.Length)
            {
                int length = GetDerLength(rawData, offset);

                if (length <= 0 || offset + length > rawData.Length)
                {
                    break;
                }

                byte[] blob = new byte[length];
                Array.Copy(rawData, offset, blob, 0, length);
                blobs.Add(blob);
                offset += length;
            }

            return blobs;
        }

        private static int GetDerLength(byte[] data, int offset)
        {
            if (data.Length - offset < 2 || data[offset] != 0x30)
            {
                return -1;
            }

            int first = data[offset + 1];

            if (first < 0x80)
            {
                return 2 + first;
            }

            int count = first & 0x7F;

            if (count == 0 || count > 4 || data.Length - offset < 2 + count)
            {
                return -1;
            }

            int length = 0;

            for (int ii = 0; ii < count; ii++)
            {
                length = (length << 8) | data[offset + 2 + ii];
            }

            return 2 + count + length;
        }

        public static byte[] Concat(params byte[][] arrays)
        {
            int length = 0;

            foreach (byte[] array in arrays)
            {
                length += (array != null) ? array.Length : 0;
            }

            byte[] result = new byte[length];
            int offset = 0;

            foreach (byte[] array in arrays)
            {
                if (array != null)
                {
                    Array.Copy(array, 0, result, offset, array.Length);
                    offset += array.Length;
                }
            }

            return result;
        }

        public static byte[] GetNonce(int length)
        {
            byte[] nonce = new byte[length];
            RandomNumberGenerator.Fill(nonce);
            return nonce;
        }

        // The size in bits of the hash of the certificate's signature algorithm.
        public static int GetHashSize(ICertificate certificate)
        {
            string name = certificate.InternalCertificate.SignatureAlgorithm.FriendlyName ?? String.Empty;

            if (name.IndexOf("sha512", StringComparison.OrdinalIgnoreCase) >= 0) return 512;
            if (name.IndexOf("sha384", StringComparison.OrdinalIgnoreCase) >= 0) return 384;
            if (name.IndexOf("sha256", StringComparison.OrdinalIgnoreCase) >= 0) return 256;
            if (name.IndexOf("sha1", StringComparison.OrdinalIgnoreCase) >= 0) return 160;
            return 0;
        }

        // The size in bits of the certificate's RSA key (0 for other keys).
        public static int GetPublicKeySize(ICertificate certificate)
        {
            using (RSA rsa = certificate.InternalCertificate.GetRSAPublicKey())
            {
                return (rsa != null) ? rsa.KeySize : 0;
            }
        }

        // True when the certificate's key and hash sizes fit the security policy.
        public static bool DoesCertificateSupportSecurityPolicy(ICertificate certificate, string securityPolicyUri)
        {
            if (securityPolicyUri == null || securityPolicyUri == SecurityProfiles.None)
            {
                return true;
            }

            if (certificate == null)
            {
                return false;
            }

            int keySize = GetPublicKeySize(certificate);
            int hashSize = GetHashSize(certificate);

            switch (securityPolicyUri)
            {
                case SecurityProfiles.Basic128Rsa15:
                case SecurityProfiles.Basic256:
                    return keySize >= 1024 && keySize <= 2048;
                case SecurityProfiles.Basic256Sha256:
                case SecurityProfiles.Aes128Sha256RsaOaep:
                case SecurityProfiles.Aes256Sha256RsaPss:
                    return keySize >= 2048 && keySize <= 4096 && hashSize >= 256;
                default:
                    return false;
            }
        }

        // The first URI of the certificate's subject alternative name.
        public static string GetApplicationUriFromCertficate(X509Certificate2 certificate)
        {
            foreach (string entry in GetSubjectAltNames(certificate))
            {
                if (entry.StartsWith("URI=", StringComparison.Ordinal))
                {
                    return entry.Substring(4);
                }
            }

            return null;
        }

        // The DNS names and IP addresses of the certificate's subject alternative name, else the DC field of the subject.
        public static IList<string> GetDomainsFromCertficate(X509Certificate2 certificate)
        {
            List<string> domains = new List<string>();

            foreach (string entry in GetSubjectAltNames(certificate))
            {
                if (entry.StartsWith("DNS=", StringComparison.Ordinal) || entry.StartsWith("IP=", StringComparison.Ordinal))
                {
                    domains.Add(entry.Substring(entry.IndexOf('=') + 1));
                }
            }

            if (domains.Count == 0)
            {
                foreach (string field in ParseDistinguishedName(certificate.Subject))
                {
                    if (field.StartsWith("DC=", StringComparison.Ordinal))
                    {
                        domains.Add(field.Substring(3));
                    }
                }
            }

            return domains;
        }

        // True when the URL's host is one of the certificate's domains.
        public static bool DoesUrlMatchCertificate(X509Certificate2 certificate, Uri endpointUrl)
        {
            if (certificate == null || endpointUrl == null)
            {
                return false;
            }

            foreach (string domain in GetDomainsFromCertficate(certificate))
            {
                if (AreDomainsEqual(domain, endpointUrl.DnsSafeHost))
                {
                    return true;
                }
            }

            return false;
        }

        private static IEnumerable<string> GetSubjectAltNames(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                yield break;
            }

            foreach (X509Extension extension in certificate.Extensions)
            {
                if (extension.Oid == null || extension.Oid.Value != SubjectAltNameOid)
                {
                    continue;
                }

                X509SubjectAlternativeNameExtension alternativeNames = new X509SubjectAlternativeNameExtension(extension.RawData, extension.Critical);

                foreach (string name in alternativeNames.EnumerateDnsNames())
                {
                    yield return "DNS=" + name;
                }

                foreach (IPAddress address in alternativeNames.EnumerateIPAddresses())
                {
                    yield return "IP=" + address;
                }

                foreach (string uri in ReadUris(extension.RawData))
                {
                    yield return "URI=" + uri;
                }
            }
        }

        private static List<string> ReadUris(byte[] rawData)
        {
            List<string> uris = new List<string>();
            System.Formats.Asn1.AsnReader reader = new System.Formats.Asn1.AsnReader(rawData, System.Formats.Asn1.AsnEncodingRules.DER).ReadSequence();
            System.Formats.Asn1.Asn1Tag uriTag = new System.Formats.Asn1.Asn1Tag(System.Formats.Asn1.TagClass.ContextSpecific, 6);

            while (reader.HasData)
            {
                if (reader.PeekTag() == uriTag)
                {
                    uris.Add(reader.ReadCharacterString(System.Formats.Asn1.UniversalTagNumber.IA5String, uriTag));
                }
                else
                {
                    reader.ReadEncodedValue();
                }
            }

            return uris;
        }

        // The P_SHA1 pseudo-random function of the OPC UA key derivation.
        public static byte[] PSHA1(byte[] secret, string label, byte[] data, int offset, int length)
        {
            using (HMACSHA1 hmac = new HMACSHA1(secret))
            {
                return PSHA(hmac, label, data, offset, length);
            }
        }

        // The P_SHA256 pseudo-random function of the OPC UA key derivation.
        public static byte[] PSHA256(byte[] secret, string label, byte[] data, int offset, int length)
        {
            using (HMACSHA256 hmac = new HMACSHA256(secret))
            {
                return PSHA(hmac, label, data, offset, length);
            }
        }

        private static byte[] PSHA(HMAC hmac, string label, byte[] data, int offset, int length)
        {
            byte[] seed = Concat(label != null ? Encoding.UTF8.GetBytes(label) : null, data);
            byte[] output = new byte[offset + length];
            byte[] a = hmac.ComputeHash(seed);
            int position = 0;

            while (position < output.Length)
            {
                byte[] block = hmac.ComputeHash(Concat(a, seed));
                int count = Math.Min(block.Length, output.Length - position);
                Array.Copy(block, 0, output, position, count);
                position += count;
                a = hmac.ComputeHash(a);
            }

            byte[] result = new byte[length];
            Array.Copy(output, offset, result, 0, length);
            return result;
        }

        // Signs the data with the certificate's private key as the security policy prescribes.
        public static SignatureData Sign(ISecurityProvider securityProvider, string securityPolicyUri, ICertificate certificate, byte[] data)
        {
            SignatureData signature = new SignatureData();

            if (securityPolicyUri == null || securityPolicyUri == SecurityProfiles.None || certificate == null)
            {
                return signature;
            }

            using (ICryptoProvider provider = securityProvider.CreateCryptoProvider(new CryptoProviderSettings() { SecurityProfileUri = securityPolicyUri }))
            {
                byte[] buffer = new byte[provider.GetAsymmetricSignatureSize(certificate)];
                provider.AsymmetricSign(certificate, new ArraySegment<byte>(data), new ArraySegment<byte>(buffer));
                signature.Algorithm = provider.AsymmetricSignatureAlgorithmUri;
                signature.Signature = buffer;
            }

            return signature;
        }

        // Verifies a signature made by Sign with the certificate's public key.
        public static bool Verify(ISecurityProvider securityProvider, string securityPolicyUri, ICertificate certificate, byte[] data, SignatureData signature)
        {
            if (securityPolicyUri == null || securityPolicyUri == SecurityProfiles.None)
            {
                return true;
            }

            if (certificate == null || signature == null || signature.Signature == null)
            {
                return false;
            }

            using (ICryptoProvider provider = securityProvider.CreateCryptoProvider(new CryptoProviderSettings() { SecurityProfileUri = securityPolicyUri }))
            {
                return provider.AsymmetricVerify(certificate, new ArraySegment<byte>(data), new ArraySegment<byte>(signature.Signature));
            }
        }
    }
}
