// Stand-in for the OPC UA SDK (NormeTra.UaBase): the settings sections of the application settings file.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Defines the data-contract classes for the settings sections, in two XML namespaces. The
    /// certificate store identifier and the list types use the SecuredApplication namespace, and
    /// the sections use the Configuration namespace. Members are written in their Order, and
    /// strings and objects marked EmitDefaultValue=false are left out when null. Most classes only
    /// hold properties. CertificateCheckSettings also keeps a thumbprint lookup that stays null
    /// until BuildIndex runs. BuildIndex maps each non-empty thumbprint without regard to case, and
    /// a later duplicate replaces an earlier one.
    /// </summary>
    internal static class SettingsNamespaces
    {
        public const string SecuredApplication = "http://opcfoundation.org/UA/2011/03/SecuredApplication.xsd";
        public const string Configuration = "http://normetra.com/UA/SDK/Configuration.xsd";
    }

    [DataContract(Namespace = SettingsNamespaces.SecuredApplication)]
    public class CertificateStoreIdentifier
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string StoreType { get; set; }
        [DataMember(Order = 2, EmitDefaultValue = false)] public string StorePath { get; set; }
    }

    [CollectionDataContract(Name = "ListOfCertificateIdentifier", Namespace = SettingsNamespaces.SecuredApplication, ItemName = "CertificateIdentifier")]
    public class CertificateList : List<NormeTra.UaSchema.CertificateIdentifier>
    {
    }

    [CollectionDataContract(Name = "ListOfBaseAddresses", Namespace = SettingsNamespaces.SecuredApplication, ItemName = "BaseAddress")]
    public class ListOfBaseAddresses : List<string>
    {
    }

    [CollectionDataContract(Name = "ListOfSecurityProfiles", Namespace = SettingsNamespaces.SecuredApplication, ItemName = "SecurityProfile")]
    public class ListOfSecurityProfiles : List<SecurityProfile>
    {
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class ModuleTraceSettings
    {
        [DataMember(Order = 1)] public string ModuleName { get; set; }
        [DataMember(Order = 2)] public bool TraceEnabled { get; set; } = true;
        [DataMember(Order = 3)] public NormeTra.UaSchema.TraceLevel TraceLevel { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class InstallationSettings
    {
        [DataMember(Order = 1)] public bool GenerateCertificateIfNone { get; set; }
        [DataMember(Order = 2)] public ushort CertificateKeyLength { get; set; }
        [DataMember(Order = 3, EmitDefaultValue = false)] public string CertificateHashAlgorithm { get; set; }
        [DataMember(Order = 4)] public bool DeleteCertificateOnUninstall { get; set; }
        [DataMember(Order = 5)] public bool DisableLdsCertificateExchange { get; set; }
        [DataMember(Order = 6, EmitDefaultValue = false)] public string LdsApplicationCertificateFile { get; set; }
        [DataMember(Order = 7, EmitDefaultValue = false)] public string LdsTrustedCertificateStore { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class SingleCertificateCheckSettings
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string Thumbprint { get; set; }
        [DataMember(Order = 2)] public bool DisableCertificateTimeInvalid { get; set; }
        [DataMember(Order = 3)] public bool DisableCertificateIssuerTimeInvalid { get; set; }
        [DataMember(Order = 4)] public bool DisableCertificateRevocationUnknown { get; set; }
        [DataMember(Order = 5)] public bool DisableCertificateIssuerRevocationUnknown { get; set; }
        [DataMember(Order = 6)] public bool DisableApplicationUriCheck { get; set; }
        [DataMember(Order = 7)] public bool DisableDomainCheck { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class CertificateCheckSettings
    {
        private Dictionary<string, SingleCertificateCheckSettings> m_perCertificateSettings;

        [DataMember(Order = 1, EmitDefaultValue = false)] public SingleCertificateCheckSettings Default { get; set; }
        [DataMember(Order = 2, EmitDefaultValue = false)] public SingleCertificateCheckSettings[] Certificate { get; set; }

        // The per-certificate settings by thumbprint, filled by BuildIndex.
        public IDictionary<string, SingleCertificateCheckSettings> PerCertificateSettings
        {
            get { return m_perCertificateSettings; }
        }

        public void BuildIndex()
        {
            m_perCertificateSettings = new Dictionary<string, SingleCertificateCheckSettings>(StringComparer.OrdinalIgnoreCase);

            if (Certificate != null)
            {
                foreach (SingleCertificateCheckSettings settings in Certificate)
                {
                    if (settings != null && !String.IsNullOrEmpty(settings.Thumbprint))
                    {
                        m_perCertificateSettings[settings.Thumbprint] = settings;
                    }
                }
            }
        }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class ClientSettings
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string ProductUri { get; set; }
        [DataMember(Order = 2)] public uint RequestTimeout { get; set; }
        [DataMember(Order = 3)] public uint SessionTimeout { get; set; }
        [DataMember(Order = 4)] public uint WatchdogCycleTime { get; set; }
        [DataMember(Order = 5)] public uint WatchdogTimeout { get; set; }
        [DataMember(Order = 6)] public bool AutomaticReconnect { get; set; }
        [DataMember(Order = 7)] public bool RetryInitialConnect { get; set; }
        [DataMember(Order = 8)] public uint ReconnectDelay { get; set; }
        [DataMember(Order = 9)] public uint ReconnectTimeout { get; set; }
        [DataMember(Order = 10)] public uint ReconnectCreateSubscriptionsDelay { get; set; }
        [DataMember(Order = 11)] public uint MaxOperationsPerRequest { get; set; }
        [DataMember(Order = 12)] public uint DiagnosticsMasks { get; set; }
        [DataMember(Order = 13)] public bool DisableIncludeChains { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class UserIdentitySettings
    {
        [DataMember(Order = 1)] public bool EnableAnonymous { get; set; }
        [DataMember(Order = 2)] public bool EnableUserName { get; set; }
        [DataMember(Order = 3)] public bool EnableCertificate { get; set; }
        [DataMember(Order = 4, EmitDefaultValue = false)] public IssuedTokenSettings[] IssuedToken { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class ServerSettings
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string ProductUri { get; set; }
        [DataMember(Order = 2, EmitDefaultValue = false)] public UserIdentitySettings UserIdentity { get; set; }
        [DataMember(Order = 3)] public bool AllowDepreciatedPolicies { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class TransportSettings
    {
        [DataMember(Order = 1)] public uint MaxBufferSize { get; set; }
        [DataMember(Order = 2)] public uint MaxMessageSize { get; set; }
        [DataMember(Order = 3)] public uint MaxArrayLength { get; set; }
        [DataMember(Order = 4)] public uint MaxStringLength { get; set; }
        [DataMember(Order = 5)] public uint MaxByteStringLength { get; set; }
        [DataMember(Order = 6)] public uint OperationTimeout { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class EndpointSettings
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public NormeTra.UaSchema.EndpointConfiguration[] Endpoint { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class ThreadPoolSettings
    {
        [DataMember(Order = 1)] public uint MinThreadCount { get; set; }
        [DataMember(Order = 2)] public uint MaxRequestCount { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class SessionSettings
    {
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class SubscriptionSettings
    {
    }
}
