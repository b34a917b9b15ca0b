using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Application;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Core.XmlResourceManager.RuntimeClient;
using TorteRen.Framework;
using TorteRen.Framework.Components;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.Components.DataSource.Decorator;
using TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Implementation;
using TorteRen.Framework.Components.KSS;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Components.KSS.KrlVariables.Configuration;
using TorteRen.Framework.Components.Windows;
using TorteRen.Framework.Components.Windows.KSS;
using TorteRen.Framework.Components.Windows.KSS.Cross;
using CrossFile = TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile;
using TorteRen.Framework.Components.Windows.KSS.MessageHandling;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.DataSource.Variable.Cache;
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Components.PubSubConfiguration;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.KssDiagnosisMonitorSource;
using TorteRen.Framework.NullObjects;
using TorteRen.ProConOS;
using TorteRen.ProConOS.DataSource;
using TorteRen.Profinet;
using TorteRen.Profinet.DataSource;
using Microsoft.Extensions.Configuration;
using SimpleInjector;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Starter.CompositionRoot
{
    /// <summary>
    /// This solely purpose of this class is to bootstrap (initialize) the overall process
    /// and to set up the process composition root.
    /// </summary>
    public static class Bootstrap
    {
        #region Public methods

        /// <summary>
        /// Bootstraps (initializes) the process by instanciating the process composition root and
        /// by preparing process initialization data processed in the process composition root
        /// </summary>
        /// <param name="configurationRoot">Application specific configuration data</param>
        /// <returns>Instance of the process composition root</returns>
        public static Container Start([NotNull] IConfigurationRoot configurationRoot)
        {
            if (configurationRoot == null)
            {
                throw new ArgumentNullException(nameof(configurationRoot));
            }

            // Parse the Framework specific configuration sections in appsettings.json
            var configuration = FrameworkConfigurationParser.Parse(configurationRoot);

            // Initialize SimpleInjector Container
            Container container = InitializeContainer();

            // Register singleton instance components
            RegisterSingletonServices(container, configurationRoot);

            // Register the Variable cache 
            container.Register(typeof(IReaderWriterCache<>), typeof(ReaderWriterCache<>), Lifestyle.Singleton);

            // Register the Variable Defaults
            container.RegisterWithNullImplementation(typeof(IDataRepository<>), typeof(NullDataRepository<>));
            container.RegisterWithNullImplementation(typeof(IValueConverter<>), typeof(NullValueConverter<>));

            // Register the MonitoringGroup Default
            container.RegisterWithDefaultImplementation(typeof(IMonitoringGroup<>), typeof(TelbeliaMonitoringGroup<>));
            // Every concrete IMonitoringGroup found in the scanned assemblies is collected here,
            // separate from the open generic registration above, which only serves closed
            // IMonitoringGroup<T> requests.
            container.Collection.Register<IMonitoringGroup>(GetConfiguredAssemblies(), Lifestyle.Singleton);

            // Register all VariableReaders
            container.RegisterVariableReaders();

            // Register all VariableWriters
            container.RegisterVariableWriters();

            // Register DataSources (not DataSourceProfiles)
            container.Register(typeof(IDataSource<>), GetConfiguredAssemblies(), Lifestyle.Singleton);

            // Register the IDataSource collection (e.g. for diagnosis - not resolvable with specialized interface)
            container.Collection.Register<IDataSource>(GetConfiguredAssemblies(), Lifestyle.Singleton);


            // Register all IVariableSources
            container.Collection.Register<IVariableSource>(GetConfiguredAssemblies(), Lifestyle.Singleton);

            // Register NodeManager-Factories through all referenced and configured assemblies 
            container.RegisterNodeManagers(configuration);

            // Register StructureProvider-Factories through all referenced and configured assemblies 
            container.RegisterStructureProviders(configuration);

            // The factory can only be resolved after the node manager and structure provider types
            // are registered as factory products, so this must follow both Register calls above.
            var factory = container.GetInstance<ITelbeliaFrameworkFactory>();

            // Create NodeManagers from configuration
            var nodeManagers = new List<INodeManager>();

            // Disabled node managers are skipped, so their structure providers are never created
            // even if enabled; the type was also never loaded for them by RegisterNodeManagers.
            foreach (Uri uri in configuration.NodeManagers.Keys)
            {
                FrameworkConfigurationParser.FrameworkComponent nodeManagerConfiguration = configuration.NodeManagers[uri];

                // if node manager is enables in configuration
                if (nodeManagerConfiguration.Enabled)
                {
                    // Type was filled in by LoadType during registration; it is set only for
                    // enabled components, which is why this call stays inside the Enabled check.
                    INodeManager nodeManager = factory.CreateNodeManager(nodeManagerConfiguration.Type, nodeManagerConfiguration.Configuration);
                    nodeManagers.Add(nodeManager);

                    // Initialize StructureProviders
                    if (configuration.StructureProviderRepository.TryGetValue(uri, out IList<FrameworkConfigurationParser.FrameworkComponent> structureProviderConfigurationList))
                    {
                        // A node manager that does not implement IInitializeNodeManager gets no
                        // structure providers, and its configured providers are silently ignored.
                        if (nodeManager is IInitializeNodeManager init)
                        {
                            // Disabled providers are filtered here again because
                            // RegisterStructureProviders never loaded their types, so creating
                            // them would fail.
                            init.AddStructureProviders(structureProviderConfigurationList
                                .Where(component => component.Enabled)
                                .Select(sp => factory.CreateStructureProvider(sp.Type, sp.Configuration)).ToArray());
                        }
                    }
                }
            }

            // Initialize ServerManager
            NormeTra.UaServer.ServerManager serverManager = container.GetInstance<NormeTra.UaServer.ServerManager>();
            ((IInitializeServerManager)serverManager).InitializeNodeManagers(nodeManagers);
            ((TelbeliaServerManager)serverManager).UserAccessManager = (ITelbeliaUserAccessManager)container.GetInstance(typeof(ITelbeliaUserAccessManager));

            return container;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Returns an enumerable of assemblies that contains nodemanager and datasource factories which can be processed by SimpleInjector 
        /// </summary>
        /// <returns> An enumerable of assemblies, which have to be always registered and can not be supplied over configuration</returns>
        private static IEnumerable<Assembly> GetConfiguredAssemblies()
        {
            // Setting the mandatory assemblies to be scanned by Simpleinjector
            var mandatoryAssemblies = new Assembly[]
            {
                typeof(IStructureProvider).Assembly, // TorteRen.Framework
                typeof(SystemFileSource).Assembly, // TorteRen.Framework.Components
                typeof(KrlVariableSourceProfile).Assembly, // TorteRen.Framework.Components.KSS
                typeof(ProConOSVariableSourceProfile).Assembly, // TorteRen.ProConOS
                typeof(ProfinetVariableSourceProfile).Assembly, // TorteRen.Profinet
                typeof(WinRegistrySourceProfile).Assembly, // TorteRen.Framework.Components.Windows
                typeof(MotionDeviceSystemProvider).Assembly, // TorteRen.Framework.Components.Windows.KSS
                typeof(KssDiagnosisVariableSource).Assembly, // TorteRen.Framework.KssDiagnosisMonitorSource
            };

            return mandatoryAssemblies;
        }

        /// <summary>
        /// Loads a type from the process AppDomain using the assembly name contained in the type string
        /// </summary>
        /// <param name="fullType">Full or partial name of the type</param>
        /// <returns>Type represented by partial type description or null if the type can not be found in the AppDomain 
        /// (maybe because the name was typed wrong, the referenced assembly is missing or not loaded yet!)</returns>
        private static Type GetTypeWithPartialName(string fullType)
        {
            try
            {
                // The resolver maps the assembly name to a DLL beside the executable, so
                // "Namespace.Type, AssemblyName" works without the assembly being loaded first;
                // the final true makes the lookup case-insensitive.
                return Type.GetType(fullType, name =>
                {
                    // load the assembly file
                    string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name.Name + ".dll");

                    // Returning null lets Type.GetType report the type as not found instead of
                    // throwing on a missing file.
                    if (!File.Exists(fileName))
                    {
                        return null;
                    }

                    // Load assembly from file
                    return Assembly.LoadFrom(fileName);
                }, null, true);
            }
            catch (Exception ex)
            {
                // Any load failure is logged and turned into null; LoadType then converts the null
                // into an InvalidOperationException naming the type.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Can not load type {fullType}!");
                return null;
            }
        }

        /// <summary>
        /// Returns a new Container with all its properties initialized
        /// </summary>
        /// <returns>An instance of type container</returns>
        private static Container InitializeContainer()
        {
            // Concrete types that are not registered are still resolvable, and automatic
            // verification is off, so wiring errors only show up when a service is first resolved.
            var container = new Container
            {
                Options =
                {
                    ResolveUnregisteredConcreteTypes = true,
                    EnableAutoVerification = false
                }
            };

            // Parameterized factories must be enabled before RegisterParameterizedFactory is
            // called below.
            container.Options.EnableAutomaticParameterizedFactories();

            // Register TELBELIA specific factories
            container.RegisterParameterizedFactory<ITelbeliaFrameworkFactory>();

            return container;
        }

        /// <summary>
        /// Loads the Type from the parameterType of the FrameworkComponents in the given Group and returns it 
        /// </summary>
        /// <param name="componentGroup">a collection of all FrameworkComponents that have to process the parameterType</param>
        /// <returns>the Type, that was defined in the FrameworkComponent Group</returns>
        private static Type LoadType(IGrouping<string, FrameworkConfigurationParser.FrameworkComponent> componentGroup)
        {
            // The group key is the configured type name, so each distinct name is loaded once even
            // when several namespaces use it.
            Type type = GetTypeWithPartialName(componentGroup.Key);

            if (type == null)
            {
                throw new InvalidOperationException($"The type {componentGroup.Key} can not be loaded!");
            }

            // Every component sharing the name gets the same Type, which the factory later reads
            // when creating instances.
            foreach (FrameworkConfigurationParser.FrameworkComponent frameworkComponent in componentGroup)
            {
                frameworkComponent.Type = type;
            }

            return type;
        }

        /// <summary>
        /// Checks if each type that is defined in nodeManagerRepository is loaded into anycontained assembly, registers it as a product type.
        /// </summary>
        /// <param name="container">Reference to the initialized SimpleInjector container</param>
        /// <param name="configuration"> Reference to a configuration that contains FrameworkComponents for NodeManagers and StructureProviders </param>
        private static void RegisterNodeManagers(this Container container, FrameworkConfigurationParser.Configuration configuration)
        {
            // Grouping by type name prevents registering the same factory product twice when two
            // namespace URIs use one node manager type.
            IEnumerable<IGrouping<string, FrameworkConfigurationParser.FrameworkComponent>> nodeManagerGroups = configuration.NodeManagers.Values
                .Where(type => type.Enabled)
                .GroupBy(component => component.TypeName);

            // Register NodeManager-Factories through all referenced and configured assemblies 
            foreach (IGrouping<string, FrameworkConfigurationParser.FrameworkComponent> componentGroup in nodeManagerGroups)
            {
                Type type = LoadType(componentGroup);
                // Transient, so each configured namespace gets its own node manager instance.
                container.RegisterFactoryProduct(type, Lifestyle.Transient);
            }
        }

        /// <summary>
        /// Registers all services in the process composition root that are considered to exist exactly once
        /// </summary>
        /// <param name="container">The composition root container</param>
        /// <param name="configurationRoot"></param>
        private static void RegisterSingletonServices(this Container container, IConfigurationRoot configurationRoot)
        {
            // Registered as IConfigurationRoot so components can read their own configuration
            // sections.
            container.RegisterSingleton(() => configurationRoot);
            container.RegisterSingleton<IEnvironment, TelbeliaEnvironment>();
            container.RegisterSingleton<IFileSystem, FileSystem>();
            // HighResolutionDateTime is registered for IClock here and again for ITimeCorrection
            // below; two separate singleton registrations may yield two instances.
            container.RegisterSingleton<IClock, HighResolutionDateTime>();
            container.RegisterSingleton<ApplicationInstanceBase, ApplicationInstanceCore>();
            container.RegisterSingleton<Application.MissingApplicationCertificateHandler>();
            container.RegisterSingleton<ProConOSValueCache>();
            container.RegisterSingleton<ProfinetCache>();
            container.RegisterSingleton<ITimeCorrection, HighResolutionDateTime>();
            container.RegisterSingleton<IKxrResourceManager, KxrResourceManager>();
            // Registered concretely as well as for IReconfigNotifier so both forms of the
            // dependency can be resolved.
            container.Register<CrossMessagesSource>(Lifestyle.Singleton);
            container.RegisterSingleton<IReconfigNotifier, CrossMessagesSource>();
            container.RegisterSingleton<IKrcFileSystem, CrossFile.KrcFileSystem>();
            container.RegisterSingleton<IErrorStateListener, KssErrorStateListener>();
            container.RegisterSingleton<IServerShutDownNotifier, TelbeliaServerManager>();
            // The concrete TelbeliaServerManager is resolved through the SDK base type; Start casts
            // it back to TelbeliaServerManager and IInitializeServerManager, so this mapping must
            // stay.
            container.Register<NormeTra.UaServer.ServerManager, TelbeliaServerManager>(Lifestyle.Singleton);
            container.RegisterSingleton<BlackIndicator>();
            container.RegisterSingleton<IPubSubConfiguration, PubSubConfiguration>();
            container.RegisterSingleton<IPubSubSaveTimer, PubSubConfiguration>();
            container.RegisterSingleton<IErrorStateManager, TelbeliaErrorStateManager>();
            container.RegisterSingleton<ITelbeliaUserAccessManager, TelbeliaUserAccessManager>();
            container.RegisterSingleton<IUserRightsConfigurationManager, TelbeliaUserRightsConfigurationManager>();
            container.RegisterSingleton<ISamplingManager, TelbeliaSamplingManager>();
            container.RegisterSingleton(typeof(IDiagnosticCounterPersistence), typeof(DiagnosticCounterPersistence));
            container.RegisterSingleton<DiagnosticsCountersManager>();
            container.RegisterSingleton<IDiagnosticsCounterRepository, DiagnosticsCountersManager>();
            container.Register<IDataSetFactory, DataSetFactory>(Lifestyle.Singleton);
            // Each validator is registered for the closed IUserValidator<T> it implements, one per
            // credential kind.
            container.Register(typeof(IUserValidator<>), new[] { typeof(ServerManager.UserPasswordValidator), typeof(ServerManager.UserCertificateValidator) }, Lifestyle.Singleton);
            container.Register<IDataSourceRepository, DataSourceRepository>(Lifestyle.Singleton);
        }

        /// <summary>
        /// Checks if each type that is defined in structureProviderRepository is loaded into anycontained assembly, registers it as a product type.
        /// </summary>
        /// <param name="container">Reference to the initialized SimpleInjector container</param>
        /// <param name="configuration"> Reference to a configuration that contains FrameworkComponents for NodeManagers and StructureProviders </param>
        private static void RegisterStructureProviders(this Container container, FrameworkConfigurationParser.Configuration configuration)
        {
            // All providers from every namespace are flattened before grouping, so a type shared
            // across namespaces is registered only once.
            IEnumerable<IGrouping<string, FrameworkConfigurationParser.FrameworkComponent>> structureProviderGroups = configuration.StructureProviderRepository.Values
                .SelectMany(list => list.Select(component => component))
                .Where(component => component.Enabled)
                .GroupBy(component => component.TypeName);

            // Register StructureProvider-Factories through all referenced and configured assemblies 
            foreach (IGrouping<string, FrameworkConfigurationParser.FrameworkComponent> structureProviderGroup in structureProviderGroups)
            {
                Type type = LoadType(structureProviderGroup);
                // Transient, so each namespace gets separate provider instances.
                container.RegisterFactoryProduct(type, Lifestyle.Transient);
            }
        }

        /// <summary>
        /// Registers all VariableReaders, which are needed in the Datasources 
        /// (diagnosticreaderdecorator and cachereaderdecorator are decorators for all types of variablereaders, 
        /// !!!DONT ADD A NEW DECORATOR FOR EACH NEW VARIABLEREADER!!!)
        /// </summary>
        /// <param name="container">Reference to the initialized SimpleInjector container</param>
        private static void RegisterVariableReaders(this Container container)
        {
            // Types named "Null..." are excluded so they do not claim a closed reader type; the
            // null reader is added only as the fallback below.
            IEnumerable<Type> readerTypes = container.GetTypesToRegister(typeof(IVariableReader<>), GetConfiguredAssemblies())
                .Where(readerType => !readerType.Name.StartsWith("Null"));

            container.Register(typeof(IVariableReader<>), readerTypes, Lifestyle.Singleton);

            // Decorators are applied in registration order, so the cache decorator wraps the
            // diagnostic decorator; the Null predicate keeps the fallback reader undecorated.
            container.RegisterDecorator(typeof(IVariableReader<>), typeof(DiagnosticReaderDecorator<>), Lifestyle.Singleton, context => !context.ImplementationType.Name.StartsWith("Null"));
            container.RegisterDecorator(typeof(IVariableReader<>), typeof(CacheReaderDecorator<>), Lifestyle.Singleton, context => !context.ImplementationType.Name.StartsWith("Null"));
            // Used only when no scanned reader handles the requested closed type, so a data source
            // without a reader receives NullVariableReader<T> instead of a resolution error.
            container.RegisterConditional(typeof(IVariableReader<>), c => typeof(NullVariableReader<>), Lifestyle.Singleton, c => !c.Handled);
        }

        /// <summary>
        /// Registers all VariableWriters, which are needed in the Datasources 
        /// (Datawriterdecorator and cachewriterdecorator are decorators for all types of variablewriters, 
        /// !!!DONT ADD A NEW DECORATOR FOR EACH NEW VARIABLEWRITER!!!)
        /// </summary>
        /// <param name="container">Reference to the initialized SimpleInjector container</param>
        private static void RegisterVariableWriters(this Container container)
        {
            // Same scheme as the readers: null writers are excluded here and used only as the
            // fallback.
            IEnumerable<Type> writerTypes = container.GetTypesToRegister(typeof(IVariableWriter<>), GetConfiguredAssemblies())
                .Where(readerType => !readerType.Name.StartsWith("Null"));

            container.Register(typeof(IVariableWriter<>), writerTypes, Lifestyle.Singleton);

            container.RegisterDecorator(typeof(IVariableWriter<>), typeof(DiagnosticWriterDecorator<>), Lifestyle.Singleton, context => !context.ImplementationType.Name.StartsWith("Null"));
            // Registered after the diagnostic decorator, so it is the outer wrapper.
            container.RegisterDecorator(typeof(IVariableWriter<>), typeof(CacheWriterDecorator<>), Lifestyle.Singleton, context => !context.ImplementationType.Name.StartsWith("Null"));
            // The fallback applies only when no scanned writer matches the closed type.
            container.RegisterConditional(typeof(IVariableWriter<>), c => typeof(NullVariableWriter<>), Lifestyle.Singleton, c => !c.Handled);
        }

        /// <summary>
        /// Registers a service so that it can be under an open generic service type,
        /// it will always return an instance of the null object implementation for its service type. 
        /// </summary>
        /// <param name="container">SimpleInjector Container</param>
        /// <param name="openGenericServiceType">Open generic service type that has to be registered under its null object implementation</param>
        /// <param name="nullImplementation">The null implementation for an open generic service type that has to be registered</param>
        private static void RegisterWithNullImplementation(this Container container, [NotNull] Type openGenericServiceType, [NotNull] Type nullImplementation)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            if (openGenericServiceType == null)
            {
                throw new ArgumentNullException(nameof(openGenericServiceType));
            }

            if (nullImplementation == null)
            {
                throw new ArgumentNullException(nameof(nullImplementation));
            }

            if (!openGenericServiceType.IsInterface || !openGenericServiceType.IsGenericTypeDefinition)
            {
                throw new ArgumentException(string.Format("The type {0} is not a valid service type!", openGenericServiceType));
            }

            // The "Null" prefix is enforced because all scanning and decorator predicates
            // recognize null objects by name alone.
            if (!nullImplementation.IsClass || nullImplementation.IsAbstract || !nullImplementation.Name.StartsWith("Null"))
            {
                throw new ArgumentException(string.Format("The type {0} is not a valid NullImplementation for the service {1}", nullImplementation, openGenericServiceType));
            }

            // Real implementations are registered first; the conditional below must come last so
            // !c.Handled is true only for types none of them covers.
            IEnumerable<Type> implementationTypes = container.GetTypesToRegister(openGenericServiceType, GetConfiguredAssemblies())
                .Where(serviceType => !serviceType.Name.StartsWith("Null"));

            container.Register(openGenericServiceType, implementationTypes, Lifestyle.Singleton);
            // Example: IDataRepository<Foo> with no scanned implementation resolves to
            // NullDataRepository<Foo>.
            container.RegisterConditional(openGenericServiceType, _ => nullImplementation, Lifestyle.Singleton, c => !c.Handled);
        }

        /// <summary>
        /// Registers a service so that it can be under an open generic service type,
        /// it will always return an instance of the default implementation for its service type. 
        /// </summary>
        /// <param name="container">SimpleInjector Container</param>
        /// <param name="openGenericServiceType">Open generic service type that has to be registered under its default implementation</param>
        /// <param name="defaultImplementation">The default implementation for an open generic service type that has to be registered</param>
        private static void RegisterWithDefaultImplementation(this Container container, [NotNull] Type openGenericServiceType, [NotNull] Type defaultImplementation)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            if (openGenericServiceType == null)
            {
                throw new ArgumentNullException(nameof(openGenericServiceType));
            }

            if (defaultImplementation == null)
            {
                throw new ArgumentNullException(nameof(defaultImplementation));
            }

            if (!openGenericServiceType.IsInterface || !openGenericServiceType.IsGenericTypeDefinition)
            {
                throw new ArgumentException(string.Format("The type {0} is not a valid service type!", openGenericServiceType));
            }

            // Unlike the null variant, no name prefix is required, so the default may be a full
            // implementation.
            if (!defaultImplementation.IsClass || defaultImplementation.IsAbstract)
            {
                throw new ArgumentException(string.Format("The type {0} is not a valid default implementation for the service {1}", defaultImplementation, openGenericServiceType));
            }

            IEnumerable<Type> implementationTypes = container.GetTypesToRegister(openGenericServiceType, GetConfiguredAssemblies())
                .Where(serviceType => !serviceType.Name.StartsWith("Null"));

            container.Register(openGenericServiceType, implementationTypes, Lifestyle.Singleton);
            // Types without their own implementation fall back to the default, e.g.
            // IMonitoringGroup<Foo> resolves to TelbeliaMonitoringGroup<Foo>.
            container.RegisterConditional(openGenericServiceType, _ => defaultImplementation, Lifestyle.Singleton, c => !c.Handled);
        }
        #endregion
    }
}
