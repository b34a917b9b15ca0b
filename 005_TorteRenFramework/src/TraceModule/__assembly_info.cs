/*
 * Empty marker interfaces; the second carries the trace SourceInfo attribute.
 */
namespace TraceModule
{
    internal interface ModuleInfo
    {
    }

    [TorteRen.Core.Trace.SourceInfo]
    internal interface SourceInfo
    {
    }
}
