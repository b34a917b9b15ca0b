using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    ///  A set of related certificates that the server can issue.
    /// </summary>
    public class CertificateGroup
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the trusted certificate store.
        /// </summary>
        public string TrustedStoreLocation { get; set; }

        /// <summary>
        /// Gets or sets the issuers certificate store.
        /// </summary>
        public string IssuersStoreLocation { get; set; }

        /// <summary>
        /// Gets or sets the certificate types.
        /// </summary>
        /// <value>
        /// The certificate types.
        /// </value>
        public IList<CertificateType> CertificateTypes { get; set; }

        /// <summary>
        /// Defines a specific certificate type that the server can create.
        /// </summary>
        public class CertificateType
        {
            /// <summary>
            /// Gets or sets the node identifier for the certificate type.
            /// </summary>
            public NodeId Id { get; set; }

            /// <summary>
            /// Gets or sets the path to the certificate store.
            /// </summary>
            public string StorePath { get; set; }

            /// <summary>
            /// Gets or sets the subject name.
            /// </summary>
            public string SubjectName { get; set; }

            /// <summary>
            /// Gets or sets the thumbprint.
            /// </summary>
            public string Thumbprint { get; set; }

            /// <summary>
            /// Gets or sets the domains.
            /// </summary>
            public IList<string> Domains { get; set; }

            /// <summary>
            /// Gets or sets the public key algorithms.
            /// </summary>
            public PublicKeyAlgorithm PublicKeyAlgorithm { get; set; }

            /// <summary>
            /// Gets or sets the hash algorithms.
            /// </summary>
            public HashAlgorithm HashAlgorithm { get; set; }
        }
    }
}
