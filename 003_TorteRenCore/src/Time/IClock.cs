using System;

namespace TorteRen.Core.Time
{
	/// <summary>
	/// With .NET <see cref="DateTime.UtcNow"/> property, a high-resolution system timer is accessible for precise RealTIme devices.
	/// This (non-precise) system timer is updated approximately ten to fifteen times per second. This means the theoretical resolution
	/// of the System.DateTime structure is 100 nanoseconds, whereas the time resolution is actually ten to fifteen milliseconds.
	/// <br/><br/>
	/// This stopwatch-like interface accuratelly returns time in Nanoseconds, independentlly of precise/not precise devices.
	/// </summary>
	public interface IClock
	{
		/// <summary>
		/// Dynamic Time since core started, independent of timeOffset
		/// </summary>
		TimeSpan HighResolutionTimeStamp { get; }

		/// <summary>
		/// Returns true is SysTimer is precise, false otherwise.
		/// </summary>
		bool IsPrecise { get; }

		/// <summary>
		/// Gets the current local date and time including the corrected timeOffset.
		/// </summary>
		DateTime Now { get; }

		/// <summary>
		/// Gets the current time offset in UTC.
		/// </summary>
		TimeSpan TimeOffset { get; }
		
		/// <summary>
		/// Gets the current Coordinated Universal Time.
		/// </summary>
		DateTime UtcNow { get; }

		// Summary:
		//     Initializes a new, stopped instance of the System.Diagnostics.Stopwatch class.
		IStopwatch GetNewStopwatch();

		/// <summary>
		/// Initializes a new instance, starts measuring elapsed time for an operation.
		/// </summary>
		IStopwatch StartNewStopwatch();
	}

	/// <summary>
	/// Mirrors the members of System.Diagnostics.Stopwatch. ElapsedTicks are counted at Frequency
	/// ticks per second; with a Frequency of 10,000,000, one tick is 100 ns and 5,000,000 ticks
	/// make 500 ms.
	/// </summary>
	public interface IStopwatch
	{
		/// <summary>
		/// Gets the total elapsed time measured by the current instance.
		/// </summary>
		TimeSpan Elapsed { get; }
		/// <summary>
		/// Gets the total elapsed time measured by the current instance, in milliseconds.
		/// </summary>
		long ElapsedMilliseconds { get; }
		/// <summary>
		/// Gets the total elapsed time measured by the current instance, in timer ticks.
		/// </summary>
		long ElapsedTicks { get; }
		/// <summary>
		/// Nicked from the .Net framework:
		/// <see>see>https://referencesource.microsoft.com/#System/net/system/Diagnostics/Stopwatch.cs,26</see>
		/// </summary>
		long Frequency { get; }
		/// <summary>
		/// Gets a value indicating whether the timer is based on a high-resolution performance counter.
		/// </summary>
		bool IsHighResolution { get; }
		/// <summary>
		/// Gets a value indicating whether the System.Diagnostics.Stopwatch timer is running.
		/// </summary>
		bool IsRunning { get; }

		// Summary:
		//     Stops time interval measurement and resets the elapsed time to zero.
		void Reset();
		//
		// Summary:
		//     Stops time interval measurement, resets the elapsed time to zero, and starts
		//     measuring elapsed time.
		void Restart();
		//
		// Summary:
		//     Starts, or resumes, measuring elapsed time for an interval.
		void Start();
		//
		// Summary:
		//     Stops measuring elapsed time for an interval.
		void Stop();
	}
}
