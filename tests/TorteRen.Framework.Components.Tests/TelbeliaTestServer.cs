/*
 * Composes the service's object graph in a SimpleInjector container over a temporary data root and
 * runs it as an in-process OPC UA server on a loopback port. Start registers the node managers and
 * structure providers as factory products. The framework factory creates each node manager and
 * hands it its structure providers, and the list goes to the server manager. The user access
 * manager is set, and only then does the application start. Tests then grant rights, open
 * anonymous client sessions, and browse, call and read through the static helpers. Dispose stops
 * the server, disposes the container and deletes the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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
using TorteRen.Framework.Components.DataSource.Decorator;
using TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration;
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.Components.PubSubConfiguration;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.DataSource.Variable.Cache;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.NullObjects;
using Xunit;
using SecuritySelection = NormeTra.UaClient.SecuritySelection;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Tests
{
    /// The server composed as 023's Bootstrap composes it (SimpleInjector, parameterized factory, node
    /// managers and structure providers named by type) over a temporary data root, started in process.
    internal sealed class TelbeliaTestServer : IDisposable
    {
        /// <summary>
        /// The assemblies scanned for sources, readers, writers and monitoring groups are the
        /// framework's, the components' and this test assembly's, which adds HostSystemInfoSource.
        /// </summary>
        private static readonly Assembly[] Assemblies = { typeof(IStructureProvider).Assembly, typeof(SystemFileSource).Assembly, typeof(TelbeliaTestServer).Assembly };

        private readonly ApplicationInstanceBase application;

        private TelbeliaTestServer(string root, Container container, TelbeliaServerManager server, ApplicationInstanceBase application)
        {
            Root = root;
            Container = container;
            Server = server;
            this.application = application;
        }

        public string Root { get; }

        public Container Container { get; }

        public TelbeliaServerManager Server { get; }

        public string Url { get; private set; }

        /// A new data root holding the service's folder below the common application data, which the installation provides.
        public static string NewRoot()
        {
            // The N format gives 32 hex digits without dashes, so each test gets its own folder
            // below the temp path.
            string root = Path.Combine(Path.GetTempPath(), "ComponentsTest-" + Guid.NewGuid().ToString("N"));
            // The service folder below ProgramData is named after the entry assembly, or
            // OpcUaService when there is none; CommonApplicationData in Configuration points at
            // this ProgramData.
            Directory.CreateDirectory(Path.Combine(root, "ProgramData", "Landalia", Assembly.GetEntryAssembly()?.GetName().Name ?? "OpcUaService"));
            return root;
        }

        /// The controller folders of the default path mapping, all below the root.
        public static IConfigurationRoot Configuration(string root)
        {
            // The later in-memory source wins on equal keys, so the default path mapping is kept
            // except that the system root and the common application data point into root.
            return new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["environmentParameter:SystemRootDirectory"] = root,
                    ["environmentParameter:CommonApplicationData"] = Path.Combine(root, "ProgramData")
                })
                .Build();
        }

        /// The controller folder below the root as the environment maps it, created.
        public static string Folder(string root, KnownFolder folder, params string[] subFolders)
        {
            // Builds a throwaway environment over the real file system, and
            // SpecialFolderOption.Create makes the folder exist, so files can be seeded before a
            // server starts.
            return new TelbeliaEnvironment(new FileSystem(), Configuration(root)).GetDirectoryInfo(folder, Environment.SpecialFolderOption.Create, subFolders).FullName;
        }

        public static Container Compose(string root, IErrorStateListener errorStateListener, params Type[] productTypes)
        {
            // Unregistered concrete types resolve on demand, and the container is not verified at
            // its first resolve, so registrations that a test never resolves are never built.
            Container container = new Container { Options = { ResolveUnregisteredConcreteTypes = true, EnableAutoVerification = false } };
            container.Options.EnableAutomaticParameterizedFactories();
            // The container implements ITelbeliaFrameworkFactory, whose Create methods build the
            // product type named in the call with the given configuration, and only for types
            // registered as products below.
            container.RegisterParameterizedFactory<ITelbeliaFrameworkFactory>();

            IConfigurationRoot configuration = Configuration(root);
            // The same configuration instance is handed out for every IConfigurationRoot request.
            container.RegisterSingleton(() => configuration);
            container.RegisterSingleton<IEnvironment, TelbeliaEnvironment>();
            container.RegisterSingleton<IFileSystem, FileSystem>();
            container.RegisterSingleton<IClock, DateTimeClock>();
            container.RegisterSingleton<IKxrResourceManager, KxrResourceManager>();
            container.RegisterSingleton<IReconfigNotifier, ReconfigNotifier>();
            container.RegisterSingleton(() => errorStateListener);
            // TelbeliaServerManager is registered for two services, and FrameworkFactoryTests
            // asserts that both resolve to one instance.
            container.RegisterSingleton<IServerShutDownNotifier, TelbeliaServerManager>();
            container.Register<NormeTra.UaServer.ServerManager, TelbeliaServerManager>(Lifestyle.Singleton);
            container.RegisterSingleton<ITelbeliaUserAccessManager, TelbeliaUserAccessManager>();
            container.RegisterSingleton<IUserRightsConfigurationManager, TelbeliaUserRightsConfigurationManager>();
            container.RegisterSingleton<ISamplingManager, TelbeliaSamplingManager>();
            container.RegisterSingleton(typeof(IDiagnosticCounterPersistence), typeof(DiagnosticCounterPersistence));
            container.RegisterSingleton<DiagnosticsCountersManager>();
            container.RegisterSingleton<IDiagnosticsCounterRepository, DiagnosticsCountersManager>();
            // One PubSubConfiguration class serves both the configuration and its save timer,
            // registered the same way as the server manager above.
            container.RegisterSingleton<IPubSubConfiguration, PubSubConfiguration.PublisherConfiguration.PubSubConfiguration>();
            container.RegisterSingleton<IPubSubSaveTimer, PubSubConfiguration.PublisherConfiguration.PubSubConfiguration>();
            container.Register<IDataSetFactory, DataSetFactory>(Lifestyle.Singleton);
            // RejectingValidator is the only IUserValidator<> implementation, closing it for
            // user-name and certificate tokens.
            container.Register(typeof(IUserValidator<>), new[] { typeof(RejectingValidator) }, Lifestyle.Singleton);
            container.Register<IDataSourceRepository, DataSourceRepository>(Lifestyle.Singleton);

            // Sources, readers, writers and monitoring groups as Bootstrap scans them; this assembly stands in for the
            // host parts (008) with its own sources.
            container.Register(typeof(IReaderWriterCache<>), typeof(ReaderWriterCache<>), Lifestyle.Singleton);
            // Monitoring groups get the same scan-and-fallback registration as readers and
            // writers, without decorators.
            RegisterWithFallback(container, typeof(IMonitoringGroup<>), typeof(TelbeliaMonitoringGroup<>));
            container.Collection.Register<IMonitoringGroup>(Assemblies, Lifestyle.Singleton);
            // Decorators wrap in registration order, with the last one outermost, so a read goes
            // through CacheReaderDecorator, then DiagnosticReaderDecorator, then the scanned
            // reader; writers work the same way.
            RegisterWithFallback(container, typeof(IVariableReader<>), typeof(NullVariableReader<>), typeof(DiagnosticReaderDecorator<>), typeof(CacheReaderDecorator<>));
            RegisterWithFallback(container, typeof(IVariableWriter<>), typeof(NullVariableWriter<>), typeof(DiagnosticWriterDecorator<>), typeof(CacheWriterDecorator<>));
            // Registers the closed IDataSource<> types found in the assemblies, and below that
            // every IDataSource and IVariableSource there as collections.
            container.Register(typeof(IDataSource<>), Assemblies, Lifestyle.Singleton);
            container.Collection.Register<IDataSource>(Assemblies, Lifestyle.Singleton);
            container.Collection.Register<IVariableSource>(Assemblies, Lifestyle.Singleton);

            // Distinct is needed because the same provider type may appear in several entries, and
            // registering it twice would fail.
            foreach (Type productType in productTypes.Distinct())
            {
                // Transient, so each factory call builds a new product.
                container.RegisterFactoryProduct(productType, Lifestyle.Transient);
            }

            return container;
        }

        /// Creates the node managers (and their structure providers) through the factory and starts the server.
        public static TelbeliaTestServer Start(string root, IErrorStateListener errorStateListener, params NodeManagerEntry[] nodeManagers)
        {
            // The product list is every node manager type followed by every structure provider
            // type of every entry.
            Type[] productTypes = nodeManagers.Select(entry => entry.Type).Concat(nodeManagers.SelectMany(entry => entry.StructureProviders.Select(provider => provider.Type))).ToArray();
            Container container = Compose(root, errorStateListener, productTypes);
            ITelbeliaFrameworkFactory factory = container.GetInstance<ITelbeliaFrameworkFactory>();

            List<INodeManager> created = new List<INodeManager>();
            foreach (NodeManagerEntry entry in nodeManagers)
            {
                INodeManager nodeManager = factory.CreateNodeManager(entry.Type, entry.Configuration);
                created.Add(nodeManager);
                // Only node managers implementing IInitializeNodeManager receive providers; for
                // any other, its entry's providers are never created.
                if (nodeManager is IInitializeNodeManager init)
                {
                    init.AddStructureProviders(entry.StructureProviders.Select(provider => factory.CreateStructureProvider(provider.Type, provider.Configuration)).ToArray());
                }
            }

            // The node managers are handed over before the user access manager is set and before
            // the application starts.
            NormeTra.UaServer.ServerManager serverManager = container.GetInstance<NormeTra.UaServer.ServerManager>();
            ((IInitializeServerManager)serverManager).InitializeNodeManagers(created);
            ((TelbeliaServerManager)serverManager).UserAccessManager = container.GetInstance<ITelbeliaUserAccessManager>();

            // The port comes from GetFreePort and is used for both the base address and the
            // endpoint.
            string url = "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort();
            ApplicationInstanceBase application = new ApplicationInstanceBase();
            // The certificate stores live under root, so Dispose removes them with the data, and
            // None is the only security profile.
            application.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", "issuers") },
                ApplicationName = "ComponentsTest",
                ApplicationType = ApplicationType.Server,
                ApplicationUri = "urn:localhost:ComponentsTest",
                ApplicationCertificate = new CertificateIdentifier { StorePath = Path.Combine(root, "pki", "own"), SubjectName = "CN=ComponentsTest" },
                BaseAddresses = new ListOfBaseAddresses { url },
                EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } },
                SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } }
            });
            // Starting the application serves the already initialized server manager on url.
            application.Start(serverManager, null, null);
            return new TelbeliaTestServer(root, container, (TelbeliaServerManager)serverManager, application) { Url = url };
        }

        /// Grants the anonymous user the permissions ("r", "w", "e") on the nodes whose browse path matches, as a loaded
        /// access configuration file does.
        public void Grant(string browsePathPattern, string permissions)
        {
            // A new rights file is made per call and stored with the pattern as its key, so
            // granting the same pattern again replaces it while other patterns add to the list.
            UserRightsFile rights = new UserRightsFile(new UserRightsConfiguration());
            rights.BrowsePathPermissions.Add(browsePathPattern, new[] { new Permission { GrantedPermission = permissions, Group = "Anonymous" } });
            ((TelbeliaUserRightsConfigurationManager)Container.GetInstance<IUserRightsConfigurationManager>()).UserRightsList[browsePathPattern] = rights;
        }

        /// A client session to this server on loopback (anonymous, security None).
        public Session Connect()
        {
            // The client has its own certificate stores below the root, apart from the server's.
            ApplicationInstanceBase clientApplication = new ApplicationInstanceBase();
            clientApplication.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Root, "client", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Root, "client", "issuers") },
                ApplicationName = "ComponentsTestClient",
                ApplicationType = ApplicationType.Client,
                ApplicationUri = "urn:localhost:ComponentsTestClient"
            });
            clientApplication.Start();
            Session session = new Session(clientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true };
            // Opens an anonymous session with security None, the one profile the server enables.
            session.Connect(Url, SecuritySelection.None);
            return session;
        }

        /// Browses from start along the browse names (namespace ignored) and gives the node reached, or null.
        public static NodeId Child(Session session, NodeId start, params string[] path)
        {
            // An empty path gives start itself.
            NodeId current = start;
            foreach (string name in path)
            {
                // Only the name part is compared, exactly and case-sensitively, and the first
                // match wins if several children share it.
                ReferenceDescription reference = session.Browse(current, out _).FirstOrDefault(candidate => candidate.BrowseName.Name == name);
                if (reference == null)
                {
                    return null;
                }

                // Each step turns the expanded id into a NodeId through the session's namespace
                // table so the next browse can start from it.
                current = ExpandedNodeId.ToNodeId(reference.NodeId, session.NamespaceUris);
            }

            return current;
        }

        /// Calls the method named method of the object and gives its output arguments; the call must be good.
        public static List<Variant> Call(Session session, NodeId objectId, string method, params Variant[] inputs)
        {
            // The method is found as a child of the object by browse name.
            NodeId methodId = Child(session, objectId, method);
            Assert.NotNull(methodId);
            StatusCode status = session.Call(objectId, methodId, inputs.ToList(), out List<StatusCode> inputErrors, out List<Variant> outputs);
            // The failure message adds the per-argument errors, and a null list is printed as
            // empty.
            Assert.True(StatusCode.IsGood(status), method + ": " + status + " " + string.Join(", ", inputErrors ?? new List<StatusCode>()));
            return outputs;
        }

        public static DataValue Read(Session session, NodeId variable)
        {
            // Reads the Value attribute of one node and returns its single result.
            return session.Read(new[] { new ReadValueId { NodeId = variable, AttributeId = Attributes.Value } })[0];
        }

        public static TelbeliaComponentConfig Config(string namespaceUri, params (string Key, string Value)[] options)
        {
            // namespaceUri must be an absolute URI, or new Uri throws.
            TelbeliaComponentConfig configuration = new TelbeliaComponentConfig(new Uri(namespaceUri));
            foreach ((string key, string value) in options)
            {
                // A repeated key keeps its last value.
                configuration.Options[key] = value;
            }

            return configuration;
        }

        public void Dispose()
        {
            // Stop runs in try so the container is disposed and the root deleted even if stopping
            // throws.
            try
            {
                Server.Stop();
            }
            finally
            {
                Container.Dispose();
                try
                {
                    // A root that cannot be deleted, for example with a file still held open, is
                    // left behind, and the IOException is swallowed instead of failing the test.
                    Directory.Delete(Root, true);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Registers every implementation of service found in the assemblies except types whose
        /// names start with Null, decorates those, and falls back to fallback for any closed type
        /// nothing else handled.
        /// </summary>
        private static void RegisterWithFallback(Container container, Type service, Type fallback, params Type[] decorators)
        {
            container.Register(service, container.GetTypesToRegister(service, Assemblies).Where(type => !type.Name.StartsWith("Null")), Lifestyle.Singleton);
            foreach (Type decorator in decorators)
            {
                // The predicate keeps decorators off Null implementations, so the fallback is
                // returned undecorated.
                container.RegisterDecorator(service, decorator, Lifestyle.Singleton, context => !context.ImplementationType.Name.StartsWith("Null"));
            }

            // Conditional on !Handled, so the fallback is used only when no scanned implementation
            // was registered for the requested closed type.
            container.RegisterConditional(service, fallback, Lifestyle.Singleton, context => !context.Handled);
        }

        private static int GetFreePort()
        {
            // Port 0 lets the OS pick a free port, and the probe is stopped to release it before
            // the server binds it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// One node manager to create: its type, its configuration, and the structure providers,
        /// each with its own configuration, to hand it.
        /// </summary>
        internal sealed class NodeManagerEntry
        {
            public NodeManagerEntry(Type type, TelbeliaComponentConfig configuration, params (Type Type, TelbeliaComponentConfig Configuration)[] structureProviders)
            {
                Type = type;
                Configuration = configuration;
                StructureProviders = structureProviders;
            }

            public Type Type { get; }

            public TelbeliaComponentConfig Configuration { get; }

            public (Type Type, TelbeliaComponentConfig Configuration)[] StructureProviders { get; }
        }

        /// The controller's reconfiguration notifier (009's message source) is not part of these tests.
        private sealed class ReconfigNotifier : IReconfigNotifier
        {
            public NormeTra.UaServer.ServerManager ServerManager { get; set; }

            /// <summary>
            /// Neither event is ever raised, so no component sees a reconfiguration start or end.
            /// </summary>
            public event EventHandler ReconfigEnd;

            public event EventHandler ReconfigStart;
        }

        /// User name and certificate logons are 023's validators; these tests log on anonymously.
        private sealed class RejectingValidator : IUserValidator<UserNameIdentityToken>, IUserValidator<X509IdentityToken>
        {
            public Type SupportedTokenType => typeof(UserIdentityToken);

            /// <summary>
            /// SupportTokenType is false for every type, and either ValidateUser call throws
            /// BadIdentityTokenRejected.
            /// </summary>
            public bool SupportTokenType(Type type) => false;

            public UserIdentity ValidateUser(UserNameIdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);

            public UserIdentity ValidateUser(X509IdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);
        }
    }

    /// Keeps the messages the components raise.
    internal sealed class RecordingErrorStateListener : IErrorStateListener
    {
        /// <summary>
        /// AddInfoMsg locks on this list and keeps only the keys, not the numbers or arguments.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void AddInfoMsg(string key, int num, params string[] args)
        {
            lock (Messages)
            {
                Messages.Add(key);
            }
        }

        public ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args)
        {
            // An error state is recorded like an info message and returns a null handle, while
            // ReleaseState and CleanupAllErrors do nothing.
            AddInfoMsg(key, num, args);
            return null;
        }

        public void ReleaseState(ILandaliaMessageHandle msgData)
        {
        }

        public void CleanupAllErrors()
        {
        }
    }
}
