using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Provides a transport channel that uses the null protocol.
    /// </summary>
    public class DefaultTransportChannel : ITransportChannel
    {
        #region Public Properties
        /// <summary>
        /// Gets the security mode of the endpoint.
        /// </summary>
        public MessageSecurityMode SecurityMode
        {
            get { return m_settings.Description.SecurityMode; }
        }

        /// <summary>
        /// Gets the security profile URI of the endpoint.
        /// </summary>
        public string SecurityProfileUri
        {
            get { return m_settings.Description.SecurityPolicyUri; }
        }

        /// <summary>
        /// Gets or sets the server certificate.
        /// </summary>
        public ICertificate ServerCertificate { get; set; }

        /// <summary>
        /// Gets the security provider.
        /// </summary>
        public ISecurityProvider SecurityProvider
        {
            get { return m_settings.SecurityProvider; }
        }

        /// <summary>
        /// Gets or sets the protocol listener.
        /// </summary>
        public IProtocolListener Listener { get; set; }

        /// <summary>
        /// Gets or sets the secure channel.
        /// </summary>
        public ISecureChannel SecureChannel { get; set; }

        /// <summary>
        /// Gets or sets the protocol connection.
        /// </summary>
        public IProtocolConnection Connection { get; set; }

        /// <summary>
        /// Gets the endpoint description.
        /// </summary>
        public EndpointDescription EndpointDescription
        {
            get { return m_settings.Description; }
        }

        /// <summary>
        /// Gets the endpoint configuration.
        /// </summary>
        public EndpointConfiguration EndpointConfiguration
        {
            get { return m_settings.Configuration; }
        }

        /// <summary>
        /// Gets or sets the default operation timeout.
        /// </summary>
        public int DefaultOperationTimeout { get; set; }

        /// <summary>
        /// Gets or sets the message context.
        /// </summary>
        public MessageContext MessageContext { get; set; }
        #endregion

        /// <summary>
        /// Releases all resources used by the object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // m_connected is closed first; callers that still wait on it after this point
                    // get an exception from WaitOne.
                    if (m_connected != null)
                    {
                        m_connected.Close();
                        m_connected = null;
                    }

                    if (m_renewTimer != null)
                    {
                        m_renewTimer.Dispose();
                        m_renewTimer = null;
                    }

                    if (Connection != null)
                    {
                        Connection.Dispose();
                        Connection = null;
                    }

                    if (SecureChannel != null)
                    {
                        SecureChannel.Dispose();
                        SecureChannel = null;
                    }

                    if (Listener != null)
                    {
                        Listener.Dispose();
                        Listener = null;
                    }
                }

                m_disposed = true;
            }
        }

        /// <summary>
        /// Releases all resources used by the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Initializes the channel.
        /// </summary>
        /// <param name="url">The URL for the endpoint to connect to.</param>
        /// <param name="settings">The settings used to initialize the channel.</param>
        public void Initialize(Uri url, TransportChannelSettings settings)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            m_url = url;
            m_settings = settings;

            // A non-positive configured timeout leaves DefaultOperationTimeout unchanged.
            if (m_settings.Configuration.OperationTimeout > 0)
            {
                DefaultOperationTimeout = m_settings.Configuration.OperationTimeout;
            }

            MessageContext = new MessageContext(m_settings.Configuration) {
                NamespaceUris = m_settings.NamespaceUris,
                Factory = m_settings.Factory };

            // load server certificate.
            byte[] certificate = m_settings.Description.ServerCertificate;

            // A null or empty certificate leaves ServerCertificate unset, which is what
            // CreateHello then receives.
            if (certificate != null && certificate.Length > 0)
            {
                ServerCertificate = new Certificate(certificate, true);
            }
        }

        /// <summary>
        /// Closes the channel and releases all resources.
        /// </summary>
        public void Close()
        {
            if (m_renewTimer != null)
            {
                m_renewTimer.Dispose();
                m_renewTimer = null;
            }

            // The close request is sent without waiting and the handler is detached before
            // Dispose, so no further messages reach this channel.
            if (Connection != null)
            {
                ArraySegment<byte> request = SecureChannel.CreateCloseRequest();
                Connection.DisconnectAsync(request, System.Threading.CancellationToken.None);
                Connection.MessageReceived -= Connection_MessageReceived;
                Connection = null;
            }

            Dispose();
        }

        /// <summary>
        /// Sends the message and waits for the response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        public IServiceResponse SendRequest(IServiceRequest request)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("DefaultTransportChannel");
            }

            IAsyncResult result = BeginSendRequest(request, null, null);
            return EndSendRequest(result);
        }

        /// <summary>
        /// Begins an asynchronous operation to send a request to the channel endpoint.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <returns>The result object used to track the operation.</returns>
        public IAsyncResult BeginSendRequest(IServiceRequest request, AsyncCallback callback, object callbackData)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("DefaultTransportChannel");
            }

            return SendRequestAsync(request).AsApm(callback, callbackData);
        }

        /// <summary>
        /// Completes an asynchronous operation to sent a request to the channel endpoint.
        /// </summary>
        /// <param name="result">A result object returned by a previous call to SendRequest.</param>
        /// <returns>The response.</returns>
        public IServiceResponse EndSendRequest(IAsyncResult result)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("DefaultTransportChannel");
            }

            return ((Task<IServiceResponse>)result).Result;
        }

        /// <summary>
        /// Ensures the channel is ready to send requests.
        /// </summary>
        /// <param name="timeout">The time the operation has to complete.</param>
        /// <returns>
        /// True if the caller has to open the channel.
        /// False if the connection has been opened or is in the process of being opened.
        /// </returns>
        /// <exception cref="TimeoutException">Thrown if the operation times out.</exception>
        /// <exception cref="StatusException">Thrown for any other internal error.</exception>
        bool CheckForConnection(int timeout)
        {
            bool openChannel = true;

            // check if the channel is fully open.
            lock (m_lock)
            {
                // wait only if no connection exists yet.
                openChannel = (Connection == null);

                // check if an open operation has been started.
                if (m_connected == null)
                {
                    m_connected = new System.Threading.ManualResetEvent(false);
                    return true;
                }
            }

            // wait for notification that another thread has successfully opened the channel.
            if (openChannel)
            {
                if (!m_connected.WaitOne(timeout))
                {
                    throw new TimeoutException();
                }

                lock (m_lock)
                {
                    if (m_openException != null)
                    {
                        throw new StatusException(m_openException, StatusCodes.BadUnexpectedError);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Opens the channel.
        /// </summary>
        /// <param name="state">The open operation state.</param>
        /// <returns>A task used to await completion of the open operation.</returns>
        private async Task OpenChannelAsync(RequestTaskState state)
        {
            try
            {
                state.IsOpenOperation = true;

                // create listener.
                state.Listener = m_settings.ProtocolFactory.CreateListener(m_settings.ProtocolSettings);

                if (state.Listener != null)
                {
                    // The listener is only started when it is still in the Created state.
                    if (state.Listener.State == CommunicationState.Created)
                    {
                        await state.Listener.ListenAsync(
                            state.CancellationToken != null ? state.CancellationToken.Token : System.Threading.CancellationToken.None
                            ).ConfigureAwait(false);
                    }
                }

                // create connection.
                state.Connection = await state.Listener.ConnectAsync(
                    m_url,
                    state.CancellationToken != null ? state.CancellationToken.Token : System.Threading.CancellationToken.None
                    ).ConfigureAwait(false);

                // attach event handler to receive messages from the server.
                state.Connection.MessageReceived += Connection_MessageReceived;

                // create the secure channel.
                var settings = new SecureChannelSettings
                {
                    MessageContext = MessageContext,
                    AllowedSecurityProfileUris = new string[] { EndpointDescription.SecurityPolicyUri },
                    BufferManager = state.Connection.BufferManager,
                    DisableIncludeChains = m_settings.DisableIncludeChains,
                    LocalCertificates = m_settings.ClientCertificates,
                    MaxBufferSize = (uint)EndpointConfiguration.MaxBufferSize,
                    MaxMessageSize = (uint)EndpointConfiguration.MaxMessageSize,
                    MaxChunkCount = (uint)EndpointConfiguration.MaxChunkCount,
                    MaxTokenLifetime = (uint)EndpointConfiguration.SecurityTokenLifetime,
                    MinTokenLifetime = (uint)EndpointConfiguration.SecurityTokenLifetime,
                    SecureChannelLifetime = (uint)EndpointConfiguration.ChannelLifetime
                };

                state.SecureChannel = SecurityProvider.CreateSecureChannel(settings);
                state.RequestType = RequestType.HelloAcknowledge;

                // From here on incoming messages are routed to this state by
                // Connection_MessageReceived, so it is set before the hello goes out.
                m_openTaskState = state;

                // open the communication channel.
                ArraySegment<byte> request = state.SecureChannel.CreateHello(m_url.ToString(), SecurityMode, SecurityProfileUri, ServerCertificate);
                state.Connection.SendMessage(request, null);
            }
            catch (Exception e)
            {
                m_openTaskState = null;
                m_openException = e;
                m_connected.Set();
                throw;
            }

            // wait for the response.
            await state.TaskSource.Task.ConfigureAwait(false);

            state.IsOpenOperation = false;
            state.RequestType = RequestType.RequestResponse;
            state.RecreateTask();
        }

        /// <summary>
        /// Sends a request over the active channel.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The task used to receive the response.</returns>
        public async Task<IServiceResponse> SendRequestAsync(IServiceRequest request)
        {
            int timeout = DefaultOperationTimeout;

            if (request.RequestHeader.TimeoutHint > 0 &&
                request.RequestHeader.TimeoutHint < Int32.MaxValue)
            {
                timeout = (int)request.RequestHeader.TimeoutHint;
            }

            // create the state object used for the requess.
            var state = new RequestTaskState()
            {
                RequestType = RequestType.RequestResponse,
                Request = request,
                RequestId = 0
            };

            state.CreateTask(timeout);

            // open channel if required.
            if (CheckForConnection(timeout))
            {
                await OpenChannelAsync(state).ConfigureAwait(false);
            }

            try
            {
                // Creating the request and sending it share one lock with token renewal, so
                // request ids and chunks leave the connection in the order the secure channel
                // produced them.
                lock (m_lockForSendMessage)
                {
                    // generate request.
                    uint requestId;
                    var data = SecureChannel.CreateRequest(request, out requestId);

                    // save request in request table.
                    lock (m_requests)
                    {
                        state.RequestId = requestId;
                        m_requests[state.RequestId] = state;
                    }

                    // send request over channel.
                    Connection.SendMessage(data, null);
                }

                // wait for response.
                await state.TaskSource.Task.ConfigureAwait(false);
            }
            finally
            {
                // remove request from the queue.
                lock (m_requests)
                {
                    m_requests.Remove(state.RequestId);

                    if (state.CancellationToken != null)
                    {
                        state.CancellationToken.Dispose();
                    }
                }
            }

            return state.Response;
        }

        /// <summary>
        /// Handles a message received from the connection.
        /// </summary>
        /// <param name="sender">The connection that received the message.</param>
        /// <param name="e">The event argument containing the received message.</param>
        void Connection_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (m_disposed)
            {
                return;
            }

            // check if a request sequence has been started.
            if (m_openTaskState != null)
            {
                RequestTaskState state = m_openTaskState;

                try
                {
                    switch (state.RequestType)
                    {
                        // process acknowledge response.
                        case RequestType.HelloAcknowledge:
                        {
                            state.SecureChannel.ProcessAcknowledge(e.Message.Body);
                            // After the acknowledge the handshake moves on to the open secure
                            // channel request; the next message is expected to be its response.
                            state.RequestType = RequestType.OpenSecureChannel;

                            // send the open channel request.
                            ArraySegment<byte> request = state.SecureChannel.CreateOpenSecureChannelRequest(SecurityTokenRequestType.Issue);
                            state.Connection.SendMessage(request, null);
                            return;
                        }

                        // process open secure channel response.
                        case RequestType.OpenSecureChannel:
                        {
                            ProcessOpenSecureChannelResponse(e, state);
                            return;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // notify open operation of error.
                    state.TaskSource.TrySetException(exception);
                    m_openTaskState = null;
                    m_openException = exception;
                    m_connected.Set();
                }

                return;
            }

            ArraySegment<byte> header = e.Message.Body;

            // A body starting with "OPN" is an open secure channel response; after the first open
            // this only happens for a token renewal, which is routed to the renew branch of
            // ProcessOpenSecureChannelResponse.
            if (header.Array[header.Offset] == (byte)'O' &&
                header.Array[header.Offset + 1] == (byte)'P' &&
                header.Array[header.Offset + 2] == (byte)'N')
            {
                ProcessOpenSecureChannelResponse(e, null);
                return;
            }

            // process the response.
            ProcessResponseData responseData = SecureChannel.ProcessResponse(e.Message.Body);

            // keep the original buffer around in the case of a response that requires more parsing.
            if (responseData.Response == null && !responseData.Aborted)
            {
                e.Message.DoNotReleaseBuffer = true;
                return;
            }

            RequestTaskState requestState = null;

            // lookup request in queue.
            lock (m_requests)
            {
                // A response whose request id is unknown, for example after the caller timed out
                // and removed its entry, is dropped.
                if (!m_requests.TryGetValue(responseData.RequestId, out requestState))
                {
                    return;
                }
            }

            // signal user thread that response has been received.
            if (responseData.Aborted)
            {
                // An aborted message fails only the matching request; the channel stays usable.
                requestState.TaskSource.TrySetException(new StatusException(0x807B0000u, "Message was aborted."));
                return;
            }

            // the response and signal the request task.
            requestState.Response = responseData.Response;
            requestState.TaskSource.TrySetResult(requestState);
        }

        /// <summary>
        /// Process open secure response response.
        /// </summary>
        void ProcessOpenSecureChannelResponse(MessageReceivedEventArgs e, RequestTaskState state)
        {
            // renew secure channel.
            if (m_renewInProgress)
            {
                SecureChannel.ProcessOpenSecureChannelResponse(e.Message.Body);

                TraceBase<TraceStackModuleInfo>.Info(
                    "CHANNEL RENEWED {1} {2} {3} {0}",
                    SecureChannel.EndpointUrl,
                    (SecureChannel.RemoteCertificate != null) ? SecureChannel.RemoteCertificate.SubjectName : "",
                    SecurityProfiles.GetDisplayName(SecureChannel.SecurityProfileUri),
                    SecureChannel.SecurityMode
                    );

                m_renewInProgress = false;
                return;
            }    
       
            // process in sync manner if this is the the first open response.
            state.SecureChannel.ProcessOpenSecureChannelResponse(e.Message.Body);

            lock (m_lock)
            {
                // save all the component objects.
                Listener = state.Listener;
                Connection = state.Connection;
                SecureChannel = state.SecureChannel;
            }

            // signal user thread that channel is open.
            m_openTaskState = null;
            m_openException = null;
            m_connected.Set();

            TraceBase<TraceStackModuleInfo>.Info(
                  "CHANNEL OPENED {1} {2} {3} {0}",
                  state.SecureChannel.EndpointUrl,
                  (state.SecureChannel.RemoteCertificate != null) ? state.SecureChannel.RemoteCertificate.SubjectName : "",
                  SecurityProfiles.GetDisplayName(state.SecureChannel.SecurityProfileUri),
                  state.SecureChannel.SecurityMode
                  );

            state.TaskSource.TrySetResult(state);

            // create a timer object to decide when to renew tokens.
            if (m_renewTimer != null)
            {
                m_renewTimer.Dispose();
                m_renewTimer = null;
            }

            // The token is renewed at three quarters of its lifetime; with a lifetime of 3600000
            // ms the first renewal fires after 2700000 ms.
            if (SecureChannel != null)
            {
                // The timer is one-shot (period Infinite); each renewal schedules the next one
                // itself.
                m_renewTimer = new System.Threading.Timer(
                    OnRenewSecureChannel,
                    null,
                    (int)(SecureChannel.TokenLifetime * 0.75),
                    System.Threading.Timeout.Infinite);
            }
        }

        /// <summary>
        /// Renews the security token of the secure channel.
        /// </summary>
        private void OnRenewSecureChannel(object state)
        {
            if (m_disposed)
            {
                return;
            }

            // The fired timer is disposed before a new one is created, so only one renewal timer
            // exists at a time.
            if (m_renewTimer != null)
            {
                m_renewTimer.Dispose();
                m_renewTimer = null;
            }

            // renew token.
            if (!m_renewInProgress)
            {
                try
                {
                    // Renewal shares the send lock with SendRequestAsync so its message cannot
                    // interleave with a request being written.
                    lock (m_lockForSendMessage)
                    {
                        m_renewInProgress = true;
                        ArraySegment<byte> request = SecureChannel.CreateOpenSecureChannelRequest(SecurityTokenRequestType.Renew);
                        Connection.SendMessage(request, null);
                    }
                }
                catch (Exception e)
                {
                    TraceBase<TraceStackModuleInfo>.Warning(e, "CHANNEL RENEW FAILED.");
                    // Clearing the flag lets the next timer tick try again.
                    m_renewInProgress = false;
                }
            }

            m_renewTimer = new System.Threading.Timer(
                OnRenewSecureChannel,
                null,
                (int)(SecureChannel.TokenLifetime * 0.75),
                System.Threading.Timeout.Infinite);
        }
        #region	private	Members
        private bool m_disposed;
        private Uri m_url;
        private TransportChannelSettings m_settings;
        private object m_lock = new object();
        private object m_lockForSendMessage = new object();
        private System.Threading.ManualResetEvent m_connected;
        private Exception m_openException;
        private Dictionary<uint, RequestTaskState> m_requests = new Dictionary<uint, RequestTaskState>();
        private System.Threading.Timer m_renewTimer;
        private bool m_renewInProgress;
        private RequestTaskState m_openTaskState;

        /// <summary>
        /// The request type used in the request pipeline.
        /// </summary>
        private enum RequestType
        {
            HelloAcknowledge,
            OpenSecureChannel,
            RequestResponse
        }

        /// <summary>
        /// Tracks the state of a request.
        /// </summary>
        private class RequestTaskState
        {
            public bool IsOpenOperation;
            public IProtocolListener Listener;
            public ISecureChannel SecureChannel;
            public IProtocolConnection Connection;
            public System.Threading.CancellationTokenSource CancellationToken;
            public System.Threading.Tasks.TaskCompletionSource<RequestTaskState> TaskSource;
            public IDisposable TokenLink;
            public RequestType RequestType;
            public uint RequestId;
            public IServiceRequest Request;
            public IServiceResponse Response;

            /// <summary>
            /// Creates a new task.
            /// </summary>
            /// <param name="timeout">The maximum time the task can live.</param>
            public void CreateTask(int timeout)
            {
                TaskSource = new System.Threading.Tasks.TaskCompletionSource<RequestTaskState>();

                // Zero, negative or Int32.MaxValue mean no timeout: no cancellation source is
                // created and the task only ends on a response or error.
                if (timeout > 0 && timeout < Int32.MaxValue)
                {
                    CancellationToken = new System.Threading.CancellationTokenSource(timeout);
                    // When the timeout elapses the completion source is cancelled, which makes the
                    // awaiting request throw a TaskCanceledException.
                    TokenLink = CancellationToken.Token.Register(() => { TaskSource.TrySetCanceled(); }, false);
                }
            }

            /// <summary>
            /// Recreates a task created earlier.
            /// </summary>
            public void RecreateTask()
            {
                TaskSource = new System.Threading.Tasks.TaskCompletionSource<RequestTaskState>();

                // The old registration points at the previous completion source, so it is removed
                // and the same token is registered again for the new one.
                if (TokenLink != null)
                {
                    TokenLink.Dispose();
                    TokenLink = null;
                }

                if (CancellationToken != null)
                {
                    TokenLink = CancellationToken.Token.Register(() => { TaskSource.TrySetCanceled(); }, false);
                }
            }
        }
        #endregion		
    }
}
