/*
 * Integration tests for the client Session against an in-process server. A class fixture starts
 * the server on a free loopback port with security None, connects one session shared by all tests,
 * and resolves the test namespace's node ids through the session's namespace table. The server's
 * node manager builds Objects/Robot and Objects/Drive at startup and links Drive to a model
 * object, so a test can change a value from the server side and watch it arrive. The tests cover
 * browse, read, write, method calls, data-change and event subscriptions, and a failing connect.
 * Because session and server are shared, each subscription is deleted in a finally block, and a
 * test that changes session or trace settings restores them there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;
using Xunit;
using Session = NormeTra.UaClient.Session;
using Subscription = NormeTra.UaClient.Subscription;
using DataMonitoredItem = NormeTra.UaClient.DataMonitoredItem;
using MonitoredItem = NormeTra.UaClient.MonitoredItem;
using DataChange = NormeTra.UaClient.DataChange;
using EventMonitoredItem = NormeTra.UaClient.EventMonitoredItem;
using NewEvent = NormeTra.UaClient.NewEvent;
using SecuritySelection = NormeTra.UaClient.SecuritySelection;
using RetryInitialConnect = NormeTra.UaClient.RetryInitialConnect;
using ServerConnectionStatus = NormeTra.UaClient.ServerConnectionStatus;

namespace NormeTra.UaClient.Tests
{
    /// 026's Session against the server stand-in on loopback (security None, anonymous).
    public class SessionTests : IClassFixture<SessionTests.ConnectedSession>
    {
        /// <summary>
        /// xUnit creates this fixture once for the class and passes the same instance to every
        /// test's constructor, so all tests use its session and server.
        /// </summary>
        private readonly ConnectedSession connected;

        public SessionTests(ConnectedSession connected)
        {
            this.connected = connected;
        }

        private Session Session => connected.Session;

        [Fact]
        public void Connect_OverLoopback_ReportsConnected()
        {
            Assert.Equal(ServerConnectionStatus.Connected, Session.ConnectionStatus);
            // The test namespace URI appearing in the session's table shows that the node manager
            // registered its namespace before the client connected.
            Assert.Contains(TestNodeManager.NamespaceUri, Session.NamespaceUris.ToArray());
        }

        [Fact]
        public void Browse_ObjectsFolder_ListsServerAndTestObject()
        {
            byte[] continuationPoint;
            // The continuation point would be set if the server returned only part of the
            // references; the folder holds few nodes, so the test reads only the first batch.
            List<ReferenceDescription> references = Session.Browse(ObjectIds.ObjectsFolder, out continuationPoint);

            Assert.Contains(references, r => r.BrowseName.Name == "Server" && r.NodeClass == NodeClass.Object);
            // References carry ExpandedNodeIds; converting with the session's namespace table
            // yields a NodeId comparable with the one the fixture built from the namespace index.
            Assert.Contains(references, r => r.BrowseName.Name == "Robot" && ExpandedNodeId.ToNodeId(r.NodeId, Session.NamespaceUris) == connected.RobotId);
        }

        [Fact]
        public void Read_ServerState_IsRunning()
        {
            List<DataValue> values = Session.Read(new[] { new ReadValueId { NodeId = VariableIds.Server_ServerStatus_State, AttributeId = Attributes.Value } });

            Assert.True(StatusCode.IsGood(values[0].StatusCode), values[0].StatusCode.ToString());
            // The value arrives boxed, so Convert.ToInt32 makes the comparison with the enum's
            // integer independent of the integer type it was sent as.
            Assert.Equal((int)ServerState.Running, Convert.ToInt32(values[0].Value));
        }

        [Fact]
        public void Write_ThenRead_ReturnsTheWrittenValue()
        {
            List<StatusCode> results = Session.Write(new[] { SpeedValue(connected.SpeedId, 42.5) });
            List<DataValue> values = Session.Read(new[] { new ReadValueId { NodeId = connected.SpeedId, AttributeId = Attributes.Value } });

            Assert.True(StatusCode.IsGood(results[0]), results[0].ToString());
            Assert.Equal(42.5, (double)values[0].Value);
        }

        [Fact]
        public void Write_ReadOnlyVariable_ReturnsBadStatusForThatOperation()
        {
            // Both writes go in one request, and the results are in request order: results[0] is
            // Speed and results[1] is Serial, which the node manager created without an
            // AccessLevel. A bad status for one operation must not spoil the other.
            List<StatusCode> results = Session.Write(new[] { SpeedValue(connected.SpeedId, 1.0), SpeedValue(connected.SerialId, 2.0) });

            Assert.True(StatusCode.IsGood(results[0]), results[0].ToString());
            Assert.True(StatusCode.IsBad(results[1]));
        }

        [Fact]
        public void Call_Method_ReturnsTheOutputArgument()
        {
            List<StatusCode> inputErrors;
            List<Variant> outputs;
            // Call takes the object and the method node; per-argument errors come back in
            // inputErrors and results in outputs. The server's handler returns 2 × 21.0 = 42.0.
            StatusCode status = Session.Call(connected.RobotId, connected.DoubleMethodId, new List<Variant> { new Variant(21.0) }, out inputErrors, out outputs);

            Assert.True(StatusCode.IsGood(status), status.ToString());
            Assert.Equal(42.0, (double)outputs[0].Value);
        }

        [Fact]
        public void Subscription_DataChange_ArrivesAfterWrite()
        {
            // Intervals are in milliseconds: a 100 ms publishing interval with a 50 ms sampling
            // interval should report the write within a few cycles, well inside the 10 s wait
            // below.
            Subscription subscription = new Subscription(Session) { PublishingInterval = 100, PublishingEnabled = true };
            List<double> received = new List<double>();
            ManualResetEventSlim arrived = new ManualResetEventSlim(false);

            // The handler can run on a thread other than the test's, so additions are locked. It
            // sets arrived only once 7.25 is among the values, so a value reported before the
            // write, such as one left by an earlier test, doesn't end the wait.
            subscription.DataChanged += (sender, e) =>
            {
                foreach (DataChange change in e.DataChanges)
                {
                    lock (received)
                    {
                        received.Add(Convert.ToDouble(change.Value.Value));
                        if (received.Contains(7.25))
                        {
                            arrived.Set();
                        }
                    }
                }
            };

            // The subscription is created on the server first, so CreateMonitoredItems below
            // creates the item at once and returns one status for it.
            subscription.Create();

            try
            {
                List<StatusCode> created = subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(connected.SpeedId) { SamplingInterval = 50 } });
                Assert.True(StatusCode.IsGood(created[0]), created[0].ToString());

                Session.Write(new[] { SpeedValue(connected.SpeedId, 7.25) });

                // The failure message lists the values that did arrive, which tells a missing
                // notification apart from a wrong value.
                Assert.True(arrived.Wait(TimeSpan.FromSeconds(10)), "no data change with the written value; received: " + string.Join(", ", received));
            }
            finally
            {
                subscription.Delete();
            }
        }

        [Fact]
        public void Subscription_CreateWithItemsOfTwoTimestampSettings_Completes()
        {
            // Both items are queued before the subscription exists, one with
            // TimestampsToReturn.Both and one with Source. Creation must therefore handle items
            // with two timestamp settings in one go.
            Subscription subscription = new Subscription(Session) { PublishingInterval = 100 };
            subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(connected.SpeedId) }, TimestampsToReturn.Both, null);
            subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(connected.SerialId) }, TimestampsToReturn.Source, null);

            try
            {
                IAsyncResult result = subscription.BeginCreate(null, null, null);
                // The 10 s limit on the wait turns a creation that never completes into a failure
                // instead of a hung test run. After EndCreate, every item's LastError must be
                // good.
                Assert.True(result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)), "the subscription's creation never completed");
                subscription.EndCreate(result);
                Assert.All(subscription.MonitoredItems, item => Assert.True(StatusCode.IsGood(item.LastError), item.LastError.ToString()));
            }
            finally
            {
                subscription.Delete();
            }
        }

        [Fact]
        public void Subscription_CreateWithAnItemDeferringToTheRequest_TakesTheDefaultTimestamps()
        {
            // The item asks for RequestSettings, which defers to the subscription's
            // DefaultTimestampsToReturn, here Neither.
            Subscription subscription = new Subscription(Session) { PublishingInterval = 100, DefaultTimestampsToReturn = TimestampsToReturn.Neither };
            subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(connected.SpeedId) }, TimestampsToReturn.RequestSettings, null);

            try
            {
                subscription.Create();
                // After Create, the item must hold the resolved setting Neither rather than
                // RequestSettings.
                Assert.Equal(TimestampsToReturn.Neither, subscription.MonitoredItems[0].TimestampsToReturn);
            }
            finally
            {
                subscription.Delete();
            }
        }

        [Fact]
        public void Subscription_ModelPropertyChange_ArrivesAsDataChange()
        {
            Subscription subscription = new Subscription(Session) { PublishingInterval = 100, PublishingEnabled = true };
            ManualResetEventSlim arrived = new ManualResetEventSlim(false);
            subscription.DataChanged += (sender, e) =>
            {
                // Equals(object, object) compares the boxed value with a boxed double, so a value
                // delivered as another numeric type such as float would not match.
                if (e.DataChanges.Any(change => Equals(change.Value.Value, 81.5)))
                {
                    arrived.Set();
                }
            };

            subscription.Create();

            try
            {
                List<StatusCode> created = subscription.CreateMonitoredItems(new List<MonitoredItem> { new DataMonitoredItem(connected.TemperatureId) { SamplingInterval = 50 } });
                Assert.True(StatusCode.IsGood(created[0]), created[0].ToString());

                // No client write happens here: the value is set on the server-side model object
                // and must reach the client through the link LinkModelToNode made in Startup.
                connected.NodeManager.Drive.Temperature = 81.5;

                Assert.True(arrived.Wait(TimeSpan.FromSeconds(10)), "no data change with the model's new value");
            }
            finally
            {
                subscription.Delete();
            }
        }

        [Fact]
        public void Subscription_ReportedEvent_ArrivesWithMessageAndSeverity()
        {
            Subscription subscription = new Subscription(Session) { PublishingInterval = 100, PublishingEnabled = true };
            // The item listens for events on the Server object. Its select clauses name the fields
            // each event delivers, and NewEvent.Get reads them back by the same names.
            EventMonitoredItem item = new EventMonitoredItem(ObjectIds.Server);
            item.Filter.SelectClauses.Add(new QualifiedName("Message"));
            item.Filter.SelectClauses.Add(new QualifiedName("Severity"));
            NewEvent received = null;
            ManualResetEventSlim arrived = new ManualResetEventSlim(false);
            subscription.NewEvents += (sender, e) =>
            {
                // Only the first event of the first notification is kept. Setting arrived after
                // the assignment lets the asserts read received once the wait returns.
                received = e.Events[0];
                arrived.Set();
            };

            subscription.Create();

            try
            {
                List<StatusCode> created = subscription.CreateMonitoredItems(new List<MonitoredItem> { item });
                Assert.True(StatusCode.IsGood(created[0]), created[0].ToString());

                // The event model carries the message and severity checked below. It is turned
                // into an event with the server's filter manager and reported on the Server
                // object, where the item listens.
                BaseEventModel model = new BaseEventModel { EventType = ObjectTypeIds.BaseEventType, SourceNode = ObjectIds.Server, SourceName = "Server", Message = new LocalizedText("Drive overheated"), Severity = 700 };
                connected.NodeManager.ReportEvent(ObjectIds.Server, model.CreateEvent(connected.NodeManager.Server.FilterManager));

                Assert.True(arrived.Wait(TimeSpan.FromSeconds(10)), "no event arrived");
                Assert.Equal("Drive overheated", received.Get<LocalizedText>(new QualifiedName("Message")).Text);
                // Severity comes back typed as ushort, so the expected 700 is cast to compare
                // equal.
                Assert.Equal((ushort)700, received.Get<ushort>(new QualifiedName("Severity")));
            }
            finally
            {
                subscription.Delete();
            }
        }

        [Fact]
        public void Subscription_EventAfterIdleLongerThanThePublishTimeout_Arrives()
        {
            // The keep-alive time (10 s) is longer than the publish requests' timeout hint (1.5 s), which is shorter than the idle time.
            Subscription subscription = new Subscription(Session) { PublishingInterval = 100, MaxKeepAliveTime = 10000, PublishingEnabled = true };
            EventMonitoredItem item = new EventMonitoredItem(ObjectIds.Server);
            item.Filter.SelectClauses.Add(new QualifiedName("Message"));
            ManualResetEventSlim arrived = new ManualResetEventSlim(false);
            subscription.NewEvents += (sender, e) => arrived.Set();
            // TraceBase's level and listener list are static and shared by every test. So the
            // raised Info level and the added listener, which let the counted traces reach errors,
            // are undone in the finally block.
            UnknownPublishErrors errors = new UnknownPublishErrors();
            TraceBase<TraceClientModuleInfo>.Level = NormeTra.UaBase.TraceLevel.Info;
            TraceBase.AddListener(errors);
            // PublishTimeout belongs to the shared session, so it is set just before Create and
            // reset to 0 in finally.
            Session.PublishTimeout = 1500;
            subscription.Create();

            try
            {
                subscription.CreateMonitoredItems(new List<MonitoredItem> { item });
                // Four idle seconds let more than two publish timeouts pass (4000 / 1500 ≈ 2.7)
                // before the event is reported.
                Thread.Sleep(4000);

                BaseEventModel model = new BaseEventModel { EventType = ObjectTypeIds.BaseEventType, SourceNode = ObjectIds.Server, SourceName = "Server", Message = new LocalizedText("Configuration changed") };
                connected.NodeManager.ReportEvent(ObjectIds.Server, model.CreateEvent(connected.NodeManager.Server.FilterManager));

                Assert.True(arrived.Wait(TimeSpan.FromSeconds(5)), "the event went out on a publish request the client had given up");
                // A count of zero shows that no publish request failed with an unknown error
                // during the idle time or after it.
                Assert.Equal(0, errors.Count);
            }
            finally
            {
                subscription.Delete();
                Session.PublishTimeout = 0;
                TraceBase.RemoveListener(errors);
                TraceBase<TraceClientModuleInfo>.Level = NormeTra.UaBase.TraceLevel.Default;
            }
        }

        /// Counts the client's traces of publish requests that failed with an unknown error (BadTimeout among them).
        private sealed class UnknownPublishErrors : ITraceListener
        {
            public int Count { get; private set; }
            public void Open() { }
            public void Close() { }
            public void Dispose() { }
            /// <summary>
            /// An entry counts only when its message starts with the prefix; "?." with "== true"
            /// treats an entry without a message as no match.
            /// </summary>
            public void Output(TraceEntry entry) => Count += entry.Message?.StartsWith("SendPublish=True due to unknown error") == true ? 1 : 0;
        }

        [Fact]
        public void Connect_WithoutServer_FailsWithoutRetry()
        {
            // A separate session on the shared client application leaves the fixture's session
            // untouched.
            using (Session session = new Session(connected.ClientApplication))
            {
                session.AutomaticReconnect = false;
                // GetFreePort releases the port it found, so no listener answers there. With
                // AutomaticReconnect off and RetryInitialConnect.No, the first refusal must
                // surface as StatusException and leave the session Disconnected.
                string url = "opc.tcp://" + IPAddress.Loopback + ":" + ConnectedSession.GetFreePort();

                Assert.Throws<StatusException>(() => session.Connect(url, SecuritySelection.None, null, RetryInitialConnect.No, null));
                Assert.Equal(ServerConnectionStatus.Disconnected, session.ConnectionStatus);
            }
        }

        /// <summary>
        /// Builds a write of a double to a node's Value attribute; tests also use it for Serial
        /// despite the name.
        /// </summary>
        private static WriteValue SpeedValue(NodeId nodeId, double value)
        {
            return new WriteValue { NodeId = nodeId, AttributeId = Attributes.Value, Value = new DataValue(new Variant(value)) };
        }

        /// A server with the test node manager and a client session connected to it.
        public sealed class ConnectedSession : IDisposable
        {
            /// <summary>
            /// Both applications keep their certificate stores under this per-fixture temporary
            /// folder, and Dispose deletes it. The GUID suffix keeps separate runs apart.
            /// </summary>
            private readonly string storeFolder = Path.Combine(Path.GetTempPath(), "UaClientTest-" + Guid.NewGuid().ToString("N"));
            private readonly TestServer server;

            /// <summary>
            /// The order matters: the server must be listening before the client session connects,
            /// and the node ids can only be built once the connected session has read the server's
            /// namespace table.
            /// </summary>
            public ConnectedSession()
            {
                string url = "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort();
                server = new TestServer();
                ApplicationInstanceBase serverApplication = new ApplicationInstanceBase();
                serverApplication.SetApplicationSettings(Settings("UaClientTestServer", ApplicationType.Server, url));
                serverApplication.Start(server, null, null);

                ClientApplication = new ApplicationInstanceBase();
                ClientApplication.SetApplicationSettings(Settings("UaClientTestClient", ApplicationType.Client, null));
                ClientApplication.Start();

                // The server names its endpoint by the host name; the client keeps the loopback address it was given.
                Session = new Session(ClientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true };
                Session.Connect(url, SecuritySelection.None);

                // The namespace index is looked up in the session's table rather than assumed. The
                // ids reuse the string identifiers the node manager requests in Startup.
                ushort namespaceIndex = (ushort)Session.NamespaceUris.IndexOf(TestNodeManager.NamespaceUri);
                RobotId = new NodeId("Robot", namespaceIndex);
                SpeedId = new NodeId("Robot.Speed", namespaceIndex);
                SerialId = new NodeId("Robot.Serial", namespaceIndex);
                DoubleMethodId = new NodeId("Robot.Double", namespaceIndex);
                TemperatureId = new NodeId("Drive.Temperature", namespaceIndex);
            }

            public ApplicationInstanceBase ClientApplication { get; }
            public Session Session { get; }
            public NodeId RobotId { get; }
            public NodeId SpeedId { get; }
            public NodeId SerialId { get; }
            public NodeId DoubleMethodId { get; }
            public NodeId TemperatureId { get; }
            internal TestNodeManager NodeManager => server.NodeManager;

            public void Dispose()
            {
                // The finally block stops the server and removes the store folder even when
                // disconnecting or disposing the session throws.
                try
                {
                    Session.Disconnect();
                    Session.Dispose();
                }
                finally
                {
                    server.Stop();
                    if (Directory.Exists(storeFolder))
                    {
                        Directory.Delete(storeFolder, true);
                    }
                }
            }

            /// <summary>
            /// Each application gets trusted and issuer stores under storeFolder/name. Only the
            /// server, recognised by a non-null url, also gets its own certificate, base address,
            /// endpoint and the None security profile.
            /// </summary>
            private ConfigurationInMemory Settings(string name, ApplicationType type, string url)
            {
                ConfigurationInMemory settings = new ConfigurationInMemory
                {
                    TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(storeFolder, name, "trusted") },
                    IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(storeFolder, name, "issuers") },
                    ApplicationName = name,
                    ApplicationType = type,
                    ApplicationUri = "urn:localhost:" + name
                };

                if (url != null)
                {
                    // The listener binds to the loopback interface named by the endpoint setting.
                    settings.ApplicationCertificate = new CertificateIdentifier { StorePath = Path.Combine(storeFolder, name, "own"), SubjectName = "CN=" + name };
                    settings.BaseAddresses = new ListOfBaseAddresses { url };
                    settings.EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } };
                    settings.SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } };
                }

                return settings;
            }

            /// <summary>
            /// Port 0 lets the operating system choose a free loopback port, which is read back and
            /// released at once for the caller to use.
            /// </summary>
            internal static int GetFreePort()
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }
        }

        /// <summary>
        /// The test node manager is created and started after the base class has handled the root
        /// node manager's start, so NodeManager stays null until then.
        /// </summary>
        private sealed class TestServer : ServerManager
        {
            public TestNodeManager NodeManager { get; private set; }

            protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
            {
                base.OnRootNodeManagerStarted(rootNodeManager);
                NodeManager = new TestNodeManager(this);
                NodeManager.Startup();
            }
        }

        /// The model linked to Objects/Drive: its Temperature property is the Temperature variable.
        internal sealed class DriveModel : BaseObjectModel
        {
            /// <summary>
            /// The declaration's NamespaceUri is the test namespace, the same one the Temperature
            /// variable's BrowseName uses in Startup.
            /// </summary>
            [UaInstanceDeclaration(NamespaceUri = TestNodeManager.NamespaceUri)]
            public double Temperature { get; set; }
        }

        /// Objects/Robot with a writable Speed, a read-only Serial and a method Double(x) = 2x; Objects/Drive linked to a DriveModel.
        internal sealed class TestNodeManager : BaseNodeManager
        {
            public const string NamespaceUri = "urn:test:UaClientTests";

            public TestNodeManager(ServerManager server) : base(server, NamespaceUri)
            {
            }

            /// <summary>
            /// Tests set this instance's Temperature to change the linked variable from the server
            /// side.
            /// </summary>
            public DriveModel Drive { get; } = new DriveModel();

            /// <summary>
            /// Nodes are created parent first: each variable and the method name an object created
            /// earlier in this method as their parent, and the link to the model comes last, after
            /// Drive and its variable exist.
            /// </summary>
            public override void Startup()
            {
                base.Startup();
                RequestContext context = Server.DefaultRequestContext;
                ushort ns = DefaultNamespaceIndex;

                CreateObject(context, new CreateObjectSettings
                {
                    ParentNodeId = ObjectIds.ObjectsFolder,
                    ReferenceTypeId = ReferenceTypeIds.Organizes,
                    RequestedNodeId = new NodeId("Robot", ns),
                    BrowseName = new QualifiedName("Robot", ns),
                    DisplayName = new LocalizedText("Robot")
                });

                // In the OPC UA access-level mask, 0x01 is CurrentRead and 0x02 CurrentWrite, so
                // Speed is the variable the tests can write.
                CreateVariable(context, new CreateVariableSettings
                {
                    ParentNodeId = new NodeId("Robot", ns),
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = new NodeId("Robot.Speed", ns),
                    BrowseName = new QualifiedName("Speed", ns),
                    DisplayName = new LocalizedText("Speed"),
                    DataType = DataTypeIds.Double,
                    AccessLevel = 0x01 | 0x02,
                    Value = new Variant(0.0)
                });

                // Serial is given no AccessLevel; this is the variable whose write the read-only
                // test expects to be refused.
                CreateVariable(context, new CreateVariableSettings
                {
                    ParentNodeId = new NodeId("Robot", ns),
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = new NodeId("Robot.Serial", ns),
                    BrowseName = new QualifiedName("Serial", ns),
                    DisplayName = new LocalizedText("Serial"),
                    DataType = DataTypeIds.Double,
                    Value = new Variant(1234.0)
                });

                // The handler sets outputs[0] directly, so the list passed in must already hold a
                // slot for the one declared output. It casts the first input to double, so input
                // 21.0 gives 42.0.
                CallMethodEventHandler doubleIt = (RequestContext callContext, MethodHandle method, IList<Variant> inputs, List<StatusCode> inputResults, List<Variant> outputs) =>
                {
                    outputs[0] = new Variant(2 * (double)inputs[0].Value);
                    return StatusCodes.Good;
                };

                CreateMethod(context, new CreateMethodSettings
                {
                    ParentNodeId = new NodeId("Robot", ns),
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = new NodeId("Robot.Double", ns),
                    BrowseName = new QualifiedName("Double", ns),
                    DisplayName = new LocalizedText("Double"),
                    NodeData = doubleIt,
                    InputArguments = new[] { new Argument { Name = "Value", DataType = DataTypeIds.Double, ValueRank = ValueRanks.Scalar } },
                    OutputArguments = new[] { new Argument { Name = "Result", DataType = DataTypeIds.Double, ValueRank = ValueRanks.Scalar } }
                });

                CreateObject(context, new CreateObjectSettings
                {
                    ParentNodeId = ObjectIds.ObjectsFolder,
                    ReferenceTypeId = ReferenceTypeIds.Organizes,
                    RequestedNodeId = new NodeId("Drive", ns),
                    BrowseName = new QualifiedName("Drive", ns),
                    DisplayName = new LocalizedText("Drive")
                });

                // The variable's BrowseName and namespace match the name and NamespaceUri of
                // DriveModel's declared Temperature property.
                CreateVariable(context, new CreateVariableSettings
                {
                    ParentNodeId = new NodeId("Drive", ns),
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = new NodeId("Drive.Temperature", ns),
                    BrowseName = new QualifiedName("Temperature", ns),
                    DisplayName = new LocalizedText("Temperature"),
                    DataType = DataTypeIds.Double,
                    Value = new Variant(0.0)
                });

                LinkModelToNode(new NodeId("Drive", ns), Drive, null, null, 50);
            }
        }
    }
}
