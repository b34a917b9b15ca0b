/*
 * Publishes observed NetworkMessages to an MQTT broker through one MQTTnet client. The constructor
 * builds the client options from the connection's URI and properties, creates the client, hooks
 * log-only event handlers, connects synchronously and only then creates the inner observer. The
 * OnNext, OnError and OnCompleted calls forward to that inner observer, which turns each message
 * into an MQTT application message, reconnects if needed and blocks until the publish finishes.
 * Connection failures do not throw; their first message is kept in ErrorMessage. For mqtts
 * addresses, the server certificate goes through CertificateValidator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.Protocol;
using MQTTnet;
using MQTTnet.Protocol;
using NormeTra.UaBase;
using System.Reactive;
using System.Net.Security;
using System.Security.Authentication;
using MQTTnet.Diagnostics;

// ReSharper disable once CheckNamespace
namespace Landalia.OpcUaPublisher.MqttTransport
{
    public sealed class MqttObserver : IObserver<NetworkMessage>, IDisposable
    {
        public MqttObserver(ConnectionParameter connection)
        {
            LandaliaLogger.Debug("Create MqttObserver");

            ClientOptions = CreateMqttClientOptions(connection);

            var mqttFactory = new MqttClientFactory();
            Client = mqttFactory.CreateMqttClient(new MqttLogger(ClientOptions));

            Client.ConnectedAsync += args =>
            {
                LandaliaLogger.Info($"Connected  SessionPresent = {args.ConnectResult.IsSessionPresent}");
                return Task.CompletedTask;
            };

            Client.DisconnectedAsync += args =>
            {
                LandaliaLogger.Info($"Disconnected {args.Exception}");
                return Task.CompletedTask;
            };

            Client.ApplicationMessageReceivedAsync += args =>
            {
                LandaliaLogger.ProgramFlow("ApplicationMessageReceived ClientId=" + args.ClientId + " Message=" + args.ApplicationMessage.Topic);
                return Task.CompletedTask;
            };

            // ConnectClient is called before CreateInnerObserver, and it catches connect failures,
            // so the object is still constructed when the broker cannot be reached; ErrorMessage
            // then holds the reason.
            ConnectClient();
            InnerObserver = CreateInnerObserver();
        }

        public IMqttClient Client { get; }

        public IObserver<NetworkMessage> InnerObserver { get; }

        internal MqttClientOptions ClientOptions { get; }

        internal string ErrorMessage { get; private set; }

        public void Dispose()
        {
            // Only the client is disposed; the inner observer is not completed here.
            Client?.Dispose();
        }

        public void OnCompleted()
        {
            InnerObserver.OnCompleted();
        }

        public void OnError(Exception error)
        {
            InnerObserver.OnError(error);
        }

        public void OnNext(NetworkMessage value)
        {
            InnerObserver.OnNext(value);
        }

        private static MqttClientOptions CreateMqttClientOptions(ConnectionParameter connection)
        {
            string userName = null;
            string password = null;
            int? port = null;
            var portAsString = connection.Address.GetComponents(UriComponents.Port, UriFormat.Unescaped);
            var authentication =
                connection.Address.GetComponents(UriComponents.UserInfo, UriFormat.Unescaped);
            if (authentication != string.Empty)
            {
                if (authentication.Contains(":"))
                {
                    var split = authentication.Split(new[] {':'}, 2);
                    userName = split[0];
                    password = split.Length > 1 ? split[1] : null;
                }
                else
                {
                    userName = authentication;
                }
            }

            // The broker logon configured on the server comes as the connection properties UserName and Password.
            userName = userName ?? GetConnectionProperty(connection, "UserName") as string;
            password = password ?? GetConnectionProperty(connection, "Password") as string;

            if (!string.IsNullOrEmpty(portAsString))
            {
                // Uri reports the port only as digits, and an empty string means none was given;
                // port then stays null and is passed on to WithTcpServer unchanged.
                port = Int32.Parse(portAsString);
            }

            // A new GUID per instance gives each observer its own client ID. The keep-alive is
            // twice the connection's value, so 10 seconds becomes 20.
            var builder = new MqttClientOptionsBuilder()
                .WithClientId(Guid.NewGuid().ToString())
                .WithTcpServer(connection.Address.Host, port)
                .WithCredentials(userName, password)
                .WithKeepAlivePeriod(TimeSpan.FromSeconds(connection.KeepAlive.TotalSeconds*2));

            if (connection.TransportSchema == "mqtts")
            {
                // A missing TrustedCertificates property gives an empty list, so only the other
                // validation paths can accept the server.
                var thumbprints = (GetConnectionProperty(connection, "TrustedCertificates") as IEnumerable<string>)?.ToList() ?? new List<string>();
                builder.WithTlsOptions(tls => tls.UseTls(true).WithCertificateValidationHandler(args => IsValidCertificate(args, thumbprints)));
            }

            return builder.Build();
        }

        private static object GetConnectionProperty(ConnectionParameter connection, string name)
        {
            // Returns the value of the first property whose key name matches, or null when there
            // are no properties or none match.
            return connection.ConnectionProperties?.FirstOrDefault(property => property.Key?.Name == name)?.Value.Value;
        }

        private static bool IsValidCertificate(MqttClientCertificateValidationEventArgs args, IList<string> thumbprints)
        {
            var validator = new CertificateValidator(new X509Certificate2(args.Certificate), args.Chain);
            // Checks short-circuit in this order: a handshake with no policy errors, a listed
            // thumbprint, or else a chain with only tolerated statuses, a subject role and a CA
            // matching the embedded root, all three required.
            return args.SslPolicyErrors == SslPolicyErrors.None || validator.IsTrustedCertificate(thumbprints) ||
                   (validator.IsChainValid() && validator.IsLandaliaMqttCertificate() && validator.IsLandaliaSigned());
        }

        internal void ConnectClient()
        {
            try
            {
                // Wait blocks the caller and wraps the connect failure in an AggregateException.
                // ErrorMessage is reset only after a successful connect.
                Client.ConnectAsync(ClientOptions).Wait();
                ErrorMessage = null;

                LandaliaLogger.Debug($"Connected {ClientOptions?.ClientId} to {ClientOptions?.ChannelOptions}");
            }

            catch (AggregateException ex)
            {
                ErrorMessage = ex.InnerExceptions.First().Message;
                if (ex.InnerExceptions.Count > 1)
                {
                    var details = new StringBuilder();
                    // Handle returns true for every inner exception, so nothing is rethrown; it
                    // only builds the details text.
                    ex.Handle(e =>
                    {
                        details.Append("\r\nInnerError: " + e.Message);
                        return true;
                    });

                    LandaliaLogger.Error(
                        $"MqttObserver {ClientOptions?.ClientId} ClientConnect() failed: {ex.Message}! Details:{details}");
                }
                else
                {
                    LandaliaLogger.Error("MqttObserver " + ClientOptions?.ClientId + " ClientConnect() failed: " + ex.Message +
                                          "! Details:" +
                                          ex.InnerExceptions.First().Message);
                }
            }
        }

        private MqttQualityOfServiceLevel ConvertQoS(BrokerTransportQualityOfService requestedDeliveryGuarantee)
        {
            switch (requestedDeliveryGuarantee)
            {
                // NotSpecified and BestEffort both map to QoS 0.
                case BrokerTransportQualityOfService.NotSpecified:
                {
                    return MqttQualityOfServiceLevel.AtMostOnce;
                }
                case BrokerTransportQualityOfService.BestEffort:
                {
                    return MqttQualityOfServiceLevel.AtMostOnce;
                }
                case BrokerTransportQualityOfService.AtLeastOnce:
                {
                    return MqttQualityOfServiceLevel.AtLeastOnce;
                }
                case BrokerTransportQualityOfService.AtMostOnce:
                {
                    return MqttQualityOfServiceLevel.AtMostOnce;
                }
                case BrokerTransportQualityOfService.ExactlyOnce:
                {
                    return MqttQualityOfServiceLevel.ExactlyOnce;
                }
                default:
                    // A value outside the enum throws here. Inside the inner observer this is not
                    // an AggregateException, so the general catch logs it and the message is
                    // dropped.
                    throw new ArgumentOutOfRangeException(nameof(requestedDeliveryGuarantee), requestedDeliveryGuarantee,
                        null);
            }
        }

        private IObserver<NetworkMessage> CreateInnerObserver()
        {
            var observer = Observer.Create<NetworkMessage>(x =>
            {
                try
                {
                    var message = new MqttApplicationMessage
                    {
                        Topic = x.Parameter.QueueName,
                        PayloadSegment = new ArraySegment<byte>(x.Payload),
                        QualityOfServiceLevel = ConvertQoS(x.Parameter.RequestedDeliveryGuarantee)
                    };

                    // ConnectClient does not throw on failure, so the publish below is still
                    // attempted, and any resulting error is logged by the catches.
                    if (!Client.IsConnected)
                    {
                        ConnectClient();
                    }

                    // Wait makes OnNext synchronous, so messages are published one at a time in
                    // the order received.
                    Client.PublishAsync(message).Wait();
                }
                catch (AggregateException ex)
                {
                    // As in ConnectClient, several inner errors are gathered into one log entry
                    // and one inner error is logged directly; either way the message is not
                    // retried.
                    if (ex.InnerExceptions.Count > 1)
                    {
                        var details = new StringBuilder();
                        ex.Handle(e =>
                        {
                            details.Append("\r\nInnerError: " + e.Message);
                            return true;
                        });

                        LandaliaLogger.Error(
                            $"MqttObserver {ClientOptions?.ClientId} PublishAsync() failed: {ex.Message}! Details:{details}");
                    }
                    else
                    {
                        LandaliaLogger.Error("MqttObserver " + ClientOptions?.ClientId + " PublishAsync() failed: " + ex.Message +
                                              "! Details:" +
                                              ex.InnerExceptions.First().Message);
                    }
                }

                catch (Exception ex)
                {
                    // Catches failures that are not wrapped, such as the QoS conversion throwing
                    // or a null Parameter or Payload.
                    LandaliaLogger.Error($"Error OnNext: {ex}");
                }
            }, ex =>
            {
                // Errors and completion are only logged. The observer made by Observer.Create
                // ignores any later OnNext after either call.
                LandaliaLogger.Error($"Error OnError: {ex}");
            }, () =>
            {
                LandaliaLogger.ProgramFlow("Finished!");
            });
            return observer;
        }
    }
}
