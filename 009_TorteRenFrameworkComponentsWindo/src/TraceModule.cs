using TorteRen.Core.Trace;
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.Windows.KSS
{
    /// <summary>The trace module of this component.</summary>
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        /// <summary>The trace module info object.</summary>
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            /// <summary>Initializes a new instance of the <see cref="ModuleInfo" /> class.</summary>
            public ModuleInfo() : base("wKss")
            {
            }
        }
    }
}
