/*
 * Turns file-system watcher events into Rx sequences of FileSystemChanged values. Some variants
 * first report a directory's current contents as Created events. Each public entry point checks
 * the directory through the shared FileSystem property. It then builds a watcher inside
 * Observable.Using, so every subscription gets its own watcher, which is disposed when that
 * subscription ends. The watcher's events are merged, wrapped as FileSystemChanged or
 * FileSystemRenamed, passed through GroupedSample keyed by name, and matched against a Wildcard.
 * The initial-state variants concatenate the snapshot before the live stream, so the watcher is
 * only created after the snapshot completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using JetBrains.Annotations;
using TorteRen.Core.String;
using TorteRen.Core.Trace;
using Landalia.Reactive.FileSystem;
using Landalia.Reactive.Logger;

namespace Landalia.Reactive
{
    ///
    /// Creates Observers for communication with the filesystem
    /// Provides everything nessesary for <see cref="path"/>
    /// to handle with <see cref="filesystemwatcher"/>
    /// and <see cref="Observable"/>
    ///
    public static class ObservableFileSystemWatcher
    {
        /// <summary>
        /// Every directory check, enumeration and watcher below goes through this property, so
        /// assigning another IFileSystem redirects all later calls, including those made by
        /// sequences already built but not yet subscribed.
        /// </summary>
        public static IFileSystem FileSystem { get; set; } =
            new System.IO.Abstractions.FileSystem();

        /// <summary>
        /// Creates FileChanged or FileRenamed and puts objects in single Event
        /// </summary>
        /// <param name="rootPath">Parent directory path</param>
        /// <param name="fullPath">Root + FileName</param>
        /// <param name="oldName">old file name</param>
        /// <param name="changeType">WatcherChangeType, possible values Created and Renamed</param>
        /// <param name="isDirectory"> directory or file</param>
        public static FileSystemChanged CreateFileChangedEvent(
            [NotNull] string rootPath,
            [NotNull] string fullPath,
            string oldName,
            WatcherChangeTypes changeType,
            bool isDirectory)
        {
            if (rootPath == null) throw new ArgumentNullException(nameof(rootPath));
            if (fullPath == null) throw new ArgumentNullException(nameof(fullPath));
            // The prefix check ignores case, but the name below is cut by length alone. For root
            // "C:\a" and full path "c:\A\b.txt" the name is "b.txt".
            if (!fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The full path " + fullPath + " must start with " + rootPath,
                    nameof(fullPath));

            // The name is the part after the root, without leading separators. For root "C:\a"
            // and full path "C:\a\b.txt" the name is "b.txt". When the full path equals the root,
            // the name is empty.
            var name = fullPath.Length > rootPath.Length
                ? fullPath.Substring(rootPath.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                : string.Empty;

            // Every change type except Renamed, including Deleted and Changed, gives a plain
            // FileSystemChanged, and oldName is ignored.
            if (changeType != WatcherChangeTypes.Renamed)
                return new FileSystemChanged(new FileSystemEventArgs(changeType, rootPath, name), isDirectory);

            // For a rename, oldName is taken as given. Name and old name are both relative to
            // rootPath.
            return new FileSystemRenamed(new RenamedEventArgs(WatcherChangeTypes.Renamed, rootPath, name, oldName),
                isDirectory);
        }

        public static FileSystemChanged CreateFileCreatedEvent(string rootPath, string fullPath,
            bool isDirectory = false)
        {
            // The old name is empty because a creation has no previous name. The initial-state
            // snapshot uses this to report existing entries.
            return CreateFileChangedEvent(rootPath, fullPath, string.Empty, WatcherChangeTypes.Created, isDirectory);
        }

        /// <summary>
        /// Creates observable with file initial state and watcher events
        /// </summary>
        public static IObservable<FileSystemChanged> ObserveFileChanges(IFileInfo file, TimeSpan duration,
            bool includeSubdirectories, int bufferSize, IScheduler scheduler)
        {
            // The watcher observes the file's whole parent folder. The file name becomes a
            // Wildcard, so only events whose name matches it get through.
            var rootPath = Path.GetDirectoryName(file.FullName);
            var filter = new Wildcard(file.Name);

            return ObserveFileChanges(rootPath, filter, duration, includeSubdirectories, bufferSize, scheduler);
        }

        /// <summary>
        /// Creates observable without initial state from a file with watcher events
        /// </summary>
        public static IObservable<FileSystemChanged> ObserveFileChanges(
            string path,
            Wildcard filter,
            TimeSpan duration,
            bool includeSubdirectories,
            int bufferSize,
            IScheduler scheduler)

        {
            // bufferSize multiplies 4096 bytes in CreateFileSystemWatcher, so 1 to 8 means 4 KB to
            // 32 KB here. ObserveFolderChanges allows up to 16.
            if (bufferSize <= 0 || bufferSize > 8)
                throw new ArgumentOutOfRangeException(nameof(bufferSize));

            // A missing directory yields a sequence that completes at once, whereas
            // ObserveFolderChanges returns one that never completes.
            if (!FileSystem.Directory.Exists(path))
                return Observable.Empty<FileSystemChanged>();

            // Watches FileName and LastWrite, includes Changed events, and marks every event as a
            // file. Retry sits inside Using, so after a watcher error (see
            // ConnectFileWatcherEvents) the event stream is resubscribed on the same watcher
            // instance, for at most 5 subscriptions in total. After that the error reaches the
            // subscriber.
            return Observable.Defer(() => Observable
                .Using(
                    () => CreateFileSystemWatcher(path, NotifyFilters.FileName | NotifyFilters.LastWrite,
                        includeSubdirectories, bufferSize),
                    fsw => Observable.Retry(
                        ConnectFileWatcherEvents(fsw, true, scheduler)
                            .Select(p => CreateFileChangedEvent(p.EventArgs, false))
                            .GroupedSample(e => e.Name, duration, scheduler)
                            .Where(e => e.MatchFilter(filter)), 5)));
        }

        /// <summary>
        /// This overload always watches the top directory only.
        /// </summary>
        public static IObservable<FileSystemChanged> ObserveFileChanges(
            IFileInfo file,
            TimeSpan duration,
            int bufferSize,
            IScheduler scheduler)
        {
            var rootPath = Path.GetDirectoryName(file.FullName);
            var filter = new Wildcard(file.Name);

            return ObserveFileChanges(rootPath, filter, duration, false, bufferSize, scheduler);
        }

        public static IObservable<FileSystemChanged> ObserveFileChangesWithInitialState(
            string path,
            Wildcard filter,
            TimeSpan delayTime,
            bool includeSubdirectories,
            int bufferSize,
            IScheduler scheduler)
        {
            // Concat subscribes to the live watcher only after the snapshot has completed, so
            // snapshot events always come first.
            return ObserveFolderInitialState(path, filter, includeSubdirectories, scheduler)
                .Concat(ObserveFileChanges(path, filter, delayTime, includeSubdirectories, bufferSize, scheduler));
        }

        public static IObservable<FileSystemChanged> ObserveFileChangesWithInitialState(
            IFileInfo file,
            TimeSpan delayTime,
            int bufferSize,
            IScheduler scheduler)
        {
            var rootPath = Path.GetDirectoryName(file.FullName);
            var filter = new Wildcard(file.Name);

            return ObserveFileChangesWithInitialState(rootPath, filter, delayTime, false, bufferSize, scheduler);
        }

        public static IObservable<FileSystemChanged> ObserveFolderChanges(
            string path,
            Wildcard filter,
            TimeSpan delayTime,
            bool includeSubdirectories,
            int bufferSize,
            IScheduler scheduler)
        {
            // This allows twice the limit of ObserveFileChanges, up to 16 × 4096 = 65536 bytes.
            if (bufferSize <= 0 || bufferSize > 16)
                throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, " 1 <= bufferSize <= 16");

            if (!FileSystem.Directory.Exists(path))
            {
                // Never, unlike Empty, leaves subscribers waiting without completion. Concat
                // callers will therefore never get past this part.
                TraceRx.Warning($"The path {path} does not exist! The observers will never be called!");
                return Observable.Never<FileSystemChanged>();
            }

            // The file watcher only uses the FileName notify filter, but it still publishes
            // Changed events. Its events are marked as files and matched against the wildcard
            // after sampling.
            var filesObserver = Observable
                .Defer(() => Observable
                    .Using(
                        () => CreateFileSystemWatcher(path, NotifyFilters.FileName, includeSubdirectories, bufferSize),
                        fsw => ConnectFileWatcherEvents(fsw, true, scheduler)
                            .Select(p => CreateFileChangedEvent(p.EventArgs, false))
                            .GroupedSample(e => e.Name, delayTime, scheduler)
                            .Where(e => e.MatchFilter(filter))));

            // A second watcher for directory names exists only when subdirectories are included,
            // so it always recurses. It leaves out Changed events, marks events as directories,
            // and does not apply the wildcard filter.
            var directoriesObserver = includeSubdirectories
                ? Observable.Defer(() =>
                    Observable.Using(
                        () => CreateFileSystemWatcher(path, NotifyFilters.DirectoryName, true, bufferSize),
                        fsw => ConnectFileWatcherEvents(fsw, false, scheduler)
                            .Select(p => CreateFileChangedEvent(p.EventArgs, true))
                            .GroupedSample(e => e.Name, delayTime, scheduler)))
                : Observable.Empty<FileSystemChanged>();

            // Both sources are merged on the given scheduler. The Empty directory source completes
            // at once, so only file events remain when subdirectories are excluded.
            return Observable.Merge(filesObserver, directoriesObserver, scheduler);
        }

        public static IObservable<FileSystemChanged> ObserveFolderChangesWithInitialState(
            string path,
            Wildcard filter,
            TimeSpan delayTime,
            bool includeSubdirectories,
            int bufferSize,
            IScheduler scheduler)
        {
            return ObserveFolderInitialState(path, filter, includeSubdirectories, scheduler)
                .Concat(
                    ObserveFolderChanges(path, filter, delayTime, includeSubdirectories, bufferSize, scheduler));
        }

        /// <summary>
        /// The snapshot comes out in this order: the root folder, then empty subdirectories, then
        /// files. Each entry is reported as Created with a name relative to path.
        /// </summary>
        public static IObservable<FileSystemChanged> ObserveFolderInitialState(
            string path,
            Wildcard filter,
            bool includeSubdirectories,
            IScheduler scheduler)
        {
            // A missing directory gives an empty sequence here, so no root event is produced.
            if (!FileSystem.Directory.Exists(path))
                return Observable.Empty<FileSystemChanged>();

            // Every file under path is reported, then filtered by the wildcard after conversion.
            // Lazy enumeration means the directory is read at subscription time.
            var filesEvent = FileSystem.Directory.EnumerateFiles(path, "*", includeSubdirectories
                    ? SearchOption.AllDirectories
                    : SearchOption.TopDirectoryOnly)
                .ToObservable(scheduler)
                .Select(fp => CreateFileCreatedEvent(path, fp))
                .Where(e => e.MatchFilter(filter));

            // Only directories with no entries at all are reported, since non-empty ones show up
            // through their files. Each directory is enumerated once more to test this.
            var emptyDirectoriesEvent = includeSubdirectories
                ? FileSystem.Directory.EnumerateDirectories(path, "*", SearchOption.AllDirectories)
                    .ToObservable(scheduler)
                    .Where(dir => !FileSystem.Directory.EnumerateFileSystemEntries(dir).Any())
                    .Select(fp => CreateFileCreatedEvent(path, fp, true))
                : Observable.Empty<FileSystemChanged>();

            // Passing path as both root and full path gives the root event an empty name.
            var folderEvent = emptyDirectoriesEvent.StartWith(scheduler, CreateFileCreatedEvent(path, path, true));

            return folderEvent.Concat(filesEvent);
        }

        /// <summary>
        /// Non-rename events pass through unchanged. A rename becomes a Deleted event for the old
        /// name, which is not wildcard-filtered. For a file, a filtered Created event for the new
        /// name follows. For a directory, a fresh snapshot of the parent of the new path follows,
        /// which also re-reports that parent's other contents. SelectMany merges the per-event
        /// sequences, so the outputs of renames that arrive close together may interleave.
        /// </summary>
        public static IObservable<FileSystemChanged> ReplaceRenameEvents(
            this IObservable<FileSystemChanged> source, Wildcard filter,
            bool includeSubdirectories,
            IScheduler scheduler)
            => source.SelectMany(changed =>
            {
                // Anything that is not a FileSystemRenamed is forwarded unchanged.
                if (!(changed is FileSystemRenamed renamedEvt)) return Observable.Return(changed);

                return Observable.Return(CreateFileSystemChanged(renamedEvt, WatcherChangeTypes.Deleted))
                    .Concat(
                        renamedEvt.IsDirectory
                            ? ObserveFolderInitialState(Path.GetDirectoryName(renamedEvt.FullPath), filter,
                                includeSubdirectories,
                                scheduler)
                            : Observable.Return(CreateFileSystemChanged(renamedEvt, WatcherChangeTypes.Created))
                                .Where(fileSystemChanged => fileSystemChanged.MatchFilter(filter)));
            });

        /// <summary>
        /// Merges the watcher's Created, Deleted, Renamed and Error events, plus Changed events
        /// when publishChanges is set, into one stream. Renamed arguments are only upcast, so the
        /// objects stay RenamedEventArgs. A null watcher gives an empty stream.
        /// </summary>
        private static IObservable<EventPattern<FileSystemEventArgs>> ConnectFileWatcherEvents(
            IFileSystemWatcher watcher, bool publishChanges, IScheduler scheduler = null)
        {
            if (watcher == null)
                return Observable.Empty<EventPattern<FileSystemEventArgs>>();

            var published = new List<IObservable<EventPattern<FileSystemEventArgs>>>
            {
                Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(h => watcher.Created += h,
                    h => watcher.Created -= h),
                Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(h => watcher.Deleted += h,
                    h => watcher.Deleted -= h),
                Observable.Select<EventPattern<RenamedEventArgs>, EventPattern<FileSystemEventArgs>>(
                    Observable.FromEventPattern<RenamedEventHandler, RenamedEventArgs>(h => watcher.Renamed += h,
                        h => watcher.Renamed -= h),
                    pattern => new EventPattern<FileSystemEventArgs>(pattern.Sender, pattern.EventArgs)),
                Observable.SelectMany(
                    Observable.FromEventPattern<ErrorEventHandler, ErrorEventArgs>(h => watcher.Error += h,
                        h => watcher.Error -= h), ev =>
                    {
                        var ex = ev.EventArgs.GetException();

                        // The exact type is compared, so a subclass of
                        // InternalBufferOverflowException is treated as an unexpected error.
                        if (ex.GetType() == typeof(InternalBufferOverflowException))
                        {
                            TraceRx.Warning(ex, "Too many changes! Same events will be ignored for " +
                                watcher.Path + "!");
                            // After an overflow the dropped events are just lost, and the merged
                            // stream stays alive.
                            return Observable.Empty<EventPattern<FileSystemEventArgs>>();
                        }

                        TraceRx.Error(ex, $"Unexpected error for file watcher {watcher.Path}!");
                        // Any other watcher error terminates the merged stream with that
                        // exception, which ends the subscription or triggers a retry upstream.
                        return Observable.Throw<EventPattern<FileSystemEventArgs>>(ex);
                    })
            };

            if (publishChanges)
            {
                published.Add(Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(
                    h => watcher.Changed += h, h => watcher.Changed -= h));
            }

            // When no scheduler is given, DefaultScheduler.Instance is used.
            return Observable.Merge(published, scheduler ?? DefaultScheduler.Instance);
        }

        private static FileSystemChanged CreateFileChangedEvent(FileSystemEventArgs args, bool isDirectory)
        {
            if (args.ChangeType != WatcherChangeTypes.Renamed)
                return new FileSystemChanged(args, isDirectory);

            // The cast holds because Renamed-typed arguments only come from watcher.Renamed, whose
            // RenamedEventArgs object is kept by the upcast in ConnectFileWatcherEvents.
            return new FileSystemRenamed((RenamedEventArgs) args, isDirectory);
        }

        private static FileSystemChanged CreateFileSystemChanged(FileSystemRenamed renamedEvt,
            WatcherChangeTypes changeType)
        {
            string newpath;
            string name;

            if (changeType == WatcherChangeTypes.Deleted)
            {
                // The directory is recovered by removing the relative old name and one separator
                // from the end. For OldFullPath "C:\a\sub\x.txt" (14 characters) and OldName
                // "sub\x.txt" (9), the length is 14 − 9 − 1 = 4, giving "C:\a".
                newpath = renamedEvt.OldFullPath.Substring(0,
                    renamedEvt.OldFullPath.Length - renamedEvt.OldName.Length - 1);

                name = renamedEvt.OldName;
            }
            else
            {
                // Works the same way for the new name, so the Created event gets the watcher root
                // and the relative new name.
                newpath = renamedEvt.FullPath.Substring(0,
                    renamedEvt.FullPath.Length - renamedEvt.Name.Length - 1);

                name = renamedEvt.Name;
            }

            return new FileSystemChanged(new FileSystemEventArgs(changeType, newpath, name), renamedEvt.IsDirectory);
        }

        private static IFileSystemWatcher CreateFileSystemWatcher(string path, NotifyFilters notifyFilters,
            bool includeSubdirectories, int bufferSize)
        {
            TraceRx.ProgramFlow(
                $"created FileSystemWatcher for file {path} filter={notifyFilters} " +
                $"(IncludeSubdirectories=\"{includeSubdirectories}\") ");

            var fileSystemWatcher = FileSystem.FileSystemWatcher.CreateNew(path);

            fileSystemWatcher.NotifyFilter = notifyFilters;
            fileSystemWatcher.IncludeSubdirectories = includeSubdirectories;
            // The buffer is a multiple of 4096 bytes. For example, bufferSize 8 gives 32768.
            fileSystemWatcher.InternalBufferSize = 4096 * bufferSize;
            // Events are enabled before the watcher is returned, so callers never have to start it
            // themselves.
            fileSystemWatcher.EnableRaisingEvents = true;

            return fileSystemWatcher;
        }
    }
}
