/*
 * Loads data-set configurations from *.opcj JSON files, merges them across files, and writes
 * data-point changes back to those files. Every read goes through ParseAsyncInternal, which keeps
 * one deserialized DataSetConfiguration per lower-cased path in a size-limited MemoryCache. It
 * reads a file again once the file's last write time differs from the cached SourceTimestamp.
 * GetDataSets and GetDataPoints turn the files into streams and merge sets that share a node and
 * id across files; GetDataPointObservable reruns that read on each file change reported by
 * watchers over a fixed list of folders, and shares one replayed change stream per filter. Write,
 * AddDataPoint and DeleteDataPoint each read the whole file, change the configuration in memory
 * and overwrite the file with all of its sets. With the "*" filter, a cache hit returns the cached
 * object itself, so in-memory edits are seen by later reads until the file's write time changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using TorteRen.Core.Cache;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using Landalia.Reactive;
using Landalia.Reactive.FileSystem;
using Landalia.Reactive.Logger;
using Landalia.Reactive.MergeChanges;

using Microsoft.Extensions.Caching.Memory;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    public class DataSetFactory : IDataSetFactory, IDisposable
    {
        /// <summary>
        /// Used when writing files. WhenWritingDefault leaves out properties that hold their type's
        /// default, so null, zero and false values do not appear in the output; AllowTrailingCommas
        /// only affects reading.
        /// </summary>
        private static readonly JsonSerializerOptions SerializerOptions = new()
        {
            WriteIndented = true,
            AllowTrailingCommas = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
        };

        /// <summary>
        /// Name of the file that Write and AddDataPoint fall back to when a data point or data set
        /// carries no file path.
        /// </summary>
        private const string PersistenceFileName = "CustomerInfo.opcj";

        private readonly IClock clock;
        private readonly string defaultPersistenceFilePath;
        private readonly IEnvironment environment;
        /// <summary>
        /// Keyed by the lower-cased full path; ParseAsyncInternal takes a lock on this object
        /// around each access.
        /// </summary>
        private readonly MemoryCache fileCache;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Holds the Connect handles of the replayed data-point streams so that Dispose can stop
        /// them.
        /// </summary>
        private readonly CompositeDisposable connections = new();
        /// <summary>
        /// One shared, replayed change stream per filter string; an entry is removed when its
        /// stream terminates.
        /// </summary>
        private readonly ConcurrentDictionary<string, IObservable<IEnumerable<ChangeElement<DataPoint>>>> dataPointObservables =
            new();

        /// <summary>
        ///     Initializes a new instance of the <see cref="DataSetFactory" /> class.
        /// </summary>
        /// <param name="fileSystem">The file system abstraction.</param>
        /// <param name="clock">The clock abstraction.</param>
        /// <param name="environment">The environment abstraction.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     fileSystem
        ///     or
        ///     clock
        ///     or
        ///     environment
        /// </exception>
        public DataSetFactory(
            IFileSystem fileSystem,
            IClock clock,
            IEnvironment environment)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            // SizeLimit is counted in the units that each entry sets as its Size, which here is
            // the file length in bytes, so about 100 KiB of files can be cached at once. The
            // wrapped clock makes the one-minute sliding expiry follow the injected IClock.
            fileCache =
                new MemoryCache(new MemoryCacheOptions
                                {
                                    Clock = new TorteRen.Core.Cache.SystemClock(clock),
                                    SizeLimit = 102400,
                                    ExpirationScanFrequency = TimeSpan.FromMinutes(1)
                                }, SimpleLoggerFactory.Instance);
            // The folder is requested with the Create option, so the directory of the default
            // persistence path is created if it is missing.
            var storageFolder = this.environment
                                    .GetDirectoryInfo(KnownFolder.LandaliaCommonApplicationData, Environment.SpecialFolderOption.Create)
                                    .FullName;
            defaultPersistenceFilePath = fileSystem.Path.Combine(storageFolder, PersistenceFileName);
        }

        /// <summary>
        ///     Reads the DataSets from the given file.
        /// </summary>
        /// <param name="jsonFile">The json file.</param>
        /// <param name="nodeFilter">
        ///     Stream only data Sets of matching OPC UA Address Space Node, "*" matches all (default), case
        ///     insensitive
        /// </param>
        /// <returns>IEnumerable<DataSet> containing the datasets from a file.</returns>
        public IObservable<DataSet> GetDataSets(IFileInfo jsonFile, string nodeFilter = "*")
            => Observable.Defer(() => Observable.Return(ParseAsyncInternal(jsonFile, "*")))
                         // A file that cannot be read (logged where it is read) gives no data sets.
                         .Catch((AggregateException _) => Observable.Empty<DataSetConfiguration>())
                         .SelectMany(
                             configuration => configuration.DataSets
                                                           .Where(
                                                               set => nodeFilter == "*" ||
                                                                      nodeFilter.Equals(set.Node,
                                                                          StringComparison.OrdinalIgnoreCase)))
                         .Where(set => set.DataPoints.Any());

        /// <summary>
        ///     Gets the data sets from the given json files.
        /// </summary>
        /// <param name="jsonFiles">The json files.</param>
        /// <param name="nodeFilter">
        ///     Stream only data Sets of matching OPC UA Address Space Node, "*" matches all (default), case
        ///     insensitive
        /// </param>
        /// <returns>IEnumerable<DataSet>containing the datasets from a file.</returns>
        public IObservable<DataSet> GetDataSets(IEnumerable<IFileInfo> jsonFiles, string nodeFilter = "*")
            => jsonFiles.ToObservable()
                        .SelectMany(info => GetDataSets(info, nodeFilter))
                        .GroupBy(set => (set.Node + "/" + set.Id).ToLowerInvariant())
                        .SelectMany(group => group.Aggregate((dataSet, current) => dataSet.Merge(current)));

        /// <summary>
        ///     Writes the specified changed data point.
        /// </summary>
        /// <param name="dataPoint">The changed data point.</param>
        public async Task Write(DataPoint dataPoint)
        {
            // The target is the data point's own FilePath, or the default persistence file when
            // that path is null or empty.
            var json = fileSystem.FileInfo.FromFileName(string.IsNullOrEmpty(dataPoint.FilePath)
                                                            ? defaultPersistenceFilePath
                                                            : dataPoint.FilePath);
            // A data point from which no node and id can be taken is not written at all.
            if (!GetParameter(dataPoint, out _, out _, out _))
            {
                return;
            }

            // Holds every set already in the file plus this point, added or updated, so the
            // rewrite below keeps the other sets.
            DataSetConfiguration dataSetConfiguration = GetDataSetConfiguration(dataPoint, json);
            using Stream fs = json.Create();
            // Create truncates an existing file, so the serialized configuration replaces its
            // whole previous content.
            await JsonSerializer.SerializeAsync(fs, dataSetConfiguration, SerializerOptions);
        }

        /// <summary>
        ///     Adds the data point.
        /// </summary>
        /// <typeparam name="T">Type of variable value.</typeparam>
        /// <param name="node">The node.</param>
        /// <param name="datSetId">The datSetId.</param>
        /// <param name="variableName">The variable name.</param>
        /// <param name="value">The value.</param>
        /// <returns>The new datapoint</returns>
        public async Task<DataPoint> AddDataPoint<T>(string node, string datSetId, string variableName, T value)
        {
            // Lists the *.opcj files currently in the watched folders; the change stream that is
            // handed out is not used here.
            var fileInfos = GetOpcjContent(out var _);
            // Blocks until every file is read and every node/id group is merged, because each
            // group's Aggregate only emits when the group completes. When sets on several nodes
            // share this id, the last one emitted decides which file is edited.
            DataSet? dataSet = GetDataSets(fileInfos.ToEnumerable(), "*")
                               .LastOrDefaultAsync(set => datSetId.Equals(set.Id,
                                   StringComparison.OrdinalIgnoreCase))
                               .ToTask().Result;
            // When no set with this id exists in any file, the new set goes to the default
            // persistence file.
            var json = fileSystem.FileInfo.FromFileName(dataSet?.FilePath ?? defaultPersistenceFilePath);
            // The whole file is re-read, and only sets on this node are matched. The saved file
            // keeps all sets.
            DataSetConfiguration dataSetConfiguration = ParseAsyncInternal(json, "*");
            DataSet? targetDataSet =
                dataSetConfiguration.DataSets.FirstOrDefault(set =>
                    datSetId.Equals(set.Id, StringComparison.OrdinalIgnoreCase) &&
                    (node == "*" || node.Equals(set.Node, StringComparison.OrdinalIgnoreCase)));
            // Example: adding to id X on node A, when the file only has set X on node B, creates a
            // second set X on node A.
            if (targetDataSet == null)
            {
                targetDataSet = new DataSet(datSetId)
                                {
                                    Node = node, Description = $"Newly created at {clock.UtcNow:G}",
                                    SourceTimestamp = clock.UtcNow, MinSampleTime = 1000
                                };
                dataSetConfiguration.DataSets.Add(targetDataSet);
            }

            // Value is stored as the ToString text of the value, or as null for a null value;
            // DataType is the CLR short name, e.g. Int32 for an int.
            var dataPoint = new DataPoint
                            {
                                Id = variableName, Value = value?.ToString(), PushMode = true, WriteAble = true,
                                DataType = typeof(T).Name, SourceTimestamp = clock.UtcNow, MinSampleTime = 1000,
                                FolderInfo = targetDataSet.GetFolderInfo()
                            };
            // targetDataSet can be the cached object, so the new point is visible to cached reads
            // even before the file is rewritten.
            targetDataSet.DataPoints.Add(dataPoint);
            // File.Create overwrites the whole file with every set in the configuration.
            using (Stream fs = fileSystem.File.Create(json.FullName))
            {
                await JsonSerializer.SerializeAsync(fs, dataSetConfiguration, SerializerOptions);
            }

            // The returned point carries its set's FolderInfo, so a later Write gets the node and
            // id from it.
            return dataPoint;
        }

        /// <summary>
        ///     Deletes the data point.
        /// </summary>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="datSetId">The DataSet identifier.</param>
        /// <param name="variableName">The variable identifier.</param>
        /// <returns></returns>
        public async Task DeleteDataPoint(string nodeFilter, string datSetId, string variableName)
        {
            IObservable<IFileInfo> fileInfos = GetOpcjContent(out _);
            // Same lookup as in AddDataPoint: it blocks until all files are read and merged, then
            // takes the last set with this id, whatever its node.
            DataSet? dataSet = GetDataSets(fileInfos.ToEnumerable(), "*")
                               .LastOrDefaultAsync(set => datSetId.Equals(set.Id,
                                   StringComparison.OrdinalIgnoreCase))
                               .ToTask().Result;
            // An unknown id leaves every file untouched.
            if (dataSet == null)
            {
                return;
            }

            // Only this one file is rewritten.
            var json = fileSystem.FileInfo.FromFileName(dataSet.FilePath);
            // Sets on other nodes stay in the configuration that is written back below; the
            // nodeFilter only narrows which set is matched.
            DataSetConfiguration dataSetConfiguration = ParseAsyncInternal(json, "*");
            DataSet? targetDataSet = dataSetConfiguration.DataSets
                                                         .FirstOrDefault(set => datSetId.Equals(set.Id,
                                                             StringComparison.OrdinalIgnoreCase) &&
                                                             (nodeFilter == "*" || nodeFilter.Equals(set.Node,
                                                                 StringComparison.OrdinalIgnoreCase)));
            if (targetDataSet == null)
            {
                return;
            }

            // When the point is absent, nothing is written, so the file is not rewritten
            // unchanged.
            if (!targetDataSet.DataPoints.Any(point => variableName.Equals(point.Id,
                StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // Iterates a copy so that the removal inside the loop does not alter the collection
            // being enumerated.
            foreach (DataPoint dataPoint in targetDataSet.DataPoints.ToArray())
            {
                if (variableName.Equals(dataPoint.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // Removing the last point drops the whole set rather than leaving an empty
                    // one; GetDataSets skips empty sets anyway.
                    if (targetDataSet.DataPoints.Count == 1)
                    {
                        dataSetConfiguration.DataSets.Remove(targetDataSet);
                    }
                    else
                    {
                        targetDataSet.DataPoints.Remove(dataPoint);
                    }

                    // These options only set indentation, so unlike Write and AddDataPoint,
                    // properties that hold default values are written out.
                    var serializerOptions = new JsonSerializerOptions { WriteIndented = true };
                    using (Stream fs = fileSystem.File.Create(json.FullName))
                    {
                        await JsonSerializer.SerializeAsync(fs, dataSetConfiguration, serializerOptions);
                    }

                    // Only the first case-insensitive match is removed, and the file is written
                    // once.
                    break;
                }
            }
        }

        /// <summary>
        /// The first caller for a filter builds and connects the stream. Later callers with the
        /// same filter get that same instance, and their rxLogger is not used.
        /// </summary>
        public IObservable<IEnumerable<ChangeElement<DataPoint>>> GetDataPointObservable(
            string filter,
            IRxLogger rxLogger = null)
            => dataPointObservables.GetOrAdd(filter,
                nodeFilter =>
                {
                    // fileWatch reports changes to *.opcj files. fileInfos is subscribed again on
                    // each change, so the folder listing is read afresh every time.
                    var fileInfos = GetOpcjContent(out IObservable<FileSystemChanged> fileWatch);
                    // StartWith causes one full read before any change arrives. Each change then
                    // rereads all files into an array of valid points, which is handed to
                    // MergeChanges keyed by lower-cased BrowsePath#Id with DataPointEquality.
                    // Finally removes the dictionary entry when the stream ends or its connection
                    // is disposed, so the next call builds a new one. Replay(1) gives late
                    // subscribers the latest change list.
                    var dataPointChangesStream =
                        fileWatch.Log(rxLogger, "fileChange", LogLevel.Trace, null,
                                     sets => $"{sets.FullPath} - {sets.ChangeType}", DefaultScheduler.Instance)
                                 .Select(_ => Unit.Default).StartWith(Unit.Default)
                                 .SelectMany(_ => GetDataPoints(fileInfos.ToEnumerable(), nodeFilter)
                                                    .ToArray())
                                 .Log(rxLogger, "afterDataPointsParser", LogLevel.Trace, null,
                                     sets => $"Current DataPoints {sets.Length}", DefaultScheduler.Instance)
                                 .MergeChanges(
                                     true,
                                     point => (point.BrowsePath + "#" + point.Id).ToLowerInvariant(),
                                     DataPointEquality.Default
                                 )
                                 .Log(rxLogger, "dpChangeListStream", LogLevel.Trace, null, DumpChanges,
                                     DefaultScheduler.Instance)
                                 .Finally(() => dataPointObservables.TryRemove(nodeFilter, out _))
                                 .Replay(1);
                    // Connecting here starts the watchers and the first read immediately, before
                    // anyone subscribes.
                    connections.Add(dataPointChangesStream.Connect());
                    return dataPointChangesStream;
                });

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing the connections ends the shared streams, whose Finally then removes them
            // from dataPointObservables.
            fileCache.Dispose();
            connections.Dispose();
        }

        /// <summary>
        ///     Gets the data points.
        /// </summary>
        /// <param name="jsonFiles">The list of JSON files.</param>
        /// <param name="nodeFilter">
        ///     Stream only data Sets/data points of matching OPC UA Address Space Node, "*" matches all
        ///     (default), case insensitive
        /// </param>
        /// <returns>IEnumerable<DataPoint> containing the data points from a file</returns>
        public IObservable<DataPoint> GetDataPoints(IEnumerable<IFileInfo> jsonFiles, string nodeFilter = "*")
            => GetDataSets(jsonFiles, nodeFilter).SelectMany(set => set.DataPoints.Where(point => IsValid(point, set)));

        /// <summary>
        ///     Deserialize the given file and returns a class containing all data sets and their data points.
        /// </summary>
        /// <param name="jsonFile">The JSON file info.</param>
        /// <returns>DataSetConfiguration containing the data and configuration from the file</returns>
        public DataSetConfiguration Parse(IFileInfo jsonFile) => ParseAsyncInternal(jsonFile, "*");

        /// <summary>
        /// Example: "/a/b/c" gives "/a/b" as the path and "c" as the fragment. A name without a
        /// leading slash is used whole as the fragment, with "@" as the path.
        /// </summary>
        private static Uri CreateKrlVarUri(string pointSystemName)
        {
            var keyPrefix = "@";
            var key = pointSystemName;
            if (pointSystemName.StartsWith("/"))
            {
                // For the name "/" the index is 0, which gives an empty key and an empty prefix.
                var index = pointSystemName.LastIndexOf('/');
                key = pointSystemName.Substring(index + 1);
                keyPrefix = pointSystemName.Substring(0, index);
            }

            // A "#" in the path is escaped as %23 so that it is not taken as the start of the
            // fragment.
            var builder = new UriBuilder { Host = "", Scheme = "krlvar:", Path = keyPrefix.Replace("#", "%23"), Fragment = key };
            return builder.Uri;
        }

        /// <summary>
        /// Builds the trace text for one change list: a count line, then one line per change.
        /// </summary>
        private static string DumpChanges(IEnumerable<ChangeElement<DataPoint>> elements)
        {
            List<ChangeElement<DataPoint>> elementsList = elements.ToList();
            var builder = new StringBuilder($"{elementsList.Count} DataPoint Changes:\n");
            foreach (var element in elementsList)
            {
                builder.AppendLine(element.ToString());
            }

            return builder.ToString();
        }

        /// <summary>
        ///     Extracts parameters from a datapoint and returns them as "out" parameters.
        /// </summary>
        /// <param name="dataPoint">The data point.</param>
        /// <param name="node">The OPC UA address space node (out parameter).</param>
        /// <param name="id">The DataSet id (out parameter).</param>
        /// <param name="minSampleTime">The minimum sample time (out parameter).</param>
        /// <returns>True, if found, false otherwise.</returns>
        private static bool GetParameter(DataPoint dataPoint, out string node, out string id, out int minSampleTime)
        {
            // A FolderInfo, when present, takes precedence over BrowsePath.
            if (dataPoint.FolderInfo != null)
            {
                // recommended way to life, DC framework v2.2
                node = dataPoint.FolderInfo.Node;
                id = dataPoint.FolderInfo.Id;
                minSampleTime = dataPoint.FolderInfo.MinSampleTime;
            }
            else
            {
                // compatibility mode, DC framework v2.2 b/c
                var lastPathIndex =
                    dataPoint.BrowsePath
                             .IndexOf('/'); // "Telemetry/Acs"\ 
                // Splits at the first '/', so the BrowsePath "A/B/C" gives node "A" and id "B/C".
                // BrowsePath must not be null on this branch.
                if (lastPathIndex > -1)
                {
                    node = dataPoint.BrowsePath.Substring(0, lastPathIndex); // "Telemetry"\ 
                    id = dataPoint.BrowsePath.Substring(lastPathIndex + 1); // "Acs"
                }
                else
                {
                    // A BrowsePath without '/' is taken as an id on the node "CustomerInfo".
                    node = "CustomerInfo";
                    id = dataPoint.BrowsePath; // "Acs"
                }

                minSampleTime = dataPoint.MinSampleTime;
            }

            // Only a FolderInfo whose Node or Id is null can make this false; the BrowsePath
            // branch sets both.
            return node != null && id != null;
        }

        /// <summary>
        /// Rules, each logged when broken: the Id must be non-empty; Value and Url must not both be
        /// null; a non-empty Value must not come with a Url. An empty Value passes, with or without
        /// a Url.
        /// </summary>
        private static bool IsValid(DataPoint point, DataSet dataSet)
        {
            if (string.IsNullOrEmpty(point.Id))
            {
                LandaliaLogger.Error(
                    $"DataSetConfiguration: DataPoint has no Id in data set {dataSet.Id} at path {dataSet.FilePath} and will be ignored!");
                return false;
            }

            if ((point.Value == null) && (point.Url == null))
            {
                LandaliaLogger.Error(
                    $"DataSetConfiguration: No value or URL defined for the data point {point.Id} in data set {dataSet.Id} at path {dataSet.FilePath}!");
                return false;
            }

            if (!string.IsNullOrEmpty(point.Value) && (point.Url != null))
            {
                LandaliaLogger.Error(
                    $"DataSetConfiguration: Both Value and URL are defined for the data point {point.Id} in data set {dataSet.Id} at path {dataSet.FilePath}!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a new configuration holding only the sets that have an Id, not the deserialized
        /// object itself. FilePath is set first, so even an empty result names its file.
        /// </summary>
        private async Task<DataSetConfiguration> DeserializeDataSetConfiguration(IFileInfo jsonFile)
        {
            var result = new DataSetConfiguration
                         {
                             FilePath = jsonFile.FullName
                         };
            try
            {
                var options = new JsonSerializerOptions
                              {
                                  ReadCommentHandling = JsonCommentHandling.Skip,
                                  AllowTrailingCommas = true
                              };
                // The cache compares this SourceTimestamp with the file's write time. When the
                // file reports DateTime.MinValue, the clock time is stored instead, so the two
                // will not match and the file is read again on each access.
                result.SourceTimestamp = jsonFile.LastWriteTimeUtc == DateTime.MinValue
                                             ? clock.UtcNow
                                             : jsonFile.LastWriteTimeUtc;
                using (Stream stream =
                    jsonFile.OpenRead()) // close stream even in error case, else file will be locked
                {
                    var dataSetConfiguration =
                        await JsonSerializer.DeserializeAsync<DataSetConfiguration>(stream, options);
                    // A file holding the JSON literal null gives an empty configuration.
                    if (dataSetConfiguration == null)
                    {
                        return result;
                    }

                    foreach (DataSet set in dataSetConfiguration.DataSets)
                    {
                        // Id could be missing in mal-formatted json file (e.g. for new file in UMC. => fix IDFW-573)
                        if (set.Id != null)
                        {
                            // AddDataPoint and DeleteDataPoint use the set's FilePath to choose
                            // which file to rewrite.
                            set.FilePath = jsonFile.FullName;
                            set.SourceTimestamp = result.SourceTimestamp;
                            // set id with uniform format supporting opc browse path navigation
                            set.Id = set.Id.Replace("\\", "/").TrimEnd('/');
                            foreach (DataPoint point in set.DataPoints)
                            {
                                point.SourceTimestamp = result.SourceTimestamp;
                                // A MinSampleTime of -1 marks a point that takes its set's value.
                                if (point.MinSampleTime == -1)
                                {
                                    point.MinSampleTime = set.MinSampleTime;
                                }
                                //Krl variable shortcuts
                                if (!string.IsNullOrEmpty(point.SystemName))
                                {
                                    // A SystemName replaces any Url read from the file.
                                    point.Url = DataSetFactory.CreateKrlVarUri(point.SystemName);
                                }

                                // Gives each point its set's FolderInfo, which GetParameter
                                // prefers over BrowsePath.
                                point.FolderInfo = set.GetFolderInfo();
                            }

                            // check for duplicate ids
                            if (set.DataPoints.GroupBy(d => d.Id)
                                   .Any(d => d.Count() > 1))
                            {
                                // Duplicates are found by exact, case-sensitive Id, while lookups
                                // elsewhere in this class match Ids case-insensitively.
                                LandaliaLogger.Warning(
                                    $"Duplicate Id detected in DataSet {set.Id}. Only the first dataPoint will be used.");
                                // Keeps the first point per Id in file order; e.g. ids X, Y, X
                                // leave the first X and Y.
                                set.DataPoints = set.DataPoints.GroupBy(d => d.Id)
                                                    .Select(d => d.FirstOrDefault())
                                                    .ToList();
                            }

                            result.DataSets.Add(set);
                        }
                    }

                    LandaliaLogger.Info($"read file ok: {jsonFile.FullName} (DataSets={dataSetConfiguration.DataSets.Count})",
                        GetType().Name + ".DeserializeDataSetConfiguration");
                }
            }
            // A file that cannot be read is not taken as empty: the failure is neither cached nor
            // written back over the file.
            catch (JsonException exc)
            {
                LandaliaLogger.Error(exc, $"file {jsonFile.FullName} cannot be deserialized!");
                // The error is rethrown. Because callers wait on .Result, it arrives as an
                // AggregateException, which GetDataSets turns into an empty stream.
                throw;
            }
            catch (Exception exc)
            {
                LandaliaLogger.Error(exc, $"Fatal error reading file {jsonFile.FullName}!");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Builds the configuration that Write saves: the file's current sets with the point added
        /// or updated, or a one-set configuration when the file does not exist yet.
        /// </summary>
        private DataSetConfiguration GetDataSetConfiguration(DataPoint dataPoint, IFileInfo jsonFile)
        {
            if (!GetParameter(dataPoint, out var node, out var id, out var minSampleTime))
            {
                return new DataSetConfiguration();
            }

            // read existing file or create a new one
            if (jsonFile.Exists)
            {
                DataSetConfiguration dataSetConfiguration = ParseAsyncInternal(jsonFile, "*");
                // The set is matched by id alone, ignoring node, so a point whose node differs
                // from the matching set's node still goes into that set.
                DataSet set = dataSetConfiguration.DataSets
                                                  .FirstOrDefault(set =>
                                                      (set.Id != null) && set.Id.Equals(id,
                                                          StringComparison.OrdinalIgnoreCase));
                if (set == null)
                {
                    // ups, there is no DataSets with the requested 
                    set = new DataSet(id)
                          {
                              Node = node, Description = $"Newly created at {clock.UtcNow:G}",
                              SourceTimestamp = clock.UtcNow, MinSampleTime = 1000, DataPoints = new[] { dataPoint }
                          };
                    // The new set uses MinSampleTime 1000 rather than the point's own value, and
                    // the point takes the new set's FolderInfo.
                    dataPoint.FolderInfo = set.GetFolderInfo();
                    dataSetConfiguration.DataSets.Add(set);
                }
                else
                {
                    // DataSets with requested id exists, add datapoint or update existing one
                    DataPoint cacheDataPoint = set.DataPoints
                                                  .FirstOrDefault(point =>
                                                      (point.Id != null) && point.Id.Equals(dataPoint.Id,
                                                          StringComparison.OrdinalIgnoreCase));
                    if (cacheDataPoint == null)
                    {
                        // cache does not contain requested DataPoint => add it
                        set.DataPoints.Add(dataPoint);
                        // The added point takes its set's FolderInfo in place of its own.
                        dataPoint.FolderInfo = set.GetFolderInfo();
                    }
                    else
                    {
                        // update only a subset of values which might have been changed from within DC at run time;
                        // all other values (e.g. WriteAble/WriteMode which need fine tuning) remain unchanged!
                        cacheDataPoint.Url = dataPoint.Url;
                        cacheDataPoint.Description = dataPoint.Description;
                        cacheDataPoint.Value = dataPoint.Value;
                        cacheDataPoint.DataType = dataPoint.DataType;
                        cacheDataPoint.MinSampleTime = dataPoint.MinSampleTime;
                        cacheDataPoint.SystemName = dataPoint.SystemName;
                        cacheDataPoint.WriteAble = dataPoint.WriteAble;
                        // The stored timestamp is set to the clock time rather than copied from
                        // the point.
                        cacheDataPoint.SourceTimestamp = clock.UtcNow;
                    }
                }

                return dataSetConfiguration;
            }

            // create a new file
            var newSet = new DataSet(id)
                         {
                             Node = node,
                             DataPoints = new[] { dataPoint },
                             MinSampleTime = minSampleTime
                         };
            // A new file's set gets only node, id, the point and the point's MinSampleTime; no
            // Description or SourceTimestamp is set.
            return new DataSetConfiguration
                   {
                       DataSets = new[] { newSet }
                   };
        }

        /// <summary>
        /// Returns the *.opcj files present in the watched folders now, and through fileChanges a
        /// stream of later changes to such files.
        /// </summary>
        private IObservable<IFileInfo> GetOpcjContent(out IObservable<FileSystemChanged> fileChanges)
        {
            var opcjFilter = new Wildcard("*.opcj");
            // These three folders are always watched without subdirectories, and each is created
            // if it is missing.
            var systemOpcUa =
                environment.GetDirectoryInfo(KnownFolder.UserProfile, Environment.SpecialFolderOption.Create);
            var commonProductData = environment.GetDirectoryInfo(KnownFolder.CommonDocuments,
                Environment.SpecialFolderOption.Create, "Common");
            var landaliaSharedData =
                environment.GetDirectoryInfo(KnownFolder.LandaliaCommonApplicationData,
                    Environment.SpecialFolderOption.Create);

            var folderWatchList = new List<IObservable<FileSystemChanged>>
                                  {
                                      ObserveFolder(systemOpcUa), ObserveFolder(commonProductData),
                                      ObserveFolder(landaliaSharedData)
                                  };
            var fileWatchList = new List<IObservable<FileSystemChanged>>
                                {
                                    ObserveFiles(systemOpcUa), ObserveFiles(commonProductData),
                                    ObserveFiles(landaliaSharedData)
                                };

            // This folder is requested without creating it and is watched, with subdirectories,
            // only when it already exists.
            var system = environment.GetDirectoryInfo(KnownFolder.UserProfileRoamingApplicationDataDeliveryPackagesApkg,
                Environment.SpecialFolderOption.DoNotVerify);
            if (system.Exists)
            {
                folderWatchList.Add(ObserveFolder(system, true));
                fileWatchList.Add(ObserveFiles(system, true));
            }

            // Merge watches all folders at once; directory events are dropped.
            fileChanges = fileWatchList.Merge().Where(changed => !changed.IsDirectory);

            // Concat reads the folders one after another, so a folder's files are listed only
            // after the previous folder's stream completes.
            return folderWatchList.Concat()
                                  .Where(changed => !changed.IsDirectory)
                                  .Select(changed => fileSystem.FileInfo.FromFileName(changed.FullPath));

            IObservable<FileSystemChanged> ObserveFolder(IDirectoryInfo systemOpcUa1, bool includeSubdirectories = false)
            {
                return ObservableFileSystemWatcher.ObserveFolderInitialState(systemOpcUa1.FullName, opcjFilter,
                    includeSubdirectories, DefaultScheduler.Instance);
            }

            IObservable<FileSystemChanged> ObserveFiles(IDirectoryInfo directoryInfo, bool includeSubdirectories = false)
            {
                return ObservableFileSystemWatcher.ObserveFileChanges(directoryInfo.FullName, opcjFilter,
                    TimeSpan.FromSeconds(1), includeSubdirectories, 4, TaskPoolScheduler.Default);
            }
        }

        /// <summary>
        /// For a missing file, its cache entry is dropped and an empty configuration naming the
        /// file is returned, with no exception.
        /// </summary>
        private DataSetConfiguration ParseAsyncInternal(IFileInfo jsonFile, string nodeFilter)
        {
            var key = jsonFile.FullName.ToLowerInvariant();
            if (!jsonFile.Exists)
            {
                lock (fileCache)
                {
                    fileCache.Remove(key);
                }

                return new DataSetConfiguration { FilePath = jsonFile.FullName };
            }

            DataSetConfiguration configuration;
            // The lock covers both the lookup and the deserialization, so reads through the cache
            // happen one at a time.
            lock (fileCache)
            {
                configuration = GetDataSetConfiguration(jsonFile, key);
            }

            // Every caller in this class passes "*", which returns the cached instance itself. Any
            // other filter returns a new configuration whose list holds the same cached set
            // objects.
            if (nodeFilter != "*")
            {
                return new DataSetConfiguration
                       {
                           FilePath = configuration.FilePath, SourceTimestamp = configuration.SourceTimestamp,
                           DataSets = configuration.DataSets.Where(set =>
                                                       nodeFilter.Equals(set.Node, StringComparison.OrdinalIgnoreCase))
                                                   .ToList()
                       };
            }

            return configuration;
        }

        /// <summary>
        /// Example: a file cached with write time T and later rewritten no longer matches its
        /// cached SourceTimestamp, so it is read again. An entry left unused for a minute expires.
        /// </summary>
        private DataSetConfiguration GetDataSetConfiguration(IFileInfo jsonFile, string key)
        {
            if (!fileCache.TryGetValue(key, out DataSetConfiguration dataSetConfiguration) ||
                (dataSetConfiguration.SourceTimestamp != jsonFile.LastWriteTimeUtc))
            {
                // Set returns the value it was given even when the cache declines to keep an entry
                // that would exceed its size limit, so the caller still gets the parsed file.
                dataSetConfiguration = fileCache.Set(key, DeserializeDataSetConfiguration(jsonFile).Result,
                    new MemoryCacheEntryOptions
                    {
                        SlidingExpiration = TimeSpan.FromMinutes(1),
                        Size = jsonFile.Length
                    });
            }

            return dataSetConfiguration;
        }
    }
}
