using JetBrains.Annotations;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// Trace module of the core library (application start, environment, time).
    /// </summary>
    [UsedImplicitly]
    public sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("core")
            {
            }
        }
    }
}
