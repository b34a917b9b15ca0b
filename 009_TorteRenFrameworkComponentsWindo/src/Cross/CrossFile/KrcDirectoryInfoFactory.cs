/*
 * Factory that builds a new KrcDirectoryInfo bound to its KrcFileSystem for each requested name,
 * so every name passes that constructor's checks.
 */
using System.IO.Abstractions;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public class KrcDirectoryInfoFactory : IDirectoryInfoFactory
    {
        private readonly KrcFileSystem krcFileSystem;

        public KrcDirectoryInfoFactory(KrcFileSystem krcFileSystem)
        {
            this.krcFileSystem = krcFileSystem;
        }

        public IDirectoryInfo FromDirectoryName(string directoryName) => 
            new KrcDirectoryInfo(krcFileSystem, directoryName);
    }
}
