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
        None,
        StandardConnection,
        AdvancedConnectionTriggered,
        /// <summary>
        /// The explicit values leave 3 unused; the numbers may be stored or compared, so keep them
        /// fixed.
        /// </summary>
        AdvancedConnection = 4,
        Error = 5,
        Disabled = 6
    }
}
