using System;

namespace Landalia.Reactive.Logger
{
    /// <summary>
    /// NullRxLogger does not log anything. It can be used as a safe default Logger.
    /// </summary>
    public class NullRxLogger : IRxLogger
    {
        /// <summary>
        /// Created on first read of Instance and then shared, so a Level set through it is seen by
        /// every caller, though Write ignores it.
        /// </summary>
        private static IRxLogger instance;

        /// <inheritdoc/>
        public LogLevel Level { get; set; } = LogLevel.Info;

        /// <inheritdoc/>
        public void Write(LogLevel level, string label, string message, Exception exception)
        {
            // Do nothing
        }

        /// <summary>
        /// An instace of <see cref="NullRxLogger"/>
        /// </summary>
        public static IRxLogger Instance => instance ?? (instance = new NullRxLogger());
    }
}
