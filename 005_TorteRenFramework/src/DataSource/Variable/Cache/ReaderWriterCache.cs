using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Cache;
using static TorteRen.Core.Cache.TraceCache;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Diagnostic;
using Microsoft.Extensions.Caching.Memory;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource.Variable.Cache
{
	/// <summary>
	///     Generic class implementing a non blocking read write cache.
	///     For each concurrent read attempt for the same key the createItem Func is executed and the last item is added
	///     to the cache.
	/// </summary>
	[UsedImplicitly]
	public class ReaderWriterCache<TSource> : IReaderWriterCache<TSource> where TSource : VariableSourceProfile, new()
	{
		/// <summary>
		/// Keys are lower-cased absolute URIs, so addresses differing only in letter case share one
		/// entry.
		/// </summary>
		private readonly MemoryCache cache;
		private readonly SystemClock systemClock;
		/// <summary>
		/// Every entry has size 1, so SizeLimit 1000 means at most 1000 values. Entries also expire
		/// 10 s after being set, whatever MaxAge a reader asks for.
		/// </summary>
		private readonly MemoryCacheEntryOptions defaultEntryOptions = new MemoryCacheEntryOptions()
			.SetSize(1)
			.SetPriority(CacheItemPriority.Normal)
			.SetAbsoluteExpiration(TimeSpan.FromSeconds(10))
			.RegisterPostEvictionCallback((key, value, reason, state) =>
			{
				// Level is checked first so the message string is not built when debug tracing is
				// off.
				if (LandaliaLoggerTemplate<CacheInfo>.Level >= TraceLevel.Debug)
					LandaliaLoggerTemplate<CacheInfo>.ProgramFlow($"{key} is evicted because of '{reason}'! Last Timestamp {((DataSourceValue)value)?.DataValue.SourceTimestamp:HH:mm:ss.fff}", "PostEviction");
			});

		[SuppressMessage("ReSharper", "RedundantNameQualifier", Justification = "For understanding!")]
		private SourceProfile Profile { get; } = new TSource();

		public ReaderWriterCache(IDiagnosticsCounterRepository counterRepository, IClock clock)
		{
			if (clock == null)
				throw new ArgumentNullException(nameof(clock));
			systemClock = new SystemClock(clock);
			// The cache uses the injected clock, so expiration and age checks follow the same time
			// source.
			cache = new MemoryCache(new MemoryCacheOptions() { Clock = systemClock, SizeLimit = 1000, ExpirationScanFrequency = TimeSpan.FromMinutes(1) }, SimpleLoggerFactory.Instance);

			// Counters
			var counter = counterRepository.RegisterCounter(Profile,
				"Diagnostic Source for " + Profile.DisplayName + " reader counters.",
				new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AverageNumberOfOperations, "CashHitRunning", "Count of cache hits during the last time period. The value is normalized to the window size in seconds!"),
				new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AggregationNumberOfOperations, "CashHitTotal", "Total count of cache hits since the last reset.")
			);

			// The counters are used in declaration order: 0 is the running counter, 1 the total.
			// Either may be null after the cast, and every use is null-conditional.
			CashHitRunning = counter[0] as INumberOfOperationsCounter;
			CashHitTotal = counter[1] as INumberOfOperationsCounter;
		}

		/// <summary>
		///     Gets or create an item from the cache.
		///     If the cached item is missing or older than the allowed age, <paramref name="createItem"/> is called and its
		///     returned value is added to the cache. Concurrent calls for the same key may call createItem more than once;
		///     the value of the last call remains in the cache.
		/// </summary>
		/// <param name="readParameter">wrapper around the VariableInfo and the initial value and/or valid timestamp.</param>
		/// <param name="createItem">
		///     This function is called whenever the item is missing or not valid. On return, it must
		///     return the current value read from source.
		/// </param>
		public async Task<DataSourceValue> GetOrCreate(ReadParameter readParameter, Func<ReadParameter, Task<DataSourceValue>> createItem)
		{
			// An entry counts as a hit only when it exists and is young enough. Otherwise it is
			// treated as a miss and read again.
			if (cache.TryGetValue<DataSourceValue>(ToKey(readParameter.VariableInfo), out var cacheItem) && CheckTimeValid(readParameter.MaxAge, cacheItem))
			{
				CountHit(true);
				// A new object is returned so the caller's VariableInfo and CallerState replace
				// those stored with the cached value.
				return new DataSourceValue(readParameter.VariableInfo, cacheItem.DataValue, readParameter.CallerState) { RawValue = cacheItem.RawValue };
			}

			CountHit(false);
			var dataSourceValue = await createItem.Invoke(readParameter);
			// On a miss the stored object is returned as is, carrying createItem's VariableInfo
			// and CallerState.
			return cache.Set(ToKey(readParameter.VariableInfo), dataSourceValue, defaultEntryOptions);
		}

		/// <summary>
		///     Gets or create items from the cache.
		///     All items missing or older than the allowed age are passed together to <paramref name="createItem"/>;
		///     the returned values are added to the cache. Concurrent calls for the same key may call createItem more than
		///     once; the value of the last call remains in the cache.
		/// </summary>
		/// <param name="readParameters">
		///     A list off wrapper around the VariableInfo and the initial value and/or valid timestamp,..
		/// </param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <param name="createItem">
		///     This function is called whenever an item is missing or not valid. On return, it must
		///     return the current value read from source. The order of the values need not to be equal, the returned values are
		///     filtered!
		/// </param>
		public async Task<System.Collections.Generic.IEnumerable<DataSourceValue>> GetOrCreate(System.Collections.Generic.IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken, Func<System.Collections.Generic.IEnumerable<ReadParameter>, CancellationToken, Task<System.Collections.Generic.IEnumerable<DataSourceValue>>> createItem)
		{
			// Hits come first in the result, followed by created values in createItem's order, so
			// the input order is not kept.
			var result = new System.Collections.Generic.List<DataSourceValue>();
			var missing = new System.Collections.Generic.List<ReadParameter>();
			foreach (var readParameter in readParameters)
			{
				if (cache.TryGetValue<DataSourceValue>(ToKey(readParameter.VariableInfo), out var cacheItem) && CheckTimeValid(readParameter.MaxAge, cacheItem))
				{
					result.Add(new DataSourceValue(readParameter.VariableInfo, cacheItem.DataValue, readParameter.CallerState) { RawValue = cacheItem.RawValue });
					continue;
				}
				missing.Add(readParameter);
			}

			var hitCount = result.Count;
			var missCount = missing.Count;

			// Create Items
			var retList = await createItem.Invoke(missing, cancellationToken);
			// Values are keyed by their own VariableInfo, so the returned order does not matter.
			// Nulls are dropped without a cache entry, and requests left without a value are
			// simply absent from the result.
			result.AddRange(retList.Where(value => value != null)
				//  CacheItem could be null, because HistoricalReadVariables not successul!
				.Select(dsv => cache.Set(ToKey(dsv.VariableInfo), dsv, defaultEntryOptions)));

			// Hits and misses are counted once per batch. For example, 3 hits and 2 misses give
			// Increment(3) and IncrementError(2).
			CountHit(hitCount, missCount);
			return result;
		}

		/// <summary>
		///     Updates an item in the cache.
		///     If no valid data stamp is available, set the source time stamp to SystemClock.Now!
		/// </summary>
		/// <param name="variableInfo">
		///     Identify the item to update, to access <paramref name="variableInfo"/> Address is only
		///     used.
		/// </param>
		/// <param name="dataValue">Value to save.</param>
		public void Update(IVariableInfo variableInfo, DataSourceValue dataValue)
		{
			// A value without a source timestamp gets the current time. Otherwise CheckTimeValid
			// would treat it as never valid.
			var correctTimedValue = dataValue.DataValue.SourceTimestamp == DateTime.MinValue
				? new DataSourceValue(dataValue.VariableInfo, new DataValue(dataValue.DataValue.WrappedValue, systemClock.UtcNow.DateTime), dataValue.CallerState) { RawValue = dataValue.RawValue }
				: dataValue;
			// The key comes from the variableInfo parameter, not from dataValue.VariableInfo.
			cache.Set(ToKey(variableInfo), correctTimedValue, defaultEntryOptions);
		}

		/// <summary>
		///     Removes an item from the cache.
		/// </summary>
		/// <param name="variableInfo">
		///     Identify the item to remove. To access <paramref name="variableInfo"/> Address is only
		///     used.
		/// </param>
		public void Remove(IVariableInfo variableInfo) => cache.Remove(ToKey(variableInfo));

		public INumberOfOperationsCounter CashHitRunning { get; set; } = null;
		public INumberOfOperationsCounter CashHitTotal { get; set; } = null;

		private static string ToKey(IVariableInfo variableInfo) => variableInfo.Address.Uri.AbsoluteUri.ToLowerInvariant();

		private bool CheckTimeValid(TimeSpan maxAge, DataSourceValue dataSourceValue)
		{
			// dummy value, no source time => not valid
			if (dataSourceValue.DataValue.SourceTimestamp == DateTime.MinValue)
				return false;

			// Equal to MaxAge still counts as valid. A zero MaxAge only accepts a value stamped at
			// exactly the current time.
			return systemClock.UtcNow - (DateTimeOffset)dataSourceValue.DataValue.SourceTimestamp <= maxAge;
		}

		private void CountHit(bool isHit)
		{
			if (isHit)
			{
				CashHitTotal?.Increment();
				CashHitRunning?.Increment();
				return;
			}

			// A miss is recorded as an error on the hit counters.
			CashHitTotal?.IncrementError();
			CashHitRunning?.IncrementError();
		}
		private void CountHit(int hitCount, int missCount)
		{
			if (hitCount > 0)
			{
				CashHitRunning?.Increment(hitCount);
				CashHitTotal?.Increment(hitCount);
			}
			if (missCount > 0)
			{
				CashHitRunning?.IncrementError(missCount);
				CashHitTotal?.IncrementError(missCount);
			}
		}
	}
}
