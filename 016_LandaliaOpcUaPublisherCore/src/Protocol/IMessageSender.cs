namespace Landalia.OpcUaPublisher.Core.Protocol
{
    public interface IMessageSender
    {
        string ErrorMessage { get; }
        SenderStatus Status { get; }
        ConnectionParameter Connection { get; }

        void ConnectClient();
        void DisconnectClient();

        void Send(NetworkMessage message);

        /// <summary>
        /// Create a new reconfigured instance.
        /// </summary>
        IMessageSender WithConnectionParameter(ConnectionParameter connection);
    }

    public enum SenderStatus
    {
        NotConnected,
        StandardConnection,
        AdvancedConnectionTriggered,
        /// <summary>
        /// The numbers may be stored or compared, so keep them fixed.
        /// </summary>
        Disconnected = 3,
        AdvancedConnection = 4,
        Failed = 5,
        Disabled = 6
    }
}
