/*
 * Adapts System.Diagnostics.Stopwatch to IStopwatch by forwarding each member to one wrapped
 * instance. Frequency and IsHighResolution read the static Stopwatch values shared by all
 * instances. The private constructor means instances come only from GetNew, which returns a
 * stopped one, or StartNew, which returns one already running.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;

namespace TorteRen.Core.Time
{
	/// <summary>
	/// Wrapper around the <see cref="Stopwatch"/>.
	/// </summary>
	internal class StopwatchWrapper : IStopwatch
	{
		[NotNull]
		private readonly Stopwatch stopwatch;

		private StopwatchWrapper([NotNull] Stopwatch stopwatch)
		{
			this.stopwatch = stopwatch ?? throw new ArgumentNullException(nameof(stopwatch));
		}

		/// <inheritdoc />
		public TimeSpan Elapsed => this.stopwatch.Elapsed;

		/// <inheritdoc />
		public long ElapsedMilliseconds => this.stopwatch.ElapsedMilliseconds;

		/// <inheritdoc />
		public long ElapsedTicks => this.stopwatch.ElapsedTicks;

		/// <inheritdoc />
		public long Frequency => Stopwatch.Frequency;

		/// <inheritdoc />
		public bool IsHighResolution => Stopwatch.IsHighResolution;

		/// <inheritdoc />
		public bool IsRunning => this.stopwatch.IsRunning;

		/// <inheritdoc />
		public void Reset()
		{
			// Stops the stopwatch and sets elapsed time to zero, unlike Restart, which zeroes it
			// and keeps it running.
			this.stopwatch.Reset();
		}

		/// <inheritdoc />
		public void Restart()
		{
			this.stopwatch.Restart();
		}

		/// <inheritdoc />
		public void Start()
		{
			this.stopwatch.Start();
		}

		/// <inheritdoc />
		public void Stop()
		{
			this.stopwatch.Stop();
		}

		public static IStopwatch GetNew()
		{
			return new StopwatchWrapper(new Stopwatch());
		}

		public static IStopwatch StartNew()
		{
			return new StopwatchWrapper(Stopwatch.StartNew());
		}
	}
}
