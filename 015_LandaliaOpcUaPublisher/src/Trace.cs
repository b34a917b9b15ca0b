namespace Landalia.OpcUaPublisher
{
    using System;
    using TorteRen.Core.Trace;

    /// <summary>
    /// The publisher's trace under the Log* names its data sources and persistence call; the caller is the code that logs.
    /// </summary>
    internal sealed class Trace : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public static void LogProgramFlow(string message) => ProgramFlow(message, TraceHelper.GetCallFct());

        public static void LogInfo(string message) => Info(message, TraceHelper.GetCallFct());

        public static void LogError(string message) => Error(message, TraceHelper.GetCallFct());

        public static void LogError(Exception exception, string message) => Error(exception, message, TraceHelper.GetCallFct());
    }
} // namespace Landalia.OpcUaPublisher
