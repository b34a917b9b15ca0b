using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Landalia.Reactive.MergeChanges
{
    /// <summary>
    /// Turns a stream of complete states (lists of elements) into a stream of change lists.
    /// </summary>
    public static class MergeChangesOperator
    {
        /// <summary>
        /// Compares each state with the merged previous one: a new key is Add, a key whose content
        /// differs is Update (with the merged element), a missing key is Delete (with the merged
        /// element of the gone one, or the last one when the merge gives none). With
        /// includeUnchanged every list also holds the unchanged elements as None, so it
        /// describes the whole state; otherwise lists without changes are not emitted. Within
        /// one state the first element of a key wins.
        /// </summary>
        public static IObservable<IEnumerable<ChangeElement<T>>> MergeChanges<T, TKey>(this IObservable<IEnumerable<T>> source,
            bool includeUnchanged, MergeStrategy<T, TKey> strategy)
        {
            return Observable.Defer(() =>
            {
                var state = new Dictionary<TKey, T>();
                return source.Select(current =>
                    {
                        var next = new Dictionary<TKey, T>();
                        var changes = new List<ChangeElement<T>>();
                        foreach (var element in current)
                        {
                            var key = strategy.KeySelector(element);
                            if (next.ContainsKey(key))
                            {
                                continue;
                            }

                            if (!state.TryGetValue(key, out var previous))
                            {
                                next[key] = element;
                                changes.Add(new ChangeElement<T>(element, ChangeType.Add));
                            }
                            else if (!strategy.Comparer.Equals(previous, element))
                            {
                                next[key] = strategy.Updater(previous, element);
                                changes.Add(new ChangeElement<T>(next[key], ChangeType.Update));
                            }
                            else
                            {
                                next[key] = previous;
                                if (includeUnchanged)
                                {
                                    changes.Add(new ChangeElement<T>(previous, ChangeType.None));
                                }
                            }
                        }

                        foreach (var gone in state.Where(pair => !next.ContainsKey(pair.Key)))
                        {
                            var merged = strategy.Updater(gone.Value, default);
                            changes.Add(new ChangeElement<T>(merged == null ? gone.Value : merged, ChangeType.Delete));
                        }

                        state = next;
                        return changes;
                    })
                    .Where(changes => includeUnchanged || changes.Count > 0);
            });
        }

        /// <summary>
        /// MergeChanges with elements matched by key and compared by comparer; an updated
        /// element is replaced by the current one.
        /// </summary>
        public static IObservable<IEnumerable<ChangeElement<T>>> MergeChanges<T, TKey>(this IObservable<IEnumerable<T>> source,
            bool includeUnchanged, Func<T, TKey> keySelector, IEqualityComparer<T> comparer)
        {
            return source.MergeChanges(includeUnchanged, new MergeStrategy<T, TKey>(keySelector, comparer, (previous, current) => current));
        }

        /// <summary>
        /// Drops the None elements, and the lists left empty.
        /// </summary>
        public static IObservable<IEnumerable<ChangeElement<T>>> IgnoreNone<T>(this IObservable<IEnumerable<ChangeElement<T>>> source)
            => source.Ignore(ChangeType.None);

        /// <summary>
        /// Drops the Delete elements, and the lists left empty.
        /// </summary>
        public static IObservable<IEnumerable<ChangeElement<T>>> IgnoreDeleted<T>(this IObservable<IEnumerable<ChangeElement<T>>> source)
            => source.Ignore(ChangeType.Delete);

        private static IObservable<IEnumerable<ChangeElement<T>>> Ignore<T>(this IObservable<IEnumerable<ChangeElement<T>>> source, ChangeType ignored)
        {
            return source
                .Select(changes => changes.Where(change => change.Change != ignored).ToList())
                .Where(changes => changes.Count > 0);
        }
    }
}
