/*
 * Implements the System.IO.Abstractions directory operations for paths that KrcFileSystem accepts.
 * Listing, deletion and moves that involve a KRC path go through KrcSyncFileCommands, and every
 * timestamp call goes to the file system's File member. Searches funnel into two routines:
 * GetFilesInternal for files and the three-argument EnumerateDirectories for directories. The
 * other Get and Enumerate overloads fill in "*" and TopDirectoryOnly, or convert
 * EnumerationOptions with ToSearchOption, and then delegate to those two routines. The current
 * directory is kept only in this instance, set lazily from KrcFileSystem.Root or by
 * SetCurrentDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using TorteRen.Core.String;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using Path = System.IO.Path;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Serializable]
    public class KrcDirectory : DirectoryBase
    {
        /// <summary>
        /// The same object handed to the base constructor, held with its KrcFileSystem type for the
        /// KRC-specific calls such as VerifyIsKrcPath and ExpandToAbsoluteKrcPath.
        /// </summary>
        private readonly KrcFileSystem krcFileSystem;
        /// <summary>
        /// Null until GetCurrentDirectory first reads it or SetCurrentDirectory writes it; it
        /// belongs to this instance and is independent of the process current directory.
        /// </summary>
        private string currentDirectory;

        public KrcDirectory(KrcFileSystem fileSystem) : base(fileSystem) => krcFileSystem = fileSystem;

        /// <summary>
        /// Creates through an info object from the file system's DirectoryInfo factory, so the path
        /// passes that factory's handling before Create runs; the same info object is returned.
        /// </summary>
        public override IDirectoryInfo CreateDirectory(string path)
        {
            IDirectoryInfo info = FileSystem.DirectoryInfo.FromDirectoryName(path);
            info.Create();
            return info;
        }

        public override void Delete(string path) => Delete(path, false);

        /// <summary>
        /// Path validation runs before the recursive flag is looked at; a recursive request always
        /// ends in ArgumentException and nothing is deleted.
        /// </summary>
        public override void Delete(string path, bool recursive)
        {
            krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));

            if (recursive)
            {
                throw new ArgumentException($"Recursive deletion is not supported for path '{path}'", nameof(recursive));
            }

            KrcSyncFileCommands.Delete(path, true);
        }

        /// <summary>
        /// KRC paths are expanded to absolute form and tested with System.IO.Directory.Exists,
        /// other paths are tested as given; any exception from the expansion or the test yields
        /// false instead of propagating.
        /// </summary>
        public override bool Exists(string path)
        {
            bool isKrcFile = krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            try
            {
                return Directory.Exists(isKrcFile ? krcFileSystem.ExpandToAbsoluteKrcPath(path, false) : path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the creation date and time of a directory.
        /// </summary>
        /// <param name="path">The path of the directory.</param>
        /// <returns>A structure that is set to the creation date and time for the specified directory. This value is expressed in local time.</returns>
        public override DateTime GetCreationTime(string path) => 
            FileSystem.File.GetCreationTime(path);

        /// <summary>
        /// Like every timestamp member here, passes the directory path unchanged to the File member
        /// of the file system.
        /// </summary>
        public override DateTime GetCreationTimeUtc(string path) => 
            FileSystem.File.GetCreationTimeUtc(path);

        /// <summary>
        /// The first call caches KrcFileSystem.Root after TrimSlashes; later calls return the
        /// cached value or whatever SetCurrentDirectory stored.
        /// </summary>
        public override string GetCurrentDirectory() => 
            currentDirectory ?? (currentDirectory = KrcFileSystem.Root.TrimSlashes());

        public override string[] GetDirectories(string path) => GetDirectories(path, "*");

        public override string[] GetDirectories(string path, string searchPattern) =>
            GetDirectories(path, searchPattern, SearchOption.TopDirectoryOnly);

        /// <summary>
        /// ToArray forces the deferred Select of EnumerateDirectories, so the array holds fully
        /// combined paths.
        /// </summary>
        public override string[] GetDirectories(string path, string searchPattern, SearchOption searchOption) =>
            EnumerateDirectories(path, searchPattern, searchOption).ToArray();

        public override string GetDirectoryRoot(string path) =>
            // KrcDirectory has 1 Root, so we just use the generic implementation
            FileSystem.Path.GetPathRoot(path);

        public override string[] GetFiles(string path) => GetFiles(path, "*");

        public override string[] GetFiles(string path, string searchPattern) =>
            GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly);

        /// <summary>
        /// Public file searches always set both the Expand and NoPFC flags; only callers of
        /// GetFilesInternal can choose otherwise.
        /// </summary>
        public override string[] GetFiles(string path, string searchPattern, SearchOption searchOption) =>
            GetFilesInternal(path, searchPattern, searchOption, true, true);

        /// <summary>
        /// Validates the input, builds ItemListFlags and asks KrcSyncFileCommands.NameList for all
        /// files matching path combined with the pattern. Each returned name is combined with path
        /// again, so for path a and names x and y the result is a\x and a\y. An empty path or
        /// pattern raises ArgumentOutOfRangeException, and a null pattern raises
        /// ArgumentNullException.
        /// </summary>
        private string[] GetFilesInternal(string path, string searchPattern, SearchOption searchOption, bool expanded, bool excludePfc)
        {
            krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));

            if (path == string.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(path), path, "path is empty!");
            }

            if (searchPattern == null)
            {
                throw new ArgumentNullException(nameof(searchPattern));
            }

            if (searchPattern == string.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(searchPattern), searchPattern, "searchPattern is empty!");
            }

            // Path.Combine(path, string.Empty) returns path unchanged, so a match-all search
            // queries the directory itself.
            if (searchPattern == "*")
            {
                searchPattern = string.Empty;
            }
            // Recursive is set only for AllDirectories searches; top-level searches start from no
            // flags.
            ItemListFlags flags = searchOption == SearchOption.TopDirectoryOnly ? 0 : ItemListFlags.Recursive;
            // Example: AllDirectories with both switches on gives Recursive | Expand | NoPFC;
            // TopDirectoryOnly with both off gives 0.
            flags = expanded ? flags | ItemListFlags.Expand : flags;
            flags = excludePfc ? flags | ItemListFlags.NoPFC : flags;
            return KrcSyncFileCommands.NameList(Path.Combine(path, searchPattern), ItemTypes.AllFiles, flags, out string[] _)
                .Select(n => Path.Combine(path, n)).ToArray();
        }

        public override string[] GetFileSystemEntries(string path) => GetFileSystemEntries(path, "*");

        /// <summary>
        /// Directories come first, then files; Union drops duplicate strings, so a path returned by
        /// both searches appears once.
        /// </summary>
        public override string[] GetFileSystemEntries(string path, string searchPattern) =>
            GetDirectories(path, searchPattern).Union(GetFiles(path, searchPattern)).ToArray();

        public override DateTime GetLastAccessTime(string path) =>
            FileSystem.File.GetLastAccessTime(path);

        public override DateTime GetLastAccessTimeUtc(string path) =>
            FileSystem.File.GetLastAccessTimeUtc(path);

        public override DateTime GetLastWriteTime(string path) =>
            FileSystem.File.GetLastWriteTime(path);

        public override DateTime GetLastWriteTimeUtc(string path) =>
            FileSystem.File.GetLastWriteTimeUtc(path);

        /// <summary>
        /// Lists the names of whatever drives the file system's DriveInfo factory reports.
        /// </summary>
        public override string[] GetLogicalDrives() => FileSystem.DriveInfo.GetDrives().Select(info => info.Name).ToArray();

        /// <summary>
        /// Finds the parent by cutting the full path at the last separator before any trailing one.
        /// Example with separator \: C:\a\b\ has length 7, start is 6, LastIndexOf from 5 finds
        /// index 4, and the parent is C:\a. A bare separator, or a cut that leaves an empty string,
        /// gives null, except for the Linux case handled below.
        /// </summary>
        public override IDirectoryInfo GetParent(string path)
        {
            krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));

            if (path == string.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(path), path, "path is empty!");
            }

            string currentDir = FileSystem.Path.GetFullPath(path);

            string rootDir = FileSystem.Path.DirectorySeparatorChar.ToString();
            int offset = 0;
            // For the root itself offset stays 0, which leaves an empty parent string below.
            if (currentDir != rootDir)
            {
                var start = currentDir.EndsWith(rootDir) ? currentDir.Length - 1 : currentDir.Length;
                offset = currentDir.LastIndexOf(FileSystem.Path.DirectorySeparatorChar, start - 1);
                // No separator before the last segment means there is no parent.
                if (offset < 0)
                    return null;
            }

            string parentDir = currentDir.Substring(0, offset);

            if (string.IsNullOrEmpty(parentDir))
            {
                // On Linux a path such as /a cuts to an empty string, yet its parent is the root
                // /. This branch returns that root when the trimmed path is longer than one
                // character and its last separator sits at position 0.
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
                {
                    currentDir = currentDir.TrimSlashes();
                    if (currentDir.Length > 1 && currentDir.LastIndexOf(FileSystem.Path.DirectorySeparatorChar) == 0)
                    {
                        string root = FileSystem.Path.DirectorySeparatorChar.ToString();
                        return krcFileSystem.DirectoryInfo.FromDirectoryName(root);
                    }
                }
                return null;
            }

            // The parent is built through krcFileSystem's DirectoryInfo factory, not this class's
            // FileSystem property.
            return krcFileSystem.DirectoryInfo.FromDirectoryName(parentDir);
        }

        /// <summary>
        /// If either side is a KRC path, both names get a trailing backslash and the move runs
        /// through KrcSyncFileCommands with CopyFlags.Recursive, so a move between a KRC and a
        /// non-KRC location also takes that route. Only when neither side is a KRC path is
        /// System.IO.Directory.Move used.
        /// </summary>
        public override void Move(string sourceDirName, string destDirName)
        {
            bool sourceIsKrcFile = krcFileSystem.VerifyIsKrcPath(sourceDirName, false, nameof(sourceDirName));
            bool destIsKrcFile = krcFileSystem.VerifyIsKrcPath(destDirName, false, nameof(destDirName));

            if (sourceIsKrcFile || destIsKrcFile)
            {
                string normalizedSourceDirName = Normalize(sourceDirName);
                string normalizedDestDirName = Normalize(destDirName);
                KrcSyncFileCommands.Move(normalizedSourceDirName, normalizedDestDirName, CopyFlags.Recursive);
            }
            else 
            {
                Directory.Move(sourceDirName, destDirName);
            }
        }

        /// <summary>
        /// Appends a backslash unless the path already ends with one: a\b becomes a\b\, and a\b\
        /// stays as it is.
        /// </summary>
        private string Normalize(string path)
        {
            if (!(path.EndsWith(@"\")))
            {
                return path + @"\";
            }
            return path;
        }

        public override void SetCreationTime(string path, DateTime creationTime) => 
            FileSystem.File.SetCreationTime(path, creationTime);

        public override void SetCreationTimeUtc(string path, DateTime creationTimeUtc) => 
            FileSystem.File.SetCreationTimeUtc(path, creationTimeUtc);

        /// <summary>
        /// Only validates the path and stores it trimmed; GetCurrentDirectory is the sole reader of
        /// the stored value.
        /// </summary>
        public override void SetCurrentDirectory(string path)
        {
            krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));
            currentDirectory = path.TrimSlashes();
        }

        public override void SetLastAccessTime(string path, DateTime lastAccessTime) =>
            FileSystem.File.SetLastAccessTime(path, lastAccessTime);

        public override void SetLastAccessTimeUtc(string path, DateTime lastAccessTimeUtc) =>
            FileSystem.File.SetLastAccessTimeUtc(path, lastAccessTimeUtc);

        public override void SetLastWriteTime(string path, DateTime lastWriteTime) =>
            FileSystem.File.SetLastWriteTime(path, lastWriteTime);

        public override void SetLastWriteTimeUtc(string path, DateTime lastWriteTimeUtc) =>
            FileSystem.File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);

        public override IEnumerable<string> EnumerateDirectories(string path) => EnumerateDirectories(path, "*");

        public override IEnumerable<string> EnumerateDirectories(string path, string searchPattern)
        {
            return EnumerateDirectories(path, searchPattern, SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// Unlike the file search, this makes no empty or null checks of its own and sets neither
        /// Expand nor NoPFC. NameList runs at call time, while the combining in Select is deferred
        /// until the result is enumerated.
        /// </summary>
        public override IEnumerable<string> EnumerateDirectories(string path, string searchPattern,
            SearchOption searchOption)
        {
            krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));

            if (searchPattern == "*")
            {
                searchPattern = string.Empty;
            }

            ItemListFlags flags = searchOption == SearchOption.TopDirectoryOnly ? 0 : ItemListFlags.Recursive;

            //search and return directories
            return KrcSyncFileCommands
                .NameList(Path.Combine(path, searchPattern), ItemTypes.AllDirectories, flags, out string[] _)
                .Select(name => Path.Combine(path, name));
        }

        /// <summary>
        /// File enumeration is eager because it calls GetFiles, so validation errors surface at
        /// call time and the result is an array.
        /// </summary>
        public override IEnumerable<string> EnumerateFiles(string path) => GetFiles(path);

        public override IEnumerable<string> EnumerateFiles(string path, string searchPattern)
            => GetFiles(path, searchPattern);

        public override IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
            => GetFiles(path, searchPattern, searchOption);

        /// <summary>
        /// Files are listed before directories and, unlike GetFileSystemEntries, duplicates are not
        /// removed.
        /// </summary>
        public override IEnumerable<string> EnumerateFileSystemEntries(string path)
        {
            var files = new List<string>(GetFiles(path));
            files.AddRange(GetDirectories(path));
            return files;
        }

        public override IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern)
        {
            var files = new List<string>(GetFiles(path, searchPattern));
            files.AddRange(GetDirectories(path, searchPattern));
            return files;
        }

        public override IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern,
                                                              SearchOption searchOption)
        {
            var files = new List<string>(GetFiles(path, searchPattern, searchOption));
            files.AddRange(GetDirectories(path, searchPattern, searchOption));
            return files;
        }

        // The members System.IO.Abstractions adds over the search calls above; the controller keeps no access control lists.
        public override IEnumerable<string> EnumerateDirectories(string path, string searchPattern, EnumerationOptions enumerationOptions) =>
            EnumerateDirectories(path, searchPattern, ToSearchOption(enumerationOptions));

        public override IEnumerable<string> EnumerateFiles(string path, string searchPattern, EnumerationOptions enumerationOptions) =>
            EnumerateFiles(path, searchPattern, ToSearchOption(enumerationOptions));

        public override IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern, EnumerationOptions enumerationOptions) =>
            EnumerateFileSystemEntries(path, searchPattern, ToSearchOption(enumerationOptions));

        public override string[] GetDirectories(string path, string searchPattern, EnumerationOptions enumerationOptions) =>
            GetDirectories(path, searchPattern, ToSearchOption(enumerationOptions));

        public override string[] GetFiles(string path, string searchPattern, EnumerationOptions enumerationOptions) =>
            GetFiles(path, searchPattern, ToSearchOption(enumerationOptions));

        public override IDirectoryInfo CreateDirectory(string path, System.Security.AccessControl.DirectorySecurity directorySecurity) =>
            throw new NotSupportedException("KrcDirectory does not support access control!");

        public override System.Security.AccessControl.DirectorySecurity GetAccessControl(string path) =>
            throw new NotSupportedException("KrcDirectory does not support access control!");

        public override System.Security.AccessControl.DirectorySecurity GetAccessControl(string path, System.Security.AccessControl.AccessControlSections includeSections) =>
            throw new NotSupportedException("KrcDirectory does not support access control!");

        public override void SetAccessControl(string path, System.Security.AccessControl.DirectorySecurity directorySecurity) =>
            throw new NotSupportedException("KrcDirectory does not support access control!");

        /// <summary>
        /// A null options object counts as non-recursive, and RecurseSubdirectories is the only
        /// option read. KrcDirectoryInfo uses this conversion as well.
        /// </summary>
        internal static SearchOption ToSearchOption(EnumerationOptions enumerationOptions) =>
            enumerationOptions != null && enumerationOptions.RecurseSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
    }
}
