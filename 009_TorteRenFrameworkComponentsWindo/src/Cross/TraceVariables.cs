/*
 * Declares a logger type whose nested module info gives the trace module a short name through the
 * base constructor and a full dotted name.
 */
using JetBrains.Annotations;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components.Windows.KSS.Cross
{
    [UsedImplicitly]
    internal sealed class TraceVariables : LandaliaLoggerTemplate<TraceVariables.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo()
                : base("CVar")
            {
                // The full name is assigned after the base constructor has run.
                base.Name = "TorteRen.Framework.Components.Windows.KSS.Cross.Variables";
            }
        }
    }
}
