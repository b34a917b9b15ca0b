/*
 * Wraps a file-system watcher event together with a flag saying whether the path is a directory.
 * It gives the wrapper value equality over that flag, the change type, the name and the full path,
 * so equal events can be compared or kept in hashed sets. The filter check passes everything when
 * no filter is given.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using TorteRen.Core.String;

namespace Landalia.Reactive.FileSystem {
    public class FileSystemChanged : IEquatable<FileSystemChanged> {
        protected readonly FileSystemEventArgs Args;

        public FileSystemChanged([NotNull] FileSystemEventArgs args, bool isDirectory = false) {
            IsDirectory = isDirectory;
            // Null args throw here, so the properties below can read Args without a null check.
            Args = args ?? throw new ArgumentNullException( nameof( args ) );
        }
        public bool Equals(FileSystemChanged other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            return IsDirectory == other.IsDirectory
                && ChangeType == other.ChangeType
                && Name == other.Name
                && FullPath == other.FullPath;
        }

        public WatcherChangeTypes ChangeType {
            get {
                return Args.ChangeType;
            }
        }
        public string FullPath {
            get {
                return Args.FullPath;
            }
        }
        public bool IsDirectory { get; }
        public string Name {
            get {
                return Args.Name;
            }
        }

        public override bool Equals(object obj) {
            return Equals(obj as FileSystemChanged);
        }

        public override int GetHashCode() {
            // Hashes the same four values that Equals compares, so equal instances produce equal
            // hashes.
            return (IsDirectory, ChangeType, Name, FullPath).GetHashCode();
        }

        public virtual bool MatchFilter(Wildcard filter) {
            // A null filter means no filtering, so every change matches.
            return filter == null || filter.IsMatch(Name);
        }

        public override string ToString() {
            return $"{ChangeType}: {Name}";
        }
    }
}
