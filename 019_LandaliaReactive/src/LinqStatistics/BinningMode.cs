namespace Landalia.Reactive.LinqStatistics
{
    /// <summary>
    /// How the bins of a histogram are laid out.
    /// </summary>
    public enum BinningMode
    {
        /// <summary>
        /// The bins span the values' own minimum to maximum in equal widths.
        /// </summary>
        Unbounded
    }
}
