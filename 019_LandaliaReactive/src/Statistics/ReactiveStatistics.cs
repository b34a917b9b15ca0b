/*
 * Extension operators that turn a stream of int, long, decimal, float or double values into
 * running summaries (count, min, max, sum, mean, M2 and a histogram) carried in StatisticsData.
 * Each element type gets the same four public pipelines: batches closed by time or size, a
 * per-window scan that builds a new result on every value, a per-window in-place scan sampled once
 * per window length, and one unbounded in-place scan over the whole stream. Batches go through the
 * list-based Calculate, which folds the values with CalculateInPlace and may then replace the
 * histogram. The windowed scan uses the value-by-value Calculate, and the other two call
 * CalculateInPlace on a mutable seed. Every pipeline ends in the Log operator, which gets the
 * optional logger and the scheduler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Landalia.Reactive.LinqStatistics;
using TorteRen.Core.Time;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Landalia.Reactive.Logger;

namespace Landalia.Reactive.Statistics
{
    /// <summary>
    /// Regions differ in numeric type: int and long do mean and M2 arithmetic in double, decimal
    /// keeps Mean in decimal and converts each M2 increment to double, float does the delta
    /// arithmetic in float.
    /// </summary>
    public static class ReactiveStatistics
    {
        #region int
        /// <summary>
        /// Buffer closes a batch after windowSize elapses or after 4096 values, whichever comes
        /// first, so a busy stream can yield several summaries per window, each covering only part
        /// of it.
        /// </summary>
        public static IObservable<StatisticsData<int, double>> StatisticSample(this IObservable<int> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            // Timestamp is called without a scheduler, so arrival times come from Rx's default
            // scheduler clock, not from the passed scheduler or IClock; under a test scheduler
            // StartOfSample and EndOfSample can come from different timelines.
            return source
                .Timestamp()
                .Buffer(windowSize, 4096, scheduler)
                .Select(list => Calculate(list, windowSize, clock))
                .Log(logger, $"statSample", LogLevel.Trace, scheduler: scheduler);
        }

        /// <summary>
        /// Window cuts consecutive, non-overlapping windows of windowSize. The seed is built inside
        /// the SelectMany lambda, so each window starts from zero with its own clock.UtcNow. Scan
        /// then emits a new summary for every value, so subscribers see a growing partial result,
        /// and a window that gets no values emits nothing.
        /// </summary>
        public static IObservable<StatisticsData<int, double>> StatisticScan(this IObservable<int> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            // The innerWin log wraps each window's scan at Debug level, while statScan at Trace
            // sees the merged output of all windows.
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => LoggingOperator.Log(
                    wx.Scan(new StatisticsData<int, double>(windowSize, clock.UtcNow), (data, next) =>
                        Calculate(data, next, clock)), logger, 
                    $"innerWin", LogLevel.Debug,
                        scheduler: scheduler))
                .Log(logger, $"statScan", LogLevel.Trace, scheduler: scheduler);
        }

        /// <summary>
        /// Within a window, CalculateInPlace mutates and returns one seed object, so every element
        /// that window emits is the same instance. Sample forwards only the latest element once per
        /// windowSize and emits nothing for a period with no new element. The object goes on
        /// changing while its window receives values; only the result of SwallowCopy reaches
        /// logging and subscribers. Sample's timer runs separately from Window's, so a sample can
        /// catch a window that is only partly filled.
        /// </summary>
        public static IObservable<StatisticsData<int, double>> StatisticSlidingSample(this IObservable<int> source, TimeSpan windowSize, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => wx
                    .Scan(new StatisticsData<int, double>(windowSize, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock)))
                .Sample(windowSize, scheduler)
                .Select(StatisticsData<int, double>.SwallowCopy)
                .Log(logger, $"statSlide", LogLevel.Trace, scheduler: scheduler);
        }

        /// <summary>
        /// Defer rebuilds the Scan for each subscription, together with its mutable seed and start
        /// time; without it, one seed would be shared by every subscriber and keep counting across
        /// resubscriptions. TimeSpan.MaxValue is passed as the window size because nothing is
        /// windowed here, and the scheduler only feeds Log.
        /// </summary>
        public static IObservable<StatisticsData<int, double>> Statistics(this IObservable<int> source, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return Observable.Defer(() => source
                .Scan(new StatisticsData<int, double>(TimeSpan.MaxValue, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock))
                .Select(StatisticsData<int, double>.SwallowCopy))
                .Log(logger, $"statistics", LogLevel.Trace, scheduler: scheduler);
        }

        /// <summary>
        /// Summarises one buffered batch: the values are folded into a fresh seed, and then the
        /// times and, for larger batches, the histogram are overwritten.
        /// </summary>
        private static StatisticsData<int, double> Calculate(ICollection<Timestamped<int>> list, TimeSpan windowSize, IClock clock)
        {
            // A batch can be empty when the buffer timer fires with no input; it yields a
            // Count-zero summary, and First below never sees an empty list.
            if (!list.Any())
            {
                return new StatisticsData<int, double>(windowSize, clock.UtcNow);
            }

            // The array is read twice, by the fold and by the histogram helpers.
            var machineData = list
                .Select(timestamped => timestamped.Value)
                .ToArray();

            // CalculateInPlace returns the instance it was given, so Aggregate mutates and passes
            // on a single object.
            var statistic = 
                machineData.Aggregate(new StatisticsData<int, double>(windowSize, clock.UtcNow),
                    (data, value) => CalculateInPlace(data, value, clock));
            // This replaces the start time with the first value's arrival time, and the next line
            // overwrites the EndOfSample the fold already set.
            statistic.StartOfSample = list.First().Timestamp;
            statistic.EndOfSample = clock.UtcNow;
            // For ten or fewer values the histogram stays as the fold built it. From eleven on, it
            // is replaced by one over the whole batch, with a bin count from BinCountSturges and
            // BinningMode.Unbounded, since this path has no expectedRange.
            if (machineData.Length > 10)
            {
                var binCount = EnumerableStats.BinCountSturges(machineData);
                statistic.Histogram = EnumerableStats.Histogram(machineData, binCount, BinningMode.Unbounded).ToList();
            }

            return statistic;
        }

        /// <summary>
        /// Builds a new summary from the previous one plus one value and leaves data unchanged, so
        /// earlier Scan emissions keep their values. Nothing copies a histogram into retVal.
        /// </summary>
        private static StatisticsData<int, double> Calculate(StatisticsData<int, double> data, int next, IClock clock)
        {
            var value = (double)next;
            // oldMean holds the difference between the new value and the previous mean. Example:
            // after 2 and 4 (Count 2, Mean 3, M2 2), adding 6 gives a delta of 3, Count 3, Mean 3
            // + 3/3 = 4 and M2 2 + 3 × (6 − 4) = 8, the sum of squared deviations of 2, 4 and 6.
            var oldMean = value - data.Mean;

            // data.Count < 1 marks the first value, where Min and Max hold nothing from real data
            // and are taken from next instead of compared.
            var retVal = new StatisticsData<int, double>(data.WindowSize, clock.UtcNow)
            {
                Count = data.Count + 1,
                Min = data.Count < 1 || next < data.Min ? next : data.Min,
                Max = data.Count < 1 || next > data.Max ? next : data.Max,
                Sum = data.Sum + next,

                StartOfSample = data.StartOfSample,
                EndOfSample = clock.UtcNow
            };
            // Mean is set after the initializer because it divides by the incremented
            // retVal.Count, which is at least one. M2 needs the new mean, so these two lines
            // cannot swap.
            retVal.Mean = data.Mean + oldMean / retVal.Count;
            retVal.M2 = data.M2 + oldMean * (value - retVal.Mean);
            return retVal;
        }

        /// <summary>
        /// Updates data in place and returns the same instance, so anything holding an earlier
        /// reference sees every later update.
        /// </summary>
        private static StatisticsData<int, double> CalculateInPlace(StatisticsData<int, double> data, int value, IClock clock)
        {
            data.EndOfSample = clock.UtcNow;

            // Count goes up first, so the check below sees the first value as Count 1, and the
            // mean update divides by the new count, never by zero.
            data.Count += 1;

            if (data.Count <= 1)
            {
                data.Min = value;
                data.Max = value;
            }
            else
            {
                if (value < data.Min)
                {
                    data.Min = value;
                }
                if (value > data.Max)
                {
                    data.Max = value;
                }
            }

            data.Sum += value;

            double doubleValue = value;
            // M2 multiplies the delta from the old mean by the distance to the new mean. Example:
            // values 1 then 3 give Mean 1, M2 0 after the first, then delta 2, Mean 2 and M2 0 + 2
            // × 1 = 2.
            double oldMean = doubleValue - data.Mean;
            data.Mean += oldMean / data.Count;
            data.M2 += oldMean * (doubleValue - data.Mean);

            // Every value reaches the histogram; in the batch path this histogram is replaced when
            // more than ten values arrived.
            data.UpdateHistogram(doubleValue);

            return data;
        }
#endregion
#region long
        /// <summary>
        /// Same batch pipeline as the int overload; only the element type changes.
        /// </summary>
        public static IObservable<StatisticsData<long, double>> StatisticSample(this IObservable<long> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Timestamp()
                .Buffer(windowSize, 4096, scheduler)
                .Select(list => Calculate(list, windowSize, clock))
                .Log(logger, $"statSample", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<long, double>> StatisticScan(this IObservable<long> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => LoggingOperator.Log(wx
                        .Scan(new StatisticsData<long, double>(windowSize, clock.UtcNow), (data, next) => Calculate(data, next, clock)),
                        logger, $"innerWin", LogLevel.Debug, scheduler: scheduler))
                .Log(logger, $"statScan", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<long, double>> StatisticSlidingSample(this IObservable<long> source, TimeSpan windowSize, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => wx
                    .Scan(new StatisticsData<long, double>(windowSize, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock)))
                .Sample(windowSize, scheduler)
                .Select(StatisticsData<long, double>.SwallowCopy)
                .Log(logger, $"statSlide", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<long, double>> Statistics(this IObservable<long> source, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return Observable.Defer(() => source
                .Scan(new StatisticsData<long, double>(TimeSpan.MaxValue, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock))
                .Select(StatisticsData<long, double>.SwallowCopy))
                .Log(logger, $"statistics", LogLevel.Trace, scheduler: scheduler);
        }

        /// <summary>
        /// The long batch path shares the int logic, including the ten-value threshold for
        /// rebuilding the histogram.
        /// </summary>
        private static StatisticsData<long, double> Calculate(ICollection<Timestamped<long>> list, TimeSpan windowSize, IClock clock)
        {
            if (!list.Any())
            {
                return new StatisticsData<long, double>(windowSize, clock.UtcNow);
            }

            var machineData = list
                .Select(timestamped => timestamped.Value)
                .ToArray();

            var statistic = 
                machineData.Aggregate(new StatisticsData<long, double>(windowSize, clock.UtcNow),
                    (data, value) => CalculateInPlace(data, value, clock));
            statistic.StartOfSample = list.First().Timestamp;
            statistic.EndOfSample = clock.UtcNow;
            if (machineData.Length > 10)
            {
                var binCount = EnumerableStats.BinCountSturges(machineData);
                statistic.Histogram = EnumerableStats.Histogram(machineData, binCount, BinningMode.Unbounded).ToList();
            }

            return statistic;
        }

        /// <summary>
        /// Value-by-value step for long; results are new objects, as in the int version.
        /// </summary>
        private static StatisticsData<long, double> Calculate(StatisticsData<long, double> data, long next, IClock clock)
        {
            // Converting a long to double loses precision beyond 2^53, so Mean and M2 are
            // approximate for very large values, while Min and Max keep the exact long.
            var value = (double)next;
            var oldMean = value - data.Mean;

            var retVal = new StatisticsData<long, double>(data.WindowSize, clock.UtcNow)
            {
                Count = data.Count + 1,
                Min = data.Count < 1 || next < data.Min ? next : data.Min,
                Max = data.Count < 1 || next > data.Max ? next : data.Max,
                Sum = data.Sum + next,

                StartOfSample = data.StartOfSample,
                EndOfSample = clock.UtcNow
            };
            retVal.Mean = data.Mean + oldMean / retVal.Count;
            retVal.M2 = data.M2 + oldMean * (value - retVal.Mean);
            return retVal;
        }

        /// <summary>
        /// In-place step for long; the converted doubleValue below feeds the mean, M2 and
        /// histogram.
        /// </summary>
        private static StatisticsData<long, double> CalculateInPlace(StatisticsData<long, double> data, long value, IClock clock)
        {
            data.EndOfSample = clock.UtcNow;

            data.Count += 1;

            if (data.Count <= 1)
            {
                data.Min = value;
                data.Max = value;
            }
            else
            {
                if (value < data.Min)
                {
                    data.Min = value;
                }
                if (value > data.Max)
                {
                    data.Max = value;
                }
            }

            data.Sum += value;

            double doubleValue = value;
            double oldMean = doubleValue - data.Mean;
            data.Mean += oldMean / data.Count;
            data.M2 += oldMean * (doubleValue - data.Mean);

            data.UpdateHistogram(doubleValue);

            return data;
        }
        #endregion
    #region decimal
        /// <summary>
        /// Decimal pipelines produce StatisticsData&lt;decimal, decimal&gt;, so Mean is reported in
        /// decimal.
        /// </summary>
        public static IObservable<StatisticsData<decimal, decimal>> StatisticSample(this IObservable<decimal> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Timestamp()
                .Buffer(windowSize, 4096, scheduler)
                .Select(list => Calculate(list, windowSize, clock))
                .Log(logger, $"statSample", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<decimal, decimal>> StatisticScan(this IObservable<decimal> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => LoggingOperator.Log(wx
                    .Scan(new StatisticsData<decimal, decimal>(windowSize, clock.UtcNow), (data, next) =>
                        Calculate(data, next, clock)),
                    logger, $"innerWin", LogLevel.Debug, scheduler: scheduler))
                .Log(logger, $"statScan", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<decimal, decimal>> StatisticSlidingSample(this IObservable<decimal> source, TimeSpan windowSize, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx =>
                    wx.Scan(new StatisticsData<decimal, decimal>(windowSize, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock)))
                .Sample(windowSize, scheduler)
                .Select(StatisticsData<decimal, decimal>.SwallowCopy)
                .Log(logger, $"statSlide", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<decimal, decimal>> Statistics(this IObservable<decimal> source, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return Observable.Defer(() => source
                .Scan(new StatisticsData<decimal, decimal>(TimeSpan.MaxValue, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock))
                .Select(StatisticsData<decimal, decimal>.SwallowCopy))
                .Log(logger, $"statistics", LogLevel.Trace, scheduler: scheduler);
        }

        private static StatisticsData<decimal, decimal> Calculate(ICollection<Timestamped<decimal>> list, TimeSpan windowSize, IClock clock)
        {
            if (!list.Any())
            {
                return new StatisticsData<decimal, decimal>(windowSize, clock.UtcNow);
            }

            var machineData = list
                .Select(timestamped => timestamped.Value)
                .ToArray();

            var statistic = 
                machineData.Aggregate(new StatisticsData<decimal, decimal>(windowSize, clock.UtcNow),
                    (data, value) => CalculateInPlace(data, value, clock));
            statistic.StartOfSample = list.First().Timestamp;
            statistic.EndOfSample = clock.UtcNow;
            if (machineData.Length > 10)
            {
                var binCount = EnumerableStats.BinCountSturges(machineData);
                statistic.Histogram = EnumerableStats.Histogram(machineData, binCount, BinningMode.Unbounded).ToList();
            }

            return statistic;
        }

        /// <summary>
        /// Decimal value-by-value step: delta, mean and the division by Count run in decimal.
        /// </summary>
        private static StatisticsData<decimal, decimal> Calculate(StatisticsData<decimal, decimal> data, decimal next, IClock clock)
        {
            var value = next;
            var oldMean = value - data.Mean;

            var retVal = new StatisticsData<decimal, decimal>(data.WindowSize, clock.UtcNow)
            {
                Count = data.Count + 1,
                Min = data.Count < 1 || next < data.Min ? next : data.Min,
                Max = data.Count < 1 || next > data.Max ? next : data.Max,
                Sum = data.Sum + next,
                
                StartOfSample = data.StartOfSample,
                EndOfSample = clock.UtcNow
            };
            retVal.Mean = data.Mean + oldMean / retVal.Count;
            // Only the M2 increment is converted to double, after the decimal product is formed.
            retVal.M2 = data.M2 + (double)(oldMean * (value - retVal.Mean));
            return retVal;
        }

        /// <summary>
        /// In-place decimal step; its logic follows the int version.
        /// </summary>
        private static StatisticsData<decimal, decimal> CalculateInPlace(StatisticsData<decimal, decimal> data, decimal value, IClock clock)
        {
            data.EndOfSample = clock.UtcNow;

            data.Count += 1;

            if (data.Count <= 1)
            {
                data.Min = value;
                data.Max = value;
            }
            else
            {
                if (value < data.Min)
                {
                    data.Min = value;
                }
                if (value > data.Max)
                {
                    data.Max = value;
                }
            }

            // Decimal addition throws OverflowException rather than wrapping, so an extreme Sum
            // ends the stream with an error.
            data.Sum += value;

            decimal decimalValue = value;
            decimal oldMean = decimalValue - data.Mean;
            data.Mean += oldMean / data.Count;
            data.M2 += (double)(oldMean * (decimalValue - data.Mean));

            // The histogram takes double, so the value is converted only for that call.
            data.UpdateHistogram((double)value);

            return data;
        }
        #endregion
        #region float
        /// <summary>
        /// Float pipelines produce StatisticsData&lt;float, float&gt;.
        /// </summary>
        public static IObservable<StatisticsData<float, float>> StatisticSample(this IObservable<float> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Timestamp()
                .Buffer(windowSize, 4096, scheduler)
                .Select(list => Calculate(list, windowSize, clock))
                .Log(logger, $"statSample", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<float, float>> StatisticScan(this IObservable<float> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => LoggingOperator.Log(wx
                    .Scan(new StatisticsData<float, float>(windowSize, clock.UtcNow), (data, next) =>
                        Calculate(data, next, clock)),
                    logger, $"innerWin", LogLevel.Debug, scheduler: scheduler))
                .Log(logger, $"statScan", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<float, float>> StatisticSlidingSample(this IObservable<float> source, TimeSpan windowSize, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx =>
                    wx.Scan(new StatisticsData<float, float>(windowSize, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock)))
                .Sample(windowSize, scheduler)
                .Select(StatisticsData<float, float>.SwallowCopy)
                .Log(logger, $"statSlide", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<float, float>> Statistics(this IObservable<float> source, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return Observable.Defer(() => source
                .Scan(new StatisticsData<float, float>(TimeSpan.MaxValue, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock))
                .Select(StatisticsData<float, float>.SwallowCopy))
                .Log(logger, $"statistics", LogLevel.Trace, scheduler: scheduler);
        }

        private static StatisticsData<float, float> Calculate(ICollection<Timestamped<float>> list, TimeSpan windowSize, IClock clock)
        {
            if (!list.Any())
            {
                return new StatisticsData<float, float>(windowSize, clock.UtcNow);
            }

            var machineData = list
                .Select(timestamped => timestamped.Value)
                .ToArray();

            var statistic = 
                machineData.Aggregate(new StatisticsData<float, float>(windowSize, clock.UtcNow),
                    (data, value) => CalculateInPlace(data, value, clock));
            statistic.StartOfSample = list.First().Timestamp;
            statistic.EndOfSample = clock.UtcNow;
            if (machineData.Length > 10)
            {
                var binCount = EnumerableStats.BinCountSturges(machineData);
                statistic.Histogram = EnumerableStats.Histogram(machineData, binCount, BinningMode.Unbounded).ToList();
            }

            return statistic;
        }

        private static StatisticsData<float, float> Calculate(StatisticsData<float, float> data, float next, IClock clock)
        {
            // Delta, mean and M2 are computed in float here, with about seven significant digits,
            // so precision runs out sooner than in the double overloads when the mean is large.
            var value = next;
            var oldMean = value - data.Mean;

            var retVal = new StatisticsData<float, float>(data.WindowSize, clock.UtcNow)
            {
                Count = data.Count + 1,
                Min = data.Count < 1 || next < data.Min ? next : data.Min,
                Max = data.Count < 1 || next > data.Max ? next : data.Max,
                Sum = data.Sum + next,
                
                StartOfSample = data.StartOfSample,
                EndOfSample = clock.UtcNow
            };
            retVal.Mean = data.Mean + oldMean / retVal.Count;
            retVal.M2 = data.M2 + oldMean * (value - retVal.Mean);
            return retVal;
        }

        private static StatisticsData<float, float> CalculateInPlace(StatisticsData<float, float> data, float value, IClock clock)
        {
            data.EndOfSample = clock.UtcNow;

            data.Count += 1;

            if (data.Count <= 1)
            {
                data.Min = value;
                data.Max = value;
            }
            else
            {
                if (value < data.Min)
                {
                    data.Min = value;
                }
                if (value > data.Max)
                {
                    data.Max = value;
                }
            }

            data.Sum += value;

            float floatValue = value;
            float oldMean = floatValue - data.Mean;
            data.Mean += oldMean / data.Count;
            // The float product is added to M2 without a cast.
            data.M2 += oldMean * (floatValue - data.Mean);

            // floatValue widens to double for the histogram.
            data.UpdateHistogram(floatValue);

            return data;
        }
        #endregion
        #region double
        /// <summary>
        /// Double pipelines produce StatisticsData&lt;double, double&gt;.
        /// </summary>
        public static IObservable<StatisticsData<double, double>> StatisticSample(this IObservable<double> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Timestamp()
                .Buffer(windowSize, 4096, scheduler)
                .Select(list => Calculate(list, windowSize, clock))
                .Log(logger, $"statSample", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<double, double>> StatisticScan(this IObservable<double> source, TimeSpan windowSize, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => LoggingOperator.Log(wx
                        .Scan(new StatisticsData<double, double>(windowSize, clock.UtcNow), (data, next) =>
                            Calculate(data, next, clock)),
                        logger, $"innerWin", LogLevel.Debug,
                        scheduler: scheduler))
                .Log(logger, $"statScan", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<double, double>> StatisticSlidingSample(this IObservable<double> source, TimeSpan windowSize, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return source
                .Window(windowSize, scheduler)
                .SelectMany(wx => wx
                    .Scan(new StatisticsData<double, double>(windowSize, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock)))
                .Sample(windowSize, scheduler)
                .Select(StatisticsData<double, double>.SwallowCopy)
                .Log(logger, $"statSlide", LogLevel.Trace, scheduler: scheduler);
        }

        public static IObservable<StatisticsData<double, double>> Statistics(this IObservable<double> source, Range<double> expectedRange, int binCount, IScheduler scheduler, IClock clock, IRxLogger logger = null)
        {
            return Observable.Defer(() => source
                .Scan(new StatisticsData<double, double>(TimeSpan.MaxValue, expectedRange, binCount, clock.UtcNow), (data, value) => CalculateInPlace(data, value, clock))
                .Select(StatisticsData<double, double>.SwallowCopy))
                .Log(logger, $"statistics", LogLevel.Trace, scheduler: scheduler);
        }

        private static StatisticsData<double, double> Calculate(ICollection<Timestamped<double>> list, TimeSpan windowSize, IClock clock)
        {
            if (!list.Any())
            {
                return new StatisticsData<double, double>(windowSize, clock.UtcNow);
            }

            var machineData = list
                .Select(timestamped => timestamped.Value)
                .ToArray();

            var statistic = 
                machineData.Aggregate(new StatisticsData<double, double>(windowSize, clock.UtcNow),
                    (data, value) => CalculateInPlace(data, value, clock));
            statistic.StartOfSample = list.First().Timestamp;
            statistic.EndOfSample = clock.UtcNow;
            if (machineData.Length > 10)
            {
                var binCount = EnumerableStats.BinCountSturges(machineData);
                statistic.Histogram = EnumerableStats.Histogram(machineData, binCount, BinningMode.Unbounded).ToList();
            }

            return statistic;
        }

        private static StatisticsData<double, double> Calculate(StatisticsData<double, double> data, double next, IClock clock)
        {
            var value = next;
            var oldMean = value - data.Mean;

            var retVal = new StatisticsData<double, double>(data.WindowSize, clock.UtcNow)
            {
                Count = data.Count + 1,
                Min = data.Count < 1 || next < data.Min ? next : data.Min,
                Max = data.Count < 1 || next > data.Max ? next : data.Max,
                Sum = data.Sum + next,

                StartOfSample = data.StartOfSample,
                EndOfSample = clock.UtcNow
            };
            retVal.Mean = data.Mean + oldMean / retVal.Count;
            // oldMean and value are already double, so the cast changes nothing.
            retVal.M2 = data.M2 + (double)(oldMean * (value - retVal.Mean));
            return retVal;
        }

        private static StatisticsData<double, double> CalculateInPlace(StatisticsData<double, double> data, double value, IClock clock)
        {
            data.EndOfSample = clock.UtcNow;

            data.Count += 1;

            if (data.Count <= 1)
            {
                data.Min = value;
                data.Max = value;
            }
            else
            {
                if (value < data.Min)
                {
                    data.Min = value;
                }
                if (value > data.Max)
                {
                    data.Max = value;
                }
            }

            data.Sum += value;

            // value is already double, so these casts leave it unchanged and the arithmetic
            // matches the int overload.
            double doubleValue = (double)value;
            double oldMean = doubleValue - data.Mean;
            data.Mean += oldMean / data.Count;
            data.M2 += oldMean * ((double)value - data.Mean);

            data.UpdateHistogram((double)value);

            return data;
        }
        #endregion
    }
}
