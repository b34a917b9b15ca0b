/*
 * Holds the state of one publish/subscribe component's Status object (Disabled, Paused,
 * Operational or Error), changes it through the Enable, Disable, SetError and ResetError methods,
 * and pushes each change down to child connection, writer group and data set writer status
 * objects. The tree is found by browsing the server's address space: the owning component via
 * inverse HasComponent references, and the children via forward hierarchical references and a
 * "Status" browse path. Every state change made by Enable or Disable also starts the shared save
 * timer. When an enable variable is configured, a repeating timer reads that Boolean node and
 * calls Enable or Disable to match it. Error states are raised and released through handles from
 * the error-state listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.Components.ErrorStateManager;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Timer = System.Timers.Timer;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    /// <summary>
    /// Each instance is stored as the UserData of a Status object node, which is how other
    /// instances find it when propagating state. OwnNodeId must be set before any method that
    /// browses, because every browse starts from it.
    /// </summary>
    public class LandaliaPubSubStatusModel : PubSubStatusModel, IPubSubStatusMethods, IDisposable
    {
        /// <summary>
        /// Text shown to clients for the last error; SetError overwrites it and ResetError replaces
        /// it with a fixed message.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/Instances/")]
        public string ErrorMessage { get; set; } = string.Empty;

        public static readonly string VarNameIsEnabledVarPath = "IsEnabledVarPath";
        /// <summary>
        /// Browse path of the enable variable, upper-cased and with any "KRL:" prefix removed; a
        /// leading '/' means the path is resolved from the root folder.
        /// </summary>
        private string strEnabledVarInput = string.Empty;
        private string connectionName = string.Empty;
        private string filename = string.Empty;

        private readonly IErrorStateListener errorStateListener;
        private readonly IPubSubSaveTimer saveTimer;

        /// <summary>
        /// True once a sync tick has read the enable variable successfully; after that, later read
        /// failures only log a warning and raise no error state.
        /// </summary>
        private bool isSyncRunning;
        private Timer? syncTimer;
        /// <summary>
        /// Cached result of resolving strEnabledVarInput; once found it is never looked up again.
        /// </summary>
        private NodeId? nodeIdEnabledVar;
        private ILandaliaMessageHandle? handleEnabledVarNotFound;
        private ILandaliaMessageHandle? handleReadEnabledFailed;

        private LandaliaAddressModel? addressUrlModel;
        /// <summary>
        /// Handle of the error state raised by SetError; while it is set, later SetError calls
        /// raise no second entry.
        /// </summary>
        private ILandaliaMessageHandle? stateHandle;

        /// <summary>
        /// The base model is a fresh PubSubStatusModel, and the dependencies are only stored here;
        /// no browsing or timer starts until InitializeEnableVar is called.
        /// </summary>
        public LandaliaPubSubStatusModel(IErrorStateListener errorStateListener, IPubSubSaveTimer saveTimer, IFrameworkNodeManager nodeManager) : base(new PubSubStatusModel())
        {
            NodeManager = nodeManager;
            this.errorStateListener = errorStateListener;
            this.saveTimer = saveTimer;
        }

        /// <summary>
        /// Returns BadInvalidState if already Disabled, so a repeated call neither propagates nor
        /// saves again. Otherwise children are notified, and each one that is Operational or in
        /// Error moves to Paused.
        /// </summary>
        public StatusCode Disable(RequestContext context, PubSubStatusModel model)
        {
            if (State == PubSubState.Disabled) return StatusCodes.BadInvalidState;
            State = PubSubState.Disabled;
            CallParentChangedOnChildren(GetParentNodeId());
            saveTimer.StartSaveTimer();
            return StatusCodes.Good;
        }

        /// <summary>
        /// Only a Disabled component can be enabled. The result depends on the parent: the root (a
        /// direct component of PublishSubscribe) goes to Operational. Any other component goes to
        /// Paused if its parent is Disabled or Paused, and to Operational otherwise. For example, a
        /// writer group under a Paused connection becomes Paused, and becomes Operational later
        /// only when the connection turns Operational and calls ParentStateChangedTo.
        /// </summary>
        public StatusCode Enable(RequestContext context, PubSubStatusModel model)
        {
            if (State != PubSubState.Disabled) return StatusCodes.BadInvalidState;

            // The save is requested before the state changes, so it happens in every branch below.
            saveTimer.StartSaveTimer();

            if (IsRoot())
            {
                State = PubSubState.Operational;
                CallParentChangedOnChildren(GetParentNodeId());
                return StatusCodes.Good;
            }

            // GetParentState falls back to Disabled when the parent status model cannot be found,
            // so such a component ends up Paused.
            var parentState = GetParentState();
            if (parentState == PubSubState.Disabled || parentState == PubSubState.Paused)
            {
                State = PubSubState.Paused;
                CallParentChangedOnChildren(GetParentNodeId());
            }
            else
            {
                State = PubSubState.Operational;
                CallParentChangedOnChildren(GetParentNodeId());
            }

            return StatusCodes.Good;
        }

        private IFrameworkNodeManager NodeManager { get; }
        public NodeId OwnNodeId { get; set; } = null!;

        /// <summary>
        /// Looks up the method declaration node and switches on its browse name; SetError and
        /// ResetError are handled here and every other method, including Enable and Disable, is
        /// passed to the base dispatcher.
        /// </summary>
        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            var device = NodeManager.Server.FindNode<MethodNode>(methodHandle.MethodDeclarationId);

            // SetError takes its description from the first input argument, cast to string.
            return device?.BrowseName.Name switch
            {
                "SetError" => SetError((string)(object)inputArguments[0].Value),
                "ResetError" => ResetError(),
                _ => base.DispatchMethod(context, methodHandle, inputArguments, inputArgumentResults, outputArguments)
            };
        }

        /// <summary>
        /// A written value is cast directly to PubSubState. Children are notified only when the
        /// state really changes, and the result is always true.
        /// </summary>
        public override bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            if (State != (PubSubState)value.Value)
            {
                State = (PubSubState)value.Value;
                CallParentChangedOnChildren(GetParentNodeId());
            }

            return true;
        }

        internal void SetAddressModel(LandaliaAddressModel model)
        {
            addressUrlModel = model;
        }

        /// <summary>
        /// Browses the forward hierarchical references of the given component, keeps the children
        /// whose type definition is a writer group, data set writer or connection type, and
        /// resolves each child's "Status" node to its status model. Each model found gets
        /// ParentStateChangedTo with this object's current State. Because that method calls back
        /// here when it changes state, a change cascades down the whole subtree. A null node id, as
        /// returned when no parent was found, does nothing.
        /// </summary>
        private void CallParentChangedOnChildren(NodeId? pubSubComponentNodeId)
        {
            if (pubSubComponentNodeId == null) return;

            var browseDescription = new BrowseDescription
            {
                NodeId = pubSubComponentNodeId,
                BrowseDirection = BrowseDirection.BrowseDirection_Forward,
                IncludeSubtypes = true,
                NodeClassMask = 1,
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                ResultMask = (uint)BrowseResultMask.All
            };

            var server = NodeManager.Server;
            var parentChildReferences = server.InternalClient.Browse
                (server.DefaultRequestContext, null, browseDescription);

            browseDescription.BrowseDirection = BrowseDirection.BrowseDirection_Forward;
            foreach (var childStatusObject in
                     from reference in parentChildReferences
                     select new
                     {
                         reference, typeDefId = reference.TypeDefinition.ToNodeId(server.NamespaceUris)
                     }
                     into arg
                     where arg.typeDefId.Equals(ObjectTypeIds.WriterGroupType)
                           || arg.typeDefId.Equals(ObjectTypeIds.DataSetWriterType)
                           || arg.typeDefId.Equals(ObjectTypeIds.PubSubConnectionType)
                     select server.TranslateBrowsePathToNodeId
                         (
                         arg.reference.NodeId.ToNodeId(server.NamespaceUris),
                         new QualifiedNameCollection{ new QualifiedName("Status") }
                         )
                     into statusNodeId
                     select server.FindNode<ObjectNode>(statusNodeId) into pubSubStatus
                     select pubSubStatus?.UserData as LandaliaPubSubStatusModel)
            {
                // Children whose Status node is missing or carries another kind of UserData become
                // null and are skipped.
                childStatusObject?.ParentStateChangedTo(State);
            }
        }

        /// <summary>
        /// The parent here is the component that owns this Status object, found through the first
        /// inverse HasComponent reference; it is the start point for finding children, not the
        /// parent component whose state is inherited.
        /// </summary>
        private NodeId? GetParentNodeId()
        {
                var browseDescription = new BrowseDescription
                {
                    NodeId = OwnNodeId,
                    BrowseDirection = BrowseDirection.BrowseDirection_Inverse,
                    IncludeSubtypes = false,
                    NodeClassMask = 1,
                    ReferenceTypeId = ReferenceTypeIds.HasComponent,
                    ResultMask = (uint)BrowseResultMask.All
                };

                var parent = NodeManager.Server.InternalClient.Browse
                    (NodeManager.Server.DefaultRequestContext, null, browseDescription);

                if (parent.Count == 0)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Browse reverse returned 0 references.");
                    return null;
                }
                return parent[0].NodeId.ToNodeId(NodeManager.Server.NamespaceUris);
        }

        /// <summary>
        /// Goes up two levels. The first inverse HasComponent browse yields the component that owns
        /// this Status node, and the second yields that component's parent. The parent's "Status"
        /// node then supplies the inherited state.
        /// </summary>
        private PubSubState GetParentState()
        {
            var browseDescription = new BrowseDescription
            {
                NodeId = OwnNodeId,
                BrowseDirection = BrowseDirection.BrowseDirection_Inverse,
                IncludeSubtypes = true,
                NodeClassMask = 1,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                ResultMask = (uint)BrowseResultMask.All
            };

            var parentChildReferences = NodeManager.Server.InternalClient.Browse
                (NodeManager.Server.DefaultRequestContext, null, browseDescription);

            // Get parent
            browseDescription.NodeId = parentChildReferences[0].NodeId.ToNodeId(NodeManager.Server.NamespaceUris);
            parentChildReferences = NodeManager.Server.InternalClient.Browse
                (NodeManager.Server.DefaultRequestContext, null, browseDescription);

            // Get status node for parent
            var parentStatusNodeId = NodeManager.Server.TranslateBrowsePathToNodeId
                (
                parentChildReferences[0].NodeId.ToNodeId(NodeManager.Server.NamespaceUris),
                new QualifiedNameCollection{ new QualifiedName("Status") }
                );

            var parentStatus = NodeManager.Server.FindNode<ObjectNode>(parentStatusNodeId);
            if (parentStatus?.UserData is LandaliaPubSubStatusModel statusModel)
            {
                return statusModel.State;
            }

            return PubSubState.Disabled;
        }

        /// <summary>
        /// Root means the component that owns this Status node is itself a direct component of the
        /// node browse-named "PublishSubscribe", such as a connection. That node has no status
        /// model to inherit from.
        /// </summary>
        private bool IsRoot()
        {
            var browseDescription = new BrowseDescription
            {
                NodeId = OwnNodeId,
                BrowseDirection = BrowseDirection.BrowseDirection_Inverse,
                IncludeSubtypes = true,
                NodeClassMask = 1,
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
                ResultMask = (uint) BrowseResultMask.All
            };

            var parentChildReferences = NodeManager.Server.InternalClient.Browse
                (NodeManager.Server.DefaultRequestContext, null, browseDescription)[0]
                .NodeId.ToNodeId(NodeManager.Server.NamespaceUris);

            var parent = NodeManager.Server.FindNode<ObjectNode>(parentChildReferences);
            return parent != null && parent.BrowseName.Name.Equals("PublishSubscribe");
        }

        /// <summary>
        /// Maps the parent's new state onto this child. Error and Operational drop to Paused when
        /// the parent is Disabled or Paused, and Paused rises to Operational only when the parent
        /// is Operational. A Disabled child never changes, and an Error child stays in Error under
        /// an Operational parent. Any unknown state throws.
        /// </summary>
        private void ParentStateChangedTo(PubSubState newParentState)
        {
            var childStateChanged = false;
            switch (State)
            {
                case PubSubState.Error:
                    if (newParentState == PubSubState.Disabled || newParentState == PubSubState.Paused)
                    {
                        State = PubSubState.Paused;
                        childStateChanged = true;
                    }
                    break;
                case PubSubState.Operational:
                    if (newParentState == PubSubState.Paused ||
                        newParentState == PubSubState.Disabled)
                    {
                        State = PubSubState.Paused;
                        childStateChanged = true;
                    }
                    break;
                case PubSubState.Paused:
                    if (newParentState == PubSubState.Operational)
                    {
                        State = PubSubState.Operational;
                        childStateChanged = true;
                    }
                    break;
                case PubSubState.Disabled:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Only a real change is passed on, which ends the recursion at children whose state
            // stays the same.
            if (childStateChanged)
                CallParentChangedOnChildren(GetParentNodeId());
        }

        /// <summary>
        /// Does nothing unless the state is Error or Paused; in either case the state becomes
        /// Operational, so this call also clears a Paused state.
        /// </summary>
        private StatusCode ResetError()
        {
            if (State != PubSubState.Error && State != PubSubState.Paused)
                return StatusCodes.Good;

            ErrorMessage = "No error detected.";
            State = PubSubState.Operational;

            if (stateHandle == null)
                return StatusCodes.Good;

            stateHandle.Release();
            stateHandle = null;

            return StatusCodes.Good;
        }

        /// <summary>
        /// Always sets the message and the Error state. An error-state entry is raised only when an
        /// address model is set and none is already held.
        /// </summary>
        private StatusCode SetError(string errorDescription)
        {
            ErrorMessage = errorDescription;
            State = PubSubState.Error;

            if (addressUrlModel == null || stateHandle != null)
                return StatusCodes.Good;

            try
            {
                // If the URL has user info, its password is replaced with "***" before the URL is
                // passed to the listener; a URL without user info is passed unchanged.
                var uri = new Uri(addressUrlModel.Url);
                var url = string.IsNullOrEmpty(uri.UserInfo)
                    ? addressUrlModel.Url
                    : new UriBuilder(uri) { Password = "***" }.ToString();
                stateHandle = errorStateListener.AddErrorState("DevCon_1", 1, connectionName, url);
            }
            catch (UriFormatException)
            {
                stateHandle = errorStateListener.AddErrorState("DevCon_1", 1, connectionName, addressUrlModel.Url);
            }

            return StatusCodes.Good;
        }

        /// <summary>
        /// The connection name is always stored, but without an enable variable nothing else
        /// happens and no sync timer runs.
        /// </summary>
        internal void InitializeEnableVar(string connectName, string? enableVarStr, string fileName)
        {
            connectionName = connectName;

            if (enableVarStr == null) return;

            enableVarStr = enableVarStr.ToUpper();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"inVar => {enableVarStr}");

            filename = fileName ?? string.Empty;
            // Example: "krl:/a/b" becomes "KRL:/A/B" and then "A/B", which resolves under the
            // process data node. "/a/b" without the prefix stays "/A/B" and resolves from the root
            // folder.
            strEnabledVarInput = enableVarStr.StartsWith("KRL:")
                ? enableVarStr.Substring(4).TrimStart('/')
                : enableVarStr;

            // Starting from Disabled means the first tick that reads true calls Enable, which is
            // the only path out of Disabled.
            State = PubSubState.Disabled;

            StartVarSyncTask();
        }

        /// <summary>
        /// A second call only logs, so InitializeEnableVar cannot create two timers.
        /// </summary>
        private void StartVarSyncTask()
        {
            if (syncTimer != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("already started");
                return;
            }

            isSyncRunning = false;
            syncTimer = new Timer(10000) { AutoReset = true };
            syncTimer.Elapsed += OnSyncTimerElapsedPubSubStatus;
            // The first sync runs at once on the calling thread, before the first 10-second
            // interval, so the state is set before this method returns.
            OnSyncTimerElapsedPubSubStatus(null, null);
            syncTimer.Start();

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{nameof(LandaliaPubSubStatusModel)}");
        }

        /// <summary>
        /// Stops and disposes the timer and releases the not-found and read-failed error states
        /// held for the enable variable.
        /// </summary>
        private void StopVarSyncTask()
        {
            if (syncTimer == null)
            {
                return;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{nameof(LandaliaPubSubStatusModel)}");
            syncTimer.Stop();
            syncTimer.Dispose();
            syncTimer = null;
            handleEnabledVarNotFound?.Release();
            handleReadEnabledFailed?.Release();
        }

        /// <summary>
        /// Each tick first makes sure the enable variable is resolved, then reads it and brings
        /// State into line with it. Error states are raised once per problem and released when the
        /// problem clears.
        /// </summary>
        private void OnSyncTimerElapsedPubSubStatus(object? sender, System.Timers.ElapsedEventArgs? e)
        {
            // find nodeId if required
            if (nodeIdEnabledVar == null)
            {
                var devicesProcessDataNode = Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_ProcessData.ToNodeId(NodeManager.Server.NamespaceUris);
                if (strEnabledVarInput.StartsWith("/"))
                {
                    // start search from root
                    devicesProcessDataNode = ObjectIds.RootFolder;
                }

                // Splits the path on '/' after removing leading slashes, so "/A/B" becomes the
                // segments "A" and "B".
                nodeIdEnabledVar = NodeManager.FindNodeIdByBrowsePath
                                   (devicesProcessDataNode,
                                    strEnabledVarInput.TrimStart('/').Split('/'),
                                    7u);

                if (nodeIdEnabledVar == null)
                {
                    // Raised only once; later failing ticks return without adding another error
                    // state.
                    if (handleEnabledVarNotFound == null)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"failed to get enabled node {strEnabledVarInput}");
                        handleEnabledVarNotFound = errorStateListener.AddErrorState("DevCon_3", 3, strEnabledVarInput, filename);
                    }
                    isSyncRunning = false;
                    return; // cannot open browse the enabled node
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"{nameof(LandaliaPubSubStatusModel)} enabled variable found ({strEnabledVarInput})");
            }
            else
            {
                // Runs on ticks after the node was resolved, so the not-found error state is
                // released one tick after the variable appears.
                if (handleEnabledVarNotFound != null)
                {
                    handleEnabledVarNotFound.Release();
                    handleEnabledVarNotFound = null;
                }
            }

            if (!ReadIsVarIsEnabled(NodeManager, nodeIdEnabledVar, out var varIsEnabled))
            {
                // A read failure after a successful read is only logged, so a read that worked
                // before never raises an error state.
                if (isSyncRunning)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"could not read Enabled variable (but worked before - might be CROSS connection loss => ignore)");
                    return;
                }

                if (handleReadEnabledFailed != null)
                    return;

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"{nameof(LandaliaPubSubStatusModel)} read enabled var failed ({strEnabledVarInput})=> set error");
                handleReadEnabledFailed = errorStateListener.AddErrorState("DevCon_5", 5, strEnabledVarInput, connectionName);
                return;
            }

            // A successful read clears an earlier read-failed error state.
            if (handleReadEnabledFailed != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"{nameof(LandaliaPubSubStatusModel)} read enabled var ok again ({strEnabledVarInput})=> remove error");
                handleReadEnabledFailed.Release();
                handleReadEnabledFailed = null;
            }

            // init state
            if (varIsEnabled && State == PubSubState.Disabled)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"Enable() => will call StartSaveTimer");
                Enable(null, null);
            }
            else if (!varIsEnabled && State != PubSubState.Disabled)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"Disable() => will call StartSaveTimer");
                Disable(null, null);
            }

            if (!isSyncRunning)
            {
                isSyncRunning = true;
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"{nameof(LandaliaPubSubStatusModel)} variable synchronization ok for {strEnabledVarInput}");
            }
        }

        /// <summary>
        /// Returns false, with isEnabled false, when the node is null, the read returns nothing, or
        /// the value is not a Boolean; only a Boolean value gives true.
        /// </summary>
        private static bool ReadIsVarIsEnabled(IFrameworkNodeManager nodeManager, NodeId enabledNode, out bool isEnabled)
        {
            isEnabled = false;
            if (enabledNode == null)
            {
                return false;
            }
            var dataValue = ProcessDataAccess.ReadDataValue(nodeManager, enabledNode);
            if (dataValue == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"ReadDataValue {{0}} failed");
                return false;
            }

            if (dataValue.WrappedValue.TypeInfo.BuiltInType != BuiltInType.Boolean)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"dataValue {{0}} is not a boolean (={{1}})",enabledNode,dataValue.WrappedValue.TypeInfo.BuiltInType);
                return false;
            }

            isEnabled = (bool)dataValue.Value;
            return true;
        }

        /// <summary>
        /// Stops the enable-variable sync, if it is running, and releases any error state raised by
        /// SetError; calling it again does nothing more.
        /// </summary>
        public void Dispose()
        {
            if (syncTimer != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{nameof(LandaliaPubSubStatusModel)} StopVarSyncTask");
                StopVarSyncTask();
            }

            if (stateHandle != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{nameof(LandaliaPubSubStatusModel)} ReleaseState");
                stateHandle.Release();
                stateHandle = null;
            }
        }
    }
}
