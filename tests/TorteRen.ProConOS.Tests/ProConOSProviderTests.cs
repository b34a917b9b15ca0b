/*
 * Runs the PLC provider and variable source in an in-process server against a PLC simulator, then
 * browses, reads and writes the PLC's nodes under the device set. Each test creates a simulator
 * with port 0 and starts it, then writes the variable list, the project archive and ProConOS.xml
 * under the project root. Only then does it start the server with plc.Port, so the files exist
 * before the provider builds its nodes. Dispose stops the server first, then the simulator, and
 * deletes the project root last. The tests cover browsing, tasks and program instances from the
 * archive, reloading after the boot file changes, writes reaching PLC memory, and reconnecting
 * after the simulator restarts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Landalia.OpcUaModel;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;
using ProConOsPlc;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Framework;
using TorteRen.Framework.Components;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.UserAccess;
using TorteRen.ProConOS.DataSource;
using Xunit;
using DiObjectIds = OpcFoundation.UaDi.ObjectIds;

namespace TorteRen.ProConOS.Tests
{
    /// The ProConOS provider and source in an in-process server, composed as the server composes them (the
    /// PLCopen model loaded by a ModelNodeManager, the provider in a TelbeliaNodeManger), against the PLC simulator.
    public sealed class ProConOSProviderTests : IDisposable
    {
        /// <summary>
        /// Owns the temporary data root, which is disposed after the server and the simulator.
        /// </summary>
        private readonly PlcProject project = new PlcProject();
        /// <summary>
        /// Not readonly because the restart test replaces the simulator with a new one on the same
        /// port, and Dispose then disposes the replacement.
        /// </summary>
        private PlcSimulator plc;
        private InProcessServer server;

        public ProConOSProviderTests()
        {
            plc = new PlcSimulator(0);
            plc.Start();
            project.WriteVariableList();
            project.WriteProjectArchive();
            // The CycleTime attribute in this file appears later as the string "10" at
            // Configuration/ProConOS/ProConOS/Resource/CycleTime.
            Directory.CreateDirectory(Path.Combine(project.Root, "Roboter", "Config", "User", "Common"));
            File.WriteAllText(Path.Combine(project.Root, "Roboter", "Config", "User", "Common", "ProConOS.xml"),
                "<ProConOS><Resource Name=\"CPU_1\" CycleTime=\"10\" /></ProConOS>");
            server = InProcessServer.Start(project, plc.Port);
        }

        [Fact]
        public void ThePlcVariables_AreBrowsedUnderThePlc_AndRead()
        {
            // The ordinal sort puts PLCMODE_RUN first because upper-case letters sort before
            // lower-case ones.
            Assert.Equal(new[] { "PLCMODE_RUN", "lrPosition", "nCounter", "rSpeed" }, server.Browse("PLC1", "GlobalVars").OrderBy(name => name, StringComparer.Ordinal));
            // Program variables such as nSetpoint lie under the program instance Main, not under
            // GlobalVars.
            Assert.Contains("nSetpoint", server.Browse("PLC1", "Resources", "CPU_1", "Programs", "Main"));

            // The values keep their types: bool, int, float and double for the globals, int for
            // nSetpoint, and a string for the configuration attribute.
            Assert.Equal(new object[] { true, 42, 1.5f, -12.25, 100, "10" }, new[]
            {
                server.Read("PLC1", "GlobalVars", "PLCMODE_RUN"), server.Read("PLC1", "GlobalVars", "nCounter"),
                server.Read("PLC1", "GlobalVars", "rSpeed"), server.Read("PLC1", "GlobalVars", "lrPosition"),
                server.Read("PLC1", "Resources", "CPU_1", "Programs", "Main", "nSetpoint"),
                server.Read("PLC1", "Configuration", "ProConOS", "ProConOS", "Resource", "CycleTime")
            }.Select(value => value.WrappedValue.Value));
        }

        [Fact]
        public void TheProjectArchive_AddsItsTasksAndProgramInstancesToTheResource()
        {
            // Type, interval and watchdog come from Fast.SET in the archive. INTERVAL 10 and
            // WATCHDOG 100 are shown with a "ms" suffix.
            Assert.Equal(new object[] { "CYCLIC", "10 ms", "100 ms", 153u }, new[] { "type", "Interval", "WatchDog", "Priority" }
                .Select(name => server.Read("PLC1", "Resources", "CPU_1", "Tasks", "Fast", name).WrappedValue.Value));
            // The instance Main holds the program variables, and the global variable its program uses as external.
            Assert.Equal(new[] { "nCounter", "nSetpoint" }, server.Browse("PLC1", "Resources", "CPU_1", "Programs", "Main").OrderBy(name => name, StringComparer.Ordinal));
        }

        [Fact]
        public void ANewPlcProject_IsLoaded_WhenTheBootFileChanges()
        {
            // Adds @GV.nExtra, a DINT of 4 bytes at 0x114. The polling loop looks for it as
            // "nExtra".
            project.WriteVariableList(extraLine: PlcProject.Line("@GV.nExtra", "DINT", 0x114, 4));
            // The new variable list is written before the boot file changes, so the reload that
            // this change triggers reads the list that contains nExtra.
            File.WriteAllText(Path.Combine(project.ProConOsDirectory, "Bootfile.pro"), "boot");

            Stopwatch waited = Stopwatch.StartNew();
            // Polls every 200 ms for up to 60 seconds because the reload happens in the
            // background. If nExtra never appears, the following Read fails the test through its
            // own assertion.
            while (!server.Browse("PLC1", "GlobalVars").Contains("nExtra") && waited.Elapsed < TimeSpan.FromSeconds(60))
            {
                Thread.Sleep(200);
            }

            Assert.Equal(0, server.Read("PLC1", "GlobalVars", "nExtra").WrappedValue.Value);
        }

        [Fact]
        public void AWrittenVariable_ChangesInThePlc_AndIsReadBack()
        {
            // The write goes through the server. The short sleep gives it time to reach the
            // simulator before its memory at 0x200 is read as an Int32.
            StatusCode written = server.Write(new Variant(-3), "PLC1", "Resources", "CPU_1", "Programs", "Main", "nSetpoint");
            Thread.Sleep(20);

            Assert.True(StatusCode.IsGood(written), written.ToString());
            Assert.Equal(-3, BitConverter.ToInt32(plc.Read(0x200, 4), 0));
            Assert.Equal(-3, server.Read("PLC1", "Resources", "CPU_1", "Programs", "Main", "nSetpoint").WrappedValue.Value);
        }

        [Fact]
        public void AfterThePlcRestarts_TheConnectionIsReestablished_AndTheNewValuesAreRead()
        {
            // The first read establishes the connection, so the login count taken next is the one
            // from before the restart.
            Assert.Equal(42, server.Read("PLC1", "GlobalVars", "nCounter").WrappedValue.Value);
            int logins = plc.Logins;

            int port = plc.Port;
            // The new simulator reuses the port the server's channel is configured with. 7 is
            // written at 0x104 before Start, and the loop below expects nCounter to read 7 once
            // the server has reconnected.
            plc.Dispose();
            plc = new PlcSimulator(port);
            plc.Write(0x104, BitConverter.GetBytes(7));
            plc.Start();

            Stopwatch waited = Stopwatch.StartNew();
            object value = null;
            // Polls with TryRead for up to 90 seconds. TryRead gives null for a node it cannot
            // find, and the null-conditional keeps that from throwing while the connection is
            // down.
            while (!Equals(value, 7) && waited.Elapsed < TimeSpan.FromSeconds(90))
            {
                value = server.TryRead("PLC1", "GlobalVars", "nCounter")?.WrappedValue.Value;
            }

            Assert.Equal(7, value);
            // The old simulator must have seen exactly one login and the new one at least one,
            // which shows that the server logged in again.
            Assert.True(plc.Logins >= 1 && logins == 1, $"logins before {logins}, after restart {plc.Logins}");
        }

        public void Dispose()
        {
            ((IDisposable) server).Dispose();
            plc.Dispose();
            project.Dispose();
        }

        /// <summary>
        /// OnRootNodeManagerStarted brings up the standard node manager, then the model node
        /// manager with the PLCopen nodeset, then the provider's node manager. Browse, Read,
        /// TryRead and Write resolve paths from the DI DeviceSet through Find.
        /// </summary>
        private sealed class InProcessServer : ServerManager, IDisposable
        {
            private const string PlcOpen = "http://PLCopen.org/OpcUa/IEC61131-3/";
            private readonly string storeFolder = Path.Combine(Path.GetTempPath(), "ProConOsServerTest-" + Guid.NewGuid().ToString("N"));
            private readonly AllowAll access = new AllowAll();
            private readonly ProConOSProvider provider;
            private readonly ProConOSVariableSource source;
            private TelbeliaNodeManger nodeManager;

            /// <summary>
            /// The configuration is built twice from the same project and port, once for the
            /// environment and once for the value cache. The one cache is shared by reader, writer
            /// and source.
            /// </summary>
            private InProcessServer(PlcProject project, int plcPort)
            {
                var clock = new DateTimeClock();
                var environment = new TelbeliaEnvironment(new FileSystem(), project.Configuration(plcPort));
                var cache = new ProConOSValueCache(clock, project.Configuration(plcPort));
                var reader = new ProConOsVariableReader(clock, cache);
                source = new ProConOSVariableSource(cache, environment, new TelbeliaMonitoringGroup<ProConOSVariableSourceProfile>(reader, clock),
                    reader, new ProConOSVariableWriter(cache), access);
                // This namespace URI matches the one given to the node manager in
                // OnRootNodeManagerStarted.
                provider = new ProConOSProvider(new DataSourceRepository(new IDataSource[] { source }, environment, clock), clock, environment, access,
                    new TelbeliaComponentConfig(new Uri("http://landalia.com/opcuaserver/robotics")));
            }

            public static InProcessServer Start(PlcProject project, int plcPort)
            {
                var server = new InProcessServer(project, plcPort);
                var application = new ApplicationInstanceBase();
                application.SetApplicationSettings(new ConfigurationInMemory
                {
                    TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.storeFolder, "trusted") },
                    IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.storeFolder, "issuers") },
                    ApplicationName = "ProConOsTest",
                    ApplicationType = ApplicationType.Server,
                    ApplicationUri = "urn:localhost:ProConOsTest",
                    BaseAddresses = new ListOfBaseAddresses { "opc.tcp://" + IPAddress.Loopback + ":" + FreePort() },
                    SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
                });
                application.Start(server, null, null);
                return server;
            }

            public List<string> Browse(params string[] path)
            {
                NodeId nodeId = Find(path);
                // A path that does not resolve gives an empty list instead of throwing, which lets
                // the reload test poll. NodeClassMask keeps only variables.
                return nodeId == null ? new List<string>() : InternalClient.Browse(null, null, new BrowseDescription
                {
                    NodeId = nodeId,
                    BrowseDirection = BrowseDirection.Forward,
                    ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                    IncludeSubtypes = true,
                    NodeClassMask = (uint) NodeClass.Variable
                }).Select(reference => reference.BrowseName.Name).ToList();
            }

            public DataValue Read(params string[] path)
            {
                DataValue value = TryRead(path);
                // Read fails the test unless the node exists and the status is good. TryRead
                // returns null for a node it cannot find, so callers can poll.
                Assert.True(value != null && StatusCode.IsGood(value.StatusCode), $"{string.Join("/", path)}: {value?.StatusCode}");
                return value;
            }

            public DataValue TryRead(params string[] path)
            {
                NodeId nodeId = Find(path);
                return nodeId == null ? null : InternalClient.Read(null, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = nodeId, AttributeId = Attributes.Value } })[0];
            }

            public StatusCode Write(Variant value, params string[] path)
            {
                // Writes only the Value attribute and returns the server's status to the caller.
                return InternalClient.WriteAttribute(null, Find(path), Attributes.Value, value);
            }

            protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
            {
                base.OnRootNodeManagerStarted(rootNodeManager);
                // The standard node manager starts before the PLCopen nodeset, which is loaded
                // from the test output directory, and both start before the provider's manager,
                // whose providers are created synchronously.
                new OpcUaNodeManager(this, access).Startup();
                new ModelNodeManager(this, new TelbeliaComponentConfig(new Uri(PlcOpen))
                {
                    Options = { ["NodeSetFileName"] = Path.Combine(AppContext.BaseDirectory, "Opc.Ua.PLCopen.NodeSet2.xml") }
                }).Startup();
                nodeManager = new TelbeliaNodeManger(this, access, new TelbeliaSamplingManager(new IVariableSource[] { source }, Array.Empty<IMonitoringGroup>()),
                    new DateTimeClock(), new TelbeliaComponentConfig(new Uri("http://landalia.com/opcuaserver/robotics")));
                ((IInitializeNodeManager) nodeManager).AddStructureProviders(new List<IStructureProvider> { provider });
                nodeManager.Startup();
                nodeManager.CreateStructureProvidersAsync().Wait();
            }

            void IDisposable.Dispose()
            {
                // The server is stopped before its certificate folder is deleted. The existence
                // check lets Dispose finish if the folder was never created.
                Stop();
                if (Directory.Exists(storeFolder))
                {
                    Directory.Delete(storeFolder, true);
                }
            }

            private NodeId Find(string[] path)
            {
                // Paths start at the DI DeviceSet, so the first segment, "PLC1", is the device's
                // browse name. Browse and TryRead handle a null result.
                return nodeManager.FindNodeIdByBrowsePath(DiObjectIds.DeviceSet, path);
            }

            private static int FreePort()
            {
                // Port 0 makes the OS assign a free loopback port, which is read back and released
                // so the server can bind it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }
        }

        /// <summary>
        /// Grants every access check, returns 0 for both best allowed sample rates, and returns
        /// null from UpdatePermissions.
        /// </summary>
        private sealed class AllowAll : ITelbeliaUserAccessManager
        {
            public bool HasAccess(RequestContext context, BrowseHandle browseHandle) => true;
            public bool HasAccess(RequestContext context, MethodHandle methodHandle) => true;
            public bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks) => true;
            public bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks) => true;
            public bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks) => true;
            public double BestAllowedSampleRate(RequestContext context, VariableNode variableNode) => 0;
            public double BestAllowedSampleRate(RequestContext context, NodeId nodeId, IVariableInfo variableInfo) => 0;
            public bool HasAccess(RequestContext context, Node node, PermissionType type) => true;
            public bool HasAccess(RequestContext context, NodeId nodeId, IDataInfo dataInfo, PermissionType type) => true;
            public ITelbeliaNodeAccessInfo UpdatePermissions(Node node, bool force = false) => null;
        }
    }
}
