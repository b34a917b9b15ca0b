using System;
using System.Collections.Generic;
using System.Linq;
using Landalia.Reactive.LinqStatistics;

namespace Landalia.Reactive.Statistics
{
    /// <summary>
    /// Statistics of the values of one sample window: count, extremes, sum, Welford mean and M2,
    /// and optionally a histogram over an expected range.
    /// </summary>
    /// <typeparam name="TValue">type of the values</typeparam>
    /// <typeparam name="TMean">type of the mean</typeparam>
    public class StatisticsData<TValue, TMean>
    {
        public StatisticsData(TimeSpan windowSize, DateTime now)
        {
            WindowSize = windowSize;
            StartOfSample = now;
            EndOfSample = now;
        }

        /// <summary>
        /// With binCount equal bins over expectedRange, filled by UpdateHistogram.
        /// </summary>
        public StatisticsData(TimeSpan windowSize, Range<double> expectedRange, int binCount, DateTime now) : this(windowSize, now)
        {
            Histogram = EnumerableStats.CreateBins(expectedRange.Min, expectedRange.Max, Math.Max(binCount, 0));
        }

        public int Count { get; set; }

        public TValue Min { get; set; }

        public TValue Max { get; set; }

        public TValue Sum { get; set; }

        public TMean Mean { get; set; }

        /// <summary>
        /// Sum of squared deviations from the mean (Welford).
        /// </summary>
        public double M2 { get; set; }

        /// <summary>
        /// Sample variance M2 / (Count - 1); 0 below two values.
        /// </summary>
        public double Variance => Count > 1 ? M2 / (Count - 1) : 0;

        public double StandardDeviation => Math.Sqrt(Variance);

        public DateTimeOffset StartOfSample { get; set; }

        public DateTimeOffset EndOfSample { get; set; }

        public TimeSpan WindowSize { get; }

        public List<Bin> Histogram { get; set; }

        /// <summary>
        /// Counts the value into its bin; no-op without a histogram.
        /// </summary>
        public void UpdateHistogram(double value)
        {
            if (Histogram != null)
            {
                EnumerableStats.Count(Histogram, value);
            }
        }

        /// <summary>
        /// Copies the values and the histogram bins, so the copy stays as it is while the
        /// original goes on counting.
        /// </summary>
        public static StatisticsData<TValue, TMean> SwallowCopy(StatisticsData<TValue, TMean> data)
        {
            var copy = (StatisticsData<TValue, TMean>)data.MemberwiseClone();
            copy.Histogram = data.Histogram?.Select(bin => new Bin(bin.Range, bin.Count)).ToList();
            return copy;
        }
    }
}
