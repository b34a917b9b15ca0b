// Stand-in for the MQTT broker that the publisher (022, through 018's MqttMessageSender) sends its UA-JSON
// network messages to: an MQTTnet.Server broker on loopback, port from the first argument (default 1883).
using System;
using System.Net;
using System.Threading.Tasks;
using MQTTnet.Server;

namespace MqttBroker
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1883;
            using (MqttServer server = await StartAsync(port))
            {
                var stop = new TaskCompletionSource();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.TrySetResult();
                };
                Console.WriteLine($"MQTT broker listening on 127.0.0.1:{port}; Ctrl+C stops it.");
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
    }
}
