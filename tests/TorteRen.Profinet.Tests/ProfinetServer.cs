/*
 * Hosts an in-process OPC UA server for the PROFINET tests. Start writes the driver configuration
 * files into a fresh temporary data root, builds an environment pointing at that root, and starts
 * the server on a free loopback port with no security. When the root node manager comes up, the
 * override builds the PROFINET cache, reader and source plus an XML source, then starts the base,
 * robotics and PROFINET node managers in turn. Find and Read resolve browse paths below the DI
 * DeviceSet; Dispose stops the server and deletes the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Net;
using System.Net.Sockets;
using Landalia.OpcUaModel;
using Microsoft.Extensions.Configuration;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Framework;
using TorteRen.Framework.Components;
using TorteRen.Framework.Components.DataSource.Xml;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.SourceProfiles;
using TorteRen.Framework.UserAccess;
using TorteRen.Profinet.DataSource;
using Xunit;
using DiObjectIds = OpcFoundation.UaDi.ObjectIds;

namespace TorteRen.Profinet.Tests
{
    /// The PROFINET node manager with its provider, source and cache in an in-process server, composed as the server
    /// composes them (DI and Landalia robotics models first), over a data root holding the PROFINET configuration files.
    public sealed class ProfinetServer : ServerManager, IDisposable
    {
        private const string Profinet = "http://opcfoundation.org/UA/PROFINET/";
        /// <summary>
        /// A new GUID per instance keeps two servers from sharing configuration files. The whole
        /// folder is removed in Dispose.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ProfinetTest-" + Guid.NewGuid().ToString("N"));
        private readonly AllowAll access = new AllowAll();
        private readonly DateTimeClock clock = new DateTimeClock();
        private TelbeliaEnvironment environment;
        private UaPnNodeManager nodeManager;

        public string ConfigurationFolder => Path.Combine(root, "Roboter", "Config", "User");

        /// Writes Modules_PNIODriver.xml, PNIODriver.xml (the controller and its devices: station name, active) and
        /// ippnio.xml (one AR per device: station name, IP address) and starts the server.
        public static ProfinetServer Start(bool profinetActive, params (string Station, string Ip, bool Active)[] devices)
        {
            var server = new ProfinetServer();
            server.WriteConfiguration(profinetActive, devices);
            // environment must be assigned before the application starts, because
            // OnRootNodeManagerStarted hands it to the source, the node manager and the provider.
            // The in-memory entry points the system root at the temporary folder.
            server.environment = new TelbeliaEnvironment(new FileSystem(), new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddInMemoryCollection(new Dictionary<string, string> { ["environmentParameter:SystemRootDirectory"] = server.root })
                .Build());

            var application = new ApplicationInstanceBase();
            // The certificate stores also live under the temporary root, so Dispose removes them
            // along with the configuration.
            application.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.root, "pki", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.root, "pki", "issuers") },
                ApplicationName = "ProfinetTest",
                ApplicationType = ApplicationType.Server,
                ApplicationUri = "urn:localhost:ProfinetTest",
                BaseAddresses = new ListOfBaseAddresses { "opc.tcp://" + IPAddress.Loopback + ":" + FreePort() },
                SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
            });
            application.Start(server, null, null);
            return server;
        }

        public NodeId Find(params string[] path)
        {
            // Returns null rather than throwing for an unknown path, which the inactive-driver
            // test relies on.
            return nodeManager.FindNodeIdByBrowsePath(DiObjectIds.DeviceSet, path);
        }

        public object Read(params string[] path)
        {
            // Fails the test when the path is unknown or the status is not good, naming the joined
            // path and the status in the message. Otherwise it returns the unwrapped value of the
            // Value attribute, read without timestamps.
            NodeId nodeId = Find(path);
            Assert.NotNull(nodeId);
            DataValue value = InternalClient.Read(null, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = nodeId, AttributeId = Attributes.Value } })[0];
            Assert.True(StatusCode.IsGood(value.StatusCode), $"{string.Join("/", path)}: {value.StatusCode}");
            return value.WrappedValue.Value;
        }

        protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
        {
            base.OnRootNodeManagerStarted(rootNodeManager);
            var fileSystem = new FileSystem();
            var cache = new ProfinetCache(fileSystem);
            var reader = new ProfinetVariableReader(clock, cache);
            var source = new ProfinetVariableSource(cache, environment, fileSystem, new TelbeliaMonitoringGroup<ProfinetVariableSourceProfile>(reader, clock), reader);
            var xmlReader = new XmlVariableReader(fileSystem, clock);
            var xmlSource = new XmlVariableSource(new TelbeliaMonitoringGroup<XmlVariableSourceProfile>(xmlReader, clock), xmlReader, NullVariableWriter<XmlVariableSourceProfile>.Instance);
            // The sampling manager covers both variable sources and gets no monitoring groups of
            // its own. The robotics and PROFINET node managers share it.
            var sampling = new TelbeliaSamplingManager(new IVariableSource[] { source, xmlSource }, Array.Empty<IMonitoringGroup>());

            // The base model starts first, then the robotics model with an empty structure
            // provider list, then PROFINET.
            new OpcUaNodeManager(this, access).Startup();
            var robotics = new TelbeliaRoboticsNodeManager(this, access, sampling, clock, new TelbeliaComponentConfig(new Uri("http://landalia.com/UA/Robotics/")));
            ((IInitializeNodeManager)robotics).AddStructureProviders(new List<IStructureProvider>());
            robotics.Startup();

            var configuration = new TelbeliaComponentConfig(new Uri(Profinet));
            nodeManager = new UaPnNodeManager(this, access, sampling, clock, environment, configuration);
            // The provider reads through a repository that holds both data sources, and it is the
            // only structure provider given to the PROFINET node manager.
            var provider = new ProfinetProvider(new DataSourceRepository(new IDataSource[] { source, xmlSource }, environment, clock), environment, clock, configuration);
            ((IInitializeNodeManager)nodeManager).AddStructureProviders(new List<IStructureProvider> { provider });
            nodeManager.Startup();
            // Blocking here means the PROFINET nodes have been built by the time this callback
            // returns.
            nodeManager.CreateStructureProvidersAsync().Wait();
        }

        void IDisposable.Dispose()
        {
            // The server is stopped before its data root, with certificate stores and
            // configuration, is deleted recursively.
            Stop();
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        private void WriteConfiguration(bool profinetActive, (string Station, string Ip, bool Active)[] devices)
        {
            // Both spellings are created because the modules list goes under Common and the two
            // driver files under common. On a case-insensitive file system they are one folder.
            Directory.CreateDirectory(Path.Combine(ConfigurationFolder, "Common"));
            Directory.CreateDirectory(Path.Combine(ConfigurationFolder, "common"));
            // bool.ToString yields True or False, so the flag is lower-cased to write true or
            // false into the attribute.
            File.WriteAllText(Path.Combine(ConfigurationFolder, "Common", "Modules_PNIODriver.xml"),
                $"<ModuleList><Module name=\"PNIODriver\" isActive=\"{profinetActive.ToString().ToLowerInvariant()}\" /></ModuleList>");

            string controllerDevices = "", ars = "";
            foreach (var device in devices)
            {
                byte[] ip = IPAddress.Parse(device.Ip).GetAddressBytes();
                // Each station appears twice: once under the controller with its active flag, and
                // once as an AR with its address. Both entries use the same station name.
                controllerDevices += $"<Device Name=\"{device.Station}\" IsActive=\"{device.Active.ToString().ToLowerInvariant()}\" />";
                ars += $"<AR><DevParas><DevPara><IP d1=\"{ip[0]}\" d2=\"{ip[1]}\" d3=\"{ip[2]}\" d4=\"{ip[3]}\" />" +
                       $"<StatN>{device.Station}</StatN><DevID>769</DevID><VndID>42</VndID></DevPara></DevParas></AR>";
            }

            File.WriteAllText(Path.Combine(ConfigurationFolder, "common", "PNIODriver.xml"),
                $"<Driver><PROFINET PNIODeviceName=\"robot-controller\" DeviceID=\"1\" /><ControllerInstance Name=\"Controller\">{controllerDevices}</ControllerInstance></Driver>");
            File.WriteAllText(Path.Combine(ConfigurationFolder, "common", "ippnio.xml"), $"<IPPNIO><ARs>{ars}</ARs></IPPNIO>");
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the operating system choose an unused port, which is read
            // back and released before the server binds it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Grants every browse, method, attribute, history and permission check. It reports 0 as
        /// the best sample rate and returns null from UpdatePermissions.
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
