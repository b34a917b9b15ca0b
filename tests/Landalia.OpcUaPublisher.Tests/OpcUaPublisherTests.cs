using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;
using Xunit;

namespace Landalia.OpcUaPublisher.Tests
{
    // The publisher (015) against the server stand-in and the broker stand-in on loopback: it reads the PubSub
    // configuration from the server's address space and publishes the data set as UA-JSON to the writer's topic.
    public sealed class OpcUaPublisherTests : IDisposable
    {
        private readonly string storeFolder = Path.Combine(Path.GetTempPath(), "OpcUaPublisherTest-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public async Task DataItemsConfiguredOnTheServerArePublishedAsKeyFrameThenDeltaFrame()
        {
            int brokerPort = FreePort();
            using MqttServer broker = await MqttBroker.Program.StartAsync(brokerPort);
            var received = new BlockingCollection<JObject>();
            using IMqttClient subscriber = await SubscribeAsync(brokerPort, received);
            using PubSubTestServer server = PubSubTestServer.Start(storeFolder, brokerPort);
            var application = new ApplicationInstanceBase();
            application.SetApplicationSettings(PubSubTestServer.Settings(storeFolder, "OpcUaPublisherService", ApplicationType.Client));
            application.Start();
            var publisher = new OpcUaPublisher(application, server.Url, null, null);

            publisher.Publish();
            try
            {
                JObject keyFrame = NextDataSetMessage(received, m => (double?)m["Payload"]["Speed"]?["Value"] == 1.5);
                server.WriteSpeed(2.5);
                JObject deltaFrame = NextDataSetMessage(received, m => (double?)m["Payload"]["Speed"]?["Value"] == 2.5);

                Assert.Equal("Auto", (string)keyFrame["Payload"]["Mode"]["Value"]);
                Assert.Equal("1", (string)keyFrame["DataSetWriterId"]);
                Assert.Equal(new[] { "Speed" }, ((JObject)deltaFrame["Payload"]).Properties().Select(p => p.Name));
            }
            finally
            {
                publisher.Stop();
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(storeFolder))
            {
                Directory.Delete(storeFolder, true);
            }
        }

        /// The next data set message of a network message from the publisher that matches; keep-alives and others are skipped.
        private static JObject NextDataSetMessage(BlockingCollection<JObject> received, Func<JObject, bool> match)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(60);
            while (received.TryTake(out JObject networkMessage, end - DateTime.UtcNow > TimeSpan.Zero ? end - DateTime.UtcNow : TimeSpan.Zero))
            {
                Assert.Equal("ua-data", (string)networkMessage["MessageType"]);
                Assert.Equal("Robot1", (string)networkMessage["PublisherId"]);
                JObject message = networkMessage["Messages"].Cast<JObject>().FirstOrDefault(match);
                if (message != null)
                {
                    return message;
                }
            }

            throw new TimeoutException("no matching data set message was published");
        }

        private static async Task<IMqttClient> SubscribeAsync(int port, BlockingCollection<JObject> received)
        {
            IMqttClient subscriber = new MqttClientFactory().CreateMqttClient();
            subscriber.ApplicationMessageReceivedAsync += e =>
            {
                received.Add(JsonConvert.DeserializeObject<JObject>(e.ApplicationMessage.ConvertPayloadToString()));
                return Task.CompletedTask;
            };
            await subscriber.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", port).Build());
            await subscriber.SubscribeAsync(PubSubTestServer.Topic, MqttQualityOfServiceLevel.AtLeastOnce);
            return subscriber;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
