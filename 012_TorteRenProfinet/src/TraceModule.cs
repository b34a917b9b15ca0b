using TorteRen.Core.Trace;
using JetBrains.Annotations;

namespace TorteRen.Profinet
{
    /// <summary>
    ///     The trace module.
    /// </summary>
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        /// <summary>
        ///     The module info.
        /// </summary>
        public class ModuleInfo : LandaliaTraceModuleInfo
        {
            /// <summary>
            ///     Initializes a new instance of the <see cref="ModuleInfo"/> class.
            /// </summary>
            public ModuleInfo () : base("PNIO")
            {
                
            }
        }
    }
}
