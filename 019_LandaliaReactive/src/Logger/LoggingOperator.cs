/*
 * Wraps an observable so that each subscription writes trace entries for Subscribe, every emitted
 * item (optionally filtered and formatted), OnError, OnCompleted and Dispose to an IRxLogger, and
 * reports how long the subscription lived. Each subscription gets its own Timer through
 * Observable.Using, and the source is only subscribed inside Observable.Create once the Subscribe
 * entry has been written. Every entry goes through the private Write helper, which builds a
 * "name.Operation(...)" text and appends a timestamp when a scheduler was supplied.
 */
using System;
using System.Globalization;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using JetBrains.Annotations;

namespace Landalia.Reactive.Logger {
	/// <summary>
	/// Log LogEntry for debugging purpose from observables
	/// </summary>
	[PublicAPI]
	public static class LoggingOperator {
		private enum Operation {
			Subscribe,
			OnNext,
			OnError,
			OnCompleted,
			Dispose,
		}

		/// <summary>
		/// Log LogEntry for debugging purpose from observables
		/// </summary>
		/// <typeparam name="T">element type of the observable</typeparam>
		/// <param name="source">pass an IObservable to the operator</param>
		/// <param name="rxLogger">logger for log content</param>
		/// <param name="name">name of the operator</param>
		/// <param name="logLevel">default is LogLevel.Trace</param>
		/// <param name="condition">custom condition to log</param>
		/// <param name="selector">custom selector to log</param>
		/// <param name="scheduler">using scheduler to tracking time</param>
		/// <returns>IObservable with T which return by source</returns>
		public static IObservable<T> Log<T>(this IObservable<T> source, IRxLogger rxLogger, string name,
		                                    LogLevel logLevel = LogLevel.Trace,
		                                    Func<T, int, bool> condition = null, Func<T, string> selector = null,
		                                    IScheduler scheduler = null) {
			// Without a logger the source is returned unwrapped, so no timer is created and
			// nothing is logged.
			if (rxLogger == null)
				return source;

			// The Timer is created per subscription and disposed when the inner subscription ends
			// by completion, error or disposal, which writes the elapsed time.
			return Observable.Using(
				() => rxLogger.Time(name, logLevel, scheduler),
				_ => Observable.Create<T>(
				                          o => {
					                          // Written before subscribing to the source, so this
					                          // entry always precedes any OnNext entry, even for a
					                          // source that emits synchronously.
					                          if (logLevel <= rxLogger.Level)
						                          Write(rxLogger, logLevel, name, Operation.Subscribe, null, null,
						                                scheduler?.Now.DateTime);
					                          // The indexed Select overload supplies the
					                          // zero-based position of each item; for example, the
					                          // third item arrives with count 2 and is passed as
					                          // such to condition.
					                          var a = source.Select((item, count) => new {
						                                                 item,
						                                                 count,
						                                                 time = scheduler?.Now.DateTime
					                                                 })
					                                        .Do(tuple => {
						                                            // A null condition logs every item.
						                                            if (condition?.Invoke(tuple.item, tuple.count) ?? true) {
							                                            if (logLevel <= rxLogger.Level) {
								                                            // The selector takes precedence over ToString; a
								                                            // null item yields a null text, which Write renders
								                                            // as "<null>".
								                                            Write(rxLogger, logLevel, name,
								                                                  Operation.OnNext, 
								                                                  selector?.Invoke(tuple.item) ?? tuple.item?.ToString(),
								                                                  null, scheduler?.Now.DateTime);
							                                            }
						                                            }
					                                            },
					                                            ex => Write(rxLogger, LogLevel.Error, name,
					                                                        Operation.OnError, null, ex,
					                                                        scheduler?.Now.DateTime),
					                                            () => Write(rxLogger, logLevel, name, Operation.OnCompleted,
					                                                        null, null, scheduler?.Now.DateTime))
					                                        .Select(arg => arg.item)
					                                        .Subscribe(o);
					                          // Runs when the composite is disposed and always
					                          // logs at Trace, whatever logLevel the caller chose.
					                          var b = Disposable.Create(() =>
						                                                    Write(rxLogger, LogLevel.Trace, name,
						                                                          Operation.Dispose, null, null,
						                                                          scheduler?.Now.DateTime));
					                          // Disposing the composite ends the source
					                          // subscription and writes the Dispose entry.
					                          return new CompositeDisposable(a, b);
				                          }));
		}

		/// <summary>
		/// A supplied scheduler drives the stopwatch, so a test scheduler yields virtual elapsed
		/// time; otherwise DefaultScheduler measures real time.
		/// </summary>
		internal static IDisposable Time(this IRxLogger rxLogger, string name, LogLevel logLevel, IScheduler scheduler) {
			return scheduler != null
				? new Timer(rxLogger, name, logLevel, scheduler)
				: new Timer(rxLogger, name, logLevel);
		}

		/// <summary>
		/// Measures the lifetime of one subscription and writes it once when disposed.
		/// </summary>
		private sealed class Timer :IDisposable {
			private readonly LogLevel logLevel;
			private readonly string name;
			private readonly IRxLogger rxLogger;
			private readonly IStopwatch stopwatch;

			public Timer(IRxLogger rxLogger, string name, LogLevel logLevel, IScheduler scheduler) {
				this.rxLogger = rxLogger;
				this.name = name;
				this.logLevel = logLevel;
				stopwatch = Scheduler.StartStopwatch(scheduler);
			}

			public Timer(IRxLogger rxLogger, string name, LogLevel logLevel) {
				this.rxLogger = rxLogger;
				this.name = name;
				this.logLevel = logLevel;
				stopwatch = DefaultScheduler.Instance.StartStopwatch();
			}

			public void Dispose() {
				// The elapsed TimeSpan uses its default format, e.g. "took 00:00:01.5000000", and
				// filtering is left to rxLogger.Write.
				rxLogger.Write(logLevel, name, $"took {stopwatch.Elapsed}", null);
			}
		}

		/// <summary>
		/// Unknown operations throw, so adding an Operation value requires a case here.
		/// </summary>
		private static void Write(IRxLogger rxLogger, LogLevel level, string name, Operation operation,
		                          string rawMessage, Exception ex, DateTime? time) {
			string message;
			switch (operation) {
				case Operation.Subscribe:
					message = $"{name}.Subscribe()";
					break;
				case Operation.OnNext:
					message = $"{name}.OnNext({rawMessage?? "<null>"})";
					break;
				case Operation.OnError:
					message = $"{name}.OnError()";
					break;
				case Operation.OnCompleted:
					message = $"{name}.OnCompleted()";
					break;
				case Operation.Dispose:
					message = $"{name}.Dispose()";
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(operation), operation, null);
			}

			// The time is non-null only when a scheduler was supplied; for example, an item 5 at
			// 14:05:03.1234567 gives "src.OnNext(5)@14:05:03.1234567".
			message = time == null
				? message
				: $"{message}@{time.Value.ToString("H:mm:ss.fffffff", CultureInfo.InvariantCulture)}";

			rxLogger.Write(level, name, $"{message}", ex);
		}
	}
}
