using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace NormeTra.UaBase
{
    #region AccessLevelEx Enumeration
#if !NOT_USED
/// <remarks />
[DataContract(Namespace=UaXmlNamespaces.Ua)]
[Flags]
public enum AccessLevelExType : uint
{
    /// <remarks />
    [EnumMember(Value="None_0")]
    None = 0,

    /// <remarks />
    [EnumMember(Value="CurrentRead_1")]
    CurrentRead = 1,

    /// <remarks />
    [EnumMember(Value="CurrentWrite_2")]
    CurrentWrite = 2,

    /// <remarks />
    [EnumMember(Value="HistoryRead_4")]
    HistoryRead = 4,

    /// <remarks />
    [EnumMember(Value="HistoryWrite_8")]
    HistoryWrite = 8,

    /// <remarks />
    [EnumMember(Value="SemanticChange_16")]
    SemanticChange = 16,

    /// <remarks />
    [EnumMember(Value="StatusWrite_32")]
    StatusWrite = 32,

    /// <remarks />
    [EnumMember(Value="TimestampWrite_64")]
    TimestampWrite = 64,

    /// <remarks />
    [EnumMember(Value="NonatomicRead_256")]
    NonatomicRead = 256,

    /// <remarks />
    [EnumMember(Value="NonatomicWrite_512")]
    NonatomicWrite = 512,

    /// <remarks />
    [EnumMember(Value="WriteFullArrayOnly_1024")]
    WriteFullArrayOnly = 1024
}
#endif
#endregion

#region AccessLevels Class
#if !NOT_USED
/// <remarks />
public static class AccessLevels
{
    /// <remarks />
    public const byte None                = 0;

    /// <remarks />
    public const byte CurrentRead         = 0x01;

    /// <remarks />
    public const byte CurrentWrite        = 0x02;

    /// <remarks />
    public const byte CurrentReadOrWrite  = CurrentRead | CurrentWrite;

    /// <remarks />
    public const byte HistoryRead         = 0x04;

    /// <remarks />
    public const byte HistoryWrite        = 0x08;

    /// <remarks />
    public const byte HistoryReadOrWrite  = HistoryRead | HistoryWrite;

    /// <remarks />
    public const byte SemanticChange      = 0x10;

    /// <remarks />
    public const byte StatusWrite         = 0x20;

    /// <remarks />
    public const byte TimestampWrite      = 0x40;
}
#endif
#endregion

    #region AccessLevelType Enumeration
    /// <remarks />
    [DataContract(Namespace = UaXmlNamespaces.Ua)]
    [Flags]
    public enum AccessLevelType : byte
    {
        /// <remarks />
        [EnumMember(Value = "None_0")]
        None = 0,

        /// <remarks />
        [EnumMember(Value = "CurrentRead_1")]
        CurrentRead = 1,

        /// <remarks />
        [EnumMember(Value = "CurrentWrite_2")]
        CurrentWrite = 2,

        /// <remarks />
        [EnumMember(Value = "HistoryRead_4")]
        HistoryRead = 4,

        /// <remarks />
        [EnumMember(Value = "HistoryWrite_8")]
        HistoryWrite = 8,

        /// <remarks />
        [EnumMember(Value = "SemanticChange_16")]
        SemanticChange = 16,

        /// <remarks />
        [EnumMember(Value = "StatusWrite_32")]
        StatusWrite = 32,

        /// <remarks />
        [EnumMember(Value = "TimestampWrite_64")]
        TimestampWrite = 64
    }
    #endregion
}
