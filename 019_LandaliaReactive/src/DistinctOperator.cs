/*
 * Turns a stream of collections into a stream of differences: each incoming collection is handed,
 * along with the one before it, to the caller's getDistinct function. Scan threads an immutable
 * accumulator that remembers the last collection. Only non-empty results are emitted.
 */
using System.Collections.Generic;
using System.Linq;

namespace Landalia.Reactive
{
	using System;
	using System.Reactive.Linq;

	public static class DistinctOperator {

		public static IObservable<IEnumerable<T>> DistinctScan<T>(this IObservable<IEnumerable<T>> source,
			Func<IEnumerable<T>, IEnumerable<T>, IEnumerable<T>> getDistinct)
		{
			return source.Scan(new DistinctAccumulator<T>(getDistinct), (acc, cur) => acc.Reduce(cur)).Where(acc => acc.Reduced.Any()).Select(acc=>acc.Reduced);
		}

		private class DistinctAccumulator<T>
		{
			private readonly Func<IEnumerable<T>, IEnumerable<T>, IEnumerable<T>> getDistinct;

			public DistinctAccumulator(Func<IEnumerable<T>, IEnumerable<T>, IEnumerable<T>> getDistinct)
			{
				this.getDistinct = getDistinct;
				// The empty seed means the first collection is compared against nothing.
				this.Last = new T[0];
			}

			private DistinctAccumulator(DistinctAccumulator<T> previous, IEnumerable<T> current, IEnumerable<T> reduced)
			{
				this.getDistinct = previous.getDistinct;
				this.Reduced = reduced;
				this.Last = current;
			}

			public IEnumerable<T> Last { get; }

			public IEnumerable<T> Reduced { get; }

			public DistinctAccumulator<T> Reduce(IEnumerable<T> current)
			{
				// Materializing once lets getDistinct and the next comparison enumerate the same
				// items.
				var currentList = current as IList<T> ?? current.ToList();
				var reduced = getDistinct(Last, currentList);
				return new DistinctAccumulator<T>(this, currentList, reduced);
			}
		}
	}
}
