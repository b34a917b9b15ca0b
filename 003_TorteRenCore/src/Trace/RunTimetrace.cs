using JetBrains.Annotations;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// Trace module for the runtime console of the programs (console commands, certificates);
    /// its Level is switched at run time by the console.
    /// </summary>
    [PublicAPI]
    public sealed class RunTimetrace : LandaliaLoggerTemplate<RunTimetrace.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("RunT")
            {
                Name = "TorteRen.Runtime";
            }
        }
    }
}
