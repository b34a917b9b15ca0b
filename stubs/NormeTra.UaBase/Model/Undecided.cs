// Stand-in for the OPC UA SDK (NormeTra.UaBase): small enums and constants shared by server and client code (event severity, event notifier bits, file open modes, attribute ids).
using System;

namespace NormeTra.UaBase
{
    // Severity of an event, 1 (lowest) to 1000 (highest).
    public enum EventSeverity : ushort
    {
        Informational = 100,
        Warning = 400,
        Medium = 500,
        Error = 700,
        Critical = 800,
        Alert = 900,
        Emergency = 1000
    }

    public static class EventNotifiers
    {
        public const byte None = 0;
        public const byte SubscribeToEvents = 1;
        public const byte HistoryRead = 4;
        public const byte HistoryWrite = 8;
    }

    // Mode bits of the FileType Open method.
    [Flags]
    public enum FileAccessModes : byte
    {
        None = 0,
        Read = 1,
        Write = 2,
        EraseExisting = 4,
        Append = 8
    }

    public enum AttributeIds : uint
    {
        Value = 13
    }
}
