/*
 * Gives the logger template a module info type whose constructor passes the fixed module name
 * "PubM" to its base class.
 */
using TorteRen.Core.Trace;
using JetBrains.Annotations;
namespace Landalia.OpcUaPublisher.MessageEncoder
{
    
    [UsedImplicitly]
    internal sealed class TraceModule:LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo:LandaliaTraceModuleInfo
        {
            public ModuleInfo():base("PubM"){}
        }
    }
}
