/*
 * Supplies the logging module info, with the short name "opcM", used by OpcUaNodeManager's static
 * logger imports.
 */
using JetBrains.Annotations;
using TorteRen.Core.Trace;

namespace Landalia.OpcUaModel
{
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("opcM")
            {
            }
        }
    }
}
