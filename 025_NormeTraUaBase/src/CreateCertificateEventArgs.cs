using System;
using System.Collections.Generic;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Special event arguments for a CreateCertificate event.
    /// </summary>
    public class CreateCertificateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Only code inside this assembly raises the event, so handlers receive these arguments and
        /// never construct them.
        /// </summary>
        internal CreateCertificateEventArgs(ApplicationInstanceBase application, CertificateIdentifier settings, IList<string> domainNames, bool silent)
        {
            this.Application = application;
            this.Settings = settings;
            this.DomainNames = domainNames;
            this.Silent = silent;
            // Starts false, so the configuration is reloaded only when a handler explicitly asks
            // for it.
            this.UpdateConfiguration = false;
        }

        /// <summary>
        /// Gets the application which is requesting the UA stack to update the configuration.
        /// </summary>
        /// <value>
        /// The application which is requesting the stack configuration.
        /// </value>
        public ApplicationInstanceBase Application { get; private set; }

        /// <summary>
        /// Gets the settings for the certificate being constructed.
        /// </summary>
        /// <value>The the settings for the certificate being constructed.</value>
        public CertificateIdentifier Settings { get; private set; }

        /// <summary>
        /// Gets the list of domain names to include in the certificate.
        /// </summary>
        public IList<string> DomainNames { get; private set; }

        /// <summary>
        /// Whether the operation is running in silent mode.
        /// </summary>
        public bool Silent { get; private set; }

        /// <summary>
        /// The new certificate created by the UA stack.
        /// </summary>
        public ICertificate NewCertificate { get; set; }

        /// <summary>
        /// If true the stack will ask the application to reload the configuration.
        /// </summary>
        public bool UpdateConfiguration { get; set; }
    }

    /// <summary>
    /// Special event arguments for a CreateHttpsCertificate event.
    /// </summary>
    public class CreateHttpsCertificateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Raised when validating a host's HTTPS certificate fails; the failing status travels in
        /// the arguments.
        /// </summary>
        internal CreateHttpsCertificateEventArgs(ApplicationInstanceBase application, Uri url, StatusCode validationError)
        {
            this.Application = application;
            this.Url = url;
            this.ValidationError = validationError;
        }

        /// <summary>
        /// Gets the application which is requesting the UA stack to update the configuration.
        /// </summary>
        /// <value>
        /// The application which is requesting the stack configuration.
        /// </value>
        public ApplicationInstanceBase Application { get; private set; }

        /// <summary>
        /// Gets the URL of the host.
        /// </summary>
        /// <value>The URL of the host.</value>
        public Uri Url { get; private set; }

        /// <summary>
        /// Gets the validation error which forced the creation of a new certificate.
        /// </summary>
        /// <value>The validation error.</value>
        public StatusCode ValidationError { get; private set; }
    }
}
