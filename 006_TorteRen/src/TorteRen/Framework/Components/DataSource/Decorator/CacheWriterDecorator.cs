using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.DataSource.Decorator
{
    /// <summary>
    /// Decorator for caching write results.
    /// </summary>
    [UsedImplicitly]
    public class CacheWriterDecorator<TSource> : IVariableWriter<TSource> where TSource : VariableSourceProfile
    {
        private readonly IReaderWriterCache<TSource> cache;
        private readonly IVariableWriter<TSource> decoratee;

        /// <param name="cache">Cache for read values</param>
        /// <param name="decoratee">Decorator to wrap around</param>
        public CacheWriterDecorator(IReaderWriterCache<TSource> cache, IVariableWriter<TSource> decoratee)
        {
            this.cache = cache ?? throw new ArgumentNullException(nameof(cache));
            this.decoratee = decoratee ?? throw new ArgumentNullException(nameof(decoratee));
            this.Log().ProgramFlow($"Decorate {TraceHelper.GetFormattedName(decoratee.GetType())} with {TraceHelper.GetFormattedName(GetType())}");
        }

        /// <inheritdoc />
        public TSource Profile => this.decoratee.Profile;

        /// <summary>
        /// Write the <see cref="DataSourceValue"/> specified by <see cref="WriteParameter"/>.
        /// The value is cached before the actual write operation is executed.
        /// If the write operation fails the value is removed from the cache.
        /// </summary>
        /// <param name="writeParameter">Specification for a value to be written</param>
        public async Task WriteAsync(WriteParameter writeParameter)
        {
            // The value goes into the cache before the write, so reads during the write already
            // see the new value.
            this.cache.Update(writeParameter.VariableInfo, new DataSourceValue(writeParameter.VariableInfo, writeParameter.DataValue));
            try
            {
                await this.decoratee.WriteAsync(writeParameter);
            }
            catch
            {
                // A failed write must not leave its value in the cache; the entry is dropped and
                // the original exception is rethrown.
                this.cache.Remove(writeParameter.VariableInfo);
                throw;
            }
        }

        /// <summary>
        /// Writes the <see cref="DataSourceValue"/> asynchronously specified by <see cref="WriteParameter"/>.
        /// The values are cached before the actual write operation is executed.
        /// </summary>
        /// <param name="writeParameters">Specification for a values to be written</param>
        public async Task WriteAsync(IEnumerable<WriteParameter> writeParameters)
        {
            // The sequence is materialized once so caching and the decoratee's write use the same
            // items, even for a lazy source.
            var writableParameters = writeParameters.ToList();
            foreach (var item in writableParameters)
                this.cache.Update(item.VariableInfo, new DataSourceValue(item.VariableInfo, item.DataValue));
  
            // As with the single write, a failure drops the cached values and the original
            // exception is rethrown.
            try
            {
                await this.decoratee.WriteAsync(writableParameters);
            }
            catch
            {
                foreach (var item in writableParameters)
                    this.cache.Remove(item.VariableInfo);
                throw;
            }
        }
    }
}
