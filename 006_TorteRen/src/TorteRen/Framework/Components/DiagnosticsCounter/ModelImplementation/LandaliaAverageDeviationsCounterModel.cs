/*
 * Maintains statistics over a sliding time window of long samples and exposes them as the Value
 * and StartTime nodes of an average deviation counter. NextValue feeds a subject. Start builds a
 * StatisticSlidingSample pipeline over it from the window length in milliseconds, the histogram
 * range and the bin count, running on the thread pool and storing each result in lastValue.
 * GetValue turns the latest snapshot into a DeviationDataType and blanks it when no sample arrived
 * within the last window. SetValue persists each accepted change to WindowSize, HistogramRange or
 * HistogramBinNumber and rebuilds the pipeline, while an activation change persists Enabled and
 * rebuilds or stops it.
 */
using TorteRen.Core.Time;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.Diagnostic.Json;
using Landalia.Reactive.Statistics;
using Landalia.UaLandaliaManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NormeTra.UaBase;
using Range = NormeTra.UaBase.Range;

namespace TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation
{
    public class LandaliaAverageDeviationsCounterModel : AverageDeviationsCounterModel, IDeviationCounter
    {
        private readonly IClock clock;

        private readonly SourceProfile profile;

        private readonly IDiagnosticCounterPersistence repositoryPersistence;

        /// <summary>
        /// Receives every accepted sample; it is kept across restarts, and only the subscription on
        /// it is replaced.
        /// </summary>
        private readonly Subject<long> source = new Subject<long>();

        /// <summary>
        /// Latest windowed statistics, written on a thread-pool thread and read in GetValue; Start
        /// does not clear it.
        /// </summary>
        private StatisticsData<long, double> lastValue;

        /// <summary>
        /// Time of the latest accepted sample; drives the outdated check in GetValue.
        /// </summary>
        private DateTime sourceTimestamp;

        /// <summary>
        /// Current pipeline; Disposable.Empty lets the first Start dispose it unconditionally.
        /// </summary>
        private IDisposable subscribe = Disposable.Empty;

        public EUInformation Unit { get; set; } = EngineeringUnits.Microsecond;

        public LandaliaAverageDeviationsCounterModel(CounterParameter parameter, SourceProfile profile, IDiagnosticCounterPersistence repositoryPersistence, IClock clock) : base(clock)
        {
            // parameter is checked first because every setting below is read from it.
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            this.profile = profile ?? throw new ArgumentNullException(nameof(profile));
            this.repositoryPersistence = repositoryPersistence ?? throw new ArgumentNullException(nameof(repositoryPersistence));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));

