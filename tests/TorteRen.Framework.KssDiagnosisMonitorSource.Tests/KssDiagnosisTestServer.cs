/*
 * Hosts the diagnosis variable source in an in-process server so that tests can browse and read it
 * through the server's internal client. The constructor wires the configuration, clock,
 * repository, reader, source, data-source repository and structure provider. Start configures an
 * unsecured loopback endpoint on a free port and starts the application, which leads to
 * OnRootNodeManagerStarted creating the node manager and building the provider's nodes. Browse and
 * Read resolve a path under Diagnosis through Find, which needs that node manager. Dispose signals
 * shutdown to the repository, stops the server and deletes the temporary root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Configuration;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using NormeTra.UaServer;
using TorteRen.Core;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Framework.Components;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.Components.Windows.KSS;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.KssDiagnosisMonitorSource.Implementation;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.UserAccess;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Tests
{
    /// The KSS diagnosis source in an in-process server: the Landalia management node manager hosting a variables structure provider on
    /// "diagVar:///", with the setting that puts the project's TestMonitoringFacade in place of the controller's service.
    internal sealed class KssDiagnosisTestServer : ServerManager, IDisposable
    {
        /// <summary>
        /// The node manager's configuration and the provider's configuration both use this URI.
        /// </summary>
        public const string NamespaceUri = "http://landalia.com/UA/Management/";

        /// <summary>
        /// Each server gets a new directory, used as the system root in configuration and for the
        /// certificate stores, and deleted on Dispose.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "KssDiagnosisTest-" + Guid.NewGuid().ToString("N"));
        private readonly AllowAll access = new AllowAll();
        /// <summary>
        /// One object is passed to the repository twice, once as the shutdown notifier and once as
        /// the reconfiguration notifier.
        /// </summary>
        private readonly Notifier notifier = new Notifier();
        private readonly KssDiagnosisVariableSource source;
        private readonly InMemoryVariablesStructureProvider provider;
        /// <summary>
        /// Assigned only in OnRootNodeManagerStarted, and Find dereferences it.
        /// </summary>
        private TelbeliaManagementNodeManager nodeManager;

        private KssDiagnosisTestServer()
        {
            // Later configuration sources take precedence, so the second collection overrides any
            // matching keys in PathMapping.Default. It sets the system root to the temporary
            // directory and switches on the test facade.
            IConfigurationRoot configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["environmentParameter:SystemRootDirectory"] = root,
                    ["kssDiagnosis:testMonitoringFacade"] = "true"
                })
                .Build();
            var clock = new DateTimeClock();
            var repository = new KssDiagnosisDataRepository(clock, notifier, notifier, configuration);
            var reader = new KssDiagnosisReader(repository, clock);
            // The same reader serves both the monitoring group and direct reads. Writes go to
            // NullVariableWriter.
            source = new KssDiagnosisVariableSource(repository, new TelbeliaMonitoringGroup<KssDiagnosisVariableSourceProfile>(reader, clock), reader,
                NullVariableWriter<KssDiagnosisVariableSourceProfile>.Instance);
            var dataSources = new DataSourceRepository(new IDataSource[] { source }, new TelbeliaEnvironment(new FileSystem(), configuration), clock);
            // The BrowseName "Diagnosis" must match the first segment that Find prepends to every
            // path. StartPath is the provider's root address.
            provider = new InMemoryVariablesStructureProvider(dataSources, clock, new TelbeliaComponentConfig(new Uri(NamespaceUri))
            {
                Options = { ["StartPath"] = "diagVar:///", ["BrowseName"] = "Diagnosis" }
            });
        }

        public static KssDiagnosisTestServer Start()
        {
            var server = new KssDiagnosisTestServer();
            var application = new ApplicationInstanceBase();
            // Only the None security profile is enabled, and the certificate stores lie under the
            // temporary root.
            application.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.root, "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(server.root, "issuers") },
                ApplicationName = "KssDiagnosisTest",
                ApplicationType = ApplicationType.Server,
                ApplicationUri = "urn:localhost:KssDiagnosisTest",
                BaseAddresses = new ListOfBaseAddresses { "opc.tcp://" + IPAddress.Loopback + ":" + FreePort() },
                SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
            });
            // The node managers, including the one created in OnRootNodeManagerStarted, come up as
            // part of starting the application.
            application.Start(server, null, null);
            return server;
        }

        /// The forward hierarchical references of the node reached by the browse names below the provider's root.
        public List<ReferenceDescription> Browse(params string[] path)
        {
            // Browses forward over hierarchical references and their subtypes, with every result
            // field requested, so callers can filter by node class and use both browse names and
            // display names.
            return InternalClient.Browse(null, null, new BrowseDescription
            {
                NodeId = Find(path),
                BrowseDirection = BrowseDirection.Forward,
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                IncludeSubtypes = true,
                ResultMask = (uint) BrowseResultMask.All
            });
        }

        public DataValue Read(uint attributeId, params string[] path)
        {
            // Reads one attribute of one node without timestamps and returns the only result.
            // Callers inspect its StatusCode themselves.
            return InternalClient.Read(null, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = Find(path), AttributeId = attributeId } })[0];
        }

        protected override void OnRootNodeManagerStarted(RootNodeManager rootNodeManager)
        {
            base.OnRootNodeManagerStarted(rootNodeManager);
            // The sampling manager gets only this source and no monitoring groups.
            nodeManager = new TelbeliaManagementNodeManager(this, access, new TelbeliaSamplingManager(new IVariableSource[] { source }, Array.Empty<IMonitoringGroup>()),
                new DateTimeClock(), new TelbeliaComponentConfig(new Uri(NamespaceUri)));
            ((IInitializeNodeManager) nodeManager).AddStructureProviders(new List<IStructureProvider> { provider });
            // Startup runs before the structure providers are created. Wait blocks the hook until
            // the provider's nodes have been built.
            nodeManager.Startup();
            nodeManager.CreateStructureProvidersAsync().Wait();
        }

        void IDisposable.Dispose()
        {
            // The shutdown event is raised before Stop, so the repository, which listens to it,
            // reacts while the server is still up.
            notifier.ShutDown();
            Stop();
            // Directory.Delete throws on a missing directory, so the check lets Dispose finish
            // even if the root was never created.
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        private NodeId Find(string[] path)
        {
            // Every path starts at the Objects folder and passes through "Diagnosis". For example,
            // ["SysManDiag", "3"] resolves Objects/Diagnosis/SysManDiag/3. An unresolved path
            // throws with the full path instead of passing a null NodeId on.
            NodeId nodeId = nodeManager.FindNodeIdByBrowsePath(ObjectIds.ObjectsFolder, new[] { "Diagnosis" }.Concat(path).ToArray());
            return nodeId ?? throw new InvalidOperationException("No node at Diagnosis/" + string.Join("/", path));
        }

        private static int FreePort()
        {
            // Port 0 makes the OS assign a free loopback port, which is read back and released so
            // the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// The server's shutdown and the controller's reconfiguration, as the repository listens to them.
        private sealed class Notifier : IServerShutDownNotifier, IReconfigNotifier
        {
            /// <summary>
            /// Only ShutDown raises an event, ServerShuttingDown. Nothing in this class raises
            /// ReconfigStart or ReconfigEnd.
            /// </summary>
            public event EventHandler ServerShuttingDown;

            public event EventHandler ReconfigEnd;

            public event EventHandler ReconfigStart;

            public ServerManager ServerManager { get; set; }

            public void ShutDown() => ServerShuttingDown?.Invoke(this, EventArgs.Empty);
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
