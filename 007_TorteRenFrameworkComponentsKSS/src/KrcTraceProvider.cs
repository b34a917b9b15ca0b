/*
 * Builds the controller's trace state machine in the UA address space and binds it to the `$TRACE`
 * data. `Startup` must run before `CreateAsync`: it stores the framework node manager and resolves
 * the robotics type namespace index, and every later step reads both. `CreateAsync` finds the KRC
 * controller node on the calling thread and then, on a worker task, finds the Trace node. It adds
 * the optional state machine variables, resolves the `$TRACE` and `$TRACE_FOLDER[]` bindings and
 * builds a `TraceStateMachineModelImpl` from them. It then links that model to the node and keeps
 * the returned handle on it. `Shutdown` forwards to the model only if one was built.
 */
namespace TorteRen.Framework.Components.KSS
{
    using System;
    using System.IO.Abstractions;
    using System.Threading.Tasks;
    using Core.Configuration;
    using Core.Time;
    using Core.Trace;
    using Framework;
    using Framework.Binding;
    using Framework.Implementation;
    using JetBrains.Annotations;
    using KrlVariables;
    using NormeTra.UaBase;
    using NormeTra.UaServer;

    [UsedImplicitly]
    public sealed class KrcTraceProvider : IStructureProvider
    {
        private readonly IClock clock;

        [NotNull] private readonly IDataSourceRepository dataSourceRepository;

        private readonly IEnvironment environment;

        private readonly IFileSystem fileSystem;

        [NotNull] private readonly ITelbeliaUserAccessManager userAccessManager;

        /// <summary>
        /// Set in `Startup` from the position of the robotics URI in the server's namespace table;
        /// an `IndexOf` result of -1 becomes 65535 after the ushort cast.
        /// </summary>
        private ushort landaliaTypeNsIndex;

        /// <summary>
        /// Null until `Startup` runs; `CreateAsync` and both private helpers dereference it without
        /// a check.
        /// </summary>
        private IFrameworkNodeManager nodeManager;

        /// <summary>
        /// Stays null when the Trace node or the `$TRACE` binding cannot be found, which is why
        /// `Shutdown` uses a null-conditional call.
        /// </summary>
        private TraceStateMachineModelImpl traceModel;

        /// <summary>
        /// The first four dependencies are rejected with `ArgumentNullException` when null.
        /// </summary>
        public KrcTraceProvider([NotNull] IDataSourceRepository dataSourceRepository,
            [NotNull] IEnvironment environment,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IClock clock,
            [NotNull] ITelbeliaUserAccessManager userAccessManager)
        {
            this.dataSourceRepository = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.userAccessManager = userAccessManager;
        }

        /// <summary>
        /// The stopwatch starts before the controller lookup, so the logged time covers both the
        /// lookup and the worker task. The returned task also completes normally when the model is
        /// skipped after a logged warning.
        /// </summary>
        public Task CreateAsync()
        {
            IStopwatch sw = this.clock.StartNewStopwatch();
            LandaliaLogger.ProgramFlow(this.DisplayName + " started.");

            var controllerNode =
                this.nodeManager.Server.FindNode<ObjectNode>(
                    Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(
                        this.nodeManager.Server.NamespaceUris));

            return Task.Run(() =>
            {
                this.CreateAndLinkTraceModel(controllerNode);
                LandaliaLogger.ProgramFlow($"{this.DisplayName} finished {sw.ElapsedMilliseconds}[ms].", this.GetType().Name + ".CreateAsync");
            });
        }

        public void Shutdown()
        {
            this.traceModel?.Shutdown();
        }

        /// <summary>
        /// A manager that is not an `IFrameworkNodeManager` makes the `as` cast yield null, so a
        /// non-null argument of the wrong type also throws `ArgumentNullException`.
        /// </summary>
        public void Startup(IStructureProviderManager frameworkNodeManager )
        {
            this.nodeManager = frameworkNodeManager as IFrameworkNodeManager
                               ?? throw new ArgumentNullException(nameof(frameworkNodeManager));

            this.landaliaTypeNsIndex = (ushort) frameworkNodeManager.Server.NamespaceUris.IndexOf("http://landalia.com/UA/Robotics/");
        }

        public void BeforeReconfig()
        {
        }

        public void AfterReconfig()
        {
        }

        /// <summary>
        /// Resolves to the runtime class name and serves as the prefix of the start and finish log
        /// lines.
        /// </summary>
        public string DisplayName => this.GetType().Name;

