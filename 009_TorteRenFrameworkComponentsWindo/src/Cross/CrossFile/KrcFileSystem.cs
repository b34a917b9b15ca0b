/*
 * Adapts controller storage to IFileSystem by wiring each facade factory to this instance; the
 * watcher factory is the ordinary one. Paths come in three forms: KRC: names such as
 * KRC:\R1\a.src, relative or slash-separated names that KrcSyncFileCommands.GetFullName resolves,
 * and absolute paths under the local mirror folder read from the environment. ExpandToKrcPath
 * normalizes the first two forms. ExpandToAbsoluteKrcPath and AbsoluteKrcPathToKrc convert between
 * KRC: names and mirror paths, and VerifyIsKrcPath is the argument check used by the stream
 * factory and KrcModuleInfo. Inside this class, Path means the KrcPathWrapper instance, not
 * System.IO.Path.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.KSS;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Serializable]
    public class KrcFileSystem : IKrcFileSystem, IFileSystem
    {
        private static readonly Encoding DefaultKrlEncoding = Encoding.UTF8;
        private readonly IEnvironment environment;
        /// <summary>
        /// Absolute local folder mirroring the controller drive; it is read once at construction
        /// and used by every mirror conversion.
        /// </summary>
        private readonly string krcMirrorPath;
        private static readonly string[] ValidKrlModuleExtensions = { ".dat", ".src", ".sub" };

        public Encoding DefaultEncoding { get; private set; } = DefaultKrlEncoding;

        public KrcFileSystem([NotNull] IEnvironment environment)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            DriveInfo = new KrcDriveInfoFactory(this);
            DirectoryInfo = new KrcDirectoryInfoFactory(this);
            FileInfo = new KrcFileInfoFactory(this);
            Path = new KrcPathWrapper(this);
            File = new KrcFile(this);
            Directory = new KrcDirectory(this);
            FileStream = new KrcFileStreamFactory(this);
            FileSystemWatcher = new FileSystemWatcherFactory();
            krcMirrorPath = this.environment.GetFolderPath(KnownFolder.MirrorPath);
        }

        public IDirectory Directory { get; }
        public IFile File { get; }
        public IFileInfoFactory FileInfo { get; }
        public IFileStreamFactory FileStream { get; }
        public IPath Path { get; }
        public IDirectoryInfoFactory DirectoryInfo { get; }
        public IDriveInfoFactory DriveInfo { get; }

        public IFileSystemWatcherFactory FileSystemWatcher { get; }

        /// <summary>
        /// A prefix test only: KRC:\R1\a.src and krc:x are KRC paths, while C:\x and relative names
        /// are not.
        /// </summary>
        public bool IsKrcPath(string pathName)
        {
            return string.Compare(pathName, 0, @"krc:", 0, 4, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// With mirror C:\Mirror, C:\Mirror\R1\a.src becomes KRC:\R1\a.src and C:\Mirror itself
        /// becomes KRC:\. The +1 skips the separator after the mirror folder. Paths outside the
        /// mirror are returned unchanged.
        /// </summary>
        public string AbsoluteKrcPathToKrc(string pathName)
        {
            if (!IsAbsoluteKrcPath(pathName)) return pathName;
            var lenMirrorPath = krcMirrorPath.Length;
            return pathName.Length <= lenMirrorPath ? Root : Root + pathName.Substring(lenMirrorPath + 1);
        }

        /// <summary>
        /// With mirror C:\Mirror, KRC:\R1\a.src becomes C:\Mirror\R1\a.src. A result of
        /// ExpandToKrcPath that is not a KRC path is only made absolute by GetFullPath.
        /// </summary>
        public string ExpandToAbsoluteKrcPath(string pathName, bool addExtension = false)
        {
            if (pathName == null) return null;
            if (pathName == string.Empty) return string.Empty;
            pathName = ExpandToKrcPath(pathName, addExtension);
            // Skips the five characters of "KRC:\". Anything shorter than five characters maps to
            // the mirror root. The controller's separators become the local ones.
            if (IsKrcPath(pathName)) pathName = (pathName.Length < 5) ? krcMirrorPath : Path.Combine(krcMirrorPath, pathName.Substring(5).Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
            return Path.GetFullPath(pathName);
        }

        /// <summary>
        /// addExtension applies only when the name has no extension. A KRC path is otherwise
        /// returned as is, and a relative name is resolved by the controller. If that call throws,
        /// a slash-separated name is rooted under KRC:\ instead, so /R1/Program/a becomes
        /// KRC:\R1\Program\a. Other rooted paths such as C:\x stay unchanged apart from an added
        /// extension.
        /// </summary>
        public string ExpandToKrcPath(string pathName, bool addExtension = false)
        {
            if (pathName == null) return null;
            if (pathName == string.Empty) return string.Empty;
            addExtension = addExtension && !Path.HasExtension(pathName);
            if (IsKrcPath(pathName) && !addExtension) return pathName;
            try
            {
                // IsPathRooted treats KRC: names as rooted, so they never reach GetFullName.
                if (!IsPathRooted(pathName)) pathName = KrcSyncFileCommands.GetFullName(pathName);
            }
            catch
            {
                if (IsKsPathSyntax(pathName))
                {
                    if (pathName[0] == '/') pathName = pathName.Substring(1);
                    pathName = Path.Combine(Root, pathName.Replace('/', '\\'));
                }
            }
            if (addExtension) pathName = AddKrlExtension(pathName);
            return pathName;
        }

        /// <summary>
        /// A case-insensitive prefix test against the mirror folder; VerifyIsKrcPath and
        /// KrcFileStream refuse paths that pass it.
        /// </summary>
        public bool IsAbsoluteKrcPath(string pathName)
        {
            var absoluteMirrorPath = krcMirrorPath;
            return string.Compare(pathName, 0, absoluteMirrorPath, 0, absoluteMirrorPath.Length, ignoreCase: true, culture: System.Globalization.CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// With allowKsPathSyntax, a non-rooted name counts when the controller resolves it, or, if
        /// resolving throws, when it contains a slash. Rooted non-KRC paths such as C:\x never
        /// count.
        /// </summary>
        public bool IsKrcPath(string pathName, bool allowKsPathSyntax)
        {
            if (pathName == null) return false;
            if (pathName == string.Empty) return false;
            if (IsKrcPath(pathName)) return true;
            try
            {
                if (allowKsPathSyntax && !IsPathRooted(pathName))
                {
                    KrcSyncFileCommands.GetFullName(pathName);
                    return true;
                }
            }
            catch
            {
                return allowKsPathSyntax && IsKsPathSyntax(pathName);
            }
            return false;
        }

        /// <summary>
        /// The extension is compared over four characters ignoring case, so A.SRC matches .src and
        /// a name without an extension matches none.
        /// </summary>
        public bool IsValidKrlModuleName(string pathName)
        {
            var extension = Path.GetExtension(pathName);
            return ValidKrlModuleExtensions.Any(t => string.Compare(extension, 0, t, 0, length: 4, ignoreCase: true, culture: System.Globalization.CultureInfo.InvariantCulture) == 0);
        }

        /// <summary>
        /// A path counts as rooted with a leading separator, a drive colon at index 1, or a colon
        /// at index 3, which covers the KRC: prefix.
        /// </summary>
        internal bool IsPathRooted(string path)
        {
            if (path == null) return false;
            int length = path.Length;
            if (length >= 1 && (path[0] == Path.DirectorySeparatorChar || path[0] == Path.AltDirectorySeparatorChar))
            {
                // handles UNC names and directories off current drive's root.
                return true;
            }
            if (length >= 2 && path[1] == Path.VolumeSeparatorChar)
            {
                // handles A:\
                return true;
            }
            return length >= 4 && path[3] == Path.VolumeSeparatorChar;
        }

        /// <summary>
        /// Null, empty and local-mirror paths always throw. Otherwise it returns whether the path
        /// is a KRC path; with restrictToKrc set, it throws ArgumentException instead of returning
        /// false. parameterName defaults to the caller's argument expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal bool VerifyIsKrcPath([NotNull] string path, bool restrictToKrc = false, [CallerArgumentExpression(nameof(path))] string parameterName = null)
        {
            if (path == null) throw new ArgumentNullException(parameterName);
            if (path == string.Empty) throw new ArgumentOutOfRangeException(parameterName, path, "path is empty!");
            if (IsAbsoluteKrcPath(path)) throw new ArgumentOutOfRangeException(parameterName, path, "Direct mirror file Access Not allowed!");
            if (IsKrcPath(path, true)) return true;
            if (restrictToKrc) throw new ArgumentException("Path " + path + " is not a valid KRC path", parameterName);
            return false;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void VerifyValueIsNotNull([NotNull] object value, string parameterName)
        {
            if (value == null) throw new ArgumentNullException(parameterName, "The value cannot be null!");
        }

        /// <summary>
        /// Asks the controller for the module's source type and data flag. Src gives .src and Sub
        /// gives .sub; any other type gives .dat only when the module has data. Any exception
        /// returns the name unchanged.
        /// </summary>
        private string AddKrlExtension(string pathName)
        {
            try
            {

                var moduleData = KrcSyncModuleCommands.GetProperties(pathName, ModuleInfoPropertyFlags.SourceType | ModuleInfoPropertyFlags.HasData);
                switch (moduleData.SourceType)
                {
                    case SourceTypes.Src:
                        pathName = Path.ChangeExtension(pathName, ".src");
                        break;
                    case SourceTypes.Sub:
                        pathName = Path.ChangeExtension(pathName, ".sub");
                        break;
                    case SourceTypes.None:
                    default:
                        if (moduleData.HasData) pathName = Path.ChangeExtension(pathName, ".dat");
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return pathName;
        }

        /// <summary>
        /// In effect any non-rooted name containing '/' qualifies, since each earlier StartsWith
        /// pattern also contains one; rooted names never do.
        /// </summary>
        private bool IsKsPathSyntax(string pathName)
        {
            if (IsPathRooted(pathName)) return false;
            var lowerPathName = pathName.ToLower();
            return lowerPathName.StartsWith("/r1") || lowerPathName.StartsWith(@"r1/") || lowerPathName.StartsWith(@"/") || lowerPathName.IndexOf('/') > -1;
        }

        /// <summary>
        /// The root ends in a backslash, so Path.Combine with it adds no extra separator.
        /// </summary>
        public static string Root => @"KRC:\";

    }
}
