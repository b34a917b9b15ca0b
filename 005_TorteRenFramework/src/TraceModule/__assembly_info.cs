namespace TraceModule
{
    /// <summary>
    /// Empty marker type used as the generic argument of the module's logger templates.
    /// </summary>
    public interface ModuleInfo
    {
    }

    [TorteRen.Core.Trace.SourceInfo]
    public interface SourceInfo
    {
    }
}
