using TorteRen.Framework.Diagnostic;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    /// The null pattern implementation for the <see cref="INumberOfOperationsCounter"/>
    /// </summary>
    public class NullNumberOfOperationsCounter : INumberOfOperationsCounter
    {
        /// <summary>
        /// Never assigned, so this is always null.
        /// </summary>
        public string SourceName { get; }

        /// <summary>
        /// No counting happens, so Start has no state to set up.
        /// </summary>
        public void Start()
        {
           // DoNothing
        }

        /// <summary>
        /// Never assigned, so this is always null.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The increment is discarded; any value, including negative, is accepted.
        /// </summary>
        public void Increment(int increment)
        {
            // DoNothing
        }

        public void IncrementError(int increment)
        {
            // DoNothing
        }

        public void Increment()
        {
            // DoNothing
        }

        public void IncrementError()
        {
            // DoNothing
        }
    }
}
