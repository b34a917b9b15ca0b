/*
 * Declares a logger type whose nested ModuleInfo passes the fixed module name "diag" to its base;
 * all logging behaviour comes from the generic template.
 */
using TorteRen.Core.Trace;
using JetBrains.Annotations;

namespace TorteRen.Framework.KssDiagnosisMonitorSource
{
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo()
                : base("diag")
            {
            }
        }
    }
}
