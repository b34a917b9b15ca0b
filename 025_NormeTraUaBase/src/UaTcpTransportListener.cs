/*
 * Accepts connections from a protocol listener built by the settings' protocol factory and gives
 * each one a Connection with its own secure channel from the SecurityProvider. It sorts incoming
 * frames by their first four bytes: handshake and channel frames are answered here, and completed
 * service requests go out through MessageReceived as Message objects. All access to the connection
 * set happens while locking that set. One lock object is shared by every connection and message,
 * so Hello and OpenSecureChannel replies and service responses are encoded and sent one at a time.
 * Open must run first because it creates the set and stores the settings. A timer then closes idle
 * connections, and Close shuts down every remaining connection before disposing the timer and
 * listener.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// The listener for binary encoded UA TCP requests.
    /// </summary>
    public class UaTcpTransportListener : ITransportListener, IDisposable
    {
        #region Private Members
        /// <summary>
        /// Private class for active connections.
        /// </summary>
        private class Connection
        {
            /// <summary>
            /// A GUID string made when the connection opens; the code here only uses it in trace
            /// messages.
            /// </summary>
            public string UniqueId;
            /// <summary>
            /// Created by the SecurityProvider for this connection alone, and disposed together
            /// with Transport wherever the connection is dropped.
            /// </summary>
            public ISecureChannel SecureChannel;
            public IProtocolConnection Transport;
            /// <summary>
            /// Set at creation and again on every received frame. The cleanup timer and the
            /// over-limit eviction in Listener_ConnectionOpened both compare against it.
            /// </summary>
            public DateTime LastActivityTime;
            /// <summary>
            /// Becomes true only after the OpenSecureChannel response has been sent. Over-limit
            /// eviction never picks a connection whose flag is true.
            /// </summary>
            public bool Opened;
            /// <summary>
            /// When true, the cleanup timer uses InactiveChannelLifetime instead of ChannelLifetime
            /// for this connection. It is set after Hello and OpenSecureChannel, and for message
            /// chunks it tracks whether the last completed request arrived as the 0x4347534D type.
            /// </summary>
            public bool ExpectingImmediateMessage;
            /// <summary>
            /// Holds the first description that matched during OpenSecureChannel. It may stay null,
            /// which is accepted only when the channel's security mode is None.
            /// </summary>
            public EndpointDescription Endpoint;
        }

        /// <summary>
        /// Private class for received messages.
        /// </summary>
        private class Message : ITransportListenerMessage
        {
            /// <summary>
            /// The listener's shared send lock, which is the same object Listener_MessageReceived
            /// holds while replying to Hello and OpenSecureChannel.
            /// </summary>
            private object m_lockForSendMessage;

            /// <summary>
            /// Initializes the message object.
            /// </summary>
            /// <param name="transportProfileUri">The transport profile URI.</param>
            /// <param name="connection">The connection.</param>
            /// <param name="requestId">The request id.</param>
            /// <param name="request">The request.</param>
            /// <param name="lockForSendMessage">The lock object for sending.</param>
            /// <param name="listenerId">The listener id.</param>
            public Message(
                string transportProfileUri,
                string listenerId,
                Connection connection,
                uint requestId,
                IServiceRequest request, 
                object lockForSendMessage)
            {
                // The remaining properties are read from the channel once, here, so later changes
                // to the channel are not reflected in this message.
                Connection = connection;
                // Joins the channel id with the listener's GUID, so channels from different
                // listener instances get distinct ids. For example, a channel id of 5 becomes "5-"
                // followed by the GUID.
                SecureChannelId = String.Format("{0}-{1}", connection.SecureChannel.SecureChannelId, listenerId);
                EndpointUrl = connection.SecureChannel.EndpointUrl;
                EndpointDescription = connection.Endpoint;
                RemoteCertificate = connection.SecureChannel.RemoteCertificate;
                LocalCertificate = connection.SecureChannel.LocalCertificate;
                SecurityProfileUri = connection.SecureChannel.SecurityProfileUri;
                SecurityMode = connection.SecureChannel.SecurityMode;
                TransportProfileUri = transportProfileUri;
                // This listener only handles the binary encoding, so the value is fixed.
                Encoding = RequestEncoding.Binary;
                RequestId = requestId;
                Request = request;

                // Kept so that ProcessingComplete can serialize its send with all other sends of
                // the same listener.
                m_lockForSendMessage = lockForSendMessage;
            }
            
            #region Public Properties

            /// <summary>
            /// Gets the connection associated with the message.
            /// </summary>
            public Connection Connection { get; private set; }

            /// <summary>
            /// Gets the secure channel id.
            /// </summary>
            public string SecureChannelId { get; private set; }

            /// <summary>
            /// Gets the endpoint URL.
            /// </summary>
            /// <value>The endpoint URL.</value>
            public Uri EndpointUrl { get; private set; }

            /// <summary>
            /// Gets the endpoint description.
            /// </summary>
            public EndpointDescription EndpointDescription { get; private set; }

            /// <summary>
            /// Gets the remote certificate.
            /// </summary>
            public ICertificate RemoteCertificate { get; private set; }
            
            /// <summary>
            /// Gets the local certificate.
            /// </summary>
            public ICertificate LocalCertificate { get; private set; }
            
            /// <summary>
            /// Gets the security profile URI.
            /// </summary>
            public string SecurityProfileUri { get; private set; }

            /// <summary>
            /// Gets the security mode.
            /// </summary>
            public MessageSecurityMode SecurityMode { get; private set; }

            /// <summary>
            /// Gets the transport profile URI.
            /// </summary>
            public string TransportProfileUri { get; private set; }

            /// <summary>
            /// Gets the encoding for the request (binary, xml, json, etc).
            /// </summary>
            public RequestEncoding Encoding { get; private set; }

            /// <summary>
            /// Gets the request id assigned by the transport layer.
            /// </summary>
            public uint RequestId { get; private set; }

            /// <summary>
            /// Gets the request received over the transport.
            /// </summary>
            public IServiceRequest Request { get; private set; }

            /// <summary>
            /// Gets the response to send over the transport.
            /// </summary>
            public IServiceResponse Response { get; private set; }
            #endregion

            #region Public Methods
            /// <summary>
            /// Called when the message processing is complete and ready to send to the client.
            /// </summary>
            /// <param name="response">The response to send back to the client.</param>
            public void ProcessingComplete(IServiceResponse response)
            {
                // Encoding and sending happen under the shared lock, so chunks of two responses,
                // or of a response and a handshake reply, cannot interleave on the wire.
                lock (m_lockForSendMessage)
                {
                    // The response is turned into pooled buffers by the channel, using the request
                    // id and the original request.
                    BufferCollection buffers = Connection.SecureChannel.CreateResponse(
                        RequestId,
                        Request,
                        response);

                    // When the send succeeds, the buffers are left to the transport and are not
                    // returned here.
                    try
                    {
                        Connection.Transport.SendMessage(buffers);
                    }
                    catch (Exception)
                    {
                        // When the send fails, the buffers go back to the transport's buffer
                        // manager before the exception leaves this method.
                        Connection.Transport.BufferManager.ReturnBuffers(buffers);

                        // The exception is rethrown to the caller. When ReportMessage is the
                        // caller, it reaches the catch in Listener_MessageReceived, which
                        // disconnects the client.
                        throw;
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Gets or sets the protocol listener.
        /// </summary>
        private IProtocolListener Listener { get; set; }
        
        /// <summary>
        /// Gets or sets the SecurityProvider.
        /// </summary>
        private ISecurityProvider SecurityProvider { get; set; }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Once set, repeat Dispose calls do nothing, and OpenAsync throws ObjectDisposedException.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> then managed resources should be released as well.</param>
        private void Dispose(bool disposing)
        {
            // Only the timer and listener are released here. Open connections are closed by Close,
            // which calls this method last.
            if (!m_disposed)
            {
                if (disposing)
                {
                    // The cleanup timer is stopped first so that it does not fire against a
                    // listener that is being torn down.
                    if (m_cleanupThread != null)
                    {
                        m_cleanupThread.Dispose();
                        m_cleanupThread = null;
                    }

                    // Disposing the listener is the last step; any connection still in the set is
                    // not closed here.
                    if (Listener != null)
                    {
                        Listener.Dispose();
                        Listener = null;
                    }
                }

                // The flag is set even when disposing is false, so a later call with true will not
                // release anything.
                m_disposed = true;
            }
        }

        /// <summary>
        /// Public entry point. It disposes the timer and listener but does not send close messages
        /// to clients.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// Stored by Open. It supplies descriptions, validators, configuration limits and lifetimes
        /// to every handler.
        /// </summary>
        private TransportListenerSettings m_settings;
        /// <summary>
        /// A fresh GUID for each Open call, appended to every SecureChannelId reported by Message.
        /// </summary>
        private string m_listenerId;
        /// <summary>
        /// Created in Open, and it doubles as the lock object for every read and change of the set.
        /// Close and the event handlers therefore require Open to have run.
        /// </summary>
        private HashSet<Connection> m_connections;
        /// <summary>
        /// A single object shared by all connections, so sends of this listener are serialized
        /// across clients, not per client.
        /// </summary>
        private object m_lockForSendMessage = new object();

        #region Private Methods
        /// <summary>
        /// Occurs when a message is received.
        /// </summary>
        public event EventHandler<TransportMessageEventArgs> MessageReceived;

        /// <summary>
        /// Opens the listener, prepares it to start listening for requests and readies the Dispatcher.
        /// </summary>
        /// <param name="endpointUrl">The endpoint URL to listen on.</param>
        /// <param name="settings">The transport listener settings.</param>
        public void Open(Uri endpointUrl, TransportListenerSettings settings)
        {
            // These fields are assigned before the listener starts, because the event handlers
            // read them as soon as connections arrive.
            m_settings = settings;
            m_connections = new HashSet<Connection>();
            m_listenerId = Guid.NewGuid().ToString();
            // Kept so that Listener_ConnectionOpened can create a secure channel for each new
            // connection.
            SecurityProvider = settings.SecurityProvider;

            // do nothing that requires async operations on a synchronization thread.
            Task.Run(() => {
                // OpenAsync runs on a pool thread and the caller blocks until it finishes. A
                // failure surfaces as an AggregateException from Wait.
                return OpenAsync(endpointUrl, settings, CancellationToken.None);
            }).Wait();
        }
        
        /// <summary>
        /// Closes the specified connection.
        /// </summary>
        /// <param name="connection"></param>
        private void CloseConnection(Connection connection)
        {
            // send a close connection message.
            ArraySegment<byte> response = connection.SecureChannel.CreateErrorResponse(StatusCodes.BadConnectionClosed, null);
            // A BadConnectionClosed error is sent through Disconnect, which queues the disconnect
            // on a pool thread and returns at once.
            Disconnect(connection.Transport, response);
            
            // release resources.
            connection.SecureChannel.Dispose();
            // CloseConnection does not remove the connection from m_connections; callers that need
            // it removed do that themselves.
            connection.Transport.Dispose();
        }

        /// <summary>
        /// Closes every tracked connection, then releases the timer and listener.
        /// </summary>
        public void Close()
        {
            // A copy of the set is taken under the lock, so closing each connection runs without
            // holding the lock.
            List<Connection> connectionsToClose = null;
            lock (m_connections)
            {
                connectionsToClose = new List<Connection>(m_connections);
            }
            // Connections removed by other handlers during this loop are still closed from the
            // copy.
            for (int i = 0; i < connectionsToClose.Count; ++i)
            {
                CloseConnection(connectionsToClose[i]);
            }
            // Runs only after each connection has been sent its close message.
            Dispose();
        }

        /// <summary>
        /// Creates the protocol listener, starts listening, and then starts the cleanup timer.
        /// </summary>
        private async Task OpenAsync(Uri endpointUrl, TransportListenerSettings settings, CancellationToken ct)
        {
            if (m_disposed)
            {
                // Stops a listener that was already disposed from being reopened.
                throw new ObjectDisposedException("NewTransportListener");
            }

            // create protocol listener and start listening for connections.
            Listener = settings.ProtocolFactory.CreateListener(settings.ProtocolSettings);
            // The handlers are attached before ListenAsync is awaited, so connections arriving as
            // soon as listening starts still reach them.
            Listener.MessageReceived += Listener_MessageReceived;
            Listener.ConnectionOpened += Listener_ConnectionOpened;
            Listener.ConnectionClosed += Listener_ConnectionClosed;

            // start listening.
            await Listener.ListenAsync(ct).ConfigureAwait(false);

            // The timer is created only after ListenAsync completes, so it is never started if
            // listening fails. InactiveChannelLifetime is used as both its first delay and its
            // period.
            m_cleanupThread = new Timer(OnCleanupConnections, null, m_settings.Configuration.InactiveChannelLifetime, m_settings.Configuration.InactiveChannelLifetime);
        }

        /// <summary>
        /// Checks for inactive connections.
        /// </summary>
        /// <param name="state"></param>
        private void OnCleanupConnections(object state)
        {
            // Cleanup takes the set lock, so it never overlaps message handling, opening or
            // closing of connections.
            lock (m_connections)
            {
                List<Connection> expiredConnections = new List<Connection>();

                foreach (var connection in m_connections)
                {
                    // Idle connections get the full channel lifetime by default.
                    double lifetime = m_settings.Configuration.ChannelLifetime;

                    if (connection.ExpectingImmediateMessage)
                    {
                        // A connection that is expected to send its next frame soon gets the
                        // shorter inactive lifetime instead.
                        lifetime = m_settings.Configuration.InactiveChannelLifetime;
                    }
                    
                    // give a bit of extra leeway which accommodates client's wanting to renew just before the token is lost.
                    lifetime *= 1.10;

                    // For example, a ChannelLifetime of 60000 becomes 66000 after the extra 10%,
                    // so a connection last active 70 seconds ago is expired.
                    if (DateTime.UtcNow.AddMilliseconds(-lifetime) > connection.LastActivityTime)
                    {
                        // Expired connections are collected first, because removing from a HashSet
                        // while enumerating it throws.
                        expiredConnections.Add(connection);
                    }
                }

                foreach (var connection in expiredConnections)
                {
                    // The connection is removed before disposal, so Listener_MessageReceived and
                    // Listener_ConnectionClosed will ignore it afterwards.
                    m_connections.Remove(connection);

                    TraceBase.Info("Closing inactive connection '{0}' SCID={1}", connection.UniqueId, connection.SecureChannel.SecureChannelId);
                    // Unlike CloseConnection, no error response is sent to the client before the
                    // resources are released.
                    connection.SecureChannel.Dispose();
                    connection.Transport.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Called when a message from a client is received.
        /// </summary>
        private void Listener_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // The whole frame is handled under the set lock, including event handlers called
            // through ReportMessage.
            lock (m_connections)
            {
                // check if connection has been closed.
                var connection = e.Connection.UserData as Connection;

                // Frames are dropped for connections that were already removed by cleanup,
                // eviction or close. The same happens when UserData is missing or is not a
                // Connection, because the as-cast gives null.
                if (!m_connections.Contains(connection))
                {
                    return;
                }

                // Any received frame, even one that later fails, counts as activity for the idle
                // checks.
                connection.LastActivityTime = DateTime.UtcNow;

                // checks the message type.
                var buffer = e.Message.Body;
                // The body buffer is marked so it is not released automatically; on failure the
                // catch below returns it itself.
                e.Message.DoNotReleaseBuffer = true;

                // The first four bytes of the body are read as a uint and compared with the
                // constants below. A value matching none of them is ignored without any response.
                uint messageType = BitConverter.ToUInt32(buffer.Array, buffer.Offset);

                try
                {
                    switch (messageType)
                    {
                        // Hello = HELF
                        case 0x464C4548:
                            {
                                // The reply is sent under the shared send lock, so it cannot
                                // interleave with responses that other threads are sending.
                                lock (m_lockForSendMessage)
                                {
                                    var response = connection.SecureChannel.ProcessHello(buffer);

                                    // send a response.
                                    connection.Transport.SendMessage(new BufferCollection(response), e.Message);
                                    // The client is expected to follow up soon, so the cleanup
                                    // timer uses the shorter inactive lifetime.
                                    connection.ExpectingImmediateMessage = true;

                                    TraceBase.Info("Connection Hello received '{0}'", connection.UniqueId);
                                }
                                break;
                            }
                        // OpenSecureChannel = OPNF
                        case 0x464E504F:
                            {
                                // The whole OpenSecureChannel exchange holds the send lock, from
                                // processing through to sending the reply.
                                lock (m_lockForSendMessage)
                                {
                                    // This is set before processing, so it stays true even if
                                    // processing throws.
                                    connection.ExpectingImmediateMessage = true;

                                    // The response is built now but sent only after an endpoint
                                    // has been matched and the certificate accepted.
                                    var response = connection.SecureChannel.ProcessOpenSecureChannelRequest(buffer);

                                    TraceBase.Info("Connection OpenChannel received '{0}' SCID={1}", connection.UniqueId, connection.SecureChannel.SecureChannelId);
                                    
                                    // check security mode and find the list of matching endpoints.
                                    foreach (var description in m_settings.Descriptions)
                                    {
                                        // A description is skipped unless its mode, its policy
                                        // and, when both certificates exist, its server
                                        // certificate thumbprint all match the channel.
                                        if (description.SecurityMode != connection.SecureChannel.SecurityMode)
                                        {
                                            continue;
                                        }

                                        if (description.SecurityPolicyUri != connection.SecureChannel.SecurityProfileUri)
                                        {
                                            continue;
                                        }

                                        // The thumbprint comparison is skipped when either
                                        // certificate is null, so mode and policy alone then
                                        // decide the match.
                                        if (description.ServerCertificate != null && connection.SecureChannel.LocalCertificate != null)
                                        {
                                            Certificate localCertificate = new Certificate(description.ServerCertificate, true);

                                            if (localCertificate.Thumbprint != connection.SecureChannel.LocalCertificate.Thumbprint)
                                            {
                                                continue;
                                            }
                                        }

                                        // The endpoint is recorded before validation. If
                                        // validation throws, the value stays set, but the
                                        // exception disconnects the client.
                                        connection.Endpoint = description;

                                        // verify certificate.
                                        var clientCertificate = connection.SecureChannel.RemoteCertificate;

                                        // Client certificates are not validated when there is no
                                        // certificate or the description's mode is None.
                                        if (clientCertificate != null && description.SecurityMode != MessageSecurityMode.None)
                                        {
                                            EndpointConfiguration endpointConfiguration = description.UserData as EndpointConfiguration;

                                            try
                                            {                                            
                                                // An endpoint-specific validator takes precedence,
                                                // and the listener-wide validator is the fallback.
                                                if (endpointConfiguration != null && endpointConfiguration.CertificateValidator != null)
                                                {
                                                    endpointConfiguration.CertificateValidator.Validate(clientCertificate, clientCertificate.Issuers);
                                                }
                                                else
                                                {
                                                    m_settings.CertificateValidator.Validate(clientCertificate, clientCertificate.Issuers);
                                                }
                                            }
                                            catch (StatusException ex)
                                            {
                                                TraceBase.Error("Certificate error {0} for {1}", ex.StatusCode, clientCertificate.SubjectName);

                                                // These five certificate errors are reported to the
                                                // client as BadSecurityChecksFailed. Other status
                                                // codes are rethrown unchanged, and non-status
                                                // exceptions are not caught here at all.
                                                switch (ex.StatusCode.Code)
                                                {
                                                    case StatusCodes.BadCertificateInvalid:
                                                    case StatusCodes.BadCertificateUntrusted:
                                                    case StatusCodes.BadCertificateRevoked:
                                                    case StatusCodes.BadCertificateIssuerRevoked:
                                                    case StatusCodes.BadCertificateChainIncomplete:
                                                    {
                                                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, ex.Message);
                                                    }

                                                    default:
                                                    {
                                                        throw;
                                                    }
                                                }
                                            }
                                        }

                                        // The first matching description wins, and later
                                        // descriptions are not examined.
                                        break;
                                    }

                                    // verify that an appropriate endpoint was found.
                                    if (connection.Endpoint == null && connection.SecureChannel.SecurityMode != MessageSecurityMode.None)
                                    {
                                        // Without a matching endpoint, only a channel whose mode
                                        // is None may proceed. Any other mode throws, and the
                                        // catch sends the error and disconnects.
                                        throw new StatusException(StatusCodes.BadSecurityPolicyRejected);
                                    }
                                    
                                    // send a response.
                                    connection.Transport.SendMessage(new BufferCollection(response), e.Message);
                                    // Set only after the reply has been sent, which exempts this
                                    // connection from over-limit eviction.
                                    connection.Opened = true;
                                    TraceBase.Info("CHANNEL ACCEPTED {1} {2} {3} {0}", connection.SecureChannel.EndpointUrl, 
                                        connection.SecureChannel.RemoteCertificate != null ? connection.SecureChannel.RemoteCertificate.SubjectName : "", 
                                        SecurityProfiles.GetDisplayName(connection.SecureChannel.SecurityProfileUri),
                                        connection.SecureChannel.SecurityMode);
                                }
                                break;
                            }

                        // CloseSecureChannel = CLOF
                        case 0x464F4C43:
                            {
                                // This runs without the send lock, and the connection stays in the
                                // set here.
                                connection.SecureChannel.ProcessCloseRequest(buffer);
                                TraceBase.Info("Connection CloseChannel received '{0}' SCID={1}", connection.UniqueId, connection.SecureChannel.SecureChannelId);


                                // No message is passed, so the default empty segment goes to
                                // DisconnectAsync.
                                Disconnect(connection.Transport);

                                break;
                            }

                        // Message chunks = MSGA, MSGC, MSGF
                        case 0x4147534D:
                        case 0x4347534D:
                        case 0x4647534D:
                            {
                                // Each chunk is handed to the channel, and the request is reported
                                // only when the result carries one.
                                var data = connection.SecureChannel.ProcessRequest(buffer);

                                if (data.Request != null)
                                {
                                    // This is updated only when a request is produced. It is true
                                    // only for the 0x4347534D type.
                                    connection.ExpectingImmediateMessage = (messageType == 0x4347534D);
                                    // The request is dispatched while the set lock is still held,
                                    // so a slow handler delays every other connection.
                                    ReportMessage(connection, data);
                                }

                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    // The body buffer, kept earlier with DoNotReleaseBuffer, is returned to the
                    // pool here.
                    e.Connection.BufferManager.ReturnBuffer(buffer.Array, "Listener_MessageReceived");

                    // A StatusException keeps its own code and message; any other exception is
                    // reported as BadTcpInternalError with the exception's message.
                    var stex = ex as StatusException;
                    ArraySegment<byte> error = stex != null
                        ? connection.SecureChannel.CreateErrorResponse(stex.StatusCode.Code, stex.Message)
                        : connection.SecureChannel.CreateErrorResponse(StatusCodes.BadTcpInternalError, ex.Message);

                    // The error is sent and the disconnect is queued; the connection itself is
                    // left in the set.
                    Disconnect(connection.Transport, error);

                    // Only this exact code and message pair is logged as a warning, when warnings
                    // are enabled. Every other failure is logged as an error.
                    if (stex != null && stex.StatusCode.Code == StatusCodes.BadRequestTypeInvalid && stex.Message == "Cannot renew a token before the channel is opened.")
                    {
                        if (TraceBase.IncludeWarning)
                        {
                            TraceBase.Warning("Error processing incoming message. SecureChannelId={0}, Cannot renew a token before the channel is opened. Might be allowed and correct behavior in reconnect scenarios.", connection.SecureChannel.SecureChannelId);
                        }
                    }
                    else
                    {
                        TraceBase.Error(ex, "Error processing incoming message. SecureChannelId={0}", connection.SecureChannel.SecureChannelId);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the request on to the handlers of the MessageReceived event.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="data">The data.</param>
        private void ReportMessage(Connection connection, ProcessRequestData data)
        {
            // The message gets the shared send lock, so its later response is serialized with all
            // other sends.
            var message = new Message(Listener.TransportProfileUri, m_listenerId, connection, data.RequestId, data.Request, m_lockForSendMessage);

            try
            {
                var handler = MessageReceived;

                // With no subscriber, the request is answered with a BadServiceUnsupported fault
                // through the catch below.
                if (handler == null)
                {
                    throw new StatusException(StatusCodes.BadServiceUnsupported);
                }

                // A handler may call ProcessingComplete later on another thread; only exceptions
                // thrown synchronously are caught here.
                handler(this, new TransportMessageEventArgs(message));
            }
            catch (Exception e)
            {
                // A handler exception becomes a ServiceFault sent to the client. If sending that
                // fault throws, the exception reaches the caller's catch, which disconnects the
                // client.
                ServiceFault fault = CreateFault(message.Request, e);
                message.ProcessingComplete(fault);
            }
        }

        /// <summary>
        /// Creates the response for a fault.
        /// </summary>
        private ServiceFault CreateFault(IServiceRequest request, Exception exception)
        {
            // This default mask is used when there is no request or no request header.
            DiagnosticsMasks diagnosticsMask = DiagnosticsMasks.ServiceNoInnerStatus;

            ServiceFault fault = new ServiceFault();

            // get header from request if available.
            if (request != null)
            {
                // The timestamp is set only when a request exists.
                fault.ResponseHeader.Timestamp = DateTime.UtcNow;

                if (request.RequestHeader != null)
                {
                    fault.ResponseHeader.RequestHandle = request.RequestHeader.RequestHandle;
                    // The client's ReturnDiagnostics value replaces the default mask.
                    diagnosticsMask = (DiagnosticsMasks)request.RequestHeader.ReturnDiagnostics;
                }
            }

            StatusCode statusCode = 0;

            var status = exception as StatusException;

            if (status != null)
            {
                // Status exceptions are traced only when interface-call tracing is on.
                statusCode = new StatusCode(status);

                if (TraceBase.IncludeInterfaceCall)
                {
                    TraceBase.InterfaceCall("Service Fault Occured. Reason={0}", statusCode);
                }
            }
            else
            {
                // Any other exception is converted to a status code and always logged as an error.
                statusCode = new StatusCode(exception);
                TraceBase.Error(exception, "SERVER - Unexpected Service Fault: {0}", exception.Message);
            }
            
            fault.ResponseHeader.ServiceResult = statusCode;

            StringTable stringTable = new StringTable();

            // The diagnostics are built from the status code, the chosen mask and a new string
            // table.
            fault.ResponseHeader.ServiceDiagnostics = new DiagnosticInfo(
                statusCode,
                diagnosticsMask,
                true,
                stringTable);

            // This collection is built from the same table after DiagnosticInfo was constructed
            // with it, so anything that constructor adds to the table goes into the header.
            fault.ResponseHeader.StringTable = new StringCollection(stringTable);

            return fault;
        }
        
        /// <summary>
        /// Disconnects the connection after flushing all pending operations.
        /// </summary>
        private void Disconnect(IProtocolConnection connection, ArraySegment<byte> message = default(ArraySegment<byte>))
        {
            // do the disconnect in background so that the receive thread is free to continue.
            Task.Run(() => { connection.DisconnectAsync(message, CancellationToken.None); });
        }
        
        /// <summary>
        /// Called when a new connection is detected.
        /// </summary>
        private void Listener_ConnectionOpened(object sender, ConnectionStateChangeEventArgs e)
        {
            // Any failure is only logged. If it happens before the Connection is added, the
            // transport gets no UserData and its frames are ignored.
            try
            {
                lock (m_connections)
                {
                    var profileUris = new List<string>();
                    var modes = new List<MessageSecurityMode>();

                    // The distinct security modes and policy URIs of all descriptions become the
                    // channel's allowed lists. For example, two descriptions with the same policy
                    // but different modes give one URI and two modes.
                    foreach (var description in m_settings.Descriptions)
                    {
                        if (!modes.Contains(description.SecurityMode))
                        {
                            modes.Add(description.SecurityMode);
                        }

                        if (!profileUris.Contains(description.SecurityPolicyUri))
                        {
                            profileUris.Add(description.SecurityPolicyUri);
                        }
                    }

                    // Buffer sizes, chunk count and lifetimes come from the listener
                    // configuration, and buffers come from the connection's own manager.
                    var settings = new SecureChannelSettings()
                    {
                        // the buffer manager associated with the connection.
                        BufferManager = e.Connection.BufferManager,

                        // the local certificate (if any).
                        LocalCertificates = m_settings.ServerCertificates,

                        DisableIncludeChains = m_settings.DisableIncludeChains,

                        // the buffer sizes negotiated with the client.
                        MaxBufferSize = (uint)m_settings.Configuration.MaxBufferSize,
                        MaxMessageSize = (uint)m_settings.Configuration.MaxMessageSize,
                        MaxChunkCount = (uint)m_settings.Configuration.MaxChunkCount,
       
                        // the lifetimes
                        MinTokenLifetime = (uint)m_settings.Configuration.SecurityTokenLifetime,
                        MaxTokenLifetime = 86400000,
                        SecureChannelLifetime = (uint)m_settings.Configuration.ChannelLifetime,

                        // the supported security profiles.
                        AllowedSecurityProfileUris = profileUris,
                        AllowedSecurityModes = modes,
                        
                        // the default context to use when reading/writing messages.
                        MessageContext = new MessageContext(m_settings.Configuration) 
                        { 
                            Factory = m_settings.Factory,
                            NamespaceUris = m_settings.NamespaceUris
                        }
                    };

                    // Each transport connection gets its own secure channel, and it starts out not
                    // opened.
                    var connection = new Connection()
                    {
                        // Sets Open Connection State
                        Transport = e.Connection,
                        SecureChannel = SecurityProvider.CreateSecureChannel(settings),
                        Opened = false,
                        LastActivityTime = DateTime.UtcNow,
                        UniqueId = Guid.NewGuid().ToString()
                    };

                    // UserData links the transport back to this Connection for the message and
                    // close handlers.
                    e.Connection.UserData = connection;
                    m_connections.Add(connection);

                    TraceBase.Info("Opening connection '{0}'", connection.UniqueId);

                    // don't allow unbounded number of connection.
                    if (m_connections.Count > m_settings.Configuration.MaxChannelCount)
                    {
                        Connection connectionToClose = connection;

                        // Example: with MaxChannelCount 2, two opened connections and this new
                        // one, no other candidate qualifies, so the new connection is closed.
                        foreach (var existingConnection in m_connections)
                        {
                            if (existingConnection.Opened)
                            {
                                continue;
                            }

                            if (existingConnection.LastActivityTime < connectionToClose.LastActivityTime)
                            {
                                connectionToClose = existingConnection;
                            }
                        }

                        // close the connection if required.
                        m_connections.Remove(connectionToClose);
                        try
                        {
                            TraceBase.Info("Closing unused connection '{0}'", connectionToClose.UniqueId);

                            // A close message is sent, and the channel and transport are disposed.
                            CloseConnection(connectionToClose);
                        }
                        catch (Exception ex)
                        {
                            // A failure here is logged, and the connection stays removed.
                            TraceBase.Warning(ex, "Unexpected error closing unused connection. '{0}'", connectionToClose.UniqueId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceBase.Warning(ex, "Unexpected error accepting a new connetion.");
            }
        }

        /// <summary>
        /// Called when a connection is closed.
        /// </summary>
        private void Listener_ConnectionClosed(object sender, ConnectionStateChangeEventArgs e)
        {
            try
            {
                // A UserData value that is not a Connection makes the cast throw, which is then
                // logged. A null value passes the cast but matches nothing in the set.
                Connection connection = (Connection)e.Connection.UserData;

                lock (m_connections)
                {
                    // Connections that were already removed by cleanup or eviction are skipped, so
                    // they are not disposed a second time here.
                    if (m_connections.Contains(connection))
                    {
                        m_connections.Remove(connection);

                        TraceBase.Info("Closing connection '{0}' SCID={1}", connection.UniqueId, connection.SecureChannel.SecureChannelId);
                        connection.SecureChannel.Dispose();
                        connection.Transport.Dispose();
                    }
                }
            }
            catch (Exception ex )
            {
                TraceBase.Warning(ex, "Unexpected error closing connetion.");
            }
        }
        #endregion

        /// <summary>
        /// Created only by OpenAsync and disposed by Dispose. Its callback is OnCleanupConnections.
        /// </summary>
        private Timer m_cleanupThread;
    }
}
