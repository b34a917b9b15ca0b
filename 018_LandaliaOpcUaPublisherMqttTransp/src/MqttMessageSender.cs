/*
 * Sends network messages through one lazily created MqttObserver and works out the sender status
 * from its client after each connect or send. A sender gets a connection only through
 * WithConnectionParameter, which returns a new sender with the same scheme instead of changing
 * this one. Send creates the observer on first use, and DisconnectClient or Dispose throw it away,
 * so the next Send builds a new one.
 */
using System;
using System.Threading.Tasks;
using Landalia.OpcUaPublisher.Core.Protocol;

namespace Landalia.OpcUaPublisher.MqttTransport
{
    // The publisher's sender for the mqtt/mqtts schemes: publishes network messages through an MqttObserver and keeps its connection status.
    public sealed class MqttMessageSender : IMessageSender, IDisposable
    {
        private readonly string scheme;

        /// <summary>
        /// Null until the first ConnectClient or Send, and null again after DisconnectClient.
        /// </summary>
        private MqttObserver observer;

        public MqttMessageSender(string scheme)
        {
            this.scheme = scheme;
        }

        public string ErrorMessage => observer?.ErrorMessage;

        public SenderStatus Status { get; private set; } = SenderStatus.NotConnected;

        public ConnectionParameter Connection { get; private set; }

        public void ConnectClient()
        {
            if (observer == null)
            {
                observer = new MqttObserver(Connection);
                // Only a drop of a client that had been connected sets Disconnected; a connect
                // attempt that fails is left to UpdateStatus, which reports Failed.
                observer.Client.DisconnectedAsync += args =>
                {
                    if (args.ClientWasConnected)
                    {
                        Status = SenderStatus.Disconnected;
                    }

                    return Task.CompletedTask;
                };
            }
            else
            {
                // A later ConnectClient reuses the existing observer and asks it to reconnect
                // instead of building a new client.
                observer.ConnectClient();
            }

            UpdateStatus();
        }

        public void DisconnectClient()
        {
            observer?.Dispose();
            observer = null;
            Status = SenderStatus.Disconnected;
        }

        public void Send(NetworkMessage message)
        {
            if (observer == null)
            {
                ConnectClient();
            }

            observer?.OnNext(message);
            UpdateStatus();
        }

        public IMessageSender WithConnectionParameter(ConnectionParameter connection)
        {
            // The connection is set only here, and this sender keeps its own connection.
            return new MqttMessageSender(scheme) { Connection = connection };
        }

        public void Dispose()
        {
            DisconnectClient();
        }

        private void UpdateStatus()
        {
            // Dispose (ClearSenderCash on a configuration change) may run while a Send waits on a connect: a disposed
            // sender has no observer and stays Disconnected.
            var current = observer;
            if (current == null)
            {
                return;
            }

            if (!current.Client.IsConnected)
            {
                Status = SenderStatus.Failed;
            }
            else
            {
                Status = Connection.AdvancedAccessRights ? SenderStatus.AdvancedConnection : SenderStatus.StandardConnection;
            }
        }
    }
}
