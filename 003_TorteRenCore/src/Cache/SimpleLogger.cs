/*
 * Bridges Microsoft.Extensions.Logging to the TraceCache trace module. A single shared logger
 * reports a level as enabled by comparing TraceCache.Level against a fixed Landalia level. It
 * routes each message, built with the caller's formatter, to the matching TraceCache method.
 * Scopes are not tracked.
 */
using System;
using Microsoft.Extensions.Logging;
using TorteRen.Core.Trace;

namespace TorteRen.Core.Cache
{
	public class SimpleLogger : ILogger
	{
		public static SimpleLogger Instance { get; } = new();

		private SimpleLogger()
		{

		}

		public IDisposable BeginScope<TState>(TState state)
		{
			return NullScope.Instance;
		}

		public bool IsEnabled(LogLevel logLevel)
		{
			// Each level is enabled when TraceCache.Level is at most a fixed Landalia level. For
			// example, Information needs Level <= Warning, Error and Critical share the Debug
			// threshold, and None is never enabled.
			switch (logLevel)
			{
				case LogLevel.Trace:
					return TraceCache.Level <= LandaliaLogLevel.CriticalError;
				
				case LogLevel.Debug:
					return TraceCache.Level <= LandaliaLogLevel.Vital;

				case LogLevel.Information:
					return TraceCache.Level <= LandaliaLogLevel.Warning;

				case LogLevel.Warning:
					return TraceCache.Level <= LandaliaLogLevel.Information;

				case LogLevel.Error:
					return TraceCache.Level <= LandaliaLogLevel.Debug;

				case LogLevel.Critical:
					return TraceCache.Level <= LandaliaLogLevel.Debug;

				case LogLevel.None:
					return false;

				default:
					return false;
			}
		}

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
			Func<TState, Exception, string> formatter)
		{
			// Warning, Error and Critical also hand the exception to TraceCache. None and unlisted
			// levels log nothing.
			switch (logLevel)
			{
				case LogLevel.Trace:
					TraceCache.Data(formatter(state, exception));
					break;

				case LogLevel.Debug:
					TraceCache.ProgramFlow(formatter(state, exception));
					break;

				case LogLevel.Information:
					TraceCache.Info(formatter(state, exception));
					break;

				case LogLevel.Warning:
					TraceCache.Warning(exception, formatter(state, exception));
					break;

				case LogLevel.Error:
					TraceCache.Error(exception, formatter(state, exception));
					break;

				case LogLevel.Critical:
					TraceCache.Error(exception, formatter(state, exception));
					break;
			}
		}
	}
}
