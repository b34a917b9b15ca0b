/*
 * Starts an in-process UA server through the DemoServer fixture, which xUnit creates once and
 * shares among all tests of the class. The tests drive the demo node manager through an anonymous
 * client session by reading and writing Value attributes and calling methods. The fixture's
 * constructor picks a free loopback port, starts the server application with itself as the
 * ServerManager, then starts a client application and connects with security mode None. Node ids
 * are built from model identifier strings plus the namespace index the session reports. Disposal
 * disconnects the session, then stops the server and deletes the certificate stores, even if
 * disconnecting throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;
using TorteRen.CTT.NodeManager.Model;
using Xunit;
using Session = NormeTra.UaClient.Session;
using SecuritySelection = NormeTra.UaClient.SecuritySelection;

namespace TorteRen.CTT.NodeManager.Tests
{
    /// The demo node manager in an in-process server, used by an anonymous client session over loopback.
    public class DemoNodeManagerTests : IClassFixture<DemoNodeManagerTests.DemoServer>
    {
        private readonly DemoServer server;

        public DemoNodeManagerTests(DemoServer server)
        {
            this.server = server;
        }

        [Fact]
        public void IncrementVariable_ChangesWhileTheSimulationRuns()
        {
            NodeId counterId = server.Id(Variables.Demo_Dynamic_Scalar_UInt32);
            uint first = (uint)server.Read(counterId).Value;
            Stopwatch watch = Stopwatch.StartNew();
            uint current = first;
            // Polls every 100 ms and stops as soon as a read differs from the first value, or
            // after five seconds.
            while (current == first && watch.Elapsed < TimeSpan.FromSeconds(5))
            {
                Thread.Sleep(100);
                current = (uint)server.Read(counterId).Value;
            }

            Assert.True(current > first, "the counter stayed at " + first);
        }

        [Fact]
        public void CountdownProgram_StartRunsIt_AndASecondStartIsRefused()
        {
            NodeId programId = server.Id(Objects.Demo_StateMachines_Program);
            NodeId startId = server.Id(Methods.Demo_StateMachines_Program_Start);

            // Start is called twice in a row. The first call moves the program to Running. The
            // second call finds the program in a state that refuses Start and returns
            // BadInvalidState as its status.
            StatusCode started = server.Call(programId, startId);
            StatusCode again = server.Call(programId, startId);

            Assert.True(started.IsGood(), started.ToString());
            Assert.Equal("Running", ((LocalizedText)server.Read(server.Id(Variables.Demo_StateMachines_Program_CurrentState)).Value).Text);
            Assert.Equal(StatusCodes.BadInvalidState, again.Code);
            // Halt and Reset leave the program stopped and reset. This matters because every test
            // in the class uses the same fixture and server.
            Assert.True(server.Call(programId, server.Id(Methods.Demo_StateMachines_Program_Halt)).IsGood());
            Assert.True(server.Call(programId, server.Id(Methods.Demo_StateMachines_Program_Reset)).IsGood());
        }

        [Fact]
        public void BoilerHeat_SetsTheTemperatureSetPoint()
        {
            // Heat takes one double input, which becomes the boiler's temperature set point.
            StatusCode status = server.Call(server.Id(Objects.Demo_BoilerDemo_Boiler1), server.Id(Methods.Demo_BoilerDemo_Boiler1_Heat), new Variant(80.0));

            Assert.True(status.IsGood(), status.ToString());
            Assert.Equal(80.0, (double)server.Read(server.Id(Variables.Demo_BoilerDemo_Boiler1_TemperatureSetPoint)).Value);
        }

        [Fact]
        public void AnonymousWrite_ToAVariableOnlyJohnMayWrite_IsDenied_WhileReadingItAndWritingAnOpenOneSucceed()
        {
            NodeId johnOnly = server.Id(Variables.Demo_AccessRights_Access_John_All_RO_John_RW);

            // The anonymous session has no write right on this node, so the write is denied while
            // a read of the same node still succeeds.
            Assert.Equal(StatusCodes.BadUserAccessDenied, server.Write(johnOnly, new Variant(5)).Code);
            // Read returns a DataValue, so the static IsGood checks that value's own status code.
            Assert.True(StatusCode.IsGood(server.Read(johnOnly).StatusCode));
            Assert.True(server.Write(server.Id(Variables.Demo_AccessRights_Access_All_All_RW), new Variant(5)).IsGood());
        }

        /// A server manager that starts the DemoNodeManager, and an anonymous session connected to it.
        public sealed class DemoServer : ServerManager, IDisposable
        {
            /// <summary>
            /// One store folder per fixture, with a subfolder for each application name, so
            /// parallel fixtures never share certificates.
            /// </summary>
            private readonly string storeFolder = Path.Combine(Path.GetTempPath(), "CttNodeManagerTest-" + Guid.NewGuid().ToString("N"));
            private readonly Session session;

            public DemoServer()
            {
                string url = "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort();
                ApplicationInstanceBase serverApplication = new ApplicationInstanceBase();
                serverApplication.SetApplicationSettings(Settings("CttTestServer", url));
                // Passing this ServerManager to Start is what routes the OnRootNodeManagerStarted
                // callback to the override below.
                serverApplication.Start(this, null, null);

                ApplicationInstanceBase clientApplication = new ApplicationInstanceBase();
                clientApplication.SetApplicationSettings(Settings("CttTestClient", null));
                clientApplication.Start();
                session = new Session(clientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true };
                session.Connect(url, SecuritySelection.None);
            }

            public NodeId Id(string identifier)
            {
                // The index comes from the session's namespace table, so the ids follow whatever
                // index the server assigned to the model namespace.
                return new NodeId(identifier, (ushort)session.NamespaceUris.IndexOf(Model.Namespaces.Model));
            }

            public DataValue Read(NodeId nodeId)
            {
                // Only one node is read per request, so element 0 is that node's result.
                return session.Read(new[] { new ReadValueId { NodeId = nodeId, AttributeId = Attributes.Value } })[0];
            }

            public StatusCode Write(NodeId nodeId, Variant value)
            {
                return session.Write(new[] { new WriteValue { NodeId = nodeId, AttributeId = Attributes.Value, Value = new DataValue(value) } })[0];
            }

            public StatusCode Call(NodeId objectId, NodeId methodId, params Variant[] inputs)
            {
                List<StatusCode> inputErrors;
                List<Variant> outputs;
                // Per-input errors and output arguments are discarded, and only the call's overall
                // status is returned.
                return session.Call(objectId, methodId, new List<Variant>(inputs), out inputErrors, out outputs);
            }

            protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
            {
                // The base handling runs first, and only then is the demo node manager created and
                // started against this server.
                base.OnRootNodeManagerStarted(rootNodeManager);
                new DemoNodeManager(this).Startup();
            }

            void IDisposable.Dispose()
            {
                try
                {
                    session.Disconnect();
                    session.Dispose();
                }
                finally
                {
                    // Stopping the server is in the finally block, so it and the folder cleanup
                    // run even when disconnecting or disposing the session throws.
                    Stop();
                    if (Directory.Exists(storeFolder))
                    {
                        Directory.Delete(storeFolder, true);
                    }
                }
            }

            /// <summary>
            /// A null url marks the client. Only the server gets its own certificate, a base
            /// address, an endpoint bound to loopback and a single enabled security profile, None.
            /// </summary>
            private ConfigurationInMemory Settings(string name, string url)
            {
                ConfigurationInMemory settings = new ConfigurationInMemory
                {
                    TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(storeFolder, name, "trusted") },
                    IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(storeFolder, name, "issuers") },
                    ApplicationName = name,
                    ApplicationType = url == null ? ApplicationType.Client : ApplicationType.Server,
                    ApplicationUri = "urn:localhost:" + name
                };

                if (url != null)
                {
                    settings.ApplicationCertificate = new CertificateIdentifier { StorePath = Path.Combine(storeFolder, name, "own"), SubjectName = "CN=" + name };
                    settings.BaseAddresses = new ListOfBaseAddresses { url };
                    settings.EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } };
                    settings.SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } };
                }

                return settings;
            }

            private static int GetFreePort()
            {
                // Binding to port 0 lets the operating system choose a free port. The port is read
                // back and the listener is stopped, freeing the port for the server.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }
        }
    }
}
