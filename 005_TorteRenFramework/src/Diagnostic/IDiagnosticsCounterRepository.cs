/*
 * Declares a per-profile registry of diagnostic counters, where counters are registered in batches
 * from CounterDeclaration values and later looked up by name or listed for a SourceProfile.
 */
namespace TorteRen.Framework.Diagnostic
{
    public interface IDiagnosticsCounterRepository
    {
        /// <summary>
        /// None plus four kinds: an average or an aggregation of either operation counts or
        /// deviations.
        /// </summary>
        public enum CounterType
        {
            None,
            AverageNumberOfOperations,
            AggregationNumberOfOperations,
            AverageDeviations,
            AggregationDeviations
        }
        
        /// <summary>
        /// Immutable description of one counter to register, giving its kind, name and description.
        /// </summary>
        public readonly struct CounterDeclaration
        {
            public readonly CounterType CounterType;
            public readonly string Description;
            public readonly string Name;

            public CounterDeclaration(CounterType counterType, string name, string description)
            {
                CounterType = counterType;
                Name = name;
                Description = description;
            }
        }

        ICounter GetCounter(SourceProfile profile, string name);
        
        System.Collections.Generic.IEnumerable<ICounter> GetCounters(SourceProfile profile);
        
        ICounter[] RegisterCounter(SourceProfile profile, string description, params CounterDeclaration[] counters);
    }
}
