/*
 * Adds the machine's own addresses to the domain names of a certificate that is about to be
 * created. Handle takes a CreateCertificateEventArgs, removes the IPv4 loopback entry, and appends
 * the IPv4 addresses of Ethernet interfaces that are up, plus the environment's Kli interface
 * address when one is set. CreateCertificate picks key and hash sizes from InstallationSettings
 * and creates the certificate through the instance's security provider. On success it stores the
 * certificate on the application instance; on failure it logs and returns null.
 */
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace TorteRen.Starter.Application
{
    internal class MissingApplicationCertificateHandler
    {
        /// <summary>
        /// Read on every Handle call, so a changed Kli interface address is seen on the next event.
        /// </summary>
        private readonly IEnvironment environment;

        public MissingApplicationCertificateHandler([NotNull] IEnvironment environment)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
        }

        /// <summary>
        /// Edits e.DomainNames in place, so the creator of the event sees the adjusted list once
        /// the handler returns.
        /// </summary>
        public void Handle(object sender, CreateCertificateEventArgs e)
        {
            // cleanup auto-detected domain names additionals
            // remove localloopback
            e.DomainNames.Remove(IPAddress.Loopback.ToString());

            // Collects up Ethernet IPv4 addresses first; the Kli address, if present, is appended
            // after them.
            List<string> ipAddresses = GetLocalIPv4(NetworkInterfaceType.Ethernet);
            IPAddress kliInterfaceIp = environment.KliInterfaceIp;
            if (kliInterfaceIp != null)
                ipAddresses.Add(kliInterfaceIp.ToString());
            // Where runs lazily, so Contains sees the names added earlier in this loop. If the Kli
            // address equals an Ethernet address, it is added only once.
            foreach (string ip in ipAddresses.Where(s => !e.DomainNames.Contains(s)))
                e.DomainNames.Add(ip);
        }

        /// <summary>
        /// Defaults are a 2048-bit key and a 256-bit hash, with a lifetime of 120 months and no
        /// issuer given.
        /// </summary>
        private static ICertificate CreateCertificate(
            InstallationSettings installationSettings,
            CertificateIdentifier certificateIdentifier,
            IList<string> domainNames,
            ApplicationInstanceBase applicationInstanceBase)
        {
            ushort keySize = 2048;
            ushort hashSizeInBits = 256;
            if (installationSettings != null)
            {
                // A length is taken only if it is non-zero, a multiple of 1024 and at most 4096.
                // For example, 3072 is used, while 1536 or 8192 leave the key at 2048.
                if (installationSettings.CertificateKeyLength != 0
                    && installationSettings.CertificateKeyLength % 1024 == 0
                    && installationSettings.CertificateKeyLength <= 4096)
                {
                    keySize = installationSettings.CertificateKeyLength;
                }

                if (!string.IsNullOrEmpty(installationSettings.CertificateHashAlgorithm))
                {
                    // Only "sha1" changes the hash to 160 bits. Any other text, such as "SHA1" or
                    // "sha512", keeps 256.
                    switch (installationSettings.CertificateHashAlgorithm)
                    {
                        case "sha1":
                            hashSizeInBits = 160;
                            break;
                        case "sha256":
                            hashSizeInBits = 256;
                            break;
                    }
                }
            }

            CreateCertificateSettings newCertificateSettings = new CreateCertificateSettings()
            {
                CommonName = applicationInstanceBase.ApplicationSettings.ApplicationName,
                ApplicationUri = applicationInstanceBase.ApplicationSettings.ApplicationUri,
                SubjectName = certificateIdentifier.SubjectName,
                DomainNames = domainNames,
                LifetimeInMonths = 120,
                HashSizeInBits = hashSizeInBits,
                KeySize = keySize,
                Issuer = null
            };
            RunTimetrace.Info("Creating Certificate in Store: {0}", certificateIdentifier.StorePath);

            ICertificate certificate = null;
            try
            {
                certificate = applicationInstanceBase.SecurityProvider.CreateCertificateFactory().CreateCertificate(certificateIdentifier.StorePath, newCertificateSettings);
                TraceBase<TraceStackModuleInfo>.Info("Created Certificate: {0} {1}", certificate.SubjectName, certificate.Thumbprint);
                // Both the live certificate and the identifier in ApplicationSettings are updated,
                // so later lookups by store path and subject find the new one.
                applicationInstanceBase.ApplicationCertificate = certificate;
                applicationInstanceBase.ApplicationSettings.ApplicationCertificate = new CertificateIdentifier()
                {
                    StorePath = applicationInstanceBase.ApplicationCertificate.StorePath,
                    SubjectName = applicationInstanceBase.ApplicationCertificate.SubjectName
                };
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller gets null in place of a
                // certificate.
                object[] p = Array.Empty<object>();
                RunTimetrace.Error(ex, "Could not create a new certificate.", p);
            }

            return certificate;
        }

        private static List<string> GetLocalIPv4(NetworkInterfaceType type)
        {
            NetworkInterface[] nwis = NetworkInterface.GetAllNetworkInterfaces();
            // Any interface holding exactly this address is left out of the returned list.
            IPAddress sharedMemory = IPAddress.Parse("192.168.0.1");
            // Keeps one entry per unicast IPv4 address on every matching interface; IPv6 addresses
            // are dropped.
            return nwis
                .Where(item => item.NetworkInterfaceType == type && (item.OperationalStatus == OperationalStatus.Up))
                .SelectMany(item => item.GetIPProperties().UnicastAddresses, (item, ip) => new { item, ip })
                .Where(c => (c.ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) && !object.Equals(c.ip.Address, sharedMemory))
                .Select(c => c.ip.Address.ToString())
                .ToList();
        }
    }
}
