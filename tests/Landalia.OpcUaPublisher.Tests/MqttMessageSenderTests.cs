/*
 * Exercises the MQTT sender against an in-process MQTTnet broker on a free loopback port: each
 * test builds a ConnectionParameter, applies it with WithConnectionParameter, calls ConnectClient
 * and Send, and then reads Status and ErrorMessage. Delivery is observed through a separate
 * MQTTnet client whose first received message completes a TaskCompletionSource. The waits for
 * delivery, for state changes and for a pending send are capped at ten seconds, so a broken sender
 * fails a test instead of hanging it. Each test ends by disposing the sender through IDisposable.
 */
using System;
using System.Buffers;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.MqttTransport;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;
using NormeTra.UaBase;
using Xunit;

namespace Landalia.OpcUaPublisher.Tests
{
    // The MQTT transport (018) as the publisher factory (015) creates it, against the broker stand-in on loopback.
    public class MqttMessageSenderTests
    {
        /// <summary>
        /// The sender publishes and the subscriber listens on this one topic, so CreateMessage and
        /// SubscribeAsync must use the same constant.
        /// </summary>
        private const string Topic = "landalia/publisher/test";

        [Fact]
        public async Task SentNetworkMessageArrivesAtSubscriber()
        {
            int port = FreePort();
            using MqttServer broker = await MqttBroker.Program.StartAsync(port);
            // RunContinuationsAsynchronously keeps the test's await from resuming inline on the
            // MQTTnet thread that raises the receive event.
            var received = new TaskCompletionSource<MqttApplicationMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            using IMqttClient subscriber = await SubscribeAsync(port, received);
            ConnectionParameter connection = CreateConnection(port, "Connection1");
            IMessageSender sender = new MqttMessageSender("mqtt").WithConnectionParameter(connection);

            // ConnectClient is synchronous, so the status is settled when it returns; a plain
            // connection without a logon is expected to report StandardConnection.
            sender.ConnectClient();
            Assert.Equal(SenderStatus.StandardConnection, sender.Status);
            byte[] payload = Encoding.UTF8.GetBytes("{\"MessageType\":\"ua-data\",\"Messages\":[]}");
            sender.Send(CreateMessage(connection, payload));

            MqttApplicationMessage message = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // MQTTnet exposes the payload as a ReadOnlySequence<byte>; ToArray from System.Buffers
            // copies it so the bytes can be compared element by element.
            Assert.Equal(payload, message.Payload.ToArray());
            // MQTT delivers at the lower of the publish QoS and the subscription QoS, and both are
            // AtLeastOnce here, so this checks the level the sender used.
            Assert.Equal(MqttQualityOfServiceLevel.AtLeastOnce, message.QualityOfServiceLevel);
            ((IDisposable)sender).Dispose();
        }

        [Fact]
        public async Task FailedConnectIsReportedAndSendConnectsOnceTheBrokerRuns()
        {
            int port = FreePort();
            ConnectionParameter connection = CreateConnection(port, "Connection1");
            IMessageSender sender = new MqttMessageSender("mqtt").WithConnectionParameter(connection);

            // Nothing listens on the port yet, so the connect has to fail and leave a readable
            // error instead of throwing.
            sender.ConnectClient();
            Assert.Equal(SenderStatus.Failed, sender.Status);
            Assert.False(string.IsNullOrEmpty(sender.ErrorMessage));

            using MqttServer broker = await MqttBroker.Program.StartAsync(port);
            var received = new TaskCompletionSource<MqttApplicationMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            using IMqttClient subscriber = await SubscribeAsync(port, received);
            // Send itself has to connect again, because the earlier ConnectClient failed and
            // nothing in the test connects in between.
            sender.Send(CreateMessage(connection, new byte[] { 1, 2, 3 }));

            Assert.Equal(new byte[] { 1, 2, 3 }, (await received.Task.WaitAsync(TimeSpan.FromSeconds(10))).Payload.ToArray());
            Assert.Equal(SenderStatus.StandardConnection, sender.Status);
            // A successful reconnect is expected to clear the earlier error, not only to change
            // the status.
            Assert.Null(sender.ErrorMessage);
            ((IDisposable)sender).Dispose();
        }

