/*
 * Supplies drives for a KrcFileSystem. GetDrives always reports exactly one drive, built from the
 * root of KrcFileSystem.Root, and FromDriveName builds a new drive from any given name, subject to
 * the KrcDriveInfo checks.
 */
using System;
using System.IO.Abstractions;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    [Serializable]
    internal class KrcDriveInfoFactory : IDriveInfoFactory
    {
        private readonly KrcFileSystem fileSystem;

        public KrcDriveInfoFactory(KrcFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        #region IDriveInfoFactory Members

        public IDriveInfo[] GetDrives()
        {
            var rootName = fileSystem.Path.GetPathRoot(KrcFileSystem.Root);
            return new IDriveInfo[] { new KrcDriveInfo(fileSystem, rootName) };
        }

        public IDriveInfo FromDriveName(string driveName) => new KrcDriveInfo(fileSystem, driveName);

        #endregion
    }
}
