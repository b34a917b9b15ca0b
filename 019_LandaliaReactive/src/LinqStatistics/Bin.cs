namespace Landalia.Reactive.LinqStatistics
{
    /// <summary>
    /// One histogram bin: the values counted in Range, represented by the middle of the range.
    /// </summary>
    public class Bin
    {
        public Bin(Range<double> range, int count)
        {
            Range = range;
            Count = count;
        }

        public int Count { get; internal set; }

        public Range<double> Range { get; }

        public double RepresentativeValue => (Range.Min + Range.Max) / 2;

        public override string ToString() => $"{Range}: {Count}";
    }
}
