namespace TorteRen.Core.Time
{
    /// <summary>
    /// A clock based on <see href="https://docs.microsoft.com/de-de/windows/desktop/api/timeapi/">Windows WinMM Timer API</see>.
    /// Running at 1 Millisecond Resolution provides timer precision in the range 0 - 1000000
    /// Use QueryTimerResolution() to check timer precision.
    /// </summary>
    public interface ITimeCorrection
	{
		/// <summary>
		/// Usign the <see href="https://docs.microsoft.com/en-us/windows/desktop/api/timeapi/nf-timeapi-timegettime">WinMM.dll timeGetTime()</see>.
		/// Timer Resolution is returned in ResolutionInfo.
		/// </summary>
		/// <returns><see cref="ResolutionInfo"/></returns>
        ResolutionInfo QueryTimerResolution();

		/// <summary>
		/// Using <see href="https://docs.microsoft.com/de-de/windows/desktop/api/timeapi/nf-timeapi-timebeginperiod">WinMM.dll::TimerBeginPeriod()</see>.
		/// to set the timer resolution to maximum.
		/// </summary>
		/// <returns>The new, maximum timer resolution.</returns>
		ulong SetMaxTimerResolution();

		/// <summary>
		/// The unit of offset is set by the implementation, not by this contract.
		/// </summary>
		void SetTimeOffset(double offset);

		/// <summary>
		/// Using <see href="https://docs.microsoft.com/de-de/windows/desktop/api/timeapi/nf-timeapi-timebeginperiod">WinMM.dll::TimerBeginPeriod()</see>.
		/// to set the timer resolution to parameter.
		/// </summary>
		/// <returns>The new timer resolution.</returns>
		ulong SetTimerResolution(uint ticks);
	}

	/// <summary>
	/// Value type, so a returned ResolutionInfo is a copy; changing its fields does not change the
	/// timer.
	/// </summary>
	public struct ResolutionInfo
	{
		// The current timer resolution of the OS.
		public uint Current;
		// The biggest supported timer resolution.
		public uint Max;
		// The smallest_supported timer resolution.
		public uint Min;
	};
}
