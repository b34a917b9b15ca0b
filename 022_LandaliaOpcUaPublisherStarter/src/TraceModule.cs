/*
 * Declares the trace logger used across this starter, whose module info passes the tag "PubB" to
 * its base.
 */
namespace Landalia.OpcUaPublisher.Starter
{
    using JetBrains.Annotations;

    using TorteRen.Core.Trace;

    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo()
                : base("PubB")
            { }
        }
    }
}
