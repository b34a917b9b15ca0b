/*
 * Holds an application's UA configuration only in caller-set properties, with no backing file. Get
 * and Set send ten known settings types to their matching properties. Any other type goes through
 * Utils.ParseExtension and Utils.UpdateExtension into a dictionary of byte arrays keyed by XML
 * qualified name. Both methods share one lock and create that dictionary on first use. Save traces
 * an error and throws, and SetSecurity derives the four certificate store locations from one root
 * directory.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using NormeTra.UaSchema;
using System.Xml;
using System.Xml.Serialization;
using NormeTra.UaBase;
using System.IO;

#endregion



namespace NormeTra.UaBase
{
    public class ConfigurationInMemory : IConfiguration
    {
        #region IConfiguration Members

        /// <summary>
        /// Every member here is a plain auto-property with no initializer, so unset settings read
        /// as null and LastExportTime as DateTime.MinValue until a caller assigns them.
        /// </summary>
        public NormeTra.UaSchema.CertificateIdentifier ApplicationCertificate { get; set; }
        public string ApplicationName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public string ApplicationUri { get; set; }
        public ListOfBaseAddresses BaseAddresses { get; set; }
        public CertificateCheckSettings CertificateCheckSettings { get; set; }
        public ClientSettings ClientSettings { get; set; }
        public string ConfigurationFile { get; set; }
        public string ConfigurationMode { get; set; }
        public EndpointSettings EndpointSettings { get; set; }
        public string ExecutableFile { get; set; }
        public InstallationSettings InstallationSettings { get; set; }
        public SessionSettings SessionSettings { get; set; }
        public SubscriptionSettings SubscriptionSettings { get; set; }
        public CertificateList IssuerCertificates { get; set; }
        public CertificateStoreIdentifier IssuerCertificateStore { get; set; }
        public DateTime LastExportTime { get; set; }
        public string ProductName { get; set; }
        public CertificateStoreIdentifier RejectedCertificatesStore { get; set; }
        public ListOfSecurityProfiles SecurityProfiles { get; set; }
        public ServerSettings ServerSettings { get; set; }
        public ThreadPoolSettings ThreadPoolSettings { get; set; }
        public TraceSettings TraceSettings { get; set; }
        public TransportSettings TransportSettings { get; set; }
        public CertificateList TrustedCertificates { get; set; }
        public CertificateStoreIdentifier TrustedCertificateStore { get; set; }

        /// <summary>
        /// Taken by both Get and Set, so the lazy creation of m_elements and the extension updates
        /// made through it do not interleave between threads.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Holds values whose type has no dedicated property, keyed by qualified name; it stays
        /// null until the first Get or Set call creates it.
        /// </summary>
        private IDictionary<XmlQualifiedName, byte[]> m_elements;

        /// <summary>
        /// Returns a property only when T is exactly one of the ten listed types, since typeof
        /// equality ignores inheritance. A subclass of ServerSettings therefore falls through to
        /// the extension lookup with the given name.
        /// </summary>
        public T Get<T>(bool silent = false, XmlQualifiedName name = null) where T : class, new()
        {
            lock (m_lock)
            {
                if (m_elements == null)
                {
                    m_elements = new Dictionary<XmlQualifiedName, byte[]>();
                }

                try
                {
                    // A matched property is returned as stored, so a settings object never
                    // assigned comes back as null rather than a new instance.
                    if (typeof(T) == typeof(ServerSettings))
                        return ServerSettings as T;
                    else if (typeof(T) == typeof(ClientSettings))
                        return ClientSettings as T;
                    else if (typeof(T) == typeof(CertificateCheckSettings))
                        return CertificateCheckSettings as T;
                    else if (typeof(T) == typeof(EndpointSettings))
                        return EndpointSettings as T;
                    else if (typeof(T) == typeof(InstallationSettings))
                        return InstallationSettings as T;
                    else if (typeof(T) == typeof(SubscriptionSettings))
                        return SubscriptionSettings as T;
                    else if (typeof(T) == typeof(ThreadPoolSettings))
                        return ThreadPoolSettings as T;
                    else if (typeof(T) == typeof(TraceSettings))
                        return TraceSettings as T;
                    else if (typeof(T) == typeof(TransportSettings))
                        return TransportSettings as T;
                    else if (typeof(T) == typeof(SessionSettings))
                        return SessionSettings as T;

                    return Utils.ParseExtension<T>(m_elements, name);
                }
                catch (Exception e)
                {
                    // With silent false, any failure from the lookup is rethrown as a
                    // StatusException carrying BadUnexpectedError, with the original exception
                    // passed along.
                    if (!silent)
                    {
                        throw new StatusException(e, StatusCodes.BadUnexpectedError);
                    }
                }

                // Reached only when silent is true and an exception was swallowed; because T is
                // constrained to class, the result is null.
                return default(T);
            }
        }

        /// <summary>
        /// Uses the same exact-type dispatch as Get, so a value stored here is read back by Get
        /// with the same T. Passing null for a listed type clears that property. Every other type
        /// is handed to Utils.UpdateExtension along with the name.
        /// </summary>
        public void Set<T>(T value, XmlQualifiedName name = null) where T : class
        {
            lock (m_lock)
            {
                if (m_elements == null)
                {
                    m_elements = new Dictionary<XmlQualifiedName, byte[]>();
                }

                // Each "as" cast succeeds whenever its branch is taken, because typeof(T) has just
                // been matched to that exact type.
                if (typeof(T) == typeof(ServerSettings))
                    ServerSettings = value as ServerSettings;
                else if (typeof(T) == typeof(ClientSettings))
                    ClientSettings = value as ClientSettings;
                else if (typeof(T) == typeof(CertificateCheckSettings))
                    CertificateCheckSettings = value as CertificateCheckSettings;
                else if (typeof(T) == typeof(EndpointSettings))
                    EndpointSettings = value as EndpointSettings;
                else if (typeof(T) == typeof(InstallationSettings))
                    InstallationSettings = value as InstallationSettings;
                else if (typeof(T) == typeof(SubscriptionSettings))
                    SubscriptionSettings = value as SubscriptionSettings;
                else if (typeof(T) == typeof(ThreadPoolSettings))
                    ThreadPoolSettings = value as ThreadPoolSettings;
                else if (typeof(T) == typeof(TraceSettings))
                    TraceSettings = value as TraceSettings;
                else if (typeof(T) == typeof(TransportSettings))
                    TransportSettings = value as TransportSettings;
                else if (typeof(T) == typeof(SessionSettings))
                    SessionSettings = value as SessionSettings;
                else
                    Utils.UpdateExtension<T>(m_elements, name, value);
            }
        }

        /// <summary>
        /// Throws on every call after tracing the error, so callers cannot persist this
        /// configuration and must handle the StatusException.
        /// </summary>
        public void Save()
        {
            StatusCode error = new StatusCode(StatusCodes.BadConfigurationError, "Saving ConfigurationInMemory not possible");
            TraceBase<TraceStackModuleInfo>.Error(error);
            throw new StatusException(error);
        }

        /// <summary>
        /// Builds four Directory stores under one root by adding a fixed subfolder name. For
        /// example, a root of "pki" on Windows gives "pki\own" for the application certificate,
        /// then "pki\trusted", "pki\issuers" and "pki\rejected". The TrustedCertificates and
        /// IssuerCertificates lists are left unchanged.
        /// </summary>
        public void SetSecurity(string commonStorePath, string certificateSubjectName)
        {
            ApplicationCertificate = new NormeTra.UaSchema.CertificateIdentifier() { StoreType = "Directory", StorePath = commonStorePath + Path.DirectorySeparatorChar + "own", SubjectName = certificateSubjectName };
            TrustedCertificateStore = new CertificateStoreIdentifier() { StoreType = "Directory", StorePath = commonStorePath + Path.DirectorySeparatorChar + "trusted" };
            IssuerCertificateStore = new CertificateStoreIdentifier() { StoreType = "Directory", StorePath = commonStorePath + Path.DirectorySeparatorChar + "issuers" };
            RejectedCertificatesStore = new CertificateStoreIdentifier() { StoreType = "Directory", StorePath = commonStorePath + Path.DirectorySeparatorChar + "rejected" };
        }
        #endregion
    }
}
