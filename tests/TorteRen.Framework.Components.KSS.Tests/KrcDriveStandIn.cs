/*
 * Six of the IFileSystem members are DispatchProxy objects made by KrcPaths<T>.Create around the
 * matching members of one local FileSystem; Path and DriveInfo are returned unwrapped. Every call
 * on a wrapped member goes through Invoke. Invoke rewrites the string arguments, calls the real
 * member by reflection and rethrows the exception the real member threw.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Reflection;

namespace TorteRen.Framework.Components.KSS.Tests
{
    /// The controller's drive KRC:\ for these tests, where 009's COM-backed file system stands in the server: the
    /// file system BaseKrcFileSystem is built over ("a file system that knows KRC paths"). Every path argument that
    /// names KRC:\ is taken to the mirror folder; other paths pass unchanged.
    internal sealed class KrcDriveStandIn : IFileSystem
    {
        private readonly FileSystem local = new FileSystem();

        public KrcDriveStandIn(string mirrorFolder)
        {
            File = KrcPaths<IFile>.Create(local.File, mirrorFolder);
            Directory = KrcPaths<IDirectory>.Create(local.Directory, mirrorFolder);
            FileInfo = KrcPaths<IFileInfoFactory>.Create(local.FileInfo, mirrorFolder);
            FileStream = KrcPaths<IFileStreamFactory>.Create(local.FileStream, mirrorFolder);
            DirectoryInfo = KrcPaths<IDirectoryInfoFactory>.Create(local.DirectoryInfo, mirrorFolder);
            FileSystemWatcher = KrcPaths<IFileSystemWatcherFactory>.Create(local.FileSystemWatcher, mirrorFolder);
        }

        public IFile File { get; }

        public IDirectory Directory { get; }

        public IFileInfoFactory FileInfo { get; }

        public IFileStreamFactory FileStream { get; }

        public IPath Path => local.Path;

        public IDirectoryInfoFactory DirectoryInfo { get; }

        public IDriveInfoFactory DriveInfo => local.DriveInfo;

        public IFileSystemWatcherFactory FileSystemWatcher { get; }

        /// <summary>
        /// DispatchProxy.Create needs T to be an interface, so every wrapped member here is one of
        /// the System.IO.Abstractions interfaces.
        /// </summary>
        public class KrcPaths<T> : DispatchProxy
        {
            private T inner;
            private string mirrorFolder;

            public static T Create(T inner, string mirrorFolder)
            {
                // The generated proxy type derives from KrcPaths<T> and implements T, which makes
                // the cast through object valid; its fields are set afterwards because
                // DispatchProxy builds the instance with a parameterless constructor.
                T proxy = Create<T, KrcPaths<T>>();
                KrcPaths<T> paths = (KrcPaths<T>)(object)proxy;
                paths.inner = inner;
                paths.mirrorFolder = mirrorFolder;
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    // Only arguments that are strings themselves are rewritten. For example
                    // "KRC:\R1\Program\Pick.src" loses "KRC:", then its leading separator, so
                    // Path.Combine does not treat it as rooted and yields
                    // mirrorFolder/R1/Program/Pick.src.
                    if (args[i] is string path && path.StartsWith("KRC:", StringComparison.OrdinalIgnoreCase))
                    {
                        args[i] = System.IO.Path.Combine(mirrorFolder, path.Substring(4).TrimStart('\\', '/').Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    }
                }

                try
                {
                    return targetMethod.Invoke(inner, args);
                }
                catch (TargetInvocationException exception)
                {
                    // Reflection wraps exceptions from the target, so the inner one is thrown to
                    // let callers see, for example, a FileNotFoundException as they would from the
                    // local file system.
                    throw exception.InnerException;
                }
            }
        }
    }
}
