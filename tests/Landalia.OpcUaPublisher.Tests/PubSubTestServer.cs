using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;

namespace Landalia.OpcUaPublisher.Tests
{
    /// The server stand-in on loopback with a PubSub configuration in its address space: the data items data set
    /// RobotData (Speed, Mode) written by Writer1 of WriterGroup1 on the MQTT connection Connection1.
    internal sealed class PubSubTestServer : IDisposable
    {
        public const string NamespaceUri = "urn:test:OpcUaPublisherTests";
        public const string Topic = "landalia/robot/RobotData";

        private readonly TestServerManager server;

        private PubSubTestServer(TestServerManager server, string url)
        {
            this.server = server;
            Url = url;
        }

        public string Url { get; }

        public static PubSubTestServer Start(string storeFolder, int brokerPort)
        {
            string url = "opc.tcp://" + IPAddress.Loopback + ":" + FreePort();
            var server = new TestServerManager(brokerPort);
            var application = new ApplicationInstanceBase();
            ConfigurationInMemory settings = Settings(storeFolder, "PubSubTestServer", ApplicationType.Server);
            settings.ApplicationCertificate = new CertificateIdentifier { StorePath = CreateCertificate(Path.Combine(storeFolder, "PubSubTestServer", "own")), SubjectName = "CN=PubSubTestServer" };
            settings.BaseAddresses = new ListOfBaseAddresses { url };
            settings.EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } };
            settings.SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } };
            settings.ServerSettings = new ServerSettings { UserIdentity = new UserIdentitySettings { EnableUserName = true } };
            application.SetApplicationSettings(settings);
            application.Start(server, null, null);
            return new PubSubTestServer(server, url);
        }

        /// The server's own certificate, with which the publisher encrypts its user password. The SDK stand-in
        /// creates none, so it is put into the store here.
        private static string CreateCertificate(string store)
        {
            using RSA key = RSA.Create(2048);
            var request = new CertificateRequest("CN=PubSubTestServer", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddUri(new Uri("urn:localhost:PubSubTestServer"));
            names.AddDnsName(Dns.GetHostName());
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.DataEncipherment, true));
            using X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            Directory.CreateDirectory(Path.Combine(store, "certs"));
            Directory.CreateDirectory(Path.Combine(store, "private"));
            File.WriteAllBytes(Path.Combine(store, "certs", "PubSubTestServer.der"), certificate.RawData);
            File.WriteAllBytes(Path.Combine(store, "private", "PubSubTestServer.pfx"), certificate.Export(X509ContentType.Pfx, string.Empty));
            return store;
        }

        public static ConfigurationInMemory Settings(string storeFolder, string name, ApplicationType type)
        {
            return new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(storeFolder, name, "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(storeFolder, name, "issuers") },
                ApplicationName = name,
                ApplicationType = type,
                ApplicationUri = "urn:localhost:" + name
            };
        }

        /// Writes the robot's speed, as the controller would change it.
        public void WriteSpeed(double speed)
        {
            NodeManager manager = server.NodeManager;
            StatusCode result = server.InternalClient.WriteAttribute(server.DefaultRequestContext, new NodeId("Robot.Speed", manager.DefaultNamespaceIndex), Attributes.Value, new Variant(speed));
            if (StatusCode.IsBad(result))
            {
                throw new StatusException(result);
            }
        }

        public void Dispose()
        {
            server.Stop();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private sealed class TestServerManager : ServerManager
        {
            private readonly int brokerPort;

            public TestServerManager(int brokerPort)
            {
                this.brokerPort = brokerPort;
            }

            public NodeManager NodeManager { get; private set; }

            protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
            {
                base.OnRootNodeManagerStarted(rootNodeManager);
                // The publisher's users, accepted as the server accepts its local users.
                SessionManager.ImpersonateUser += (session, args) =>
                {
                    if (args.NewIdentity is UserNameIdentityToken token && (token.UserName == "LocalPublisher" || token.UserName == "LocalObserver"))
                    {
                        args.Identity = new UserIdentity(token, false);
                    }
                    else
                    {
                        args.IdentityValidationError = StatusCodes.BadUserAccessDenied;
                    }
                };
                NodeManager = new NodeManager(this, brokerPort);
                NodeManager.Startup();
            }
        }

        internal sealed class NodeManager : BaseNodeManager
        {
            private readonly int brokerPort;

            // The publisher resolves the Landalia management namespace before it reads any data set.
            public NodeManager(ServerManager server, int brokerPort) : base(server, NamespaceUri, "http://landalia.com/UA/Management/")
            {
                this.brokerPort = brokerPort;
            }

            public override void Startup()
            {
                base.Startup();
                ushort ns = DefaultNamespaceIndex;
                var robot = new NodeId("Robot", ns);
                Create(ObjectIds.ObjectsFolder, ReferenceTypeIds.Organizes, robot, new QualifiedName("Robot", ns), ObjectTypeIds.BaseObjectType);
                CreateVariable(Server.DefaultRequestContext, new CreateVariableSettings { ParentNodeId = robot, ReferenceTypeId = ReferenceTypeIds.HasComponent, RequestedNodeId = new NodeId("Robot.Speed", ns), BrowseName = new QualifiedName("Speed", ns), DisplayName = new LocalizedText("Speed"), DataType = DataTypeIds.Double, AccessLevel = 0x01 | 0x02, Value = new Variant(1.5) });
                CreateVariable(Server.DefaultRequestContext, new CreateVariableSettings { ParentNodeId = robot, ReferenceTypeId = ReferenceTypeIds.HasComponent, RequestedNodeId = new NodeId("Robot.Mode", ns), BrowseName = new QualifiedName("Mode", ns), DisplayName = new LocalizedText("Mode"), DataType = DataTypeIds.String, Value = new Variant("Auto") });

                // The publisher watches PublishSubscribe for model change events.
                ((ObjectNode)FindInMemoryNode(ObjectIds.PublishSubscribe, null, false, null)).EventNotifier = 1;

                var dataSet = new NodeId("RobotData", ns);
                Create(ObjectIds.PublishSubscribe_PublishedDataSets, ReferenceTypeIds.HasComponent, dataSet, new QualifiedName("RobotData", ns), ObjectTypeIds.PublishedDataItemsType);
                Set(dataSet, new[] { Published("Robot.Speed"), Published("Robot.Mode") }, "PublishedData");
                var metaData = new DataSetMetaDataType { Name = "RobotData" };
                metaData.Fields.Add(new FieldMetaData { Name = "Speed", DataType = DataTypeIds.Double });
                metaData.Fields.Add(new FieldMetaData { Name = "Mode", DataType = DataTypeIds.String });
                Set(dataSet, new ExtensionObject(metaData), "DataSetMetaData");

                var connection = new NodeId("Connection1", ns);
                Create(ObjectIds.PublishSubscribe, ReferenceTypeIds.HasComponent, connection, new QualifiedName("Connection1", ns), ObjectTypeIds.PubSubConnectionType);
                Set(connection, "mqtt://127.0.0.1:" + brokerPort, "Address", "Url");
                Set(connection, "http://opcfoundation.org/UAProfile/Transport/mqtt-uajson", "TransportProfileUri");
                Set(connection, "Robot1", "PublisherId");
                Set(connection, (int)PubSubState.Operational, "Status", "State");
                Set(connection, Array.Empty<ExtensionObject>(), "ConnectionProperties");

                var group = new NodeId("WriterGroup1", ns);
                Create(connection, ReferenceTypeIds.HasComponent, group, new QualifiedName("WriterGroup1", ns), ObjectTypeIds.WriterGroupType);
                Set(group, 500.0, "PublishingInterval");
                Set(group, 5000.0, "KeepAliveTime");
                Set(group, (uint)(JsonNetworkMessageContentMask.NetworkMessageHeader | JsonNetworkMessageContentMask.DataSetMessageHeader | JsonNetworkMessageContentMask.PublisherId), "MessageSettings", "NetworkMessageContentMask");

                var writer = new NodeId("Writer1", ns);
                Create(group, ReferenceTypeIds.HasDataSetWriter, writer, new QualifiedName("Writer1", ns), ObjectTypeIds.DataSetWriterType);
                Set(writer, (ushort)1, "DataSetWriterId");
                Set(writer, (uint)(DataSetFieldContentMask.StatusCode | DataSetFieldContentMask.SourceTimestamp), "DataSetFieldContentMask");
                // A key frame every 20 publishing intervals (10 s): the first sample is one, the next change a delta frame.
                Set(writer, 20u, "KeyFrameCount");
                Set(writer, (int)PubSubState.Operational, "Status", "State");
                Set(writer, Topic, "TransportSettings", "QueueName");
                Set(writer, (int)BrokerTransportQualityOfService.AtLeastOnce, "TransportSettings", "RequestedDeliveryGuarantee");
                Set(writer, (uint)(JsonDataSetMessageContentMask.DataSetWriterId | JsonDataSetMessageContentMask.SequenceNumber | JsonDataSetMessageContentMask.Status), "MessageSettings", "DataSetMessageContentMask");
                AddReference(Server.DefaultRequestContext, dataSet, ReferenceTypeIds.DataSetToWriter, false, writer, true);
            }

            private ExtensionObject Published(string variable)
            {
                return new ExtensionObject(new PublishedVariableDataType { PublishedVariable = new NodeId(variable, DefaultNamespaceIndex), AttributeId = Attributes.Value, SamplingIntervalHint = 100 });
            }

            private void Create(NodeId parent, NodeId referenceType, NodeId nodeId, QualifiedName browseName, NodeId typeDefinition)
            {
                CreateObject(Server.DefaultRequestContext, new CreateObjectSettings { ParentNodeId = parent, ReferenceTypeId = referenceType, RequestedNodeId = nodeId, BrowseName = browseName, DisplayName = new LocalizedText(browseName.Name), TypeDefinitionId = typeDefinition });
            }

            /// Sets the variable at the path below the node (standard browse names), creating what the type did not.
            private void Set(NodeId node, object value, params string[] path)
            {
                NodeId parent = node;
                for (int i = 0; i < path.Length; i++)
                {
                    var name = new QualifiedName(path[i]);
                    Node child = FindInMemoryNode(parent, null, false, name);
                    if (child == null && i < path.Length - 1)
                    {
                        child = CreateObject(Server.DefaultRequestContext, new CreateObjectSettings { ParentNodeId = parent, ReferenceTypeId = ReferenceTypeIds.HasComponent, BrowseName = name, DisplayName = new LocalizedText(path[i]) });
                    }
                    else if (child == null)
                    {
                        child = CreateVariable(Server.DefaultRequestContext, new CreateVariableSettings { ParentNodeId = parent, ReferenceTypeId = ReferenceTypeIds.HasComponent, BrowseName = name, DisplayName = new LocalizedText(path[i]) });
                    }

                    parent = child.NodeId;
                    if (i == path.Length - 1)
                    {
                        ((VariableNode)child).Value = new Variant(value);
                    }
                }
            }
        }
    }
}
