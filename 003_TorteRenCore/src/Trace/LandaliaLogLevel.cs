using NormeTra.UaBase;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// Landalia names of the SDK trace levels, as the loggers of this library write them:
    /// Debug records go out at InterfaceCall, like LandaliaLoggerTemplate.Debug.
    /// </summary>
    public static class LandaliaLogLevel
    {
        public const TraceLevel CriticalError = TraceLevel.Error;
        public const TraceLevel Vital = TraceLevel.System;
        public const TraceLevel Warning = TraceLevel.Warning;
        public const TraceLevel Information = TraceLevel.Info;
        public const TraceLevel Debug = TraceLevel.InterfaceCall;
    }
}
