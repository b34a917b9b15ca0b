// Stand-in for the OPC UA SDK (NormeTra.UaSchema): the trace level, certificate identifier and trace settings of the application settings file.
using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace NormeTra.UaSchema
{
    // The configured trace levels: each is one above the NormeTra.UaBase.TraceLevel of the same name.
    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public enum TraceLevel
    {
        [EnumMember] Default = 0,
        [EnumMember] None = 1,
        [EnumMember] Error = 2,
        [EnumMember] Warning = 3,
        [EnumMember] System = 4,
        [EnumMember] Info = 5,
        [EnumMember] InterfaceCall = 6,
        [EnumMember] ProgramFlow = 7,
        [EnumMember] Data = 8
    }

    [DataContract(Namespace = SettingsNamespaces.SecuredApplication)]
    public class CertificateIdentifier
    {
        [DataMember(Order = 1, EmitDefaultValue = false)] public string StoreType { get; set; }
        [DataMember(Order = 2, EmitDefaultValue = false)] public string StorePath { get; set; }
        [DataMember(Order = 3, EmitDefaultValue = false)] public string SubjectName { get; set; }
        [DataMember(Order = 4, EmitDefaultValue = false)] public string Thumbprint { get; set; }
    }

    [DataContract(Namespace = SettingsNamespaces.Configuration)]
    public class TraceSettings
    {
        [DataMember(Order = 1)] public bool MasterTraceEnabled { get; set; }
        [DataMember(Order = 2)] public TraceLevel DefaultTraceLevel { get; set; }
        [DataMember(Order = 3, EmitDefaultValue = false)] public string TraceFile { get; set; }
        [DataMember(Order = 4)] public uint MaxEntriesPerLog { get; set; }
        [DataMember(Order = 5)] public byte MaxLogFileBackups { get; set; }
        [DataMember(Order = 6)] public bool FastTrace { get; set; }
        [DataMember(Order = 7)] public bool LocalTime { get; set; }
        [DataMember(Order = 8, EmitDefaultValue = false)] public string TimestampFormat { get; set; }
        [DataMember(Order = 9, EmitDefaultValue = false)] public NormeTra.UaBase.ModuleTraceSettings[] ModuleSettings { get; set; }
    }
}
