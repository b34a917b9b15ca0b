using System;
using System.IO;

namespace TorteRen.Core.Tests
{
    /// <summary>
    /// A fresh folder below the temp path, removed after the test.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "torteren-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
                // A watcher may still hold the folder for a moment; the temp path is cleaned later.
            }
        }
    }
}
