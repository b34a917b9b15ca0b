using System;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Special event arguments for a UntrustedCertificateReceived event.
    /// </summary>
    public class UntrustedCertificateEventArgs : System.EventArgs
    {
        /// <summary>
        /// The wrapped validation arguments are the single source of truth, so changes made through
        /// Accept and AcceptAll reach the validator that raised the event.
        /// </summary>
        private CertificateValidationEventArgs m_args;

        /// <summary>
        /// Persist starts false, so an accepted certificate is added to a store only when a handler
        /// asks for it.
        /// </summary>
        internal UntrustedCertificateEventArgs(ApplicationInstanceBase application, CertificateValidationEventArgs args)
        {
            this.Application = application;
            this.Persist = false;
            m_args = args;
        }

        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <value>
        /// The application.
        /// </value>
        public ApplicationInstanceBase Application  { get; private set; }

        /// <summary>
        /// Gets the certificate validator which raised the event.
        /// </summary>
        /// <value>The certificate validator.</value>
        public ICertificateValidator CertificateValidator
        {
            // Every read-only property below forwards to the wrapped arguments and reflects their
            // current state rather than a snapshot taken at construction.
            get { return m_args.CertificateValidator; }
        }

        /// <summary>
        /// Gets the validation error which resulted in the event being raised.
        /// </summary>
        /// <value>The validation error.</value>
        public StatusCode ValidationError
        {
            get { return m_args.Error; }
        }

        /// <summary>
        /// The certificate being validated.
        /// </summary>
        /// <value>The certificate.</value>
        public ICertificate Certificate
        {
            get { return m_args.Certificate; }
        }
        
        /// <summary>
        /// The certificate that signed the certificate being validated.
        /// </summary>
        /// <value>The issuers.</value>
        public IList<ICertificate> Issuers
        {
            get { return m_args.Issuers; }
        }

        /// <summary>
        /// The URL of the endpoint that the operation is being applied to.
        /// </summary>
        /// <value>The URL of the endpoint.</value>
        public string EndpointUrl
        { 
            get { return m_args.EndpointUrl; }
        }

        /// <summary>
        /// The store used to maintain the list of trusted certifiates.
        /// </summary>
        /// <value>The trusted store.</value>
        public ICertificateStore TrustedStore
        {
            get { return m_args.TrustedStore; }
        }

        /// <summary>
        /// The store used to maintain the list of issuer certifiates.
        /// </summary>
        /// <value>The issuer store.</value>
        public ICertificateStore IssuerStore
        {
            get { return m_args.IssuerStore; }
        }

        /// <summary>
        /// When set to true the certificate is accepted. This overides any rejections.
        /// </summary>
        /// <value>
        ///   <c>true</c> if accepted; otherwise, <c>false</c>.
        /// </value>
        public bool Accept
        {
            get { return m_args.Accept; }
            // Writes go straight into the validator's own arguments, which is how the handler's
            // decision reaches the validation in progress.
            set { m_args.Accept = value; }
        }

        /// <summary>
        /// When set to true all untrusted certificates are accepted. This overides any rejections.
        /// </summary>
        /// <value>
        ///   <c>true</c> if accepted; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This flag is typically set when the client application is being run in an automated environment.
        /// </remarks>
        public bool AcceptAll
        {
            get { return m_args.AcceptAll; }
            // Accepting all certificates also flows into the validator's arguments and so outlasts
            // this single event.
            set { m_args.AcceptAll = value; }
        }

        /// <summary>
        /// When set to true the certificate will be added to the trusted or issuers store.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the certificate should be persisted; otherwise, <c>false</c>.
        /// </value>
        public bool Persist { get; set; }
    }
}
