/*
 * Adapts an NLog Logger to the library's ILogger interface, forwarding each level-named call and
 * each Log call to the wrapped logger. The level flags are read from NLog on every access, so
 * nothing is cached here. Overloads taking Func<string> check the level first and only then build
 * the message, so a costly message is skipped when that level is off. IsEnabled and the Log
 * overloads translate the library's LogLevel through ConvertToNLogLogLevel, which throws for
 * values it cannot map.
 */
using System;

namespace Landalia.Logging.NLog
{
    /// <summary>
    /// Created by NLogLoggerProvider for each GetLogger call, and holds no state besides the
    /// wrapped NLog logger.
    /// </summary>
    internal class NLogLogger : ILogger
    {
        private readonly global::NLog.Logger originalLogger;

        public NLogLogger(global::NLog.Logger originalLogger)
        {
            this.originalLogger = originalLogger;
        }

        #region ILogger Members

        public bool IsTraceEnabled => this.originalLogger.IsTraceEnabled;

        public bool IsDebugEnabled => this.originalLogger.IsDebugEnabled;

        public bool IsInfoEnabled => this.originalLogger.IsInfoEnabled;

        public bool IsWarnEnabled => this.originalLogger.IsWarnEnabled;

        public bool IsErrorEnabled => this.originalLogger.IsErrorEnabled;

        public bool IsFatalEnabled => this.originalLogger.IsFatalEnabled;

        #endregion ILogger Members

        #region ILogger Members

        public bool IsEnabled(Landalia.Logging.LogLevel level)
        {
            // A level that ConvertToNLogLogLevel cannot map throws ArgumentOutOfRangeException
            // rather than returning false.
            return this.originalLogger.IsEnabled(this.ConvertToNLogLogLevel(level));
        }

        public void Trace(Func<string> messageFunc)
        {
            // The delegate runs only after this check, so a disabled Trace level costs one
            // property read and no string building; Debug through Fatal repeat the same pattern.
            if (this.originalLogger.IsTraceEnabled)
            {
                this.originalLogger.Trace(messageFunc());
            }
        }

        public void Trace(string message, Exception exception)
        {
            // NLog takes the exception first and the message second, so the arguments are swapped
            // here, as in every level's exception overload.
            this.originalLogger.Trace(exception, message);
        }

        public void Trace(string message)
        {
            this.originalLogger.Trace(message);
        }

        public void Trace(string message, params object[] args)
        {
            // The args go to NLog unchanged, and NLog formats them into the message.
            this.originalLogger.Trace(message, args);
        }

        public void Debug(Func<string> messageFunc)
        {
            if (this.originalLogger.IsDebugEnabled)
            {
                this.originalLogger.Debug(messageFunc());
            }
        }

        public void Debug(string message, Exception exception)
        {
            this.originalLogger.Debug(exception, message);
        }

        public void Debug(string message)
        {
            this.originalLogger.Debug(message);
        }

        public void Debug(string message, params object[] args)
        {
            this.originalLogger.Debug(message, args);
        }

        public void Info(Func<string> messageFunc)
        {
            if (this.originalLogger.IsInfoEnabled)
            {
                this.originalLogger.Info(messageFunc());
            }
        }

        public void Info(string message, Exception exception)
        {
            this.originalLogger.Info(exception, message);
        }

        public void Info(string message)
        {
            this.originalLogger.Info(message);
        }

        public void Info(string message, params object[] args)
        {
            this.originalLogger.Info(message, args);
        }

        public void Warn(Func<string> messageFunc)
        {
            if (this.originalLogger.IsWarnEnabled)
            {
                this.originalLogger.Warn(messageFunc());
            }
        }

        public void Warn(string message, Exception exception)
        {
            this.originalLogger.Warn(exception, message);
        }

        public void Warn(string message)
        {
            this.originalLogger.Warn(message);
        }

        public void Warn(string message, params object[] args)
        {
            this.originalLogger.Warn(message, args);
        }

        public void Error(Func<string> messageFunc)
        {
            if (this.originalLogger.IsErrorEnabled)
            {
                this.originalLogger.Error(messageFunc());
            }
        }

        public void Error(string message, Exception exception)
        {
            this.originalLogger.Error(exception, message);
        }

        public void Error(string message)
        {
            this.originalLogger.Error(message);
        }

        public void Error(string message, params object[] args)
        {
            this.originalLogger.Error(message, args);
        }

        public void Fatal(Func<string> messageFunc)
        {
            if (this.originalLogger.IsFatalEnabled)
            {
                this.originalLogger.Fatal(messageFunc());
            }
        }

        public void Fatal(string message, Exception exception)
        {
            this.originalLogger.Fatal(exception, message);
        }

        public void Fatal(string message)
        {
            this.originalLogger.Fatal(message);
        }

        public void Fatal(string message, params object[] args)
        {
            this.originalLogger.Fatal(message, args);
        }

        public void Log(Landalia.Logging.LogLevel level, Func<string> messageFunc)
        {
            var nlogLevel = this.ConvertToNLogLogLevel(level);
            // The level is converted once and used for both the check and the write, so an
            // unmapped level throws before messageFunc is called.
            if (this.originalLogger.IsEnabled(nlogLevel))
            {
                // With a null messageFunc, the conditional invoke passes a null message to NLog
                // instead of throwing.
                this.originalLogger.Log(nlogLevel, messageFunc?.Invoke());
            }
        }

        public void Log(Landalia.Logging.LogLevel level, string message, Exception exception)
        {
            // As in the level-named overloads, NLog receives the exception before the message.
            this.originalLogger.Log(this.ConvertToNLogLogLevel(level), exception, message);
        }

        public void Log(Landalia.Logging.LogLevel level, string message)
        {
            this.originalLogger.Log(this.ConvertToNLogLogLevel(level), message);
        }

        public void Log(Landalia.Logging.LogLevel level, string message, params object[] args)
        {
            this.originalLogger.Log(this.ConvertToNLogLogLevel(level), message, args);
        }

        private global::NLog.LogLevel ConvertToNLogLogLevel(Landalia.Logging.LogLevel logLevel)
        {
            // Each of the seven library levels maps to the NLog level of the same name, so
            // LogLevel.Warn becomes NLog's LogLevel.Warn, and Off maps to Off instead of being
            // filtered out here.
            switch (logLevel)
            {
                case Logging.LogLevel.Off:
                    return global::NLog.LogLevel.Off;
                case Logging.LogLevel.Fatal:
                    return global::NLog.LogLevel.Fatal;
                case Logging.LogLevel.Error:
                    return global::NLog.LogLevel.Error;
                case Logging.LogLevel.Warn:
                    return global::NLog.LogLevel.Warn;
                case Logging.LogLevel.Info:
                    return global::NLog.LogLevel.Info;
                case Logging.LogLevel.Debug:
                    return global::NLog.LogLevel.Debug;
                case Logging.LogLevel.Trace:
                    return global::NLog.LogLevel.Trace;
                default:
                    // Reached by any value outside the seven named members, such as a number cast
                    // to LogLevel; the exception carries the offending value.
                    throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
            }
        }

        #endregion
    }
}
