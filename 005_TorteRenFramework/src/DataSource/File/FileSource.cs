/*
 * Maps a file system, reached through IFileSystem, onto data items and change notifications. Query
 * and Get turn profile-verified addresses into file or directory items built by the abstract
 * factory methods, and GetDataInfo tries a file first and a directory second.
 * WatchStructureChanges resolves its root the same way and then subscribes to a shared watcher
 * sequence, cached per folder, filter and subdirectory flag. ToDataSourceChanged turns that
 * sequence's raw events back into items through Get.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using TorteRen.Core.String;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.File;
using Landalia.Reactive;
using Landalia.Reactive.FileSystem;
using Landalia.Reactive.Logger;

namespace TorteRen.Framework.DataSource.File
{
    /// <summary>
    /// Default File Source
    /// </summary>
    public abstract class FileSource<TProfile> : IFileSource, IDataSource<TProfile> where TProfile : FileSourceProfile
    {
        /// <summary>
        /// Cache of watcher sequences keyed case-insensitively by folder name, filter and
        /// subdirectory flag, so equal requests share one sequence.
        /// </summary>
        private readonly ConcurrentDictionary<string, IObservable<DataSourceChange>> observables =
            new ConcurrentDictionary<string, IObservable<DataSourceChange>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Creates a new instance of type <see cref="FileSource{TProfile}"/>.
        /// </summary>
        /// <param name="profile">Sets the source profile for this file source.</param>
        /// <param name="fileSystem">Sets the <see cref="IFileSystem"/> wrapper for .NET <see cref="System.IO"/> interface.</param>
        /// <exception cref="ArgumentNullException">An argument is null.  It can be <paramref name="fileSystem"/> or
        /// <paramref name="profile"/>.</exception>
        protected FileSource(TProfile profile, IFileSystem fileSystem)
        {
            FileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));

            SourceProfile = profile ?? throw new ArgumentNullException(nameof(profile));
        }

        public TProfile SourceProfile { get; }

        public SourceProfile Profile => SourceProfile;

        #region IDataSource Methods
        /// <inheritdoc />
        /// <exception cref="ArgumentException"> The path <paramref name="startAddress" /> is not rooted.<br />- or -<br />
        /// The directory 'path' of <paramref name="startAddress" /> does not exist.</exception>
        public virtual IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            // This is an iterator, so verification and the exceptions below only happen when
            // enumeration starts, not when Query is called.
            Profile.VerifyAddress(startAddress);

            var path = startAddress.LocalPath;
            // A depth of zero yields nothing, before the path is even checked.
            if (maxDepth == 0)
            {
                yield break;
            }

            if (!FileSystem.Path.IsPathRooted(path))
            {
                throw new ArgumentException("Path " + path + " is not rooted!");
            }

            if (!FileSystem.Directory.Exists(path))
            {
                throw new ArgumentException("Path " + path + " doesn't exist!");
            }

            var query = Uri.UnescapeDataString(startAddress.Query);
            // The query is unescaped and its leading '?' is dropped to form the search pattern; no
            // query means '*'.
            var searchPattern = string.IsNullOrEmpty(query) ? "*" : query.TrimStart('?');

            // Any depth above 1 searches the whole tree, not just that many levels; 1 or less,
            // including negative values, searches only the top directory.
            var entries = FileSystem.Directory.EnumerateFileSystemEntries(path, searchPattern,
                maxDepth > 1 ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

            foreach (var fullName in entries)
            {
                var fileInfo = FileSystem.FileInfo.FromFileName(fullName);
                // The address is built from the entry's full name as reported by the file info,
                // not from the raw enumerated string.
                var newAddress = Profile.CreateAddress(fileInfo.FullName);

                if (fileInfo.Exists)
                {
                    yield return GetFileDataInfo(newAddress, fileInfo);
                }
                else if (FileSystem.Directory.Exists(path))
                {
                    yield return GetDirectoryDataInfo(newAddress, FileSystem.DirectoryInfo.FromDirectoryName(fullName));
                }
            }
        }

        protected abstract DataInfo.DataInfo GetDirectoryDataInfo(DataAddress dataAddress,
            IDirectoryInfo directoryInfo);
        protected abstract DataInfo.DataInfo GetFileDataInfo(DataAddress dataAddress, IFileInfo fileInfo);

        /// <inheritdoc />
        /// <exception cref="ArgumentException">The <paramref name="address"/> is not rooted.</exception>
        public virtual IDataInfo Get(DataAddress address)
        {
            // Unlike Query this runs eagerly; it returns null when neither a file nor a directory
            // exists at the path.
            Profile.VerifyAddress(address);

            var path = address.LocalPath;

            if (!FileSystem.Path.IsPathRooted(path))
            {
                throw new ArgumentException($"Path {path} is not rooted!");
            }

            // Search patterns belong to Query only, so an address that carries a query is rejected
            // here.
            if (address.HasQuery)
            {
                throw new ArgumentException($"Queries are not supported for Get: {address.Query}!");
            }

            return GetDataInfo(path);
        }

        /// <inheritdoc />
        public virtual IObservable<DataSourceChange> WatchStructureChanges(
            DataAddress startAddress,
            DataSourceChangeTypes changeTypes,
            string filter,
            bool includeSubdirectories)
        {
            Profile.VerifyAddress(startAddress);

            var dataInfo = GetDataInfo(startAddress.LocalPath);
            // A missing root gives a sequence that never emits or completes, rather than an error.
            if (dataInfo == null)
            {
                return Observable.Never<DataSourceChange>();
            }

            if (!(dataInfo is FolderDataInfo<TProfile> folderInfo))
            {
                throw new InvalidOperationException($"The root '{startAddress.LocalPath}' is not a directory!");
            }


            // Only changes whose type flag is set pass, e.g. Created|Deleted drops Changed and
            // Renamed events; the cached sequence is not filtered by type, so it can be shared by
            // callers with different changeTypes.
            return GetFolderChangesObservable(folderInfo, filter, includeSubdirectories)
                .Where(change => changeTypes.HasFlag(change.ChangeType));
        }
        #endregion

        /// <summary>
        /// Shortcut to the <see cref="IFileSystem"/> interface for file accesses.
        /// </summary>
        public IFileSystem FileSystem { get; }

        #region Methods

        /// <summary>
        /// Overridable; its result is used both in the cache key and as the folder actually
        /// watched.
        /// </summary>
        protected virtual string GetAbsoluteFullName(FolderDataInfo<TProfile> folderInfo)
        {
            return folderInfo.Info.FullName;
        }

        private DataInfo.DataInfo GetDataInfo(string path)
        {
            // A file is tried first; only when no file exists is the path checked as a directory,
            // and null means neither exists.
            var fileInfo = FileSystem.FileInfo.FromFileName(path);
            // The address is built before existence is known, from the full name of the file info.
            var address = Profile.CreateAddress(fileInfo.FullName);

            if (!fileInfo.Exists)
            {
                return FileSystem.Directory.Exists(path)
                    ? GetDirectoryDataInfo(address, FileSystem.DirectoryInfo.FromDirectoryName(path))
                    : null;
            }

            return GetFileDataInfo(address, fileInfo);
        }

        private IObservable<DataSourceChange> GetFolderChangesObservable(
            FolderDataInfo<TProfile> folderInfo, string filter, bool includeSubdirectories)
        {
            // The key looks like folder#filter#True. GetOrAdd may run the factory more than once
            // under concurrent calls, but only one result is stored and returned to every caller.
            return observables.GetOrAdd($"{GetAbsoluteFullName(folderInfo)}#{filter}#{includeSubdirectories}",
                path =>
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                        $"Create ObservableFileSystemWatcher for path '{folderInfo.Address.LocalPath}' " +
                        $"filter pattern '{filter}' {(includeSubdirectories ? "with" : "without")} sub dirs!",
                        GetType().Name + ".GetFolderChangesObservable");

                    // Each raw event is logged at debug level, mapped through ToDataSourceChanged,
                    // and dropped when that gives null. Publish().RefCount() starts one watcher
                    // for the first subscriber, shares it with later ones and stops it when the
                    // last one unsubscribes; a later subscriber starts it again.
                    return
                        ObservableFileSystemWatcher.ObserveFolderChanges(GetAbsoluteFullName(folderInfo),
                                new Wildcard(filter), TimeSpan.FromMilliseconds(500), includeSubdirectories, 4, DefaultScheduler.Instance)
                            .Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, $"fileChg({folderInfo.Info.Name} - {filter})",
                                LogLevel.Debug, scheduler: DefaultScheduler.Instance,
                                selector: changed => $"{changed.Name} {changed.ChangeType.ToString()}")
                            .Select(ToDataSourceChanged)
                            .Where(change => change != null)
                            .Publish().RefCount();
                });
        }

        /// <summary>
        /// Created, changed and renamed entries are resolved again with Get; an entry already gone
        /// gives no change (null), which is skipped. Deleted entries carry only their address.
        /// </summary>
        private DataSourceChange ToDataSourceChanged(FileSystemChanged changed)
        {
            // The address comes from the changed entry's full path; for a rename this is the new
            // path.
            var address = Profile.CreateAddress(changed.FullPath);


            switch (changed.ChangeType)
            {
                case WatcherChangeTypes.Changed:
                    return Get(address) is { } changedInfo ? new DataSourceChange(DataSourceChangeTypes.Changed, changedInfo) : null;

                case WatcherChangeTypes.Created:
                    return Get(address) is { } createdInfo ? new DataSourceChange(DataSourceChangeTypes.Created, createdInfo) : null;

                case WatcherChangeTypes.Deleted:
                    return new DataSourceChange(DataSourceChangeTypes.Deleted, address);

                case WatcherChangeTypes.Renamed:
                    // A rename gives one change that carries the new item and the old address,
                    // taken from the OldFullPath of the rename event.
                    return Get(address) is { } renamedInfo ? new DataSourceChange(renamedInfo,
                        Profile.CreateAddress(((FileSystemRenamed) changed).OldFullPath)) : null;

                // An unexpected change type throws inside Select, which ends the shared sequence
                // with an error for all of its subscribers.
                case WatcherChangeTypes.All: // This will never be sent as event notification
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
