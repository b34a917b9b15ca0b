/*
 * Routes requests keyed by a DataAddress to one of the injected data sources, chosen by the
 * address scheme and then narrowed by the running operating system and the environment's platform
 * flags. Get keeps each resolved info, or null, in a small memory cache. GetBinding, Query and
 * WatchStructureChanges resolve the source anew on every call and bypass that cache. The binding
 * overloads wrap a plain variable binding in a ConvertBinding with read and write converters and
 * can set a browse name. Sources that consume the repository are registered with it during
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using TorteRen.Core.Cache;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using Microsoft.Extensions.Caching.Memory;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource
{
    [UsedImplicitly]
    public class DataSourceRepository : IDataSourceRepository
    {
        private readonly MemoryCache cache;

        /// <summary>
        /// Each entry counts 1 toward the SizeLimit of 1000, so at most 1000 addresses are cached
        /// at once; an entry not read for one second expires.
        /// </summary>
        private readonly MemoryCacheEntryOptions defaultEntryOptions = new MemoryCacheEntryOptions()
            .SetSize(1)
            .SetPriority(CacheItemPriority.Normal)
            .SetSlidingExpiration(TimeSpan.FromSeconds(1));

        private readonly IClock clock;

        /// <summary>
        /// FindDataSource filters this full list, not Sources, so a source skipped as a duplicate
        /// below can still be picked.
        /// </summary>
        private readonly IEnumerable<IDataSource> dataSources;

        private readonly IEnvironment environment;

        public DataSourceRepository(
            IEnumerable<IDataSource> dataSources,
            IEnvironment environment,
            IClock clock)
        {
            this.dataSources = dataSources ?? throw new ArgumentNullException(nameof(dataSources));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));

            // The cache gets a clock built from the injected IClock, and it scans for expired
            // entries once a minute.
            this.cache = new MemoryCache(
                new MemoryCacheOptions
                {
                    Clock = new SystemClock(clock),
                    SizeLimit = 1000,
                    ExpirationScanFrequency = TimeSpan.FromMinutes(1)
                },
                SimpleLoggerFactory.Instance);

            // Only the first source for a profile already in the dictionary is kept and
            // registered; later ones are logged and skipped. Sources is non-null here because
            // property initializers run before the constructor body.
            foreach (var dataSource in dataSources)
            {
                var profile = dataSource.Profile;
                if (this.Sources.ContainsKey(profile))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Configuration Error! The data source {dataSource.GetType().FullName} is implemented for the same profile {profile.Name} as the existing data source {this.Sources[profile].GetType().FullName}.");
                    continue;
                }

                this.Sources.Add(profile, dataSource);
                // Consumers get this repository while construction is still running, before the
                // remaining sources have been added.
                if (dataSource is IDataSourceConsumer dataSourceConsumer)
                {
                    dataSourceConsumer.Register(this);
                }
            }
        }

        private IDictionary<SourceProfile, IDataSource> Sources { get; } =
            new Dictionary<SourceProfile, IDataSource>();

        /// <summary>
        /// A cache hit is returned at once. On a miss, the source is resolved by scheme and asked
        /// for the info. The answer is cached even when it is null, which happens when no source
        /// matches or the source finds nothing.
        /// </summary>
        public IDataInfo Get(DataAddress address)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            IDataSource source = null;

            // The lock is released during FindDataSource, so two threads can resolve the same
            // address at once. Set then overwrites the entry, and each caller returns its own
            // value.
            lock (this.cache)
            {
                if (this.cache.TryGetValue(address, out IDataInfo dataInfo))
                {
                    return dataInfo;
                }
            }

            source = this.FindDataSource(address);

            // source.Get runs under the lock, so a slow source blocks every other Get meanwhile.
            // If it throws, the exception propagates and nothing is cached.
            lock (this.cache)
            {
                IDataInfo dataInfo = source?.Get(address);
                return this.cache.Set(address, dataInfo, this.defaultEntryOptions);
            }
        }

        /// <summary>
        /// Only the profile's scheme is used; the result is null when nothing matches or the match
        /// is not an IVariableSource.
        /// </summary>
        public IVariableSource GetVariableSource<TProfile>(TProfile profile)
            where TProfile : VariableSourceProfile
        {
            return this.FindDataSource(profile) as IVariableSource;
        }

        public IVariableInfo GetVariable(DataAddress address)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            return this.Get(address) as IVariableInfo;
        }

        public VariableBinding GetBinding(DataAddress address, string browseName)
        {
            return this.GetBinding(address)?.SetBrowseName(browseName);
        }

        /// <summary>
        /// Resolves and queries the source directly, without the cache. A null address still
        /// throws, but any exception from lookup or CreateBinding is logged and turned into null.
        /// </summary>
        public VariableBinding GetBinding(DataAddress address)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            try
            {
                var variable = this.FindDataSource(address)?.Get(address) as IVariableInfo;
                var binding = variable?.CreateBinding();
                return binding;
            }
            catch (Exception exception)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exception, $"Can not create binding for '{address}'");
                return null;
            }
        }

        /// <summary>
        /// A null plain binding yields null, so the converters are only attached to an existing
        /// variable.
        /// </summary>
        public VariableBinding GetBinding<TOut>(
            DataAddress address,
            Func<Variant, TOut> convertReadFunc,
            Func<TOut, Variant> convertWriteFunc)
        {
            var innerBinding = this.GetBinding(address);
            if (innerBinding != null)
            {
                return new ConvertBinding<TOut>(innerBinding, convertReadFunc, convertWriteFunc);
            }

            return null;
        }

        public VariableBinding GetBinding<TOut>(
            DataAddress address,
            Func<Variant, TOut> convertReadFunc,
            Func<TOut, Variant> convertWriteFunc,
            string browseName)
        {
            return this.GetBinding(address, convertReadFunc, convertWriteFunc)?.SetBrowseName(browseName);
        }

        public VariableBinding GetBinding<TOut>(
            DataAddress address,
            Func<Variant, TOut> convertReadFunc,
            string browseName)
        {
            // The cast selects the write-converter overload, because a bare null would also match
            // the overload taking a string browseName.
            return this.GetBinding(address, convertReadFunc, (Func<TOut, Variant>)null)?.SetBrowseName(browseName);
        }

        public VariableBinding CreateBinding<TOut>(
            IVariableInfo variableInfo,
            Func<Variant, TOut> convertReadFunc,
            string browseName)
        {
            // No null check is needed, because the overload below always returns a new
            // ConvertBinding.
            return this.CreateBinding(variableInfo, convertReadFunc).SetBrowseName(browseName);
        }

        public VariableBinding CreateBinding<TOut>(
            IVariableInfo variableInfo,
            Func<Variant, TOut> convertReadFunc,
            Func<TOut, Variant> convertWriteFunc)
        {
            return new ConvertBinding<TOut>(variableInfo, convertReadFunc, convertWriteFunc);
        }

        public VariableBinding CreateBinding<TOut>(
            IVariableInfo variableInfo,
            Func<Variant, TOut> convertReadFunc,
            Func<TOut, Variant> convertWriteFunc,
            string browseName)
        {
            return this.CreateBinding(variableInfo, convertReadFunc, convertWriteFunc).SetBrowseName(browseName);
        }

        public VariableBinding GetBinding<TOut>(DataAddress address, Func<Variant, TOut> convertReadFunc)
        {
            return this.GetBinding(address, convertReadFunc, (Func<TOut, Variant>)null);
        }

        /// <summary>
        /// TOut appears in no parameter, so callers must name it explicitly, as the browse-name
        /// overload below does.
        /// </summary>
        public VariableBinding GetBinding<TOut>(
            DataAddress address,
            Func<DataSourceValue, DataSourceValue> convertReadFunc)
        {
            var innerBinding = this.GetBinding(address);
            if (innerBinding != null)
            {
                return new ConvertBinding<TOut>(innerBinding, convertReadFunc);
            }

            return null;
        }

        public VariableBinding GetBinding<TOut>(
            DataAddress address,
            Func<DataSourceValue, DataSourceValue> convertReadFunc,
            string browseName)
        {
            return this.GetBinding<TOut>(address, convertReadFunc)?.SetBrowseName(browseName);
        }

        public VariableBinding CreateBinding<TOut>(
            IVariableInfo variableInfo,
            Func<Variant, TOut> convertReadFunc)
        {
            return new ConvertBinding<TOut>(variableInfo, convertReadFunc, null);
        }

        public VariableBinding CreateBinding<TOut>(
            Func<TOut> createValueFunc,
            string browseName,
            TOut defaultValue)
        {
            // The value comes from BindingBuilder with the repository's clock; no data source is
            // involved.
            return BindingBuilder.GetBinding(createValueFunc, browseName, defaultValue, this.clock);
        }

        public VariableBinding CreateBinding<TOut>(TOut constantValue, string browseName)
        {
            return BindingBuilder.GetBinding(constantValue, browseName, this.clock);
        }

        /// <summary>
        /// Returns an empty array rather than null when no source handles the scheme, so callers
        /// can enumerate the result directly.
        /// </summary>
        public IEnumerable<IDataInfo> Query(DataAddress address, int maxDepth)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            var source = this.FindDataSource(address);
            if (source != null)
            {
                return source.Query(address, maxDepth);
            }

            return Array.Empty<IDataInfo>();
        }

        /// <summary>
        /// Without a matching source the observable never emits and never completes, so subscribers
        /// just wait.
        /// </summary>
        public IObservable<DataSourceChange> WatchStructureChanges(
            DataAddress address,
            DataSourceChangeTypes changeTypes,
            string filter,
            bool includeSubdirectories)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            return this.FindDataSource(address)?.WatchStructureChanges(
                address,
                changeTypes,
                filter,
                includeSubdirectories) ?? System.Reactive.Linq.Observable.Never<DataSourceChange>();
        }

        public IDataSource GetDataSource(DataAddress address)
        {
            return this.FindDataSource(address);
        }

        /// <summary>
        /// Only the scheme is used, so the OS and application rules apply. The result can differ
        /// from the source registered under this exact profile.
        /// </summary>
        public IDataSource GetDataSource(SourceProfile profile)
        {
            return this.FindDataSource(profile);
        }

        /// <summary>
        /// Platforms other than Windows or Linux map to None, which later keeps only sources with
        /// no OS dependency.
        /// </summary>
        private static SourceProfile.OsDependency OsEnvironment()
        {
            var osEnv = SourceProfile.OsDependency.None;
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                osEnv = SourceProfile.OsDependency.Windows;
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                osEnv = SourceProfile.OsDependency.Linux;
            }

            return osEnv;
        }

        /// <summary>
        /// Gx2 is tested after Kss, so with both flags set the result is RoX; with neither flag it
        /// is None.
        /// </summary>
        private SourceProfile.AppDependency AppEnvironment()
        {
            var appEnv = SourceProfile.AppDependency.None;
            if ((this.environment.PlatformType & Constants.PlatformFlags.Kss) != 0)
            {
                appEnv = SourceProfile.AppDependency.Kss;
            }

            if ((this.environment.PlatformType & Constants.PlatformFlags.Gx2) != 0)
            {
                appEnv = SourceProfile.AppDependency.RoX;
            }

            return appEnv;
        }

        private IDataSource FindDataSource(DataAddress address)
        {
            return this.FindDataSource(address.Scheme);
        }

        /// <summary>
        /// First keeps the sources with this scheme, then only those whose OS and application match
        /// the current ones or are None. Example on Windows with Kss: A(None, None), B(Windows,
        /// None) and C(Linux, Kss). C drops out on its OS, no remaining source names Kss, and B
        /// wins on its OS match.
        /// </summary>
        private IDataSource FindDataSource(string scheme)
        {
            var osEnv = OsEnvironment();
            var appEnv = this.AppEnvironment();

            // filter scheme
            var sources = this.dataSources.Where((source) => source.Profile.Scheme == scheme).ToArray();
            if (!sources.Any())
            {
                return null;
            }

            var sourcesWithOsEnv = sources.Where((source) =>
                source.Profile.OperatingSystem == osEnv ||
                source.Profile.OperatingSystem == SourceProfile.OsDependency.None);

            var filteredSources = sourcesWithOsEnv.Where((source) =>
                source.Profile.Application == appEnv ||
                source.Profile.Application == SourceProfile.AppDependency.None).ToArray();

            if (!filteredSources.Any())
            {
                return null;
            }

            IDataSource result = null;
            if (filteredSources.Length == 1)
            {
                result = filteredSources[0];
            }
            else if (filteredSources.Length > 1)
            {
                // With appEnv None, every remaining source passes the first test, so the first one
                // in dataSources order is taken.
                result = filteredSources.FirstOrDefault((source) => source.Profile.Application == appEnv)
                         ?? filteredSources.FirstOrDefault((source) => source.Profile.OperatingSystem == osEnv)
                         ?? filteredSources[0];
            }

            return result;
        }

        private IDataSource FindDataSource(SourceProfile profile)
        {
            return this.FindDataSource(profile.Scheme);
        }
    }
}
