/*
 * Implements the System.IO.Abstractions stream factory by handing path-based requests to
 * KrcFileStream. Each path overload first calls VerifyIsKrcPath without restricting to KRC paths.
 * Null, empty and local-mirror paths therefore throw, while other local paths are still accepted
 * and become FileStreams. bufferSize is ignored, and any FileOptions other than None, or useAsync
 * set to true, is rejected. Each handle-based overload throws NotImplementedException.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Win32.SafeHandles;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public class KrcFileStreamFactory : IFileStreamFactory
    {
        /// <summary>
        /// The owning file system, passed to every stream this factory creates.
        /// </summary>
        private readonly KrcFileSystem krcFileSystem;

        internal KrcFileStreamFactory(KrcFileSystem krcFileSystem)
        {
            this.krcFileSystem = krcFileSystem;
        }

        /// <summary>
        /// Same access choice as the internal three-argument KrcFileStream constructor: Write for
        /// Append and Truncate, ReadWrite otherwise.
        /// </summary>
        public Stream Create(string path, FileMode mode)
        {
            krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            return new KrcFileStream(krcFileSystem, path, mode, mode == FileMode.Append || mode == FileMode.Truncate ? FileAccess.Write : FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// share defaults to FileShare.Read.
        /// </summary>
        public Stream Create(string path, FileMode mode, FileAccess access)
        {
            krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            return new KrcFileStream(krcFileSystem, path, mode, access, FileShare.Read);
        }

        public Stream Create(string path, FileMode mode, FileAccess access, FileShare share)
        {
            krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            return new KrcFileStream(krcFileSystem, path, mode, access, share);
        }

        /// <summary>
        /// bufferSize is accepted for the interface but not passed on.
        /// </summary>
        public Stream Create(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
        {
            krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            return new KrcFileStream(krcFileSystem, path, mode, access, share);
        }

        /// <summary>
        /// Only FileOptions.None passes; FileOptions.Asynchronous, for example, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Stream Create(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
        {
            krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            if (options != FileOptions.None) throw new ArgumentOutOfRangeException(nameof(options), $"KrcFile does not support option {options}!");
            return new KrcFileStream(krcFileSystem, path, mode, access, share);
        }

        /// <summary>
        /// useAsync set to true throws before any stream is opened.
        /// </summary>
        public Stream Create(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, bool useAsync)
        {
            krcFileSystem.VerifyIsKrcPath(path, false, nameof(path));
            if (useAsync) throw new NotImplementedException();
            return new KrcFileStream(krcFileSystem, path, mode, access, share);
        }

        public Stream Create(SafeFileHandle handle, FileAccess access)
        {
            throw new NotImplementedException();
        }

        public Stream Create(SafeFileHandle handle, FileAccess access, int bufferSize)
        {
            throw new NotImplementedException();
        }

        public Stream Create(SafeFileHandle handle, FileAccess access, int bufferSize, bool isAsync)
        {
            throw new NotImplementedException();
        }

        public Stream Create(IntPtr handle, FileAccess access)
        {
            throw new NotImplementedException();
        }

        public Stream Create(IntPtr handle, FileAccess access, bool ownsHandle)
        {
            throw new NotImplementedException();
        }

        public Stream Create(IntPtr handle, FileAccess access, bool ownsHandle, int bufferSize)
        {
            throw new NotImplementedException();
        }

        public Stream Create(IntPtr handle, FileAccess access, bool ownsHandle, int bufferSize, bool isAsync)
        {
            throw new NotImplementedException();
        }
    }
}
