/*
 * Implements the System.IO.Abstractions file API over two places: paths that krcFileSystem's
 * VerifyIsKrcPath accepts, and ordinary local paths. Controller paths are handled in one of two
 * ways. Time and attribute calls are expanded with ExpandToAbsoluteKrcPath and passed to
 * System.IO.File. Deletes, moves and the module lookup in Exists go through KrcSyncFileCommands.
 * Streams come from krcFileSystem.FileStream, and the text, line and byte helpers layer on those
 * streams. Copies and moves that cross between a controller path and a local path fall back to
 * stream copying, which Move and Replace reuse.
 */
using System.Collections.Generic;
using System.IO;
using Encoding = System.Text.Encoding;
using System.Linq;
using JetBrains.Annotations;
using System.IO.Abstractions;
using TorteRen.Core.String;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using PrimaryInterOp.Cross3Krc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// Implements methods for manipulating files – folders background store object.
    /// </summary>
    /// <seealso cref="System.IO.Abstractions.FileBase" />
    public class KrcFile : FileBase
    {
        /// <summary>
        /// The KRC file system
        /// </summary>
        private readonly KrcFileSystem krcFileSystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="KrcFile"/> class.
        /// </summary>
        /// <param name="krcFileSystem">The KRC file system.</param>
        public KrcFile(KrcFileSystem krcFileSystem)
            : base(krcFileSystem)
        {
            // Kept as the concrete type so that the KRC-specific helpers (VerifyIsKrcPath,
            // ExpandToAbsoluteKrcPath, DefaultEncoding, FileStream) are available, not only the
            // base file system interface.
            this.krcFileSystem = krcFileSystem;
        }

        /// <inheritdoc />
        public override void AppendAllLines(string path, IEnumerable<string> contents)
        {
            // Overloads without an encoding use the file system's DefaultEncoding rather than a
            // fixed one, so text written here matches what ReadAllText and ReadAllLines decode by
            // default.
            this.AppendAllLines(path, contents, this.krcFileSystem.DefaultEncoding);
        }

        /// <inheritdoc />
        public override void AppendAllLines(string path, IEnumerable<string> contents, Encoding encoding)
        {
            // The null check comes before Aggregate, which would otherwise fail while enumerating
            // a null sequence.
            krcFileSystem.VerifyValueIsNotNull(contents, nameof(contents));
            // A newline follows every line, the last one included: ["a", "b"] becomes "a" +
            // NewLine + "b" + NewLine. An empty sequence gives an empty string, so the file is
            // still opened and, if missing, created.
            string aggregatedStrings = contents.Aggregate("", (a, b) => a + b + System.Environment.NewLine);
            this.AppendAllText(path, aggregatedStrings, encoding);
        }

        /// <inheritdoc />
        public override void AppendAllText(string path, string contents)
        {
            this.AppendAllText(path, contents, this.krcFileSystem.DefaultEncoding);
        }

        /// <inheritdoc />
        public override void AppendAllText(string path, string contents, Encoding encoding)
        {
            // The result of the path check is not used here, so local paths continue through the
            // same append path as controller paths.
            this.krcFileSystem.VerifyIsKrcPath(path);
            this.krcFileSystem.VerifyValueIsNotNull(encoding, nameof(encoding));

            // The parent folder is checked only when the file is missing, so appending to a new
            // file in an absent folder throws DirectoryNotFoundException before any stream is
            // opened.
            if (!this.Exists(path))
            {
                this.VerifyDirectoryExists(path);
            }

            // if file doesnt exist, create a new file, if file exists, open the file and write at the end: 
            using (StreamWriter sw = this.AppendText(path))
            {
               
                // The text is encoded with the caller's encoding and written to BaseStream
                // directly. This bypasses the StreamWriter's own encoder, so only these bytes are
                // added and the writer adds no preamble of its own.
                byte[] encoded = encoding.GetBytes(contents);

                // Store the contents to the file
                sw.BaseStream.Write(encoded, 0, encoded.Length);
            }
        }

        /// <inheritdoc />
        public override StreamWriter AppendText(string path)
        {
            // FileMode.Append opens an existing file positioned at its end, or creates a new one,
            // so this stream also serves AppendAllText.
            this.krcFileSystem.VerifyIsKrcPath(path);
            return new StreamWriter(krcFileSystem.FileStream.Create(path, FileMode.Append)); 
        }

        /// <inheritdoc />
        public override void Copy(string sourceFileName, string destFileName)
        {
            // Both Copy overloads end in InternalCopy, which chooses between the controller route
            // and System.IO.File.Copy.
            this.Copy(sourceFileName, destFileName, false);
        }

        /// <inheritdoc />
        public override void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            this.InternalCopy(sourceFileName, destFileName, overwrite);          
        }

        /// <inheritdoc />
        public override Stream Create(string path)
        {
            // Both shorter Create overloads pass their values unchanged to the three-argument
            // form, which alone validates the path.
            return this.Create(path, -1);
        }

        /// <inheritdoc />
        public override Stream Create(string path, int bufferSize)
        {
            return this.Create(path, bufferSize, FileOptions.None);
        }

        /// <inheritdoc />
        public override Stream Create(string path, int bufferSize, FileOptions options)
        {
            // FileMode.Create truncates an existing file. FileShare.Read lets other readers open
            // the file while this stream is held, but not writers.
            this.krcFileSystem.VerifyIsKrcPath(path);
            return this.krcFileSystem.FileStream.Create(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, bufferSize, options);
        }

        /// <inheritdoc />
        public override StreamWriter CreateText(string path)
        {
            // Reuses Create, so the writer replaces any previous contents instead of appending to
            // them.
            return new StreamWriter(this.Create(path));
        }

        /// <inheritdoc />
        public override void Decrypt(string path)
        {
            // Encrypt and Decrypt always throw NotSupportedException, for controller paths and
            // local paths alike.
            throw new System.NotSupportedException("KrcFile does not support Encryption/Decryption!");
        }

        /// <inheritdoc />
        public override void Delete(string path)
        {
            // The boolean result selects the backend. Controller paths are removed by
            // KrcSyncFileCommands with DeleteAlways, and any other path goes to
            // System.IO.File.Delete.
            if (this.krcFileSystem.VerifyIsKrcPath(path))
            {
                DeleteFlags deleteFlags = DeleteFlags.DeleteAlways;
                KrcSyncFileCommands.Delete(path, deleteFlags);
            }
            else
            {
                System.IO.File.Delete(path);
            }
        }

        /// <inheritdoc />
        public override void Encrypt(string path)
        {
            throw new System.NotSupportedException("KrcFile does not support Encryption/Decryption!");
        }

        /// <inheritdoc />
        public override bool Exists(string path)
        {
            // Only controller paths are expanded, so a local path reaches System.IO.File.Exists
            // unchanged.
            if (this.krcFileSystem.VerifyIsKrcPath(path))
            {
                path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            }

            // The local check runs first. A file present there answers true without a controller
            // query.
            if (System.IO.File.Exists(path))
            {
                return true;
            }

            // Only extensionless names reach the controller query. "prog" is looked up, but
            // "prog.src" returns false once the local check has failed.
            if (!System.IO.Path.HasExtension(path))
            {
                bool ismodule = false;
                try
                {
                    // The path counts as present only when its properties report the Module item
                    // type. Other item types leave ismodule false.
                    if (KrcSyncFileCommands.GetProperties(path, ItemPropertyFlags.Type).ItemType == ItemTypes.Module)
                    {
                        ismodule = true;
                    }
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                    // ignored
                }
                // Any exception from the property query is swallowed, so an unknown or unreachable
                // item makes Exists return false instead of throwing.
                if (ismodule)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <inheritdoc />
        public override FileAttributes GetAttributes(string path)
        {
            // Every time and attribute getter and setter follows the same three steps: call
            // VerifyIsKrcPath, expand the path with ExpandToAbsoluteKrcPath, and let
            // System.IO.File act on the result. The check's return value is ignored, so expansion
            // is applied whatever it returns.
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetAttributes(path);
        }

        /// <inheritdoc />
        public override System.DateTime GetCreationTime(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetCreationTime(path);
        }

        /// <inheritdoc />
        public override System.DateTime GetCreationTimeUtc(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetCreationTimeUtc(path);
        }

        /// <inheritdoc />
        public override System.DateTime GetLastAccessTime(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetLastAccessTime(path);
        }

        /// <inheritdoc />
        public override System.DateTime GetLastAccessTimeUtc(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetLastAccessTimeUtc(path);
        }

        /// <inheritdoc />
        public override System.DateTime GetLastWriteTime(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetLastWriteTime(path);
        }

        /// <inheritdoc />
        public override System.DateTime GetLastWriteTimeUtc(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            return System.IO.File.GetLastWriteTimeUtc(path);
        }

        /// <inheritdoc />
        public override void Move(string sourceFileName, string destinationFileName)
        {
            // Both flags are computed up front because the branch taken depends on the combination
            // of the two.
            bool sourceIsKrc = this.krcFileSystem.VerifyIsKrcPath(sourceFileName);
            bool destinationIsKrc = this.krcFileSystem.VerifyIsKrcPath(destinationFileName);

            if (sourceIsKrc || destinationIsKrc)
            {
                // When both ends are controller paths, KrcSyncFileCommands.Move does the whole
                // move with CopyFlags.None.
                if (destinationIsKrc && sourceIsKrc)
                {
                    KrcSyncFileCommands.Move(sourceFileName, destinationFileName, CopyFlags.None);
                }
                else
                {
                    // When only one end is a controller path, the move becomes copy plus delete.
                    // Both ends are checked first through Exists, so a missing source or an
                    // existing destination fails before anything is written.
                    if (!Exists(sourceFileName))
                    {
                        throw new FileNotFoundException("Source file '" + sourceFileName + "' not found!");
                    }

                    if (Exists(destinationFileName))
                    {
                        throw new IOException("Destination file '" + destinationFileName + "' already exist and  can not be created!");
                    }

                    // The copy runs before the delete, so the source is removed only after the
                    // copy returns. If Delete throws, the file is left at both locations.
                    this.InternalCopy(sourceFileName, destinationFileName, false);
                    this.Delete(sourceFileName);

                }
            }
            else
            {
                // When neither end is a controller path, System.IO.File.Move does the move.
                System.IO.File.Move(sourceFileName, destinationFileName);
            }
        }

        /// <inheritdoc />
        public override Stream Open(string path, FileMode mode)
        {
            // FileStream rejects FileMode.Append combined with read access, so Append mode is
            // given Write access and every other mode is given ReadWrite.
            return this.Open(path, mode, mode == FileMode.Append ? FileAccess.Write : FileAccess.ReadWrite, FileShare.None);
        }

        /// <inheritdoc />
        public override Stream Open(string path, FileMode mode, FileAccess access)
        {
            return this.Open(path, mode, access, FileShare.None);
        }

        /// <inheritdoc />
        public override Stream Open(string path, FileMode mode, FileAccess access, FileShare share)
        {
            // Every Open overload ends here. It runs no path check and passes mode, access and
            // share straight to krcFileSystem.FileStream.
            return krcFileSystem.FileStream.Create(path, mode, access, share);
        }

        /// <inheritdoc />
        public override Stream OpenRead(string path)
        {
            return this.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <inheritdoc />
        public override StreamReader OpenText(string path)
        {
            // The reader detects encoding from a byte order mark and otherwise uses StreamReader's
            // default encoding, not DefaultEncoding.
            return new StreamReader(this.OpenRead(path), true);
        }

        /// <inheritdoc />
        public override Stream OpenWrite(string path)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            return this.krcFileSystem.FileStream.Create(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
        }

        /// <inheritdoc />
        public override byte[] ReadAllBytes(string path)
        {
            // The array is sized from stream.Length, so the stream must report its length. An
            // empty file gives a zero-length array.
            using (Stream stream = this.OpenRead(path))
            {
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }

        /// <inheritdoc />
        public override string[] ReadAllLines(string path)
        {
            return this.ReadAllLines(path, this.krcFileSystem.DefaultEncoding);
        }

        /// <inheritdoc />
        public override string[] ReadAllLines(string path, Encoding encoding)
        {
            // ToArray enumerates the lazy ReadLines iterator to the end, which closes the file
            // before the array is returned.
            return this.ReadLines(path, encoding).ToArray();
        }

        /// <inheritdoc />
        public override string ReadAllText(string path)
        {
            return this.ReadAllText(path, this.krcFileSystem.DefaultEncoding);
        }

        /// <inheritdoc />
        public override string ReadAllText(string path, Encoding encoding)
        {
            // A byte order mark in the file takes precedence over the encoding argument. Without
            // one, the given encoding decodes the text.
            using (Stream stream = this.OpenRead(path))
            using (StreamReader reader = new StreamReader(stream, encoding, true))
            {
                return reader.ReadToEnd();
            }
        }


        /// <inheritdoc />
        public override IEnumerable<string> ReadLines(string path)
        {
            // Despite the lazy signature, this overload reads the whole file into an array through
            // ReadAllLines, using DefaultEncoding.
            return this.ReadAllLines(path);
        }

        /// <inheritdoc />
        public override IEnumerable<string> ReadLines(string path, Encoding encoding)
        {
            // This is an iterator, so the file is opened only when enumeration starts. It is
            // closed when enumeration ends or the enumerator is disposed, so a caller that stops
            // early must dispose it.
            using (StreamReader sr = new StreamReader(this.OpenRead(path), encoding, true))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }

        /// <inheritdoc />
        public override void Replace(string sourceFileName, string destinationFileName, string destinationBackupFileName)
        {
            this.Replace(sourceFileName, destinationFileName, destinationBackupFileName, false);            
        }

        /// <inheritdoc />
        public override void Replace(string sourceFileName, string destinationFileName, string destinationBackupFileName, bool ignoreMetadataErrors)
        {
            // The null checks come before Exists, so a null name gives ArgumentNullException and
            // not an error from the path helpers.
            if (sourceFileName == null)
            {
                throw new System.ArgumentNullException(nameof(sourceFileName));
            }

            if (destinationFileName == null)
            {
                throw new System.ArgumentNullException(nameof(destinationFileName));
            }

            if (!Exists(sourceFileName))
            {
                throw new FileNotFoundException("Source file '" + sourceFileName + "' not found!");
            }

            if (!Exists(destinationFileName))
            {
                throw new IOException("Destination file '" + destinationFileName + "' not found!!");
            }

            // The backup is copied with overwrite set before the destination is deleted, so it
            // holds the old destination contents. A null backup name skips this step.
            if (destinationBackupFileName != null)
            {
                this.Copy(destinationFileName, destinationBackupFileName, true);
            }
            // The destination is deleted before Move because the one-sided move path throws
            // IOException when its destination still exists.
            this.Delete(destinationFileName);
            this.Move(sourceFileName, destinationFileName);
            
        }

        /// <inheritdoc />
        public override void SetAttributes(string path, FileAttributes fileAttributes)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetAttributes(path, fileAttributes);
        }

        /// <inheritdoc />
        public override void SetCreationTime(string path, System.DateTime creationTime)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetCreationTime(path, creationTime);
        }

        /// <inheritdoc />
        public override void SetCreationTimeUtc(string path, System.DateTime creationTimeUtc)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetCreationTimeUtc(path, creationTimeUtc);
        }

        /// <inheritdoc />
        public override void SetLastAccessTime(string path, System.DateTime lastAccessTime)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetLastAccessTime(path, lastAccessTime);
        }

        /// <inheritdoc />
        public override void SetLastAccessTimeUtc(string path, System.DateTime lastAccessTimeUtc)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetLastAccessTimeUtc(path, lastAccessTimeUtc);
        }

        /// <inheritdoc />
        public override void SetLastWriteTime(string path, System.DateTime lastWriteTime)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetLastWriteTime(path, lastWriteTime);
        }

        /// <inheritdoc />
        public override void SetLastWriteTimeUtc(string path, System.DateTime lastWriteTimeUtc)
        {
            this.krcFileSystem.VerifyIsKrcPath(path);
            path = this.krcFileSystem.ExpandToAbsoluteKrcPath(path, true);
            System.IO.File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);
        }

        /// <inheritdoc />
        public override void WriteAllBytes(string path, byte[] bytes)
        {
            // Create truncates an existing file, so the new bytes replace the whole previous
            // contents.
            using (Stream stream = this.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <inheritdoc />
        public override void WriteAllLines(string path, IEnumerable<string> contents)
        {
            this.WriteAllLines(path, contents, this.krcFileSystem.DefaultEncoding);
        }

        /// <inheritdoc />
        public override void WriteAllLines(string path, IEnumerable<string> contents, Encoding encoding)
        {
            // The same applies here: the new text replaces the whole previous contents.
            using (StreamWriter stream = new StreamWriter(this.Open(path, FileMode.Create, FileAccess.Write, FileShare.None), encoding))
            {
                // WriteLine adds a newline after each item, including the last. An empty sequence
                // leaves an empty file, because Create mode has already truncated it.
                foreach (string content in contents)
                {
                    stream.WriteLine(content);
                }
            }
        }

        /// <inheritdoc />
        public override void WriteAllLines(string path, string[] contents)
        {
            // AsEnumerable routes both array overloads into the IEnumerable overloads, so all
            // array and sequence forms share one writer.
            this.WriteAllLines(path, contents.AsEnumerable());
        }

        /// <inheritdoc />
        public override void WriteAllLines(string path, string[] contents, Encoding encoding)
        {
            this.WriteAllLines(path, contents.AsEnumerable(), encoding);
        }

        /// <inheritdoc />
        public override void WriteAllText(string path, string contents)
        {
            this.WriteAllText(path, contents, this.krcFileSystem.DefaultEncoding);
        }

        /// <inheritdoc />
        public override void WriteAllText(string path, string contents, Encoding encoding)
        {
            // Unlike AppendAllText, the text passes through the StreamWriter, so the writer's
            // encoding is applied, and Create mode truncates the old contents first.
            using (StreamWriter stream = new StreamWriter(this.Open(path, FileMode.Create, FileAccess.Write, FileShare.None), encoding))
            {
                stream.Write(contents);
            }
        }

        /// <summary>
        /// Internals the copy.
        /// </summary>
        /// <param name="sourceFileName">Name of the source file.</param>
        /// <param name="destFileName">Name of the dest file.</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
        /// <exception cref="System.IO.IOException">The file  + destFileName + already exist!</exception>
        private void InternalCopy(string sourceFileName, string destFileName, bool overwrite)
        {
            // When either end is a controller path, the stream route is used, because
            // System.IO.File.Copy cannot reach the controller.
            bool sourceIsKrc = this.krcFileSystem.VerifyIsKrcPath(sourceFileName);
            bool destinationIsKrc = this.krcFileSystem.VerifyIsKrcPath(destFileName);

            if (sourceIsKrc || destinationIsKrc)
            {
                // The destination is checked through Exists, so the overwrite guard works for
                // local and controller destinations.
                if (!overwrite && this.Exists(destFileName))
                {
                    throw new IOException("The file " + destFileName + " already exist!");
                }
                else
                {
                    // The source is read through OpenRead and the destination is opened with
                    // FileMode.Create. With overwrite set, an existing destination is truncated
                    // and refilled instead of failing.
                    using (Stream source = this.OpenRead(sourceFileName))
                    using (Stream destination = this.FileSystem.File.Open(destFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        source.CopyTo(destination);
                    }
                }
            }
            else
            {
                // When both ends are local, System.IO.File.Copy applies its own overwrite rule.
                System.IO.File.Copy(sourceFileName, destFileName, overwrite);
            }
        }

        /// <summary>
        /// Verifies the directory exists.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <exception cref="DirectoryNotFoundException"></exception>
        private void VerifyDirectoryExists(string path)
        {
            // The path is made absolute first, so a relative name is resolved against the current
            // directory before its parent folder is taken.
            IPath pathAbstraction = this.FileSystem.Path;
            string directoryPath = pathAbstraction.GetDirectoryName(pathAbstraction.GetFullPath(path));

            // Only the parent folder is tested. AppendAllText calls this only for files that do
            // not yet exist.
            if (!this.FileSystem.Directory.Exists(directoryPath))
            {
                throw new DirectoryNotFoundException("Could not find part of path '" + path + "'");
            }
        }

        // The members System.IO.Abstractions adds over the calls above: the async forms run the synchronous ones on the thread pool;
        // the controller keeps no access control lists.
        public override System.Threading.Tasks.Task AppendAllLinesAsync(string path, IEnumerable<string> contents, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.AppendAllLines(path, contents), cancellationToken);

        public override System.Threading.Tasks.Task AppendAllLinesAsync(string path, IEnumerable<string> contents, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.AppendAllLines(path, contents, encoding), cancellationToken);

        public override System.Threading.Tasks.Task AppendAllTextAsync(string path, string contents, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.AppendAllText(path, contents), cancellationToken);

        public override System.Threading.Tasks.Task AppendAllTextAsync(string path, string contents, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.AppendAllText(path, contents, encoding), cancellationToken);

        public override System.Threading.Tasks.Task<byte[]> ReadAllBytesAsync(string path, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.ReadAllBytes(path), cancellationToken);

        public override System.Threading.Tasks.Task<string[]> ReadAllLinesAsync(string path, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.ReadAllLines(path), cancellationToken);

        public override System.Threading.Tasks.Task<string[]> ReadAllLinesAsync(string path, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.ReadAllLines(path, encoding), cancellationToken);

        public override System.Threading.Tasks.Task<string> ReadAllTextAsync(string path, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.ReadAllText(path), cancellationToken);

        public override System.Threading.Tasks.Task<string> ReadAllTextAsync(string path, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.ReadAllText(path, encoding), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllBytesAsync(string path, byte[] bytes, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllBytes(path, bytes), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllLinesAsync(string path, IEnumerable<string> contents, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllLines(path, contents), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllLinesAsync(string path, IEnumerable<string> contents, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllLines(path, contents, encoding), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllLinesAsync(string path, string[] contents, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllLines(path, contents), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllLinesAsync(string path, string[] contents, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllLines(path, contents, encoding), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllTextAsync(string path, string contents, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllText(path, contents), cancellationToken);

        public override System.Threading.Tasks.Task WriteAllTextAsync(string path, string contents, Encoding encoding, System.Threading.CancellationToken cancellationToken = default) =>
            System.Threading.Tasks.Task.Run(() => this.WriteAllText(path, contents, encoding), cancellationToken);

        public override void Move(string sourceFileName, string destFileName, bool overwrite)
        {
            // With overwrite set, an existing destination is deleted first. Without it, the
            // two-argument Move applies its own rules, and one-sided moves then throw if the
            // destination exists.
            if (overwrite && this.Exists(destFileName))
            {
                this.Delete(destFileName);
            }

            this.Move(sourceFileName, destFileName);
        }

        public override System.Security.AccessControl.FileSecurity GetAccessControl(string path) =>
            throw new System.NotSupportedException("KrcFile does not support access control!");

        public override System.Security.AccessControl.FileSecurity GetAccessControl(string path, System.Security.AccessControl.AccessControlSections includeSections) =>
            throw new System.NotSupportedException("KrcFile does not support access control!");

        public override void SetAccessControl(string path, System.Security.AccessControl.FileSecurity fileSecurity) =>
            throw new System.NotSupportedException("KrcFile does not support access control!");
    }
}
