using System;
using System.Globalization;
using System.IO.Abstractions;
using System.Linq;
using JetBrains.Annotations;

using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;

namespace TorteRen.Framework.Components.KSS
{
  /// <summary>
  /// Provides file system operations for files: create, copy, move, rename, delete, list, read, write, etc.
  /// </summary>
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class BaseKrcFileSystem : IKrcFileSystem
  {
    #region Fields
    private readonly IFileSystem fileSystem;
    #endregion

    #region CTor
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseKrcFileSystem" /> class.
    /// </summary>
    /// <param name="fileSystem">file system that know to handle krcpath files</param>
    /// <param name="environment">Environment concerning the component.</param>
    /// <exception cref="System.ArgumentNullException">fileSystem is null.</exception>
    public BaseKrcFileSystem([NotNull] IFileSystem fileSystem, [NotNull] IEnvironment environment)
    {
      this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
      // Only fileSystem is null-checked; a null environment fails here with a
      // NullReferenceException instead of an ArgumentNullException.
      krcMirrorPath = environment.GetFolderPath(KnownFolder.KrcMirrorPath);
      // Path is built last and over Root, so it treats "KRC:" prefixes as rooted while every other
      // member delegates straight to fileSystem.
      Path = new KrcPathWrapper(fileSystem, Root);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Determines whether the specified path name is KRC path.
    /// </summary>
    /// <param name="pathName">Name of the path.</param>
    /// <returns>
    ///   <c>true</c> if it is krc path; otherwise, <c>false</c>.
    /// </returns>
    public bool IsKrcPath(string pathName)
    {
      // Compares at most the first four characters case-insensitively, so "krc:" and "KRC:\\foo"
      // both match; a shorter string or null does not match.
      return string.Compare(pathName, 0, "krc:", 0, 4, StringComparison.OrdinalIgnoreCase) == 0;
    }

    /// <summary>
    /// Converts an absolute KrcMirror path to a KRC path.
    /// </summary>
    /// <param name="pathName">Name of the path.</param>
    /// <returns>
    /// Converted KRC path.
    /// </returns>
    public string AbsoluteKrcPathToKrc(string pathName)
    {
      if (!IsAbsoluteKrcPath(pathName))
      {
        return pathName;
      }

      // For mirror "C:\\m" and path "C:\\m\\a\\b.src" this yields "KRC:\\a\\b.src"; the +1 skips
      // the separator after the mirror folder.
      int length = krcMirrorPath.Length;
      // A path equal to the mirror folder (or only as long) maps to the bare root.
      if (pathName.Length <= length)
      {
        return Root;
      }

      return Root + pathName.Substring(length + 1);
    }

    public string ExpandToAbsoluteKrcPath(string pathName, bool addExtension = false)
    {
      if (pathName == null)
      {
        return null;
      }

      if (pathName == string.Empty)
      {
        return string.Empty;
      }

      pathName = ExpandToKrcPath(pathName, addExtension);

      if (IsKrcPath(pathName))
      {
        // Substring(5) drops "KRC:\\" (five characters), and the KRC separators become the
        // platform's; "KRC:" alone or shorter maps to the mirror folder itself.
        pathName = pathName.Length < 5 ? krcMirrorPath : Path.Combine(krcMirrorPath, pathName.Substring(5).Replace('\\', System.IO.Path.DirectorySeparatorChar));
      }

      // Normalises the combined path, which resolves any ".." segments against the mirror folder.
      return Path.GetFullPath(pathName);
    }

    public string ExpandToKrcPath(string pathName, bool addExtension = false)
    {
      if (pathName == null)
      {
        return null;
      }

      if (pathName == string.Empty)
      {
        return string.Empty;
      }

      // An extension is only searched for when the caller asks and the name has none, so "a.dat"
      // is never changed.
      addExtension = addExtension && !Path.HasExtension(pathName);

      if (IsKrcPath(pathName) && !addExtension)
      {
        return pathName;
      }

      try
      {
        // KRC and drive-rooted paths are left untouched; only relative names go through
        // GetFullPath.
        if (!IsPathRooted(pathName))
        {
          pathName = fileSystem.Path.GetFullPath(pathName);
        }
      }
      catch
      {
        // ignored
        if (IsKsPathSyntax(pathName))
        {
          if (pathName[0] == '/')
          {
            pathName = pathName.Substring(1);
          }

          pathName = Path.Combine(Root, pathName.Replace('/', '\\'));
        }
      }

      if (addExtension)
      {
        pathName = AddKrlExtension(pathName);
      }

      return pathName;
    }

    /// <summary>
    /// Determines whether the specified path name is part of the krcmirror directory.
    /// </summary>
    /// <param name="pathName">Name of the path.</param>
    /// <returns>
    ///   <c>true</c> if specified path name is part of the krcmirror directory; otherwise, <c>false</c>.
    /// </returns>
    public bool IsAbsoluteKrcPath(string pathName)
    {
      var directory = krcMirrorPath;
      // Prefix match only, case-insensitive; a sibling folder whose name starts with the mirror
      // name also matches.
      return string.Compare(pathName, 0, directory, 0, directory.Length, true, CultureInfo.InvariantCulture) == 0;
    }

    public bool IsKrcPath(string pathName, bool allowKsPathSyntax)
    {
      if (pathName == null || pathName == String.Empty)
      {
        return false;
      }

      if (IsKrcPath(pathName))
      {
        return true;
      }

      try
      {
        if (allowKsPathSyntax && !IsPathRooted(pathName))
        {
          // Success here only shows the name parses as a path; it does not check that it exists.
          Path.GetFullPath(pathName);
          return true;
        }
      }
      catch
      {
        // ignored
        return allowKsPathSyntax && IsKsPathSyntax(pathName);
      }

      return false;
    }

    public bool IsValidKrlModuleName(string pathName)
    {
      string fileExtension = Path.GetExtension(pathName);
      return
        ValidKrlModuleExtensions.Any(
          t =>
          string.Compare(fileExtension, 0, t, 0, 4, true, CultureInfo.InvariantCulture) == 0);
    }
    #endregion

    #region Implementation of IKrcFileSystem

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="IFile" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IFile File
    {
      get { return fileSystem.File; }
    }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="IDirectory" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IDirectory Directory
    {
      get { return fileSystem.Directory; }
    }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="IFileInfo" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IFileInfoFactory FileInfo
    {
      get { return fileSystem.FileInfo; }
    }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="FileSystemStream" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IFileStreamFactory FileStream
    {
      get { return fileSystem.FileStream; }
    }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="IPath" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IPath Path { get; }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="IDirectoryInfo" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IDirectoryInfoFactory DirectoryInfo
    {
      get { return fileSystem.DirectoryInfo; }
    }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="IDriveInfo" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IDriveInfoFactory DriveInfo
    {
      get { return fileSystem.DriveInfo; }
    }

    /// <summary>
    /// Gets an un-typed resolver of paths for the concrete <see cref="IFileSystem" /> implementation.
    /// <para>
    ///     See <see cref="FileSystemWatcher" /> for a typed version of this API.
    /// </para>
    /// </summary>
    public IFileSystemWatcherFactory FileSystemWatcher
    {
      get { return fileSystem.FileSystemWatcher; }
    }
    #endregion
        
    #region Implementation
    private string AddKrlExtension(string pathName)
    {
      // Lookup order is .src, .sub, .dat; the first existing file wins, and if none exists the
      // name is returned unchanged.
      if (fileSystem.File.Exists(Path.ChangeExtension(pathName, ".src")))
      {
        return Path.ChangeExtension(pathName, ".src");
      }

      if (fileSystem.File.Exists(Path.ChangeExtension(pathName, ".sub")))
      {
        return Path.ChangeExtension(pathName, ".sub");
      }

      if (fileSystem.File.Exists(Path.ChangeExtension(pathName, ".dat")))
      {
        return Path.ChangeExtension(pathName, ".dat");
      }

      return pathName;
    }

    private bool IsKsPathSyntax(string pathName)
    {
      if (IsPathRooted(pathName))
      {
        return false;
      }

      var lpath = pathName.ToLower();
      // Any name containing a forward slash counts, so the first three tests add nothing beyond
      // the last.
      return lpath.StartsWith("/r1") ||
             lpath.StartsWith("r1/") ||
             lpath.StartsWith("/") ||
             lpath.IndexOf('/') > -1;
    }

    private bool IsPathRooted(string path)
    {
      if (path == null)
      {
        return false;
      }

      int length = path.Length;
      if (length >= 1)
      {
        if (path[0] == System.IO.Path.DirectorySeparatorChar || path[0] == System.IO.Path.AltDirectorySeparatorChar)
        {
          return true;
        }
      }

      if (length >= 2 && path[1] == System.IO.Path.VolumeSeparatorChar)
      {
        return true;
      }

      // Treats a volume separator at index 3 as rooted, which covers "KRC:".
      return length >= 4 && path[3] == System.IO.Path.VolumeSeparatorChar;
    }
    #endregion

    #region Properties
    public static string Root => "KRC:\\";
    #endregion

    #region Fields
    private static readonly string[] ValidKrlModuleExtensions = {".dat", ".src", ".sub"};
    private readonly string krcMirrorPath;
    #endregion
        
    #region Nested
    public class KrcPathWrapper : PathWrapper
    {
      private readonly string root;
      #region CTor
      public KrcPathWrapper(IFileSystem krcFileSystem, string root) : base(krcFileSystem)
      {
        this.root = root;
      }
      #endregion

      #region Overrides
      public override bool IsPathRooted(string path)
      {
        // Uses only "KRC:" from the root, case-insensitively, so "krc:foo" is rooted as well.
        return path != null && (path.StartsWith(root.Substring(0, 4), StringComparison.OrdinalIgnoreCase) ||
                                base.IsPathRooted(path));
      }
      #endregion
    }
    #endregion
  }
}
