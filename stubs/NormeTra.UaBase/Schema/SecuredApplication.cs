// Stand-in for the OPC UA SDK (NormeTra.UaSchema): the application settings file (SecuredApplication with its settings extensions) and the configuration interface.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using NormeTra.UaBase;

namespace NormeTra.UaSchema
{
    /// <summary>
    /// Declares the configuration interface and a data-contract settings document. The document's
    /// fixed fields are written in a set order, and null optional members are left out. Settings
    /// sections are stored as XML elements in Extensions, each keyed by a qualified name. That name
    /// is either passed in or taken from EncodeableFactory.GetXmlName. Get finds the first element
    /// with that name. It reads the element with XmlSerializer when the type has XmlRoot or XmlType
    /// but no DataContract, and with DataContractSerializer otherwise. On failure it returns null
    /// when silent and otherwise throws StatusException with BadConfigurationError. Set rebuilds
    /// the name-to-position index on every call and writes the value into a new XmlDocument. It
    /// then replaces or appends the element, and a null value removes it.
    /// </summary>
    public interface IConfiguration
    {
        string ApplicationName { get; set; }
        string ApplicationUri { get; set; }
        ApplicationType ApplicationType { get; set; }
        string ProductName { get; set; }
        string ConfigurationMode { get; }
        DateTime LastExportTime { get; }
        string ConfigurationFile { get; }
        string ExecutableFile { get; set; }
        CertificateIdentifier ApplicationCertificate { get; set; }
        CertificateStoreIdentifier TrustedCertificateStore { get; set; }
        CertificateList TrustedCertificates { get; }
        CertificateStoreIdentifier IssuerCertificateStore { get; set; }
        CertificateList IssuerCertificates { get; }
        CertificateStoreIdentifier RejectedCertificatesStore { get; set; }
        ListOfBaseAddresses BaseAddresses { get; set; }
        ListOfSecurityProfiles SecurityProfiles { get; set; }
        CertificateCheckSettings CertificateCheckSettings { get; }
        ClientSettings ClientSettings { get; }
        EndpointSettings EndpointSettings { get; set; }
        InstallationSettings InstallationSettings { get; }
        SessionSettings SessionSettings { get; }
        SubscriptionSettings SubscriptionSettings { get; }
        ServerSettings ServerSettings { get; }
        ThreadPoolSettings ThreadPoolSettings { get; }
        TraceSettings TraceSettings { get; set; }
        TransportSettings TransportSettings { get; }
        T Get<T>(bool silent = false, XmlQualifiedName name = null) where T : class, new();
        void Set<T>(T value, XmlQualifiedName name = null) where T : class;
        void Save();
    }

    [CollectionDataContract(Name = "ListOfExtensions", Namespace = SettingsNamespaces.SecuredApplication, ItemName = "Extension")]
    public class ListOfExtensions : List<XmlElement>
    {
    }

    // The application settings file. Settings sections (ServerSettings, TraceSettings, ...) are kept as XML elements in
    // Extensions, named by the data contract (or XmlType/XmlRoot) of their type.
    [DataContract(Namespace = SettingsNamespaces.SecuredApplication)]
    public class SecuredApplication
    {
        private Dictionary<XmlQualifiedName, int> m_index;

        [DataMember(Order = 1)] public string ApplicationName { get; set; }
        [DataMember(Order = 2)] public string ApplicationUri { get; set; }
        [DataMember(Order = 3)] public ApplicationType ApplicationType { get; set; }
        [DataMember(Order = 4, EmitDefaultValue = false)] public string ProductName { get; set; }
        [DataMember(Order = 5, EmitDefaultValue = false)] public string ConfigurationMode { get; set; }
        [DataMember(Order = 6)] public DateTime LastExportTime { get; set; }
        [DataMember(Order = 7, EmitDefaultValue = false)] public string ConfigurationFile { get; set; }
        [DataMember(Order = 8, EmitDefaultValue = false)] public string ExecutableFile { get; set; }
        [DataMember(Order = 9, EmitDefaultValue = false)] public CertificateIdentifier ApplicationCertificate { get; set; }
        [DataMember(Order = 10, EmitDefaultValue = false)] public CertificateStoreIdentifier TrustedCertificateStore { get; set; }
        [DataMember(Order = 11, EmitDefaultValue = false)] public CertificateList TrustedCertificates { get; set; }
        [DataMember(Order = 12, EmitDefaultValue = false)] public CertificateStoreIdentifier IssuerCertificateStore { get; set; }
        [DataMember(Order = 13, EmitDefaultValue = false)] public CertificateList IssuerCertificates { get; set; }
        [DataMember(Order = 14, EmitDefaultValue = false)] public CertificateStoreIdentifier RejectedCertificatesStore { get; set; }
        [DataMember(Order = 15, EmitDefaultValue = false)] public ListOfBaseAddresses BaseAddresses { get; set; }
        [DataMember(Order = 16, EmitDefaultValue = false)] public ListOfSecurityProfiles SecurityProfiles { get; set; }
        [DataMember(Order = 17, EmitDefaultValue = false)] public ListOfExtensions Extensions { get; set; }