        [Fact]
        public async Task LostBrokerConnectionSetsDisconnected()
        {
            int port = FreePort();
            // There is no using here because the broker is stopped and disposed in the middle of
            // the test.
            MqttServer broker = await MqttBroker.Program.StartAsync(port);
            IMessageSender sender = new MqttMessageSender("mqtt").WithConnectionParameter(CreateConnection(port, "Connection1"));
            sender.ConnectClient();
            Assert.Equal(SenderStatus.StandardConnection, sender.Status);

            await broker.StopAsync();
            broker.Dispose();

            // Loss of the broker is detected asynchronously, so the status is polled every 100 ms
            // for at most 100 rounds, about ten seconds, and the loop stops as soon as
            // Disconnected shows.
            for (int i = 0; i < 100 && sender.Status != SenderStatus.Disconnected; i++)
            {
                await Task.Delay(100);
            }
            Assert.Equal(SenderStatus.Disconnected, sender.Status);
            ((IDisposable)sender).Dispose();
        }

        [Fact]
        public async Task BrokerLogonComesFromTheConnectionProperties()
        {
            int port = FreePort();
            using MqttServer broker = await MqttBroker.Program.StartAsync(port);
            // The broker rejects any client whose user name or password differs from the expected
            // pair, so only a sender that sends both values from its properties can connect.
            broker.ValidatingConnectionAsync += e =>
            {
                if (e.UserName != "publisher" || e.Password != "secret")
                {
                    e.ReasonCode = MqttConnectReasonCode.BadUserNameOrPassword;
                }
                return Task.CompletedTask;
            };
            IMessageSender withoutLogon = new MqttMessageSender("mqtt").WithConnectionParameter(CreateConnection(port, "LandaliaConnect"));
            // The UserName and Password entries of the connection properties are what this sender
            // is expected to send as its MQTT logon; both senders share the same connection name,
            // so only the property list differs.
            IMessageSender withLogon = new MqttMessageSender("mqtt").WithConnectionParameter(CreateConnection(port, "LandaliaConnect",
                new KeyValuePair { Key = new QualifiedName("UserName"), Value = new Variant("publisher") },
                new KeyValuePair { Key = new QualifiedName("Password"), Value = new Variant("secret") }));

            withoutLogon.ConnectClient();
            withLogon.ConnectClient();

            Assert.Equal(SenderStatus.Failed, withoutLogon.Status);
            // A connection made with a logon is expected to report AdvancedConnection rather than
            // StandardConnection.
            Assert.Equal(SenderStatus.AdvancedConnection, withLogon.Status);
            ((IDisposable)withoutLogon).Dispose();
            ((IDisposable)withLogon).Dispose();
        }

        [Fact]
        public async Task MqttsAcceptsOnlyABrokerCertificateTheConnectionTrusts()
        {
            int port = FreePort();
            using RSA key = RSA.Create(2048);
            // The self-signed certificate is valid from one day back to one day ahead, so small
            // clock differences between creating and using it do not matter.
            var request = new CertificateRequest("CN=broker", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using X509Certificate2 created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            using X509Certificate2 certificate = X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null);
            // The broker listens only on an encrypted endpoint bound to loopback on the free port,
            // with the default plain endpoint removed, so a client can connect only through TLS
            // with this certificate.
            var factory = new MqttServerFactory();
            using MqttServer broker = factory.CreateMqttServer(factory.CreateServerOptionsBuilder()
                .WithoutDefaultEndpoint()
                .WithEncryptedEndpoint()
                .WithEncryptedEndpointPort(port)
                .WithEncryptedEndpointBoundIPAddress(IPAddress.Loopback)
                .WithEncryptionCertificate(certificate)
                .Build());
            await broker.StartAsync();
            // Without TrustedCertificates the self-signed broker certificate is expected to be
            // rejected, so this connect has to fail.
            IMessageSender untrusted = new MqttMessageSender("mqtts").WithConnectionParameter(CreateConnection(port, "Connection1", "mqtts"));
            // Trust is given as a string array of certificate thumbprints; the broker's own
            // thumbprint is the only entry.
            IMessageSender trusted = new MqttMessageSender("mqtts").WithConnectionParameter(CreateConnection(port, "Connection1", "mqtts",
                new KeyValuePair { Key = new QualifiedName("TrustedCertificates"), Value = new Variant(new[] { certificate.Thumbprint }) }));

            untrusted.ConnectClient();
            trusted.ConnectClient();

            Assert.Equal(SenderStatus.Failed, untrusted.Status);
            Assert.Equal(SenderStatus.StandardConnection, trusted.Status);
            ((IDisposable)untrusted).Dispose();
            ((IDisposable)trusted).Dispose();
        }

