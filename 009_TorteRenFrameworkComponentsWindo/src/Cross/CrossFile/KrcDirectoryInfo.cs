/*
 * Presents a directory reached through a KrcFileSystem as an IDirectoryInfo. The constructor turns
 * the given path into a controller path and an absolute local path once. Attribute and timestamp
 * members then read and write a System.IO.DirectoryInfo built on the local path. Existence checks,
 * deletion, moves and searches go through the FileSystem passed to the base class. Search results
 * are turned back into info objects by that file system's factories, and every Enumerate overload
 * builds its whole array through the matching Get overload before returning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using JetBrains.Annotations;
using TorteRen.Core.String;
using Directory = System.IO.Directory;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// All path fields are readonly and set only in the constructor, so after MoveTo or Delete the
    /// object still describes the path it was built with.
    /// </summary>
    [Serializable]
    public class KrcDirectoryInfo : DirectoryInfoBase
    {
        /// <summary>
        /// Absolute local path with slashes and trailing spaces trimmed. It backs the wrapped
        /// DirectoryInfo, Parent, Create, Delete, MoveTo, GetDirectories and the prefix check in
        /// CreateSubdirectory.
        /// </summary>
        private readonly string directoryPath;
        private readonly DirectoryInfo instance;
        /// <summary>
        /// Result of VerifyIsKrcPath. It decides whether FullName and Name report the controller
        /// form or the local DirectoryInfo form.
        /// </summary>
        private readonly bool isKrcFile;

        [NotNull]
        private readonly KrcFileSystem krcFileSystem;

        /// <summary>
        /// Expanded but not made absolute. FullName returns it for controller paths, so GetFiles,
        /// Exists and Root work on this form.
        /// </summary>
        private readonly string krcPath;
        private readonly string name;
        /// <summary>
        /// The path exactly as the caller passed it, kept only for ToString.
        /// </summary>
        private readonly string originalPath;

        public KrcDirectoryInfo([NotNull] KrcFileSystem krcFileSystem, string path)
            : base(krcFileSystem)
        {
            // The path is checked before any expansion, and nameof(path) is passed so the check
            // can name the caller's argument.
            isKrcFile = krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));
            this.krcFileSystem = krcFileSystem;
            originalPath = path;

            krcPath = krcFileSystem.ExpandToKrcPath(path, false);
            // GetFileName on the next line takes the last segment, so the trimming gives Name the
            // directory's own name rather than an empty one after a trailing separator.
            directoryPath = krcFileSystem.ExpandToAbsoluteKrcPath(krcPath, false).TrimSlashes().TrimEnd(' ');
            name = krcFileSystem.Path.GetFileName(directoryPath);

            // The wrapped DirectoryInfo is built once. Its cached attributes and times change only
            // through its own setters or Refresh.
            instance = new DirectoryInfo(directoryPath);
        }

        public override FileAttributes Attributes
        {
            get { return instance.Attributes; }
            set { instance.Attributes = value; }
        }

        public override DateTime CreationTime
        {
            get { return instance.CreationTime; }
            set { instance.CreationTime = value; }
        }

        public override DateTime CreationTimeUtc
        {
            get { return instance.CreationTimeUtc; }
            set { instance.CreationTimeUtc = value; }
        }

        /// <summary>
        /// This asks the file system each time instead of the cached instance, so it needs no
        /// Refresh.
        /// </summary>
        public override bool Exists => FileSystem.Directory.Exists(FullName);

        public override string Extension => instance.Extension;

        public override string FullName => isKrcFile ? krcPath : instance.FullName;

        public override DateTime LastAccessTime
        {
            get { return instance.LastAccessTime; }
            set { instance.LastAccessTime = value; }
        }

        public override DateTime LastAccessTimeUtc
        {
            get { return instance.LastAccessTimeUtc; }
            set { instance.LastAccessTimeUtc = value; }
        }

        public override DateTime LastWriteTime
        {
            get { return instance.LastWriteTime; }
            set { instance.LastWriteTime = value; }
        }

        public override DateTime LastWriteTimeUtc
        {
            get { return instance.LastWriteTimeUtc; }
            set { instance.LastWriteTimeUtc = value; }
        }

        /// <summary>
        /// For controller paths the name comes from the trimmed absolute path, not from the wrapped
        /// DirectoryInfo.
        /// </summary>
        public override string Name => isKrcFile ? name : instance.Name;

        /// <summary>
        /// Whatever GetParent returns is passed straight through and is not wrapped in a
        /// KrcDirectoryInfo.
        /// </summary>
        public override IDirectoryInfo Parent => FileSystem.Directory.GetParent(directoryPath);

        /// <summary>
        /// Wrapping the root runs the constructor again, so the root path is verified and expanded
        /// like any other.
        /// </summary>
        public override IDirectoryInfo Root => new KrcDirectoryInfo(krcFileSystem, FileSystem.Directory.GetDirectoryRoot(FullName));

        /// <summary>
        /// Directory here is the System.IO alias from the usings, so creation bypasses FileSystem
        /// and works on the local absolute path.
        /// </summary>
        public override void Create() =>  Directory.CreateDirectory(directoryPath);

        public override IDirectoryInfo CreateSubdirectory(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            string combinedPath = FileSystem.Path.Combine(directoryPath, path);

            string fullpath = FileSystem.Path.GetFullPath(combinedPath);

            // The combined full path must start with directoryPath, ignoring case, and the next
            // character must be a separator. With directoryPath C:\a\b, the path c gives C:\a\b\c
            // and passes. The path ..\bc gives C:\a\bc, which matches the prefix, but index 6
            // holds c, so it throws.
            if (string.Compare(directoryPath, 0, fullpath, 0, directoryPath.Length, true, CultureInfo.InvariantCulture) != 0
                || (fullpath.Length > directoryPath.Length
                    && fullpath[directoryPath.Length] != FileSystem.Path.DirectorySeparatorChar
                    && fullpath[directoryPath.Length] != FileSystem.Path.AltDirectorySeparatorChar))
            {
                throw new ArgumentException("The path '" + path + "' is not a valid SubPath of '" + krcPath + "'!", nameof(path));
            }

            // Validation ran on the local path, but creation goes through the FullName form.
            return FileSystem.Directory.CreateDirectory(FileSystem.Path.Combine(FullName, path));
        }

        public override void Delete() => FileSystem.Directory.Delete(directoryPath);

        public override void Delete(bool recursive) => FileSystem.Directory.Delete(directoryPath, recursive);

        public override IEnumerable<IDirectoryInfo> EnumerateDirectories() => GetDirectories();

        public override IEnumerable<IDirectoryInfo> EnumerateDirectories(string searchPattern) => GetDirectories(searchPattern);

        public override IEnumerable<IDirectoryInfo> EnumerateDirectories(string searchPattern, SearchOption searchOption) =>
            GetDirectories(searchPattern, searchOption);

        public override IEnumerable<IFileInfo> EnumerateFiles() => GetFiles();

        public override IEnumerable<IFileInfo> EnumerateFiles(string searchPattern) => GetFiles(searchPattern);

        public override IEnumerable<IFileInfo> EnumerateFiles(string searchPattern, SearchOption searchOption) => GetFiles(searchPattern, searchOption);

        public override IEnumerable<IFileSystemInfo> EnumerateFileSystemInfos() => GetFileSystemInfos();

        public override IEnumerable<IFileSystemInfo> EnumerateFileSystemInfos(string searchPattern) => GetFileSystemInfos(searchPattern);

        public override IEnumerable<IFileSystemInfo> EnumerateFileSystemInfos(string searchPattern, SearchOption searchOption) =>
            GetFileSystemInfos(searchPattern, searchOption);

        public override IDirectoryInfo[] GetDirectories() => ConvertStringsToDirectories(FileSystem.Directory.GetDirectories(directoryPath));

        public override IDirectoryInfo[] GetDirectories(string searchPattern) => ConvertStringsToDirectories(FileSystem.Directory.GetDirectories(directoryPath, searchPattern));

        public override IDirectoryInfo[] GetDirectories(string searchPattern, SearchOption searchOption) =>
            ConvertStringsToDirectories(FileSystem.Directory.GetDirectories(directoryPath, searchPattern, searchOption));

        /// <summary>
        /// File searches start from FullName, while the directory searches above start from
        /// directoryPath.
        /// </summary>
        public override IFileInfo[] GetFiles() => ConvertStringsToFiles(FileSystem.Directory.GetFiles(FullName));

        public override IFileInfo[] GetFiles(string searchPattern) => ConvertStringsToFiles(FileSystem.Directory.GetFiles(FullName, searchPattern));

        public override IFileInfo[] GetFiles(string searchPattern, SearchOption searchOption) => ConvertStringsToFiles(FileSystem.Directory.GetFiles(FullName, searchPattern, searchOption));

        public override IFileSystemInfo[] GetFileSystemInfos() => GetFileSystemInfos("*");

        public override IFileSystemInfo[] GetFileSystemInfos(string searchPattern) => GetFileSystemInfos(searchPattern, SearchOption.TopDirectoryOnly);

        /// <summary>
        /// Directories come first and files second. Both use the same pattern and search option, so
        /// with AllDirectories both lists cover every subdirectory level.
        /// </summary>
        public override IFileSystemInfo[] GetFileSystemInfos(string searchPattern, SearchOption searchOption) =>
            GetDirectories(searchPattern, searchOption).OfType<IFileSystemInfo>().Concat(GetFiles(searchPattern, searchOption)).ToArray();

        public override void MoveTo(string destDirName) => FileSystem.Directory.Move(directoryPath, destDirName);

        /// <summary>
        /// Only the wrapped DirectoryInfo's cached attributes and times are reloaded. The path
        /// fields stay as they were.
        /// </summary>
        public override void Refresh() => instance.Refresh();

        /// <summary>
        /// Returns the caller's unexpanded path, not FullName.
        /// </summary>
        public override string ToString() => originalPath;

        /// <summary>
        /// Each found path becomes a new info object from the file system's own factory, so results
        /// may not be KrcDirectoryInfo instances.
        /// </summary>
        private IDirectoryInfo[] ConvertStringsToDirectories(IEnumerable<string> paths) => paths.Select(FileSystem.DirectoryInfo.FromDirectoryName).ToArray();

        private IFileInfo[] ConvertStringsToFiles(IEnumerable<string> paths) => paths.Select(FileSystem.FileInfo.FromFileName).ToArray();

        // The members System.IO.Abstractions adds over the search calls above; the controller keeps no access control lists or links.
        public override IEnumerable<IDirectoryInfo> EnumerateDirectories(string searchPattern, EnumerationOptions enumerationOptions) =>
            GetDirectories(searchPattern, KrcDirectory.ToSearchOption(enumerationOptions));

        public override IEnumerable<IFileInfo> EnumerateFiles(string searchPattern, EnumerationOptions enumerationOptions) =>
            GetFiles(searchPattern, KrcDirectory.ToSearchOption(enumerationOptions));

        public override IEnumerable<IFileSystemInfo> EnumerateFileSystemInfos(string searchPattern, EnumerationOptions enumerationOptions) =>
            GetFileSystemInfos(searchPattern, KrcDirectory.ToSearchOption(enumerationOptions));

        public override IDirectoryInfo[] GetDirectories(string searchPattern, EnumerationOptions enumerationOptions) =>
            GetDirectories(searchPattern, KrcDirectory.ToSearchOption(enumerationOptions));

        public override IFileInfo[] GetFiles(string searchPattern, EnumerationOptions enumerationOptions) =>
            GetFiles(searchPattern, KrcDirectory.ToSearchOption(enumerationOptions));

        public override IFileSystemInfo[] GetFileSystemInfos(string searchPattern, EnumerationOptions enumerationOptions) =>
            GetFileSystemInfos(searchPattern, KrcDirectory.ToSearchOption(enumerationOptions));

        /// <summary>
        /// Always null, because no link target is read for these directories.
        /// </summary>
        public override string LinkTarget => null;

        /// <summary>
        /// Throws even when directorySecurity is null, rather than falling back to the plain
        /// Create.
        /// </summary>
        public override void Create(System.Security.AccessControl.DirectorySecurity directorySecurity) =>
            throw new NotSupportedException("KrcDirectoryInfo does not support access control!");

        public override System.Security.AccessControl.DirectorySecurity GetAccessControl() =>
            throw new NotSupportedException("KrcDirectoryInfo does not support access control!");

        public override System.Security.AccessControl.DirectorySecurity GetAccessControl(System.Security.AccessControl.AccessControlSections includeSections) =>
            throw new NotSupportedException("KrcDirectoryInfo does not support access control!");

        public override void SetAccessControl(System.Security.AccessControl.DirectorySecurity directorySecurity) =>
            throw new NotSupportedException("KrcDirectoryInfo does not support access control!");
    }
}
