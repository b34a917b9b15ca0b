using System;
using System.Linq;
using System.Text;
using NormeTra.UaBase;

namespace NormeTra.UaBase
{
	/// <summary>
	/// Represents a secure channel connection to a UA server.
	/// </summary>
	public class DefaultSecureChannel : ISecureChannel, IDisposable
	{
		#region Private Fields
		
		// the minimum size of a message.
		const int MinMessageSize = 8192;
		
		// the size of the security header for symmetric messages.
		const int SymmetricHeaderSize = 24;
		const int UnencryptedSymmetricHeaderSize = 16;

		// the UA TCP protocol version.
		const uint ProtocolVersion = 0;

		private bool m_disposed;
		private long m_localSequenceNumber;
		private long m_localRequestId;
		private object m_lock = new object();
		private BufferCollection m_cache = new BufferCollection();

		private ISecurityProvider m_securityProvider;
		private SecureChannelSettings m_settings;
		private ICryptoProvider m_cryptoProvider;
		private uint m_maxOutgoingBufferSize;
		private uint m_maxIncomingBufferSize;
		private uint m_maxOutgoingMessageSize;
		private uint m_maxOutgoingChunkCount;
		private uint m_maxIncomingChunkCount;
		private uint m_secureChannelLifetime;
		private Uri m_endpointUrl;
		private MessageSecurityMode m_securityMode;
		private string m_securityProfileUri;
		private bool m_serverSide;
		private bool m_discoveryOnly;
		private bool m_helloAcknowledgeComplete;
		private bool m_firstTokenIssued;
		private ICertificate m_remoteCertificate;
		private ICertificate m_localCertificate;
		private uint m_secureChannelId;
		private uint m_remoteSequenceNumber;
		private uint m_currentTokenId;
		private uint m_tokenLifetime;
		private KeySet m_currentClientKeySet;
		private KeySet m_previousClientKeySet;
		private KeySet m_currentServerKeySet;
		private KeySet m_previousServerKeySet;
		private bool m_isCurrentKeySetActive;
		private DateTime m_tokenCreationTime;
		private uint m_defaultTokenLifetime;
		private uint m_previousTokenId;
		private uint m_remoteRequestId;
		private bool m_securityDisabled;
		private byte[] m_clientNonce;
		private byte[] m_serverNonce;
		private object m_userData;

		// the source of the ids assigned to new secure channels.
		private static long SecureChannelIds = DateTime.UtcNow.Ticks % 15485867L;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the secure channel.
		/// </summary>
		/// <param name="provider">The security provider.</param>
		/// <param name="settings">The settings for the secure channel.</param>
		public DefaultSecureChannel(ISecurityProvider provider, SecureChannelSettings settings)
		{
			SecurityProvider = provider;
			Settings = settings;
			DefaultTokenLifetime = (Settings.MinTokenLifetime > 0) ? Settings.MinTokenLifetime : 20000;
			SecureChannelLifetime = (Settings.SecureChannelLifetime > 0) ? Settings.SecureChannelLifetime : 120000;
		}
		#endregion
		
		#region IDisposable Members
		/// <summary>
		/// An overrideable version of the Dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (CryptoProvider != null)
                    {
                        // forcefully delete all security tokens
                        CryptoProvider.Dispose();
                    }
                }

