/*
 * Wraps an already loaded SecuredApplication configuration and exposes ten typed settings
 * sections. Each section is deserialized from the XML Extensions list the first time it is read,
 * then cached in a field. Serialize writes the configuration back out. Before writing, it pushes
 * every cached section into Extensions through the inherited Set, so edits made to a section
 * object reach the output. SecuredApplicationFile loads from a path and saves back to it.
 * SecuredApplicationStream loads from and saves to caller-supplied streams. Failures during
 * loading and serializing are logged and rethrown as StatusException.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using TorteRen.Core.Trace;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace TorteRen.Core.Application
{
    /// <summary>
    /// The constructor copies the base members from another SecuredApplication. The explicit
    /// IConfiguration members forward to the base class, and the Get/Set forwarders do not touch
    /// the cached section fields.
    /// </summary>
    public abstract class SecuredApplicationEx : SecuredApplication, IConfiguration
    {
        #region Fields

        /// <summary>
        /// A null cache field means the section was never read or was not found; a found section
        /// stays cached, and Serialize writes back that same instance.
        /// </summary>
        private CertificateCheckSettings certificateCheckSettings;
        private ClientSettings clientSettings;
        private EndpointSettings endpointSettings;
        private InstallationSettings installationSettings;
        private ServerSettings serverSettings;
        private SessionSettings sessionSettings;
        private SubscriptionSettings subscriptionSettings;
        private ThreadPoolSettings threadPoolSettings;
        private TraceSettings traceSettings;
        private TransportSettings transportSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// The section caches start empty, so nothing is parsed from Extensions here. Parsing
        /// happens on the first property access.
        /// </summary>
        protected SecuredApplicationEx(SecuredApplication configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            ApplicationCertificate = configuration.ApplicationCertificate;
            ApplicationName = configuration.ApplicationName;
            ApplicationType = configuration.ApplicationType;
            ApplicationUri = configuration.ApplicationUri;
            BaseAddresses = configuration.BaseAddresses;
            ConfigurationFile = configuration.ConfigurationFile;
            ConfigurationMode = configuration.ConfigurationMode;
            ExecutableFile = configuration.ExecutableFile;
            Extensions = configuration.Extensions;
            IssuerCertificates = configuration.IssuerCertificates;
            IssuerCertificateStore = configuration.IssuerCertificateStore;
            LastExportTime = configuration.LastExportTime;
            ProductName = configuration.ProductName;
            RejectedCertificatesStore = configuration.RejectedCertificatesStore;
            SecurityProfiles = configuration.SecurityProfiles;
            TrustedCertificates = configuration.TrustedCertificates;
            TrustedCertificateStore = configuration.TrustedCertificateStore;
        }

        #endregion

        #region Properties

        public CertificateCheckSettings CertificateCheckSettings
        {
            get
            {
                // A found section is cached. When the section is absent, null is returned and
                // nothing is cached, so every later access searches Extensions again.
                return certificateCheckSettings ??
                       (certificateCheckSettings = GetConfigurationExtension<CertificateCheckSettings>());
            }
        }

        public ClientSettings ClientSettings
        {
            get { return clientSettings ?? (clientSettings = GetConfigurationExtension<ClientSettings>()); }
        }

        public EndpointSettings EndpointSettings
        {
            get
            {
                return endpointSettings ?? (endpointSettings = GetConfigurationExtension<EndpointSettings>());
            }
            // Assigning replaces the cached section and reaches Extensions only when Serialize
            // runs. Assigning null makes the next get read from Extensions again.
            set { endpointSettings = value; }
        }

        public InstallationSettings InstallationSettings
        {
            get
            {
                return installationSettings ??
                       (installationSettings = GetConfigurationExtension<InstallationSettings>());
            }
        }

        public SessionSettings SessionSettings
        {
            get { return sessionSettings ?? (sessionSettings = GetConfigurationExtension<SessionSettings>()); }
        }

        public SubscriptionSettings SubscriptionSettings
        {
            get
            {
                return subscriptionSettings ??
                       (subscriptionSettings = GetConfigurationExtension<SubscriptionSettings>());
            }
        }

        public ServerSettings ServerSettings
        {
            get { return serverSettings ?? (serverSettings = GetConfigurationExtension<ServerSettings>()); }
        }

        public ThreadPoolSettings ThreadPoolSettings
        {
            get { return threadPoolSettings ?? (threadPoolSettings = GetConfigurationExtension<ThreadPoolSettings>()); }
        }

        public TraceSettings TraceSettings
        {
            get { return traceSettings ?? (traceSettings = GetConfigurationExtension<TraceSettings>()); }
            // Same caching rules as EndpointSettings. The assigned value is written out only by a
            // later Serialize, and only if it is non-null.
            set { traceSettings = value; }
        }

        public TransportSettings TransportSettings
        {
            get { return transportSettings ?? (transportSettings = GetConfigurationExtension<TransportSettings>()); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// SecuredApplicationFile overrides this. SecuredApplicationStream only adds Save(Stream),
        /// so calling this parameterless Save on it throws NotSupportedException.
        /// </summary>
        public virtual void Save()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IConfiguration Members

        /// <summary>
        /// This forwards straight to the base Get, so the cached property fields are neither
        /// consulted nor filled.
        /// </summary>
        T IConfiguration.Get<T>(bool silent, XmlQualifiedName name)
        {
            return base.Get<T>(silent, name);
        }

        /// <summary>
        /// This does not update the cached fields. During Serialize, a non-null cached section of
        /// the same type is passed to Set again, after this call.
        /// </summary>
        void IConfiguration.Set<T>(T extension, XmlQualifiedName name)
        {
            base.Set(extension, name);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns null when Extensions is null or empty, or when no element matches T's XML
        /// qualified name. It throws ArgumentException when EncodeableFactory yields no name for T.
        /// Deserialization errors propagate out of the calling property getter.
        /// </summary>
        private T GetConfigurationExtension<T>() where T : class
        {
            if (Extensions == null || Extensions.Count == 0)
            {
                return default(T);
            }

            var typeName = EncodeableFactory.GetXmlName(typeof(T));

            if (typeName == null)
            {
                throw new ArgumentException("Type does not seem to support XML serialization");
            }

            var qname = typeName;

            // Both serializer branches return inside the loop. As a result, only the first element
            // whose LocalName and NamespaceURI both match is ever read, and later duplicates are
            // ignored.
            foreach (var element in Extensions.Where(extension =>
                extension.LocalName == qname.Name && extension.NamespaceURI == qname.Namespace))
            {
                using (var reader = new XmlNodeReader(element))
                {
                    try
                    {
                        // XmlSerializer is used only when UsesXmlSerialization finds an XmlType or
                        // XmlRoot attribute before any data-contract attribute. Every other type
                        // goes to DataContractSerializer.
                        if (UsesXmlSerialization(typeof(T)))
                        {
                            var serializer = new XmlSerializer(typeof(T));
                            return (T)serializer.Deserialize(reader);
                        }

                        // The element's own local name and namespace are passed as the expected
                        // root, so the serializer accepts the element under the name it was
                        // matched by.
                        var dataContractSerializer = new DataContractSerializer(typeof(T), element.LocalName,
                            element.NamespaceURI);
                        return (T)dataContractSerializer.ReadObject(reader);
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Builds a fresh SecuredApplication from the current property values. It then refreshes
        /// this object's Extensions (a side effect visible after the call), attaches that list, and
        /// writes everything with DataContractSerializer. Any exception is logged and rethrown as
        /// StatusException carrying the original message. Both Save methods call this.
        /// </summary>
        protected SecuredApplication Serialize(XmlWriter writer)
        {
            SecuredApplication configuration;
            try
            {
                configuration = new SecuredApplication
                {
                    ApplicationCertificate = ApplicationCertificate,
                    ApplicationName = ApplicationName,
                    ApplicationType = ApplicationType,
                    ApplicationUri = ApplicationUri,
                    BaseAddresses = BaseAddresses,
                    ConfigurationFile = ConfigurationFile,
                    ConfigurationMode = ConfigurationMode,
                    ExecutableFile = ExecutableFile,
                    IssuerCertificates = IssuerCertificates,
                    IssuerCertificateStore = IssuerCertificateStore,
                    LastExportTime = LastExportTime,
                    ProductName = ProductName,
                    RejectedCertificatesStore = RejectedCertificatesStore,
                    SecurityProfiles = SecurityProfiles,
                    TrustedCertificates = TrustedCertificates,
                    TrustedCertificateStore = TrustedCertificateStore
                };

                // This must run before Extensions is attached and written, otherwise edits to
                // cached sections would be missing from the output. Sections that were never
                // accessed stay as they already were in Extensions.
                UpdateXmlExtensions();

                configuration.Extensions = Extensions;

                var serializer = new DataContractSerializer(typeof(SecuredApplication));
                serializer.WriteObject(writer, configuration);
            }
            catch (Exception e)
            {
                var sc = new StatusCode(e, 0x80890000,
                    $"Application settings could not be saved to stream. {e.Message}");

                TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(sc);

                throw new StatusException(sc);
            }

            return configuration;
        }

        /// <summary>
        /// Returns true if the type uses XmlSerialization.
        /// </summary>
        private static bool UsesXmlSerialization(Type systemType)
        {
            // check for null.
            if (systemType == null)
            {
                // A null type counts as not XML-serializable, which sends the caller down the
                // DataContractSerializer path.
                return false;
            }

            // get the custom attributes for the type.

            var attributes = systemType.GetCustomAttributes(true);

            // Inherited attributes are included. Whichever kind appears first in the array decides
            // the result. For example, a type with only [XmlRoot] gives true, and a type with only
            // [DataContract] or with no attributes gives false.
            for (var ii = 0; ii < attributes.Length; ii++)
            {
                if (attributes[ii] is DataContractAttribute || attributes[ii] is CollectionDataContractAttribute)
                {
                    break;
                }

                if (attributes[ii] is XmlTypeAttribute || attributes[ii] is XmlRootAttribute)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// IndexExtensions runs before any section is passed to Set. Each non-null cached section
        /// is then passed to Set with a null name, and null caches are skipped.
        /// </summary>
        private void UpdateXmlExtensions()
        {
            IndexExtensions();

            if (certificateCheckSettings != null)
            {
                Set(certificateCheckSettings, null);
            }

            if (clientSettings != null)
            {
                Set(clientSettings, null);
            }

            if (endpointSettings != null)
            {
                Set(endpointSettings, null);
            }

            if (installationSettings != null)
            {
                Set(installationSettings, null);
            }

            if (sessionSettings != null)
            {
                Set(sessionSettings, null);
            }

            if (subscriptionSettings != null)
            {
                Set(subscriptionSettings, null);
            }

            if (serverSettings != null)
            {
                Set(serverSettings, null);
            }

            if (threadPoolSettings != null)
            {
                Set(threadPoolSettings, null);
            }

            if (traceSettings != null)
            {
                Set(traceSettings, null);
            }

            if (transportSettings != null)
            {
                Set(transportSettings, null);
            }
        }

        #endregion

        /// <summary>
        /// These explicit members forward to the base properties. ConfigurationMode,
        /// LastExportTime, ConfigurationFile, TrustedCertificates and IssuerCertificates are
        /// read-only through the interface.
        /// </summary>
        string IConfiguration.ApplicationName
        {
            get { return base.ApplicationName; }
            set { base.ApplicationName = value; }
        }

        string IConfiguration.ApplicationUri
        {
            get { return base.ApplicationUri; }
            set { base.ApplicationUri = value; }
        }

        ApplicationType IConfiguration.ApplicationType
        {
            get { return base.ApplicationType; }
            set { base.ApplicationType = value; }
        }

        string IConfiguration.ProductName
        {
            get { return base.ProductName; }
            set { base.ProductName = value; }
        }

        string IConfiguration.ConfigurationMode
        {
            get { return base.ConfigurationMode; }
        }

        DateTime IConfiguration.LastExportTime
        {
            get { return base.LastExportTime; }
        }

        string IConfiguration.ConfigurationFile
        {
            get { return base.ConfigurationFile; }
        }

        string IConfiguration.ExecutableFile
        {
            get { return base.ExecutableFile; }
            set { base.ExecutableFile = value; }
        }

        CertificateIdentifier IConfiguration.ApplicationCertificate
        {
            get { return base.ApplicationCertificate; }
            set { base.ApplicationCertificate = value; }
        }

        CertificateStoreIdentifier IConfiguration.TrustedCertificateStore
        {
            get { return base.TrustedCertificateStore; }
            set { base.TrustedCertificateStore = value; }
        }

        CertificateList IConfiguration.TrustedCertificates
        {
            get { return base.TrustedCertificates; }
        }

        CertificateStoreIdentifier IConfiguration.IssuerCertificateStore
        {
            get { return base.IssuerCertificateStore; }
            set { base.IssuerCertificateStore = value; }
        }

        CertificateList IConfiguration.IssuerCertificates
        {
            get { return base.IssuerCertificates; }
        }

        CertificateStoreIdentifier IConfiguration.RejectedCertificatesStore
        {
            get { return base.RejectedCertificatesStore; }
            set { base.RejectedCertificatesStore = value; }
        }

        ListOfBaseAddresses IConfiguration.BaseAddresses
        {
            get { return base.BaseAddresses; }
            set { base.BaseAddresses = value; }
        }

        ListOfSecurityProfiles IConfiguration.SecurityProfiles
        {
            get { return base.SecurityProfiles; }
            set { base.SecurityProfiles = value; }
        }
    }

    /// <summary>
    /// The private constructor means instances come only from Load, which records the source path
    /// in ConfigurationFile.
    /// </summary>
    public class SecuredApplicationFile : SecuredApplicationEx
    {
        #region Constructors

        private SecuredApplicationFile(SecuredApplication configuration)
            : base(configuration)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null filename throws ArgumentNullException. File.OpenRead and XmlReader.Create run
        /// outside the try, so a missing or unreadable file throws its own exception unwrapped. If
        /// the root is not a SecuredApplication, the cast yields null, the base constructor throws,
        /// and that is caught and wrapped as StatusException.
        /// </summary>
        public static SecuredApplicationFile Load(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            using (var fs = File.OpenRead(filename))
            {
                using (var reader = XmlReader.Create(fs))
                {
                    try
                    {
                        var serializer = new DataContractSerializer(typeof(SecuredApplication));
                        // Passing false for verifyObjectName means the root element's name is not
                        // checked against the SecuredApplication contract name.
                        var configuration = serializer.ReadObject(reader, false) as SecuredApplication;

                        if (configuration != null)
                        {
                            // Overwrites whatever file name the XML held. This way Save writes
                            // back to the path the configuration was actually loaded from.
                            configuration.ConfigurationFile = filename;
                        }

                        return new SecuredApplicationFile(configuration);
                    }
                    catch (Exception e)
                    {
                        var sc = new StatusCode(e, 0x80890000,
                            $"Application settings could not be loaded from stream. {e.Message}");

                        TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(sc);

                        throw new StatusException(sc);
                    }
                }
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file or creates a new one. Other readers may keep
        /// the file open meanwhile because of FileShare.Read. The output is UTF-8 without a byte
        /// order mark and indented by four spaces.
        /// </summary>
        public override void Save()
        {
            if (ConfigurationFile == null)
            {
                throw new InvalidOperationException("The ConfigurationFile is null!");
            }

            using (FileStream strm = File.Open(ConfigurationFile, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, IndentChars = "    " };

                using (var writer = XmlWriter.Create(strm, settings))
                {
                    Serialize(writer);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Sealed, with a private constructor, so instances come only from Load. ConfigurationFile
    /// keeps whatever value the loaded XML contained.
    /// </summary>
    public sealed class SecuredApplicationStream : SecuredApplicationEx
    {
        #region Constructors

        private SecuredApplicationStream(SecuredApplication configuration)
            : base(configuration)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// XmlReader.Create is outside the try, so a null or unreadable stream throws unwrapped.
        /// The reader does not close the caller's stream by default, so the caller keeps ownership
        /// of it.
        /// </summary>
        public static SecuredApplicationStream Load(Stream istrm)
        {
            using (var reader = XmlReader.Create(istrm))
            {
                try
                {
                    var serializer = new DataContractSerializer(typeof(SecuredApplication));
                    var configuration = serializer.ReadObject(reader, false) as SecuredApplication;
                    return new SecuredApplicationStream(configuration);
                }
                catch (Exception e)
                {
                    var sc = new StatusCode(e, 0x80890000,
                        $"Application settings could not be loaded from stream. {e.Message}");

                    TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(sc);

                    throw new StatusException(sc);
                }
            }
        }

        /// <summary>
        /// Saves the XmlSerialized configuration stream.
        /// </summary>
        /// <param name="istrm">The stream to which the configuration should be saved.</param>
        public void Save(Stream istrm)
        {
            // A non-writable stream returns silently with nothing written and no exception.
            if (!istrm.CanWrite)
            {
                return;
            }

            // These are the same writer settings as SecuredApplicationFile.Save. Disposing the
            // writer flushes the output but leaves the caller's stream open by default.
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, IndentChars = "    " };

            using (var writer = XmlWriter.Create(istrm, settings))
            {
                Serialize(writer);
            }
        }
        #endregion
    }
}
