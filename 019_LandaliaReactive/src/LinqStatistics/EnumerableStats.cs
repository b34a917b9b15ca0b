using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Landalia.Reactive.LinqStatistics
{
    /// <summary>
    /// Statistics over whole arrays of values.
    /// </summary>
    public static class EnumerableStats
    {
        /// <summary>
        /// Sturges' rule: ceil(log2(n)) + 1 bins, e.g. 11 values give 5 bins.
        /// </summary>
        public static int BinCountSturges<T>(T[] source)
        {
            return source.Length < 2 ? 1 : (int)Math.Ceiling(Math.Log2(source.Length)) + 1;
        }

        /// <summary>
        /// Counts the values into binCount bins of equal width. Each bin holds its lower bound;
        /// the last one also holds the maximum. Equal values all fall into the first bin.
        /// </summary>
        public static IEnumerable<Bin> Histogram<T>(T[] source, int binCount, BinningMode mode) where T : IConvertible
        {
            if (binCount < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(binCount), binCount, "At least one bin is needed.");
            }

            var values = source.Select(value => value.ToDouble(CultureInfo.InvariantCulture)).ToArray();
            if (values.Length == 0)
            {
                return Enumerable.Empty<Bin>();
            }

            var bins = CreateBins(values.Min(), values.Max(), binCount);
            foreach (var value in values)
            {
                Count(bins, value);
            }

            return bins;
        }

        /// <summary>
        /// Equal-width bins over [min, max].
        /// </summary>
        internal static List<Bin> CreateBins(double min, double max, int binCount)
        {
            var width = (max - min) / binCount;
            return Enumerable.Range(0, binCount)
                .Select(i => new Bin(new Range<double>(min + i * width, i == binCount - 1 ? max : min + (i + 1) * width), 0))
                .ToList();
        }

        /// <summary>
        /// Values below the first or above the last bin are counted in that edge bin.
        /// </summary>
        internal static void Count(IList<Bin> bins, double value)
        {
            if (bins.Count == 0)
            {
                return;
            }

            var min = bins[0].Range.Min;
            var width = (bins[bins.Count - 1].Range.Max - min) / bins.Count;
            var index = width > 0 ? (int)Math.Floor((value - min) / width) : 0;
            bins[Math.Clamp(index, 0, bins.Count - 1)].Count++;
        }
    }
}
