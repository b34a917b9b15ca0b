namespace TorteRen.Framework.Diagnostic
{
    /// <summary>
    /// Counts operations and, separately, failed ones.
    /// </summary>
    public interface INumberOfOperationsCounter : ICounter
    {
        #region Public Methods

        void Increment();
        /// <summary>
        /// Adds the given amount instead of one.
        /// </summary>
        void Increment(int increment);

        void IncrementError();

        void IncrementError(int increment);

        #endregion
    }
}
