using System;

namespace Landalia.Reactive.Logger
{
    /// <summary>
    /// Sink for the entries of the Rx operators (LoggingOperator.Log and the operators taking a
    /// logger).
    /// </summary>
    public interface IRxLogger
    {
        /// <summary>
        /// Most detailed level that is written.
        /// </summary>
        LogLevel Level { get; set; }

        /// <summary>
        /// Writes one entry; label names the operator that wrote it.
        /// </summary>
        void Write(LogLevel level, string label, string message, Exception exception = null);
    }
}
