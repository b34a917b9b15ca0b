/*
 * Finds the controller's KRCDiag state machine object in the server address space, adds three
 * optional variables to it, and links a KrcDiagStateMachineModelImpl to it so clients can start
 * the diagnosis tool. Startup must run before CreateAsync, because it stores the node manager and
 * resolves the namespace index that CreateAsync and the model use. CreateAsync returns at once
 * when there is no controller node. Otherwise it builds the model on a worker task, and any
 * exception there is logged rather than faulting the returned task.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Implementation;
using Landalia.OpcUaModel;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using NormeTra.UaServer;
using DataTypeIds = NormeTra.UaBase.DataTypeIds;
using VariableTypeIds = NormeTra.UaBase.VariableTypeIds;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;

namespace TorteRen.Framework.Components.KSS
{
  [UsedImplicitly]
  public sealed class KrcDiagProvider : StructureProviderBase
  {
    private readonly IEnvironment environment;
    [NotNull] private readonly ITelbeliaUserAccessManager userAccessManager;
    /// <summary>
    /// Index of the robotics type namespace, resolved in Startup. It qualifies the "KRCDiag" browse
    /// name and the model's state, transition and event type ids.
    /// </summary>
    private ushort landaliaTypeNsIndex;
    /// <summary>
    /// Set in Startup. CreateAsync dereferences it before creating any task, so calling CreateAsync
    /// first throws NullReferenceException.
    /// </summary>
    private IFrameworkNodeManager nodeManager;

    public KrcDiagProvider(IDataSourceRepository dataSourceRepository, [NotNull] IEnvironment environment, [NotNull] ITelbeliaUserAccessManager userAccessManager, [NotNull] IClock clock, TelbeliaComponentConfig configuration)
       : base(dataSourceRepository, clock, configuration)
    {
      this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
      this.userAccessManager = userAccessManager;
    }

    public override Task CreateAsync()
    {
      // Timing starts here and is reported in the finally block, so it covers both the node lookup
      // and the background work.
      var sw = Clock.StartNewStopwatch();
      TraceModule.ProgramFlow(DisplayName + " started.");
      var controllerNode = nodeManager.Server.FindNode<ObjectNode>(ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(nodeManager.Server.NamespaceUris));
      // With no controller node, nothing is created and nothing is logged beyond the start trace.
      if (controllerNode == null)
        return Task.CompletedTask;

      // Model creation runs on the thread pool; the catch turns any failure into an error trace,
      // so callers awaiting the task do not see it.
      return Task.Run(() =>
      {
        try
        {
          CreateAndLinkKrcDiagModel(controllerNode);
        }
        catch (Exception ex)
        {
          TraceModule.Error(ex, "Fatal error in " + DisplayName + "!");
        }
        finally
        {
          TraceModule.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].", GetType().Name + ".CreateAsync");
        }
      });
    }

    public override void Startup(IStructureProviderManager frameworkNodeManager)
    {
      // Only an IFrameworkNodeManager is accepted; any other implementation, like null, raises
      // ArgumentNullException.
      nodeManager = frameworkNodeManager as IFrameworkNodeManager ?? throw new ArgumentNullException(nameof(frameworkNodeManager));

      // IndexOf gives -1 when the URI is not registered, and the ushort cast turns that into
      // 65535.
      landaliaTypeNsIndex = (ushort)nodeManager.Server.NamespaceUris.IndexOf(@"http://landalia.com/UA/Robotics/");

      TraceModule.ProgramFlow("--> " + DisplayName);
    }

    private void AddOptionalVariables(NodeId stateMachineNode)
    {
      // The variables are created by the node manager that owns the state machine's namespace; if
      // none is found, nothing is added.
      var stateMachineBaseObject = (BaseNodeManager)nodeManager.Server.RootNodeManager.FindNodeManager(stateMachineNode.NamespaceIndex);
      if (stateMachineBaseObject == null)
        return;

      // AvailableStates and AvailableTransitions are one-dimensional NodeId arrays and
      // LastTransition is a scalar LocalizedText; all three are read-only for clients, and the
      // model fills the same-named properties.
      stateMachineBaseObject.CreateVariable(stateMachineBaseObject.Server.DefaultRequestContext, new CreateVariableSettings
      {
        ParentNodeId = stateMachineNode,
        ReferenceTypeId = ReferenceTypeIds.HasComponent,
        RequestedNodeId = nodeManager.CreateNextNodeId(stateMachineNode, new QualifiedName("AvailableStates"), NodeClass.Variable, stateMachineBaseObject.DefaultNamespaceIndex),
        BrowseName = new QualifiedName("AvailableStates"),
        AccessLevel = AccessLevel.CurrentRead,
        DataType = DataTypeIds.NodeId,
        ValueRank = ValueRanks.OneDimension,
        MinimumSamplingInterval = 0.0,
        Historizing = false,
        TypeDefinitionId = VariableTypeIds.BaseVariableType
      });
      stateMachineBaseObject.CreateVariable(stateMachineBaseObject.Server.DefaultRequestContext, new CreateVariableSettings
      {
        ParentNodeId = stateMachineNode,
        ReferenceTypeId = ReferenceTypeIds.HasComponent,
        RequestedNodeId = nodeManager.CreateNextNodeId(stateMachineNode, new QualifiedName("AvailableTransitions"), NodeClass.Variable, stateMachineBaseObject.DefaultNamespaceIndex),
        BrowseName = new QualifiedName("AvailableTransitions"),
        AccessLevel = AccessLevel.CurrentRead,
        DataType = DataTypeIds.NodeId,
        ValueRank = ValueRanks.OneDimension,
        MinimumSamplingInterval = 0.0,
        Historizing = false,
        TypeDefinitionId = VariableTypeIds.BaseVariableType
      });
      stateMachineBaseObject.CreateVariable(stateMachineBaseObject.Server.DefaultRequestContext, new CreateVariableSettings
      {
        ParentNodeId = stateMachineNode,
        ReferenceTypeId = ReferenceTypeIds.HasComponent,
        RequestedNodeId = nodeManager.CreateNextNodeId(stateMachineNode, new QualifiedName("LastTransition"), NodeClass.Variable, stateMachineBaseObject.DefaultNamespaceIndex),
        BrowseName = new QualifiedName("LastTransition"),
        AccessLevel = AccessLevel.CurrentRead,
        DataType = DataTypeIds.LocalizedText,
        ValueRank = ValueRanks.Scalar,
        MinimumSamplingInterval = 0.0,
        Historizing = false,
        TypeDefinitionId = VariableTypeIds.FiniteTransitionVariableType
      });
    }

    private void CreateAndLinkKrcDiagModel(ObjectNode controllerNode)
    {
      var krcDiagName = new QualifiedName("KRCDiag", landaliaTypeNsIndex);

      // Browses from the controller node to its child named KRCDiag.
      NodeId krcDiagNode = nodeManager.FindNodeIdByBrowsePath(controllerNode.NodeId, new[] {krcDiagName.Name}, 7u);

      // Without the node, no variables, model or notifier reference are created; only a warning is
      // logged.
      if (krcDiagNode == null)
      {
        TraceModule.Warning("Could not find nodeId of KrcDiag state machine node.");
        return;
      }

      // The optional variables are added before the model is linked to the node.
      AddOptionalVariables(krcDiagNode);

      var model = new KrcDiagStateMachineModelImpl(nodeManager, environment, userAccessManager, krcDiagNode, landaliaTypeNsIndex)
      {
        ControllerIdentifier = controllerNode.NodeId,
        KrcDiagPath = environment.GetFolderPath(KnownFolder.ProgramData, Environment.SpecialFolderOption.Create, "KRCDiag")
      };
      // Puts CurrentState at Init before linking; SetState fires no event.
      model.SetState(KrcDiagStateMachineModelImpl.KrcDiagState.Init);
      // Inverse HasNotifier from the KRCDiag node to the Server object, so the Server notifies for
      // this node and clients subscribed to Server events receive its transition events.
      nodeManager.AddReference(
        nodeManager.Server.DefaultRequestContext,
        krcDiagNode,
        ReferenceTypeIds.HasNotifier,
        true,
        NormeTra.UaBase.ObjectIds.Server,
        true);
      // The returned handle is stored on the model after linking.
      var modelHandle = ((BaseNodeManager)nodeManager.Server.RootNodeManager.FindNodeManager(krcDiagNode.NamespaceIndex)).LinkModelToNode(krcDiagNode, model, null, null, 500);
      model.ModelHandle = modelHandle;
    }
  }
}
