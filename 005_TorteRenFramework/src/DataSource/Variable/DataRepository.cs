/*
 * Reference-counted lifetime for a source's inner repository: the first AddReference runs
 * InitializeRepository, and when ReleaseReference brings the count to zero, a one-shot timer
 * releases it after ReleaseDueTime unless a new reference arrives first. Server shutdown releases
 * at once, regardless of the count. Every state change happens under repositoryLock, so
 * references, shutdown and the timer callback never interleave.
 */
using System;
using TorteRen.Core;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.DataSource.Variable
{
	public abstract class DataRepository<TProfile> : IDataRepository<TProfile> where TProfile : VariableSourceProfile
	{
		// This field is used for tracking.
		protected readonly Guid Instance = Guid.NewGuid();
		protected readonly TProfile Profile;
		/// <summary>
		/// Delay in milliseconds before an unreferenced repository is released; 1000000 is about
		/// 16.7 minutes.
		/// </summary>
		protected int ReleaseDueTime = 1000000;

		private readonly object repositoryLock = new object();
		private int refCount;
		private System.Threading.Timer timer;

		protected DataRepository(TProfile profile, IServerShutDownNotifier shutDownNotifier, IReconfigNotifier reconfigNotifier, IClock clock)
		{
			Clock = clock;
			Profile = profile ?? throw new ArgumentNullException(nameof(profile));

			shutDownNotifier.ServerShuttingDown += OnServerShuttingDown;
			reconfigNotifier.ReconfigStart += ReconfigStartEventReceived;
			reconfigNotifier.ReconfigEnd += ReconfigEndEventReceived;
		}
		
		public void AddReference()
		{
			lock (repositoryLock)
			{
				var stopwatch = Clock.StartNewStopwatch();

				// A new reference cancels any pending delayed release, so the repository stays
				// initialized.
				timer?.Dispose();
				timer = null;

				// Initializes only if the count was 0 before this call and nothing is initialized;
				// count 0 with a pending timer just keeps the existing repository.
				if (refCount++ != 0 || IsInitialized)
					return;

				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"=> The inner data repository of '{Profile.DisplayName}'-source will be initialized! {Instance}");
				InitializeRepository();
				IsInitialized = true;
				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"<= The inner data repository of '{Profile.DisplayName}'-source was initialized in {stopwatch.ElapsedMilliseconds}[ms]! {Instance}");
			}
		}
		public void ReleaseReference()
		{
			lock (repositoryLock)
			{
				// Reaching zero schedules the release instead of releasing immediately.
				if (--refCount <= 0 && IsInitialized)
					StartTimer(ReleaseDueTime);
			}
		}

		public IClock Clock { get; }
		protected bool IsInitialized { get; set; }
		protected virtual void ReconfigEndEventReceived(object sender, EventArgs e) { }
		protected virtual void ReconfigStartEventReceived(object sender, EventArgs e) { }

		protected abstract void InitializeRepository();
		protected abstract void ReleaseRepository();

		private void OnServerShuttingDown(object sender, EventArgs e)
		{
			Release();
		}
		/// <summary>
		/// Immediate release on shutdown; the count is reset so later references start from zero.
		/// </summary>
		private void Release()
		{
			lock (repositoryLock)
			{
				timer = null;
				if (!IsInitialized)
					return;

				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"=> The inner data repository  {Instance} of {Profile.Uri.Scheme}-source will be released!");
				refCount = 0;
				IsInitialized = false;
				ReleaseRepository();
				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"<= The inner data repository  {Instance} of {Profile.Uri.Scheme}-source is released!");
			}
		}

		private void StartTimer(int dueTime)
		{
			// timer running, wait for timer event(stopwatch.change is not threadsave!)
			if (timer != null)
				return;
			// This constructor passes the timer itself as the callback state, which TimerProc
			// disposes.
			timer = new System.Threading.Timer(TimerProc);
			// A period of 0 makes the timer fire only once.
			timer.Change(dueTime, 0);
		}
		private void TimerProc(object state)
		{
			lock (repositoryLock)
			{
				((System.Threading.Timer)state).Dispose();
				timer = null;

				// Skip if a reference arrived or shutdown already released before the timer fired.
				if (refCount > 0 || !IsInitialized)
					return;

				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"=> The inner data repository  {Instance} of {Profile.Uri.Scheme}-source will be released!");
				refCount = 0;
				IsInitialized = false;
				ReleaseRepository();
				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"<= The inner data repository  {Instance} of {Profile.Uri.Scheme}-source is released!");
			}
		}
	}
}
