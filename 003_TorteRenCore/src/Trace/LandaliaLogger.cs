using JetBrains.Annotations;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// General-purpose logger for code that has no trace module of its own; it offers the static
    /// methods of LandaliaLoggerTemplate under its own module.
    /// </summary>
    [PublicAPI]
    public sealed class LandaliaLogger : LandaliaLoggerTemplate<LandaliaLogger.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("Land")
            {
                Name = "Landalia";
            }
        }
    }
}
