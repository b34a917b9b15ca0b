/*
 * Extends the change event for renames by adding the old name and the old full path, read by
 * casting the stored args back to RenamedEventArgs. Equality, hashing and the text form all
 * include the old values, and the filter matches on either name.
 */
using System;
using System.IO;
using TorteRen.Core.String;

namespace Landalia.Reactive.FileSystem {
    public class FileSystemRenamed : FileSystemChanged, IEquatable<FileSystemRenamed> {
        public FileSystemRenamed(RenamedEventArgs args, bool isDirectory = false)
            : base(args, isDirectory) { }
        public string OldFullPath {
            get {
                // This cast cannot fail, because the only constructor takes RenamedEventArgs.
                return ((RenamedEventArgs) Args).OldFullPath;
            }
        }
        public string OldName {
            get {
                return ((RenamedEventArgs) Args).OldName;
            }
        }
        public bool Equals(FileSystemRenamed other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            return IsDirectory == other.IsDirectory
                && ChangeType == other.ChangeType
                && Name == other.Name
                && FullPath == other.FullPath
                && OldName == other.OldName
                && OldFullPath == other.OldFullPath;
        }

        public override bool Equals(object obj) {
            // An obj that is a plain FileSystemChanged becomes null here, so it compares unequal.
            return Equals(obj as FileSystemRenamed);
        }

        public override int GetHashCode() {
            return (IsDirectory, ChangeType, Name, FullPath, OldName, OldFullPath).GetHashCode();
        }

        public override bool MatchFilter(Wildcard filter) {
            // Matches if either the new or the old name fits, so a file renamed into or out of the
            // filter's pattern still passes. With a null filter, base already returns true.
            return base.MatchFilter(filter) || filter != null && filter.IsMatch(OldName);
        }

        public override string ToString() {
            return $"{ChangeType}: {OldName} -> {Name}";
        }
    }
}
