using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;
using PrimaryInterOp.Cross3Krc;
using TorteRen.Starter.Tests;
using Xunit;
using PublisherProgram = Landalia.OpcUaPublisher.Starter.Program;
using Session = NormeTra.UaClient.Session;

namespace Landalia.OpcUaPublisher.Tests
{
    /// The publisher as its Program.Start starts it behind the licence check, logged in with a user certificate at the
    /// server 023 as its Program.Start starts it, publishing the data sets of a PubSub configuration file (.pscj) of the
    /// server to the broker stand-in.
    public sealed class PublisherProgramTests : IClassFixture<PublisherProgramTests.StartedPublisher>
    {
        private readonly StartedPublisher started;

        public PublisherProgramTests(StartedPublisher started)
        {
            this.started = started;
        }

        [Fact]
        public void TheDataItemsOfTheController_ArePublishedAsKeyFrame_ThenAChangeAsDeltaFrame()
        {
            Assert.Equal(3, (int)started.FirstKeyFrame["Payload"]["CellCount"]["Value"]);
            Assert.Equal(0.5, (double)started.FirstKeyFrame["Payload"]["Speed"]["Value"]);

            Controller<ICKSyncVar2>("WBC_KrcLib.SyncVar").SetVar("SPEED", "1.25");

            JObject deltaFrame = started.Next("Cell", m => (double?)m["Payload"]["Speed"]?["Value"] == 1.25);
            Assert.Equal(new[] { "Speed" }, ((JObject)deltaFrame["Payload"]).Properties().Select(p => p.Name));
        }

        [Fact]
        public void AMessageOfTheController_IsPublishedAsEvent()
        {
            TKMessage message = new TKMessage
            {
                eMessageType = EKMessageType.ek_MsgType_Quitt, bstrCause = "Controller", nMessage = 1234, bstrDBModule = "CrossMeld",
                bstrDBMessage = "DriveOverheated", varParams = Array.Empty<string>(), varDBParams = Array.Empty<bool>()
            };
            Controller<ICKAsyncMessage>("WBC_KrcLib.AsyncMessage").AddMessage(new Sender(), 1, ref message);

            JObject published = started.Next("Messages", m => (string)m["Payload"]["MessageId"]?["Value"] == "KSS1234");
            Assert.Equal("Acknowledge", (string)published["Payload"]["Category"]["Value"]);
            Assert.True((bool)published["Payload"]["AddMessage"]["Value"]);
            Assert.Equal("KRC", (string)published["Payload"]["SourceName"]["Value"]);
        }

