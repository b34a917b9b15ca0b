/*
 * Logger for this module, registered under the module key "PCOS"; the provider's static
 * TraceModule calls are sent through it.
 */
using TorteRen.Core.Trace;
using JetBrains.Annotations;

namespace TorteRen.ProConOS
{
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("PCOS")
            {
            }
        }
    }
}
