/*
 * Wraps the controller's synchronous edit service as static calls that open a file by name, read,
 * insert, replace, delete or select lines, redeclare variables, and close the file again. Open
 * returns an integer handle, and that handle is passed to the line calls and finally to Close.
 * Every call goes through the SyncEdit property, which builds the COM service once per thread.
 * Every COMException is handed to ComError.Handling together with that service, viewed as
 * IKSyncError, and the result is thrown in its place.
 */
using System;
using System.Runtime.InteropServices;

using EditModes = TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile.EditModes;
using CodeTypes = TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile.CodeTypes;
using OpenModes = TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile.OpenModes;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using PrimaryInterOp.Cross3Krc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    public static class KrcSyncEditCommands
    {

        /// <summary>
        /// ThreadStatic gives each thread its own field, so each thread creates and keeps its own
        /// service instance. The null initializer matches the default, so every thread starts at
        /// null.
        /// </summary>
        [ThreadStatic]
        static PrimaryInterOp.Cross3Krc.ICKSyncEdit2 syncEdit = null;
        static PrimaryInterOp.Cross3Krc.ICKSyncEdit2 SyncEdit
        {
            get
            {
                // The service is created on first use by the current thread. The factory is needed
                // only to obtain the service and is released straight after, while the service
                // stays in the field for later calls.
                if (syncEdit == null)
                {
                    KrcServiceFactoryClass fab = new KrcServiceFactoryClass();
                    syncEdit = (ICKSyncEdit2)fab.GetService("WBC_KrcLib.SyncEdit", "KrcFile");
                    if (Marshal.IsComObject(fab)) Marshal.ReleaseComObject(fab);
                }
                return syncEdit;
            }
        }


        public static void Close(int handle, bool save)
        {
            // A handle of -1 is rejected before any COM access, so an invalid handle never causes
            // the service to be created. The other methods pass their handle through unchecked.
            if (handle == -1) { throw new ArgumentOutOfRangeException("handle", handle, "Handle is invalid!"); }
            try
            {
                SyncEdit.Close(handle, save);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void DeleteLines(int handle, int start, int count)
        {
            try
            {
                SyncEdit.DeleteLines(handle, start, count);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static string[] GetLines(int handle, int start, int count)
        {
            try
            {
                return (string[])SyncEdit.GetLines(handle, start, count);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void GetProperties(int handle, out int lineCount, out CodeTypes type)
        {
            try
            {
                // Both outputs get starting values because the COM method takes them by ref.
                PrimaryInterOp.Cross3Krc.EKCodeType typeCom = 0;
                lineCount = 0;
                SyncEdit.GetProperties(handle, ref lineCount, ref typeCom);
                // The COM enum is converted by its numeric value, so CodeTypes must keep the same
                // numbers as EKCodeType.
                type = (CodeTypes)typeCom;
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void InsertLines(int handle, int start, string[] lines)
        {
            try
            {
                SyncEdit.InsertLines(handle, start, lines);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static int Open(string fullName, OpenModes openMode, EditModes editMode, string dbModule, string dbErrorKey)
        {
            try
            {
                // The open mode is passed as its integer value, while the edit mode goes through
                // as the enum. The returned int is the handle that the other calls take.
                return SyncEdit.Open(fullName, (int)openMode, editMode, dbModule, dbErrorKey);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void OpenCloseRedeclare(EditModes editMode, string fileName, string variableName, string variableType, string variableValue)
        {
            try
            {
                // This call works by file name and edit mode rather than by a handle from Open,
                // unlike Redeclare below.
                SyncEdit.OpenCloseRedeclare(editMode, fileName, variableName, variableType, variableValue);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void Redeclare(int handle, string variableName, string variableType, string variableValue)
        {
            try
            {
                SyncEdit.Redeclare(handle, variableName, variableType, variableValue);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void ReplaceLines(int handle, int start, int count, string[] lines)
        {
            try
            {
                SyncEdit.ReplaceLines(handle, start, count, lines);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }

        public static void SelectLine(int handle, int line, string options)
        {
            try
            {
                SyncEdit.SelectLine(handle, line, options);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncEdit, comExc); }
        }
    }
}
