using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Threading;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Implememts a TapTcpConnection.
    /// </summary>
    public sealed class TapTcpConnection : IDisposable, IProtocolConnection
    {
        #region Private Members

        /// <summary>
        /// Every message starts with an 8-byte header whose bytes 4 to 7 hold the total message
        /// size, header included, as a little-endian Int32 on common platforms.
        /// </summary>
        private const int MessageHeaderSize = 8;
        private bool m_disposed;
        private TcpClient m_client;
        private Stream m_stream;
        /// <summary>
        /// Outgoing segments are written in FIFO order by one Dequeue task at a time. The queue
        /// object doubles as the lock guarding both the queue and m_writeQueueTaskActive.
        /// </summary>
        private Queue<ArraySegment<byte>> m_writeQueue;
        /// <summary>
        /// True while a Dequeue task is running. It is set under the queue lock so that a second
        /// task is never started for the same queue.
        /// </summary>
        private bool m_writeQueueTaskActive;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TapTcpConnection"/> class.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <param name="client">The client.</param>
        /// <param name="stream">The open stream.</param>
        /// <param name="settings">The protocol listener settings.</param>
        /// <exception cref="System.ArgumentNullException">client
        /// or
        /// stream
        /// or
        /// settings</exception>
        public TapTcpConnection(TapTcpListener listener, TcpClient client, Stream stream, ProtocolListenerSettings settings)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            m_client = client;
            m_stream = stream;
            m_writeQueue = new Queue<ArraySegment<byte>>();
            m_writeQueueTaskActive = false;

            Listener = listener;
            // Every receive buffer comes from this manager. Its chunk size sets the largest
            // message ReceiveMessageAsync can hold.
            BufferManager = new BufferManager("TapTcpConnection", 0, settings.MaxMessageChunkSize);
            // Created lasts until the first whole message arrives. The listener disposes
            // connections still in this state after its hello timeout.
            State = ConnectionState.Created;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_stream != null)
                    {
                        m_stream.Close();
                        m_stream = null;
                    }

                    if (m_client != null)
                    {
                        m_client.Close();
                        m_client = null;
                    }
                }

                // State and the disposed flag are set even when disposing is false, so later calls
                // fail with ObjectDisposedException.
                State = ConnectionState.Disposed;
                m_disposed = true;
            }
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region IProtocolConnection Members

        /// <summary>
        /// Gets the listener for the connection
        /// </summary>
        /// <value>The listener.</value>
        public IProtocolListener Listener
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the buffer manager the connection.
        /// </summary>
        /// <value>The buffer manager.</value>
        public BufferManager BufferManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the state the connection.
        /// </summary>
        /// <value>The state.</value>
        public ConnectionState State
        {
            get;
            private set;
        }

        /// <summary>
        /// The connection is reading.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Gets or sets the user data to dynamically.
        /// </summary>
        /// <value>The user data.</value>
        public object UserData
        {
            get;
            set;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the tcp client.
        /// </summary>
        /// <value>The client.</value>
        public TcpClient TcpClient
        {
            get { return m_client; }
        }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        /// <value>The stream.</value>
        public Stream Stream
        {
            get { return m_stream; }
        }

        /// <summary>
        /// Upgrade the used stream. Used for Encryption in TCP connections.
        /// </summary>
        /// <param name="stream"></param>
        public void Upgrade(Stream stream)
        {
            // Swaps in the new stream without closing the old one. Dequeue tasks already running
            // keep writing to the stream they captured.
            m_stream = stream;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns true only when a handler exists and ran without throwing. On false the listener
        /// passes the message on to its own MessageReceived event.
        /// </summary>
        internal bool OnMessageReceived(MessageReceivedEventArgs args)
        {
            EventHandler<MessageReceivedEventArgs> callback = MessageReceived;

            if (callback != null)
            {
                try
                {
                    callback(this, args);
                    return true; // handled
                }
                catch (Exception e)
                {
                    TraceBase<TraceStackModuleInfo>.Warning(e, "[TapTcpConnection.OnMessageReceived] Error raising MessageReceived event.");
                }
            }

            return false;
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        public async Task DisconnectAsync(ArraySegment<byte> message, CancellationToken ct)
        {
            if (m_disposed)
            {
                return;
            }

            try
            {
                // The flag is set before the final write so that SendMessage and ReceiveAsync
                // start throwing ObjectDisposedException right away.
                m_disposed = true;

                // clear pending messages - an exception will occur now that the client is closed
                lock (m_writeQueue)
                {
                    m_writeQueue.Clear();
                }

                // write the message directly
                if (m_stream != null && message.Count > 0)
                {
                    // The goodbye message goes straight to the stream, ahead of anything still
                    // queued. Write errors are swallowed so that the close below always happens.
                    await m_stream.WriteAsync(message.Array, message.Offset, message.Count, ct).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }

            // The client is closed before the stream here, the reverse of Dispose. Both are nulled
            // so a later Dispose skips them.
            if (m_client != null)
            {
                m_client.Close();
                m_client = null;
            }

            if (m_stream != null)
            {
                m_stream.Close();
                m_stream = null;
            }

            State = ConnectionState.Disconnected;
        }

        /// <summary>
        /// Receives the next message from the connection.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>The received message.</returns>
        /// <exception cref="NormeTra.UaBase.StatusException">
        /// </exception>
        public async Task<ArraySegment<byte>> ReceiveMessageAsync(CancellationToken ct)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("TapTcpConnection");
            }

            // The caller owns the returned buffer and must return it to BufferManager. On any
            // failure it is returned here before rethrowing.
            var chunk = BufferManager.TakeBuffer(0, "TapTcpConnection.ReceiveMessage");

            try
            {
                int bytesRead = await ReceiveAsync(chunk, 0, MessageHeaderSize, ct).ConfigureAwait(false);

                if (bytesRead == 0)
                {
                    throw new StatusException(StatusCodes.BadConnectionClosed);
                }

                // The size at offset 4 counts the whole message, header included. For example, 20
                // means 8 header bytes plus 12 body bytes.
                int messageSize = BitConverter.ToInt32(chunk, 4);

                // A size over the configured maximum gives a protocol-specific error, distinct
                // from the general bounds check below.
                if (messageSize > Listener.Settings.MaxMessageChunkSize)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTooLarge);
                }

                // A size below 8 would make the body read length negative, and a size beyond the
                // buffer would overrun it. Both are rejected before reading on.
                if (messageSize < MessageHeaderSize || messageSize > chunk.Length)
                {
                    throw new StatusException(StatusCodes.BadUnexpectedError);
                }

                bytesRead = await ReceiveAsync(chunk, MessageHeaderSize, messageSize - MessageHeaderSize, ct).ConfigureAwait(false);

                if (bytesRead == 0)
                {
                    throw new StatusException(StatusCodes.BadConnectionClosed);
                }

                // Only a complete, well-formed message moves the connection out of Created, which
                // stops the hello timeout from closing it.
                State = ConnectionState.Connected;

                return new ArraySegment<byte>(chunk, 0, messageSize);
            }
            catch (Exception)
            {
                BufferManager.ReturnBuffer(chunk, "TapTcpConnection.ReceiveMessage");
                throw;
            }
        }

        /// <summary>
        /// Called when [receive data].
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="bytesToRead">The number of bytes to read.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns></returns>
        /// <exception cref="System.ObjectDisposedException">m_disposed</exception>
        private async Task<int> ReceiveAsync(byte[] buffer, int offset, int bytesToRead, CancellationToken ct)
        {
            int bytesRead = 0;

            do
            {
                if (m_disposed)
                {
                    throw new ObjectDisposedException("TapTcpConnection");
                }

                // A single ReadAsync may return fewer bytes than asked for, so the loop keeps
                // reading until the requested count is filled.
                bytesRead = await m_stream.ReadAsync(buffer, offset, bytesToRead, ct).ConfigureAwait(false);

                // check for normal termination by client
                if (bytesRead == 0)
                {
                    // Zero means the peer shut down the stream. Callers treat it as a closed
                    // connection, even if part of the data already arrived.
                    return 0;
                }

                offset += bytesRead;
                bytesToRead -= bytesRead;
            }
            while (bytesToRead > 0);

            // Returns the byte count of the last read only, not the total. Callers rely on it only
            // to be nonzero.
            return bytesRead;
        }

        /// <summary>
        /// Queues a request to send response over the connection.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="request">The request.</param>
        /// <exception cref="System.ObjectDisposedException">m_disposed</exception>
        public void SendMessage(ArraySegment<byte> buffer, IProtocolMessage request = null)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("TapTcpConnection");
            }

            lock (m_writeQueue)
            {
                // Ownership of the segment's array passes to the queue. Dequeue returns it to
                // BufferManager after writing or on disposal.
                m_writeQueue.Enqueue(buffer);

                if (!m_writeQueueTaskActive)
                {
                    m_writeQueueTaskActive = true;
                    Task.Run(new Action(() => { Dequeue(); }));
                }
            }
        }

        /// <summary>
        /// Queues a list of ArraySegments to send.
        /// </summary>
        /// <param name="buffers">The ArraySegment list.</param>
        /// <param name="request">The request.</param>
        /// <exception cref="System.ObjectDisposedException">m_disposed</exception>
        public void SendMessage(IList<ArraySegment<byte>> buffers, IProtocolMessage request = null)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("TapTcpConnection");
            }

            lock (m_writeQueue)
            {
                // All parts are enqueued under a single lock, so segments from another sender
                // cannot land between them.
                foreach (ArraySegment<byte> messagePart in buffers)
                {
                    m_writeQueue.Enqueue(messagePart);

                    if (!m_writeQueueTaskActive)
                    {
                        m_writeQueueTaskActive = true;
                        Task.Run(new Action(() => { Dequeue(); }));
                    }
                }
            }
        }

        /// <summary>
        /// Dequeues the message.
        /// </summary>
        private async void Dequeue()
        {
            // ensure the stream is not dereferenced while the task is executing
            var stream = m_stream;

            while (true)
            {
                ArraySegment<byte> message;

                lock (m_writeQueue)
                {
                    if (m_writeQueue.Count == 0)
                    {
                        m_writeQueueTaskActive = false;
                        break;
                    }

                    message = m_writeQueue.Dequeue();
                }

                try
                {
                    if (stream != null)
                    {
                        await stream.WriteAsync(message.Array, message.Offset, message.Count).ConfigureAwait(false);
                    }
                    else
                    {
                        // Here the flag is cleared and the queue drained without taking the lock.
                        m_writeQueueTaskActive = false;

                        // Release all buffers if the stream was set to null (due to disconnect)
                        while (m_writeQueue.Count > 0)
                        {
                            BufferManager.ReturnBuffer(m_writeQueue.Dequeue().Array, "TapTcpConnection.Dequeue");
                        }

                        return;
                    }
                }
                catch (Exception e)
                {
                    // Once the stream is disposed, the queued segments are discarded and their
                    // buffers returned. Other write errors are only traced, and the loop moves on
                    // to the next segment.
                    if (e is ObjectDisposedException)
                    {
                        lock (m_writeQueue)
                        {
                            m_writeQueueTaskActive = false;

                            // Release all buffers, otherwise a new connection would write the old data
                            while (m_writeQueue.Count > 0)
                            {
                                BufferManager.ReturnBuffer(m_writeQueue.Dequeue().Array, "TapTcpConnection.Dequeue");
                            }

                            return;
                        }
                    }

                    TraceBase<TraceStackModuleInfo>.Warning(e, "TapTcpConnection.Dequeue: WriteAsync failed.");
                    continue;
                }
                finally
                {
                    // Runs on every path, including the early returns, so each dequeued segment's
                    // buffer is returned exactly once.
                    BufferManager.ReturnBuffer(message.Array, "TapTcpConnection.Dequeue");
                }
            }

            try
            {
                // Flushes only after the queue has drained, not after each segment.
                await stream.FlushAsync().ConfigureAwait(false);
            }
            catch (Exception e2)
            {
                TraceBase<TraceStackModuleInfo>.Warning(e2, "TapTcpConnection.Dequeue: FlushAsync failed.");
            }
        }
        #endregion
    }
}
