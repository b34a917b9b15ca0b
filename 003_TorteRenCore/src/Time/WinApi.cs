using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using TorteRen.Core.Trace;

namespace TorteRen.Core.Time
{
	/// <summary>
	/// Windows 10
	/// - https://www.youtube.com/watch?v=VEsjm_rHz_w
	/// - https://github.com/Microsoft/MixedRealityToolkit-Unity/blob/master/Assets/HoloToolkit/Utilities/Scripts/Device/HighPrecisionClock.cs
	/// </summary>
	public static class WinApi
	{
		[DllImport("Kernel32.dll")]
		public static extern void GetSystemTimePreciseAsFileTime(out long fileTime);

		[DllImport("ntdll.dll", SetLastError = true)]
		private static extern uint NtQueryTimerResolution(out uint min, out uint max, out uint current);

		[DllImport("ntdll.dll", SetLastError = true)]
		private static extern uint NtSetTimerResolution(uint desiredResolution, bool setResolution, ref uint currentResolution);

		/// <summary>
		/// The file time is turned into a UTC DateTime, so callers convert to local time
		/// themselves.
		/// </summary>
		public static DateTime GetSystemTimePreciseAsFileTime()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				throw new PlatformNotSupportedException("The function GetSystemTimePreciseAsFileTime is not available on this platform: " + RuntimeInformation.OSDescription);
			}

			long systemTimePreciseAsFileTime;
			GetSystemTimePreciseAsFileTime(out systemTimePreciseAsFileTime);
			return DateTime.FromFileTimeUtc(systemTimePreciseAsFileTime);
		}

		public static ResolutionInfo QueryTimerResolution()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				throw new PlatformNotSupportedException("The function QueryTimerResolution is not available on this platform: " + RuntimeInformation.OSDescription);
			}

			// On failure the fields keep their zero defaults and are still returned.
			var result = new ResolutionInfo();

			// Query the current resolution
			if (NtQueryTimerResolution(out result.Min, out result.Max, out result.Current) != 0)
			{
				WriteError("Timer resolution can not be determined!");
			}

			return result;
		}

		/// <summary>
		/// Sets the operating system's timer resolution to its highest value.
		/// </summary>
		/// <returns>The current Max clock resolution, in 10,000ths of a second. To get the returned value in milliseconds, divide by 10,000.0. To get it in physical time, divide val by 142,5759547.</returns>
		public static ulong SetMaxTimerResolution()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				throw new PlatformNotSupportedException("The function SetMaxTimerResolution is not available on this platform: " + RuntimeInformation.OSDescription);
			}

			// Get the clock resolution.
			var queryTimerResolution = QueryTimerResolution();

			// If it is already set to the Max resolution or higher, leave it alone.
			if (queryTimerResolution.Current <= queryTimerResolution.Max)
			{
				// When nothing is changed the current value is returned and no set call is made.
				return queryTimerResolution.Current;
			}

			// Otherwise, set the clock resolution to the maximum. Return the current value.
			return SetTimerResolution(queryTimerResolution.Max);
		}

		public static ulong SetTimerResolution(uint ticks)
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				throw new PlatformNotSupportedException("The function SetTimerResolution is not available on this platform: " + RuntimeInformation.OSDescription);
			}

			// Set the clock resolution. Return the current value.
			uint current = 0;

			// The third argument receives the resolution that is in effect after the call; it is
			// returned even if the call failed.
			if (NtSetTimerResolution(ticks, true, ref current) != 0)
			{
				WriteError("Timer resolution can not be set!");
			}

			return current;
		}

		/// <summary>
		/// Logs only when the last Win32 error is nonzero, so a failed call that leaves no error
		/// code is not logged.
		/// </summary>
		private static void WriteError(string callerMessage)
		{
			int error = Marshal.GetLastWin32Error();

			if (error != 0)
			{
				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(new Win32Exception(error), callerMessage);
			}
		}
	}
}