        [Fact]
        public void AFileDroppedIntoTheWatchedFolder_IsPublished()
        {
            // A new name each run: the publisher keeps which files it sent in the machine's application data.
            string name = "Cell" + Guid.NewGuid().ToString("N") + ".log";
            File.WriteAllText(Path.Combine(started.Server.Directory, "Data", "Roboter", "KRC", "R1", "System", name), "cell ready");

            JObject published = started.Next("Logs", m => (string)m["Payload"]["FileName"]?["Value"] == name);
            // The whole file in one chunk (sequence -2), with its SHA-256 hash.
            Assert.Equal(-2, (int)published["Payload"]["Sequence"]["Value"]);
            Assert.Equal("cell ready", Encoding.UTF8.GetString(Convert.FromBase64String((string)published["Payload"]["Buffer"]["Value"])));
            Assert.Equal(Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes("cell ready"))), (string)published["Payload"]["Hash"]["Value"]);
        }

        [Fact]
        public void TheEventsOfALogBookLog_ArePublishedAsHistoricalEvents()
        {
            // The Application log of the simulated Windows host (stubs/WindowsHost/windows-host.json).
            JObject published = started.Next("LogBook", m => (string)m["Payload"]["Message"]?["Value"] == "Drive bus warning.");
            Assert.Equal("Application", (string)published["Payload"]["SourceName"]["Value"]);
            Assert.Equal(new DateTime(2024, 3, 14, 8, 5, 0, DateTimeKind.Utc), (DateTime)published["Payload"]["Time"]["Value"]);
        }

        [Fact]
        public void TheTriggeredFilesDataSet_StartsKRCDiag_AndPublishesItsResultZip()
        {
            // The publisher calls KRCDiag's Start and sends its result zip in chunks, the last with the SHA-256 hash of all.
            using MemoryStream zip = new MemoryStream();
            JObject chunk = started.Messages("Diag").First(m =>
            {
                zip.Write(Convert.FromBase64String((string)m["Payload"]["Buffer"]["Value"]));
                return (int)m["Payload"]["Sequence"]["Value"] < 0;
            });

            Assert.StartsWith("KRCDiag_", (string)chunk["Payload"]["FileName"]["Value"]);
            Assert.Equal(Convert.ToBase64String(SHA256.HashData(zip.ToArray())), (string)chunk["Payload"]["Hash"]["Value"]);
            Assert.NotEmpty(new ZipArchive(zip).Entries);
        }

        [Fact]
        public void S_StopsThePublisher_AndStartingItAgainResumesPublishing()
        {
            PublisherProgram.Stop();
            Assert.False(PublisherProgram.IsStarted);
            started.Drain("Cell");

            PublisherProgram.Start();

            JObject keyFrame = started.Next("Cell", m => (int)m["SequenceNumber"] == 0);
            Assert.True(PublisherProgram.IsStarted);
            Assert.NotNull(keyFrame["Payload"]["CellCount"]);
        }

        [Fact]
        public void OverMqtts_ABrokerCertificateOfTheRootWithTheLandaliaRoleIsAccepted_ASelfSignedOneIsRefusedAndReportedToTheServer()
        {
            // The refused connection's error as the publisher reported it (SetError) to the server.
            using Session session = started.Server.Connect(started.User);
            NodeId errorMessage = ObjectIds.PublishSubscribe;
            foreach (string browseName in new[] { "SelfSigned", "Status", "ErrorMessage" })
            {
                errorMessage = ExpandedNodeId.ToNodeId(session.Browse(errorMessage, out _).First(reference => reference.BrowseName.Name == browseName).NodeId, session.NamespaceUris);
            }

            string error = null;
            for (int i = 0; i < 100 && string.IsNullOrEmpty(error); i++)
            {
                Thread.Sleep(300);
                error = (string)session.Read(new[] { new ReadValueId { NodeId = errorMessage, AttributeId = Attributes.Value } })[0].Value;
            }

            Assert.Contains("certificate was rejected", error);
            // The other connection goes on publishing.
            started.Drain("Landalia");
            Assert.Equal(3, (int)started.Next("Landalia", m => m["Payload"]["CellCount"] != null)["Payload"]["CellCount"]["Value"]);
            Assert.True(PublisherProgram.IsStarted);
            session.Disconnect();
        }

        [Fact]
        public void TheServersCertificate_IsNotPutIntoThePublishersTrustedStoreByThePublisher()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            object publisher = typeof(PublisherProgram).GetField("opcUaPublisher", flags)!.GetValue(null);
            var application = (ApplicationInstanceBase)typeof(OpcUaPublisher).GetField("application", flags)!.GetValue(publisher);

            string server = started.Server.Container.GetInstance<ApplicationInstanceBase>().ApplicationCertificate.Thumbprint;
            Assert.Null(application.TrustedStore.Find(server));
        }

        private sealed class Sender : ICKCallbackMessage
        {
            public void OnAnswer(int nID, int nMessageHandle, short nAnswer)
            {
            }

            public void OnConfirm(int nID, int nMessageHandle)
            {
            }
        }

        private static T Controller<T>(string service) => (T)new KrcServiceFactoryClass().GetService(service, nameof(PublisherProgramTests));

        /// The broker, the server with a .pscj of the publisher's data sets, and the publisher, started as Main does
        /// after the licence check with the arguments server URL and user certificate.
        public sealed class StartedPublisher : IDisposable
        {
            private readonly MqttServer broker;
            private readonly IMqttClient subscriber;
            private readonly ConcurrentDictionary<string, BlockingCollection<JObject>> received = new ConcurrentDictionary<string, BlockingCollection<JObject>>();
            private readonly List<IDisposable> tlsEndpoints = new List<IDisposable>();

            public StartedPublisher()
            {
                int port = MqttMessageSenderTests.FreePort();
                broker = MqttBroker.Program.StartAsync(port).GetAwaiter().GetResult();
                subscriber = SubscribeAsync(port).GetAwaiter().GetResult();
                Server = StarterServer.Prepare();
                // A new name of the historical events and triggered files data sets each run: the publisher keeps the time of the last event it sent and of its last trigger in the machine's application data.
                string pscj = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Publisher.pscj")).Replace("%PORT%", port.ToString()).Replace("%RUN%", Guid.NewGuid().ToString("N"));
                string folder = Directory.CreateDirectory(Path.Combine(Server.Directory, "Data", "Roboter", "Log", "Diagnosis", "Common")).FullName;
                File.WriteAllText(Path.Combine(folder, "Publisher.pscj"), pscj);
                // Two mqtts connections to TLS endpoints of the broker: its certificate issued by the stand-in root with the
                // role MQTT:landalia, and a self-signed one without role.
                using X509Certificate2 root = StandInCa("Root"), userCa = StandInCa("User");
                foreach ((string name, X509Certificate2 issuer) in new[] { ("Landalia", root), ("SelfSigned", null) })
                {
                    using X509Certificate2 broker = Issue(issuer == null ? "CN=broker" : "CN=broker, OID.2.5.4.72=MQTT:landalia", issuer);
                    string file = Path.Combine(Server.Directory, name + ".pfx");
                    File.WriteAllBytes(file, new X509Certificate2Collection { broker, X509CertificateLoader.LoadCertificate(root.RawData) }.Export(X509ContentType.Pfx, string.Empty));
                    int tlsPort = MqttMessageSenderTests.FreePort();
                    tlsEndpoints.Add(MqttBroker.Program.StartTls(tlsPort, file, string.Empty, port));
                    File.WriteAllText(Path.Combine(folder, name + ".pscj"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Mqtts.pscj")).Replace("%NAME%", name).Replace("%PORT%", tlsPort.ToString()));
                }

                // The publisher logs in as landaliapublisher (allowed to report a connection's error) and observer.
                User = Issue("CN=Publisher, OID.2.5.4.72=OPC:landaliapublisher&observer", userCa);
                Server.Trust(userCa);
                Server.Trust(root);
                Server.Start().Grant("Observer", "re");

                string certificateFile = Path.Combine(Server.Directory, "publisher.pfx");
                File.WriteAllBytes(certificateFile, User.Export(X509ContentType.Pfx, string.Empty));
                SetArgument("serverHostName", StarterServer.Url);
                SetArgument("landaliaCertFilePath", certificateFile);
                PublisherProgram.Start();
                // Publishing has begun once the data items sent their key frame and the event source its reset event.
                FirstKeyFrame = Next("Cell", m => m["Payload"]["CellCount"] != null && m["Payload"]["Speed"] != null);
                Next("Messages", m => (string)m["Payload"]["Category"]?["Value"] == "Reset");
            }

            internal StarterServer Server { get; }

            internal X509Certificate2 User { get; }

            public JObject FirstKeyFrame { get; }

            /// The next data set message of the data set on its topic that matches; others are skipped.
            public JObject Next(string dataSet, Func<JObject, bool> match) =>
                Messages(dataSet).FirstOrDefault(match) ?? throw new TimeoutException("no matching message of " + dataSet + " was published");

            /// The data set messages of the data set on its topic as they arrive, for at most 90 s.
            public IEnumerable<JObject> Messages(string dataSet)
            {
                DateTime end = DateTime.UtcNow.AddSeconds(90);
                BlockingCollection<JObject> messages = received.GetOrAdd(dataSet, _ => new BlockingCollection<JObject>());
                while (messages.TryTake(out JObject networkMessage, end - DateTime.UtcNow > TimeSpan.Zero ? end - DateTime.UtcNow : TimeSpan.Zero))
                {
                    Assert.Equal("ua-data", (string)networkMessage["MessageType"]);
                    foreach (JObject message in networkMessage["Messages"].Cast<JObject>())
                    {
                        yield return message;
                    }
                }
            }

            /// Drops what the data set published so far.
            public void Drain(string dataSet)
            {
                BlockingCollection<JObject> messages = received.GetOrAdd(dataSet, _ => new BlockingCollection<JObject>());
                while (messages.TryTake(out _))
                {
                }
            }

            public void Dispose()
            {
                if (PublisherProgram.IsStarted)
                {
                    PublisherProgram.Stop();
                }

                Server.Dispose();
                subscriber.Dispose();
                broker.Dispose();
                tlsEndpoints.ForEach(endpoint => endpoint.Dispose());
                User.Dispose();
            }

            /// A stand-in CA of stubs/LandaliaCa (copied beside the tests) with its private key.
            private static X509Certificate2 StandInCa(string name)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "LandaliaCa", "landalia_Opc_UA_" + name + "_CA");
                return X509Certificate2.CreateFromPem(PemEncoding.WriteString("CERTIFICATE", File.ReadAllBytes(file + ".der")), File.ReadAllText(file + ".key"));
            }

            /// A certificate with its key, issued by the CA or self-signed.
            private static X509Certificate2 Issue(string subject, X509Certificate2 issuer)
            {
                using RSA key = RSA.Create(2048);
                var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                return issuer == null ? request.CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1))
                    : request.Create(issuer, DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1), Guid.NewGuid().ToByteArray()).CopyWithPrivateKey(key);
            }

            /// Sets what Main takes from its arguments.
            private static void SetArgument(string field, string value)
            {
                typeof(PublisherProgram).GetField(field, BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, value);
            }

            private async Task<IMqttClient> SubscribeAsync(int port)
            {
                IMqttClient client = new MqttClientFactory().CreateMqttClient();
                client.ApplicationMessageReceivedAsync += e =>
                {
                    received.GetOrAdd(e.ApplicationMessage.Topic, _ => new BlockingCollection<JObject>()).Add(JsonConvert.DeserializeObject<JObject>(e.ApplicationMessage.ConvertPayloadToString()));
                    return Task.CompletedTask;
                };
                await client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", port).Build());
                await client.SubscribeAsync("#", MqttQualityOfServiceLevel.AtLeastOnce);
                return client;
            }
        }
    }
}
