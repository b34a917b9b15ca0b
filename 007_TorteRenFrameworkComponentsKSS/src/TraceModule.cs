/*
 * Declares the trace module that TaskControlStructureProvider uses for its ProgramFlow and Error
 * messages; its nested ModuleInfo passes a fixed module identifier to its base class.
 */
using JetBrains.Annotations;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components.KSS
{
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        #region Types

        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            #region Constructors

            public ModuleInfo()
                : base("cKss")
            {
            }

            #endregion
        }

        #endregion

        #region Constructors

        public TraceModule()
        {
        }

        #endregion
    }
}
