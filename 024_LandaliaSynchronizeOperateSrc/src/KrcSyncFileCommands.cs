using System;
using System.Runtime.InteropServices;
using PrimaryInterOp.Cross3Krc;

// ReSharper disable once CheckNamespace
namespace Landalia.SynchronizeOperateSrc
{
    /// <summary>
    /// Commands for control and to synchronize KRC data. Which are used internally.
    /// The mathods are basic function for synchronization.
    /// </summary>
    public static class KrcSyncFileCommands
    {
        /// <summary>
        /// ThreadStatic gives each thread its own COM proxy, so a proxy is never used from a thread
        /// other than the one that created it.
        /// </summary>
        [ThreadStatic] private static ICKSyncFile2 syncFile;

        /// <summary>
        /// Get the <see cref="ICKSyncFile"/> interface of KrcSyncFileCommands.
        /// </summary>
        private static ICKSyncFile2 SyncFile {
            get {
                // The service is created lazily once per thread and then reused; the factory is
                // released right away because only the returned service is kept.
                if (syncFile == null)
                {
                    KrcServiceFactoryClass factory = new KrcServiceFactoryClass();
                    syncFile = (ICKSyncFile2)factory.GetService("WBC_KrcLib.SyncFile", "KrcFile");
                    if (Marshal.IsComObject(factory)) Marshal.ReleaseComObject(factory);
                }
                return syncFile;
            }
        }

        /// <summary>
        /// Get a file back to the memory of the workstation.
        /// </summary>
        /// <param name="sourceName">File name of the file.</param>
        /// <param name="flags"><see cref="CopyFlags"/> for copying a file.</param>
        /// <returns>Return the copied file.</returns>
        public static byte[] CopyFile2Mem(string sourceName, CopyFlags flags)
        {
            try
            {
                return (byte[])SyncFile.CopyFile2Mem(sourceName, (int)flags);
            }
            catch (COMException e)
            {
                // The same service object is cast to its error interface so the last error belongs
                // to the call that just failed.
                throw ComError.Handling((IKSyncError)SyncFile, e);
            }
        }
    }
}
