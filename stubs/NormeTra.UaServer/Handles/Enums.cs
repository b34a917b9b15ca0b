// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the enums and constant sets of the server side.
using System;

namespace NormeTra.UaServer
{
    /// <summary>
    /// Declares the server-side enums and constant sets; the flag enums combine by bit, and several
    /// EventSeverity and UserAccessMask names share one value, so such a value maps back to more
    /// than one name.
    /// </summary>
    public enum TransactionType
    {
        None = 0,
        Read = 1,
        Write = 2,
        AddMonitoredItem = 3,
        ModifyMonitoredItem = 4,
        RemoveMonitoredItem = 5,
        SetMonitoringMode = 6,
        Call = 7
    }

    /// Bit values equal to those of NormeTra.UaBase.PermissionType, so the two cast into each other.
    [Flags]
    public enum UserAccessMask : uint
    {
        None = 0,
        AttributeRead = 0x1,
        Read = 0x2,
        Write = 0x4,
        Browse = 0x8,
        HistoryRead = 0x10,
        HistoryInsert = 0x20,
        HistoryModify = 0x40,
        HistoryDelete = 0x80,
        EventRead = 0x100,
        AttributeWrite = 0x200,
        CurrentRead = Read,
        CurrentWrite = Write,
        Execute = Write,
        ReadAccess = AttributeRead | Read | HistoryRead,
        WriteAccess = Write | AttributeWrite | HistoryInsert | HistoryModify | HistoryDelete
    }

    [Flags]
    public enum AdvancedNodeManagerMethods
    {
        None = 0,
        GetNodeAttributes = 1,
        ReadAttribute = 2,
        ReadValue = 4,
        WriteAttribute = 8,
        WriteValue = 16
    }

    [Flags]
    public enum FileAccessModes : byte
    {
        Read = 1,
        Write = 2,
        EraseExisting = 4,
        Append = 8
    }

    /// The metadata fields asked for; 188 (BrowseName, DisplayName, TypeDefinition, DataType, ValueRank) is what callers use for "all".
    [Flags]
    public enum NodeMetadataMask : uint
    {
        None = 0,
        NodeId = 1,
        NodeClass = 2,
        BrowseName = 4,
        DisplayName = 8,
        TypeDefinition = 16,
        DataType = 32,
        Description = 64,
        ValueRank = 128,
        AccessLevel = 256,
        EventNotifier = 512,
        Executable = 1024,
        ArrayDimensions = 2048,
        All = 0xFFFF
    }

    public enum SessionEventReason
    {
        Created,
        Activated,
        Closing,
        Closed
    }

    public enum RequestType
    {
        Unknown,
        Internal,
        Read,
        Write,
        Call,
        Browse,
        BrowseNext,
        TranslateBrowsePathsToNodeIds,
        CreateSession,
        ActivateSession,
        CloseSession,
        CreateSubscription,
        ModifySubscription,
        SetPublishingMode,
        CreateMonitoredItems,
        ModifyMonitoredItems,
        SetMonitoringMode,
        DeleteMonitoredItems,
        DeleteSubscriptions,
        Publish,
        Republish,
        HistoryRead
    }

    public enum EventSeverity : ushort
    {
        Min = 1,
        Low = 100,
        Informational = 100,
        MediumLow = 300,
        Medium = 500,
        Warning = 500,
        MediumHigh = 700,
        Error = 700,
        High = 900,
        Critical = 900,
        Alert = 950,
        Emergency = 1000,
        Max = 1000
    }

    public static class EventNotifiers
    {
        public const byte None = 0;
        public const byte SubscribeToEvents = 1;
        public const byte HistoryRead = 4;
        public const byte HistoryWrite = 8;
    }
}
