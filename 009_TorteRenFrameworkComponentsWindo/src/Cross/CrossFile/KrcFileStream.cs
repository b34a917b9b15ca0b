/*
 * Presents a controller file as a Stream with two backends chosen in the constructor. A KRL module
 * path gets a MemoryStream filled through KrcSyncFileCommands, and a KrcFileContent handle is held
 * on the module meanwhile. Any other path gets a FileStream on the mirror path. Every stream call
 * goes to innerStream after ErrorIfClosed, and writes set mustWrite. Flush or Dispose copy the
 * buffer back to fullPath, so buffered changes reach the controller only through those two calls.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// Stream over a controller file. Valid KRL modules are buffered in a MemoryStream and written
    /// back through the controller file services on Flush or Dispose; any other path goes straight
    /// to a FileStream on its local mirror path.
    /// </summary>
    public class KrcFileStream : Stream
    {
        private readonly KrcFileSystem krcFileSystem;
        /// <summary>
        /// Handle on the module held while the stream is open; Flush closes it around the
        /// write-back and opens a new one afterwards.
        /// </summary>
        private KrcFileContent fileContent;
        private string fullPath;
        /// <summary>
        /// Null means disposed: ErrorIfClosed throws on it and the Can* properties return false.
        /// </summary>
        private Stream innerStream;
        /// <summary>
        /// True only for the memory-buffered module backend; it gates the write-back in Flush and
        /// Dispose.
        /// </summary>
        private bool isKrc;
        /// <summary>
        /// Pending-change flag: set by every write, by SetLength, and by modes that start with new
        /// or empty content; cleared once Flush starts a write-back.
        /// </summary>
        private bool mustWrite;

        /// <summary>
        /// Append and Truncate get Write access because CheckAccessParameter rejects them when Read
        /// is also requested; every other mode gets ReadWrite, and sharing is Read.
        /// </summary>
        internal KrcFileStream(KrcFileSystem krcFileSystem, string fileName, FileMode mode) : this(krcFileSystem, fileName, mode, mode == FileMode.Append || mode == FileMode.Truncate ? FileAccess.Write : FileAccess.ReadWrite, FileShare.Read)
        {
        }

        internal KrcFileStream([NotNull] KrcFileSystem krcFileSystem, string fileName, FileMode mode, FileAccess access, FileShare share)
        {
            this.krcFileSystem = krcFileSystem ?? throw new ArgumentNullException(nameof(krcFileSystem));
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));
            if (fileName == string.Empty) throw new ArgumentOutOfRangeException(nameof(fileName), fileName, "fileName is empty!");
            // Paths for which IsAbsoluteKrcPath holds are refused, so callers must use paths that
            // still go through ExpandToAbsoluteKrcPath.
            if (krcFileSystem.IsAbsoluteKrcPath(fileName))
                throw new ArgumentOutOfRangeException(nameof(fileName), fileName, "Direct mirror file Access Not allowed!");
            // Both checks must pass for buffering: a KRC path that is also a valid KRL module
            // name.
            if (krcFileSystem.IsKrcPath(fileName, true) && krcFileSystem.IsValidKrlModuleName(fileName))
            {
                var krcModuleInfo = new KrcModuleInfo(krcFileSystem, fileName);
                var fileExist = krcModuleInfo.Exists;
                // Buffers a module that does not exist yet or one that exists and is a KRL module;
                // an existing non-module file falls through to the FileStream below.
                if (!fileExist || krcModuleInfo.IsKrlModule)
                {
                    fullPath = krcFileSystem.ExpandToKrcPath(fileName, true);
                    isKrc = true;
                    if (fileExist)
                    {
                        InitExistingMemoryStream(krcModuleInfo, mode, access);
                    }
                    else
                    {
                        InitNewMemoryStream(krcModuleInfo, mode, access);

                    }
                    // Returning here keeps the FileStream branch from also opening the file.
                    return;
                }
            }
            // Other files are opened in the local mirror of the controller's drive.
            fullPath = krcFileSystem.ExpandToAbsoluteKrcPath(fileName);
            // FileStream checks mode, access and share itself, so the KRL mode rules do not apply
            // here.
            innerStream = new FileStream(fullPath, mode, access, share);
        }

        ~KrcFileStream()
        {
            // Dispose(false) neither flushes nor closes anything; it only clears the fields.
            if (innerStream != null) Dispose(false);
        }

        public override bool CanRead => innerStream != null && innerStream.CanRead;
        public override bool CanSeek => innerStream != null && innerStream.CanSeek;
        public override bool CanWrite => innerStream != null && innerStream.CanWrite;
        public override long Length
        {
            get
            {
                ErrorIfClosed();
                return innerStream.Length;
            }
        }

        public override long Position
        {
            get
            {
                ErrorIfClosed();
                return innerStream.Position;
            }
            set
            {
                ErrorIfClosed();
                innerStream.Position = value;
            }
        }
        public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            ErrorIfClosed();
            return innerStream.BeginRead(buffer, offset, count, callback, state);
        }

        public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            ErrorIfClosed();
            return innerStream.BeginWrite(buffer, offset, count, callback, state);
        }

        public override void Close()
        {
            Dispose(true);
        }

        public override int EndRead(IAsyncResult asyncResult)
        {
            ErrorIfClosed();
            return innerStream.EndRead(asyncResult);
        }

        public override void EndWrite(IAsyncResult asyncResult)
        {
            ErrorIfClosed();
            innerStream.EndWrite(asyncResult);
        }

        /// <summary>
        /// For a buffered module with pending changes, the content handle is closed before the copy
        /// and reopened in finally. Any other case forwards to the inner stream.
        /// </summary>
        public override void Flush()
        {
            ErrorIfClosed();
            if (isKrc && mustWrite)
            {
                fileContent?.Close(false);
                // Cleared before the copy, so a copy that throws is not tried again from Dispose.
                mustWrite = false;
                // An empty buffer copies nothing and returns before the try, so the handle closed
                // above is not reopened.
                if (innerStream.Length == 0) return;
                try
                {
                    ((MemoryStream)innerStream).Capacity = (int)innerStream.Length;
                    // Sends the whole buffer to the controller, overwriting an existing file even
                    // if it is read-only, with no version check.
                    KrcSyncFileCommands.CopyMem2File(((MemoryStream)innerStream).ToArray(), fullPath, CopyFlags.OverwriteExist | CopyFlags.NoVersionCheck | CopyFlags.OverwriteReadonly);
                }
                finally
                {
                    // Dispose nulls fileContent before calling Flush, so no handle is reopened
                    // during disposal.
                    if (fileContent != null) // restore openmode if file content existed
                    {
                        var openMode = OpenModes.Raw;
                        // The mode follows the MemoryStream, not the caller's FileAccess: a
                        // Write-only Create still uses new MemoryStream(), which can read, so the
                        // handle reopens with Read and Write.
                        if (CanRead) openMode |= OpenModes.Read;
                        if (CanWrite) openMode |= OpenModes.Write;
                        fileContent = new KrcFileContent(krcFileSystem, fullPath, openMode, EditModes.FullEdit);
                    }
                }
            }
            else innerStream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            ErrorIfClosed();
            return innerStream.Read(buffer, offset, count);
        }

        public override int ReadByte()
        {
            ErrorIfClosed();
            return innerStream.ReadByte();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            ErrorIfClosed();
            return innerStream.Seek(offset, origin);
        }

        public override void SetLength(long length)
        {
            ErrorIfClosed();
            innerStream.SetLength(length);
            // Any length change counts as a modification that must be written back.
            mustWrite = true;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            ErrorIfClosed();
            innerStream.Write(buffer, offset, count);
            mustWrite = true;
        }

        public override void WriteByte(byte value)
        {
            ErrorIfClosed();
            innerStream.WriteByte(value);
            mustWrite = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The non-short-circuit & evaluates both operands, which here only costs a null check.
            if (fileContent != null & disposing)
            {
                fileContent.Close(false);
            }
            // Must be null before the Flush below, otherwise Flush's finally would open a new
            // handle on a stream that is being closed.
            fileContent = null;
            if (innerStream != null & disposing)
            {
                if (isKrc && mustWrite)
                {
                    // Runs while innerStream is still set, so ErrorIfClosed inside Flush passes;
                    // innerStream is cleared only afterwards.
                    Flush();
                }
                innerStream.Close();
            }
            innerStream = null;
            fullPath = string.Empty;
            isKrc = false;
            mustWrite = false;
            if (disposing) GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns whether Write was requested and enforces the allowed mode and access pairs. No
        /// access bits throws. Read-only with Truncate, CreateNew, Create or Append throws. Read
        /// plus Write with Truncate or Append throws, so ReadWrite with Append fails while Write
        /// with Append passes.
        /// </summary>
        private bool CheckAccessParameter(FileMode mode, FileAccess access)
        {
            var canRead = (access & FileAccess.Read) != 0;
            var canWrite = (access & FileAccess.Write) != 0;
            if (!canRead && !canWrite) throw new ArgumentException($"Argument_InvalidFileMode&AccessCombo {mode}, {access}");
            if (canRead && !canWrite)
            {
                if (mode == FileMode.Truncate || mode == FileMode.CreateNew || mode == FileMode.Create || mode == FileMode.Append) throw new ArgumentException($"Argument_InvalidFileMode&AccessCombo {mode}, {access}");
            }
            if (canWrite)
            {
                // Truncate and Append are only accepted with write-only access.
                if (canRead && (mode == FileMode.Truncate || mode == FileMode.Append)) throw new ArgumentException($"Argument_InvalidFileMode&AccessCombo {mode}, {access}");
            }
            return canWrite;
        }

        private void ErrorIfClosed()
        {
            if (innerStream == null) throw new ObjectDisposedException(null, "ObjectDisposed_FileClosed");
        }

        private void InitExistingMemoryStream(KrcModuleInfo krcModuleInfo, FileMode mode, FileAccess access)
        {
            // Must run before any content is opened, so an invalid combination throws without
            // leaving a handle open.
            bool fileWriteAccess = CheckAccessParameter(mode, access);
            var openMode = SetOpenModes(access);
            if (fileWriteAccess)
            {
                switch (mode)
                {
                    case FileMode.CreateNew:
                        // The module exists here, so CreateNew cannot succeed.
                        throw new IOException("File Already Exist");
                    case FileMode.Create:
                    case FileMode.Truncate:
                        fileContent = krcModuleInfo.OpenContent(openMode);
                        innerStream = new MemoryStream();
                        // Starts empty and is marked dirty even before any write, so closing the
                        // stream writes the new content back.
                        mustWrite = true;
                        break;
                    case FileMode.Open:
                    case FileMode.OpenOrCreate:
                    case FileMode.Append:
                        fileContent = krcModuleInfo.OpenContent(openMode);
                        // read file to memory stream
                        var data = KrcSyncFileCommands.CopyFile2Mem(fullPath, CopyFlags.None);
                        // Writing the data leaves Position at the end; SetStreamPosition below
                        // moves it to the start, or keeps it at the end for Append.
                        innerStream = new MemoryStream(data.Length);
                        innerStream.Write(data, 0, data.Length);
                        mustWrite = false;
                        break;

                }
            }
            else
            {
                // Read-only access opens the content with EditModes.ReadOnly and reads the module
                // with ForceText instead of CopyFlags.None.
                fileContent = new KrcFileContent(krcFileSystem, fullPath, openMode, EditModes.ReadOnly);
                var data = KrcSyncFileCommands.CopyFile2Mem(fullPath, CopyFlags.ForceText); // Instead of fileContent.OpenText
                // A MemoryStream built with writable false reports CanWrite false and throws
                // NotSupportedException on Write, so mustWrite is never set on this path.
                innerStream = new MemoryStream(data, false);
            }
            SetStreamPosition(mode);
        }

        private void InitNewMemoryStream(KrcModuleInfo krcModuleInfo, FileMode mode, FileAccess access)
        {
            CheckAccessParameter(mode, access);
            {
                switch (mode)
                {
                    case FileMode.Open:
                    case FileMode.Truncate:
                        // There is no module yet, so modes that require an existing file fail.
                        throw new FileNotFoundException("File Not Found", fullPath);
                    case FileMode.CreateNew:
                    case FileMode.Create:
                    case FileMode.OpenOrCreate:
                    case FileMode.Append:
                        // New content is created on the controller at once; the buffer starts
                        // empty and marked dirty so the module is written on close.
                        fileContent = krcModuleInfo.CreateContent();
                        innerStream = new MemoryStream();
                        mustWrite = true;
                        break;

                }
            }
            SetStreamPosition(mode);
        }

        /// <summary>
        /// Maps the FileAccess bits onto OpenModes, always on top of Raw; ReadWrite gives Raw,
        /// Write and Read.
        /// </summary>
        private OpenModes SetOpenModes(FileAccess access)
        {
            var openMode = OpenModes.Raw;
            if ((access & FileAccess.Write) != 0) openMode |= OpenModes.Write;
            if ((access & FileAccess.Read) != 0) openMode |= OpenModes.Read;
            return openMode;
        }

        private void SetStreamPosition(FileMode mode)
        {
            // Append and Create start at the end and mark the stream dirty. Appending to a
            // 120-byte module leaves Position at 120, so writes extend it. Create on an empty
            // buffer ends at 0.
            if (mode == FileMode.Append || mode == FileMode.Create)
            {
                innerStream.Seek(0, SeekOrigin.End);
                mustWrite = true;
            }
            else
            {
                // Every other mode starts reading or writing at byte 0.
                innerStream.Seek(0, SeekOrigin.Begin);
            }
        }

    }
}
