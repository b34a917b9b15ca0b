// Stand-in for the OPC UA SDK (NormeTra.UaSchema): the per-endpoint configuration (settings file part and run-time transport limits).
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace NormeTra.UaSchema
{
    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class CertificateConfiguration
    {
        [DataMember(Order = 1)] public int KeySize { get; set; }
        [DataMember(Order = 2)] public int HashSize { get; set; }
    }

    // One endpoint of the settings file (EndpointSettings) and, for the transport, the limits of a channel. The
    // stores, certificate and validator are filled at run time.
    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class EndpointConfiguration
    {
        public EndpointConfiguration()
        {
        }

        public EndpointConfiguration(EndpointConfiguration template)
        {
            if (template != null)
            {
                MemberwiseCopy(template, this);
            }
        }

        [DataMember(Order = 1, EmitDefaultValue = false)] public string EndpointUrl { get; set; }
        [DataMember(Order = 2, EmitDefaultValue = false)] public string NetworkInterface { get; set; }
        [DataMember(Order = 3)] public bool EnableSignOnly { get; set; }
        [DataMember(Order = 4)] public bool DisableSignAndEncrypt { get; set; }
        [DataMember(Order = 5)] public bool DisableNoSecurity { get; set; }
        [DataMember(Order = 6, EmitDefaultValue = false)] public string NoSecurityUserSecurityPolicy { get; set; }
        [DataMember(Order = 7)] public bool DisableIncludeChains { get; set; }
        [DataMember(Order = 8)] public uint MaxSecureChannelCount { get; set; }
        [DataMember(Order = 9, EmitDefaultValue = false)] public string ApplicationCertificateStore { get; set; }
        [DataMember(Order = 10, EmitDefaultValue = false)] public string ApplicationCertificateSubjectName { get; set; }
        [DataMember(Order = 11, EmitDefaultValue = false)] public string ApplicationCertificateThumbprint { get; set; }
        [DataMember(Order = 12, EmitDefaultValue = false)] public CertificateConfiguration CertificateConfiguration { get; set; }
        [DataMember(Order = 13, EmitDefaultValue = false)] public string TrustedCertificateStore { get; set; }
        [DataMember(Order = 14, EmitDefaultValue = false)] public string IssuerCertificateStore { get; set; }

        public ICertificate Certificate { get; set; }
        public ICertificateStore TrustedStore { get; set; }
        public ICertificateStore IssuerStore { get; set; }
        public ICertificateValidator CertificateValidator { get; set; }

        public int MaxBufferSize { get; set; }
        public int MaxMessageSize { get; set; }
        public int MaxChunkCount { get; set; }
        public int MaxArrayLength { get; set; }
        public int MaxStringLength { get; set; }
        public int MaxByteStringLength { get; set; }
        public int OperationTimeout { get; set; }
        public int SecurityTokenLifetime { get; set; }
        public int ChannelLifetime { get; set; }
        public int InactiveChannelLifetime { get; set; }
        public int MaxChannelCount { get; set; }

        // Sets the transport limits to their defaults (sizes in bytes, times in milliseconds).
        public void SetDefaults()
        {
            MaxBufferSize = 65535;
            MaxMessageSize = 16 * 1024 * 1024;
            MaxChunkCount = 0;
            MaxArrayLength = 1024 * 1024;
            MaxStringLength = 16 * 1024 * 1024;
            MaxByteStringLength = 16 * 1024 * 1024;
            OperationTimeout = 120000;
            SecurityTokenLifetime = 3600000;
            ChannelLifetime = 300000;
            InactiveChannelLifetime = 30000;
            MaxChannelCount = 1000;
        }

        // Takes over the limits that the transport settings of the configuration give (zero keeps the current value).
        public void Update(TransportSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            MaxBufferSize = (settings.MaxBufferSize != 0) ? (int)settings.MaxBufferSize : MaxBufferSize;
            MaxMessageSize = (settings.MaxMessageSize != 0) ? (int)settings.MaxMessageSize : MaxMessageSize;
            MaxArrayLength = (settings.MaxArrayLength != 0) ? (int)settings.MaxArrayLength : MaxArrayLength;
            MaxStringLength = (settings.MaxStringLength != 0) ? (int)settings.MaxStringLength : MaxStringLength;
            MaxByteStringLength = (settings.MaxByteStringLength != 0) ? (int)settings.MaxByteStringLength : MaxByteStringLength;
            OperationTimeout = (settings.OperationTimeout != 0) ? (int)settings.OperationTimeout : OperationTimeout;
        }

        public EndpointConfiguration Clone()
        {
            return new EndpointConfiguration(this);
        }

        private static void MemberwiseCopy(EndpointConfiguration source, EndpointConfiguration target)
        {
            foreach (System.Reflection.PropertyInfo property in typeof(EndpointConfiguration).GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(target, property.GetValue(source));
                }
            }
        }
    }
}
