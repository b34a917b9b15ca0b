/*
 * Declares a trace logger template whose module info passes "comp" as its identifier to the base
 * trace module info.
 */
using JetBrains.Annotations;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components
{
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("comp")
            {
            }
        }
    }
}
