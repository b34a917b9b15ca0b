/*
 * Reads a file from an OPC UA server chunk by chunk through the server's Open, Read and Close
 * methods, all called over one session. Open first runs Initialize, which sets the message id,
 * hash algorithm and compression flag, then opens the file for reading and keeps the returned
 * handle. Each Read asks for one chunk, adds its length to a running byte count, sets the
 * end-of-file or error flag, and feeds the chunk into an incremental hash that is finished on the
 * chunk where reading completes. GetDataSetSample wraps a chunk and this state into a sample.
 * Callers are expected to Open, then Read until FinishedReading, then Close or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher.FileTransfer
{
    /// <summary>
    /// OPC UA file reader using the method nodes defined by opcua standard.
    /// </summary>
    public class OpcFileReader : IDisposable
    {
        /// <summary>
        /// Used for every server method call; Dispose never disposes it.
        /// </summary>
        private readonly IOpcSession session;

        /// <summary>
        /// Sum of the lengths of all chunks returned by Read, compared with fileData.Size to detect
        /// the end of the file.
        /// </summary>
        private ulong bytesRead;
        /// <summary>
        /// Set by Read once an empty chunk arrives or the known size is reached; it is never
        /// cleared.
        /// </summary>
        private bool eof;
        /// <summary>
        /// Set when Open or Read gets a bad status; it is never cleared, so FinishedReading stays
        /// true afterwards.
        /// </summary>
        private bool error;
        private FileData fileData;
        /// <summary>
        /// Handle returned by the server's Open method; zero means no file is open, and Close sets
        /// it back to zero.
        /// </summary>
        private uint fileHandle;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="session">The session to work with. Must not be disposed</param>
        /// <param name="fileData">The metadata</param>
        public OpcFileReader(IOpcSession session, FileData fileData)
        {
            this.session = session;
            this.fileData = fileData;
        }

        /// <summary>
        /// Dispose the file reader.
        /// Close file etc.
        /// </summary>
        public void Dispose()
        {
            // The server close and the hash disposal run only while a handle is held; clearing
            // fileData afterwards keeps IsOpen false from then on.
            if (fileHandle > 0 && fileData != null)
            {
                Close();
                Algorithm?.Dispose();
            }

            fileData = null;
        }
        /// <summary>
        /// The hash algorithm used.
        /// </summary>
        public System.Security.Cryptography.HashAlgorithm Algorithm { get; private set; }

        /// <summary>
        /// Indicates the compression.
        /// </summary>
        public bool Compressed { get; private set; }

        /// <summary>
        /// File message id. Not valid until file is opened.
        /// </summary>
        public string FileMessageId { get; protected set; }

        /// <summary>
        /// All data is read from the file.
        /// </summary>
        public bool FinishedReading => !IsOpen || 
                                       (fileData.Size > 0 && bytesRead >= fileData.Size) ||
                                       error ||
                                       eof;

        /// <summary>
        /// Something bad has happened. eg. server error.
        /// </summary>
        public bool Error => error;

        /// <summary>
        /// File hash. Not valid until file is opened.
        /// </summary>
        public byte[] Hash { get; private set; }

        /// <summary>
        /// File is open.
        /// </summary>
        private bool IsOpen => fileHandle > 0 && fileData != null;

        /// <summary>
        /// Close the reader.
        /// </summary>
        public void Close()
        {
            // Without a handle there is nothing to close, so a second Close makes no server call.
            if (!IsOpen)
            {
                return;
            }

            LandaliaLogger.ProgramFlow($"Closing file {fileData.DisplayName}");

            try
            {
                // When the session is not connected, no call is made and the handle is simply
                // dropped in the finally block.
                if (session.ConnectionStatus == ServerConnectionStatus.Connected)
                {
                    // The handle is the only input argument of the Close method.
                    var result = session.Call(
                        fileData.NodeId,
                        fileData.CloseMethodId,
                        new List<Variant> { new Variant(fileHandle) },
                        out var inputArgumentResults,
                        out var outputArguments);
                    if (result.IsGood())
                    {
                        LandaliaLogger.ProgramFlow($"CloseFile handle: {fileHandle}");
                    }
                    else
                    {
                        LandaliaLogger.Error($"Error CloseFile handle: {fileHandle}. Status {result}!");
                    }
                }
            }
            catch (Exception ex)
            {
                LandaliaLogger.Error(ex, $"Error CloseFile handle: {fileHandle}");
            }
            finally
            {
                // Runs even after a bad status or an exception, so the reader always counts as
                // closed after Close.
                fileHandle = 0;
            }
        }

        /// <summary>
        /// Converts the current state and a read message into a sample.
        /// </summary>
        /// <param name="bytes">The bytes to send</param>
        /// <param name="sequence">Sequence number</param>
        public FileDataSetSample GetDataSetSample(byte[] bytes, int sequence)
        {
            // The sequence is replaced once reading is finished: -2 when the finishing call passes
            // sequence 0, otherwise -1; before that the given number is used. For example, with
            // sequences 0, 1 and 2 and the file ending on the third read, the samples carry 0, 1
            // and -1.
            return new FileDataSetSample(fileData.PublishedDataSet)
            {
                Id = FileMessageId,
                FileName = fileData.DisplayName,
                FileSize = fileData.Size,
                HashAlgorithm = fileData.PublishedDataSet.HashAlgorithm.ToString(),
                Hash = Hash,
                Buffer = bytes,
                Compressed = Compressed,
                Sequence = FinishedReading ? (sequence == 0 ? -2 : -1) : sequence,
                PersistenceKey = fileData.Key,
                LastWriteTime = fileData.LastWriteTime,
                BrowseName = fileData.BrowseName.Name
            };
        }

        /// <summary>
        /// Gets an error file sample with error code -3.
        /// </summary>
        /// <returns>The file sample</returns>
        public FileDataSetSample GetErrorSample()
        {
            // Carries the same message id, key and name as data samples, but with zero size, an
            // empty hash and buffer, and sequence -3.
            return new FileDataSetSample(fileData.PublishedDataSet)
            {
                Id = FileMessageId,
                FileName = fileData.DisplayName,
                FileSize = 0,
                HashAlgorithm = fileData.PublishedDataSet.HashAlgorithm.ToString(),
                Hash = Array.Empty<byte>(),
                Buffer = Array.Empty<byte>(),
                Compressed = false,
                Sequence = -3,
                PersistenceKey = fileData.Key,
                LastWriteTime = fileData.LastWriteTime,
                BrowseName = fileData.BrowseName.Name
            };
        }

        /// <summary>
        /// Open the file.
        /// </summary>
        /// <returns>An empty buffer of chunk size (zero-length bytes on error)</returns>
        public byte[] Open()
        {
            // Initialize keeps an existing message id, so a second Open reuses the id, hash
            // algorithm and compression flag set the first time.
            if (!Initialize())
            {
                error = true;
                LandaliaLogger.Error($"Error Open file: {fileData.DisplayName}! Parameter cannot be initialized!");
                return Array.Empty<byte>();
            }
            // Open file
            var result = session.Call(
                fileData.NodeId, // Id of the DataSource object
                fileData.OpenMethodId, // Id of the Open method
                new List<Variant>  // InputArguments
                {
                    new Variant((byte)OpenFileModeValue.Read) // Set open mode to read
                },
                out var inputArgumentResults,
                out var outputArguments);

            // On a bad status the error flag makes FinishedReading true and no handle is stored.
            if (result.IsBad())
            {
                error = true;
                LandaliaLogger.Error($"Error Open file: {fileData.DisplayName}. Status {result}!");
                return Array.Empty<byte>();
            }

            // The file handle is the first output argument of the Open method, read as a uint.
            fileHandle = outputArguments.First().GetValue(0u);
            LandaliaLogger.ProgramFlow($"Open file {fileData.DisplayName} - handle: {fileHandle}");

            // A zero-filled array of the configured chunk size; no file bytes have been read yet.
            return new byte[fileData.PublishedDataSet.ChunkSize];
        }

        /// <summary>
        /// Read a chunk of bytes.
        /// </summary>
        /// <returns>Chunk of bytes (zero-length bytes on error)</returns>
        public byte[] Read()
        {
            // Requests up to ChunkSize bytes for the open handle; the server may return fewer.
            var result = session.Call(
                fileData.NodeId, // Id of the DataSource object
                fileData.ReadMethodId, // Node Id of the Read-method
                new List<Variant>
                {
                    fileHandle,
                    // Specify the size of the returned buffer
                    new Variant(fileData.PublishedDataSet.ChunkSize)
                },
                out var inputArgumentResults,
                out var outputArguments);

            if (result.IsBad())
            {
                error = true;
                LandaliaLogger.Error($"Error Reading of file {fileData.DisplayName} failed! Status {result}!");
                return Array.Empty<byte>();
            }

            // The chunk is the first output argument, read as a byte array.
            var buffer = outputArguments[0].GetValue(Array.Empty<byte>());

            // The running total is updated before the end check so the current chunk counts toward
            // the size.
            bytesRead += (ulong)buffer.Length;

            // End of file is an empty chunk, or reaching the known size. With Size 1000 and
            // ChunkSize 400, the totals are 400, 800 and 1000, so eof is set on the third read. A
            // Size of 0 counts as unknown, and only an empty chunk ends reading.
            if (buffer.Length == 0 || 
                (fileData.Size > 0 && bytesRead >= fileData.Size))
            {
                // Going past the size is only logged; the whole chunk is still returned and
                // hashed.
                if (bytesRead > fileData.Size)
                {
                    // sometimes we get bytes beyond the end of the file. just log.
                    LandaliaLogger.Warning($"{fileData.DisplayName}: Read more bytes {bytesRead} " +
                                       $"than file size {fileData.Size}!");
                }
                eof = true;
            }

            // With no per-argument results, status 0 is used, which is Good in OPC UA, so no error
            // is flagged.
            var values = inputArgumentResults.Count > 0 ? inputArgumentResults[0] : (StatusCode)0u;
            if (values.IsBad())
            {
                LandaliaLogger.Warning($"Error Reading of file failed with {values}");
                error = true;
            }

            // Hashing comes after the eof and error flags are set, so ComputeHash can tell when
            // this is the final chunk.
            ComputeHash(buffer);

            return buffer;
        }

        /// <summary>
        /// Maps the configured algorithm to a .NET hash; any other value gives null, and then no
        /// hash is computed.
        /// </summary>
        private static System.Security.Cryptography.HashAlgorithm GetHashAlgorithm(Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm publishedDataHashAlgorithm)
        {
            switch (publishedDataHashAlgorithm)
            {
                case Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm.MD5:
                    return MD5.Create();
                case Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm.SHA1:
                    return SHA1.Create();
                case Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm.SHA256:
                    return SHA256.Create();
                case Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm.SHA384:
                    return SHA384.Create();
                case Landalia.OpcUaPublisher.Core.PublishedDataSet.HashAlgorithm.SHA512:
                    return SHA512.Create();
                default:
                    return null;
            }
        }

        private void ComputeHash(byte[] buffer)
        {
            if (Algorithm == null)
            {
                return;
            }

            // The chunk on which reading finishes goes through TransformFinalBlock, and the chunks
            // before it go through TransformBlock. In the 1000-byte example the first two chunks
            // are added and the third finishes the hash.
            if (FinishedReading)
            {
                // Once a hash exists, a later call with FinishedReading still true leaves it
                // unchanged.
                if (Hash != null && Hash.Length != 0)
                {
                    return;
                }
                LandaliaLogger.ProgramFlow($"Finished reading of file {fileData.DisplayName}. " +
                                       $"BytesRead:{bytesRead}, FileSize: {fileData.Size}");
                Algorithm.TransformFinalBlock(buffer, 0, buffer.Length);
                Hash = Algorithm.Hash;
                // Hash has already been read out, so resetting the algorithm here does not affect
                // it.
                Algorithm.Clear();
            }
            else
            {
                // The output buffer is the input itself; only the internal digest state changes.
                Algorithm.TransformBlock(buffer, 0, buffer.Length, buffer, 0);
            }
        }

        private bool Initialize()
        {
            // A non-empty id means initialization already ran.
            if (!string.IsNullOrWhiteSpace(FileMessageId))
            {
                return true;
            }
            // The "D" format gives the 36-character hyphenated form.
            FileMessageId = Guid.NewGuid().ToString("D", CultureInfo.InvariantCulture);
            Algorithm = GetHashAlgorithm(fileData.PublishedDataSet.HashAlgorithm);
            switch (fileData.PublishedDataSet.CompressStrategy)
            {
                case CompressionStrategy.None:
                case CompressionStrategy.Never:
                    Compressed = false;
                    break;
                case CompressionStrategy.Always:
                    Compressed = true;
                    break;
                // Auto compresses unless the display name's extension is .zip in any letter case,
                // so "log.ZIP" is not compressed, while "data.csv" or a name with no extension is.
                case CompressionStrategy.Auto:
                    Compressed = Path.GetExtension(fileData.DisplayName)
                                     ?.Equals(".zip", StringComparison.OrdinalIgnoreCase) != true;
                    break;
                default:
                    // An unknown strategy throws out of Open, before any server call is made.
                    throw new ArgumentOutOfRangeException();
            }

            return true;
        }
    }
}
