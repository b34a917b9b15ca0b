// Stand-in for the OPC UA SDK (NormeTra.UaBase): trace levels, the trace listener interface and the lock objects of the trace and licence code.
using System;

namespace NormeTra.Trace
{
}

namespace NormeTra.UaBase
{
    // Trace levels: a module traces the entries whose level is at or below its own level; Default (negative) means the shared default.
    public enum TraceLevel
    {
        Default = -1,
        None = 0,
        Error = 1,
        Warning = 2,
        System = 3,
        Info = 4,
        InterfaceCall = 5,
        ProgramFlow = 6,
        Data = 7,
        Message = 8,
        Debug = 9,
        VeryDebug = 10,
        MostDetailed = 11,
        Abort = 12,
        Alwayson = 13,
        Invalid = 14
    }

    public interface ITraceListener : IDisposable
    {
        void Open();
        void Output(TraceEntry entry);
        void Close();
    }

    // The object the trace code locks on.
    public sealed class TraceLock
    {
    }

    // The object the licence code locks on.
    public sealed class SecureLock
    {
    }
}
