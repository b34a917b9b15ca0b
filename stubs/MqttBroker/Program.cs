// Stand-in for the MQTT broker that the publisher (022, through 018's MqttMessageSender) sends its UA-JSON
// network messages to: an MQTTnet.Server broker on loopback, port from the first argument (default 1883).
// With a broker certificate (.pfx, second argument; its password third) the port is a TLS endpoint (mqtts) in front
// of the broker, which then listens on a free loopback port behind it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MQTTnet.Server;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tls;
using Org.BouncyCastle.Tls.Crypto;
using Org.BouncyCastle.Tls.Crypto.Impl.BC;

namespace MqttBroker
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1883;
            int brokerPort = args.Length > 1 ? FreePort() : port;
            using (MqttServer server = await StartAsync(brokerPort))
            using (IDisposable tls = args.Length > 1 ? StartTls(port, args[1], args.Length > 2 ? args[2] : string.Empty, brokerPort) : null)
            {
                var stop = new TaskCompletionSource();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.TrySetResult();
                };
                Console.WriteLine($"MQTT broker listening on 127.0.0.1:{port}{(tls != null ? " (TLS)" : "")}; Ctrl+C stops it.");
                await stop.Task;
                await server.StopAsync();
            }
        }

        public static async Task<MqttServer> StartAsync(int port)
        {
            var factory = new MqttServerFactory();
            MqttServerOptions options = factory.CreateServerOptionsBuilder()
                .WithDefaultEndpoint()
                .WithDefaultEndpointPort(port)
                .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback)
                .WithDefaultEndpointBoundIPV6Address(IPAddress.IPv6Loopback)
                .Build();
            MqttServer server = factory.CreateMqttServer(options);
            await server.StartAsync();
            return server;
        }

        /// A TLS endpoint on the port that passes each connection on to the broker on brokerPort. It sends the whole
        /// certificate chain of the .pfx, root included, as a broker given its chain file does (.NET's own TLS server
        /// leaves the root out, so a client could not find a root that it does not hold itself).
        public static IDisposable StartTls(int port, string pfxFile, string password, int brokerPort)
        {
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            using (FileStream file = File.OpenRead(pfxFile))
            {
                store.Load(file, password.ToCharArray());
            }

            string alias = store.Aliases.First(store.IsKeyEntry);
            var crypto = new BcTlsCrypto(new SecureRandom());
            var chain = new Certificate(store.GetCertificateChain(alias).Select(entry => crypto.CreateCertificate(entry.Certificate.GetEncoded())).ToArray());
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    // Disposing the listener ends this loop; a refused handshake or a closed connection ends its task with an
                    // exception.
                    _ = Task.Run(async () =>
                    {
                        using (client)
                        using (var broker = new TcpClient())
                        {
                            var tls = new TlsServerProtocol(client.GetStream());
                            tls.Accept(new TlsEndpoint(crypto, chain, store.GetKey(alias).Key));
                            await broker.ConnectAsync(IPAddress.Loopback, brokerPort);
                            await Task.WhenAny(Task.Run(() => tls.Stream.CopyTo(broker.GetStream())), Task.Run(() => broker.GetStream().CopyTo(tls.Stream)));
                        }
                    });
                }
            });
            return listener;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// TLS 1.2 with the RSA key of the .pfx.
        private sealed class TlsEndpoint(BcTlsCrypto crypto, Certificate chain, AsymmetricKeyParameter key) : DefaultTlsServer(crypto)
        {
            protected override ProtocolVersion[] GetSupportedVersions() => ProtocolVersion.TLSv12.Only();

            protected override TlsCredentialedSigner GetRsaSignerCredentials() => new BcDefaultTlsCredentialedSigner(
                new TlsCryptoParameters(m_context), crypto, key, chain, SignatureAndHashAlgorithm.GetInstance(HashAlgorithm.sha256, SignatureAlgorithm.rsa));
        }
    }
}
