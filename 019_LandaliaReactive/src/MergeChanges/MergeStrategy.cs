using System;
using System.Collections.Generic;

namespace Landalia.Reactive.MergeChanges
{
    /// <summary>
    /// How MergeChanges matches and merges the elements of successive states: elements with the
    /// same key are the same element, the comparer tells whether its content changed, and update
    /// builds the merged element from the previous and the current one (current is default(T)
    /// when the element is gone).
    /// </summary>
    public class MergeStrategy<T, TKey>
    {
        public MergeStrategy(Func<T, TKey> keySelector, IEqualityComparer<T> comparer, Func<T, T, T> update)
        {
            KeySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));
            Comparer = comparer ?? EqualityComparer<T>.Default;
            Updater = update ?? throw new ArgumentNullException(nameof(update));
        }

        internal Func<T, TKey> KeySelector { get; }

        internal IEqualityComparer<T> Comparer { get; }

        internal Func<T, T, T> Updater { get; }
    }
}
