using System;
using JetBrains.Annotations;

namespace TorteRen.Core.Time
{
	/// <summary>
	/// Represents a wrapper around the <see cref="DateTime"/> to emulate the <see cref="IClock"/> in the simplest manner.
	/// </summary>
	public class DateTimeClock : IClock
	{
		/// <summary>
		/// One stopwatch shared by all instances, started once when the type is first used, so
		/// HighResolutionTimeStamp is measured from that moment.
		/// </summary>
		[NotNull] private static readonly IStopwatch InnerStopWatch;

		static DateTimeClock()
		{
			InnerStopWatch = StopwatchWrapper.StartNew();
		}

		/// <inheritdoc />
		public bool IsPrecise => false;

		/// <inheritdoc />
		public DateTime Now => DateTime.Now;

		/// <inheritdoc />
		public DateTime UtcNow => DateTime.UtcNow;

		/// <inheritdoc />
		public IStopwatch StartNewStopwatch()
		{
			return StopwatchWrapper.StartNew();
		}

		/// <inheritdoc />
		public IStopwatch GetNewStopwatch()
		{
			return StopwatchWrapper.GetNew();
		}

		/// <inheritdoc />
		public TimeSpan HighResolutionTimeStamp => InnerStopWatch.Elapsed;

		/// <inheritdoc />
		public TimeSpan TimeOffset => TimeSpan.Zero;
	}
}
