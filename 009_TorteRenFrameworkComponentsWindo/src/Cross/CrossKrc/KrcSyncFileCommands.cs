/*
 * Exposes the controller's synchronous file service as static calls for copying, moving, creating,
 * deleting and restoring files. It also converts between controller names and full names, reads
 * properties, lists directory contents, sets attributes and synchronizes the mirror. The COM
 * service is obtained lazily per thread through the SyncFile property, and the factory is released
 * straight after. Flag enums are passed as ints, and returned objects are cast to byte or string
 * arrays. Every COMException is passed to ComError.Handling with the service, viewed as
 * IKSyncError, and the result is thrown in its place.
 */
using System;
using System.Runtime.InteropServices;

using PrimaryInterOp.Cross3Krc;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile;

using ItemPropertyFlags = TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile.ItemPropertyFlags;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    public static class KrcSyncFileCommands
    {
        /// <summary>
        /// The field is per thread, so each thread builds its own service on first access and keeps
        /// it for its later calls.
        /// </summary>
        [ThreadStatic]
        static ICKSyncFile2 syncFile = null;
        static ICKSyncFile2 SyncFile
        {
            get
            {
                if (syncFile == null)
                {
                    // The factory is used only to fetch the service and is released as soon as it
                    // has done so, if it is a COM object.
                    KrcServiceFactoryClass fab = new KrcServiceFactoryClass();
                    syncFile = (ICKSyncFile2)fab.GetService("WBC_KrcLib.SyncFile", "KrcFile");
                    if (Marshal.IsComObject(fab)) Marshal.ReleaseComObject(fab);
                }
                return syncFile;
            }
        }


        public static void Copy(string sourceName, string destinationName, CopyFlags flags)
        {
            try
            {
                SyncFile.Copy(sourceName, destinationName, (int)flags);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static byte[] CopyFile2Mem(string sourceName, CopyFlags flags)
        {
            try
            {
                // The COM call returns an object holding the file contents, which is cast to
                // byte[].
                return (byte[])SyncFile.CopyFile2Mem(sourceName, (int)flags);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void CopyMem2File(byte[] contents, string destinationName, CopyFlags flags)
        {
            try
            {
                SyncFile.CopyMem2File(contents, destinationName, (int)flags);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void CreateFile(string fullName, ItemTypes type, ModuleParts modulePart, string templateName, bool createAlways)
        {
            try
            {
                // The item type, module part, template name and createAlways go straight to the
                // service's Create.
                SyncFile.Create(fullName, type, modulePart, templateName, createAlways);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void Delete(string fullName, bool deleteAlways)
        {
            try
            {
                // The bool is mapped onto the flag overload: true becomes DeleteAlways and false
                // becomes None. That overload has its own COM error handling.
                DeleteFlags flags = deleteAlways ? DeleteFlags.DeleteAlways : DeleteFlags.None;
                Delete(fullName, flags);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void Delete(string fullName, DeleteFlags flags)
        {
            try
            {
                // Only the DeleteAlways bit reaches the service, as a bool. For example,
                // DeleteAlways combined with any other flag still yields true, and any value
                // without that bit yields false.
                SyncFile.Delete(fullName, (flags & DeleteFlags.DeleteAlways) == DeleteFlags.DeleteAlways);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static string GetFullName(string krcName)
        {
            try
            {
                return SyncFile.GetFullName(krcName);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static string GetKrcName(string fullName)
        {
            try
            {
                return SyncFile.GetKrcName(fullName);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static ItemProperties GetProperties(string name, ItemPropertyFlags mask)
        {
            try
            {
                // Every output starts with a value because each one is passed by ref.
                int type = 0;
                string path = string.Empty;
                int xSize = 0, pet = 0, defaultSaveKind = 0, defaultXferKind = 0;
                int creation = 0, lastModified = 0, lastRead = 0, lastXfer = 0;
                int drive = 0, file = 0, srcdate = 0, srctime = 0, format = 0;

                SyncFile.GetProperties(name, (int)mask, ref type, ref path, ref xSize, ref pet, ref defaultSaveKind, ref defaultXferKind, ref creation, ref lastModified, ref lastRead, ref lastXfer, ref drive, ref file, ref srcdate, ref srctime, ref format);
                // The fifteen values are packed into ItemProperties in the same order in which
                // they came back.
                return new ItemProperties(type, path, xSize, pet, defaultSaveKind, defaultXferKind, creation, lastModified, lastRead, lastXfer, drive, file, srcdate, srctime, format);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void Move(string sourceName, string destinationName, CopyFlags flags)
        {
            try
            {
                SyncFile.Move(sourceName, destinationName, (int)flags);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static string[] NameList(string path, ItemTypes type, ItemListFlags flags, out string[] infos)
        {
            try
            {
                object names = null, infos1 = null;
                // Forward slashes are turned into backslashes first, so "KRC/R1" becomes "KRC\R1".
                // The path must not be null: Replace is called on it, and the resulting exception
                // is not a COMException.
                SyncFile.NameList(path.Replace(@"/", @"\"), (int)type, (int)flags, ref names, ref infos1);
                // Both lists arrive as objects and are cast to string arrays. The infos list is
                // handed back through the out parameter.
                infos = (string[])infos1;
                return (string[])names;
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void Restore(string archiveFileName)
        {
            try
            {
                SyncFile.Restore(archiveFileName);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void SetAttribute(string fullName, ItemAttributes attibutes, ItemAttributes mask)
        {
            try
            {
                // Both the attribute values and the mask are passed as ints.
                SyncFile.SetAttribute(fullName, (int)attibutes, (int)mask);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }

        public static void SynchronizeMirror()
        {
            try
            {
                SyncFile.SynchronizeMirror();
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncFile, comExc); }
        }
    }
}
