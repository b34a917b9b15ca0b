using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.DataSource.Decorator
{
    /// <summary>
    /// Decorator for caching read results.
    /// </summary>
    [UsedImplicitly]
    public class CacheReaderDecorator<TSource> : IVariableReader<TSource> where TSource : VariableSourceProfile
    {
        /// <summary>
        /// The cache is shared with the writer decorator, so values written through it can be
        /// returned by reads here.
        /// </summary>
        private readonly IReaderWriterCache<TSource> cache;
        private readonly IVariableReader<TSource> decoratee;

        /// <param name="cache">Cache for read values</param>
        /// <param name="decoratee">Decorator to wrap around</param>
        public CacheReaderDecorator(IReaderWriterCache<TSource> cache, IVariableReader<TSource> decoratee)
        {
            this.cache = cache ?? throw new ArgumentNullException(nameof(cache));
            this.decoratee = decoratee ?? throw new ArgumentNullException(nameof(decoratee));
            this.Log().ProgramFlow($"Decorate {TraceHelper.GetFormattedName(decoratee.GetType())} with {TraceHelper.GetFormattedName(GetType())}");
        }

        /// <inheritdoc />
        public TSource Profile => this.decoratee.Profile;

        /// <summary>
        /// Reads the <see cref="DataSourceValue"/> asynchronously specified by <see cref="ReadParameter"/>.
        /// The read result will be cached.
        /// If a cached value is available it will be returned before the actual read operation is executed.
        /// </summary>
        /// <param name="readParameter">Specification for a value to be read</param>
        /// <returns>The read value</returns>
        public async Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // The decoratee's read is passed as the factory, so the actual read only happens when
            // the cache supplies no value for this parameter.
            return await this.cache.GetOrCreate(readParameter, this.decoratee.ReadAsync);
        }

        /// <summary>
        /// Reads the <see cref="DataSourceValue"/> asynchronously specified by <see cref="ReadParameter"/>.
        /// The read result will be cached.
        /// If a cached value is available it will be returned before the actual read operation is executed.
        /// </summary>
        /// <param name="readParameters">Specification for values to be read</param>
        /// <param name="cancellationToken">Token for cancelling the operation</param>
        /// <returns>The read values</returns>
        public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            // The whole batch and the token go to the cache, which decides which parameters still
            // need the decoratee's batch read.
            return await this.cache.GetOrCreate(readParameters, cancellationToken, this.decoratee.ReadAsync);
        }

        /// <summary>
        /// Subscribes to data changes and gives access to the subscribed values.
        /// If a value is available it will be cached.
        /// </summary>
        /// <param name="variableInfos">Specification for values to be subscribed</param>
        /// <returns>A disposable tunnel to the subscribed values</returns>
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // Each change is copied into the cache as it passes, so later reads can see subscribed
            // values; the value itself reaches subscribers unchanged.
            return this.decoratee.WatchChanges(variableInfos).Select(value =>
            {
                // Only the variable info and data value are stored, as a new DataSourceValue.
                this.cache.Update(value.VariableInfo, new DataSourceValue(value.VariableInfo, value.DataValue));
                return value;
            });
        }
    }
}
