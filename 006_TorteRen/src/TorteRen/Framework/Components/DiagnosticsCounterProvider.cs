/*
 * Builds UA address-space nodes for diagnostics sources and their counters, and binds the
 * manager's models to them. Startup must run first: it stores the node manager and resolves the
 * diagnostics root node id. CreateAsync links the manager's root summary model to that root node
 * and then subscribes to the manager's job stream. Each register-source job creates an object node
 * under the root and links the source model to it. Each add-counter job finds or creates a child
 * node under its registered source, links the counter model to it and starts the counter. Shutdown
 * ends the subscription and then flushes counter persistence.
 */
namespace TorteRen.Framework.Components
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using JetBrains.Annotations;

    using TorteRen.Core.Time;
    using TorteRen.Core.Trace;
    using TorteRen.Framework.Components.DiagnosticsCounter;
    using TorteRen.Framework.Diagnostic;
    using TorteRen.Framework.Implementation;
    using Landalia.UaLandaliaManagement;

    using NormeTra.UaBase;
    using NormeTra.UaServer;

    [UsedImplicitly]
    public sealed class DiagnosticsCounterProvider : IStructureProvider
    {
        private readonly IClock clock;
        private readonly TelbeliaComponentConfig configuration;
        private readonly DiagnosticsCountersManager manager;
        private readonly IDiagnosticCounterPersistence persistence;

        /// <summary>
        /// Resolved in Startup. It is the parent of every source node that RegisterSource creates
        /// and the node that LinkDiagnosticModel attaches the summary model to.
        /// </summary>
        private NodeId diagnosticsRoot;
        private DiagnosticsCounter.ModelImplementation.LandaliaDataSourceDiagnosticsSummaryModel diagnosticsRootModel;
        private IFrameworkNodeManager nodeManager;
        /// <summary>
        /// Starts as an empty disposable, so Shutdown can dispose it even if CreateAsync never ran.
        /// </summary>
        private IDisposable subscription = System.Reactive.Disposables.Disposable.Empty;

        public DiagnosticsCounterProvider(DiagnosticsCountersManager manager, IDiagnosticCounterPersistence persistence, IClock clock, TelbeliaComponentConfig configuration)
        {
            this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
            this.persistence = persistence ?? throw new ArgumentNullException(nameof(persistence));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            // Unlike the other arguments, configuration may be null; Startup checks it and stops
            // early.
            this.configuration = configuration;
        }

        public void Startup(IStructureProviderManager frameworkNodeManager)
        {
            // The cast turns both a null argument and one that is not an IFrameworkNodeManager
            // into ArgumentNullException.
            this.nodeManager = frameworkNodeManager as IFrameworkNodeManager ?? throw new ArgumentNullException(nameof(frameworkNodeManager));

            // Returning here leaves nodeManager set but diagnosticsRoot unresolved.
            if (this.configuration == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"No configuration for DiagnosticsProvider given.");
                return;
            }

            // The expanded id is converted through the server's namespace table, so the namespace
            // index matches this server.
            this.diagnosticsRoot = Landalia.UaLandaliaManagement.ObjectIds.DataSourceDiagnostics
                .ToNodeId(this.nodeManager.Server.NamespaceUris);
        }

        public Task CreateAsync()
        {
            var stopwatch = this.clock.StartNewStopwatch();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{this.DisplayName} started.");

            // Link diagnostic model to address space
            this.LinkDiagnosticModel();

            // Diagnostics Source jobs: Add models
            this.subscription = this.manager.JobsObservable.Subscribe(
                job =>
                    {
                        // Jobs are dispatched by runtime type, and any other job type is ignored
                        // without logging.
                        switch (job)
                        {
                            case DiagnosticsCountersManager.RegisterSourceJob registerJob:
                                this.RegisterSource(registerJob);
                                break;
                            case DiagnosticsCountersManager.AddCounterJob addCounterJob:
                                this.AddCounter(addCounterJob);
                                break;
                        }
                    });

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{this.DisplayName} finished {stopwatch.ElapsedMilliseconds}[ms].");
            return Task.CompletedTask;
        }

        public void BeforeReconfig()
        {
        }

        public string DisplayName => nameof(DiagnosticsCounterProvider);

        public void AfterReconfig()
        {
        }

        public void Shutdown()
        {
            // The subscription is disposed before the flush, so no further job is handled while
            // persistence is written.
            this.subscription.Dispose();
            this.persistence.Flush();
        }

        private static ExpandedNodeId GetTypeDefinition(Type type)
        {
            // First() throws InvalidOperationException if neither the model type nor a base class
            // carries UaTypeDefinitionAttribute.
            var typeAttribute = (UaTypeDefinitionAttribute)type.GetCustomAttributes(typeof(UaTypeDefinitionAttribute), true).First();
            return new ExpandedNodeId(typeAttribute.NodeId, typeAttribute.NamespaceUri);
        }

        private void AddCounter(DiagnosticsCountersManager.AddCounterJob job)
        {
            // Find registered diagnostics source
            var source = this.manager.DiagnosticsModel.Get(job.Profile);

            // Check if registered
            if (source?.NodeId == null)
            {
                // A source that was never passed through RegisterSource has no NodeId, because
                // RegisterSource is where it gets set, so its counters are rejected here.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"The counter '{job.BrowseName}' cannot be added to the address space! The Diagnostic Source '{job.Profile.DisplayName}' is not registered! {job.Model.GetType().Name} ");
                return;
            }

            // Check if Diagnostic Source Node exits
            var diagnosticsSourceNode = this.nodeManager.FindInMemoryNode(source.NodeId);
            if (diagnosticsSourceNode == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"The counter '{job.BrowseName}' cannot be added to the address space! The Diagnostic Source Node '{source.NodeId}' unknown! {job.Model.GetType().Name} ");
                return;
            }

            // This single-element browse path is the counter's browse name in the management
            // namespace. It is used to look for an existing HasComponent child of the source node.
            var instantiateAbstractCounters = new QualifiedName[]
                {
                    new AbsoluteName(job.BrowseName, "http://landalia.com/UA/Management/").ToQualifiedName(this.nodeManager.Server.NamespaceUris)
                };

            var modelSourceNode = this.nodeManager.FindInMemoryNode(
                diagnosticsSourceNode.NodeId,
                ReferenceTypeIds.HasComponent,
                false,
                instantiateAbstractCounters);

            // When no child exists, a new object node is created, typed by the model class's
            // UaTypeDefinitionAttribute and owned by the source node.
            if (modelSourceNode == null)
            {
                var typeDefinition = GetTypeDefinition(job.Model.GetType()).ToNodeId(this.nodeManager.Server.NamespaceUris);

                // Den Counter in den Adressraum hinzufügen
                var settings = new CreateObjectSettings
                    {
                        BrowseName = new QualifiedName(
                            job.BrowseName,
                            this.nodeManager.DefaultNamespaceIndex),
                        DisplayName = new LocalizedText(job.BrowseName),
                        Description = job.Description,
                        ParentNodeId = diagnosticsSourceNode.NodeId,
                        ParentAsOwner = true,
                        ReferenceTypeId = ReferenceTypeIds.HasComponent,
                        RequestedNodeId = this.nodeManager.CreateNextNodeId(
                            diagnosticsSourceNode.NodeId,
                            job.BrowseName,
                            NodeClass.Object),
                        TypeDefinitionId = typeDefinition
                    };

                // The requested node id is derived from the source node id and the browse name.
                modelSourceNode = this.nodeManager.CreateObject(
                    this.nodeManager.Server.DefaultRequestContext,
                    settings);
            }
            else
            {
                // The CounterModel was already added, this happens if a counter with the same name was already added
                if (modelSourceNode.UserData is ICounter)
                {
                    // An existing node whose UserData is already an ICounter counts as a
                    // duplicate. The new model is then neither linked nor started.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"The counter {job.BrowseName} of  Diagnostic Source {job.Profile.DisplayName} has already be added!");
                    return;
                }

                // There exist a node to the task and assigns the model to it (in the case of warm start)
                modelSourceNode.Description = job.Description;
            }

            // Both branches reach this point with a node that has no ICounter in its UserData.
            this.LinkCounter(job.Model, modelSourceNode);
        }

        private void LinkCounter(DiagnosticsCounterModel counterModel, Node counterNode)
        {
            if (counterModel == null)
            {
                throw new ArgumentNullException(nameof(counterModel));
            }

            // The ICounter cast is required because Start is called on it after linking.
            if (!(counterModel is ICounter iCounter))
            {
                throw new ArgumentException("Model must be ICounter", nameof(counterModel));
            }

            // The returned handle and the node id are stored on the model, which ties the model to
            // its node.
            counterModel.ModelHandle = this.nodeManager.LinkModelToNode(
                counterNode.NodeId,
                counterModel,
                null,
                counterModel);

            counterModel.NodeId = counterNode.NodeId;

            // Start runs only after the model holds its handle and NodeId.
            iCounter.Start();
        }

        private void LinkDiagnosticModel()
        {
            // Once the summary model has a handle, repeated calls do nothing.
            if (this.diagnosticsRootModel?.ModelHandle != null)
            {
                return;
            }

            // The model is stored before the node lookup. If the root node is missing, the field
            // keeps the model with a null handle, and a later call tries the link again.
            this.diagnosticsRootModel = this.manager.DiagnosticsModel;

            var firstNode = this.nodeManager.Server.FindNode<ObjectNode>(this.diagnosticsRoot);
            if (firstNode != null)
            {
                // The owning node manager is chosen by the root node's namespace index. The cast
                // throws InvalidCastException if that manager is not a BaseNodeManager.
                var nodeManager = (BaseNodeManager)this.nodeManager.Server.RootNodeManager.FindNodeManager(firstNode.NodeId.NamespaceIndex);
                this.diagnosticsRootModel.ModelHandle = nodeManager.LinkModelToNode(
                    firstNode.NodeId,
                    this.diagnosticsRootModel);

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("DataSourceDiagnostics linked to model.");
                return;
            }

            // A missing root node is only a warning, and CreateAsync still goes on to subscribe to
            // jobs.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"No node for DataSourceDiagnostics found!");
        }

        private void RegisterSource(DiagnosticsCountersManager.RegisterSourceJob job)
        {
            // Any exception from creating or linking is logged here instead of escaping the job
            // handler. That source then keeps a null NodeId, so its counters are later rejected in
            // AddCounter.
            try
            {
                var source = new CreateObjectSettings
                    {
                        BrowseName = new QualifiedName(
                            job.BrowseName,
                            this.nodeManager.DefaultNamespaceIndex),
                        DisplayName = new LocalizedText(job.BrowseName),
                        Description = job.Description,
                        ParentNodeId = this.diagnosticsRoot,
                        ParentAsOwner = true,
                        ReferenceTypeId = ReferenceTypeIds.HasComponent,
                        RequestedNodeId = this.nodeManager.CreateNextNodeId(
                            this.diagnosticsRoot,
                            job.BrowseName,
                            NodeClass.Object),
                        TypeDefinitionId = Landalia.UaLandaliaManagement.ObjectTypeIds.DataSourceDiagnosticsType
                            .ToNodeId(this.nodeManager.Server.NamespaceUris)
                    };

                var diagnosticsSourceNode = this.nodeManager.CreateObject(
                    this.nodeManager.Server.DefaultRequestContext,
                    source);

                // The node is typed as DataSourceDiagnosticsType, and the source model is linked
                // with its handle kept for later use.
                job.Model.ModelHandle = this.nodeManager.LinkModelToNode(
                    diagnosticsSourceNode.NodeId,
                    job.Model);

                // Save model node Id to later get mapping
                job.Model.NodeId = diagnosticsSourceNode.NodeId;

                // Logged only after the NodeId is saved, so AddCounter can find this source from
                // the moment the message appears.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"The Diagnostic Source {job.BrowseName} was linked. {job.Model.GetType().Name} ");
            }
            catch (Exception exception)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exception, $"The Diagnostic Source {job.BrowseName} cannot be added to address space! {job.Model.GetType().Name} ");
            }
        }
    }
}
