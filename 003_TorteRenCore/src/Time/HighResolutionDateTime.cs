using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace TorteRen.Core.Time
{
	/// <summary>
	/// Represents a faster and highly accurate version of the <see cref="DateTime.Now"/> and <see cref="DateTime.UtcNow"/> implemented as a singleton.
	/// <para>If possible the method <see cref="WinApi.GetSystemTimePreciseAsFileTime"/> is used as time source which is available since Win8/Windows server 2012 otherwise it will fallback to the regular
	/// <see cref="DateTime.Now"/>/<see cref="DateTime.UtcNow"/> as a source.</para>
	/// </summary>
	public class HighResolutionDateTime : IClock, ITimeCorrection
	{
		private static HighResolutionDateTime instance;

		/// <summary>
		/// Created on first type use and shared; the null check on instance runs only in the
		/// property initializer.
		/// </summary>
		[Obsolete("Use IClock with ctor injection")]
		public static HighResolutionDateTime Default { get; } = instance ?? (instance = new HighResolutionDateTime());

		private readonly object lockObj = new object();

		public HighResolutionDateTime()
		{
			// The precise Windows clock is used when available, otherwise the plain DateTime
			// clock.
			InnerClock = !DateTimeHighResWin10.IsAvailable ? new DateTimeClock() : (IClock)new DateTimeHighResWin10();
		}

		/// <inheritdoc />
		public bool IsPrecise => InnerClock.IsPrecise;

		/// <inheritdoc />
		public DateTime Now => InnerClock.Now.Add(TimeOffset);

		/// <inheritdoc />
		public DateTime UtcNow => InnerClock.UtcNow.Add(TimeOffset);

		/// <inheritdoc />
		public IStopwatch StartNewStopwatch()
		{
			return InnerClock.StartNewStopwatch();
		}

		/// <inheritdoc />
		public IStopwatch GetNewStopwatch()
		{
			return InnerClock.GetNewStopwatch();
		}

		/// <inheritdoc />
		public TimeSpan HighResolutionTimeStamp => InnerClock.HighResolutionTimeStamp;

		/// <inheritdoc />
		public TimeSpan TimeOffset { get; private set; }

		/// <inheritdoc />
		void ITimeCorrection.SetTimeOffset(double offset)
		{
			// The offset is given in milliseconds, e.g. 1.5 gives a TimeSpan of 1.5 ms.
			var newOffset = TimeSpan.FromMilliseconds(offset);

			// The check outside the lock skips locking when nothing changes; the check inside the
			// lock repeats it after another thread may have written.
			if (newOffset == TimeOffset)
			{
				return;
			}

			lock (this.lockObj)
			{
				if (newOffset == TimeOffset)
				{
					return;
				}

				TimeOffset = newOffset;
			}
		}

		/// <inheritdoc />
		ulong ITimeCorrection.SetMaxTimerResolution()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				// Off Windows a fixed 10,000,000 ticks is reported and nothing is changed.
				return 1000 * 1000 * 10;
			}

			return WinApi.SetMaxTimerResolution();
		}

		/// <inheritdoc />
		ulong ITimeCorrection.SetTimerResolution(uint ticks)
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				return 1000 * 1000 * 10;
			}

			return WinApi.SetTimerResolution(ticks);
		}

		/// <inheritdoc />
		ResolutionInfo ITimeCorrection.QueryTimerResolution()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				// Off Windows all three values are the same fixed 10,000,000 ticks.
				return new ResolutionInfo
				{
					Current = 1000 * 1000 * 10,
					Max = 1000 * 1000 * 10,
					Min = 1000 * 1000 * 10,
				};
			}

			return WinApi.QueryTimerResolution();
		}

		public IClock InnerClock { get; }
	}
}
