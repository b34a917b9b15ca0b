using System;

namespace Landalia.Reactive.Logger
{
    /// <summary>
    /// Base of the Rx loggers that forward entries to another trace system.
    /// </summary>
    public abstract class RxLoggerBase : IRxLogger
    {
        /// <inheritdoc />
        public abstract LogLevel Level { get; set; }

        /// <inheritdoc />
        public abstract void Write(LogLevel level, string label, string message, Exception exception = null);
    }
}