            Name = parameter.Name ?? throw new ArgumentNullException(nameof(Name));
            SourceName = parameter.SourceName ?? throw new ArgumentNullException(nameof(SourceName));
            Enabled = parameter.Enabled;
            HistogramRange = new Range
            {
                Low = parameter.HistogramRange.Min,
                High = parameter.HistogramRange.Max,
            };
            HistogramBinNumber = parameter.BinCount;
            // Start treats WindowSize as milliseconds when it converts it to a TimeSpan.
            WindowSize = parameter.WindowSize;
        }

        public void NextValue(long value)
        {
            // While inactive, samples are dropped and the timestamp is not updated.
            if (IsActive)
            {
                source.OnNext(value);
                sourceTimestamp = clock.UtcNow;
            }
        }

        public void Start()
        {
            // Dispose comes before the active check, so deactivation stops the old pipeline and at
            // most one subscription writes lastValue.
            subscribe.Dispose();
            if (!IsActive)
            {
                return;
            }

            // Windowing and its callback run on the thread pool, so lastValue is updated off the
            // caller's thread.
            IScheduler scheduler = ThreadPoolScheduler.Instance;
            // For example, a WindowSize of 5000 gives a five-second window.
            var window = TimeSpan.FromMilliseconds(WindowSize);
            subscribe = source.AsObservable().StatisticSlidingSample
                (
                    window,
                    new Landalia.Reactive.LinqStatistics.Range<double>(HistogramRange.Low, HistogramRange.High),
                    HistogramBinNumber,
                    scheduler,
                    clock
                )
                .Do(data =>
                {
                    lastValue = data;
                })
                .Subscribe();
        }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // The shared field is read once so all branches use one snapshot.
            StatisticsData<long, double> data = lastValue;
            uint statusCode = IsActive ? 0 : StatusCodes.UncertainLastUsableValue;
            switch (mapping.BrowsePath[0].Name)
            {
                case "Value":
                    {
                        if (data == null || data.Count == 0)
                        {
                            // With no statistics, or with zero samples, the node reports
                            // BadNoDataAvailable with no timestamp.
                            return new DataValue(StatusCodes.BadNoDataAvailable);
                        }
                        // The snapshot is outdated when the last sample is older than one window:
                        // with WindowSize 1000 and a last sample 1500 ms ago, bin counts are
                        // zeroed and only Histogram and MeasurementTime are filled.
                        bool outdated = (clock.UtcNow - sourceTimestamp).TotalMilliseconds > WindowSize;
                        IEnumerable<HistogramBinDataTyp> bins = data.Histogram.Select((bin) => new HistogramBinDataTyp()
                        {
                            Count = outdated ? 0 : bin.Count,
                            Interval = new Range() { High = bin.Range.Max, Low = bin.Range.Min },
                            RepresentativeValue = bin.RepresentativeValue,
                        });
                        // MeasurementTime is the window length in microseconds, not the span of
                        // the samples: WindowSize 1000 gives 1 000 000.
                        var deviation = outdated ?
                            new DeviationDataType()
                            {
                                Histogram = new HistogramBinDataTypCollection(bins),
                                MeasurementTime = (long)Math.Round(WindowSize * 1000.0d),
                            }
                        :
                            new DeviationDataType()
                            {
                                Count = data.Count,
                                Min = data.Min,
                                Max = data.Max,
                                Mean = data.Mean,
                                Variance = data.Variance,
                                StdDeviation = data.StandardDeviation,
                                Histogram = new HistogramBinDataTypCollection(bins),
                                MeasurementTime = (long)Math.Round(WindowSize * 1000.0d),
                            };
                        if (mapping.BrowsePath.Length == 1)
                        {
                            return new DataValue(new Variant(deviation), sourceTimestamp) { StatusCode = statusCode };
                        }
                        // In the outdated case, any field selected here is whatever the unset
                        // property of the new DeviationDataType holds.
                        switch (mapping.BrowsePath[1].Name)
                        {
                            case "Count":
                                return new DataValue(deviation.Count, sourceTimestamp) { StatusCode = statusCode };
                            case "Min":
                                return new DataValue(deviation.Min, sourceTimestamp) { StatusCode = statusCode };
                            case "Max":
                                return new DataValue(deviation.Max, sourceTimestamp) { StatusCode = statusCode };
                            case "Mean":
                                return new DataValue(deviation.Mean, sourceTimestamp) { StatusCode = statusCode };
                            case "StdDeviation":
                                return new DataValue(deviation.StdDeviation, sourceTimestamp) { StatusCode = statusCode };
                            case "Variance":
                                return new DataValue(deviation.Variance, sourceTimestamp) { StatusCode = statusCode };
                            case "MeasurementTime":
                                return new DataValue(deviation.MeasurementTime, sourceTimestamp) { StatusCode = statusCode };
                            case "Histogram":
                                return new DataValue(new Variant(deviation.Histogram), sourceTimestamp) { StatusCode = statusCode };
                            case "EngineeringUnits":
                                return new DataValue(new Variant(Unit), sourceTimestamp) { StatusCode = statusCode };
                        }
                        // An unknown child name falls through to the base implementation.
                        break;
                    }
                case "StartTime":
                    {
                        if (data != null)
                        {
                            // StartTime comes from the snapshot's StartOfSample.
                            return new DataValue(new Variant(data.StartOfSample.DateTime), sourceTimestamp) { StatusCode = statusCode };
                        }
                        return new DataValue(StatusCodes.BadWaitingForInitialData);
                    }
            }
            return base.GetValue(context, mapping);
        }

        public override bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            switch (mapping.BrowsePath[0].Name)
            {
                case "WindowSize":
                    {
                        // 1000.0 is the default passed to value.GetValue. A new size is accepted
                        // only if it differs by more than 1 ms and is at least 1000 ms: from 2000,
                        // both 2000.5 and 500 are ignored, while 3000 is stored, persisted and
                        // applied by Start.
                        double newWindowSize = value.GetValue((double)1000.0);
                        if (Math.Abs(WindowSize - newWindowSize) > 1.0 && newWindowSize >= 1000.0)
                        {
                            WindowSize = newWindowSize;
                            repositoryPersistence.UpdateCounter(profile, Name, newWindowSize);
                            Start();
                        }
                        // A rejected size still returns true, so the write reports success while
                        // WindowSize stays unchanged.
                        return true;
                    }
                case "HistogramRange":
                    {
                        // The range counts as changed when the returned object is not the current
                        // one; it is then stored, persisted and the pipeline rebuilt.
                        Range histogram = value.GetValue(HistogramRange);
                        if (!ReferenceEquals(histogram, HistogramRange))
                        {
                            HistogramRange = histogram;
                            repositoryPersistence.UpdateCounter(profile, Name, histogram);
                            Start();
                        }
                        return true;
                    }
                case "HistogramBinNumber":
                    {
                        byte bins = value.GetValue(HistogramBinNumber);
                        // An equal bin count skips persistence and restart.
                        if (bins != HistogramBinNumber)
                        {
                            HistogramBinNumber = bins;
                            repositoryPersistence.UpdateCounter(profile, Name, bins);
                            Start();
                        }
                        return true;
                    }
            }
            return base.SetValue(context, mapping, value);
        }

        protected override void OnIsActiveStateChanged()
        {
            // Persist Enabled, then Start rebuilds the pipeline or, if inactive, only disposes it.
            base.OnIsActiveStateChanged();

            repositoryPersistence.UpdateCounter(profile, Name, Enabled);
            Start();
        }
    }
}
