// Stand-in for the OPC UA SDK (NormeTra.UaBase): the transport, secure channel and server interfaces that 025's classes implement.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    public interface IProtocolMessage
    {
    }

    public interface IProtocolConnection : IDisposable
    {
        BufferManager BufferManager { get; }
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
        void SendMessage(ArraySegment<byte> buffer, IProtocolMessage request = null);
        void SendMessage(IList<ArraySegment<byte>> buffers, IProtocolMessage request = null);
        Task DisconnectAsync(ArraySegment<byte> message, CancellationToken ct);
    }

    public interface IProtocolListener : IDisposable
    {
        ProtocolListenerSettings Settings { get; }
        ListenerState State { get; }
        string TransportProfileUri { get; }
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
        event EventHandler<ConnectionStateChangeEventArgs> ConnectionOpened;
        event EventHandler<ConnectionStateChangeEventArgs> ConnectionClosed;
        Task ListenAsync(CancellationToken ct);
        Task<IProtocolConnection> ConnectAsync(Uri endpointUrl, CancellationToken ct);
    }

    public interface IProtocolFactory : IDisposable
    {
        ProtocolListenerSettings CreateListenerSettings(ApplicationInstanceBase application, string transportProfileUri, Uri endpointUrl);
        ProtocolListenerSettings CreateChannelSettings(ApplicationInstanceBase application, EndpointDescription endpoint);
        void SetTransportProfile(ApplicationInstanceBase application, EndpointDescription endpoint);
        IProtocolListener CreateListener(ProtocolListenerSettings settings);
    }

    public interface ISecureChannel : IDisposable
    {
        Uri EndpointUrl { get; }
        MessageSecurityMode SecurityMode { get; }
        string SecurityProfileUri { get; }
        ICertificate RemoteCertificate { get; }
        ICertificate LocalCertificate { get; }
        uint SecureChannelId { get; }
        uint TokenLifetime { get; }
        ArraySegment<byte> CreateHello(string endpointUrl, MessageSecurityMode securityMode = MessageSecurityMode.None, string securityProfileUri = null, ICertificate remoteCertificate = null);
        ArraySegment<byte> ProcessHello(ArraySegment<byte> request);
        void ProcessAcknowledge(ArraySegment<byte> request);
        ArraySegment<byte> CreateErrorResponse(uint errorCode, string reason);
        ArraySegment<byte> CreateOpenSecureChannelRequest(SecurityTokenRequestType requestType);
        ArraySegment<byte> ProcessOpenSecureChannelRequest(ArraySegment<byte> request);
        void ProcessOpenSecureChannelResponse(ArraySegment<byte> request);
        BufferCollection CreateRequest(IServiceRequest request, out uint requestId);
        BufferCollection CreateResponse(uint requestId, IServiceRequest request, IServiceResponse response);
        ArraySegment<byte> CreateCloseRequest();
        ProcessRequestData ProcessRequest(ArraySegment<byte> request);
        ProcessResponseData ProcessResponse(ArraySegment<byte> response);
        void ProcessCloseRequest(ArraySegment<byte> request);
    }

    public interface ITransportChannel : IDisposable
    {
        MessageSecurityMode SecurityMode { get; }
        string SecurityProfileUri { get; }
        EndpointDescription EndpointDescription { get; }
        EndpointConfiguration EndpointConfiguration { get; }
        MessageContext MessageContext { get; set; }
        int DefaultOperationTimeout { get; set; }
        void Initialize(Uri url, TransportChannelSettings settings);
        void Close();
        IServiceResponse SendRequest(IServiceRequest request);
        IAsyncResult BeginSendRequest(IServiceRequest request, AsyncCallback callback, object callbackData);
        IServiceResponse EndSendRequest(IAsyncResult result);
        Task<IServiceResponse> SendRequestAsync(IServiceRequest request);
    }

    public interface ITransportListener : IDisposable
    {
        event EventHandler<TransportMessageEventArgs> MessageReceived;
        void Open(Uri endpointUrl, TransportListenerSettings settings);
        void Close();
    }

    public interface ITransportListenerMessage
    {
        string SecureChannelId { get; }
        Uri EndpointUrl { get; }
        EndpointDescription EndpointDescription { get; }
        ICertificate RemoteCertificate { get; }
        ICertificate LocalCertificate { get; }
        string SecurityProfileUri { get; }
        MessageSecurityMode SecurityMode { get; }
        string TransportProfileUri { get; }
        RequestEncoding Encoding { get; }
        IServiceRequest Request { get; }
        void ProcessingComplete(IServiceResponse response);
    }

    public interface IEndpointIncomingRequest
    {
        SecureChannelContext SecureChannelContext { get; }
        IServiceRequest Request { get; }
        void CallSynchronously();
        void OperationCompleted(IServiceResponse response, StatusCode error);
    }

    public interface IServerBase : IDisposable
    {
    }
}
