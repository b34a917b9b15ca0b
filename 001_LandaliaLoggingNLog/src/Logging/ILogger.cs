// Landalia.Logging core: a named logger, implemented per logging back end (e.g. Landalia.Logging.NLog).
using System;

namespace Landalia.Logging
{
    /// <summary>
    /// Declares six levels, Trace to Fatal, each with four message overloads, plus Log overloads
    /// that take the level as an argument. The properties and IsEnabled let a caller test a level
    /// before doing costly work.
    /// </summary>
    public interface ILogger
    {
        bool IsTraceEnabled { get; }

        bool IsDebugEnabled { get; }

        bool IsInfoEnabled { get; }

        bool IsWarnEnabled { get; }

        bool IsErrorEnabled { get; }

        bool IsFatalEnabled { get; }

        /// <summary>
        /// Takes any LogLevel value, including Off, which has no Is...Enabled property of its own.
        /// </summary>
        bool IsEnabled(LogLevel level);

        /// <summary>
        /// The delegate form passes the message as code, so building the text can be left to the
        /// logger.
        /// </summary>
        void Trace(Func<string> messageFunc);

        void Trace(string message, Exception exception);

        void Trace(string message);

        /// <summary>
        /// A call with only a message binds to the single-string overload, and a message with an
        /// Exception binds to the Exception overload, not this one.
        /// </summary>
        void Trace(string message, params object[] args);

        void Debug(Func<string> messageFunc);

        void Debug(string message, Exception exception);

        void Debug(string message);

        void Debug(string message, params object[] args);

        void Info(Func<string> messageFunc);

        void Info(string message, Exception exception);

        void Info(string message);

        void Info(string message, params object[] args);

        void Warn(Func<string> messageFunc);

        void Warn(string message, Exception exception);

        void Warn(string message);

        void Warn(string message, params object[] args);

        void Error(Func<string> messageFunc);

        void Error(string message, Exception exception);

        void Error(string message);

        void Error(string message, params object[] args);

        void Fatal(Func<string> messageFunc);

        void Fatal(string message, Exception exception);

        void Fatal(string message);

        void Fatal(string message, params object[] args);

        void Log(LogLevel level, Func<string> messageFunc);

        void Log(LogLevel level, string message, Exception exception);

        void Log(LogLevel level, string message);

        void Log(LogLevel level, string message, params object[] args);
    }
}
