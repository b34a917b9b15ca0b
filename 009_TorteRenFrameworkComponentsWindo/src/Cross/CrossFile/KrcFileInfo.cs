/*
 * Describes one file by pairing a local FileInfo, built from the expanded controller path, with a
 * KrcModuleInfo that is created only for paths krcFileSystem recognises as KRC paths. Timestamp,
 * attribute and name properties read the FileInfo. Length prefers the module details. Every
 * operation passes FullName to krcFileSystem.File, so the controller and local routing lives in
 * KrcFile, not here. KrcFileInfoFactory is the public way to create instances.
 */
using System;
using System.IO;
using Encoding = System.Text.Encoding;
using JetBrains.Annotations;
using System.IO.Abstractions;
using TorteRen.Core.String;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// A file which is stored in the folder background store on KCP. This means this Class is used when working with something KRC related. This can be path but without file extension or files that are stored in the folder background store.
    /// </summary>
    /// <seealso cref="System.IO.Abstractions.FileInfoBase" />
    [Serializable]
    public class KrcFileInfo : FileInfoBase
    {
        private readonly FileInfo instance;
        private readonly bool isKrcFile;
        [NotNull]
        private readonly KrcFileSystem krcFileSystem;
        private readonly string krcPath;
        private readonly KrcModuleInfo moduleInfo;
        private readonly string originalPath;

        internal KrcFileInfo([NotNull]
            KrcFileSystem krcFileSystem, string path)
            : base(krcFileSystem)
        {
            // A null file system throws at once, because every later step of the constructor calls
            // into it.
            this.krcFileSystem = krcFileSystem ?? throw new ArgumentNullException(nameof(krcFileSystem));
            // This flag decides whether FullName returns the KRC form and whether module details
            // are created.
            this.isKrcFile = this.krcFileSystem.VerifyIsKrcPath(path);
            // The caller's text is kept unchanged for ToString, before any prefix rewriting.
            this.originalPath = path;
            // Only the forward-slash prefix is rewritten before expansion: "KRC:/R1/prog" becomes
            // "KRC:\R1/prog", and the rest of the separators are left to ExpandToKrcPath.
            this.krcPath = this.krcFileSystem.ExpandToKrcPath(path.Replace("KRC:/", "KRC:\\"), false);
            // Trailing spaces are trimmed from the absolute path before the FileInfo is built on
            // it, so that FileInfo points at the local mirror of the controller path.
            string pathToIoFile = this.krcFileSystem.ExpandToAbsoluteKrcPath(this.krcPath, false).TrimSlashes().TrimEnd(' ');

            this.instance = new FileInfo(pathToIoFile);
            if (this.isKrcFile)
            {
                // Module details exist only for KRC paths, so moduleInfo stays null for local
                // paths.
                this.moduleInfo = new KrcModuleInfo(krcFileSystem, path.Replace("KRC:/", "KRC:\\"));
            }
        }

        /// <inheritdoc />
        public override FileAttributes Attributes
        {
            get
            {
                // Attributes and every timestamp property read and write the local FileInfo, never
                // the controller's module details.
                return this.instance.Attributes;
            }
            set
            {
                this.instance.Attributes = value;
            }
        }

        /// <inheritdoc />
        public override DateTime CreationTime
        {
            get
            {
                return this.instance.CreationTime;
            }
            set
            {
                this.instance.CreationTime = value;
            }
        }

        /// <inheritdoc />
        public override DateTime CreationTimeUtc
        {
            get
            {
                return this.instance.CreationTimeUtc;
            }
            set
            {
                this.instance.CreationTimeUtc = value;
            }
        }

        /// <inheritdoc />
        public override IDirectoryInfo Directory
        {
            get
            {
                // The parent is resolved through the file system from FullName, so a KRC file gets
                // its parent in KRC form.
                return this.FileSystem.Directory.GetParent(this.FullName);
            }
        }

        /// <inheritdoc />
        public override string DirectoryName
        {
            get
            {
                return this.Directory.FullName;
            }
        }

        /// <inheritdoc />
        public override bool Exists
        {
            get
            {
                // Exists goes through the file system's File.Exists, so extensionless controller
                // modules that have no local file still count as existing.
                return this.FileSystem.File.Exists(this.FullName);
            }
        }   

        /// <inheritdoc />
        public override string Extension
        {
            get
            {
                return this.instance.Extension;
            }
        }

        /// <inheritdoc />
        public override string FullName
        {
            get
            {
                // Local paths report the FileInfo's absolute name. KRC paths report the expanded
                // KRC form, which every operation below passes on.
                if (!this.isKrcFile) return this.instance.FullName;
                return this.krcPath;
            }
        }

        /// <inheritdoc />
        public override bool IsReadOnly { get; set; }

        /// <inheritdoc />
        public override DateTime LastAccessTime
        {
            get
            {
                return this.instance.LastAccessTime;
            }
            set
            {
                this.instance.LastAccessTime = value;
            }
        }

        /// <inheritdoc />
        public override DateTime LastAccessTimeUtc
        {
            get
            {
                return this.instance.LastAccessTimeUtc;
            }
            set
            {
                this.instance.LastAccessTimeUtc = value;
            }
        }

        /// <inheritdoc />
        public override DateTime LastWriteTime
        {
            get
            {
                return this.instance.LastWriteTime;
            }
            set
            {
                this.instance.LastWriteTime = value;
            }
        }

        /// <inheritdoc />
        public override DateTime LastWriteTimeUtc
        {
            get
            {
                return this.instance.LastWriteTimeUtc;
            }
            set
            {
                this.instance.LastWriteTimeUtc = value;
            }
        }

        /// <inheritdoc />
        public override long Length
        {
            get
            {
                // Controller files, extensionless ones included, take their length from the module
                // details, because the local mirror need not show the module's real size.
                if ((this.isKrcFile || this.Extension == string.Empty) && this.moduleInfo != null) return this.moduleInfo.Length;
                // moduleInfo is only ever set for KRC paths, so a local path, even one without an
                // extension, falls through to the FileInfo's length.
                return this.instance.Length;
            }
        }

        /// <inheritdoc />
        public override string Name
        {
            get
            {
                // Name and Extension come from the FileInfo of the local mirror path.
                return this.instance.Name;
            }
        }

        /// <inheritdoc />
        public override StreamWriter AppendText()
        {
            // The append stream is created straight from krcFileSystem.FileStream in Append mode,
            // without the path check KrcFile.AppendText performs.
            return new StreamWriter(krcFileSystem.FileStream.Create(this.FullName, FileMode.Append));
        }

        /// <inheritdoc />
        public override IFileInfo CopyTo(string destFileName)
        {
            return this.CopyTo(destFileName, false);
        }

        /// <inheritdoc />
        public override IFileInfo CopyTo(string destFileName, bool overwrite)
        {
            this.krcFileSystem.File.Copy(this.FullName, destFileName, overwrite);
            // The result describes the destination as a new object built from destFileName, not
            // this instance.
            return new KrcFileInfo(this.krcFileSystem, destFileName);
        }

        /// <inheritdoc />
        public override Stream Create()
        {
            return this.krcFileSystem.File.Create(this.FullName);
        }

        /// <inheritdoc />
        public override StreamWriter CreateText()
        {
            return this.krcFileSystem.File.CreateText(this.FullName);
        }

        /// <inheritdoc />
        public override void Decrypt()
        {
            this.krcFileSystem.File.Decrypt(this.FullName);
        }

        /// <inheritdoc />
        public override void Delete()
        {
            this.krcFileSystem.File.Delete(this.FullName);
        }

        /// <inheritdoc />
        public override void Encrypt()
        {
            this.krcFileSystem.File.Encrypt(this.FullName);
        }

        /// <inheritdoc />
        public override void MoveTo(string destFileName)
        {
            this.krcFileSystem.File.Move(this.FullName, destFileName);
        }

        /// <inheritdoc />
        public override Stream Open(FileMode mode)
        {
            return this.krcFileSystem.File.Open(this.FullName, mode);
        }

        /// <inheritdoc />
        public override Stream Open(FileMode mode, FileAccess access)
        {
            return this.krcFileSystem.File.Open(this.FullName, mode, access);
        }

        /// <inheritdoc />
        public override Stream Open(FileMode mode, FileAccess access, FileShare share)
        {
            return this.krcFileSystem.File.Open(this.FullName, mode, access, share);
        }

        /// <inheritdoc />
        public override Stream OpenRead()
        {
            return this.krcFileSystem.File.OpenRead(this.FullName);
        }

        /// <inheritdoc />
        public override StreamReader OpenText()
        {
            return this.krcFileSystem.File.OpenText(this.FullName);
        }

        /// <inheritdoc />
        public override Stream OpenWrite()
        {
            return this.krcFileSystem.File.OpenWrite(this.FullName);
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            this.instance.Refresh();
            // Both sources are refreshed. moduleInfo is null for local paths, so the
            // null-conditional call skips it there.
            this.moduleInfo?.Refresh();
        }

        /// <inheritdoc />
        public override IFileInfo Replace(string destinationFileName, string destinationBackupFileName)
        {
            return this.Replace(destinationFileName, destinationBackupFileName, false);
        }

        /// <inheritdoc />
        public override IFileInfo Replace(string destinationFileName, string destinationBackupFileName, bool ignoreMetadataErrors)
        {
            this.krcFileSystem.File.Replace(this.FullName, destinationFileName, destinationBackupFileName, ignoreMetadataErrors);
            // As with CopyTo, a new object is returned for the replaced destination path.
            return new KrcFileInfo(this.krcFileSystem, destinationFileName);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Returns the path exactly as passed to the constructor, not FullName.
            return this.originalPath;
        }

        // The members System.IO.Abstractions adds over the calls above; the controller keeps no access control lists or links.
        public override string LinkTarget => null;

        /// <summary>
        /// Passes the overwrite flag on, so KrcFile deletes an existing destination before moving.
        /// </summary>
        public override void MoveTo(string destFileName, bool overwrite)
        {
            this.krcFileSystem.File.Move(this.FullName, destFileName, overwrite);
        }

        public override System.Security.AccessControl.FileSecurity GetAccessControl() =>
            throw new NotSupportedException("KrcFileInfo does not support access control!");

        public override System.Security.AccessControl.FileSecurity GetAccessControl(System.Security.AccessControl.AccessControlSections includeSections) =>
            throw new NotSupportedException("KrcFileInfo does not support access control!");

        public override void SetAccessControl(System.Security.AccessControl.FileSecurity fileSecurity) =>
            throw new NotSupportedException("KrcFileInfo does not support access control!");
    }

    /// <summary>
    /// Creates file info instances.
    /// </summary>
    public class KrcFileInfoFactory : IFileInfoFactory
    {
        /// <summary>
        /// The KRC file system
        /// </summary>
        private readonly KrcFileSystem krcFileSystem;

        internal KrcFileInfoFactory(KrcFileSystem krcFileSystem)
        {
            // Each file info this factory creates shares this one file system instance.
            this.krcFileSystem = krcFileSystem;
        }

        /// <summary>
        /// Creates a new  instance via a file name.
        /// </summary>
        /// <param name="fileName">The file name. Can either be relative or absolute.</param>
        /// <returns>Returns the file info instance.</returns>
        public IFileInfo FromFileName(string fileName)
        {
            // No check runs here. The constructor decides whether the name is a KRC path and
            // throws if the file system is null.
            return new KrcFileInfo(this.krcFileSystem, fileName);
        }
    }
}
