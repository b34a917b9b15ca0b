// Stand-in for the OPC UA SDK (NormeTra.UaBase): enumerations of the services (values of OPC UA Part 4).
using System;

namespace NormeTra.UaBase
{
    public enum TimestampsToReturn
    {
        Source = 0,
        Server = 1,
        Both = 2,
        Neither = 3,
        Invalid = 4,
        // Client side only: the timestamps are taken from the request settings.
        RequestSettings = -1
    }

    public enum BrowseDirection
    {
        Forward = 0,
        Inverse = 1,
        Both = 2,
        Invalid = 3,
        BrowseDirection_Forward = Forward,
        BrowseDirection_Inverse = Inverse
    }

    [Flags]
    public enum BrowseResultMask : uint
    {
        None = 0,
        ReferenceTypeId = 1,
        ReferenceType = ReferenceTypeId,
        IsForward = 2,
        NodeClass = 4,
        BrowseName = 8,
        DisplayName = 16,
        TypeDefinition = 32,
        All = 63,
        ReferenceTypeInfo = 3,
        TargetInfo = 60
    }

    public enum MonitoringMode
    {
        Disabled = 0,
        Sampling = 1,
        Reporting = 2
    }

    public enum DataChangeTrigger
    {
        Status = 0,
        StatusValue = 1,
        StatusValueTimestamp = 2
    }

    public enum HistoryUpdateType
    {
        Insert = 1,
        Replace = 2,
        Update = 3,
        Delete = 4
    }

    public enum PerformUpdateType
    {
        Insert = 1,
        Replace = 2,
        Update = 3,
        Remove = 4
    }
}
