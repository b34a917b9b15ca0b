/*
 * Bridges IRxLogger onto the trace facility of the module type T. Its Level reads and writes the
 * shared TraceBase<T>.Level through two mapping tables, and Write drops entries above that level
 * before routing the rest to the matching LandaliaLoggerTemplate<T> method.
 */
using System;
using TorteRen.Core.Trace;
using JetBrains.Annotations;
using NormeTra.UaBase;
using TraceLevel = NormeTra.UaBase.TraceLevel;

namespace Landalia.Reactive.Logger {
	/// <summary>
	/// Logger to log the LogEntry from "LoggingOperator.Log()" into the opc-ua traces
	/// </summary>
	/// <typeparam name="T">Your application define (You have to define your own App class)</typeparam>
	[PublicAPI]
	public class OpcTraceRxLogger<T> :RxLoggerBase where T :LandaliaTraceModuleInfo, new() {
		/// <summary>
		/// One shared instance per module type T.
		/// </summary>
		public static IRxLogger Instance { get; } = new OpcTraceRxLogger<T>();

		/// <inheritdoc />
		public override LogLevel Level {
			// The two mappings are not inverses: setting Trace stores Message, which reads back as
			// Info, while Debug maps to Invalid and reads back as Debug.
			get => ToLogLevel(TraceBase<T>.Level);
			set => TraceBase<T>.Level = ToTraceLevel(value);
		}

		/// <inheritdoc />
		public override void Write(LogLevel level, string label, string message, Exception exception) {
			// Entries whose level compares above the current Level are dropped here, so callers
			// need not check first.
			if (level > Level) {
				return;
			}

			// Only Warn, Error and Fatal pass the exception on; Verbose and Trace share
			// ProgramFlow, and a None entry that passes the filter throws.
			switch (level) {
				case LogLevel.Debug:
					LandaliaLoggerTemplate<T>.Data(message, label);
					break;
				case LogLevel.Verbose:
					LandaliaLoggerTemplate<T>.ProgramFlow(message, label);
					break;
				case LogLevel.Trace:
					LandaliaLoggerTemplate<T>.ProgramFlow(message, label);
					break;
				case LogLevel.Info:
					LandaliaLoggerTemplate<T>.Info(message, label);
					break;
				case LogLevel.Warn:
					LandaliaLoggerTemplate<T>.Warning(exception, message, label);
					break;
				case LogLevel.Fatal:
				case LogLevel.Error:
					LandaliaLoggerTemplate<T>.Error(exception, message, label);
					break;
				case LogLevel.None:
				default:
					throw new ArgumentOutOfRangeException(nameof(level), level, null);
			}
		}

		/// <summary>
		/// Several trace levels collapse onto one LogLevel, so this mapping cannot be reversed
		/// exactly.
		/// </summary>
		private static LogLevel ToLogLevel(TraceLevel logLevel) {
			switch (logLevel) {
				case TraceLevel.Default:
				case TraceLevel.None:
					return LogLevel.None;
				case TraceLevel.System:
					return LogLevel.Info;
				case TraceLevel.InterfaceCall:
				case TraceLevel.ProgramFlow:
					return LogLevel.Trace;
				case TraceLevel.Data:
					return LogLevel.Debug;
				case TraceLevel.Abort:
					return LogLevel.Info;
				case TraceLevel.Alwayson:
					return LogLevel.None;
				case TraceLevel.Error:
					return LogLevel.Error;
				case TraceLevel.Warning:
					return LogLevel.Warn;
				case TraceLevel.Info:
					return LogLevel.Info;
				case TraceLevel.Message:
					return LogLevel.Info;
				case TraceLevel.Debug:
					return LogLevel.Trace;
				case TraceLevel.VeryDebug:
					return LogLevel.Trace;
				case TraceLevel.MostDetailed:
					return LogLevel.Verbose;
				case TraceLevel.Invalid:
					return LogLevel.Debug;
				default:
					throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
			}
		}

		/// <summary>
		/// LogLevel.None maps to Alwayson, which ToLogLevel maps back to None.
		/// </summary>
		private static TraceLevel ToTraceLevel(LogLevel logLevel) {
			switch (logLevel) {
				case LogLevel.None:
					return TraceLevel.Alwayson;
				case LogLevel.Fatal:
					return TraceLevel.Error;
				case LogLevel.Error:
					return TraceLevel.Error;
				case LogLevel.Warn:
					return TraceLevel.Warning;
				case LogLevel.Info:
					return TraceLevel.Message;
				case LogLevel.Trace:
					return TraceLevel.Message;
				case LogLevel.Verbose:
					return TraceLevel.MostDetailed;
				case LogLevel.Debug:
					return TraceLevel.Invalid;
				default:
					throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
			}
		}
	}
}