                m_disposed = true;
            }
		}

        // Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

		#region Public Properties
		/// <summary>
		/// The security provider for the secure channel.
		/// </summary>
		public ISecurityProvider SecurityProvider
		{
			get { return m_securityProvider; }
            private set { m_securityProvider = value; }
		}

		/// <summary>
		/// The settings used to configure the secure channel.
		/// </summary>
		public SecureChannelSettings Settings
		{
			get { return m_settings; }
            private set { m_settings = value; }
		}

		/// <summary>
		/// The crypto provider used by the secure channel.
		/// </summary>
		public ICryptoProvider CryptoProvider
		{
			get { return m_cryptoProvider; }
            private set { m_cryptoProvider = value; }
		}

		/// <summary>
		/// The maximum size of the outgoing buffer.
		/// </summary>
		public uint MaxOutgoingBufferSize
		{
			get { return m_maxOutgoingBufferSize; }
            private set { m_maxOutgoingBufferSize = value; }
		}

		/// <summary>
		/// The maximum size of the incoming buffer.
		/// </summary>
		public uint MaxIncomingBufferSize
		{
			get { return m_maxIncomingBufferSize; }
            private set { m_maxIncomingBufferSize = value; }
		}

		/// <summary>
		/// The maximum size of an outgoing message.
		/// </summary>
		public uint MaxOutgoingMessageSize
		{
			get { return m_maxOutgoingMessageSize; }
            private set { m_maxOutgoingMessageSize = value; }
		}

		/// <summary>
		/// The maximum number of chunks in an outgoing message.
		/// </summary>
		public uint MaxOutgoingChunkCount
		{
			get { return m_maxOutgoingChunkCount; }
            private set { m_maxOutgoingChunkCount = value; }
		}

		/// <summary>
		/// The maximum number of chunks in an incoming message.
		/// </summary>
		public uint MaxIncomingChunkCount
		{
			get { return m_maxIncomingChunkCount; }
            private set { m_maxIncomingChunkCount = value; }
		}

		/// <summary>
		/// The maximum lifetime for the secure channel.
		/// </summary>
		public uint SecureChannelLifetime
		{
			get { return m_secureChannelLifetime; }
            private set { m_secureChannelLifetime = value; }
		}

		/// <summary>
		/// The endpoint url for the secure channel.
		/// </summary>
		public Uri EndpointUrl
		{
			get { return m_endpointUrl; }
            private set { m_endpointUrl = value; }
		}

		/// <summary>
		/// The secure channel security mode.
		/// </summary>
		public MessageSecurityMode SecurityMode
		{
			get { return m_securityMode; }
            private set { m_securityMode = value; }
		}

		/// <summary>
		/// The secure channel security profile.
		/// </summary>
		public string SecurityProfileUri
		{
			get { return m_securityProfileUri; }
            private set { m_securityProfileUri = value; }
		}

		/// <summary>
		/// Set to True if the channel is on the server side.
		/// </summary>
		public bool ServerSide
		{
			get { return m_serverSide; }
            private set { m_serverSide = value; }
		}

		/// <summary>
		/// Indicates the channel will only be used for discovery.
		/// </summary>
		public bool DiscoveryOnly
		{
			get { return m_discoveryOnly; }
            private set { m_discoveryOnly = value; }
		}

		/// <summary>
		/// Set to True once the hello/acknowledge exchange has been processed.
		/// </summary>
		public bool HelloAcknowledgeComplete
		{
			get { return m_helloAcknowledgeComplete; }
            private set { m_helloAcknowledgeComplete = value; }
		}

		/// <summary>
		/// Set to True once the first security token has been issued.
		/// </summary>
		public bool FirstTokenIssued
		{
			get { return m_firstTokenIssued; }
            private set { m_firstTokenIssued = value; }
		}

		/// <summary>
		/// The remote certificate associated with the communication partner.
		/// </summary>
		public ICertificate RemoteCertificate
		{
			get { return m_remoteCertificate; }
            private set { m_remoteCertificate = value; }
		}

		/// <summary>
		/// The local certificate associated with this secure channel.
		/// </summary>
		public ICertificate LocalCertificate
		{
			get { return m_localCertificate; }
            private set { m_localCertificate = value; }
		}

		/// <summary>
		/// The id assigned to the secure channel.
		/// </summary>
		public uint SecureChannelId
		{
			get { return m_secureChannelId; }
            private set { m_secureChannelId = value; }
		}

		/// <summary>
		/// The starting sequence number for messages sent by the remote partner.
		/// </summary>
		public uint RemoteSequenceNumber
		{
			get { return m_remoteSequenceNumber; }
            private set { m_remoteSequenceNumber = value; }
		}

		/// <summary>
		/// The id assigned to the current token.
		/// </summary>
		public uint CurrentTokenId
		{
			get { return m_currentTokenId; }
            private set { m_currentTokenId = value; }
		}

		/// <summary>
		/// The expiration time for the current token.
		/// </summary>
		public uint TokenLifetime
		{
			get { return m_tokenLifetime; }
            private set { m_tokenLifetime = value; }
		}

		/// <summary>
		/// The current symmetric key set (and expiration time) for a client.
		/// </summary>
		private DefaultSecureChannel.KeySet CurrentClientKeySet
		{
			get { return m_currentClientKeySet; }
            set { m_currentClientKeySet = value; }
		}
		
		/// <summary>
		/// The previous symmetric key set (and expiration time) for a client.
		/// </summary>
		private DefaultSecureChannel.KeySet PreviousClientKeySet
		{
			get { return m_previousClientKeySet; }
            set { m_previousClientKeySet = value; }
		}

		/// <summary>
		/// The current symmetric key set (and expiration time) for a server.
		/// </summary>
		private DefaultSecureChannel.KeySet CurrentServerKeySet
		{
			get { return m_currentServerKeySet; }
            set { m_currentServerKeySet = value; }
		}

		// The previous symmetric key set (and expiration time) for a server.
		private DefaultSecureChannel.KeySet PreviousServerKeySet
		{		
			get { return m_previousServerKeySet; }
            set { m_previousServerKeySet = value; }
		}
		
		/// <summary>
		/// Set to True if the current key set is being used for messages signed by the remote partner.
		/// </summary>
        private bool IsCurrentKeySetActive
		{
			get { return m_isCurrentKeySetActive; }
            set { m_isCurrentKeySetActive = value; }
		}
		#endregion
		
		#region Private Methods

		/// <summary>
		/// Increments the sequence number used in messages.
		/// </summary>
		private uint IncrementSequenceNumber()
		{	
			return (uint)(System.Threading.Interlocked.Increment(ref m_localSequenceNumber)%UInt32.MaxValue);
		}
				
		/// <summary>
		/// Increments the request id used in messages.
		/// </summary>
		private uint IncremenRequestId()
		{
			return (uint)(System.Threading.Interlocked.Increment(ref m_localRequestId)%UInt32.MaxValue);
		}
		
		/// <summary>
		/// Selects the active key set to use when reading a resposne.
		/// </summary>
		private KeySet SelectKeySetForResponse(uint tokenId = 0)
		{
            lock (m_lock)
            {
                // check for the default case.
                if (tokenId == 0)
                {
                    if (IsCurrentKeySetActive || PreviousServerKeySet == null)
                    {
                        return CurrentServerKeySet;
                    }

                    return PreviousServerKeySet;
                }

                // lookup the key set by token id.
                if (CurrentTokenId == tokenId)
                {
                    return CurrentServerKeySet;
                }

                return PreviousServerKeySet;
            }
		}
		
		/// <summary>
		/// Selects the active key set to use when reading a request.
		/// </summary>
		private KeySet SelectKeySetForRequest(uint tokenId = 0)
		{
            lock (m_lock)
            {
                // check for the default case.
                if (tokenId == 0)
                {
                    if (IsCurrentKeySetActive || PreviousClientKeySet == null)
                    {
                        return CurrentClientKeySet;
                    }

                    return PreviousClientKeySet;
                }

                // lookup the key set by token id.
                if (CurrentTokenId == tokenId)
                {
                    IsCurrentKeySetActive = true;
                    return CurrentClientKeySet;
                }

                return PreviousClientKeySet;
            }
		}
		
		#endregion

		#region Private Members

		/// <summary>
		/// The time that the current token was issued.
		/// </summary>
		public DateTime TokenCreationTime
		{
			get { return m_tokenCreationTime; }
            private set { m_tokenCreationTime = value; }
		}

		/// <summary>
		/// The default lifetime for security tokens on the channel.
		/// </summary>
		public uint DefaultTokenLifetime
		{
			get { return m_defaultTokenLifetime; }
            private set { m_defaultTokenLifetime = value; }
		}

		/// <summary>
		/// The id assigned to the previous token.
		/// </summary>
		public uint PreviousTokenId
		{
			get { return m_previousTokenId; }
            private set { m_previousTokenId = value; }
		}

		/// <summary>
		/// The starting sequence number for messages sent by the local process.
		/// </summary>
		public uint LocalSequenceNumber
		{
			get { return (uint)(m_localSequenceNumber%UInt32.MaxValue); }
		}
	
		/// <summary>
		/// The request id for messages sent by the local process.
		/// </summary>
		public uint LocalRequestId
		{
			get { return (uint)(m_localRequestId%UInt32.MaxValue); }
		}

		/// <summary>
		/// Gets the remote request id.
		/// </summary>
		public uint RemoteRequestId
		{
			get { return m_remoteRequestId; }
            private set { m_remoteRequestId = value; }
		}

		/// <summary>
		/// Indicates whether security is disabled for this channel.
		/// </summary>
		public bool SecurityDisabled
		{
			get { return m_securityDisabled; }
            private set { m_securityDisabled = value; }
		}

	    /// <summary>
        /// The nonce generate used by the client.
	    /// </summary>
		public byte[] ClientNonce
		{
			get { return m_clientNonce; }
            private set { m_clientNonce = value; }
		}

		/// <summary>
		/// The nonce generate used by the server.
		/// </summary>
		public byte[] ServerNonce
		{
			get { return m_serverNonce; }
            private set { m_serverNonce = value; }
        }

		/// <summary>
		/// User supplied data.
		/// </summary>
		public object UserData
		{
			get { return m_userData; }
			set { m_userData = value; }
		}
		#endregion

		#region Hello Message
		/// <summary>
		/// Creates a client hello message.
		/// </summary>
		/// <param name="endpointUrl">The url used to create the channel.</param>
		/// <param name="securityMode">The mode for the desired secure channel.</param>
		/// <param name="securityProfileUri">The URI for the security profile to use.</param>
		/// <param name="remoteCertificate">The certificate for the remote endpoint certificate.</param>
		/// <returns>The buffer containing the message.</returns>
		public ArraySegment<byte> CreateHello(string endpointUrl, MessageSecurityMode securityMode = MessageSecurityMode.None, string securityProfileUri = null, ICertificate remoteCertificate = null)
        {
            if (endpointUrl == null || !Uri.IsWellFormedUriString(endpointUrl, System.UriKind.Absolute))
            {
                throw new ArgumentException("EndpointUrl is not a valid URL.", "endpointUrl");
            }

            if (securityMode == MessageSecurityMode.None)
            {
                securityProfileUri = SecurityPolicies.None;
                SecurityDisabled = true;
            }
            
            if (securityProfileUri == null)
            {
                securityProfileUri = SecurityPolicies.None;
                SecurityDisabled = true;
            }

            // check that the remote server certificate is available.
            else if (securityProfileUri != SecurityPolicies.None)
            {
                if (remoteCertificate == null)
                {
                    throw new ArgumentNullException("remoteCertificate");
                }
            }

            // secure channel assumes responsibility for the certificate.
            EndpointUrl = new Uri(endpointUrl);
            SecurityMode = securityMode;
            SecurityProfileUri = securityProfileUri;
            RemoteCertificate = remoteCertificate;
            ServerSide = false;

            // check the security profile uri.
            if (Settings.AllowedSecurityProfileUris != null)
            {
                if (Settings.AllowedSecurityProfileUris.IndexOf(securityProfileUri) < 0)
                {
                    throw new ArgumentException("Security profile is not allowed.", "securityProfileUri");
                }
            }

            // initialize the crypto provider.
            CryptoProvider = SecurityProvider.CreateCryptoProvider(new CryptoProviderSettings() { SecurityProfileUri = SecurityProfileUri });

            // check the remote server certificate.
            if (!CryptoProvider.IsCertificateAllowed(RemoteCertificate))
            {
                throw new ArgumentException("Server certificate does not support the specified security profile.", "remoteCertificate");
            }

            // select an applicable local certificate.
            LocalCertificate = null;

            if (Settings.LocalCertificates != null)
            {
                foreach (ICertificate certificate in Settings.LocalCertificates)
                {
                    if (CryptoProvider.IsCertificateAllowed(certificate))
                    {
                        LocalCertificate = certificate;
                        break;
                    }
                }
            }

            // check that a local certificate is always avaialble.
            if (LocalCertificate == null && !SecurityDisabled)
            {
                throw new ArgumentException("No available certificate supports the specified security profile.", "securityProfileUri");
            }

            // allocate a buffer to work with.
            byte[] buffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.CreateHello");

            try
            {
                using (BinaryEncoder encoder = new BinaryEncoder(buffer, 0, buffer.Length, Settings.MessageContext))
                {
                    encoder.WriteUInt32(null, MessageType.Hello);
                    encoder.WriteUInt32(null, 0); // will be overwritten below.
                    encoder.WriteUInt32(null, ProtocolVersion);
                    encoder.WriteUInt32(null, Settings.MaxBufferSize);
                    encoder.WriteUInt32(null, Settings.MaxBufferSize);
                    encoder.WriteUInt32(null, Settings.MaxMessageSize);

                    uint chunkCount = Settings.MaxChunkCount;

                    if (chunkCount == 0 || chunkCount >= (Settings.MaxMessageSize / Settings.MaxBufferSize))
                    {
                        chunkCount = (Settings.MaxMessageSize / Settings.MaxBufferSize);

                        if (Settings.MaxMessageSize % Settings.MaxBufferSize > 0)
                        {
                            chunkCount++;
                        }
                    }

                    encoder.WriteUInt32(null, chunkCount);
                    encoder.WriteString(null, endpointUrl);

                    int lengthPosition = encoder.Position;
                    encoder.Position = 4;
                    encoder.WriteUInt32(null, (UInt32)lengthPosition);

                    encoder.Position = lengthPosition;
                    
                    return new ArraySegment<byte>(buffer, 0, lengthPosition);
                }
            }
            catch
            {
                Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.CreateHello");
                throw;
            }
        }

        /// <summary>
        /// Parses the HELLO message.
        /// </summary>
		/// <param name="request">The message to process.</param>
        private void ParseHello(ArraySegment<byte> request)
        {
            // check for correct sequence.
            if (HelloAcknowledgeComplete || !ServerSide)
            {
				throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected Hello message.");
            }
            
            HelloAcknowledgeComplete = true;

            using (BinaryDecoder decoder = new BinaryDecoder(request, Settings.MessageContext))
            {
                uint messageType = decoder.ReadUInt32(null);

                if (messageType != MessageType.Hello)
                {
					throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected message when expecting a Hello message.");
                }

                uint messageSize = decoder.ReadUInt32(null);

                uint protocolVersion = decoder.ReadUInt32(null);

                if (protocolVersion != ProtocolVersion)
                {
                    throw new StatusException(StatusCodes.BadProtocolVersionUnsupported, "UA TCP protocol version unsupported.");
                }

                uint receiveBufferSize = decoder.ReadUInt32(null);

                if (receiveBufferSize < 8192)
                {
                    throw new StatusException(StatusCodes.BadTcpInternalError, "Receive buffer size too small.");
                }

                // limit buffer to buffer size used locally.
                MaxOutgoingBufferSize = (receiveBufferSize > Settings.MaxBufferSize) ? Settings.MaxBufferSize : receiveBufferSize;

                uint sendBufferSize = decoder.ReadUInt32(null);

                if (sendBufferSize < 8192)
                {
                    throw new StatusException(StatusCodes.BadTcpInternalError, "Send buffer size too small.");
                }

                // limit buffer to buffer size used locally.
                MaxIncomingBufferSize = (sendBufferSize > Settings.MaxBufferSize) ? Settings.MaxBufferSize : sendBufferSize;

                // check for limits on message length.
                MaxOutgoingMessageSize = decoder.ReadUInt32(null);

                // calculate the maximum number of chunks remote can accept.
                MaxOutgoingChunkCount = decoder.ReadUInt32(null);

                String endpointUrlStr = decoder.ReadString(null);

                if (!Uri.IsWellFormedUriString(endpointUrlStr, System.UriKind.Absolute))
                {
                    throw new StatusException(StatusCodes.BadTcpEndpointUrlInvalid, "The endpoint URL in the hello was not valid: {0}", endpointUrlStr);
                }

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceBlock traceBlock = TraceBase<TraceStackModuleInfo>.StartDataBlock();
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "DefaultSecureChannel.ParseHello {");
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "receiveBufferSize = {0}", receiveBufferSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "sendBufferSize = {0}", sendBufferSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "MaxIncomingBufferSize = {0}", MaxIncomingBufferSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "MaxOutgoingMessageSize = {0}", MaxOutgoingMessageSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "MaxOutgoingChunkCount = {0}", MaxOutgoingChunkCount);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "endpointUrl = {0}", endpointUrlStr);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "} DefaultSecureChannel.ParseHello");
                    TraceBase<TraceStackModuleInfo>.EndDataBlock(traceBlock);
                }

                EndpointUrl = new Uri(endpointUrlStr);

                // set defaults.
                if (MaxOutgoingMessageSize == 0)
                {
                    MaxOutgoingMessageSize = Settings.MaxMessageSize;
                }

                if (MaxOutgoingChunkCount == 0)
                {
                    MaxOutgoingChunkCount = (MaxOutgoingMessageSize / MaxOutgoingBufferSize) + 1;
                }
            }
        }

        /// <summary>
        /// Creates an ACKNOWLEDGE message for the hello message provided.
        /// </summary>
		/// <param name="request">The HELLO request.</param>
		/// <returns>The buffer containing the message.</returns>
        public ArraySegment<byte> ProcessHello(ArraySegment<byte> request)
        {
            // only a server processes a hello.
            ServerSide = true;

            // parse the request.
            ParseHello(request);

            int messageSize = 0;

            // allocate a buffer for the message.
            byte[] buffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.ProcessHello");

            try
            {
                using (BinaryEncoder encoder = new BinaryEncoder(buffer, 0, buffer.Length, Settings.MessageContext))
                {
                    // write the message header.
                    encoder.WriteUInt32(null, MessageType.Acknowledge);
                    encoder.WriteUInt32(null, 0); // will be overwritten below.

                    // write the acknowledge.
                    encoder.WriteUInt32(null, ProtocolVersion);
                    encoder.WriteUInt32(null, MaxIncomingBufferSize);
                    encoder.WriteUInt32(null, MaxOutgoingBufferSize);
                    encoder.WriteUInt32(null, Settings.MaxMessageSize);

                    // ensure the number chunks is some.
                    MaxIncomingChunkCount = CalculateMaxIncomingChunkCount();
                    encoder.WriteUInt32(null, MaxIncomingChunkCount);

                    // update the length.
                    messageSize = encoder.Position;
                    encoder.Position = 4;
                    encoder.WriteUInt32(null, (UInt32)messageSize);

                    // set the buffer position explicitly at end.
                    encoder.Position = messageSize;
                }

                return new ArraySegment<byte>(buffer, 0, messageSize);
            }
            catch
            {
                Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.ProcessHello");
                throw;
            }
        }
        #endregion

		#region Helper Methods

		/// <summary>
		/// Encodes the asymmetric padding and reserves space for the signature.
		/// </summary>
		private void EncodeAsymmetricPadding(BinaryEncoder encoder, ICertificate certificate, int startOfEncryption, int signatureSize)
		{
		    if (!SecurityDisabled)
            {
                // calculate the size of the token.
                int plainTextSize = encoder.Position - startOfEncryption;

                // calculate the padding size.
                bool extraByte = (PlatformUtils.GetPublicKeySize(certificate) > 2048);

                int paddingSize = extraByte ? 2 : 1;
                plainTextSize += paddingSize;

                // add space for the signature.
                plainTextSize += signatureSize;

                // check the amount of padding required.
                int padding = CryptoProvider.GetAsymmetricPadding(certificate, plainTextSize);

                byte padding1 = (byte)(padding & 0xFF);
                
                // write the padding size.
                encoder.WriteByte(null, padding1);

                // write the padding.
                for (int ii = 0; ii < padding; ii++)
                {
                    encoder.WriteByte(null, padding1);
                }

                // write the high byte of the padding. 
                if (extraByte)
                {
                    encoder.WriteByte(null, (byte)((padding & 0xFF00) >> 8));
                }

                // save space for the signature.
                encoder.Position += signatureSize;
            }
		}

		private uint CalculateMaxIncomingChunkCount()
        {
            uint chunkCount = Settings.MaxChunkCount;

            if (chunkCount == 0 || chunkCount >= (Settings.MaxMessageSize / MaxIncomingBufferSize))
            {
                chunkCount = (Settings.MaxMessageSize / MaxIncomingBufferSize);

                if (Settings.MaxMessageSize % MaxIncomingBufferSize > 0)
                {
                    chunkCount++;
                }
            }

            return chunkCount;
        }

		/// <summary>
		/// Parses an ACKNOWLEDGE message.
		/// </summary>
		/// <param name="request">The acknowledge message.</param>
		private void ParseAcknowledge(ArraySegment<byte> request)
        {
            // check for correct sequence.
            if (HelloAcknowledgeComplete || ServerSide)
            {
				throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected Acknowledge message.");
            }

            HelloAcknowledgeComplete = true;

            using (BinaryDecoder decoder = new BinaryDecoder(request, Settings.MessageContext))
            {
                uint messageType = decoder.ReadUInt32(null);

                if (messageType != MessageType.Acknowledge)
                {
                    if (messageType == MessageType.Error)
                    {
                        throw new StatusException(ProcessErrorResponse(request));
                    }

                    throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected message when expecting a Acknowledge message.");
                }

                if (decoder.ReadUInt32(null) > Settings.MaxBufferSize)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTooLarge, "Acknowledge chunk is too large.");
                }

                uint protocolVersion = decoder.ReadUInt32(null);

                if (protocolVersion != ProtocolVersion)
                {
                    throw new StatusException(StatusCodes.BadTcpInternalError, "UA TCP protocol version unsupported.");
                }

                uint receiveBufferSize = decoder.ReadUInt32(null);

                if (receiveBufferSize < 8192)
                {
                    throw new StatusException(StatusCodes.BadTcpInternalError, "Receive buffer size too small.");
                }

                // limit buffer to buffer size used locally.
                MaxOutgoingBufferSize = (receiveBufferSize > Settings.MaxBufferSize) ? Settings.MaxBufferSize : receiveBufferSize;

                uint sendBufferSize = decoder.ReadUInt32(null);

                if (sendBufferSize < 8192)
                {
                    throw new StatusException(StatusCodes.BadTcpInternalError, "Send buffer size too small.");
                }

                // limit buffer to buffer size used locally.
                MaxIncomingBufferSize = (sendBufferSize > Settings.MaxBufferSize) ? Settings.MaxBufferSize : sendBufferSize;

                // check for limits on message length.
                MaxOutgoingMessageSize = decoder.ReadUInt32(null);

                // calculate the maximum number of chunks remote can accept.
                MaxOutgoingChunkCount = decoder.ReadUInt32(null);

                // ensure the number chunks is some.
                MaxIncomingChunkCount = CalculateMaxIncomingChunkCount();

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceBlock traceBlock = TraceBase<TraceStackModuleInfo>.StartDataBlock();
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "DefaultSecureChannel.ParseAcknowledge {");
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "receiveBufferSize = {0}", receiveBufferSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "sendBufferSize = {0}", sendBufferSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "MaxIncomingBufferSize = {0}", MaxIncomingBufferSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "MaxOutgoingMessageSize = {0}", MaxOutgoingMessageSize);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "MaxOutgoingChunkCount{0}", MaxOutgoingChunkCount);
                    TraceBase<TraceStackModuleInfo>.Data(traceBlock, "} DefaultSecureChannel.ParseAcknowledge");
                    TraceBase<TraceStackModuleInfo>.EndDataBlock(traceBlock);
                }

                // set defaults.
                if (MaxOutgoingMessageSize == 0)
                {
                    MaxOutgoingMessageSize = Settings.MaxMessageSize;
                }

                if (MaxOutgoingChunkCount == 0)
                {
                    MaxOutgoingChunkCount = (MaxOutgoingMessageSize / MaxOutgoingBufferSize) + 1;
                }
            }
        }

		/// <summary>
		/// Processes an ACKNOWLEDGE message.
		/// </summary>
		/// <param name="request">The acknowledge message.</param>
		public void ProcessAcknowledge(ArraySegment<byte> request)
		{
		    lock (m_lock)
		    {
                ParseAcknowledge(request);
		    }
		}
		#endregion

		#region Error Messages

		/// <summary>
		/// Creates an ERROR message.
		/// </summary>
		/// <param name="errorCode">The error code.</param>
		/// <param name="reason">The reason.</param>
		/// <returns>A buffer containing the error message.</returns>
		public ArraySegment<byte> CreateErrorResponse(uint errorCode, string reason)
        {
            // allocate a buffer.
            byte[] buffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.CreateErrorResponse");

            try
            {
                using (BinaryEncoder encoder = new BinaryEncoder(buffer, 0, buffer.Length, Settings.MessageContext))
                {
                    encoder.WriteUInt32(null, MessageType.Error);
                    encoder.WriteUInt32(null, 0); // length will be overwritten below.

                    encoder.WriteUInt32(null, errorCode);
                    encoder.WriteString(null, reason);

                    int messageSize = encoder.Position;

                    encoder.Position = 4;
                    encoder.WriteUInt32(null, (UInt32)messageSize);

                    encoder.Position = messageSize;
                    return new ArraySegment<byte>(buffer, 0, messageSize);
                }
            }
            catch
            {
                Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.CreateErrorResponse");
                throw;
            }
        }

		/// <summary>
		/// Handles an error response.
		/// </summary> 
		/// <param name="request">The request received from the transport channel.</param>
		/// <returns>The status code returned by the server.</returns>
		public StatusCode ProcessErrorResponse(ArraySegment<byte> request)
        {
            using (BinaryDecoder decoder = new BinaryDecoder(request, Settings.MessageContext))
            {
                uint messageType = decoder.ReadUInt32(null);

                if (messageType != MessageType.Error)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected message when expecting a Error message.");
                }

                decoder.ReadUInt32(null);

                uint error = decoder.ReadUInt32(null);
                string reason = decoder.ReadString(null);

                return new StatusCode(error, reason);
            }
        }
		#endregion

		#region Open SecureChannel

		/// <summary>
		/// Creates an OpenSecureChannel request.
		/// </summary>
		/// <param name="requestType">The type of request being made.</param>
		/// <returns>The buffer containing the message.</returns>
		public ArraySegment<byte> CreateOpenSecureChannelRequest(SecurityTokenRequestType requestType)
        {
            lock (m_lock)
            {
                int messageSize = 0;

                // allocate a buffer to work with.
                byte[] buffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.CreateOpenSecureChannelRequest");

                try
                {
                    // check for renew while open.
                    if (FirstTokenIssued && requestType == SecurityTokenRequestType.Issue)
                    {
                        throw new StatusException(StatusCodes.BadInvalidState, "Cannot open a channel a second time.");
                    }

                    // check for first token while closed.
                    if (!FirstTokenIssued && requestType == SecurityTokenRequestType.Renew)
                    {
                        throw new StatusException(StatusCodes.BadInvalidState, "Cannot renew a token before the channel is opened.");
                    }

                    // calculate the size of the signature.
                    int sigSize = 0;
                    int bytesToSign = 0;
                    int headerSize = 0;

                    if (!SecurityDisabled)
                    {
                        sigSize = CryptoProvider.GetAsymmetricSignatureSize(LocalCertificate);
                    }

                    int cipherTextSize = 0;
                    int bytesToEncrypt = 0;

                    using (BinaryEncoder encoder = new BinaryEncoder(buffer, 0, buffer.Length, Settings.MessageContext))
                    {
                        // on a first time open the renew the token id if it already exists - this can occur if
                        // the server caches the HELLO messages from the client and the client attempts to reconnect
                        // on an existing token.
                        if (requestType == SecurityTokenRequestType.Issue)
                        {
                            SecureChannelId = 0;
                            CurrentTokenId = 0;
                            TokenLifetime = DefaultTokenLifetime;
                            TokenCreationTime = DateTime.MinValue;

                            PreviousClientKeySet = null;
                            CurrentClientKeySet = null;

                            PreviousServerKeySet = null;
                            CurrentServerKeySet = null;

                            IsCurrentKeySetActive = true;
                        }

                        // write the message header.
                        encoder.WriteUInt32(null, MessageType.OpenSecureChannel);
                        encoder.WriteUInt32(null, 0); // will be overwritten below.

                        // write the secure channel id.
                        encoder.WriteUInt32(null, SecureChannelId);

                        // write the security header.
                        encoder.WriteString(null, SecurityProfileUri);

                        // check for encrypted security policies.
                        if (SecurityDisabled)
                        {
                            encoder.WriteByteString(null, null);
                            encoder.WriteString(null, null);
                        }
                        else
                        {
                            // write the local certificate.
                            encoder.WriteByteString(null, LocalCertificate.GetRawData(!Settings.DisableIncludeChains));

                            // write the certificate thumbprint.
                            encoder.WriteByteString(null, (byte[])ByteString.Parse(RemoteCertificate.Thumbprint));
                        }

                        // save the position of the start of the asymmetric footer.
                        headerSize = encoder.Position;

                        // create the nonce.
                        ClientNonce = new byte[CryptoProvider.SecureChannelNonceLength];
                        CryptoProvider.GetRandomBytes(ClientNonce, 0, ClientNonce.Length);

                        uint sequenceNumber = IncrementSequenceNumber();
                        uint requestId = IncremenRequestId();

                        // write the sequence header.
                        encoder.WriteUInt32(null, sequenceNumber);
                        encoder.WriteUInt32(null, requestId);

                        // write the request body.
                        encoder.WriteNodeId(null, ObjectIds.OpenSecureChannelRequest_Encoding_DefaultBinary);
                        encoder.WriteEncodeable(null, new RequestHeader(), null);
                        encoder.WriteUInt32(null, 0);
                        encoder.WriteInt32(null, (int)requestType);
                        encoder.WriteInt32(null, (int)SecurityMode);

                        encoder.WriteByteString(null, ClientNonce);
                        encoder.WriteUInt32(null, DefaultTokenLifetime);

                        // write the padding.
                        EncodeAsymmetricPadding(encoder, RemoteCertificate, headerSize, sigSize);

                        // calculate the sizes of the signed and encrypted data.
                        messageSize = encoder.Position;

                        bytesToSign = messageSize - sigSize;
                        bytesToEncrypt = messageSize - headerSize;

                        // check if encryption is disabled.
                        if (!SecurityDisabled)
                        {
                            // encrypt the sequence header, body and padding.
                            cipherTextSize = CryptoProvider.GetAsymmetricEncryptedDataSize(RemoteCertificate, messageSize - headerSize);

                            // calculate the final buffer size.
                            messageSize = headerSize + cipherTextSize;
                        }

                        // update the message size.
                        encoder.Position = 4;
                        encoder.WriteUInt32(null, (UInt32)messageSize);
                        encoder.Position = messageSize;

                        // sign the message.
                        if (!SecurityDisabled)
                        {
                            CryptoProvider.AsymmetricSign(LocalCertificate, new ArraySegment<byte>(buffer, 0, bytesToSign), new ArraySegment<byte>(buffer, bytesToSign, sigSize));
                        }
                    }

                    // no encryption for discovery clients.
                    if (!SecurityDisabled)
                    {
                        // allocate a buffer to work with.
                        byte[] overflowBuffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.CreateOpenSecureChannelRequest");

                        try
                        {
                            // encrypt message.
                            CryptoProvider.AsymmetricEncrypt(RemoteCertificate, new ArraySegment<byte>(buffer, headerSize, bytesToEncrypt), new ArraySegment<byte>(overflowBuffer, headerSize, cipherTextSize));

                            Buffer.BlockCopy(buffer, 0, overflowBuffer, 0, headerSize);
                            
                            Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.CreateOpenSecureChannelRequest");
                            buffer = overflowBuffer;
                        }
                        catch (Exception e)
                        {
                            Settings.BufferManager.ReturnBuffer(overflowBuffer, "DefaultSecureChannel.CreateOpenSecureChannelRequest");
                            throw new StatusException(e, StatusCodes.BadEncodingError);
                        }
                    }

                    // return buffer.
                    return new ArraySegment<byte>(buffer, 0, messageSize);
                }
                catch
                {
                    Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.CreateOpenSecureChannelRequest");
                    throw;
                }
            }
        }

        /// <summary>
        /// Asymmetric decrypts a message.
        /// </summary>
		/// <param name="message">The message.</param>
		/// <param name="messageSize">The size of the message.</param>
		/// <param name="startOfEncryption">The start of encryption.</param>
		/// <returns>A buffer manager allocated buffer. Caller is responsible for freeing.</returns>
        private byte[] AsymmetricDecrypt(byte[] message, int messageSize, int startOfEncryption)
        {
            byte[] buffer = null;
            int bytesReceived = messageSize;

            if (!SecurityDisabled)
            {
                // check the the header can be decrypted.
                int plainTextSize = CryptoProvider.GetAsymmetricPlainTextDataSize(LocalCertificate, messageSize - startOfEncryption);

                // decrypt cipher text.
                buffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.AsymmetricDecrypt");
                
                try
                {
                    CryptoProvider.AsymmetricDecrypt(LocalCertificate, new ArraySegment<byte>(message, startOfEncryption, messageSize - startOfEncryption), new ArraySegment<byte>(buffer, startOfEncryption, plainTextSize));

                    // adjust message size.
                    messageSize = plainTextSize + startOfEncryption;

                    // copy the headers.
                    Buffer.BlockCopy(message, 0, buffer, 0, startOfEncryption);

                    // verify the signature.
                    int sigSize = CryptoProvider.GetAsymmetricSignatureSize(RemoteCertificate);

                    if (!CryptoProvider.AsymmetricVerify(RemoteCertificate, new ArraySegment<byte>(buffer, 0, messageSize - sigSize), new ArraySegment<byte>(buffer, messageSize - sigSize, sigSize)))
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Signature is not valid.");
                    }

                    // extract padding size.
                    bool extraPaddingByte = (PlatformUtils.GetPublicKeySize(LocalCertificate) > 2048);

                    int paddingSize = buffer[messageSize - sigSize - 1];

                    if (extraPaddingByte)
                    {
                        paddingSize <<= 8;
                        paddingSize += buffer[messageSize - sigSize - 2];
                    }

                    byte padding1 = (byte)(paddingSize & 0xFF);

                    // verify padding
                    bytesReceived = messageSize - sigSize - paddingSize - (extraPaddingByte ? 2 : 1);

                    for (int ii = bytesReceived; ii < bytesReceived + paddingSize; ii++)
                    {
                        if (buffer[ii] != padding1)
                        {
                            throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Padding is not valid.");
                        }
                    }
                }
                catch (Exception e)
                {
                    Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.AsymmetricDecrypt");
                    throw new StatusException(StatusCodes.BadSecurityChecksFailed, e.Message);
                }
            }

            return buffer;
        }

        /// <summary>
        /// Parses the OPN request.
        /// </summary>
		/// <param name="request">The request body.</param>
		/// <returns>The request header of the request.</returns>
        private RequestHeader ParseOpenSecureChannelRequest(ArraySegment<byte> request)
        {
            int messageSize = 0;
            int startOfEncryption = 0;

            RequestHeader header = null;

            using (BinaryDecoder decoder = new BinaryDecoder(request, Settings.MessageContext))
            {
                uint messageType = decoder.ReadUInt32(null);

                if (messageType != MessageType.OpenSecureChannel)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected message when expecting a OpenSecureChannelRequest message.");
                }

                messageSize = (int)decoder.ReadUInt32(null);

                if (messageSize > MaxIncomingBufferSize)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTooLarge, "OpenSecureChannelRequest chunk is too large.");
                }

                // check the secure channel id.
                uint secureChannelId = decoder.ReadUInt32(null);

                if (FirstTokenIssued && secureChannelId != SecureChannelId)
                {
                    throw new StatusException(StatusCodes.BadSecureChannelIdInvalid, "The security channel is invalid on renew.");
                }

                // read the security header.
                bool securityPolicyIsValid = false;

                string securityPolicyUri = decoder.ReadString(null);
                byte[] remoteCertificateStr = null;
                byte[] localCertificateThumbprintStr = null;

                // check for first message.
                if (!FirstTokenIssued)
                {
                    // initialize the provider.
                    if (Settings.AllowedSecurityProfileUris != null)
                    {
                        foreach (string securityProfileUri in Settings.AllowedSecurityProfileUris)
                        {
                            if (securityProfileUri == securityPolicyUri)
                            {
                                SecurityProfileUri = securityProfileUri;
                                securityPolicyIsValid = true;
                                break;
                            }
                        }
                    }

                    // check for None uri.
                    if (securityPolicyUri == SecurityPolicies.None)
                    {
                        SecurityDisabled = true;
                        SecurityMode = MessageSecurityMode.None;

                        SecurityProfileUri = securityPolicyUri;
                        DiscoveryOnly = !securityPolicyIsValid;
                    }

                    // check that an acceptible security policy was provided.
                    else if (!securityPolicyIsValid)
                    {
                        throw new StatusException(StatusCodes.BadSecurityPolicyRejected, "The profile '{0}' is not allowed.", securityPolicyUri);
                    }

                    // can now initialize the crtyo provider.
                    CryptoProvider = SecurityProvider.CreateCryptoProvider(new CryptoProviderSettings() { SecurityProfileUri = securityPolicyUri });
                }
                else
                {
                    if (SecurityProfileUri != securityPolicyUri)
                    {
                        throw new StatusException(StatusCodes.BadSecurityPolicyRejected, "Cannot change the security policy during a renew.");
                    }
                }

                // read and check the remote certificate.
                remoteCertificateStr = decoder.ReadByteString(null);

                if (!SecurityDisabled)
                {
                    if (remoteCertificateStr == null || remoteCertificateStr.Length == 0)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "A remote certificate was not provided.");
                    }
                }

                // read and check the local certificate thumbprint.
                localCertificateThumbprintStr = decoder.ReadByteString(null);

                if (!SecurityDisabled)
                {
                    if (localCertificateThumbprintStr == null || localCertificateThumbprintStr.Length == 0)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "A local certificate thumbprint was not provided.");
                    }
                }
            
                // check and/or create the remote certificate.
                if (!FirstTokenIssued)
                {
                    RemoteCertificate = null;

                    if (!SecurityDisabled)
                    {
                        RemoteCertificate = SecurityUtils.LoadCertificate(remoteCertificateStr, true);
                    }

                    // validate the local certificate.
                    LocalCertificate = null;

                    if (localCertificateThumbprintStr != null && localCertificateThumbprintStr.Length > 0)
                    {
                        if (Settings.LocalCertificates != null)
                        {
                            string localCertificateThumbprintStr2 = new ByteString(localCertificateThumbprintStr).ToString();

                            foreach (ICertificate certificate in Settings.LocalCertificates)
                            {
                                if (localCertificateThumbprintStr2 == certificate.Thumbprint)
                                {
                                    LocalCertificate = certificate;
                                    break;
                                }
                            }
                        }

                        if (LocalCertificate == null)
                        {
                            throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Provided local certificate thumbprint '{0}' was unrecognized.", ((ByteString)localCertificateThumbprintStr).ToString());
                        }
                    }
                }
                else
                {
                    bool certChanged = false;

                    if (SecurityDisabled)
                    {
                        certChanged = remoteCertificateStr != null && remoteCertificateStr.Length != 0;
                    }
                    else
                    {
                        certChanged = !remoteCertificateStr.SequenceEqual(RemoteCertificate.GetRawData(true));
                    }
                    
                    if (certChanged)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "A remote certificate cannot be changed during renew.");
                    }

                    certChanged = false;

                    if (localCertificateThumbprintStr != null && localCertificateThumbprintStr.Length > 0)
                    {
                        certChanged = LocalCertificate == null || LocalCertificate.Thumbprint != new ByteString(localCertificateThumbprintStr).ToString();
                    }
                    else
                    {
                        certChanged = LocalCertificate != null;
                    }

                    if (certChanged)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Local certificate cannot change during renew.");
                    }
                }

                // record the start of the asymmetric encryption and/or signature.
                startOfEncryption = decoder.Position;
            }

            // asymmetric decrypt the footer and move footer to the new buffer.
            byte[] buffer = AsymmetricDecrypt(request.Array, messageSize, startOfEncryption);

            request = (buffer == null) ? request : new ArraySegment<byte>(buffer);

            try
            {
                using (BinaryDecoder decoder = new BinaryDecoder(request.Array, startOfEncryption, messageSize - startOfEncryption, Settings.MessageContext))
                {
                    // read the sequence header.
                    uint sequenceNumber = decoder.ReadUInt32(null);
                    uint requestId = decoder.ReadUInt32(null);

                    if (FirstTokenIssued && sequenceNumber != RemoteSequenceNumber+1)
                    {
                        throw new StatusException(StatusCodes.BadSequenceNumberInvalid, String.Format("The sequence number on first token is not valid. SCID={0} [{1} != {2}]", SecureChannelId, sequenceNumber, RemoteSequenceNumber));
                    }

                    RemoteSequenceNumber = sequenceNumber;
                    RemoteRequestId = requestId;

                    // read the request body.
                    NodeId typeId = decoder.ReadNodeId(null);

                    if (typeId != ObjectIds.OpenSecureChannelRequest_Encoding_DefaultBinary)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Invalid encoding id for OpenSecureChannelRequest.");
                    }

                    header = new RequestHeader();
                    header.AuthenticationToken = decoder.ReadNodeId(null);
                    header.Timestamp = decoder.ReadDateTime(null);
                    header.RequestHandle = decoder.ReadUInt32(null);
                    header.ReturnDiagnostics = decoder.ReadUInt32(null);
                    header.AuditEntryId = decoder.ReadString(null);
                    header.TimeoutHint = decoder.ReadUInt32(null);
                    decoder.ReadNodeId(null);
                    if (decoder.ReadByte(null) != (byte)ExtensionObjectEncoding.None)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Unexpected AdditionalHeader in RequestHeader");
                    }

                    // check the client protocol version.
                    if (decoder.ReadUInt32(null) != ProtocolVersion)
                    {
                        throw new StatusException(StatusCodes.BadProtocolVersionUnsupported);
                    }

                    SecurityTokenRequestType requestType = (SecurityTokenRequestType)decoder.ReadInt32(null);

                    // check the request type.
                    if (requestType != SecurityTokenRequestType.Issue && requestType != SecurityTokenRequestType.Renew)
                    {
                        throw new StatusException(StatusCodes.BadRequestTypeInvalid);
                    }

                    // check for unexpected issue.
                    if (FirstTokenIssued && requestType == SecurityTokenRequestType.Issue)
                    {
                        throw new StatusException(StatusCodes.BadRequestTypeInvalid, "Cannot open a channel a second time.");
                    }

                    // check for unexpected renew.
                    if (!FirstTokenIssued && requestType == SecurityTokenRequestType.Renew)
                    {
                        throw new StatusException(StatusCodes.BadRequestTypeInvalid, "Cannot renew a token before the channel is opened.");
                    }

                    // read the security mode.
                    int messageSecurityMode = decoder.ReadInt32(null);

                    if (messageSecurityMode < (int)MessageSecurityMode.None || messageSecurityMode > (int)MessageSecurityMode.SignAndEncrypt)
                    {
                        throw new StatusException(StatusCodes.BadSecurityModeRejected);
                    }

                    // check the security mode.
                    if (FirstTokenIssued && messageSecurityMode != (int)SecurityMode)
                    {
                        throw new StatusException(StatusCodes.BadSecurityModeRejected, "Cannot change SecurityMode in a renew.");
                    }

                    SecurityMode = (MessageSecurityMode)messageSecurityMode;
                    ClientNonce = decoder.ReadByteString(null);

                    if (!SecurityDisabled)
                    {
                        if (ClientNonce == null || ClientNonce.Length < CryptoProvider.SecureChannelNonceLength)
                        {
                            throw new StatusException(StatusCodes.BadNonceInvalid);
                        }
                    }

                    // extract the requested token lifetime.
                    uint tokenLifetime = decoder.ReadUInt32(null);

                    // ensure a lifetime.
                    TokenLifetime = (tokenLifetime < Settings.MinTokenLifetime) ? Settings.MinTokenLifetime : tokenLifetime;

                    // only honoured for the server since clients are expected to complete the transaction.
                    if (Settings.MaxTokenLifetime != 0)
                    {
                        TokenLifetime = (TokenLifetime > Settings.MaxTokenLifetime) ? Settings.MaxTokenLifetime : TokenLifetime;
                    }
                }

                return header;
            }
            finally
            {
                Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.ParseOpenSecureChannelRequest");
            }
        }

		/// <summary>
		/// Processes an OPEN request.
		/// </summary>
		/// <param name="request">The OPEN request.</param>
		/// <returns>The buffer containing the response.</returns>
		public ArraySegment<byte> ProcessOpenSecureChannelRequest(ArraySegment<byte> request)
        {
            lock (m_lock)
            {
                // parse the request body.
                RequestHeader requestHeader = ParseOpenSecureChannelRequest(request);

                // allocate a buffer for the message.
                int messageSize = 0;

                byte[] buffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.ProcessOpenSecureChannelRequest");

                try
                {
                    int sigSize = 0;
                    int headerSize = 0;
                    int bytesToSign = 0;

                    if (!SecurityDisabled)
                    {
                        sigSize = CryptoProvider.GetAsymmetricSignatureSize(LocalCertificate);
                    }

                    int bytesToEncrypt = 0;
                    int cipherTextSize = 0;

                    uint securityTokenId = CurrentTokenId;
                    DateTime creationTime = DateTime.UtcNow;

                    using (BinaryEncoder encoder = new BinaryEncoder(buffer, 0, buffer.Length, Settings.MessageContext))
                    {
                        if (!FirstTokenIssued)
                        {
                            // secure channel id is assigned on first open.
                            SecureChannelId = (uint)System.Threading.Interlocked.Increment(ref SecureChannelIds);
                        }

                        // write the message header.
                        encoder.WriteUInt32(null, MessageType.OpenSecureChannel);
                        encoder.WriteUInt32(null, 0); // will be overwritten below.

                        // write the secure channel id.
                        encoder.WriteUInt32(null, SecureChannelId);

                        // write the security header.
                        encoder.WriteString(null, SecurityProfileUri);

                        // check for encrypted security policies.
                        if (SecurityDisabled)
                        {
                            encoder.WriteByteString(null, null);
                            encoder.WriteString(null, null);
                        }
                        else
                        {
                            // write the local certificate/thumbprint.
                            encoder.WriteByteString(null, LocalCertificate.GetRawData(!Settings.DisableIncludeChains));

                            // write the certificate thumbprint.
                            encoder.WriteByteString(null, (byte[])ByteString.Parse(RemoteCertificate.Thumbprint));
                        }

                        // save the position of the start of the asymmetric header.
                        headerSize = encoder.Position;

                        // create the nonce.
                        ServerNonce = new byte[CryptoProvider.SecureChannelNonceLength];
                        CryptoProvider.GetRandomBytes(ServerNonce, 0, ServerNonce.Length);

                        securityTokenId++;
                        uint sequenceNumber = IncrementSequenceNumber();

                        // write the sequence header.
                        encoder.WriteUInt32(null, sequenceNumber);
                        encoder.WriteUInt32(null, RemoteRequestId);

                        // write the open channel response.
                        encoder.WriteNodeId(null, ObjectIds.OpenSecureChannelResponse_Encoding_DefaultBinary);

                        ResponseHeader responseHeader = new ResponseHeader();
                        responseHeader.RequestHandle = requestHeader.RequestHandle;
                        
                        encoder.WriteEncodeable(null, responseHeader, null);
                        encoder.WriteUInt32(null, 0);
                        encoder.WriteUInt32(null, SecureChannelId);
                        encoder.WriteUInt32(null, securityTokenId);
                        encoder.WriteDateTime(null, creationTime);
                        encoder.WriteUInt32(null, TokenLifetime);
                        encoder.WriteByteString(null, ServerNonce);

                        // write the padding.
                        EncodeAsymmetricPadding(encoder, RemoteCertificate, headerSize, sigSize);

                        // calculate the sizes of the signed and encrypted data.
                        messageSize = encoder.Position;

                        bytesToSign = messageSize - sigSize;
                        bytesToEncrypt = messageSize - headerSize;

                        // check if encryption is disabled.
                        if (!SecurityDisabled)
                        {
                            // encrypt the sequence header, body and padding.
                            cipherTextSize = CryptoProvider.GetAsymmetricEncryptedDataSize(RemoteCertificate, messageSize - headerSize);

                            // calculate the final buffer size.
                            messageSize = headerSize + cipherTextSize;
                        }

                        // update the message size.
                        encoder.Position = 4;
                        encoder.WriteUInt32(null, (UInt32)messageSize);
                        encoder.Position = messageSize;

                        // sign the message.
                        if (!SecurityDisabled)
                        {
                            CryptoProvider.AsymmetricSign(LocalCertificate, new ArraySegment<byte>(buffer, 0, bytesToSign), new ArraySegment<byte>(buffer, bytesToSign, sigSize));
                        }
                    }

                    // no encryption for discovery clients.
                    if (!SecurityDisabled)
                    {
                        // allocate a buffer to work with.
                        byte[] overflowBuffer = Settings.BufferManager.TakeBuffer(MinMessageSize, "DefaultSecureChannel.CreateOpenSecureChannelRequest");

                        try
                        {
                            // encrypt message.
                            CryptoProvider.AsymmetricEncrypt(RemoteCertificate, new ArraySegment<byte>(buffer, headerSize, bytesToEncrypt), new ArraySegment<byte>(overflowBuffer, headerSize, cipherTextSize));

                            // copy results to send buffer
                            Buffer.BlockCopy(buffer, 0, overflowBuffer, 0, headerSize);

                            // return original buffer.
                            Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.CreateOpenSecureChannelRequest");
                            buffer = overflowBuffer;
                        }
                        catch
                        {
                            // need to free a buffer.
                            Settings.BufferManager.ReturnBuffer(overflowBuffer, "DefaultSecureChannel.CreateOpenSecureChannelRequest");
                            throw;
                        }
                    }

                    PreviousTokenId = CurrentTokenId;
                    CurrentTokenId = securityTokenId;
                    TokenCreationTime = creationTime;
                    
                    // reset to allocate new symmetric keys on the next renewal.
                    IsCurrentKeySetActive = false;

                    // set the key sets.
                    if (!SecurityDisabled)
                    {
                        PreviousClientKeySet = CurrentClientKeySet;
                        CurrentClientKeySet = CreateKeySet(ServerNonce, ClientNonce);

                        PreviousServerKeySet = CurrentServerKeySet;
                        CurrentServerKeySet = CreateKeySet(ClientNonce, ServerNonce);
                    }

                    FirstTokenIssued = true;
                    return new ArraySegment<byte>(buffer, 0, messageSize);
                }
                catch (Exception)
                {
                    Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.CreateOpenSecureChannelRequest");
                    throw;
                }
            }
        }

        /// <summary>
        /// Parses the OPN response.
        /// </summary>
		/// <param name="response">The response body.</param>
        private void ParseOpenSecureChannelResponse(ArraySegment<byte> response)
        {
            int messageSize = 0;
            int startOfEncryption = 0;

            using (BinaryDecoder decoder = new BinaryDecoder(response, Settings.MessageContext))
            {
                uint messageType = decoder.ReadUInt32(null);

                if (messageType != MessageType.OpenSecureChannel)
                {
                    if (messageType == MessageType.Error)
                    {
                        throw new StatusException(ProcessErrorResponse(response));
                    }

                    throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected message when expecting a OpenSecureChannel message.");
                }

                messageSize = (int)decoder.ReadUInt32(null);

                if (messageSize > MaxIncomingBufferSize)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTooLarge, "OpenSecureChannelResponse chunk is too large.");
                }

                // check the secure channel id.
                uint secureChannelId = decoder.ReadUInt32(null);

                if (FirstTokenIssued && secureChannelId != SecureChannelId)
                {
                    throw new StatusException(StatusCodes.BadSecureChannelIdInvalid, "The security channel is invalid on renew.");
                }

                SecureChannelId = secureChannelId;

                // read and check the security policy.
                string securityPolicyUri = decoder.ReadString(null);

                if (securityPolicyUri != SecurityProfileUri)
                {
                    throw new StatusException(StatusCodes.BadSecurityPolicyRejected, "Server used the wrong SecurityProfileUri: {0}.", securityPolicyUri);
                }

                // read and check the remote certificate.
                byte[] remoteCertificateStr = decoder.ReadByteString(null);

                if (!SecurityDisabled)
                {
                    if (remoteCertificateStr == null || remoteCertificateStr.Length == 0)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "A remote certificate was not provided.");
                    }
                }

                if (!SecurityDisabled)
                {
                    Certificate receivedCertificate = new Certificate(remoteCertificateStr, true);
                    if (RemoteCertificate.Thumbprint != receivedCertificate.Thumbprint)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Server used the wrong Certificate for signing. Actual={0} Expected={1}.", receivedCertificate.Thumbprint, RemoteCertificate.Thumbprint);
                    }
                }

                // read and check the local certificate thumbprint.
                byte[] localCertificateThumbprintStr = decoder.ReadByteString(null);

                if (!SecurityDisabled)
                {
                    if (localCertificateThumbprintStr == null || localCertificateThumbprintStr.Length == 0)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "A local certificate thumbprint was not provided.");
                    }
                }

                if (!SecurityDisabled)
                {
                    ByteString localThumbprint = new ByteString(localCertificateThumbprintStr);
                    if (localThumbprint.ToString() != LocalCertificate.Thumbprint)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Server used the wrong Certificate for encryption. Actual={0} Expected={1}.", localThumbprint, LocalCertificate.Thumbprint);
                    }
                }

                // record the start of the asymmetric encryption and/or signature.
                startOfEncryption = decoder.Position;
            }

            // asymmetric decrypt the footer and move footer to the new buffer.
            byte[] buffer = AsymmetricDecrypt(response.Array, messageSize, response.Offset + startOfEncryption);

            response = (buffer == null) ? response : new ArraySegment<byte>(buffer);

            try
            {
                using (BinaryDecoder decoder = new BinaryDecoder(response.Array, response.Offset + startOfEncryption, messageSize - startOfEncryption, Settings.MessageContext))
                {
                    // read the sequence number.
                    RemoteSequenceNumber = decoder.ReadUInt32(null);
                    RemoteRequestId = decoder.ReadUInt32(null);

                    // read the response body.
                    NodeId typeId = decoder.ReadNodeId(null);

                    if (typeId != ObjectIds.OpenSecureChannelResponse_Encoding_DefaultBinary)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Invalid encoding id for OpenSecureChannelResponse.") ;
                    }

                    ResponseHeader responseHeader = new ResponseHeader();
                    responseHeader.Timestamp = decoder.ReadDateTime("Timestamp");
                    responseHeader.RequestHandle = decoder.ReadUInt32("RequestHandle");
                    responseHeader.ServiceResult = decoder.ReadStatusCode("ServiceResult");

                    responseHeader.ServiceDiagnostics = decoder.ReadDiagnosticInfo("ServiceDiagnostics");
                    responseHeader.StringTable = decoder.ReadStringArray("StringTable");

                    decoder.ReadNodeId(null);

                    if (decoder.ReadByte(null) != (byte)ExtensionObjectEncoding.None)
                    {
                        throw new StatusException(StatusCodes.BadSecurityChecksFailed, "Unexpected AdditionalHeader in ResponseHeader");
                    }

                    // check the server protocol version.
                    if (decoder.ReadUInt32(null) != ProtocolVersion)
                    {
                        throw new StatusException(StatusCodes.BadProtocolVersionUnsupported);
                    }

                    // the secure channel id is assigned on the first open.
                    if (!FirstTokenIssued)
                    {
                        SecureChannelId = decoder.ReadUInt32(null);
                    }
                    else
                    {
                        // the secure channel id cannot change on a renew.
                        uint echoSecureChannelId = decoder.ReadUInt32(null);

                        if (echoSecureChannelId != SecureChannelId)
                        {
                            throw new StatusException(StatusCodes.BadSecureChannelIdInvalid, "Server returned an incorrect channel id on renew. Actual={0} Expected={1}", echoSecureChannelId, SecureChannelId);
                        }
                    }
                
                    PreviousTokenId = CurrentTokenId;
                    CurrentTokenId = decoder.ReadUInt32(null);
                    TokenCreationTime = decoder.ReadDateTime(null);
                    TokenLifetime = decoder.ReadUInt32(null);
                    ServerNonce = decoder.ReadByteString(null);

                    if (!SecurityDisabled)
                    {
                        if (ServerNonce == null || ServerNonce.Length < CryptoProvider.SecureChannelNonceLength)
                        {
                            throw new StatusException(StatusCodes.BadNonceInvalid);
                        }
                    }
                    FirstTokenIssued = true;
                    return;
                }
            }
            finally
            {
                Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.ParseOpenSecureChannelResponse");
            }
        }

		/// <summary>
		/// Processes an OPEN response.
		/// </summary>
		/// <param name="request">The open response.</param>
		public void ProcessOpenSecureChannelResponse(ArraySegment<byte> request)
        {
            lock (m_lock)
            {
                // parse the request body.
                ParseOpenSecureChannelResponse(request);

                if (!SecurityDisabled)
                {
                    // update the key set.
                    PreviousClientKeySet = CurrentClientKeySet;
                    CurrentClientKeySet = CreateKeySet(ServerNonce, ClientNonce);

                    IsCurrentKeySetActive = true;

                    // update the key set.
                    PreviousServerKeySet = CurrentServerKeySet;
                    CurrentServerKeySet = CreateKeySet(ClientNonce, ServerNonce);
                }
            }
        }

		/// <summary>
		/// Creates a symmetric key set from a shared secret.
		/// </summary>
		/// <remarks>
		/// client key = prf(server nonce + client nonce); 
		/// server key = prf(client nonce + server nonce);
		/// </remarks>
		private KeySet CreateKeySet(byte[] secret, byte[] seed)
		{
			int signingKeyLength  = CryptoProvider.SymmetricSigningKeySize;
			int encryptingKeyLength  = CryptoProvider.SymmetricEncryptingKeySize;
			int initializationVectorSize = CryptoProvider.SymmetricBlockSize;
			
			// generate the derived keys.
			byte[][] keys = CryptoProvider.DerviveKeys(secret, seed, new int[] {signingKeyLength, encryptingKeyLength, initializationVectorSize});

			// return the initialized key set.
			return new KeySet()
			{
                SigningKey = keys[0],
                EncryptingKey = keys[1],
                InitializationVector = keys[2]
            };			
		}
		#endregion

		#region Message Encoding/Decoding Methods

		/// <summary>
		/// Prepares an encodeable object for transmission as a UA-TCP message.
		/// </summary>
		/// <param name="requestId">Receives the request id assigned to the request.</param>
		/// <param name="request">The request.</param>
		/// <returns>The encoded request.</returns>
		public BufferCollection CreateRequest(IServiceRequest request, out uint requestId)
        {
            try
            {
                // get the active key set.
                KeySet keyset = SelectKeySetForRequest();

                // get a new request id.
                requestId = IncremenRequestId();
                
                return CreateMessage(requestId, request, keyset);
            }
            catch (StatusException e)
            {
                if (e.StatusCode == StatusCodes.BadResponseTooLarge)
                {
                    throw new StatusException(StatusCodes.BadRequestTooLarge, e.Message);
                }

                throw;
            }
        }

		/// <summary>
		/// Prepares an encodeable object for transmission as a UA-TCP message.
		/// </summary>
		/// <param name="requestId">The requestId associated with the response.</param>
		/// <param name="request">The request.</param>
		/// <param name="response">The response.</param>
		/// <returns>The encoded response.</returns>
		public BufferCollection CreateResponse(uint requestId, IServiceRequest request, IServiceResponse response)
        {
            // get the active key set.
            KeySet keyset = SelectKeySetForResponse();
                
            // write the message to a list of chunks.
            return CreateMessage(requestId, response, keyset);
        }
		#endregion

		#region Close SecureChannel

		/// <summary>
		/// Creates a close request.
		/// </summary>
		public ArraySegment<byte> CreateCloseRequest()
        {
            // get the active key set.
            KeySet keyset = SelectKeySetForRequest();

            // get a new request id.
            uint requestId = IncremenRequestId();

            CloseSecureChannelRequest request = new CloseSecureChannelRequest();

            // write the message to a list of chunks.
            return CreateMessage(requestId, request, keyset, true)[0];
        }
        #endregion

		#region Message Encoding Methods

		/// <summary>
		/// Adds the necessary security to the encodeable message.
		/// </summary>
		private BufferCollection CreateMessage(uint requestId, IEncodeable message, KeySet keyset, bool isCloseMessage = false)
        {
            // need to calculate the total body size in advance.
            int headerSize = SymmetricHeaderSize;
            int paddingSize = 0;

            // the buffer size that can go in a chunk.
            int chunkBufferSize = (int)MaxOutgoingBufferSize;

            if (!SecurityDisabled)
            {
                paddingSize += CryptoProvider.GetSymmetricSignatureSize();

                if (SecurityMode == MessageSecurityMode.SignAndEncrypt)
                {
                    // a byte is required for the padding size.
                    paddingSize++;

                    // ensure the buffer size is a mulitple of the block size.
                    chunkBufferSize = (chunkBufferSize - UnencryptedSymmetricHeaderSize) - ((chunkBufferSize - UnencryptedSymmetricHeaderSize) % (CryptoProvider.SymmetricBlockSize)) + UnencryptedSymmetricHeaderSize;
                }
            }

            // create list to hold the chunks.
            BufferCollection chunksToSend = null;

            // write the message to a stream managed by a buffer collection.
            if (message != null)
            {
                BufferStream ostrm = new BufferStream(Settings.BufferManager, chunkBufferSize, (int)MaxOutgoingChunkCount, headerSize, paddingSize);

                using (ostrm)
                {
                    BinaryEncoder.EncodeMessage(message, ostrm, Settings.MessageContext);
                }

                // get the chunks.
                chunksToSend = ostrm.Buffers;
            }

            // empty chunk needs some space at the front.
            else
            {
                // take a buffer.
                chunksToSend = new BufferCollection(new ArraySegment<byte>(Settings.BufferManager.TakeBuffer(chunkBufferSize, "DefaultSecureChannel.CreateMessage"), headerSize, 0));
            }

            // calculate the chunk body sizes.
            int signatureSize = CryptoProvider.GetSymmetricSignatureSize();

            // write the headers into the chunks.
            for (int ii = 0; ii < chunksToSend.Count; ii++)
            {
                // encode the header.
                int end = 0;
                int start = 0;
                ArraySegment<byte> buffer = chunksToSend[ii];

                using (BinaryEncoder encoder = new BinaryEncoder(buffer.Array, 0, chunkBufferSize, Settings.MessageContext))
                {
                    // calculate the size of the data to be encrypted.
                    end = buffer.Count;
                    end += headerSize;
                    end += paddingSize;

                    // write the message header.
                    encoder.WriteUInt32(null, isCloseMessage ? MessageType.CloseSecureChannelFinal : MessageType.SecureMessageFinal);
                    encoder.WriteUInt32(null, 0); // will be overwritten below.
                    encoder.WriteUInt32(null, SecureChannelId);
                    encoder.WriteUInt32(null, IsCurrentKeySetActive ? CurrentTokenId : PreviousTokenId);

                    start = encoder.Position;

                    // write the sequence header.
                    uint requestSequence = IncrementSequenceNumber();
                    encoder.WriteUInt32(null, requestSequence);
                    encoder.WriteUInt32(null, requestId);

                    // need to move to the end to write padding.
                    encoder.Position = buffer.Count + buffer.Offset;
                
                    // check if padding is required for symmetric encryption.
                    if (SecurityMode == MessageSecurityMode.SignAndEncrypt)
                    {
                        byte paddingByte = (byte)CryptoProvider.GetSymmetricPadding(end - start);

                        // write the padding.
                        if (paddingByte > 0)
                        {
                            for (int jj = 0; jj < paddingByte; jj++)
                            {
                                encoder.WriteByte(null, paddingByte);
                            }

                            end += paddingByte;
                        }

                        // write the padding size.
                        encoder.WriteByte(null, paddingByte);
                    }

                    // update the message size.
                    encoder.Position = 4;
                    encoder.WriteInt32(null, end);
                    encoder.Position = end;
                }

                // check if message was split into many chunks.
                if (ii < chunksToSend.Count-1)
                {
                    buffer.Array[3] = (byte)'C';
                }

                // check for encryption.
                if (!SecurityDisabled)
                {
                    // calculate the signature.
                    CryptoProvider.SymmetricSign(keyset.SigningKey, new ArraySegment<byte>(buffer.Array, 0, end - signatureSize), new ArraySegment<byte>(buffer.Array, end - signatureSize, signatureSize));
                }

                // check if encrypting.
                if (SecurityMode == MessageSecurityMode.SignAndEncrypt)
                {
                    byte[] overflowBuffer = Settings.BufferManager.TakeBuffer(end, "DefaultSecureChannel.CreateRequest");
                
                    try
                    {
                        CryptoProvider.SymmetricEncrypt(keyset.EncryptingKey, keyset.InitializationVector, new ArraySegment<byte>(buffer.Array, start, end - start), new ArraySegment<byte>(overflowBuffer, start, end - start));

                        Buffer.BlockCopy(buffer.Array, 0, overflowBuffer, 0, start);

                        // output list now has new buffer.
                        Settings.BufferManager.ReturnBuffer(buffer.Array, "DefaultSecureChannel.CreateRequest");
                        chunksToSend[ii] = new ArraySegment<byte>(overflowBuffer, 0, end);
                    }
                    catch
                    {
                        Settings.BufferManager.ReturnBuffer(overflowBuffer, "DefaultSecureChannel.CreateRequest");
                        throw;
                    }
                }

                // no encryption required.
                else
                {
                    chunksToSend[ii] = new ArraySegment<byte>(buffer.Array, 0, end);
                }
            }

            // return buffer collection.
            return chunksToSend;
        }

		/// <summary>
		/// Processes a message chunk 
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>The object in the request.</returns>
		public ProcessRequestData ProcessRequest(ArraySegment<byte> request)
        {
            uint requestId = 0;
            bool aborted = false;

            IEncodeable message = null;

            try
            {
                message = ProcessMessage(request.Array, request.Offset, request.Count, true, out requestId, out aborted);

                if (message != null && !(message is IServiceRequest))
                {
                    throw new StatusException(StatusCodes.BadServiceUnsupported, "The request type is not valid.");
                }

                ProcessRequestData requestData = new ProcessRequestData();
                requestData.Request = (IServiceRequest)message;
                requestData.Aborted = aborted;
                requestData.RequestId = requestId;

                return requestData;
            }
            catch (Exception)
            {
                // return all cached chunks.
                foreach (ArraySegment<byte> buffer in m_cache)
                {
                    Settings.BufferManager.ReturnBuffer(buffer.Array, "DefaultSecureChannel.ProcessMessage");
                }
            
                m_cache.Clear();

                Settings.BufferManager.ReturnBuffer(request.Array, "DefaultSecureChannel.ProcessRequest");
                throw;
            }
        }

		/// <summary>
		/// Processes a message chunk.
		/// </summary>
		/// <param name="response">The response.</param>
		/// <returns>The object in the response.</returns>
		public ProcessResponseData ProcessResponse(ArraySegment<byte> response)
        {
            uint requestId = 0;
            bool aborted = false;
            
            IEncodeable message = null;

            try
            {
                message = ProcessMessage(response.Array, response.Offset, response.Count, false, out requestId, out aborted);

                if (message != null && !(message is IServiceResponse))
                {
                    throw new StatusException(StatusCodes.BadServiceUnsupported, "The response type is not valid.");
                }

                ProcessResponseData responseData = new ProcessResponseData();
                responseData.Response = (IServiceResponse)message;
                responseData.Aborted = aborted;
                responseData.RequestId = requestId;

                return responseData;
            }
            catch
            {
                // return all cached chunks.
                foreach (ArraySegment<byte> buffer in m_cache)
                {
                    Settings.BufferManager.ReturnBuffer(buffer.Array, "DefaultSecureChannel.ProcessMessage");
                }
            
                m_cache.Clear();

                Settings.BufferManager.ReturnBuffer(response.Array, "DefaultSecureChannel.ProcessResponse");
                throw;
            }
        }

		/// <summary>
		/// Closed request.
		/// </summary>
		public void ProcessCloseRequest(ArraySegment<byte> request)
		{
            try
            {
                uint requestId = 0;
                bool aborted = false;

                ProcessMessage(request.Array, request.Offset, request.Count, true, out requestId, out aborted);
            }
            catch
            {
                Settings.BufferManager.ReturnBuffer(request.Array, "DefaultSecureChannel.ProcessCloseRequest");
                throw;
            }
        }

        /// <summary>
        /// Processes a message chunk.
        /// </summary>
		/// <param name="message">The message.</param>
		/// <param name="offset">The offset to the start of the message.</param>
        /// <param name="size">The size.</param>
		/// <param name="isRequest">True if the caller is a server processing a request.</param>
		/// <param name="requestId">The request id.</param>
		/// <param name="aborted">True if message was aborted by client.</param>
		/// <returns>The object in the request.</returns>
        private IEncodeable ProcessMessage(byte[] message, int offset, int size, bool isRequest, out uint requestId, out bool aborted)
        {
            requestId = 0;
            aborted = false;
            
            uint messageType = 0;
            uint secureChannelId = 0;
            uint tokenId = 0;
            
            int messageSize = 0;
            int actualMessageSize = 0;
            int startOfEncryption = 0;
            
            byte[] buffer = null;
            
            // must obtain keys for processing.
            KeySet keyset;

            // parse the message header.
            using (BinaryDecoder decoder = new BinaryDecoder(message, offset, size, Settings.MessageContext))
            {
                messageType = decoder.ReadUInt32(null);
                
                if (messageType != MessageType.SecureMessageFinal && 
                    messageType != MessageType.SecureMessageChunk &&
                    messageType != MessageType.CloseSecureChannelFinal &&
                    messageType != MessageType.SecureMessageAbort)
                {
                    if (messageType == MessageType.Error)
                    {
                        throw new StatusException(ProcessErrorResponse(new ArraySegment<byte>(message, offset, size)));
                    }

                    throw new StatusException(StatusCodes.BadTcpMessageTypeInvalid, "Unexpected message when expecting a Acknowledge message.");
                }

                messageSize = (int)decoder.ReadUInt32(null);

                if (messageSize > MaxIncomingBufferSize)
                {
                    throw new StatusException(StatusCodes.BadTcpMessageTooLarge, "Message chunk is too large.");
                }

                secureChannelId = decoder.ReadUInt32(null);
                tokenId = decoder.ReadUInt32(null);

                if (secureChannelId == 0 || secureChannelId != SecureChannelId)
                {
                    throw new StatusException(StatusCodes.BadSecureChannelIdInvalid);
                }

                if (tokenId != 0 && tokenId != CurrentTokenId && tokenId != PreviousTokenId)
                {
                    throw new StatusException(StatusCodes.BadSecureChannelTokenUnknown);
                }

                startOfEncryption = decoder.Position;
            }

            // must process token id exactly as received in the UA-TCP header.
            keyset = isRequest ? SelectKeySetForRequest(tokenId) : SelectKeySetForResponse(tokenId);
            
            actualMessageSize = messageSize;

            // check if message needs to be decrypted.
            if (SecurityMode == MessageSecurityMode.SignAndEncrypt)
            {
                buffer = Settings.BufferManager.TakeBuffer(messageSize, "DefaultSecureChannel.ProcessMessage");

                try
                {
                    CryptoProvider.SymmetricDecrypt(keyset.EncryptingKey, keyset.InitializationVector, new ArraySegment<byte>(message, offset + startOfEncryption, messageSize-startOfEncryption), new ArraySegment<byte>(buffer, startOfEncryption, messageSize-startOfEncryption));

                    // copy the decrypted data back into the message.
                    Buffer.BlockCopy(buffer, startOfEncryption, message, offset + startOfEncryption, messageSize - startOfEncryption);

                    Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.ProcessMessage");
                }
                catch (Exception e)
                {
                    Settings.BufferManager.ReturnBuffer(buffer, "DefaultSecureChannel.ProcessMessage");
                    throw new StatusException(StatusCodes.BadSecurityChecksFailed, e.Message);
                }
            }

            // check signature.
            if (!SecurityDisabled)
            {
                // check signature.
                int signatureSize = CryptoProvider.GetSymmetricSignatureSize();

                if (!CryptoProvider.SymmetricVerify(keyset.SigningKey, new ArraySegment<byte>(message, offset, messageSize - signatureSize), new ArraySegment<byte>(message, (offset + messageSize)-signatureSize, signatureSize)))
                {
                    throw new StatusException(StatusCodes.BadSecurityChecksFailed, "A valid signature was not provided.");
                }

                actualMessageSize = messageSize - signatureSize;

                // extract the padding.
                if (SecurityMode == MessageSecurityMode.SignAndEncrypt)
                {
                    int paddingEnd = offset + messageSize - signatureSize - 1;
                    byte paddingSize = message[paddingEnd];

                    if (paddingSize > 0)
                    {
                        for (int ii = paddingEnd; ii >= paddingEnd-paddingSize; ii--)
                        {
                            if (message[ii] != paddingSize)
                            {
                                throw new StatusException(StatusCodes.BadSecurityChecksFailed, "The padding is not valid.");
                            }
                        }
                    }

                    actualMessageSize -= paddingSize + 1;
                }
            }

            uint sequenceNumber = 0;
            
            lock (m_lock)
            {
                // save the chunk.
                using (BinaryDecoder decoder = new BinaryDecoder(message, offset + UnencryptedSymmetricHeaderSize, actualMessageSize-UnencryptedSymmetricHeaderSize, Settings.MessageContext))
                {
                    sequenceNumber = decoder.ReadUInt32(null);
                    requestId = decoder.ReadUInt32(null);

                    // check the sequence number.
                    if (sequenceNumber != RemoteSequenceNumber + 1)
                    {
                        throw new StatusException(StatusCodes.BadSequenceNumberInvalid, String.Format("The sequence number is not valid. SCID={0} [{1} != {2}]", SecureChannelId, sequenceNumber, RemoteSequenceNumber));
                    }

                    RemoteSequenceNumber = sequenceNumber;

                    // reset the cache if this is a new request.
                    if (requestId != RemoteRequestId || messageType == MessageType.CloseSecureChannelFinal || messageType == MessageType.SecureMessageAbort)
                    {
                        if (m_cache.Count > 0)
                        {
                            foreach (ArraySegment<byte> buffer2 in m_cache)
                            {
                                Settings.BufferManager.ReturnBuffer(buffer2.Array, "DefaultSecureChannel.ProcessMessage");
                            }

                            m_cache.Clear();
                        }
                    
                        RemoteRequestId = requestId;
                    }

                    if (messageType == MessageType.CloseSecureChannelFinal || messageType == MessageType.SecureMessageAbort)
                    {
                        Settings.BufferManager.ReturnBuffer(message, "DefaultSecureChannel.ProcessMessage");
                        aborted = (messageType == MessageType.SecureMessageAbort);
                        return null;
                    }

                    // check if chunks is too many.
                    if (m_cache.Count >= MaxIncomingChunkCount)
                    {
                        throw new StatusException(isRequest?StatusCodes.BadRequestTooLarge:StatusCodes.BadResponseTooLarge, String.Format("MaxIncomingChunkCount ({0}) exceeded.", MaxIncomingChunkCount));
                    }

                    m_cache.Add(new ArraySegment<byte>(message, offset+SymmetricHeaderSize, actualMessageSize - SymmetricHeaderSize));

                    // all chunks not yet received.
                    if (messageType == MessageType.SecureMessageChunk)
                    {
                        return null;
                    }
                }

                // get chunks.
                BufferCollection chunksToProcess = m_cache;

                // decode the message.
                IEncodeable encodeable = null;
                
                // write the messages to a stream managed by a buffer collection.
                using (BinaryDecoder decoder = new BinaryDecoder(new BufferStream(chunksToProcess), Settings.MessageContext))
                {
                    encodeable = decoder.DecodeMessage(null);
                }

                // return all of the buffers.
                foreach (ArraySegment<byte> buffer2 in m_cache)
                {
                    Settings.BufferManager.ReturnBuffer(buffer2.Array, "DefaultSecureChannel.ProcessMessage");
                }

                m_cache.Clear();

                return encodeable;
            }
        }
        #endregion

        #region Private Members

        private class KeySet
        {
            // the key used to sign messages.
            public byte[] SigningKey;

            // the key used to encrypt messages.
            public byte[] EncryptingKey;

            // the initialization vector.
            public byte[] InitializationVector;
        }

        /// <summary>
        /// The UA TCP message types.
        /// </summary>
        private static class MessageType
        {
            // HELF
            public const uint Hello = 0x464C4548;

            // ACKF
            public const uint Acknowledge = 0x464B4341;

            // ERRF
            public const uint Error = 0x46525245;

            // OPNF
            public const uint OpenSecureChannel = 0x464E504F;

            // MSGF
            public const uint SecureMessageFinal = 0x4647534D;

            // MSGC
            public const uint SecureMessageChunk = 0x4347534D;

            // MSGA
            public const uint SecureMessageAbort = 0x4147534D;

            // CLOF
            public const uint CloseSecureChannelFinal = 0x464F4C43;
        }
        #endregion
    }
}
