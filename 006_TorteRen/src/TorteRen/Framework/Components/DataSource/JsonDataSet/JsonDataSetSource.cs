/*
 * Exposes data points from a data set factory as a browsable tree of folders and variables. The
 * first browse segment of an address selects a filter that is passed to the factory, and the
 * remaining segments plus the fragment locate a data point. Get and Query take one snapshot from
 * the factory's observable and block on it, while WatchStructureChanges stays subscribed. Data
 * points with a Url are links whose content is fetched from the repository given to Register and
 * re-addressed under the link. Plain variables are cached per address so that later Update changes
 * can refresh them in place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration;
using TorteRen.Framework.SourceProfiles;
using Landalia.Reactive.Logger;
using Landalia.Reactive.MergeChanges;
using ModuleInfo = TorteRen.Framework.Components.TraceModule.ModuleInfo;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet
{
    /// <summary>
    /// Data source over JSON data set points; besides the VariableSource operations it accepts a
    /// repository through IDataSourceConsumer for resolving linked points.
    /// </summary>
    [UsedImplicitly]
    public class JsonDataSetSource : VariableSource<JsonDataSetSourceProfile>, IDataSourceConsumer
    {
        #region Fields
        private readonly IClock clock;
        private readonly IDataSetFactory dataSetFactory;
        /// <summary>
        /// Cache of non-linked variable infos keyed case-insensitively by address; GetOrAdd keeps
        /// one instance per address so Update can refresh its value, and GetDeleteInfo removes the
        /// entry.
        /// </summary>
        private readonly ConcurrentDictionary<DataAddress, JsonDataSetVariableInfo> jsonVariableInfos = new ConcurrentDictionary<DataAddress, JsonDataSetVariableInfo>(DataAddress.Comparer.IgnoreCase);
        /// <summary>
        /// Shared info for "/", returned by Get and GetFolderInfo instead of building a new folder
        /// for the root.
        /// </summary>
        private readonly VariableFolderInfo rootFolderInfo = new VariableFolderInfo(SourceProfiles.JsonDataSetSourceProfile.Instance.CreateAddress("/"), SourceProfiles.JsonDataSetSourceProfile.Instance);
        /// <summary>
        /// Absolute depth of the last data point handled by GetDataPointInfo;
        /// GetForwardedDataPointInfos reads it to work out how many levels are left below a link,
        /// so it must be called right after GetDataPointInfo sets it.
        /// </summary>
        private int depth;
        #endregion

        #region Properties
        /// <summary>
        /// Held weakly so this source does not keep the repository alive; until Register runs, or
        /// after the target is collected, TryGetTarget fails and linked points produce nothing.
        /// </summary>
        private WeakReference<IDataSourceRepository> DataSourceRepository { get; set; } = new WeakReference<IDataSourceRepository>(null);
        #endregion

        #region Constructors
        /// <summary>
        /// Reader and writer go to the base class and are later handed to every
        /// JsonDataSetVariableInfo this source creates.
        /// </summary>
        public JsonDataSetSource(IMonitoringGroup<JsonDataSetSourceProfile> monitoring, IVariableReader<JsonDataSetSourceProfile> reader, IVariableWriter<JsonDataSetSourceProfile> writer, IDataSetFactory dataSetFactory, IClock clock) : base(SourceProfiles.JsonDataSetSourceProfile.Instance, monitoring, reader, writer)
        {
            this.dataSetFactory = dataSetFactory ?? throw new ArgumentNullException(nameof(dataSetFactory));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }
        #endregion

        #region Methods
        public void Register(IDataSourceRepository dataSourceRepository)
        {
            if (dataSourceRepository is null)
                throw new ArgumentNullException(nameof(dataSourceRepository));
            DataSourceRepository = new WeakReference<IDataSourceRepository>(dataSourceRepository);
        }

        /// <summary>
        /// Returns null without adding when anything already exists at the address or the browse
        /// path is empty. Browse parts a, b, c give filter a and path b/c, with the fragment as the
        /// point name. After the factory adds the point it is resolved again through
        /// GetDataPointInfo, and a folder result becomes null through the cast.
        /// </summary>
        public override async Task<IVariableInfo> AddVariable<T>(DataAddress address, T value)
        {
            Profile.VerifyAddress(address);
            IsFilterRoot(address, out var filter);
            var name = address.Fragment;
            var exists = Get(address) != null;
            if (exists)
            {
                return null;
            }
            var pathParts = address.GetBrowsePath(false);
            if (pathParts.Length < 1) return null;
            var path = string.Join("/", pathParts.Skip(1));
            var dataPoint =
                await dataSetFactory.AddDataPoint(filter, path, name, value);
            return GetDataPointInfo(dataPoint, 100).FirstOrDefault() as IVariableInfo;
        }

        /// <summary>
        /// Folders have no storage of their own here, so deleting one means deleting every variable
        /// found below it, up to 100 levels, recursing into nested folders. The returned info is
        /// the one read before any deletion.
        /// </summary>
        public override async Task<IFolderInfo> DeleteFolder(DataAddress address)
        {
            Profile.VerifyAddress(address);
            var info = Get(address);
            if (info is not IFolderInfo folderInfo)
            {
                return null;
            }

            var entries = Query(address, 100);
            foreach (var dataInfo in entries)
            {
                if (dataInfo is IVariableInfo variableInfo)
                {
                    await DeleteVariable(variableInfo.Address);
                    continue;
                }
                if (dataInfo is IFolderInfo entryFolderInfo)
                {
                    await DeleteFolder(entryFolderInfo.Address);
                }
            }

            return folderInfo;
        }

        /// <summary>
        /// The info is read before the factory deletes the point, so the caller gets the removed
        /// variable back; a folder or unknown address yields null.
        /// </summary>
        public override async Task<IVariableInfo> DeleteVariable(DataAddress address)
        {
            Profile.VerifyAddress(address);
            IsFilterRoot(address, out var filter);
            var name = address.Fragment;
            var info = Get(address);
            if (info is not IVariableInfo dataInfo)
            {
                return null;
            }
            var pathParts = address.GetBrowsePath(false);
            if (pathParts.Length < 1) return null;
            var path = string.Join("/", pathParts.Skip(1));
            await dataSetFactory.DeleteDataPoint(filter, path, name);
            return dataInfo;
        }

        /// <summary>
        /// A one-segment address is a filter root and is answered as a folder without asking the
        /// factory. Other addresses are looked up in the first snapshot only (Take(1)) with deleted
        /// elements dropped, and .Result blocks until that snapshot arrives.
        /// </summary>
        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);
            if (address.IsRoot)
                return rootFolderInfo;
            if (IsFilterRoot(address, out var filter))
                return GetFolderInfo(Profile.CreateAddress("/" + filter), null);

            var variableName = address.Fragment;

            var obs = dataSetFactory.GetDataPointObservable(filter, OpcTraceRxLogger<ModuleInfo>.Instance)
                .Take(1)
                .IgnoreDeleted()
                .SelectMany(changeElements => changeElements)
                .Where(ce => MatchPath(address, ce.Data));

            // A folder address exists when any matching data point lies at or below it. Its
            // description comes from the first such point's FolderInfo, and null is returned when
            // none match.
            if (!address.HasFragment)
            {
                var folderInfo = obs
                    .FirstOrDefaultAsync()
                    .Select(ce => (ce?.Data == null) ? null : GetFolderInfo(address, ce.Data.FolderInfo?.Description))
                    .ToTask().Result;

                return folderInfo;
            }

            // A variable must match both the fragment, as the point Id, and the whole local path,
            // as the point BrowsePath, ignoring case and surrounding slashes; with no match
            // FirstOrDefaultAsync yields null.
            var variableInfo = obs.FirstOrDefaultAsync(ce => ce.Data.Id != null && ce.Data.Id.Equals(variableName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(ce.Data.BrowsePath?.Trim('/'), address.NormalizedLocalPath.Trim('/'), StringComparison.OrdinalIgnoreCase))
                .Select(ce => ce == null ? null : GetDataPointInfo(ce.Data, 100).FirstOrDefault())
                .ToTask().Result;

            return variableInfo;
        }

        /// <summary>
        /// maxDepth counts levels below the start, and EnumerateFolder compares absolute depths.
        /// For example, a start with two browse parts has startDepth 1, so maxDepth 1 becomes limit
        /// 2. A zero depth or an unknown address yields an empty sequence.
        /// </summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            Profile.VerifyAddress(startAddress);
            if (maxDepth == 0)
                return Array.Empty<IDataInfo>();
            var startDepth = startAddress.GetBrowsePath(true).Length - 1;
            var info = Get(startAddress);
            var enumeration = info switch
            {
                IVariableInfo dataInfo => new IDataInfo[] { dataInfo },
                IFolderInfo folderInfo => EnumerateFolder(folderInfo, maxDepth + startDepth),
                _ => Array.Empty<IDataInfo>()
            };

            return enumeration;
        }

        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes,
            string filter, bool includeSubdirectories)
        {
            // The first browse segment picks the factory filter, and MatchPath then limits the
            // stream to points at, below or linked above the start address.
            IsFilterRoot(startAddress, out var rootFilter);
            // Unlike Get and Query, this stays subscribed for the full change stream. None
            // yields nothing, Add is reported as Create, Update only refreshes cached values,
            // and a change passes only when all its type bits are in changeTypes.
            return dataSetFactory.GetDataPointObservable(rootFilter, OpcTraceRxLogger<ModuleInfo>.Instance).IgnoreNone()
                .SelectMany(changeElements => changeElements)
                .Where(ce => MatchPath(startAddress, ce.Data))
                .Select<ChangeElement<DataPoint>, IEnumerable<DataSourceChange>>(ce => ce.Change switch
                {
                    ChangeType.None => Array.Empty<DataSourceChange>(),
                    ChangeType.Add => GetDataPointInfo(ce.Data, 100).Select(info => new DataSourceChange(DataSourceChangeTypes.Created, info)),
                    ChangeType.Update => Update(ce.Data),
                    ChangeType.Delete => GetDeleteInfo(ce.Data),
                    _ => throw new ArgumentOutOfRangeException(),
                }).SelectMany(c => c).Where(change => (change.ChangeType & changeTypes) == change.ChangeType);
        }
        #endregion

        #region Utils
        /// <summary>
        /// Turns a link point's fragment into an ordinary path segment. Local path /f with fragment
        /// link and relative path sub gives /f/link/sub.
        /// </summary>
        private static DataAddress GetForwardedFolderAddress(DataAddress address, string relativePath = null)
        {
            var relative = string.IsNullOrEmpty(relativePath) ? "" : "/" + relativePath;
            var fragment = address.HasFragment ? "/" + address.Fragment : "";
            return SourceProfiles.JsonDataSetSourceProfile.Instance.CreateAddress(address.NormalizedLocalPath + fragment + relative);
        }

        /// <summary>
        /// Same mapping as GetForwardedFolderAddress, but the result names a variable, with name as
        /// its fragment.
        /// </summary>
        private static DataAddress GetForwardedVariableAddress(DataAddress address, string name, string relativePath = null)
        {
            if (address is null)
                throw new ArgumentNullException(nameof(address));
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            var relative = string.IsNullOrEmpty(relativePath) ? "" : "/" + relativePath;
            var fragment = address.HasFragment ? "/" + address.Fragment : "";
            return SourceProfiles.JsonDataSetSourceProfile.Instance.CreateAddress(address.NormalizedLocalPath + fragment + relative, name);
        }

        /// <summary>
        /// The filter is always the first browse segment; the address is a filter root only when
        /// that segment is the whole browse path.
        /// </summary>
        private static bool IsFilterRoot(DataAddress address, out string filter)
        {
            var browsePath = address.GetBrowsePath(true);
            filter = browsePath[0];
            return browsePath.Length == 1;
        }

        /// <summary>
        /// An empty path matches every point. Otherwise a point matches when its BrowsePath equals
        /// the path or lies under it. Path f/x matches BrowsePath f/x/y. A linked point also
        /// matches when the path is the link itself (BrowsePath/Id) or lies under it, so f/link/sub
        /// matches the point with BrowsePath f and Id link.
        /// </summary>
        private static bool MatchPath(DataAddress address, DataPoint dataPoint)
        {
            var path = address.NormalizedLocalPath.Trim('/');
            var dataPointPath = dataPoint.BrowsePath;
            var linkPath = dataPointPath + "/" + dataPoint.Id;
            return path.Length == 0
                || dataPointPath.Equals(path, StringComparison.OrdinalIgnoreCase)
                || dataPointPath.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase)
                || (dataPoint.Url != null && (path.Equals(linkPath, StringComparison.OrdinalIgnoreCase)
                    || path.StartsWith(linkPath + "/", StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Truncated points below the depth limit collapse to the same folder address, so Distinct
        /// keeps one entry per address. ToEnumerable makes the blocking snapshot read happen when
        /// the caller enumerates.
        /// </summary>
        private IEnumerable<IDataInfo> EnumerateFolder(IFolderInfo folder, int maxDepth)
        {
            if (maxDepth == 0)
                return Array.Empty<IDataInfo>();
            IsFilterRoot(folder.Address, out var filter);
            return dataSetFactory.GetDataPointObservable(filter, OpcTraceRxLogger<ModuleInfo>.Instance).Take(1)
                .IgnoreDeleted()
                .SelectMany(changeElements => changeElements)
                .Where(ce => MatchPath(folder.Address, ce.Data))
                .SelectMany(element => GetDataPointInfo(element.Data, maxDepth))
                .Where(info => info != null).Distinct(info => info.Address)
                .ToEnumerable();
        }

        /// <summary>
        /// Points deeper than maxDepth are cut back to a folder at that depth built from
        /// FolderInfo. Node plus the first maxDepth segments of FolderInfo.Id are used, so Id a/b/c
        /// with maxDepth 2 gives folder /Node/a/b. The description is kept only when no segment was
        /// cut. Points without a FolderInfo Id are then dropped.
        /// </summary>
        private IEnumerable<IDataInfo> GetDataPointInfo(DataPoint dataPoint, int maxDepth)
        {
            var address = ToAddress(dataPoint);
            depth = address.GetBrowsePath(true).Length - 1;
            if (depth > maxDepth)
            {
                if (string.IsNullOrEmpty(dataPoint.FolderInfo?.Id))
                {
                    return Array.Empty<IDataInfo>();
                }
                var path = string.Join("/", dataPoint.FolderInfo.Id.Split('/').Take(maxDepth));
                var folderAddress = Profile.CreateAddress("/" + dataPoint.FolderInfo.Node + "/" + path);
                var description = maxDepth == dataPoint.FolderInfo.Id.Split('/').Length ? dataPoint.FolderInfo.Description : "";
                var dataInfo = new[] { GetFolderInfo(folderAddress, description) };

                return dataInfo;
            }

            // A point without a Url is a plain variable and comes from, or is added to, the cache.
            if (dataPoint.Url == null)
            {
                var dataInfo = new IDataInfo[] { jsonVariableInfos.GetOrAdd(address, new JsonDataSetVariableInfo(address, Reader, Writer, dataPoint)) };
                return dataInfo;
            }

            if (!DataSourceRepository.TryGetTarget(out var repo)) return Enumerable.Empty<DataInfo.DataInfo>();

            return GetForwardedDataPointInfos(dataPoint, maxDepth, repo, address);
        }

        /// <summary>
        /// For a deleted link with a fragment the target variable is read from the repository to
        /// build the reported info. Otherwise the link's folder (local path plus fragment as a
        /// segment) is reported as deleted. A plain point is taken out of the cache, or a fresh
        /// info is built when none was cached.
        /// </summary>
        private IEnumerable<DataSourceChange> GetDeleteInfo(DataPoint dataPoint)
        {
            var address = ToAddress(dataPoint);
            if (dataPoint.Url != null)
            {
                if (!DataSourceRepository.TryGetTarget(out var repo))
                {
                    return Array.Empty<DataSourceChange>();
                }

                var url = new DataAddress(dataPoint.Url);
                if (dataPoint.Url.Fragment != string.Empty)
                {
                    if (repo.Get(url) is not IVariableInfo dataInfo)
                    {
                        return Array.Empty<DataSourceChange>();
                    }

                    return new[] { new DataSourceChange( DataSourceChangeTypes.Deleted, new JsonDataSetVariableInfo(address, Reader, Writer, dataInfo, dataPoint)) };
                }

                return new[] { new DataSourceChange( DataSourceChangeTypes.Deleted, GetFolderInfo(GetForwardedFolderAddress(address), null) ) };
            }

            if (!jsonVariableInfos.TryRemove(address, out var variableInfo))
            {
                variableInfo = new JsonDataSetVariableInfo(address, Reader, Writer, dataPoint);
            }
            return new[] { new DataSourceChange(DataSourceChangeTypes.Deleted, variableInfo) };
        }

        /// <summary>
        /// Folder addresses must not carry a fragment; the root address maps to the shared root
        /// folder info.
        /// </summary>
        private VariableFolderInfo GetFolderInfo(DataAddress folderAddress, string description)
        {
            if (folderAddress.HasFragment)
            {
                throw new ArgumentException($"The address {folderAddress} is not valid for a JSON DataSet!", nameof(folderAddress));
            }
            return !folderAddress.IsRoot ? new VariableFolderInfo(folderAddress, SourceProfile, description) : rootFolderInfo;
        }

        /// <summary>
        /// A link with a fragment points at one variable, which is wrapped under the link point's
        /// own address. A link without a fragment is queried for the levels left after the depth
        /// recorded by GetDataPointInfo. Each result is re-addressed relative to the link target:
        /// target /other/root with variable /other/root/sub named v becomes v under /f/link/sub for
        /// a link at /f with Id link. Results outside the target are dropped, and folders are kept
        /// only when more than one level remains.
        /// </summary>
        private IEnumerable<IDataInfo> GetForwardedDataPointInfos(DataPoint dataPoint, int maxDepth, IDataSourceRepository repo, DataAddress dataPointAddress)
        {
            var url = new DataAddress(dataPoint.Url ?? throw new ArgumentOutOfRangeException(nameof(dataPoint), $"The data point {dataPoint.Id} has no valid url!"));
            string forwardedRoot = url
                .NormalizedLocalPath
                .Trim('/');
            if (url.HasFragment)
            {
                if (repo.Get(url) is not IVariableInfo info)
                {
                    return Array.Empty<IDataInfo>();
                }

                IDataInfo[] result = { new JsonDataSetVariableInfo(dataPointAddress, Reader, Writer, info, dataPoint) };

                return result;
            }

            var restDepth = maxDepth - depth;
            var infos = repo.Query(url, restDepth).Where(info => info != null).Select(info =>
            {
                var reference = info.Address.NormalizedLocalPath.Trim('/');
                if (!reference.StartsWith(forwardedRoot, StringComparison.OrdinalIgnoreCase)) return null;
                var restPath = reference.Substring(forwardedRoot.Length).Trim('/');
                switch (info)
                {
                    case IVariableInfo variableInfo:
                        return (IDataInfo)new JsonDataSetVariableInfo(
                            GetForwardedVariableAddress(dataPointAddress, variableInfo.BrowseName, restPath),
                            Reader, Writer, variableInfo, dataPoint);
                    case IFolderInfo folderInfo when restDepth > 1:
                        {
                            var folderAddress = GetForwardedFolderAddress(dataPointAddress, restPath);
                            return GetFolderInfo(folderAddress, folderInfo.Description);
                        }
                }

                return null;
            }).Where(info => info != null);
            return infos;
        }

        /// <summary>
        /// The point's BrowsePath, which starts with the filter segment, becomes the local path,
        /// and its Id becomes the fragment; points without an Id are rejected.
        /// </summary>
        private DataAddress ToAddress(DataPoint dataPoint)
        {
            if (dataPoint.Id == null)
            {
                throw new ArgumentNullException(nameof(dataPoint));
            }
            return Profile.CreateAddress("/" + dataPoint.BrowsePath, dataPoint.Id);
        }

        /// <summary>
        /// Only cached variables with a non-null value are refreshed, stamped with the clock's
        /// current UTC time; updates never become structure changes.
        /// </summary>
        private IEnumerable<DataSourceChange> Update(DataPoint dataPoint)
        {
            if (dataPoint.Value != null && jsonVariableInfos.TryGetValue(ToAddress(dataPoint), out var variableInfo))
            {
                variableInfo.Update(dataPoint, clock.UtcNow);
            }
            return Enumerable.Empty<DataSourceChange>();
        }
        #endregion
    }
}