        // Returns the settings section stored under the name (default: the XML name of T), or null when there is none.
        public T Get<T>(bool silent = false, XmlQualifiedName name = null) where T : class, new()
        {
            try
            {
                XmlQualifiedName qname = name ?? EncodeableFactory.GetXmlName(typeof(T));
                XmlElement element = Find(qname);

                if (element == null)
                {
                    return null;
                }

                using (XmlNodeReader reader = new XmlNodeReader(element))
                {
                    if (UsesXmlSerializer(typeof(T)))
                    {
                        return (T)new XmlSerializer(typeof(T), new XmlRootAttribute(qname.Name) { Namespace = qname.Namespace }).Deserialize(reader);
                    }

                    return (T)new DataContractSerializer(typeof(T), qname.Name, qname.Namespace).ReadObject(reader);
                }
            }
            catch (Exception e)
            {
                if (silent)
                {
                    return null;
                }

                throw new StatusException(e, StatusCodes.BadConfigurationError);
            }
        }

        // Stores the settings section under the name (default: the XML name of T), replacing an existing one; null removes it.
        public void Set<T>(T value, XmlQualifiedName name = null) where T : class
        {
            XmlQualifiedName qname = name ?? EncodeableFactory.GetXmlName(typeof(T));

            if (Extensions == null)
            {
                Extensions = new ListOfExtensions();
            }

            IndexExtensions();
            int index;
            bool exists = m_index.TryGetValue(qname, out index);

            if (value == null)
            {
                if (exists)
                {
                    Extensions.RemoveAt(index);
                    m_index = null;
                }

                return;
            }

            XmlDocument document = new XmlDocument();

            using (XmlWriter writer = document.CreateNavigator().AppendChild())
            {
                if (UsesXmlSerializer(typeof(T)))
                {
                    new XmlSerializer(typeof(T), new XmlRootAttribute(qname.Name) { Namespace = qname.Namespace }).Serialize(writer, value);
                }
                else
                {
                    new DataContractSerializer(typeof(T), qname.Name, qname.Namespace).WriteObject(writer, value);
                }
            }

            if (exists)
            {
                Extensions[index] = document.DocumentElement;
            }
            else
            {
                Extensions.Add(document.DocumentElement);
                m_index[qname] = Extensions.Count - 1;
            }
        }

        // Rebuilds the index of the extensions by their qualified element names.
        protected void IndexExtensions()
        {
            m_index = new Dictionary<XmlQualifiedName, int>();

            if (Extensions == null)
            {
                return;
            }

            for (int ii = 0; ii < Extensions.Count; ii++)
            {
                XmlElement element = Extensions[ii];

                if (element != null)
                {
                    m_index[new XmlQualifiedName(element.LocalName, element.NamespaceURI)] = ii;
                }
            }
        }

        private XmlElement Find(XmlQualifiedName qname)
        {
            if (Extensions == null)
            {
                return null;
            }

            foreach (XmlElement element in Extensions)
            {
                if (element != null && element.LocalName == qname.Name && element.NamespaceURI == qname.Namespace)
                {
                    return element;
                }
            }

            return null;
        }

        private static bool UsesXmlSerializer(Type type)
        {
            return type.GetCustomAttribute<DataContractAttribute>() == null && (type.GetCustomAttribute<XmlRootAttribute>() != null || type.GetCustomAttribute<XmlTypeAttribute>() != null);
        }
    }
}
