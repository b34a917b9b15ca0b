using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Checks that a certificate received from a remote client or server.
    /// </summary>
    public class CertificateValidator : DefaultCertificateValidator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateValidator"/> class.
        /// </summary>
        /// <param name="securityProvider">The security provider.</param>
        /// <param name="application">The application.</param>
        /// <param name="endpoint">The endpoint.</param>
        /// <param name="settings">The certificate check settings.</param>
        public CertificateValidator(ISecurityProvider securityProvider, ApplicationInstanceBase application, EndpointConfiguration endpoint, CertificateCheckSettings settings)
            : base(securityProvider, new CertificateValidatorSettings() {
                TrustedStore = (endpoint != null)?endpoint.TrustedStore:application.TrustedStore,
                IssuersStore = (endpoint != null)?endpoint.IssuerStore:application.IssuerStore,
                RejectedStore = application.RejectedStore,
                ApplicationCertificate = (endpoint != null)?endpoint.Certificate:application.ApplicationCertificate,
                PerCertificateCheckSettings = (settings != null)?settings.PerCertificateSettings:null,
                DefaultCheckSettings = (settings != null)?settings.Default:null,
                CacheAfterValidation = true
            })
        {
        }
    }
}
