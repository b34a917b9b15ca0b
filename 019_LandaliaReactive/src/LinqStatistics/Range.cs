namespace Landalia.Reactive.LinqStatistics
{
    /// <summary>
    /// A closed interval [Min, Max].
    /// </summary>
    public class Range<T>
    {
        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        public T Min { get; }

        public T Max { get; }

        public override string ToString() => $"[{Min}, {Max}]";
    }
}
