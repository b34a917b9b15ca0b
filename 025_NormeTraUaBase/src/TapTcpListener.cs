/*
 * Provides the TCP transport for OPC UA connections, both those accepted on a listening socket and
 * those opened to a server by URL, each wrapped in a TapTcpConnection. ListenAsync starts a
 * background accept loop. For each client, AcceptConnection raises ConnectionOpened and starts
 * MonitorConnection plus a ten-second check for a first message. MonitorConnection reads one chunk
 * at a time and routes it to the connection's handler or else the MessageReceived event; on any
 * error it raises ConnectionClosed and disposes the connection. One CancellationTokenSource ties
 * the loops together: CloseAsync cancels it and stops the socket, and Dispose releases it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Implements the TCP connect and listen functionality for OPC-UA
    /// </summary>
    public sealed class TapTcpListener : IDisposable, IProtocolListener
    {
        #region Private Members

        private bool m_disposed;
        private TcpProtocolListenerSettings m_settings;
        private TcpListener m_listener;
        /// <summary>
        /// Shared by the accept loop, every MonitorConnection loop and each hello check. CloseAsync
        /// cancels it, and Dispose disposes it.
        /// </summary>
        private CancellationTokenSource m_cts = new CancellationTokenSource();

        #endregion

        #region Constructors
        /// <summary>
        /// Constructs TapTcpListener
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.ArgumentNullException">settings</exception>
        public TapTcpListener(TcpProtocolListenerSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            m_disposed = false;
            m_settings = settings;

            State = ListenerState.Idle;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Close the TCP Listener
        /// </summary>
        private void CloseAll()
        {
            // Guarded, so repeated calls after the socket is stopped do nothing. State becomes
            // Stopped only when a listener existed.
            if (m_listener != null)
            {
                State = ListenerState.Stopped;
                m_listener.Stop();
                m_listener = null;
            }
        }

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    CloseAll();
                    // Stops the listener, then disposes the shared token source without cancelling
                    // it.
                    m_cts.Dispose();
                }

                State = ListenerState.Disposed;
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

        #region IProtocolListener Members

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public ProtocolListenerSettings Settings
        {
            get
            {
                return m_settings;
            }
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        public ListenerState State { get; private set; }

        /// <summary>
        /// Gets the transport profile URI.
        /// </summary>
        /// <value>The transport profile URI.</value>
        public string TransportProfileUri
        {
            get
            {
                // Fixed profile URI for the UA TCP binary transport.
                return "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";
            }
        }

        /// <summary>
        /// Gets or sets the user data to dynamically.
        /// </summary>
        /// <value>The user data.</value>
        public object UserData
        {
            get;
            set;
        }

        /// <summary>
        /// A request message has arrived from remote client
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// A new connection has been established
        /// </summary>
        public event EventHandler<ConnectionStateChangeEventArgs> ConnectionOpened;

        /// <summary>
        /// A connection with the client has been severed
        /// </summary>
        public event EventHandler<ConnectionStateChangeEventArgs> ConnectionClosed;

        #endregion

        #region ListenAsync

        /// <summary>
        /// Listens this instance.
        /// </summary>
        /// <returns></returns>
        public Task ListenAsync(CancellationToken ct)
        {
            // no listener just needs connections
            IPAddress addressToListen = m_settings.NetworkInterface;

            // IPAddress.None means no listening socket is opened. The instance then only serves
            // outgoing ConnectAsync calls.
            if (addressToListen == IPAddress.None)
            {
                return Task.FromResult(0);
            }

            // No address means all interfaces. Because IPv6Only is switched off below, the IPv6
            // wildcard socket also accepts IPv4 clients as mapped addresses. A port of zero or
            // less falls back to DefaultPorts.UaTcp.
            if (addressToListen == null)
            {
                addressToListen = IPAddress.IPv6Any;
            }

            int port = m_settings.Port;

            if (port <= 0)
            {
                port = DefaultPorts.UaTcp;
            }

            m_listener = new TcpListener(addressToListen, port);
            if (addressToListen.AddressFamily == AddressFamily.InterNetworkV6)
            {
                m_listener.Server.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, false);
            }
            m_listener.Start();

            // The accept loop runs on the thread pool and is not awaited, so ListenAsync returns
            // as soon as the socket is listening.
            Task.Run(() => AcceptAsync()).ForgetOrThrow();

            return Task.FromResult(0);
        }

        /// <summary>
        /// Accepts the asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task AcceptAsync()
        {
            State = ListenerState.Listening;

            // Cancellation is tested only after an accept completes. After CloseAsync, the loop
            // ends either with the next accepted client or with the exception AcceptTcpClientAsync
            // throws once the socket is stopped.
            do
            {
                TcpClient client = await m_listener.AcceptTcpClientAsync().ConfigureAwait(false);

                // A failure while setting up one client is logged, and the loop keeps accepting
                // others.
                try
                {
                    await AcceptConnection(client, m_cts.Token).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    TraceBase<TraceStackModuleInfo>.Warning(e, "[TapTcpListener.ListenAsync] Could not accept new connection.");
                }
            }
            while (!m_cts.IsCancellationRequested);

            State = ListenerState.Stopped;
        }

        /// <summary>
        /// Accepts the connection.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        private Task AcceptConnection(TcpClient client, CancellationToken cancellationToken)
        {
            // Nagle's algorithm is turned off so small chunks go out at once. Closing lingers at
            // most one second to send unsent data.
            client.NoDelay = true;
            client.LingerState = new LingerOption(true, 1);

            NetworkStream stream = client.GetStream();

            TapTcpConnection connection = new TapTcpConnection(this, client, stream, Settings);

            var callback = ConnectionOpened;
            if (callback != null)
            {
                try
                {
                    callback.Invoke(this, new ConnectionStateChangeEventArgs(connection, StatusCodes.Good));
                }
                catch (Exception e)
                {
                    TraceBase<TraceStackModuleInfo>.Warning(e, "[TapTcpListener.MonitorConnection] Error raising ConnectionOpened event.");
                }
            }

            // Both tasks are started without being awaited, so the accept loop is free for the
            // next client while this connection is served.
            Task.Run(() => MonitorConnection(connection), cancellationToken);
            Task.Run(() => CheckForInitialHello(connection, cancellationToken), cancellationToken);

            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Gives a new incoming connection ten seconds to deliver its first complete message.
        /// ReceiveMessageAsync moves the state from Created to Connected when that message arrives.
        /// A connection still in Created after the wait is disposed, which makes the pending
        /// receive in MonitorConnection fail, so ConnectionClosed is raised. If the token is
        /// cancelled during the wait, Task.Delay throws and no check is made.
        /// </summary>
        private async Task CheckForInitialHello(TapTcpConnection connection, CancellationToken ct)
        {
            await Task.Delay(10000, ct);

            if (!ct.IsCancellationRequested && connection.State == ConnectionState.Created)
            {
                connection.Dispose();
            }
        }
        #endregion

        #region ConnectAsync

        /// <summary>
        /// Establishes the connection with specified server
        /// </summary>
        /// <param name="endpointUrl">The endpoint URL.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns></returns>
        /// <exception cref="System.Net.Sockets.SocketException"></exception>
        public async Task<IProtocolConnection> ConnectAsync(Uri endpointUrl, CancellationToken ct)
        {
#pragma warning disable RECS0026
            // An IPv6 socket in dual mode can reach both IPv6 addresses and IPv4 addresses from
            // the resolved list.
            TcpClient client = new TcpClient(AddressFamily.InterNetworkV6);
            client.Client.DualMode = true;
#pragma warning restore RECS0026
            client.NoDelay = true;

            // An empty resolution result becomes a HostNotFound socket error. Otherwise the
            // connect tries the resolved addresses with the port from the URL.
            IPAddress[] addresses = await Dns.GetHostAddressesAsync(endpointUrl.DnsSafeHost).ConfigureAwait(false);

            if (addresses.Length == 0)
            {
                throw new SocketException((int)SocketError.HostNotFound);
            }

            await client.ConnectAsync(addresses, endpointUrl.Port).ConfigureAwait(false);

            Stream stream = client.GetStream();

            TapTcpConnection connection = new TapTcpConnection(this, client, stream, Settings);

            EventHandler<ConnectionStateChangeEventArgs> callback = ConnectionOpened;
            if (callback != null)
            {
                try
                {
                    callback.Invoke(this, new ConnectionStateChangeEventArgs(connection, StatusCodes.Good));
                }
                catch (Exception e)
                {
                    TraceBase<TraceStackModuleInfo>.Warning(e, "[TapTcpListener.ConnectAsync] Error raising ConnectionOpened event.");
                }
            }

            // Outgoing connections get the receive loop but no ten-second hello check, which
            // applies only to accepted clients.
            Task.Run(() => MonitorConnection(connection), m_cts.Token).ForgetOrThrow();

            return connection;
        }
        #endregion

        #region CloseAsync

        /// <summary>
        /// Close the connection
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <returns></returns>
        public Task CloseAsync(CancellationToken ct)
        {
            // Cancelling first makes the accept loop and every receive loop stop at their next
            // check, and it signals the token passed to pending receives. Existing connections are
            // not closed here, only through their own loops.
            m_cts.Cancel();
            CloseAll();

            return Task.FromResult<object>(null);
        }

        #endregion // CloseAsync

        #region MonitorConnection

        /// <summary>
        /// Receive reponses from the server.
        /// </summary>
        /// <returns></returns>
        private async Task MonitorConnection(TapTcpConnection connection)
        {
            // Runs for the life of one connection. Each pass receives one complete chunk and hands
            // it on; any exception that reaches the catch ends the loop.
            do
            {
                ArraySegment<byte> body = default(ArraySegment<byte>);

                try
                {
                    body = await connection.ReceiveMessageAsync(m_cts.Token).ConfigureAwait(false);

                    TcpProtocolMessage message = new TcpProtocolMessage(body);

                    // notify replacement for transport channel
                    // of raw message received
                    MessageReceivedEventArgs args = new MessageReceivedEventArgs(connection, message);

                    // The connection's own handler gets the message first. The listener event is
                    // raised only when no handler is attached or the handler threw, since
                    // OnMessageReceived returns false in both cases.
                    if (!connection.OnMessageReceived(args))
                    {
                        // Otherwise let Session handle
                        EventHandler<MessageReceivedEventArgs> ev = MessageReceived;
                        if (ev != null)
                        {
                            try
                            {
                                ev.Invoke(this, args);
                            }
                            catch (Exception e)
                            {
                                TraceBase<TraceStackModuleInfo>.Warning(e, "[TapTcpListener.MonitorConnection] Error raising ReceiveMessage event.");
                            }
                        }
                    }

                    // if message is binary-encoded body will need to stay valid for longer, transport channel will take care
                    if (!message.DoNotReleaseBuffer)
                    {
                        // A message marked DoNotReleaseBuffer keeps the buffer, which is then left
                        // for the message's consumer to return.
                        connection.BufferManager.ReturnBuffer(body.Array, "TapTcpListener.MonitorConnection");
                    }
                }
                catch (Exception e)
                {
                    // If the receive itself failed, body is still default here, because
                    // ReceiveMessageAsync has already returned its own buffer.
                    connection.BufferManager.ReturnBuffer(body.Array, "TapTcpListener.MonitorConnection");

                    #region Connection closed or other error

                    var callback = ConnectionClosed;
                    if (callback != null)
                    {
                        // The exception is turned into a status code, with BadUnexpectedError as
                        // the fallback.
                        StatusCode error = new StatusCode(e, StatusCodes.BadUnexpectedError, "");
                        try
                        {
                            callback(this, new ConnectionStateChangeEventArgs(connection, error));
                        }
                        catch (Exception e2)
                        {
                            TraceBase<TraceStackModuleInfo>.Warning(e2, "[TapTcpListener.MonitorConnection] Error raising ConnectionClosed event.");
                        }
                    }

                    // The connection is disposed only after ConnectionClosed handlers have seen
                    // it, and then the loop stops.
                    connection.Dispose();
                    break;
                    #endregion
                }
                finally
                {
                    // Reset so a failure in the next pass never sees this pass's buffer, which has
                    // already been returned or handed on.
                    body = default(ArraySegment<byte>);
                }
            }
            while (!m_cts.IsCancellationRequested);
        }
        #endregion

    }
}
