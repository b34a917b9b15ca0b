namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;

    using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

    using JetBrains.Annotations;

    /// <summary>
    /// This object encapsulates a .dat-file on the robot controller.
    /// </summary>
    public sealed class KrcFileContent : MarshalByRefObject, IDisposable
    {
        private readonly EditModes editMode;
        private readonly string errorCodeKey;
        private readonly string errorCodeModule;
        private readonly string name;
        private readonly OpenModes openMode;
        private bool disposed;
        private bool saveChanges;

        /// <summary>
        /// Initializes a new instance of the <see cref="KrcFileContent"/> class.
        /// The errorCode default is KrcFileLib #FileIsOpened
        /// </summary>
        /// <param name="krcFileSystem">The krc file system.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="openMode">The open mode.</param>
        /// <param name="editMode">The edit mode (default="FullEdit").</param>
        public KrcFileContent(KrcFileSystem krcFileSystem, string fileName, OpenModes openMode, EditModes editMode = EditModes.FullEdit)
            : this(krcFileSystem, fileName, openMode, editMode, "KrcFileLib", "FileIsOpened")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KrcFileContent"/> class.
        /// </summary>
        /// <param name="krcFileSystem">The krc file system.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="openMode">The open mode.</param>
        /// <param name="editMode">The edit mode.</param>
        /// <param name="errorCodeModule">The error code module.</param>
        /// <param name="errorCodeKey">The error code key.</param>
        public KrcFileContent([NotNull] KrcFileSystem krcFileSystem, string fileName, OpenModes openMode, EditModes editMode, string errorCodeModule, string errorCodeKey)
        {
            if (krcFileSystem == null)
            {
                throw new ArgumentNullException("krcFileSystem");
            }

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            if (fileName == string.Empty)
            {
                throw new ArgumentOutOfRangeException("fileName", fileName, "fileName is empty!");
            }

            // Only relative names are accepted. Absolute controller paths are refused.
            if (krcFileSystem.IsAbsoluteKrcPath(fileName))
            {
                throw new ArgumentOutOfRangeException("fileName", fileName, "Direct mirror file Access Not allowed!");
            }
            
            this.name = fileName;
            this.openMode = openMode;
            this.editMode = editMode;
            this.errorCodeModule = errorCodeModule;
            this.errorCodeKey = errorCodeKey;

            // The file is opened in the constructor, so a new instance either holds a valid handle
            // or the constructor throws.
            this.OpenIntern();
        }

        /// <summary>
        /// -1 means no handle is held. Field initializers run before the constructor body, so if
        /// opening throws, the finalizer still sees -1 and closes nothing.
        /// </summary>
        private int handle = -1;

        /// <summary>
        /// Finaliser of <see cref="KrcFileContent"/>.
        /// </summary>
        ~KrcFileContent()
        {
            // Only the controller handle is released here. Nothing is saved unless Close(true) set
            // the flag first.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="KrcFileContent"/>.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.Dispose(true);
            // This is set only after Dispose(true) returns. If closing throws, the object stays
            // undisposed, but its handle is already -1.
            this.disposed = true;
        }

        /// <summary>
        /// Refreshes all open files, asynchronously with callback.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        public static IAsyncResult BeginRefreshAll(AsyncCallback callback, object state)
        {
            // This is static and acts on all open files, not only on this instance.
            return KrcAsyncFileCommands.BeginSynchronizeMirror(callback, state);
        }

        /// <summary>
        /// Ends refreshing of all open files.
        /// </summary>
        /// <param name="asyncResult">The result of begin call.</param>
        public static void EndRefreshAll(IAsyncResult asyncResult)
        {
            KrcAsyncFileCommands.EndSynchronizeMirror(asyncResult);
        }

        /// <summary>
        /// Refreshes all open files. Blocks the UI until refreshing is complete.
        /// </summary>
        public static void RefreshAll()
        {
            KrcSyncFileCommands.SynchronizeMirror();
        }

        /// <summary>
        /// Closes the file, asynchronously with callback.
        /// </summary>
        /// <param name="save">if set to <c>true</c> changes are saved.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        public IAsyncResult BeginClose(bool save, AsyncCallback callback, object state)
        {
            this.CheckHandleAndDisposed();
            var handle = this.handle;
            // The handle is cleared before the background close starts, so calls made before
            // EndClose fail with "Handle is invalid!". The Dispose in EndClose then finds -1 and
            // does not close the file a second time.
            this.handle = -1;
            return KrcAsyncEditCommands.BeginClose(handle, save, callback, state);
        }

        /// <summary>
        /// Closes the file, blocking the UI.
        /// </summary>
        /// <param name="save">if set to <c>true</c> changes are saved.</param>
        public void Close(bool save)
        {
            this.CheckHandleAndDisposed();
            // Dispose(bool) reads this flag when it closes the file. It stays false unless set
            // here, so a plain Dispose or the finalizer closes the file without saving.
            this.saveChanges = save;
            this.Dispose();
        }

        /// <summary>
        /// Deletes the lines of the file.
        /// </summary>
        /// <param name="start">The start.</param>
        public void DeleteLines(int start)
        {
            // Deletes the single line at start.
            this.DeleteLines(start, 1);
        }

        /// <summary>
        /// Deletes the lines of the file.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="count">The count.</param>
        public void DeleteLines(int start, int count)
        {
            this.CheckHandleAndDisposed();
            KrcSyncEditCommands.DeleteLines(this.handle, start + 1, count);
        }

        /// <summary>
        /// Ends closing of the file, after async call.
        /// </summary>
        /// <param name="asyncResult">The result of the call.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            KrcAsyncEditCommands.EndClose(asyncResult);
            // The file was already closed by EndClose, so this only marks the object disposed and
            // suppresses the finalizer.
            this.Dispose();
        }

        /// <summary>
        /// Gets all lines from robot controller file system.
        /// </summary>
        /// <returns></returns>
        public string[] GetLines()
        {
            // Start 0 with count -1 is the same call the comment above describes as reading all
            // lines.
            return this.GetLines(0, -1);
        }

        /// <summary> Gets lines from robot controller file system.
        ///
        /// </summary>
        /// <param name="start">A Start of the line's queue.</param>
        /// <returns></returns>
        public string[] GetLines(int start)
        {
            return this.GetLines(start, -1);
        }

        /// <summary>
        /// Gets the lines from robot controller file system.
        /// </summary>
        /// <param name="start">A Start of the line's queue.</param>
        /// <param name="count">A Count of lines to be read.</param>
        /// <returns></returns>
        public string[] GetLines(int start, int count)
        {
            this.CheckHandleAndDisposed();
            return KrcSyncEditCommands.GetLines(this.handle, start + 1, count);
        }

        /// <summary>
        /// Inserts the lines to the file.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="lines">The lines.</param>
        public void InsertLines(int start, string[] lines)
        {
            this.CheckHandleAndDisposed();
            KrcSyncEditCommands.InsertLines(this.handle, start + 1, lines);
        }

        /// <summary>
        /// Replaces the lines of the file.
        /// </summary>
        /// <param name="start">A Start of the line's queue.</param>
        /// <param name="lines">The lines.</param>
        public void ReplaceLines(int start, string[] lines)
        {
            // Exactly one line is replaced, however many entries lines holds.
            this.ReplaceLines(start, 1, lines);
        }

        /// <summary>
        /// Replaces the lines of the file.
        /// </summary>
        /// <param name="start">A Start of the line's queue.</param>
        /// <param name="count">The count.</param>
        /// <param name="lines">The lines.</param>
        public void ReplaceLines(int start, int count, string[] lines)
        {
            this.CheckHandleAndDisposed();
            KrcSyncEditCommands.ReplaceLines(this.handle, start + 1, count, lines);
        }

        private void CheckHandleAndDisposed()
        {
            if (this.disposed)
            {
                // Once disposed, every read or edit throws, including after Close or EndClose.
                throw new ObjectDisposedException("KrcFile " + this.name, "File is closed!");
            }

            if (this.handle == -1)
            {
                // This case is reached after BeginClose but before EndClose.
                throw new ObjectDisposedException("KrcFile " + this.name, "Handle is invalid!");
            }
        }

        private void Dispose(bool disposing)
        {
            if (this.handle != -1)
            {
                // The handle is copied and cleared before closing, so a close that throws is not
                // retried by the finalizer or by a later Dispose.
                var handle = this.handle;
                this.handle = -1;
                KrcSyncEditCommands.Close(handle, this.saveChanges);
            }

            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        private void OpenIntern()
        {
            // Open must be always synchron, otherwise we can't be sure that the file has been really opened or not! No async!
            this.handle = KrcSyncEditCommands.Open(this.name, this.openMode, this.editMode, this.errorCodeModule, this.errorCodeKey);
        }
    }
}
