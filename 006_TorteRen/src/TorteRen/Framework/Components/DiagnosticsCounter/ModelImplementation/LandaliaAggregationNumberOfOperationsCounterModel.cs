/*
 * Counts operations and failed operations for a counter node, and GetValue exposes them by browse
 * path together with the elapsed measurement time and per-second rates. The Increment and
 * IncrementError methods update two long counters with Interlocked, so concurrent callers do not
 * lose updates, and stamp the time of the latest update. Start zeroes both counters and sets
 * StartTime. It runs from Reset and on every active-state change, which also persists the Enabled
 * flag.
 */
using TorteRen.Core.Time;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.Diagnostic.Json;
using Landalia.UaLandaliaManagement;
using System;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation
{
    public class LandaliaAggregationNumberOfOperationsCounterModel : AggregationNumberOfOperationsCounterModel, IAggregationNumberOfOperationsCounterMethods, INumberOfOperationsCounter
    {
        private readonly IClock clock;

        private readonly SourceProfile profile;

        private readonly IDiagnosticCounterPersistence repositoryPersistence;
        /// <summary>
        /// Total operations, including failed ones; error counts the failed subset.
        /// </summary>
        private long count;

        private long error;

        /// <summary>
        /// Time of the latest increment; it ends the measurement interval and timestamps the
        /// returned values.
        /// </summary>
        private DateTime sourceTimestamp;

        /// <summary>
        /// Interval from StartTime to the latest increment in milliseconds, recomputed only while
        /// active, so an inactive counter reuses the last computed value.
        /// </summary>
        private double totalMilliseconds;

        public LandaliaAggregationNumberOfOperationsCounterModel(CounterParameter parameter, SourceProfile profile, IDiagnosticCounterPersistence repositoryPersistence, IClock clock) : base(clock)
        {
            this.profile = profile ?? throw new ArgumentNullException(nameof(profile));
            this.repositoryPersistence = repositoryPersistence ?? throw new ArgumentNullException(nameof(repositoryPersistence));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));

            Name = parameter.Name ?? throw new ArgumentNullException(nameof(Name));
            SourceName = parameter.SourceName ?? throw new ArgumentNullException(nameof(SourceName));
            Enabled = parameter.Enabled;
        }

        /// <summary>
        /// Restarts counting via Start and returns 0 (Good); the model argument is not used.
        /// </summary>
        public StatusCode Reset(RequestContext context, AggregationNumberOfOperationsCounterModel model)
        {
            Start();
            return 0;
        }

        public void Increment()
        {
            if (IsActive)
            {
                Interlocked.Increment(ref count);
                sourceTimestamp = clock.UtcNow;
            }
        }

        /// <summary>
        /// A failure is added to both counters, so Count includes errors.
        /// </summary>
        public void IncrementError()
        {
            if (IsActive)
            {
                Interlocked.Increment(ref count);
                Interlocked.Increment(ref error);
                sourceTimestamp = clock.UtcNow;
            }
        }

        /// <summary>
        /// The amount is added as given, with no range check.
        /// </summary>
        public void Increment(int increment)
        {
            if (IsActive)
            {
                Interlocked.Add(ref count, increment);
                sourceTimestamp = clock.UtcNow;
            }
        }

        public void IncrementError(int increment)
        {
            if (IsActive)
            {
                Interlocked.Add(ref count, increment);
                Interlocked.Add(ref error, increment);
                sourceTimestamp = clock.UtcNow;
            }
        }

        public void Start()
        {
            // When inactive the counters are kept, so GetValue can still report the last totals.
            if (!IsActive)
            {
                return;
            }

            // Both counters go to zero and StartTime moves to now, so the interval restarts from
            // this call.
            Interlocked.Exchange(ref error, 0);
            Interlocked.Exchange(ref count, 0);
            StartTime = clock.UtcNow;
        }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            switch (mapping.BrowsePath[0].Name)
            {
                case "Value":
                    {
                        uint code = 0;
                        if (IsActive)
                        {
                            // The interval ends at the latest increment, not at the read time:
                            // StartTime 10:00:00 and a last increment at 10:00:02 give 2000 ms, so
                            // MeasurementTime is 2 000 000 µs.
                            totalMilliseconds = sourceTimestamp.Subtract(StartTime).TotalMilliseconds;
                        }
                        else
                        {
                            code = StatusCodes.UncertainLastUsableValue;
                        }
                        var deviation = new NumberOfOperationsDataType()
                        {
                            Count = Interlocked.Read(ref count),
                            Error = Interlocked.Read(ref error),
                            MeasurementTime = (long)Math.Round(totalMilliseconds * 1000.0d),
                        };
                        if (mapping.BrowsePath.Length == 1)
                        {
                            return new DataValue(new Variant(deviation), sourceTimestamp) { StatusCode = code };
                        }
                        switch (mapping.BrowsePath[1].Name)
                        {
                            case "Count":
                                return new DataValue(deviation.Count, sourceTimestamp) { StatusCode = code };
                            case "Error":
                                return new DataValue(deviation.Error, sourceTimestamp) { StatusCode = code };
                            case "MeasurementTime":
                                return new DataValue(deviation.MeasurementTime, sourceTimestamp) { StatusCode = code };
                            case "CountPerSecond":
                                // Rates divide by the interval: 50 operations in 2000 ms give 50 ×
                                // 1000 / 2000 = 25 per second; with a zero interval the double
                                // division yields infinity or NaN.
                                return new DataValue(deviation.Count * 1000.0d / totalMilliseconds, sourceTimestamp) { StatusCode = code };
                            case "ErrorPerSecond":
                                return new DataValue(deviation.Error * 1000.0d / totalMilliseconds, sourceTimestamp) { StatusCode = code };
                        }
                        // An unknown child name falls through to the base implementation.
                        break;
                    }
                case "StartTime":
                    {
                        // A StartTime still at DateTime.MinValue is treated as not started and
                        // reported as BadWaitingForInitialData.
                        if (StartTime != DateTime.MinValue)
                        {
                            uint code = IsActive ? 0 : StatusCodes.UncertainLastUsableValue;
                            return new DataValue(StartTime, sourceTimestamp) { StatusCode = code };
                        }
                        return new DataValue(StatusCodes.BadWaitingForInitialData);
                    }
            }
            return base.GetValue(context, mapping);
        }

        protected override void OnIsActiveStateChanged()
        {
            // Persist the new Enabled flag, then Start resets the counters if the counter is now
            // active.
            base.OnIsActiveStateChanged();

            repositoryPersistence.UpdateCounter(profile, Name, Enabled);
            Start();
        }
    }
}
