using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace TorteRen.Core.Time
{
	/// <summary>
	/// Represents a wrapper around the <see cref="DateTime"/> to emulate the <see cref="IClock"/>.
	/// <para>It uses the Windows 10 API function <see cref="WinApi.GetSystemTimePreciseAsFileTime"/> as time source.</para>
	/// </summary>
	public sealed class DateTimeHighResWin10 : IClock
	{
		[NotNull]
		private static readonly IStopwatch InnerStopWatch;

		/// <summary>
		/// The probe call comes before IsAvailable is set, so a missing entry point throws and
		/// leaves the flag false.
		/// </summary>
		static DateTimeHighResWin10()
		{
			try
			{
				// Only Windows versions above 6.2 are probed; older ones count as unavailable
				// without a call.
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && Environment.OSVersion.Version > new System.Version(6, 2))
				{
					long fileTime;

					WinApi.GetSystemTimePreciseAsFileTime(out fileTime);

					IsAvailable = true;

					// The stopwatch is started only when the precise clock is available; otherwise
					// it stays null.
					InnerStopWatch = StopwatchWrapper.StartNew();
				}
				else
				{
					IsAvailable = false;
				}
			}
			catch (EntryPointNotFoundException)
			{
				IsAvailable = false;
			}
		}

		/// <inheritdoc />
		public DateTime UtcNow
		{
			get
			{
				// A read on a system without the precise function fails at once instead of
				// returning a wrong time.
				if (!IsAvailable)
				{
					throw new InvalidOperationException("High resolution clock isn't available.");
				}

				return WinApi.GetSystemTimePreciseAsFileTime();
			}
		}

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

		/// <inheritdoc />
		public DateTime Now => UtcNow.ToLocalTime();

		/// <inheritdoc />
		public bool IsPrecise => true;

		/// <summary>
		/// Whether the Windows 10 API function <see cref="WinApi.GetSystemTimePreciseAsFileTime"/> as time source is available.
		/// </summary>
		public static bool IsAvailable { get; }
	}
}
