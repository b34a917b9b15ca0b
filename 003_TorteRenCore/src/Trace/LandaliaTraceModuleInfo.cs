using NormeTra.UaBase;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// Module info of a Landalia trace module: the SDK module info plus the short tag that
    /// LandaliaLoggerTemplate prints as [LogShort] in every record.
    /// </summary>
    public class LandaliaTraceModuleInfo : TraceModuleInfo
    {
        /// <summary>
        /// The module name defaults to the namespace of the concrete module info, so each part
        /// registers its own trace module; subclasses may set another Name.
        /// </summary>
        public LandaliaTraceModuleInfo(string logShort)
        {
            LogShort = logShort;
            Name = GetType().Namespace;
        }

        public string LogShort { get; }
    }
}
