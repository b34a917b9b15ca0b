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
using TorteRen.Core.Time;
using TorteRen.Core.XmlResourceManager.RuntimeClient;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Diagnostic;

namespace TorteRen.Framework.Components.Tests
{
    /// The server composed as 023's Bootstrap composes it (SimpleInjector, parameterized factory, node
    /// managers and structure providers named by type) over a temporary data root, started in process.
    internal sealed class TelbeliaTestServer : IDisposable
    {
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

        public static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "ComponentsTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            return root;
        }

        /// The application paths of the controller folders, all below the root.
        public static IConfigurationRoot Configuration(string root)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>
            {
                ["environmentParameter:CommonApplicationData"] = Path.Combine(root, "ProgramData")
            };
            foreach (string folder in Enum.GetNames(typeof(TorteRen.Core.Configuration.PathMapping.KnownFolder)))
            {
                settings["applicationPaths:" + folder] = Path.Combine(root, folder);
            }

            return new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        }

        public static Container Compose(string root, IErrorStateListener errorStateListener, params Type[] productTypes)
        {
            Container container = new Container { Options = { ResolveUnregisteredConcreteTypes = true, EnableAutoVerification = false } };
            container.Options.EnableAutomaticParameterizedFactories();
            container.RegisterParameterizedFactory<ITelbeliaFrameworkFactory>();

            IConfigurationRoot configuration = Configuration(root);
            container.RegisterSingleton(() => configuration);
            container.RegisterSingleton<IEnvironment, TelbeliaEnvironment>();
            container.RegisterSingleton<IFileSystem, FileSystem>();
            container.RegisterSingleton<IClock, DateTimeClock>();
            container.RegisterSingleton<IKxrResourceManager, KxrResourceManager>();
            container.RegisterSingleton<IReconfigNotifier, ReconfigNotifier>();
            container.RegisterSingleton(() => errorStateListener);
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
            container.Collection.Register<IDataSource>(new[] { typeof(SystemFileSource) }, Lifestyle.Singleton);
            container.Collection.Register<IVariableSource>(Array.Empty<Type>());
            container.Collection.Register<IMonitoringGroup>(Array.Empty<Type>());

            foreach (Type productType in productTypes.Distinct())
            {
                container.RegisterFactoryProduct(productType, Lifestyle.Transient);
            }

            return container;
        }

        /// Creates the node managers (and their structure providers) through the factory and starts the server.
        public static TelbeliaTestServer Start(string root, IErrorStateListener errorStateListener, params NodeManagerEntry[] nodeManagers)
        {
            Type[] productTypes = nodeManagers.Select(entry => entry.Type).Concat(nodeManagers.SelectMany(entry => entry.StructureProviders.Select(provider => provider.Type))).ToArray();
            Container container = Compose(root, errorStateListener, productTypes);
            ITelbeliaFrameworkFactory factory = container.GetInstance<ITelbeliaFrameworkFactory>();

            List<INodeManager> created = new List<INodeManager>();
            foreach (NodeManagerEntry entry in nodeManagers)
            {
                INodeManager nodeManager = factory.CreateNodeManager(entry.Type, entry.Configuration);
                created.Add(nodeManager);
                if (nodeManager is IInitializeNodeManager init && entry.StructureProviders.Length > 0)
                {
                    init.AddStructureProviders(entry.StructureProviders.Select(provider => factory.CreateStructureProvider(provider.Type, provider.Configuration)).ToArray());
                }
            }

            NormeTra.UaServer.ServerManager serverManager = container.GetInstance<NormeTra.UaServer.ServerManager>();
            ((IInitializeServerManager)serverManager).InitializeNodeManagers(created);
            ((TelbeliaServerManager)serverManager).UserAccessManager = container.GetInstance<ITelbeliaUserAccessManager>();

            string url = "opc.tcp://" + IPAddress.Loopback + ":" + GetFreePort();
            ApplicationInstanceBase application = new ApplicationInstanceBase();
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
            application.Start(serverManager, null, null);
            return new TelbeliaTestServer(root, container, (TelbeliaServerManager)serverManager, application) { Url = url };
        }

        public static TelbeliaComponentConfig Config(string namespaceUri, params (string Key, string Value)[] options)
        {
            TelbeliaComponentConfig configuration = new TelbeliaComponentConfig(new Uri(namespaceUri));
            foreach ((string key, string value) in options)
            {
                configuration.Options[key] = value;
            }

            return configuration;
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

            public event EventHandler ReconfigEnd;

            public event EventHandler ReconfigStart;
        }

        /// User name and certificate logons are 023's validators; these tests log on anonymously.
        private sealed class RejectingValidator : IUserValidator<UserNameIdentityToken>, IUserValidator<X509IdentityToken>
        {
            public Type SupportedTokenType => typeof(UserIdentityToken);

            public bool SupportTokenType(Type type) => false;

            public UserIdentity ValidateUser(UserNameIdentityToken userIdentity, Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);

            public UserIdentity ValidateUser(X509IdentityToken userIdentity, Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);
        }
    }

    /// Keeps the messages the components raise.
    internal sealed class RecordingErrorStateListener : IErrorStateListener
    {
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
