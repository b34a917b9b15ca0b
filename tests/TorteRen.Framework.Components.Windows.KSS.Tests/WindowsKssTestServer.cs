/*
 * Builds and runs a whole OPC UA server in process for the controller tests. NewRoot creates a
 * temporary data root and points the controller's root variable at its KRC folder. Folder creates
 * folders the way Start maps known folders, so the files a test writes land where the server
 * reads. Start configures a path for every known folder and registers the services in a
 * SimpleInjector container. It then creates the robotics and management node managers with their
 * structure providers and starts the server on a free loopback port without security. Browse,
 * Child, Node and Read go through the server's internal client, Connect opens a real client
 * session, and Dispose stops the server and deletes the root.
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
using SimpleInjector;
using TorteRen.Core;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Core.XmlResourceManager.RuntimeClient;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.Components.DataSource.Xml;
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.Components.KSS;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Components.KSS.KrlVariables.Configuration;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter.AdsValueParser;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.Components.Windows.KSS.Cross;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile;
using TorteRen.Framework.Components.Windows.KSS.MessageHandling;
using TorteRen.Framework.Components.Windows.Registry;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.SourceProfiles;
using Xunit;
using Session = NormeTra.UaClient.Session;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorteRen.Framework.Components.Windows.KSS.Tests
{
    /// The server composed as 023's Bootstrap composes it, with 009's controller parts (COM file system, KRL variable
    /// reader and writer, message source) and the sources of 006-008 they work with, the Landalia robotics node
    /// manager hosting the structure providers under test, over a temporary data root, started in process. The
    /// controller is the COM stand-in; its drive KRC:\ and the mirror folders are the same folder.
    internal sealed class WindowsKssTestServer : IDisposable
    {
        /// <summary>
        /// The robotics node manager's namespace; Config without a URI uses it, and RoboticsIndex
        /// looks it up.
        /// </summary>
        public const string RoboticsUri = "http://landalia.com/UA/Robotics/";

        /// <summary>
        /// The management node manager's namespace; providers whose configuration carries it are
        /// added to that manager.
        /// </summary>
        public const string ManagementUri = "http://landalia.com/UA/Management/";

        /// <summary>
        /// These known folders all map to the one KRC folder, so the mirror paths and the
        /// controller's drive see the same files.
        /// </summary>
        private static readonly KnownFolder[] MirrorFolders = { KnownFolder.MirrorPath, KnownFolder.KrcMirrorPath, KnownFolder.KRL_VAR_MIRROR };

        private WindowsKssTestServer(string root, Container container, TelbeliaServerManager server, string url)
        {
            Root = root;
            Container = container;
            Server = server;
            Url = url;
        }

        public string Root { get; }

        public Container Container { get; }

        public TelbeliaServerManager Server { get; }

        public string Url { get; }

        /// <summary>
        /// IndexOf returns -1 when the namespace is missing, which the cast turns into 65535 rather
        /// than an error.
        /// </summary>
        public ushort RoboticsIndex => (ushort)Server.NamespaceUris.IndexOf(RoboticsUri);

        /// A new data root whose KRC folder is the controller's drive.
        public static string NewRoot()
        {
            // A GUID without dashes gives each root its own folder, so roots never collide.
            string root = Path.Combine(Path.GetTempPath(), "WindowsKssTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "KRC"));
            // The variable is set for the whole process, so each NewRoot points the controller at
            // its own KRC folder; test parallelization is turned off for the assembly, so tests
            // run one after another.
            Environment.SetEnvironmentVariable("CROSS3KRC_ROOT", Path.Combine(root, "KRC"));
            return root;
        }

        /// The folder of the data root that a known folder maps to (created).
        public static string Folder(string root, KnownFolder folder, params string[] subFolders) =>
            Directory.CreateDirectory(Path.Combine(new[] { root, MirrorFolders.Contains(folder) ? "KRC" : folder.ToString() }.Concat(subFolders).ToArray())).FullName;

        public static WindowsKssTestServer Start(string root, Type[] dataSources, params (Type Type, TelbeliaComponentConfig Configuration)[] structureProviders)
        {
            // The application paths below are written relative to %TestRoot%, which this entry
            // names.
            Dictionary<string, string> settings = new Dictionary<string, string>
            {
                ["environmentParameter:CommonApplicationData"] = Path.Combine(root, "ProgramData"),
                ["environmentParameter:TestRoot"] = root,
                ["systemInfo:Version"] = "V8.7.1"
            };
            foreach (KnownFolder folder in Enum.GetValues(typeof(KnownFolder)))
            {
                // For example UserConfiguration becomes %TestRoot%/UserConfiguration and
                // KrcMirrorPath becomes %TestRoot%/KRC. Folder(root,
                // KnownFolder.UserConfiguration, "Common") therefore gives
                // root/UserConfiguration/Common, the same place.
                settings["applicationPaths:" + folder] = "%TestRoot%/" + (MirrorFolders.Contains(folder) ? "KRC" : folder.ToString());
            }

            IConfigurationRoot configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
            // Concrete types that are not registered are built on demand, and verification is off,
            // so only the services these tests need are registered below.
            Container container = new Container { Options = { ResolveUnregisteredConcreteTypes = true, EnableAutoVerification = false } };
            container.Options.EnableAutomaticParameterizedFactories();
            container.RegisterParameterizedFactory<ITelbeliaFrameworkFactory>();
            container.RegisterSingleton(() => configuration);
            container.RegisterSingleton<IEnvironment, TelbeliaEnvironment>();
            container.RegisterSingleton<IFileSystem, FileSystem>();
            container.RegisterSingleton<IClock, DateTimeClock>();
            container.RegisterSingleton<IKxrResourceManager, KxrResourceManager>();
            container.Register<CrossMessagesSource>(Lifestyle.Singleton);
            // IReconfigNotifier resolves to the same CrossMessagesSource singleton rather than a
            // second instance.
            container.RegisterSingleton<IReconfigNotifier>(() => container.GetInstance<CrossMessagesSource>());
            container.RegisterSingleton<IKrcFileSystem, KrcFileSystem>();
            container.RegisterSingleton<IErrorStateListener, KssErrorStateListener>();
            container.RegisterSingleton<IServerShutDownNotifier, TelbeliaServerManager>();
            container.Register<NormeTra.UaServer.ServerManager, TelbeliaServerManager>(Lifestyle.Singleton);
            container.RegisterSingleton<BlackIndicator>();
            container.RegisterSingleton<ITelbeliaUserAccessManager, AllowAll>();
            container.RegisterSingleton<IUserRightsConfigurationManager, TelbeliaUserRightsConfigurationManager>();
            container.RegisterSingleton<ISamplingManager, TelbeliaSamplingManager>();
            container.RegisterSingleton(typeof(IDiagnosticCounterPersistence), typeof(DiagnosticCounterPersistence));
            container.RegisterSingleton<DiagnosticsCountersManager>();
            container.RegisterSingleton<IDiagnosticsCounterRepository, DiagnosticsCountersManager>();
            // Registers RejectingValidator for each closed IUserValidator it implements: user name
            // tokens and X509 tokens.
            container.Register(typeof(IUserValidator<>), new[] { typeof(RejectingValidator) }, Lifestyle.Singleton);
            container.Register<IDataSourceRepository, DataSourceRepository>(Lifestyle.Singleton);
            container.RegisterSingleton<IDataRepository<KrlVariableSourceProfile>, KrlVariablesDataRepository>();
            container.RegisterSingleton<IValueConverter<KrlVariableSourceProfile>, AdsStringValueConverter>();
            container.RegisterSingleton<IVariableReader<KrlVariableSourceProfile>, CrossKrlVariableReader>();
            container.RegisterSingleton<IVariableWriter<KrlVariableSourceProfile>, CrossKrlVariableWriter>();
            container.RegisterSingleton<IVariableReader<XmlVariableSourceProfile>, XmlVariableReader>();
            container.RegisterSingleton<IVariableReader<WinRegistrySourceProfile>, RegistryVariableReader>();
            // Any IVariableWriter<T> without a registration of its own, meaning every one but the
            // KRL writer above, falls back to NullVariableWriter<T>; !c.Handled keeps this from
            // overriding that explicit registration.
            container.RegisterConditional(typeof(IVariableWriter<>), typeof(NullVariableWriter<>), Lifestyle.Singleton, c => !c.Handled);
            container.Register(typeof(IMonitoringGroup<>), typeof(TelbeliaMonitoringGroup<>), Lifestyle.Singleton);
            // SystemFileSource always comes first, followed by the test's own sources.
            // MotionDeviceSystemTests, for example, gets SystemFileSource, RegistryVariableSource
            // and XmlVariableSource.
            container.Collection.Register<IDataSource>(new[] { typeof(SystemFileSource) }.Concat(dataSources), Lifestyle.Singleton);
            // Only the test's sources that implement IVariableSource are registered as variable
            // sources as well.
            container.Collection.Register<IVariableSource>(dataSources.Where(typeof(IVariableSource).IsAssignableFrom), Lifestyle.Singleton);
            // An empty collection, so resolving monitoring groups yields none instead of finding
            // no registration.
            container.Collection.Register<IMonitoringGroup>(Array.Empty<Type>());
            container.RegisterFactoryProduct(typeof(TelbeliaRoboticsNodeManager), Lifestyle.Transient);
            container.RegisterFactoryProduct(typeof(TelbeliaManagementNodeManager), Lifestyle.Transient);
            // Distinct registers a provider type only once, even when a test lists it with several
            // configurations.
            foreach (Type productType in structureProviders.Select(provider => provider.Type).Distinct())
            {
                container.RegisterFactoryProduct(productType, Lifestyle.Transient);
            }

            // The providers go to the node manager of their namespace: the robotics one, or the management one.
            ITelbeliaFrameworkFactory factory = container.GetInstance<ITelbeliaFrameworkFactory>();
            List<INodeManager> nodeManagers = new List<INodeManager>();
            // A provider configured with Config() goes to the robotics manager, and one configured
            // with Config(ManagementUri, ...) goes to the management manager. A provider with any
            // other URI is added to neither.
            foreach ((Type type, string uri) in new[] { (typeof(TelbeliaRoboticsNodeManager), RoboticsUri), (typeof(TelbeliaManagementNodeManager), ManagementUri) })
            {
                INodeManager nodeManager = factory.CreateNodeManager(type, new TelbeliaComponentConfig(new Uri(uri)));
                ((IInitializeNodeManager)nodeManager).AddStructureProviders(structureProviders.Where(provider => provider.Configuration.NamespaceUri.ToString() == uri)
                    .Select(provider => factory.CreateStructureProvider(provider.Type, provider.Configuration)).ToArray());
                nodeManagers.Add(nodeManager);
            }

            // The node managers and the user access manager are set before application.Start
            // below, so the server comes up with them in place.
            NormeTra.UaServer.ServerManager serverManager = container.GetInstance<NormeTra.UaServer.ServerManager>();
            ((IInitializeServerManager)serverManager).InitializeNodeManagers(nodeManagers);
            ((TelbeliaServerManager)serverManager).UserAccessManager = container.GetInstance<ITelbeliaUserAccessManager>();

            // The endpoint listens only on loopback, at the port GetFreePort reports.
            string url = "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort();
            ApplicationInstanceBase application = new ApplicationInstanceBase();
            // Certificate stores live under the root's pki folder, so Dispose removes them too;
            // only the None profile is enabled, which is what Connect asks for.
            application.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", "issuers") },
                ApplicationName = "WindowsKssTest",
                ApplicationType = ApplicationType.Server,
                ApplicationUri = "urn:localhost:WindowsKssTest",
                ApplicationCertificate = new CertificateIdentifier { StorePath = Path.Combine(root, "pki", "own"), SubjectName = "CN=WindowsKssTest" },
                BaseAddresses = new ListOfBaseAddresses { url },
                EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } },
                SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
            });
            application.Start(serverManager, null, null);
            return new WindowsKssTestServer(root, container, (TelbeliaServerManager)serverManager, url);
        }

        /// <summary>
        /// A robotics namespace configuration; the event and motion device system tests use it with
        /// no options.
        /// </summary>
        public static TelbeliaComponentConfig Config(params (string Key, string Value)[] options) => Config(RoboticsUri, options);

        /// <summary>
        /// Copies each key and value pair into Options of a configuration for the given namespace.
        /// </summary>
        public static TelbeliaComponentConfig Config(string namespaceUri, params (string Key, string Value)[] options)
        {
            TelbeliaComponentConfig configuration = new TelbeliaComponentConfig(new Uri(namespaceUri));
            foreach ((string key, string value) in options)
            {
                configuration.Options[key] = value;
            }

            return configuration;
        }

        /// The forward hierarchical references of a node.
        public List<ReferenceDescription> Browse(NodeId node) => Server.InternalClient.Browse(null, null, new BrowseDescription
        {
            NodeId = node,
            BrowseDirection = BrowseDirection.Forward,
            ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
            IncludeSubtypes = true,
            ResultMask = (uint)BrowseResultMask.All
        });

        /// The node reached from a node by browse names.
        public NodeId Child(NodeId start, params string[] path)
        {
            // Each step browses the current node and takes the one reference whose browse name
            // equals the name. Child(ObjectsFolder, "files", "r1"), for example, browses Objects
            // for files and then files for r1. When nothing matches, the assertion lists the names
            // that are there.
            NodeId current = start;
            foreach (string name in path)
            {
                ReferenceDescription reference = Browse(current).SingleOrDefault(candidate => candidate.BrowseName.Name == name);
                Assert.True(reference != null, $"{name} below {current}: {string.Join(", ", Browse(current).Select(candidate => candidate.BrowseName.Name))}");
                // Browse returns expanded ids; the server's namespace table turns them into
                // NodeIds for the next step or the caller.
                current = ExpandedNodeId.ToNodeId(reference.NodeId, Server.NamespaceUris);
            }

            return current;
        }

        /// <summary>
        /// Resolves an id given by namespace URI, such as the motion device system's, against this
        /// server's namespace table.
        /// </summary>
        public NodeId Node(ExpandedNodeId node) => ExpandedNodeId.ToNodeId(node, Server.NamespaceUris);

        /// The value of a variable, which must read good.
        public object Read(NodeId node)
        {
            // Timestamps are not requested, because only the value and its status matter here.
            DataValue value = Server.InternalClient.Read(null, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = node, AttributeId = Attributes.Value } })[0];
            Assert.True(StatusCode.IsGood(value.StatusCode), $"{node}: {value.StatusCode}");
            return value.WrappedValue.Value;
        }

        /// A client session on the server.
        public Session Connect()
        {
            // The client uses its own certificate stores under the root's client folder, apart
            // from the server's pki.
            ApplicationInstanceBase clientApplication = new ApplicationInstanceBase();
            clientApplication.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Root, "client", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Root, "client", "issuers") },
                ApplicationName = "WindowsKssTestClient",
                ApplicationType = ApplicationType.Client,
                ApplicationUri = "urn:localhost:WindowsKssTestClient"
            });
            clientApplication.Start();
            Session session = new Session(clientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true };
            session.Connect(Url, NormeTra.UaClient.SecuritySelection.None);
            return session;
        }

        /// <summary>
        /// The container is disposed and the root deleted even if Stop throws; an IOException while
        /// deleting is ignored and leaves the folder behind.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Server.Stop();
            }
            finally
            {
                Container.Dispose();
                try
                {
                    Directory.Delete(Root, true);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Port 0 makes the system pick a free port; the probe is stopped right away so the server
        /// can bind that port.
        /// </summary>
        private static int GetFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// User rights are not part of these tests: everybody may do everything on every node.
        private sealed class AllowAll : ITelbeliaUserAccessManager
        {
            public bool HasAccess(RequestContext context, BrowseHandle browseHandle) => true;
            public bool HasAccess(RequestContext context, MethodHandle methodHandle) => true;
            public bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks) => true;
            public bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks) => true;
            public bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks) => true;
            public double BestAllowedSampleRate(RequestContext context, VariableNode variableNode) => 0;
            public double BestAllowedSampleRate(RequestContext context, NodeId nodeId, TorteRen.Framework.DataInfo.IVariableInfo variableInfo) => 0;
            public bool HasAccess(RequestContext context, Node node, PermissionType type) => true;
            public bool HasAccess(RequestContext context, NodeId nodeId, TorteRen.Framework.DataInfo.IDataInfo dataInfo, PermissionType type) => true;
            public TorteRen.Framework.UserAccess.ITelbeliaNodeAccessInfo UpdatePermissions(Node node, bool force = false)
            {
                // All permissions are granted through PermissionsOther and stored on the node as
                // well as returned.
                TelbeliaNodeAccessInfo all = new TelbeliaNodeAccessInfo { PermissionsOther = PermissionType.AllPermissions };
                node.Permissions = all;
                return all;
            }
        }

        /// User name and certificate logons are 023's validators; these tests log on anonymously.
        private sealed class RejectingValidator : IUserValidator<UserNameIdentityToken>, IUserValidator<X509IdentityToken>
        {
            public Type SupportedTokenType => typeof(UserIdentityToken);

            /// <summary>
            /// No token type is reported as supported, and a call to validate anyway throws
            /// BadIdentityTokenRejected, so user name and certificate logons fail.
            /// </summary>
            public bool SupportTokenType(Type type) => false;

            public UserIdentity ValidateUser(UserNameIdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);

            public UserIdentity ValidateUser(X509IdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);
        }
    }
}
