using System;
using System.Diagnostics;

namespace Landalia.Reactive.Logger
{
    /// <summary>
    /// Writes the entries to the debug output (System.Diagnostics.Debug), e.g. while a debugger
    /// is attached.
    /// </summary>
    public class DebugRxLogger : RxLoggerBase
    {
        public static IRxLogger Instance { get; } = new DebugRxLogger();

        /// <inheritdoc />
        public override LogLevel Level { get; set; } = LogLevel.Info;

        /// <inheritdoc />
        public override void Write(LogLevel level, string label, string message, Exception exception = null)
        {
            if (level > Level)
            {
                return;
            }

            Debug.WriteLine(exception == null ? $"{level} [{label}] {message}" : $"{level} [{label}] {message} {exception}");
        }
    }
}
