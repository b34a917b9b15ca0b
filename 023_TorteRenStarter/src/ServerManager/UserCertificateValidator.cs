/*
 * Authenticates OPC UA sessions that present an X509 user certificate and turns the role
 * attributes in its subject into scope ids and an administrator flag. ValidateUser first runs the
 * nested validator, which finds the issuers, checks the trusted store and revocation, builds an
 * X509Chain with those issuers as extra certificates, and maps each chain element status to a
 * status code; any failure throws. The returned issuer list is then compared against two CA
 * certificates embedded as manifest resources, which are loaded lazily into static fields. Two
 * roles are granted only when both embedded CAs appear in that list. Finally, every role captured
 * from the subject adds its scopes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ServerManager;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;

namespace TorteRen.Starter.ServerManager
{
    /// <summary>
    /// Registered as the user validator for X509IdentityToken. SupportTokenType also accepts token
    /// types derived from it.
    /// </summary>
    internal class UserCertificateValidator : IUserValidator<X509IdentityToken>
    {
        // The subject names the role attribute (2.5.4.72) by its OID on Windows and as "role" on Linux.
        private static readonly Regex OidRegex = new(
            pattern: @"^(.*?(OID\.2\.5\.4\.72|role)=OPC:(?<role>[^,&]*)(&(?<role>[^,&]*))*.*?)+$",
            options: RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.Singleline |
                     RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);

        private static X509Certificate2? rootCa;
        /// <summary>
        /// Reads the embedded resource on first access and keeps it in the static field. The user
        /// CA property below works the same way.
        /// </summary>
        private static X509Certificate2 RootCaCertificate => rootCa ?? (rootCa = ReadCertificate("landalia_Opc_UA_Root_CA.der"));

        private static X509Certificate2? userCa;
        private static X509Certificate2 UserCaCertificate => userCa ?? (userCa = ReadCertificate("landalia_Opc_UA_User_CA.der"));

        private readonly ApplicationInstanceBase application;
        /// <summary>
        /// Taken from the application at construction and may be null; it is passed on to the
        /// nested validator.
        /// </summary>
        private readonly CertificateCheckSettings? certificateCheckSettings;

        public UserCertificateValidator(ApplicationInstanceBase application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            certificateCheckSettings = application.ApplicationSettings?.CertificateCheckSettings;
        }

        public Type SupportedTokenType => typeof(X509IdentityToken);

        public bool SupportTokenType(Type type)
        {
            return typeof(X509IdentityToken).IsAssignableFrom(type);
        }

        private InnerValidator? innerValidator;
        /// <summary>
        /// Created on first use rather than in the constructor, so it picks up the SecurityProvider
        /// the application holds when the first user logs in.
        /// </summary>
        private InnerValidator Inner => innerValidator ??= new InnerValidator(application.SecurityProvider, application, null, certificateCheckSettings);

        public UserIdentity ValidateUser(X509IdentityToken user, Session session)
        {
            // These settings make CheckChainStatus accept an unknown revocation status for the
            // user certificate and its issuers. Any other chain problem throws StatusException
            // here, so no roles are evaluated for a rejected certificate. The issuers found are
            // returned.
            var issuers = Inner.Validate(
                user.Certificate, new SingleCertificateCheckSettings
            {
                DisableApplicationUriCheck = true,
                DisableCertificateIssuerRevocationUnknown = true,
                DisableCertificateRevocationUnknown = true,
                DisableDomainCheck = true
            });
            // Reuses the issuer list from Validate, so the issuers are not looked up a second
            // time.
            var isLandaliaSigned = Inner.IsLandaliaSigned(user, issuers);
            var userIdentity = new UserIdentity(user);

            // Roles come from attributes such as "OID.2.5.4.72=OPC:Operator&Observer", which
            // yields the captures "Operator" and "Observer". The outer group repeats, so several
            // role attributes in one subject all add captures. If nothing matches, the capture
            // list is empty and the identity has no scopes.
            var match = OidRegex.Match(user.Certificate.SubjectName);

            // Roles are compared in lower case. One privileged role without the embedded CA chain
            // throws and rejects the whole login, even when the other roles would pass.
            foreach (Capture role in match.Groups["role"].Captures)
            {
                switch (role.Value.ToLower())
                {
                    // Grants the scopes of both the publisher role (100) and the administrator
                    // role (1), plus the administrator flag.
                    case "landalia":
                        if (!isLandaliaSigned)
                        {
                            
                            throw new StatusException(StatusCodes.BadUserAccessDenied,
                                        $"Login failed for certificate:\r\nSubjectName: {user.Certificate.SubjectName}\r\nIssuerName: {user.Certificate.IssuerName}");
                        }
                        userIdentity.ScopeIds.Add(100u);
                        userIdentity.ScopeIds.Add(1u);
                        userIdentity.IsAdministrator = true;
                        break;

                    case "landaliapublisher":
                        if (!isLandaliaSigned)
                        {
                            throw new StatusException(StatusCodes.BadUserAccessDenied,
                                        $"Login failed for certificate:\r\nSubjectName: {user.Certificate.SubjectName}\r\nIssuerName: {user.Certificate.IssuerName}");
                        }
                        userIdentity.ScopeIds.Add(100u);
                        break;

                    // From this case on, roles need no particular issuer; passing Validate is
                    // enough.
                    case "administrator":
                        userIdentity.ScopeIds.Add(1u);
                        userIdentity.IsAdministrator = true;
                        break;

                    case "configurationadmin":
                        userIdentity.ScopeIds.Add(3u);
                        userIdentity.IsAdministrator = true;
                        break;

                    case "securityadmin":
                        userIdentity.ScopeIds.Add(2u);
                        userIdentity.IsAdministrator = true;
                        break;

                    case "observer":
                        userIdentity.ScopeIds.Add(5u);
                        break;

                    case "operator":
                        userIdentity.ScopeIds.Add(4u);
                        break;
                    default:
                        // Unknown roles are only logged, and the remaining roles are still
                        // applied.
                        TraceModule.Warning($"The user {role.Value} is not a valid OPC UA user. It will be ignored. Certificate: {user.Certificate.SubjectName} Issuer: {user.Certificate.IssuerName}");
                        break;
                }
            }

            return userIdentity;
        }

        /// <summary>
        /// Maps one chain element status to a status code, where Good means acceptable. Here id is
        /// the certificate of the current element, issuer is its issuer from the issuer list (or
        /// null), and isIssuer is true for every element after the leaf. The flags grouped with
        /// NoError are accepted without further checks.
        /// </summary>
        private static StatusCode CheckChainStatus(
            X509ChainStatus status,
            ICertificate id,
            ICertificate? issuer,
            bool isIssuer,
            SingleCertificateCheckSettings? settings)
        {
            switch (status.Status)
            {
                case X509ChainStatusFlags.NoError:
                case X509ChainStatusFlags.UntrustedRoot:
                case X509ChainStatusFlags.InvalidBasicConstraints:
                case X509ChainStatusFlags.PartialChain:
                case X509ChainStatusFlags.OfflineRevocation:
                    // valid
                    return StatusCodes.Good;

                case X509ChainStatusFlags.NotTimeValid:
                {
                    // The certificate's own SuppressCertificateExpired option takes precedence.
                    // After that, the matching settings flag applies; for example, isIssuer true
                    // with DisableCertificateIssuerTimeInvalid set returns Good.
                    if (id is {ValidationOptions: var options} &&
                        (options & CertificateValidationOptions.SuppressCertificateExpired) != 0)
                    {
                        goto case X509ChainStatusFlags.NoError;
                    }

                    if (settings != null && (isIssuer && settings.DisableCertificateIssuerTimeInvalid || !isIssuer && settings.DisableCertificateTimeInvalid))
                        goto case X509ChainStatusFlags.NoError;

                    return new StatusCode(isIssuer ? StatusCodes.BadCertificateIssuerTimeInvalid : StatusCodes.BadCertificateTimeInvalid, 
                        "Certificate is expired or not yet valid. {0}: {1}", status.Status, status.StatusInformation);
                }

                case X509ChainStatusFlags.NotTimeNested:
                {
                    if (id is { ValidationOptions: var options } &&
                        (options & CertificateValidationOptions.SuppressCertificateExpired) != 0)
                    {
                        goto case X509ChainStatusFlags.NoError;
                    }

                    // Only the issuer time flag is consulted here, and the failure code is the
                    // issuer time code whether or not isIssuer is set.
                    if (settings != null && settings.DisableCertificateIssuerTimeInvalid)
                        goto case X509ChainStatusFlags.NoError;

                    return new StatusCode(StatusCodes.BadCertificateIssuerTimeInvalid,
                        "Certificate issuer validity time is expired or not yet valid. {0}: {1}", status.Status, status.StatusInformation);
                }

                case X509ChainStatusFlags.Revoked:
                    return new StatusCode(isIssuer ? StatusCodes.BadCertificateIssuerRevoked : StatusCodes.BadCertificateRevoked,
                        "Certificate has been revoked. {0}: {1}", status.Status, status.StatusInformation);

                case X509ChainStatusFlags.NotValidForUsage:
                    return new StatusCode(isIssuer ? StatusCodes.BadCertificateUseNotAllowed : StatusCodes.BadCertificateIssuerUseNotAllowed,
                        "Certificate may not be used as an application instance certificate. {0}: {1}", status.Status, status.StatusInformation);

                case X509ChainStatusFlags.RevocationStatusUnknown:
                {
                    // Accepted when the issuer suppresses unknown revocation, when the certificate
                    // is self-signed (issuer name equals subject name), or when the settings flag
                    // for its position is set. Calls from ValidateUser set both flags, so they
                    // always accept this status.
                    if (issuer is { ValidationOptions: var issuerOptions } &&
                        (issuerOptions & CertificateValidationOptions.SuppressRevocationStatusUnknown) != 0)
                    {
                        goto case X509ChainStatusFlags.NoError;
                    }

                    if (SecurityUtils.CompareDistinguishedName(id.IssuerName, id.SubjectName))
                    {
                        goto case X509ChainStatusFlags.NoError;
                    }

                    if (settings != null && (isIssuer && settings.DisableCertificateIssuerRevocationUnknown || !isIssuer && settings.DisableCertificateRevocationUnknown))
                        goto case X509ChainStatusFlags.NoError;

                    return new StatusCode(isIssuer ? StatusCodes.BadCertificateIssuerRevocationUnknown : StatusCodes.BadCertificateRevocationUnknown, 
                        "Certificate revocation status cannot be verified. {0}: {1}", status.Status, status.StatusInformation);
                }

                default:
                   // Any status not listed above rejects the certificate.
                   return new StatusCode(StatusCodes.BadCertificateInvalid,
                       "Certificate validation failed. {0}: {1}", status.Status, status.StatusInformation);
            }
        }

        /// <summary>
        /// Picks the first manifest resource whose name ends with "." plus the given name, ignoring
        /// case. For example, "a.der" matches "Some.Prefix.a.der" but not "Some.Prefixa.der".
        /// Returns null when no resource matches or when the stream is missing or empty.
        /// </summary>
        private static X509Certificate2? ReadCertificate(string name)
        {
            var assembly = Assembly.GetExecutingAssembly();

            var cert = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase));
            if (cert == null)
            {
                return null;
            }

            using var stream = assembly.GetManifestResourceStream(cert);
            switch (stream)
            {
                case null:
                case {Length: <= 0}:
                    return null;
                default:
                {
                    // The buffer is sized from the stream length, and the bytes are passed to the
                    // X509Certificate2 constructor.
                    var buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, (int) stream.Length);
                    return new X509Certificate2(buffer);
                }
            }
        }

        /// <summary>
        /// Reuses the base validator's issuer lookup and exposes validation of a single certificate
        /// with caller-supplied check settings.
        /// </summary>
        private class InnerValidator : CertificateValidator
        {
            private readonly ICertificateStore trustedStore;

            public InnerValidator(
                ISecurityProvider securityProvider,
                ApplicationInstanceBase application,
                EndpointConfiguration endpoint,
                CertificateCheckSettings settings)
                : base(securityProvider, application, endpoint, settings)
            {
                _ = application.ApplicationSettings?.CertificateCheckSettings;
                // The application's trusted store; GetTrustedCertificate looks certificates up in
                // it.
                trustedStore = application.TrustedStore;
            }

            /// <summary>
            /// Walks the issuers in order and stops at the first one that is not a CA. It returns
            /// true only if both embedded CAs were seen before that point; X509Certificate.Equals
            /// compares issuer name and serial number. For example, [user CA, root CA] gives true,
            /// while [user CA] or [intermediate non-CA, user CA, root CA] gives false. A null list
            /// is rebuilt with GetIssuers.
            /// </summary>
            public bool IsLandaliaSigned(X509IdentityToken user, IList<ICertificate>? issuers)
            {
                issuers ??= GetIssuers(user.Certificate);

                bool hasUserCa = false, hasRootCa = false;

                foreach (var issuer in issuers)
                {
                    if (!issuer.IsCertificateAuthority)
                    {
                        break;
                    }

                    // Because of the else, a certificate matched as the user CA is not also tested
                    // against the root CA.
                    if (!hasUserCa && UserCertificateValidator.UserCaCertificate.Equals(issuer.InternalCertificate))
                    {
                        hasUserCa = true;
                    }
                    else if (!hasRootCa && UserCertificateValidator.RootCaCertificate.Equals(issuer.InternalCertificate))
                    {
                        hasRootCa = true;
                    }
                }

                return hasRootCa && hasUserCa;
            }

            public IList<ICertificate> Validate(ICertificate userCertificate, SingleCertificateCheckSettings singleCertificateCheckSettings)
            {
                // No chain is supplied, so the issuers come only from the base class lookup.
                return InternalValidate(userCertificate, null, singleCertificateCheckSettings);
            }

            /// <summary>
            /// First it checks explicit trust and TreatAsInvalid. Then it collects issuers and
            /// rejects revocation, builds a platform chain, and rejects incomplete chains. Next it
            /// requires either explicit trust or a found issuer, checks the status of each chain
            /// element, and finally checks the result from issuer collection. The issuer list is
            /// returned only when every step passes.
            /// </summary>
            protected override IList<ICertificate> InternalValidate(
                ICertificate certificate,
                IList<ICertificate>? certificateChain,
                SingleCertificateCheckSettings settings)
            {
                // check whether the certificate is trusted.
                var trustedCertificate = GetTrustedCertificate(certificate);

                // A trusted store entry flagged TreatAsInvalid rejects the certificate before any
                // chain work starts.
                if (trustedCertificate != null && (trustedCertificate.ValidationOptions & CertificateValidationOptions.TreatAsInvalid) != 0)
                {
                    throw new StatusException(StatusCodes.BadCertificateInvalid,
                        $"Certificate is not valid.\r\nSubjectName: {certificate.SubjectName}\r\nIssuerName: {certificate.IssuerName}");
                }

                // The GetIssuers call below fills this list and sets issuer and result by
                // reference.
                var issuers = new List<ICertificate>();

                ICertificate? issuer = null;
                var result = StatusCode.Good;

                // process the chain.
                bool valid = GetIssuers(certificate, issuers, certificateChain, 0, settings, ref issuer, ref result);

                // check for revoked certificate or issuer.
                if (result == StatusCodes.BadCertificateRevoked ||
                    result == StatusCodes.BadCertificateIssuerRevoked)
                {
                    // A revoked certificate or issuer always throws. When the certificate is
                    // neither explicitly trusted nor has a valid chain, the code becomes
                    // BadSecurityChecksFailed instead.
                    if (trustedCertificate == null && valid == false)
                    {
                        result = StatusCodes.BadSecurityChecksFailed;
                    }

                    throw new StatusException(result.Code,
                        "Certificate is not trusted AND revoked. SubjectName={0} Thumbprint={1}",
                        certificate.SubjectName, certificate.Thumbprint);
                }

                // need to validate the chain using native CAPI.
                var chainPolicy = new X509ChainPolicy {
                    RevocationFlag = X509RevocationFlag.EntireChain,
                    RevocationMode = X509RevocationMode.NoCheck,
                    VerificationFlags = X509VerificationFlags.NoFlag
                };

                // Each issuer goes into ExtraStore so that chain building can use certificates
                // that are not in the system stores. One issuer with
                // SuppressRevocationStatusUnknown sets the ignore flags for the whole chain.
                foreach (var issuer1 in issuers)
                {
                    if ((issuer1.ValidationOptions & CertificateValidationOptions.SuppressRevocationStatusUnknown) != 0)
                    {
                        chainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
                        chainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreCtlSignerRevocationUnknown;
                        chainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreEndRevocationUnknown;
                        chainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreRootRevocationUnknown;
                    }

                    chainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                    chainPolicy.ExtraStore.Add(issuer1.InternalCertificate);
                }

                var chain = new X509Chain {ChainPolicy = chainPolicy};
                
                // The boolean result of Build is not used; decisions come from ChainStatus and the
                // per-element statuses below.
                chain.Build(certificate.InternalCertificate);

                // PartialChain anywhere fails here, even though CheckChainStatus would treat it as
                // valid for a single element.
                if (chain.ChainStatus.Any(chainStatus => chainStatus.Status == X509ChainStatusFlags.PartialChain))
                {
                    throw new StatusException(StatusCodes.BadCertificateChainIncomplete, "Cannot validate certificate because the chain is not available.");
                }
                
                // Starts as the trusted copy, which carries the store's validation options, or as
                // the presented certificate. It moves up the chain in the loop below.
                var subject = trustedCertificate ?? certificate;

                // Explicit trust or an issuer found by GetIssuers is enough; with neither, the
                // certificate is rejected as untrusted.
                if (trustedCertificate is not null)
                {
                    var traceMessage = $"Certificate is Trusted explicitly. Certificate={trustedCertificate.SubjectName}/{trustedCertificate.Thumbprint}";
                    TraceModule.Info(traceMessage);
                }
                else if (issuer is not null)
                {
                    var traceMessage = $"Certificate chain is Trusted. Issuer={issuer.SubjectName}/{issuer.Thumbprint}.";
                    TraceModule.Info(traceMessage);
                }
                else
                {
                    throw new StatusException(StatusCodes.BadCertificateUntrusted,
                        $"Certificate is not trusted.\r\nSubjectName: {certificate.SubjectName}\r\nIssuerName: {certificate.IssuerName}");
                }

                // check results.
                for (int ii = 0; ii < chain.ChainElements.Count; ii++)
                {
                    // Element ii is paired with issuers[ii], its issuer. For a chain [leaf, user
                    // CA, root] with issuers [user CA, root], the checks run as leaf/user CA, then
                    // user CA/root, then root with no issuer.
                    var element = chain.ChainElements[ii];
                    ICertificate? issuerCertificate = null;
                    if (ii < issuers.Count)
                    {
                        issuerCertificate = issuers[ii];
                    }

                    foreach (var status in element.ChainElementStatus)
                    {
                        var statusCode = CheckChainStatus(status, subject, issuerCertificate, ii != 0, settings);
                        if (StatusCode.IsBad(statusCode))
                        {
                            throw new StatusException(statusCode);
                        }
                    }

                    if (issuerCertificate != null)
                    {
                        // After an element is checked, its issuer becomes the subject for the next
                        // element; when issuers run out, the subject stays unchanged.
                        subject = issuerCertificate;
                    }
                }

                // The result from issuer collection is checked only after the chain elements, so
                // errors from the elements are reported first.
                if (result.IsBad())
                {
                    throw new StatusException(result);
                }

                return issuers;
            }

            /// <summary>
            /// Finds the certificate in the trusted store by its upper-cased thumbprint and
            /// confirms the match by comparing the raw bytes. It returns null when the store is
            /// absent, the thumbprint is unknown or the bytes differ.
            /// </summary>
            private ICertificate? GetTrustedCertificate(ICertificate certificate)
            {
                var thumbprint = certificate.Thumbprint.ToUpper(CultureInfo.InvariantCulture);
                var foundCertificate = trustedStore?.Find(thumbprint, false);

                if (foundCertificate == null ||
                    !TypeUtils.IsEqual(foundCertificate.GetRawData(false), certificate.GetRawData(false)))
                {
                    return null;
                }
                else
                {
                    // The store's validation options are copied onto the presented certificate,
                    // and that object is returned instead of the store's entry.
                    certificate.ValidationOptions = trustedStore.ValidationOptions;
                    return certificate;
                }
            }
        }
    }
}
