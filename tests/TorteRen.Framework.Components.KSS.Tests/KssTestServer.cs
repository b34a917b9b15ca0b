using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Landalia.AccessConfigXml;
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
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter.AdsValueParser;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.SourceProfiles;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.KSS.Tests
{
    /// The server composed as 023's Bootstrap composes it, with 007's sources, the Landalia management node manager and
    /// the Landalia robotics node manager hosting the structure providers under test, over a temporary data root,
    /// started in process. The controller behind the KRL variables is the ControllerStandIn.
    internal sealed class KssTestServer : IDisposable
    {
        public const string RoboticsUri = "http://landalia.com/UA/Robotics/";

        public const string ManagementUri = "http://landalia.com/UA/Management/";

        private KssTestServer(string root, Container container, TelbeliaServerManager server)
        {
            Root = root;
            Container = container;
            Server = server;
        }

        public string Root { get; }

        public Container Container { get; }

        public TelbeliaServerManager Server { get; }

        public string Url { get; private set; }

        public ControllerStandIn Controller => Container.GetInstance<ControllerStandIn>();

        public ushort RoboticsIndex => (ushort)Server.NamespaceUris.IndexOf(RoboticsUri);

        public static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "KssTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            return root;
        }

        /// The folder the environment maps a known folder to.
        public static string Folder(string root, KnownFolder folder, params string[] subFolders) =>
            Directory.CreateDirectory(Path.Combine(new[] { root, folder.ToString() }.Concat(subFolders).ToArray())).FullName;

        public static KssTestServer Start(string root, Type[] dataSources, params (Type Type, TelbeliaComponentConfig Configuration)[] structureProviders)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>
            {
                ["environmentParameter:CommonApplicationData"] = Path.Combine(root, "ProgramData"),
                ["environmentParameter:TestRoot"] = root,
                ["systemInfo:Version"] = "V8.7.1"
            };
            foreach (string folder in Enum.GetNames(typeof(KnownFolder)))
            {
                // An absolute value would lose its root; a constant keeps it.
                settings["applicationPaths:" + folder] = "%TestRoot%/" + folder;
            }

            IConfigurationRoot configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
            Container container = new Container { Options = { ResolveUnregisteredConcreteTypes = true, EnableAutoVerification = false } };
            container.Options.EnableAutomaticParameterizedFactories();
            container.RegisterParameterizedFactory<ITelbeliaFrameworkFactory>();
            container.RegisterSingleton(() => configuration);
            container.RegisterSingleton<IEnvironment, TelbeliaEnvironment>();
            container.RegisterSingleton<IFileSystem, FileSystem>();
            container.RegisterSingleton<IClock, DateTimeClock>();
            container.RegisterSingleton<IKxrResourceManager, KxrResourceManager>();
            container.RegisterSingleton<IReconfigNotifier, ReconfigNotifier>();
            container.RegisterSingleton<IErrorStateListener, ErrorStateListener>();
            container.RegisterSingleton<IServerShutDownNotifier, TelbeliaServerManager>();
            container.Register<NormeTra.UaServer.ServerManager, TelbeliaServerManager>(Lifestyle.Singleton);
            container.RegisterSingleton<ITelbeliaUserAccessManager, TelbeliaUserAccessManager>();
            container.RegisterSingleton<IUserRightsConfigurationManager, TelbeliaUserRightsConfigurationManager>();
            container.RegisterSingleton<ISamplingManager, TelbeliaSamplingManager>();
            container.RegisterSingleton(typeof(IDiagnosticCounterPersistence), typeof(DiagnosticCounterPersistence));
            container.RegisterSingleton<DiagnosticsCountersManager>();
            container.RegisterSingleton<IDiagnosticsCounterRepository, DiagnosticsCountersManager>();
            container.Register(typeof(IUserValidator<>), new[] { typeof(RejectingValidator) }, Lifestyle.Singleton);
            container.Register<IDataSourceRepository, DataSourceRepository>(Lifestyle.Singleton);
            container.RegisterSingleton<IKrcFileSystem>(() => new BaseKrcFileSystem(new KrcDriveStandIn(Folder(root, KnownFolder.KrcMirrorPath)), container.GetInstance<IEnvironment>()));
            container.RegisterSingleton<IDataRepository<KrlVariableSourceProfile>, KrlVariablesDataRepository>();
            container.RegisterSingleton<IValueConverter<KrlVariableSourceProfile>, AdsStringValueConverter>();
            container.RegisterSingleton<ControllerStandIn>();
            container.RegisterSingleton<IVariableReader<KrlVariableSourceProfile>>(() => container.GetInstance<ControllerStandIn>());
            container.RegisterSingleton<IVariableWriter<KrlVariableSourceProfile>>(() => container.GetInstance<ControllerStandIn>());
            container.RegisterSingleton<IVariableReader<XmlVariableSourceProfile>, XmlVariableReader>();
            container.RegisterSingleton<IVariableWriter<XmlVariableSourceProfile>, NullVariableWriter<XmlVariableSourceProfile>>();
            container.Register(typeof(IMonitoringGroup<>), typeof(TelbeliaMonitoringGroup<>), Lifestyle.Singleton);
            container.Collection.Register<IDataSource>(new[] { typeof(SystemFileSource) }.Concat(dataSources), Lifestyle.Singleton);
            container.Collection.Register<IVariableSource>(Array.Empty<Type>());
            container.Collection.Register<IMonitoringGroup>(Array.Empty<Type>());
            container.RegisterFactoryProduct(typeof(TelbeliaManagementNodeManager), Lifestyle.Transient);
            container.RegisterFactoryProduct(typeof(TelbeliaRoboticsNodeManager), Lifestyle.Transient);
            foreach (Type productType in structureProviders.Select(provider => provider.Type).Distinct())
            {
                container.RegisterFactoryProduct(productType, Lifestyle.Transient);
            }

            ITelbeliaFrameworkFactory factory = container.GetInstance<ITelbeliaFrameworkFactory>();
            INodeManager managementNodeManager = factory.CreateNodeManager(typeof(TelbeliaManagementNodeManager), new TelbeliaComponentConfig(new Uri(ManagementUri)));
            ((IInitializeNodeManager)managementNodeManager).AddStructureProviders(Array.Empty<IStructureProvider>());
            INodeManager nodeManager = factory.CreateNodeManager(typeof(TelbeliaRoboticsNodeManager), Config());
            ((IInitializeNodeManager)nodeManager).AddStructureProviders(structureProviders.Select(provider => factory.CreateStructureProvider(provider.Type, provider.Configuration)).ToArray());

            NormeTra.UaServer.ServerManager serverManager = container.GetInstance<NormeTra.UaServer.ServerManager>();
            ((IInitializeServerManager)serverManager).InitializeNodeManagers(new List<INodeManager> { managementNodeManager, nodeManager });
            ((TelbeliaServerManager)serverManager).UserAccessManager = container.GetInstance<ITelbeliaUserAccessManager>();

            string url = "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort();
            ApplicationInstanceBase application = new ApplicationInstanceBase();
            application.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", "issuers") },
                ApplicationName = "KssTest",
                ApplicationType = ApplicationType.Server,
                ApplicationUri = "urn:localhost:KssTest",
                ApplicationCertificate = new CertificateIdentifier { StorePath = Path.Combine(root, "pki", "own"), SubjectName = "CN=KssTest" },
                BaseAddresses = new ListOfBaseAddresses { url },
                EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } },
                SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
            });
            application.Start(serverManager, null, null);
            return new KssTestServer(root, container, (TelbeliaServerManager)serverManager) { Url = url };
        }

        public static TelbeliaComponentConfig Config(params (string Key, string Value)[] options)
        {
            TelbeliaComponentConfig configuration = new TelbeliaComponentConfig(new Uri(RoboticsUri));
            foreach ((string key, string value) in options)
            {
                configuration.Options[key] = value;
            }

            return configuration;
        }

        /// The forward references of a node.
        public List<ReferenceDescription> Browse(NodeId node) => Server.InternalClient.Browse(null, null, new BrowseDescription
        {
            NodeId = node,
            BrowseDirection = BrowseDirection.Forward,
            ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
            IncludeSubtypes = true,
            ResultMask = (uint)BrowseResultMask.All
        });

        /// The node reached from a node by browse names (in the robotics namespace unless qualified otherwise).
        public NodeId Child(NodeId start, params string[] path)
        {
            NodeId current = start;
            foreach (string name in path)
            {
                ReferenceDescription reference = Browse(current).SingleOrDefault(candidate => candidate.BrowseName.Name == name);
                Assert.True(reference != null, $"{name} below {current}: {string.Join(", ", Browse(current).Select(candidate => candidate.BrowseName.Name))}");
                current = ExpandedNodeId.ToNodeId(reference.NodeId, Server.NamespaceUris);
            }

            return current;
        }

        /// Grants anonymous clients read, write and execute below the browse paths the pattern matches.
        public void AllowAnonymous(string browsePathPattern)
        {
            UserRightsFile rights = new UserRightsFile(new UserRightsConfiguration());
            rights.BrowsePathPermissions.Add(browsePathPattern, new[] { new Permission { GrantedPermission = "rwe", Group = "Anonymous" } });
            ((TelbeliaUserRightsConfigurationManager)Container.GetInstance<IUserRightsConfigurationManager>()).UserRightsList["test.xml"] = rights;
        }

        public DataValue Read(NodeId node) => Server.InternalClient.Read(null, TimestampsToReturn.Neither, new[] { new ReadValueId { NodeId = node, AttributeId = Attributes.Value } })[0];

        /// A client session on the server, for calls of UA methods.
        public Session Connect()
        {
            ApplicationInstanceBase clientApplication = new ApplicationInstanceBase();
            clientApplication.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Root, "client", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Root, "client", "issuers") },
                ApplicationName = "KssTestClient",
                ApplicationType = ApplicationType.Client,
                ApplicationUri = "urn:localhost:KssTestClient"
            });
            clientApplication.Start();
            Session session = new Session(clientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true };
            session.Connect(Url, NormeTra.UaClient.SecuritySelection.None);
            return session;
        }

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

        private static int GetFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// The controller's reconfiguration notifier (009's message source) is not part of these tests.
        private sealed class ReconfigNotifier : IReconfigNotifier
        {
            public NormeTra.UaServer.ServerManager ServerManager { get; set; }

            public event EventHandler ReconfigEnd;

            public event EventHandler ReconfigStart;
        }

        /// The controller's message list (009) is not part of these tests.
        private sealed class ErrorStateListener : IErrorStateListener
        {
            public void AddInfoMsg(string key, int num, params string[] args)
            {
            }

            public ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args) => null;

            public void ReleaseState(ILandaliaMessageHandle msgData)
            {
            }

            public void CleanupAllErrors()
            {
            }
        }

        /// User name and certificate logons are 023's validators; these tests log on anonymously.
        private sealed class RejectingValidator : IUserValidator<UserNameIdentityToken>, IUserValidator<X509IdentityToken>
        {
            public Type SupportedTokenType => typeof(UserIdentityToken);

            public bool SupportTokenType(Type type) => false;

            public UserIdentity ValidateUser(UserNameIdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);

            public UserIdentity ValidateUser(X509IdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);
        }
    }
}
