using TorteRen.Core.Trace;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;

namespace Landalia.OpcUaPublisher.Core
{
    /// <summary>
    /// Configuration module that is used as a basis for log output of the publisher core components.
    /// </summary>
    /// <seealso cref="TorteRen.Core.Trace.LandaliaLoggerTemplate&lt;Landalia.OpcUaPublisher.Core.TraceModule.ModuleInfo&gt;" />
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        /// <summary>
        /// Fixes the short tag handed to the base and the full name under which the publisher core
        /// components write their log output.
        /// </summary>
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("PubC")
            {
                Name = "TorteRen.Publisher.Core";
            }
        }
    }
}
