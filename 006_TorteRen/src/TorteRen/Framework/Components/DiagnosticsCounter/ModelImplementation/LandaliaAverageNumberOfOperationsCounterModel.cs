using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TorteRen.Core.Time;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.Diagnostic.Json;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation
{
    /// <summary>
    /// Landalia average number of operations counter model.
    /// </summary>
    public class LandaliaAverageNumberOfOperationsCounterModel : AverageNumberOfOperationsCounterModel,
        INumberOfOperationsCounter
    {
        /// <summary>
        /// Instance of the clock service.
        /// </summary>
        private readonly IClock clock;

        /// <summary>
        /// Information about the source profile.
        /// </summary>
        private readonly SourceProfile profile;

        /// <summary>
        /// Instance of the repository service.
        /// </summary>
        private readonly IDiagnosticCounterPersistence repositoryPersistence;

        /// <summary>
        /// Observable source of the landalia average number of operations counter model.
        /// </summary>
        private readonly Subject<Tuple<int, bool>> source = new Subject<Tuple<int, bool>>();

        /// <summary>
        /// Latest sampled counter data.
        /// </summary>
        private CounterData lastValue;

        /// <summary>
        /// Subscription to the Observable source of the landalia average number
        /// of operations counter model.
        /// </summary>
        private IDisposable subscribe = Disposable.Empty;

        /// <summary>
        /// Represents the time when the last Increment/IncrementError counter
        /// device was executed.
        /// </summary>
        private DateTime sourceTimestamp;


        /// <summary>
        /// Constructor of the <see cref="LandaliaAverageNumberOfOperationsCounterModel"/> class.
        /// </summary>
        /// <param name="parameter">Counter parameter.</param>
        /// <param name="profile">Source profile information.</param>
        /// <param name="repositoryPersistence">Instance of the repository persistence.</param>
        /// <param name="clock">Instance of the clock service.</param>
        public LandaliaAverageNumberOfOperationsCounterModel(CounterParameter parameter, SourceProfile profile,
            IDiagnosticCounterPersistence repositoryPersistence, IClock clock)
            : base(clock)
        {
            // The parameter is only read here, so it is checked first and never stored.
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            this.profile = profile ?? throw new ArgumentNullException(nameof(profile));
            this.repositoryPersistence = repositoryPersistence
                                         ?? throw new ArgumentNullException(nameof(repositoryPersistence));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));

            // Name and SourceName come from the parameter; a null in either fails construction
            // before any state is set from it.
            Name = parameter.Name ?? throw new ArgumentNullException(nameof(Name));
            SourceName = parameter.SourceName ?? throw new ArgumentNullException(nameof(SourceName));
            Enabled = parameter.Enabled;
            WindowSize = parameter.WindowSize;
        }


        /// <summary>
        /// Increments the operation counter.
        /// </summary>
        public void Increment()
        {
            if (!IsActive)
            {
                return;
            }

            // Each call becomes one (amount, isError) pair; the pipeline built in Start folds
            // these into per-window totals.
            source.OnNext(Tuple.Create(1, false));
            // The timestamp is taken after pushing, so GetValue uses it both as the source time
            // and to decide whether the last totals are stale.
            sourceTimestamp = clock.UtcNow;
        }

        /// <summary>
        /// Increments the operation counter for each error operation.
        /// </summary>
        public void IncrementError()
        {
            if (!IsActive)
            {
                return;
            }

            source.OnNext(Tuple.Create(1, true));
            sourceTimestamp = clock.UtcNow;
        }

        /// <summary>
        /// Increments the operation counter by an arbitrary value.
        /// </summary>
        /// <param name="increment">Value to be incremented.</param>
        public void Increment(int increment)
        {
            if (!IsActive)
            {
                return;
            }

            // The amount is not checked, so a negative value lowers the window total.
            source.OnNext(Tuple.Create(increment, false));
            sourceTimestamp = clock.UtcNow;
        }

        /// <summary>
        /// Increments the operation counter by an arbitrary error value.
        /// </summary>
        /// <param name="increment">Value to be incremented.</param>
        public void IncrementError(int increment)
        {
            if (!IsActive)
            {
                return;
            }

            source.OnNext(Tuple.Create(increment, true));
            sourceTimestamp = clock.UtcNow;
        }

        /// <summary>
        /// Starts the calculation of the average number of incremented operations
        /// over a period.
        /// </summary>
        public void Start()
        {
            // The previous subscription is dropped first so a restart after a window change or a
            // state change never leaves two pipelines writing lastValue.
            subscribe.Dispose();

            if (!IsActive)
            {
                return;
            }

            var scheduler = ThreadPoolScheduler.Instance;
            // WindowSize is in milliseconds; a value of 5000 gives a five second window.
            var window = TimeSpan.FromMilliseconds(WindowSize);

            // Each window starts a fresh total stamped with the current time, and Sample picks the
            // latest running total once per window; with no increments in a window, Sample emits
            // nothing and lastValue keeps the older totals.
            subscribe = source
                .AsObservable()
                .Window(window, scheduler)
                .SelectMany(wx => wx.Scan(new CounterData(clock.UtcNow), (data, next)
                    => new CounterData(data, next.Item1, next.Item2)))
                .Sample(window, scheduler)
                .Do(data => { lastValue = data; })
                .Subscribe();
        }


        /// <inheritdoc />
        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            var value = lastValue;
            // A zero status means Good; an inactive counter still returns its last totals but
            // marks them as uncertain.
            var outdatedStatus = (uint) (IsActive ? 0U : StatusCodes.UncertainLastUsableValue);

            switch (mapping.BrowsePath[0].Name)
            {
                case "Value":
                    // If no increment arrived within one window length, the totals are reported as
                    // zero instead of keeping an old window alive.
                    var outdated = (clock.UtcNow - sourceTimestamp).TotalMilliseconds > WindowSize;
                    var result = new NumberOfOperationsDataType
                    {
                        Count = !outdated ? value.Count : 0,
                        Error = !outdated ? value.Error : 0,
                        MeasurementTime = (long) Math.Round(WindowSize * 1000)
                    };

                    if (mapping.BrowsePath.Length == 1)
                    {
                        return new DataValue(new Variant(result), sourceTimestamp) {StatusCode = outdatedStatus};
                    }

                    switch (mapping.BrowsePath[1].Name)
                    {
                        case "Count":
                            return new DataValue(result.Count, sourceTimestamp) {StatusCode = outdatedStatus};
                        case "Error":
                            return new DataValue(result.Error, sourceTimestamp) {StatusCode = outdatedStatus};
                        case "MeasurementTime":
                            return new DataValue(result.MeasurementTime, sourceTimestamp) {StatusCode = outdatedStatus};
                        // Rates are scaled to one second, for example 30 operations in a 5000 ms
                        // window gives 6 per second.
                        case "CountPerSecond":
                            return new DataValue(result.Count * 1000D / WindowSize, sourceTimestamp)
                                {StatusCode = outdatedStatus};
                        case "ErrorPerSecond":
                            return new DataValue(result.Error * 1000D / WindowSize, sourceTimestamp)
                                {StatusCode = outdatedStatus};
                    }

                    break;
                case "StartTime":
                    // A default CounterData has StartOfSample equal to MinValue, which means no
                    // window has been sampled yet.
                    if (value.StartOfSample != DateTime.MinValue)
                    {
                        return new DataValue(value.StartOfSample, sourceTimestamp) {StatusCode = outdatedStatus};
                    }

                    // Before the first sample there is no start time to report, so a bad status is
                    // returned without a value.
                    return new DataValue(new StatusCode(StatusCodes.BadNoCommunication));
            }

            return base.GetValue(context, mapping);
        }

        /// <inheritdoc />
        public override bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            if (mapping.BrowsePath[0].Name == "WindowSize")
            {
                // A missing or unconvertible value falls back to 1000 ms.
                var newValue = value.GetValue(1000D);
                // Windows below one second are ignored, and changes of at most one millisecond are
                // treated as no change, so the pipeline is not restarted needlessly; the write
                // still reports success.
                if (Math.Abs(WindowSize - newValue) > 1 && newValue >= 1000D)
                {
                    WindowSize = newValue;
                    // The new window is saved before restarting so it survives a server restart.
                    repositoryPersistence.UpdateCounter(profile, Name, newValue);
                    Start();
                }

                return true;
            }

            return base.SetValue(context, mapping, value);
        }


        /// <inheritdoc />
        protected override void OnIsActiveStateChanged()
        {
            base.OnIsActiveStateChanged();
            // The persisted flag is Enabled, not IsActive, so a parent being disabled does not
            // overwrite the counter's own setting.
            repositoryPersistence.UpdateCounter(profile, Name, Enabled);
            Start();
        }


        /// <summary>
        /// Immutable running total for one window; each increment produces a new copy carrying over
        /// the start time.
        /// </summary>
        private readonly struct CounterData
        {
            public CounterData(DateTime startOfSample)
            {
                Count = 0;
                Error = 0;
                StartOfSample = startOfSample;
            }

            public CounterData(CounterData data, int addCount, bool isError)
            {
                Count = data.Count + addCount;
                // Error amounts are counted in both Count and Error, so Error never exceeds Count
                // for positive increments.
                Error = isError
                    ? data.Error + addCount
                    : data.Error;
                StartOfSample = data.StartOfSample;
            }


            /// <summary>
            /// Number of device operations.  
            /// </summary>
            public int Count { get; }

            /// <summary>
            /// Number of operations performed with an error status.
            /// </summary>
            public int Error { get; }

            /// <summary>
            /// Represents the start time of the calculation of the average number
            /// of incremented operations over a period.
            /// </summary>
            public DateTime StartOfSample { get; }
        }
    }
}
