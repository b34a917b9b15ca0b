/*
 * Exposes running statistics over a stream of long samples as the Value and StartTime nodes of an
 * aggregation deviation counter. Callers push samples with NextValue into a subject. Start
 * rebuilds a Statistics pipeline over that subject from the configured histogram range and bin
 * count, and keeps the latest result in lastValue. GetValue reads that snapshot and maps it, by
 * browse path, to a DeviationDataType or one of its fields. A new histogram range or bin count
 * from SetValue, an active-state change, or Reset each call Start again, which discards the
 * previous pipeline. Samples pushed while no pipeline is subscribed are not aggregated.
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
using NormeTra.UaServer;
using Range = NormeTra.UaBase.Range;

namespace TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation
{
    public class LandaliaAggregationDeviationsCounterModel : AggregationDeviationsCounterModel, IAggregationDeviationsCounterMethods, IDeviationCounter
    {
        private readonly IClock clock;

        private readonly SourceProfile profile;

        private readonly IDiagnosticCounterPersistence repositoryPersistence;

        /// <summary>
        /// Receives every accepted sample from NextValue; it lives across restarts, so Start can
        /// resubscribe without callers changing anything.
        /// </summary>
        private readonly Subject<long> source = new Subject<long>();

        /// <summary>
        /// Latest statistics emitted by the current pipeline, written from the scheduler's callback
        /// and never cleared, so after deactivation GetValue still serves the last result.
        /// </summary>
        private StatisticsData<long, double> lastValue;

        /// <summary>
        /// Time of the most recent accepted sample; used as the source timestamp of every value
        /// GetValue returns.
        /// </summary>
        private DateTime sourceTimestamp;

        /// <summary>
        /// Handle to the running pipeline; it starts as Disposable.Empty so the first Start can
        /// dispose it unconditionally.
        /// </summary>
        private IDisposable subscribe = Disposable.Empty;

        /// <summary>
        /// Returned as the EngineeringUnits child of Value; defaults to microseconds.
        /// </summary>
        public EUInformation Unit { get; set; } = EngineeringUnits.Microsecond;

        public LandaliaAggregationDeviationsCounterModel(CounterParameter parameter, SourceProfile profile, IDiagnosticCounterPersistence repositoryPersistence, IClock clock) : base(clock)
        {
            this.profile = profile ?? throw new ArgumentNullException(nameof(profile));
            this.repositoryPersistence = repositoryPersistence ?? throw new ArgumentNullException(nameof(repositoryPersistence));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));

            // Name and SourceName are required and a null in either throws; the histogram range is
            // copied from the parameter's Min/Max into a Range with Low/High.
            Name = parameter.Name ?? throw new ArgumentNullException(nameof(Name));
            SourceName = parameter.SourceName ?? throw new ArgumentNullException(nameof(SourceName));
            HistogramRange = new Range
            {
                Low = parameter.HistogramRange.Min,
                High = parameter.HistogramRange.Max,
            };
            HistogramBinNumber = parameter.BinCount;
            Enabled = parameter.Enabled;
        }

        /// <summary>
        /// Restarts the pipeline through Start and returns 0, the Good status code; the model
        /// argument is not used.
        /// </summary>
        public StatusCode Reset(RequestContext context, AggregationDeviationsCounterModel model)
        {
            Start();
            return 0;
        }

        public void NextValue(long value)
        {
            // Samples arriving while inactive are dropped and do not move the timestamp.
            if (!IsActive)
            {
                return;
            }

            source.OnNext(value);
            sourceTimestamp = clock.UtcNow;
        }

        public void Start()
        {
            // The old pipeline is disposed first so that at most one subscription writes
            // lastValue, also when the counter has just become inactive.
            subscribe.Dispose();
            if (!IsActive)
            {
                return;
            }

            // The pipeline captures the current HistogramRange and HistogramBinNumber, so a change
            // to either takes effect only through this call.
            subscribe = source.AsObservable().Statistics(new Landalia.Reactive.LinqStatistics.Range<double>(HistogramRange.Low, HistogramRange.High), HistogramBinNumber, Scheduler.Default, clock).Do(data =>
            {
                lastValue = data;
            })
            .Subscribe();
        }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // The field is copied once so every branch below reads the same snapshot, even if the
            // pipeline replaces it meanwhile.
            StatisticsData<long, double> data = lastValue;
            // An inactive counter still returns its last statistics, but flagged
            // UncertainLastUsableValue.
            uint statusCode = IsActive ? 0 : StatusCodes.UncertainLastUsableValue;
            switch (mapping.BrowsePath[0].Name)
            {
                case "Value":
                    {
                        // No result yet, or a result with zero samples, is reported as
                        // BadWaitingForInitialData without a timestamp.
                        if (data == null || data.Count == 0)
                        {
                            return new DataValue(StatusCodes.BadWaitingForInitialData);
                        }
                        IEnumerable<HistogramBinDataTyp> bins = data.Histogram?.Select((bin) => new HistogramBinDataTyp()
                        {
                            Count = bin.Count,
                            Interval = new Range() { High = bin.Range.Max, Low = bin.Range.Min },
                            RepresentativeValue = bin.RepresentativeValue,
                        });
                        // MeasurementTime is the sample span in microseconds: a span of 2.5 ms
                        // gives round(2.5 × 1000) = 2500.
                        var deviation = new DeviationDataType()
                        {
                            Count = data.Count,
                            Min = data.Min,
                            Max = data.Max,
                            Mean = data.Mean,
                            Variance = data.Variance,
                            StdDeviation = data.StandardDeviation,
                            Histogram = new HistogramBinDataTypCollection(bins),
                            MeasurementTime = (long)Math.Round((data.EndOfSample - data.StartOfSample).TotalMilliseconds * 1000.0d),
                        };
                        // A one-element path asks for the whole structure; a longer path selects
                        // one field by its second element.
                        if (mapping.BrowsePath.Length == 1)
                        {
                            return new DataValue(new Variant(deviation), sourceTimestamp) { StatusCode = statusCode };
                        }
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
                            // StartTime comes from the current statistics snapshot, not from a
                            // field of this model.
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
                case "HistogramRange":
                    {
                        // The range counts as changed when the returned object is not the current
                        // one; it is then stored, persisted under this counter's profile and name,
                        // and the pipeline rebuilt.
                        Range histogram = value.GetValue(HistogramRange);
                        if (!ReferenceEquals(histogram, HistogramRange))
                        {
                            HistogramRange = histogram;
                            repositoryPersistence.UpdateCounter(profile, Name, histogram);
                            Start();
                        }
                        // true is returned whether or not anything changed, so the write is
                        // accepted either way.
                        return true;
                    }
                case "HistogramBinNumber":
                    {
                        // Same pattern for the bin count: an equal value skips persistence and
                        // restart.
                        byte bins = value.GetValue(HistogramBinNumber);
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
            // Persist the Enabled flag, then Start either rebuilds the pipeline or, if now
            // inactive, only disposes it.
            base.OnIsActiveStateChanged();

            repositoryPersistence.UpdateCounter(profile, Name, Enabled);
            Start();
        }
    }
}
