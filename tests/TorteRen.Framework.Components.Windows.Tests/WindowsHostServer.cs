/*
 * Builds an in-process OPC UA test host: a SimpleInjector container wired with stub services, a
 * server that hosts one robotics node manager carrying an event-log structure provider, and an
 * anonymous client session on loopback. The constructor runs in a fixed order. It picks a free
 * port, composes the container, creates the node manager through the framework factory, hands it
 * to the server manager, starts the server application, and then starts the client and connects.
 * The host writes its PKI stores and environment folders under a per-instance temporary root.
 * Dispose removes that root after it closes the session, server and container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Xunit;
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
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.UserAccess;
using Session = NormeTra.UaClient.Session;
using SecuritySelection = NormeTra.UaClient.SecuritySelection;

namespace TorteRen.Framework.Components.Windows.Tests
{
    /// 008's sources, readers and writers composed as 023's Bootstrap composes them (scanned from the assembly, Null
    /// fallbacks), the robotics node manager with the EventLogProvider (log "Application") in an in-process server
    /// over the simulated Windows host of stubs/, and a client session connected to it on loopback.
    public sealed class WindowsHostServer : IDisposable
    {
        private const string RoboticsUri = "http://landalia.com/UA/Robotics/";
        /// <summary>
        /// Unique per instance (a GUID without hyphens), so two fixtures never share a directory.
        /// Compose points SystemRootDirectory here, and Settings puts every PKI store below it.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "WindowsHostTest-" + Guid.NewGuid().ToString("N"));
        private readonly Container container;
        private readonly ApplicationInstanceBase clientApplication;

        public WindowsHostServer()
        {
            // The port is fixed before the server exists, and the same url serves both as the
            // server's endpoint and as the client's connect target.
            string url = "opc.tcp://" + IPAddress.Loopback + ":" + FreePort();
            container = Compose();
            ITelbeliaFrameworkFactory factory = container.GetInstance<ITelbeliaFrameworkFactory>();
            // Both configs carry the same namespace URI. Only the event-log config gets the
            // LogNames option, which names the Application log that the history tests read.
            var robotics = new TelbeliaComponentConfig(new Uri(RoboticsUri));
            var eventLog = new TelbeliaComponentConfig(new Uri(RoboticsUri));
            eventLog.Options["LogNames"] = "Application";
            // The factory builds the node manager, which then receives the event-log provider
            // through IInitializeNodeManager before the server sees it.
            INodeManager nodeManager = factory.CreateNodeManager(typeof(TelbeliaRoboticsNodeManager), robotics);
            ((IInitializeNodeManager)nodeManager).AddStructureProviders(new[] { factory.CreateStructureProvider(typeof(EventLogProvider), eventLog) });
            NodeManager = (IFrameworkNodeManager)nodeManager;

            // The cast holds because Compose registers the ServerManager base type to
            // TelbeliaServerManager as a singleton. InitializeNodeManagers is called before Start,
            // so the node manager is in place when the server starts.
            Server = (TelbeliaServerManager)container.GetInstance<NormeTra.UaServer.ServerManager>();
            ((IInitializeServerManager)Server).InitializeNodeManagers(new List<INodeManager> { nodeManager });
            // AllowAll replaces the access manager, so every check made for the anonymous client
            // passes.
            Server.UserAccessManager = container.GetInstance<ITelbeliaUserAccessManager>();
            var serverApplication = new ApplicationInstanceBase();
            serverApplication.SetApplicationSettings(Settings("WindowsHostServer", ApplicationType.Server, url));
            // Start runs only after the node manager and the access manager have been set.
            serverApplication.Start(Server, null, null);

            clientApplication = new ApplicationInstanceBase();
            // The client passes a null url, so Settings gives it no own certificate, base address,
            // endpoint or security profile.
            clientApplication.SetApplicationSettings(Settings("WindowsHostClient", ApplicationType.Client, null));
            clientApplication.Start();
            Session = new Session(clientApplication) { UseDnsNameAndPortFromDiscoveryUrl = true };
            // SecuritySelection.None matches the only security profile the server's settings
            // enable.
            Session.Connect(url, SecuritySelection.None);
        }

        public IFrameworkNodeManager NodeManager { get; }

        /// <summary>
        /// Resolved from the container on each access. The registration is a singleton, so every
        /// call yields the same repository.
        /// </summary>
        public IDataSourceRepository Repository => container.GetInstance<IDataSourceRepository>();

        public TelbeliaServerManager Server { get; }

        public Session Session { get; }

        /// Reads a variable of the repository as the server reads a bound node.
        public DataValue Read(DataAddress address)
        {
            // Assert.NotNull fails the test with a clear message when the address has no binding,
            // instead of a null reference on the next line.
            var binding = Repository.GetBinding(address);
            Assert.NotNull(binding);
            return binding.ReadValue(TimeSpan.Zero);
        }

        public void Dispose()
        {
            // The client is shut down before the server. The finally block still disposes the
            // container and removes the temporary root if disconnecting or stopping throws.
            try
            {
                Session.Disconnect();
                Session.Dispose();
                Server.Stop();
            }
            finally
            {
                container.Dispose();
                // The recursive delete removes the PKI stores and the environment folders created
                // under root.
                Directory.Delete(root, true);
            }
        }

        private Container Compose()
        {
            // The second in-memory source is added after the default path mapping, so for any key
            // both define, the later value wins. The system-info test expects Version V8.7.3 and
            // VendorSpecificVersion 1234 back as the KSS revision 8.7.3.1234.
            IConfigurationRoot configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["environmentParameter:SystemRootDirectory"] = root,
                    ["systemInfo:Version"] = "V8.7.3",
                    ["systemInfo:VendorSpecificVersion"] = "1234",
                    ["systemInfo:ProductVariant"] = "KR C5",
                    ["systemInfo:BuildDate"] = "Date(MMDDYYYY): 03-14-2024 Time: 09:05:30"
                })
                .Build();
            // Only the assembly of EventLogProvider is scanned for data sources, variable sources,
            // readers and writers.
            Assembly[] windows = { typeof(EventLogProvider).Assembly };
            // ResolveUnregisteredConcreteTypes lets the container build concrete classes that
            // nobody registered. With auto-verification off, the object graph is not verified on
            // first resolve.
            var composition = new Container { Options = { ResolveUnregisteredConcreteTypes = true, EnableAutoVerification = false } };
            composition.Options.EnableAutomaticParameterizedFactories();
            composition.RegisterParameterizedFactory<ITelbeliaFrameworkFactory>();
            composition.RegisterSingleton(() => configuration);
            composition.RegisterSingleton<IEnvironment, TelbeliaEnvironment>();
            composition.RegisterSingleton<IFileSystem, FileSystem>();
            composition.RegisterSingleton<IClock, DateTimeClock>();
            composition.RegisterSingleton<IKxrResourceManager, KxrResourceManager>();
            composition.RegisterSingleton<IReconfigNotifier, ReconfigNotifier>();
            composition.RegisterSingleton<IErrorStateListener, ErrorStateListener>();
            // TelbeliaServerManager is registered both as the shutdown notifier and as the server
            // manager base type that the constructor resolves.
            composition.RegisterSingleton<IServerShutDownNotifier, TelbeliaServerManager>();
            composition.Register<NormeTra.UaServer.ServerManager, TelbeliaServerManager>(Lifestyle.Singleton);
            composition.RegisterSingleton<ITelbeliaUserAccessManager, AllowAll>();
            composition.RegisterSingleton<IUserRightsConfigurationManager, TelbeliaUserRightsConfigurationManager>();
            composition.RegisterSingleton<ISamplingManager, TelbeliaSamplingManager>();
            composition.RegisterSingleton(typeof(IDiagnosticCounterPersistence), typeof(DiagnosticCounterPersistence));
            composition.RegisterSingleton<DiagnosticsCountersManager>();
            composition.RegisterSingleton<IDiagnosticsCounterRepository, DiagnosticsCountersManager>();
            // An open-generic registration with one implementation:
            // IUserValidator<UserNameIdentityToken> and IUserValidator<X509IdentityToken> both
            // close onto RejectingValidator.
            composition.Register(typeof(IUserValidator<>), new[] { typeof(RejectingValidator) }, Lifestyle.Singleton);
            composition.Register<IDataSourceRepository, DataSourceRepository>(Lifestyle.Singleton);
            // Every IDataSource and IVariableSource found in the scanned assembly joins a
            // singleton collection. The monitoring-group collection is registered empty.
            composition.Collection.Register<IDataSource>(windows, Lifestyle.Singleton);
            composition.Collection.Register<IVariableSource>(windows, Lifestyle.Singleton);
            composition.Collection.Register<IMonitoringGroup>(Array.Empty<Type>());
            composition.Register(typeof(IMonitoringGroup<>), typeof(TelbeliaMonitoringGroup<>), Lifestyle.Singleton);
            // Readers found in the assembly are registered per closed type. The conditional
            // fallback applies only when no earlier registration handled the requested
            // IVariableReader<T>, so a variable type without a reader gets NullVariableReader<T>
            // instead of a resolution failure.
            composition.Register(typeof(IVariableReader<>), composition.GetTypesToRegister(typeof(IVariableReader<>), windows), Lifestyle.Singleton);
            composition.RegisterConditional(typeof(IVariableReader<>), typeof(NullVariableReader<>), Lifestyle.Singleton, c => !c.Handled);
            composition.Register(typeof(IVariableWriter<>), composition.GetTypesToRegister(typeof(IVariableWriter<>), windows), Lifestyle.Singleton);
            // Writers follow the same rule: NullVariableWriter<T> covers only the closed types
            // that no scanned writer handles.
            composition.RegisterConditional(typeof(IVariableWriter<>), typeof(NullVariableWriter<>), Lifestyle.Singleton, c => !c.Handled);
            composition.RegisterFactoryProduct(typeof(TelbeliaRoboticsNodeManager), Lifestyle.Transient);
            composition.RegisterFactoryProduct(typeof(EventLogProvider), Lifestyle.Transient);
            // This resolves IEnvironment eagerly. The folder path is requested with the Create
            // option and then discarded, so only the call's effect matters.
            composition.GetInstance<IEnvironment>().GetFolderPath(KnownFolder.EplanInstall, Environment.SpecialFolderOption.Create);
            return composition;
        }

        private ConfigurationInMemory Settings(string name, ApplicationType type, string url)
        {
            // Each application gets its own trusted and issuer stores under root/pki/<name>, plus
            // an application URI built from its name.
            var settings = new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", name, "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(root, "pki", name, "issuers") },
                ApplicationName = name,
                ApplicationType = type,
                ApplicationUri = "urn:localhost:" + name
            };
            // A non-null url marks the server. Only the server gets an own certificate, a base
            // address, a single endpoint bound to loopback and the None security profile.
            if (url != null)
            {
                settings.ApplicationCertificate = new CertificateIdentifier { StorePath = Path.Combine(root, "pki", name, "own"), SubjectName = "CN=" + name };
                settings.BaseAddresses = new ListOfBaseAddresses { url };
                settings.EndpointSettings = new EndpointSettings { Endpoint = new[] { new EndpointConfiguration { EndpointUrl = url, NetworkInterface = IPAddress.Loopback.ToString() } } };
                settings.SecurityProfiles = new ListOfSecurityProfiles { new SecurityProfile { ProfileUri = SecurityProfiles.None, Enabled = true } };
            }

            return settings;
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the operating system pick an unused port. The listener is
            // stopped at once so the server can bind that port afterwards.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// The controller's reconfiguration notifier (009's message source) is not part of these tests.
        private sealed class ReconfigNotifier : IReconfigNotifier
        {
            public NormeTra.UaServer.ServerManager ServerManager { get; set; }

            /// <summary>
            /// Neither event is raised anywhere in this class, so subscribers never see a
            /// reconfiguration.
            /// </summary>
            public event EventHandler ReconfigEnd;

            public event EventHandler ReconfigStart;
        }

        private sealed class ErrorStateListener : IErrorStateListener
        {
            public void AddInfoMsg(string key, int num, params string[] args)
            {
            }

            /// <summary>
            /// Returns a null handle. ReleaseState, which receives such handles, ignores its
            /// argument.
            /// </summary>
            public ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args) => null;

            public void ReleaseState(ILandaliaMessageHandle msgData)
            {
            }

            public void CleanupAllErrors()
            {
            }
        }

        /// User rights are not part of these tests: the anonymous client may read everything.
        private sealed class AllowAll : ITelbeliaUserAccessManager
        {
            /// <summary>
            /// Every HasAccess overload returns true, both sample-rate queries return 0, and
            /// UpdatePermissions returns null.
            /// </summary>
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

        /// User name and certificate logons are 023's validators; the client logs on anonymously.
        private sealed class RejectingValidator : IUserValidator<UserNameIdentityToken>, IUserValidator<X509IdentityToken>
        {
            /// <summary>
            /// SupportTokenType reports false for any type, and both ValidateUser overloads throw
            /// BadIdentityTokenRejected, so a user-name or certificate logon never yields an
            /// identity.
            /// </summary>
            public Type SupportedTokenType => typeof(UserIdentityToken);

            public bool SupportTokenType(Type type) => false;

            public UserIdentity ValidateUser(UserNameIdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);

            public UserIdentity ValidateUser(X509IdentityToken userIdentity, NormeTra.UaServer.Session session) => throw new StatusException(StatusCodes.BadIdentityTokenRejected);
        }
    }
}