        /// <summary>
        /// Adds three read-only children under the state machine node. `AvailableStates` and
        /// `AvailableTransitions` are one-dimensional `NodeId` arrays, and `LastTransition` is a
        /// scalar `LocalizedText` of the finite transition variable type. Each id comes from
        /// `CreateNextNodeId` for the parent and browse name, in the owning manager's default
        /// namespace.
        /// </summary>
        private void AddOptionalVariables(NodeId stateMachineNode)
        {
            // The owner is looked up by the node's namespace index; null returns silently, while a
            // manager that is not a `BaseNodeManager` makes the direct cast throw
            // `InvalidCastException`.
            var variableNodeManager = (BaseNodeManager) this.nodeManager.Server.RootNodeManager.FindNodeManager(stateMachineNode.NamespaceIndex);
            if (variableNodeManager == null)
            {
                return;
            }
            variableNodeManager.CreateVariable(
                variableNodeManager.Server.DefaultRequestContext,
                new CreateVariableSettings
                {
                    ParentNodeId = stateMachineNode,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = this.nodeManager.CreateNextNodeId(stateMachineNode, "AvailableStates", NodeClass.Variable, variableNodeManager.DefaultNamespaceIndex),
                    BrowseName = "AvailableStates",
                    AccessLevel = AccessLevels.CurrentRead,
                    DataType = DataTypeIds.NodeId,
                    ValueRank = ValueRanks.OneDimension,
                    MinimumSamplingInterval = 0.0,
                    Historizing = false,
                    TypeDefinitionId = VariableTypeIds.BaseVariableType,
                });

            variableNodeManager.CreateVariable(
                variableNodeManager.Server.DefaultRequestContext,
                new CreateVariableSettings
                {
                    ParentNodeId = stateMachineNode,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = this.nodeManager.CreateNextNodeId(stateMachineNode, "AvailableTransitions", NodeClass.Variable, variableNodeManager.DefaultNamespaceIndex),
                    BrowseName = "AvailableTransitions",
                    AccessLevel = AccessLevels.CurrentRead,
                    DataType = DataTypeIds.NodeId,
                    ValueRank = ValueRanks.OneDimension,
                    MinimumSamplingInterval = 0.0,
                    Historizing = false,
                    TypeDefinitionId = VariableTypeIds.BaseVariableType,
                });

            variableNodeManager.CreateVariable(
                this.nodeManager.Server.DefaultRequestContext,
                new CreateVariableSettings
                {
                    ParentNodeId = stateMachineNode,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    RequestedNodeId = this.nodeManager.CreateNextNodeId(stateMachineNode, "LastTransition", NodeClass.Variable, variableNodeManager.DefaultNamespaceIndex),
                    BrowseName = "LastTransition",
                    AccessLevel = AccessLevels.CurrentRead,
                    DataType = DataTypeIds.LocalizedText,
                    ValueRank = ValueRanks.Scalar,
                    MinimumSamplingInterval = 0.0,
                    Historizing = false,
                    TypeDefinitionId = VariableTypeIds.FiniteTransitionVariableType,
                });
        }

        /// <summary>
        /// Runs on the worker task started by `CreateAsync`; `controller` supplies the identifier
        /// given to the model.
        /// </summary>
        private void CreateAndLinkTraceModel(Node controller)
        {
            var traceModelNode =
                this.nodeManager.Server.FindNode<ObjectNode>(
                    Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC_Trace.ToNodeId(
                        this.nodeManager.Server.NamespaceUris));

            // A missing Trace node ends the setup with a warning, leaving `traceModel` null.
            if (traceModelNode == null)
            {
                LandaliaLogger.Warning("Could not find nodeId of Trace state machine node.");
                return;
            }

            var profile = KrlVariables.KrlVariableSourceProfile.Instance;
            // Runs before the `$TRACE` check, so these variables stay in the address space even
            // when the binding lookup below fails.
            this.AddOptionalVariables(traceModelNode.NodeId);

            VariableBinding traceBinding = this.dataSourceRepository.GetBinding(
                profile.CreateAddress("@", "$TRACE", ""));
            if (traceBinding == null)
            {
                LandaliaLogger.Warning("Could not create the binding of $TRACE variable.");
                return;
            }

            // The name, mode and configuration writers are element bindings taken from the single
            // `$TRACE` binding. The drop folder accessor is a separate lookup of
            // `$TRACE_FOLDER[]`.
            this.traceModel = new TraceStateMachineModelImpl(
                this.nodeManager, this.fileSystem, this.environment, this.clock, this.userAccessManager, traceModelNode.NodeId, this.landaliaTypeNsIndex)
            {
                ControllerIdentifier = controller.NodeId,
                TraceDataAccessor = traceBinding,
                TraceNameWriter = traceBinding.GetElementBinding("Name[]"),
                TraceModeWriter = traceBinding.GetElementBinding("MODE"),
                ConfigurationWriter = traceBinding.GetElementBinding("CONFIG[]"),
                DropFolderAccessor =
                    this.dataSourceRepository.GetBinding(
                        profile.CreateAddress("@", "$TRACE_FOLDER[]", ""))
            };

            ((INodeManagementManager) this.nodeManager).AddReference(
                this.nodeManager.Server.DefaultRequestContext,
                traceModelNode.NodeId,
                ReferenceTypeIds.HasNotifier,
                true,
                ObjectIds.Server,
                true);

            // After a `HasNotifier` reference is added between the Trace node and the `Server`
            // object, the model is linked through the node manager that owns the Trace node's
            // namespace.
            var handle = ((BaseNodeManager) this.nodeManager.Server.RootNodeManager.FindNodeManager(traceModelNode.NodeId.NamespaceIndex)).LinkModelToNode(
                traceModelNode.NodeId,
                this.traceModel,
                null,
                null,
                500.0);

            // The handle is stored on the model only after linking, so it is unset while
            // `LinkModelToNode` runs.
            this.traceModel.ModelHandle = handle;
        }
    }
}
