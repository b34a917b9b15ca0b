// Stand-in for the OPC UA SDK (NormeTra.UaBase): settings, event arguments, results and states of the UA-TCP transport layer.
using System;
using System.Net;

namespace NormeTra.UaBase
{
    public enum ListenerState
    {
        Idle,
        Listening,
        Stopped,
        Disposed
    }

    public enum ConnectionState
    {
        Created,
        Connected,
        Disconnected,
        Disposed
    }

    public enum SecurityTokenRequestType
    {
        Issue = 0,
        Renew = 1
    }

    public enum RequestEncoding
    {
        Binary
    }

    public delegate void ThreadPoolEventHandler(object request, StatusCode error);

    public class ProtocolListenerSettings
    {
        public int MaxMessageChunkSize { get; set; }
    }

    public class TcpProtocolListenerSettings : ProtocolListenerSettings
    {
        public IPAddress NetworkInterface { get; set; }
        public int Port { get; set; }
    }

    public class TcpProtocolMessage : IProtocolMessage
    {
        public TcpProtocolMessage(ArraySegment<byte> body)
        {
            Body = body;
        }

        public ArraySegment<byte> Body { get; private set; }
        public bool DoNotReleaseBuffer { get; set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(TapTcpConnection connection, TcpProtocolMessage message)
        {
            Connection = connection;
            Message = message;
        }

        public TapTcpConnection Connection { get; private set; }
        public TcpProtocolMessage Message { get; private set; }
    }

    public class ConnectionStateChangeEventArgs : EventArgs
    {
        public ConnectionStateChangeEventArgs(TapTcpConnection connection, StatusCode error)
        {
            Connection = connection;
            Error = error;
        }

        public TapTcpConnection Connection { get; private set; }
        public StatusCode Error { get; private set; }
    }

    public class ProcessRequestData
    {
        public IServiceRequest Request { get; set; }
        public uint RequestId { get; set; }
        public bool Aborted { get; set; }
    }

    public class ProcessResponseData
    {
        public IServiceResponse Response { get; set; }
        public uint RequestId { get; set; }
        public bool Aborted { get; set; }
    }
}
