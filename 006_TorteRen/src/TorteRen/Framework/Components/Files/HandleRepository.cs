using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Timers;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Trace = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.Components.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.Components.Files
{
	/// <summary>
	/// Handle Repository for a file system file with concurrent read access and a single write handle.
	/// </summary>
	public sealed class HandleRepository : IDisposable
	{
		#region Private Fields

		/// <summary>
		/// Taken from the first Open call's context and never replaced, so the SessionClosing
		/// subscription is made only once per repository.
		/// </summary>
		private NormeTra.UaServer.ServerManager server;
		private readonly object lockObject = new();
		private readonly Random random = new();
		private readonly Timer watchDog = new(60_000) { Enabled = false, AutoReset = true };

		#endregion Private Fields

		#region Private Properties

		/// <summary>
		/// Keyed by the handle number returned to the client; GetNextHandle keeps the keys unique.
		/// </summary>
		private IDictionary<uint, OpenFileHandle> OpenHandles { get; } = new Dictionary<uint, OpenFileHandle>();

		#endregion Private Properties

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HandleRepository"/> class.
		/// </summary>
		/// <param name="fileInfo">The file information.</param>
		public HandleRepository(IFileInfo fileInfo)
		{
			this.FileInfo = fileInfo;
			this.watchDog.Elapsed += this.WatchDogElapsed;
		}

		#endregion Public Constructors

		#region Public Methods

		public void Dispose()
		{
			// Holding the lock keeps the watchdog, the session-closing handler and client calls
			// from touching the handles while they are being disposed.
			lock(lockObject)
			{
				Trace.Debug("Clear HandleRepository {0} (with {1} handles)", FileInfo.FullName, Count);
				this.watchDog.Dispose();
				if(this.server?.SessionManager != null)
				{
					this.server.SessionManager.SessionClosing -= SessionClosing;
				}
				// Copied first because the dictionary is cleared after the loop, and a snapshot
				// keeps the enumeration independent of it.
				foreach(var item in this.OpenHandles.Values.ToArray())
				{
					item.Dispose();
				}
				this.OpenHandles.Clear();
			}
		}

		/// <summary>
		/// Gets the count of open handles.
		/// </summary>
		public int Count
		{
			get
			{
				lock(this.lockObject)
				{
					return this.OpenHandles.Count;
				}
			}
		}

		/// <summary>
		/// Gets the file information.
		/// </summary>
		public IFileInfo FileInfo { get; }

		/// <summary>
		/// Gets or sets the active write handle.
		/// </summary>
		private OpenFileHandle ActiveWriteHandle { get; set; }

		/// <summary>
		/// Closes the specified file handle.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="fileHandle">The file handle.</param>
		/// <exception cref="StatusException">The file handle is not valid.</exception>
		/// <exception cref="NormeTra.UaBase.StatusException">The file handle is not valid.</exception>
		public void Close(RequestContext context, uint fileHandle)
		{
			IFileInfo fileInfo;

			lock(this.lockObject)
			{
				var handle = GetOpenHandle(context, fileHandle);
				fileInfo = handle.FileOnDiskInfo;
				this.CloseHandelIntern(handle);
			}
			// The path is captured inside the lock, so the trace can run after the lock is
			// released.
			Trace.Debug("closed file {0} (handle={1})", fileInfo.FullName, fileHandle);
		}

		/// <summary>
		/// Gets the current position of the file pointer.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="fileHandle">The file handle.</param>
		/// <returns>System.UInt64.</returns>
		public ulong GetCurrentPosition(RequestContext context, uint fileHandle)
		{
			lock(this.lockObject)
			{
				// The position is relative to the stream this handle owns, which for plain reads
				// is a private temp copy.
				return (ulong)this.GetOpenHandle(context, fileHandle).Stream.Position;
			}
		}

		/// <summary>
		/// Opens the file in the specified mode.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="modes">The file access mode.</param>
		/// <returns>System.UInt32 the result file handle.</returns>
		/// <exception cref="StatusException">If the file is already open or an error has occurred!</exception>
		/// <exception cref="NormeTra.UaBase.StatusException">If the file is already open or an error has occurred!</exception>
		public uint Open(RequestContext context, FileAccessModes modes)
		{
			lock(this.lockObject)
			{
				if(this.server == null)
				{
					// The server is only known once a request arrives, so the session hook is
					// attached lazily here.
					this.server = context.Server;
					this.server.SessionManager.SessionClosing += this.SessionClosing;
				}
				// Expired handles are dropped before the checks below so a dead session's handle
				// cannot block a new open.
				CleanupExpiredHandles(context);
				// Any open write handle blocks every other open. A pure read gets BadNotReadable
				// and all other modes get BadInvalidState.
				if(ActiveWriteHandle != null)
				{
					throw new StatusException(
						modes == FileAccessModes.Read
							? StatusCodes.BadNotReadable
							: StatusCodes.BadInvalidState,
						$"The file {FileInfo.FullName} is already open for writing!");
				}

				// A writer needs exclusive access, so any mode other than plain Read fails while
				// even one reader is open.
				if(modes != FileAccessModes.Read
					&& Count > 0)
				{
					throw new StatusException(
						StatusCodes.BadInvalidState,
						$"The file {FileInfo.FullName} is already open for reading!");
				}

				// At most 100 handles per file. Only readers can reach this limit, because a
				// writer is always alone.
				if(this.OpenHandles.Count >= 100)
				{
					throw new StatusException(
						StatusCodes.BadInvalidState,
						$"The maximum of 100 open file handles has exceeded for {FileInfo.FullName}!");
				}

				uint handle = GetNextHandle();
				try
				{
					// The constructor opens the stream, or copies the file for reads; any failure
					// there is reported as BadInternalError and nothing is added.
					var fileHandle = new OpenFileHandle(handle, modes, context.Session, this.FileInfo);
					this.OpenHandles.Add(handle, fileHandle);
					// Every mode other than plain Read, including Read|Write, becomes the single
					// write handle.
					if(fileHandle.IsReadOnly == false)
					{
						ActiveWriteHandle = fileHandle;
					}
					// Started on every successful open, and stopped again only when the last
					// handle closes or the cleanup finds none open.
					this.watchDog.Start();
					return fileHandle.FileHandle;
				}
				catch(Exception ex)
				{
					throw new StatusException(StatusCodes.BadInternalError,
						$"Error {ex.Message} occurred by opening {FileInfo.FullName}!");
				}
			}
		}

		/// <summary>
		/// Reads the file.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="fileHandle">The file handle.</param>
		/// <param name="length">The length.</param>
		/// <param name="maxBufferSize">Maximum size of the buffer.</param>
		/// <param name="minBufferSize">Minimum size of the buffer.</param>
		/// <returns>System.Byte[].</returns>
		public byte[] Read(RequestContext context, uint fileHandle, int length,
			int maxBufferSize, int minBufferSize)
		{
			lock(this.lockObject)
			{
				return this.GetOpenHandle(context, fileHandle).Read(length, maxBufferSize, minBufferSize);
			}
		}

		/// <summary>
		/// Sets the current position of the file pointer.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="fileHandle">The file handle.</param>
		/// <param name="position">The position.</param>
		/// <exception cref="NormeTra.UaBase.StatusException">
		/// The file handle is not valid.
		/// </exception>
		public void SetCurrentPosition(
			RequestContext context, uint fileHandle, ulong position)
		{
			lock(this.lockObject)
			{
				var handle = GetOpenHandle(context, fileHandle);

				ulong mPosition = position;
				// A position at or beyond the end is clamped to the end rather than rejected. For
				// a 500-byte stream, position 800 leaves the pointer at 500.
				if(position >= (ulong)handle.Stream.Length)
				{
					handle.Stream.Seek(0, SeekOrigin.End);
					return;
				}
				handle.Stream.Seek((long)mPosition, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// Writes the specified file handle.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="fileHandle">The file handle.</param>
		/// <param name="data">The data.</param>
		/// <param name="maxFileSize">Maximum size of the file.</param>
		/// <exception cref="NormeTra.UaBase.StatusException">
		/// The file handle is not valid.
		/// or
		/// The file previously was not opened for writing.
		/// or
		/// Invalid length.
		/// or
		/// Unexpected error: {ex.Message}
		/// </exception>
		public void Write(RequestContext context, uint fileHandle, byte[] data, int maxFileSize)
		{
			lock(this.lockObject)
			{
				this.GetOpenHandle(context, fileHandle).Write(data, maxFileSize);
			}
		}
		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Cleanups the expired handles.
		/// </summary>
		/// <param name="context">The context.</param>
		private void CleanupExpiredHandles(RequestContext context)
		{
			// The watchdog passes null, so the server's default context is used instead. Cleanup
			// is skipped when that context is a default server context or no server is known yet.
			var requestContext = context ?? this.server?.DefaultRequestContext;
			if(this.server == null
				|| requestContext == null
				|| requestContext.IsDefaultServerContext)
			{
				return;
			}

			if(OpenHandles.Count == 0)
			{
				this.watchDog.Stop();
				return;
			}

			var activeSessions = this.server.SessionManager.GetSessions(requestContext);
			// A handle counts as expired when its session is no longer listed as active, or when
			// that session reports itself expired.
			var expiredHandles = OpenHandles.Values.Where(
				(h) => activeSessions.Any(a => h.Session.Id.Equals(a.Id)) == false
					|| h.Session.CheckIfExpired(0) == true);
			// Materialised before closing because CloseHandelIntern removes entries from the
			// dictionary being queried.
			foreach(var expiredHandle in expiredHandles.ToArray())
			{
				Trace.Warning("Found orphaned file handle {1} for {0}!", FileInfo?.FullName, expiredHandle.FileHandle);
				this.CloseHandelIntern(expiredHandle);
			}
		}

		/// <summary>
		/// Closes the handel intern.
		/// </summary>
		/// <param name="handle">The handle.</param>
		private void CloseHandelIntern(OpenFileHandle handle)
		{
			// The write slot is released first, so Open accepts a new writer as soon as this
			// handle is gone.
			if(handle.HasWriteAccess == true)
			{
				ActiveWriteHandle = null;
			}

			this.OpenHandles.Remove(handle.FileHandle);
			handle.Dispose();
			// With no handles left there is nothing for the watchdog to check until the next Open
			// starts it again.
			if(this.OpenHandles.Count == 0)
			{
				this.watchDog.Stop();
			}
		}

		/// <summary>
		/// Gets the next handle from the random generator.
		/// </summary>
		/// <returns>uint.</returns>
		private uint GetNextHandle()
		{
			// Handles lie in 1..int.MaxValue-1, so 0 is never issued. The loop draws again while a
			// value is already in use.
			uint newHandle = (uint)this.random.Next(1, int.MaxValue);
			while(this.OpenHandles.ContainsKey(newHandle))
			{
				newHandle = (uint)this.random.Next(1, int.MaxValue);
			}
			return newHandle;
		}

		/// <summary>
		/// Gets the open handle.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="fileHandle">The file handle.</param>
		/// <returns>OpenFileHandle.</returns>
		/// <exception cref="NormeTra.UaBase.StatusException">
		/// The file handle is not valid.
		/// or
		/// The file has been opened by another session.
		/// </exception>
		private OpenFileHandle GetOpenHandle(RequestContext context, uint fileHandle)
		{
			// Cleanup runs before the lookup, so a handle from an expired session is reported as
			// not valid.
			this.CleanupExpiredHandles(context);
			if(this.OpenHandles.TryGetValue(fileHandle, out var handle) == false)
			{
				throw new StatusException(StatusCodes.BadInvalidArgument,
					"The file handle is not valid.");
			}
			// A null or default server context skips the owner check. Any other context must
			// belong to the session that opened the handle.
			if(context != null
				&& context.IsDefaultServerContext == false
				&& context.SessionId != handle.Session.Id)
			{
				throw new StatusException(StatusCodes.BadUserAccessDenied,
					"The file has been opened by another session.");
			}
			return handle;
		}

		/// <summary>
		/// Event handler for Session closing.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="reason">The close reason.</param>
		private void SessionClosing(
			Session session, SessionEventReason reason)
		{
			lock(this.lockObject)
			{
				// Matched by session id, so every handle that session opened is closed, whatever
				// its mode.
				var orphanedHandles = this.OpenHandles.Values.Where(
					(h) => h.Session.Id.Equals(session.Id));
				foreach(var orphanedHandle in orphanedHandles.ToArray())
				{
					Trace.Warning("Session {2}-{3} closing. Found orphaned file handle {1} for {0}!", FileInfo?.FullName,
						orphanedHandle.FileHandle, session.SessionName, session.Id);
					this.CloseHandelIntern(orphanedHandle);
				}
			}
		}

		/// <summary>
		/// Timered callback for zombie handle check
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
		private void WatchDogElapsed(object sender, ElapsedEventArgs e)
		{
			lock(this.lockObject)
			{
				// A null context lets cleanup fall back to the server's default request context.
				CleanupExpiredHandles(null);
			}
		}

		/// <summary>
		/// Open file handle data
		/// </summary>
		private sealed class OpenFileHandle : IDisposable
		{
			private readonly IFileInfo tempFile;

			/// <summary>
			/// Initializes a new instance of the <see cref="OpenFileHandle" /> class.
			/// </summary>
			/// <param name="fileHandle">The file handle.</param>
			/// <param name="mode">The file access mode.</param>
			/// <param name="session">The session.</param>
			/// <param name="info">The information.</param>
			public OpenFileHandle(uint fileHandle, FileAccessModes mode,
				Session session, IFileInfo info)
			{
				this.FileHandle = fileHandle;
				this.Mode = mode;
				this.Session = session;
				this.FileOnDiskInfo = info;
				// Only plain reads get a temp copy, which Dispose deletes again. Every other mode
				// works on the original file.
				this.Stream = OpenStream(mode, info, out this.tempFile);
			}

			/// <summary>
			/// Performs application-defined tasks associated
			/// with freeing, releasing, or resetting unmanaged resources.
			/// </summary>
			public void Dispose()
			{
				Trace.Debug("Close FileHandle: {1} of {0}", FileOnDiskInfo.FullName, FileHandle);

				this.Stream.Dispose();
				try
				{
					// A failure to delete the temp copy is only logged, so closing the handle
					// still succeeds.
					this.tempFile?.Delete();
				}
				catch(IOException ioEx)
				{
					Trace.Warning($"Cannot delete temp file {this.tempFile?.FullName} of {FileOnDiskInfo.FullName}: {ioEx}");
				}
			}

			/// <summary>
			/// Gets the file handle.
			/// </summary>
			public uint FileHandle { get; }

			/// <summary>
			/// Gets the information of the file on disk.
			/// </summary>
			public IFileInfo FileOnDiskInfo { get; }

			/// <summary>
			/// Gets a value indicating whether this instance has write access.
			/// </summary>
			public bool HasWriteAccess
			{
				// Append, EraseExisting or Write in any combination counts as write access, so
				// such handles clear ActiveWriteHandle when closed.
				get { return (this.Mode & (FileAccessModes.Write | FileAccessModes.EraseExisting | FileAccessModes.Append)) != 0; }
			}

			/// <summary>
			/// Gets a value indicating whether this instance is read-only.
			/// </summary>
			public bool IsReadOnly
			{
				get { return this.Mode == FileAccessModes.Read; }
			}

			/// <summary>
			/// Gets the file access mode.
			/// </summary>
			public FileAccessModes Mode { get; }

			/// <summary>
			/// Gets the session.
			/// </summary>
			public Session Session { get; }

			/// <summary>
			/// Gets the stream.
			/// </summary>
			public Stream Stream { get; }

			/// <summary>
			/// Reads the specified buffer.
			/// </summary>
			/// <param name="length">The length.</param>
			/// <param name="maxBufferSize">Maximum size of the buffer.</param>
			/// <param name="minBufferSize">Minimum size of the buffer.</param>
			/// <returns>System.Byte[].</returns>
			/// <exception cref="NormeTra.UaBase.StatusException">The file was not opened for reading.</exception>
			public byte[] Read(int length, int maxBufferSize, int minBufferSize)
			{
				if((this.Mode & FileAccessModes.Read) == 0
					|| this.Stream.CanRead == false)
				{
					throw new StatusException(
						new StatusCode(StatusCodes.BadInvalidState, "The file was not opened for reading."));
				}

				// A limit of 0 means no limit. With length 1000 and max 512 the buffer is 512;
				// with length 10 and min 64 it grows to 64.
				int buffersize = maxBufferSize != 0 && length > maxBufferSize ? maxBufferSize : length;
				buffersize = minBufferSize != 0 && buffersize < minBufferSize ? minBufferSize : buffersize;

				// A zero or negative request returns an empty array without touching the stream.
				if(buffersize <= 0)
				{
					return Array.Empty<byte>();
				}

				byte[] readBuffer = new byte[buffersize];
				// A single Read call may return fewer bytes than requested, for example at the end
				// of the file, so the result is trimmed to what was read.
				int bytesRead = Stream.Read(readBuffer, 0, buffersize);
				if(bytesRead == buffersize)
				{
					return readBuffer;
				}
				if(bytesRead == 0)
				{
					return Array.Empty<byte>();
				}
				byte[] truncatedBuffer = new byte[bytesRead];
				Buffer.BlockCopy(readBuffer, 0, truncatedBuffer, 0, bytesRead);

				return truncatedBuffer;
			}

			/// <summary>
			/// Writes the specified data buffer.
			/// </summary>
			/// <param name="data">The data.</param>
			/// <param name="maxFileSize">Maximum size of the file.</param>
			/// <exception cref="NormeTra.UaBase.StatusException">
			/// The file was not opened for writing.
			/// or
			/// Invalid length.
			/// or
			/// Unexpected error: {ex.Message}
			/// </exception>
			public void Write(byte[] data, int maxFileSize)
			{
				if(this.HasWriteAccess == false)
				{
					Trace.Error("note opened for writing " + this.FileOnDiskInfo.FullName);
					throw new StatusException(
						new StatusCode(StatusCodes.BadInvalidState, "The file was not opened for writing."));
				}
				// An empty write is a no-op and skips the size check.
				if(data.Length == 0)
				{
					return;
				}
				if(maxFileSize != 0)
				{
					// With maxFileSize 0 the size is unchecked. With max 100 and position 90, a
					// 20-byte write is rejected because 90 + 20 > 100.
					if(data.Length > maxFileSize
						|| (FileOnDiskInfo != null && data.Length + Stream.Position > maxFileSize))
					{
						Trace.Error($"invalid length {FileOnDiskInfo.FullName} (len={data.Length}, max={maxFileSize})");
						throw new StatusException(new StatusCode(
							(uint)NormeTra.UaBase.StatusCodes.BadInvalidArgument, "data"));
					}
				}

				try
				{
					this.Stream.Write(data, 0, data.Length);
				}
				catch(Exception ex)
				{
					Trace.Error(ex, "Stream.Write failed for " + FileOnDiskInfo?.FullName + "!");
					throw new StatusException(new StatusCode(StatusCodes.BadInvalidArgument, ex.Message));
				}

				try
				{
					// Flushed on every write so the data reaches the file before the call returns.
					this.Stream.Flush();
				}
				catch(Exception ex)
				{
					Trace.Error(ex, "Stream.Flush failed for " + FileOnDiskInfo?.FullName + "!");
					throw new StatusException(new StatusCode(StatusCodes.BadInvalidArgument, ex.Message));
				}
			}

			/// <summary>
			/// Opens the stream.
			/// </summary>
			/// <param name="modes">The modes.</param>
			/// <param name="fileInfo">The file information.</param>
			/// <param name="tempFile">The temporary file.</param>
			/// <returns>Stream.</returns>
			/// <exception cref="Exception">invalid handle mode ({0})!.</exception>
			private static Stream OpenStream(FileAccessModes modes, IFileInfo fileInfo, out IFileInfo tempFile)
			{
				tempFile = null;

				// A missing file gives an empty in-memory stream with no temp copy, so its data is
				// never saved to disk.
				if(fileInfo.Exists == false)
				{
					Trace.Warning("Cannot open file " + fileInfo.FullName + "!");
					return new MemoryStream();
				}

				switch(modes)
				{
				case FileAccessModes.Read:
					// Readers work on their own copy and never hold the original file open.
					tempFile = fileInfo.CopyTo(Path.GetTempFileName(), overwrite: true);
					if(fileInfo.Length != tempFile.Length)
					{
						Trace.Warning(
							$"Temp FileSize invalid for {fileInfo.FullName}: " +
							$"original length: {fileInfo.Length} temp file length: {tempFile.Length}. {tempFile.FullName}!");
					}
					// Set after the copy so the temp file is marked as short-lived.
					tempFile.Attributes = FileAttributes.Temporary;
					return tempFile.Open(FileMode.Open,
						FileAccess.Read, FileShare.Read);
				case FileAccessModes.Read | FileAccessModes.Write:
					// OpenOrCreate keeps the existing content, and writes overwrite it from
					// position 0.
					return fileInfo.Open(FileMode.OpenOrCreate,
						FileAccess.ReadWrite, FileShare.Read);
				case FileAccessModes.EraseExisting:
				case FileAccessModes.Write | FileAccessModes.EraseExisting:
				case FileAccessModes.Read | FileAccessModes.Write | FileAccessModes.EraseExisting:
					// FileMode.Create truncates an existing file to zero length.
					return fileInfo.Open(FileMode.Create,
						FileAccess.ReadWrite, FileShare.Read);
				case FileAccessModes.Append:
				case FileAccessModes.Write | FileAccessModes.Append:
				case FileAccessModes.Read | FileAccessModes.Write | FileAccessModes.Append:
					// FileMode.Append positions at the end and allows write access only.
					return fileInfo.Open(FileMode.Append,
						FileAccess.Write, FileShare.Read);
				case FileAccessModes.Write:
					return fileInfo.Open(FileMode.OpenOrCreate,
						FileAccess.Write, FileShare.Read);
				// Any other flag combination throws here, and Open reports it as BadInternalError.
				default:
					throw new Exception(
						string.Format("invalid handle mode ({0})", modes));
				}
			}
		}
		#endregion Private Methods
	}
}
