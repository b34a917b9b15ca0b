/*
 * Declares the logging module behind the TraceModule.Info, Warning, Error and ProgramFlow calls
 * used elsewhere in this namespace. Its nested ModuleInfo passes a fixed short code to the base
 * module description and sets the display name.
 */
namespace Landalia.OpcUaPublisher
{
    using JetBrains.Annotations;
    using TorteRen.Core.Trace;

    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo()
                : base("KPub")
            {
                this.Name = "TorteRen.Publisher";
            }
        }
    }
} // namespace Landalia.OpcUaPublisher
