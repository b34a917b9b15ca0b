/*
 * Describes the KRC drive. The constructor accepts only a non-null KRC path whose root is
 * non-empty and whose name does not start with two backslashes; it keeps that root as the drive
 * name and marks the drive ready. The root directory comes from the file system's DirectoryInfo
 * factory.
 */
using System;
using System.IO;
using System.IO.Abstractions;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Serializable]
    public sealed class KrcDriveInfo : DriveInfoBase
    {
        private string driveName;

        public KrcDriveInfo(KrcFileSystem krcFileSystem, string name) : base(krcFileSystem)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (!krcFileSystem.IsKrcPath(name))
            {
                throw new ArgumentException("Not a valid KRC Path: " + name, nameof(name));
            }

            driveName = krcFileSystem.Path.GetPathRoot(name);
            if ((string.IsNullOrEmpty(driveName)) || name.StartsWith(@"\\"))
            {
                throw new ArgumentException("Object must be a root directory (\"KRC:\\\") or a drive name (\"KRC\").");
            }
            IsReady = true;
        }

        public override string Name => driveName;

        public override IDirectoryInfo RootDirectory => FileSystem.DirectoryInfo.FromDirectoryName(Name);

        public override string ToString() => Name;
    }
}