        [Fact]
        public async Task SenderDisposedWhileItsSendWaitsOnAConnect_EndsThatSendWithoutException()
        {
            // As the publisher factory's ClearSenderCash disposes a sender whose stream still sends: a refused mqtts
            // connection, then a send whose new connect waits on a broker that accepted but does not answer the handshake.
            int port = FreePort();
            // With mqtts and nothing listening yet, the first connect fails, so the later Send has
            // to start a new connect.
            IMessageSender sender = new MqttMessageSender("mqtts").WithConnectionParameter(CreateConnection(port, "Connection1", "mqtts"));
            sender.ConnectClient();
            Assert.Equal(SenderStatus.Failed, sender.Status);
            // The listener accepts the TCP connection but never answers the TLS handshake, which
            // leaves the connect started by Send waiting.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();

            // Send runs on a pool thread because it blocks until its connect ends; the accept
            // below makes sure that connect is pending before the sender is disposed.
            Task send = Task.Run(() => sender.Send(CreateMessage(sender.Connection, new byte[] { 1 })));
            using TcpClient connecting = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10));
            ((IDisposable)sender).Dispose();

            // WaitAsync rethrows any exception from Send, so the test fails if disposal made the
            // send throw or if the send did not end within ten seconds.
            await send.WaitAsync(TimeSpan.FromSeconds(10));
            listener.Stop();
        }

        /// <summary>
        /// Shortcut for plain mqtt connections.
        /// </summary>
        private static ConnectionParameter CreateConnection(int port, string name, params KeyValuePair[] properties)
        {
            return CreateConnection(port, name, "mqtt", properties);
        }

        private static ConnectionParameter CreateConnection(int port, string name, string scheme, params KeyValuePair[] properties)
        {
            return new ConnectionParameter(new NodeId(1u, 1), name, new Uri($"{scheme}://127.0.0.1:{port}"), scheme, "uajson", "publisher-1", properties)
            {
                KeepAlive = TimeSpan.FromSeconds(5)
            };
        }

        private static NetworkMessage CreateMessage(ConnectionParameter connection, byte[] payload)
        {
            // Each message carries its ConnectionParameter and uses AtLeastOnce on the shared
            // topic, which the QoS assertion in the first test relies on.
            return new NetworkMessage(new TransportParameter(Topic, BrokerTransportQualityOfService.AtLeastOnce))
            {
                ConnectionParameter = connection,
                Payload = payload
            };
        }

        private static async Task<IMqttClient> SubscribeAsync(int port, TaskCompletionSource<MqttApplicationMessage> received)
        {
            IMqttClient subscriber = new MqttClientFactory().CreateMqttClient();
            subscriber.ApplicationMessageReceivedAsync += e =>
            {
                // TrySetResult ignores every message after the first instead of throwing on an
                // already completed source.
                received.TrySetResult(e.ApplicationMessage);
                return Task.CompletedTask;
            };
            // The subscriber connects and subscribes before the test sends anything, because it
            // only sees messages published after its subscription exists.
            await subscriber.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", port).Build());
            await subscriber.SubscribeAsync(Topic, MqttQualityOfServiceLevel.AtLeastOnce);
            return subscriber;
        }

        internal static int FreePort()
        {
            // Port 0 lets the OS choose a free loopback port; the listener is stopped right away
            // so a broker or a test listener can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
