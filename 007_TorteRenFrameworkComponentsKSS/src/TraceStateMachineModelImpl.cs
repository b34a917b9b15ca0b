/*
 * Mirrors a trace recording on the controller as a server-side state machine node. Start, Stop and
 * Trigger calls arrive through DispatchMethod and write a mode value to the controller through
 * variable bindings. Each call then pauses 500 ms, re-reads the controller's trace record and maps
 * its STATE field onto the local TraceState. Every state change goes through TransitionTo, which
 * fills the shared Event and LastTransition, updates CurrentState via SetState and reports the
 * event. A 500 ms timer polls the controller while a run is pending; once in Writing it drives a
 * counted sub-sequence that zips the trace files in the drop folder and looks up the archive's
 * node to reach Result, with State, the writing flags and ResultId shared between the method calls
 * and the timer callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using Antlr4.Runtime;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using NormeTra.UaServer;
using StatusCode = NormeTra.UaBase.StatusCode;

namespace TorteRen.Framework.Components.KSS
{
    /// <summary>
    /// Acts as its own method handler in DispatchMethod unless TraceStateMachineMethods supplies
    /// another implementation.
    /// </summary>
    public class TraceStateMachineModelImpl : TraceStateMachineModel, ITraceStateMachineMethods
    {
        #region private data

        /// <summary>
        /// Appended to the trace Name to form the archive name, both for the file ZipTrace writes
        /// and, lowercased, for the node GetResultValue looks up; e.g. Name "Run1" gives
        /// "Run1_Result.zip".
        /// </summary>
        private const string ZipSuffix = "_Result.zip";
        private readonly IClock clock;
        private readonly IEnvironment environment;
        private readonly IFileSystem fileSystem;
        private readonly ushort landaliaTypeNsIndex;
        /// <summary>
        /// Polling timer with a 500 ms interval that repeats and starts disabled; it is switched on
        /// by a successful Start, or by Stop when the controller has moved to Writing. OnTimer
        /// stops and restarts it itself while Writing.
        /// </summary>
        private readonly Timer timer = new Timer(500) {Enabled = false, AutoReset = true};
        private readonly ITelbeliaUserAccessManager userAccessManager;
        /// <summary>
        /// Writing sub-state flag that marks the trace files as ready to zip. It is set when the
        /// controller reports the end while still Writing locally, or after five timer ticks, and
        /// cleared whenever Writing is entered or left.
        /// </summary>
        private bool filesAreDropped;
        /// <summary>
        /// Set by ZipTrace only after the archive was copied into the drop folder; from then on
        /// OnTimer looks up ResultId instead of zipping again.
        /// </summary>
        private bool filesAreZipped;
        /// <summary>
        /// Counts timer ticks spent in Writing: tick 5 forces zipping, and tick 25 without a result
        /// node ends in Error.
        /// </summary>
        private int writingStateCount;

        #endregion

        /// <summary>
        /// Throws ArgumentNullException for a null node manager, file system, environment, clock or
        /// node id. userAccessManager is stored without a check; FireEvent uses it only when the
        /// node's permissions are a TelbeliaNodeAccessInfo.
        /// </summary>
        public TraceStateMachineModelImpl([NotNull] IFrameworkNodeManager nodeManager,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IEnvironment environment,
            [NotNull] IClock clock,
            ITelbeliaUserAccessManager userAccessManager,
            [NotNull] NodeId nodeId,
            ushort landaliaTypeNsIndex)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.userAccessManager = userAccessManager;
            this.landaliaTypeNsIndex = landaliaTypeNsIndex;
            NodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
            NodeId = nodeId ?? throw new ArgumentNullException(nameof(nodeId));
            // One event object is reused for every transition: TransitionTo and SetState overwrite
            // its fields before each report, and SourceNode stays this node.
            Event = new TraceResultTransitionEventModel
            {
                Severity = 500,
                EventType = new NodeId(1002, landaliaTypeNsIndex),
                SourceNode = nodeId
            };
            // Holds a null id, empty text and number 0 until the first TransitionTo fills it.
            LastTransition = new FiniteTransitionVariableModel
            {
                Id = NodeId.Null,
                Value = new LocalizedText(""),
                Number = 0
            };
            ResultId = NodeId.Null;
            // Same ids IdFromState returns, listed in the order Init, Result, Error, Wait,
            // Triggered, Writing.
            AvailableStates = new NodeId[]
            {
                new NodeId(15859, landaliaTypeNsIndex),
                new NodeId(15821, landaliaTypeNsIndex),
                new NodeId(15862, landaliaTypeNsIndex),
                new NodeId(15724, landaliaTypeNsIndex),
                new NodeId(15722, landaliaTypeNsIndex),
                new NodeId(15726, landaliaTypeNsIndex)
            };
            // Same ids IdFromTransition returns, in TraceTransition order from InitToWait to
            // TriggeredToInit; Unknown has no entry of its own because it reuses the WaitToError
            // id.
            AvailableTransitions = new NodeId[]
            {
                new NodeId(15882, landaliaTypeNsIndex),
                new NodeId(15884, landaliaTypeNsIndex),
                new NodeId(15730, landaliaTypeNsIndex),
                new NodeId(15732, landaliaTypeNsIndex),
                new NodeId(15734, landaliaTypeNsIndex),
                new NodeId(15886, landaliaTypeNsIndex),
                new NodeId(15692, landaliaTypeNsIndex),
                new NodeId(15696, landaliaTypeNsIndex),
                new NodeId(15698, landaliaTypeNsIndex),
                new NodeId(15720, landaliaTypeNsIndex),
                new NodeId(15728, landaliaTypeNsIndex)
            };
            // Subscribed once here; Shutdown removes the handler again.
            timer.Elapsed += OnTimer;
            // Calls SetState directly rather than TransitionTo, so no event is reported and
            // LastTransition stays empty for the initial Init state.
            SetState(TraceState.Init);
        }

        /// <summary>
        /// All these bindings are used without null checks. They must be assigned before any method
        /// call, timer tick or property read reaches them; this one receives the configuration file
        /// name in Start.
        /// </summary>
        public VariableBinding ConfigurationWriter { get; set; }

        public NodeId ControllerIdentifier { get; set; }

        /// <summary>
        /// Read by UpdateDropFolder on each Start and each DropFolderName read, and written by
        /// Start when a drop folder name is given.
        /// </summary>
        public VariableBinding DropFolderAccessor { get; set; }

        /// <summary>
        /// Source of the controller trace record parsed by ReadTrace. It is read on every sync, on
        /// each timer tick outside Writing and on most property reads.
        /// </summary>
        public VariableBinding TraceDataAccessor { internal get; set; }

        /// <summary>
        /// Receives the KrcTraceMode values as int: 1 for start, 2 for stop, 3 for trigger.
        /// </summary>
        public VariableBinding TraceModeWriter { get; set; }

        /// <summary>
        /// Receives the trace name in Start.
        /// </summary>
        public VariableBinding TraceNameWriter { get; set; }

        private TraceResultTransitionEventModel Event { get; }

        private NodeId NodeId { get; }
        private IFrameworkNodeManager NodeManager { get; }

        /// <summary>
        /// Local mirror of the controller trace state, changed only through SetState.
        /// </summary>
        private TraceState State { get; set; }

        /// <summary>
        /// Begins a new run, allowed only when the synced state is Init, Error or Result. It writes
        /// configuration, optional drop folder, name and T_START in that order. After the pause the
        /// controller must report mode T_START with state wait, triggered or writing, and only then
        /// does polling start.
        /// </summary>
        public StatusCode Start(RequestContext context, TraceStateMachineModel model, string name,
            string configurationFileName, string dropFolderName)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                $"TraceStateMachine: begin Start( {name}, {configurationFileName}, {dropFolderName} ). Current Sate: {State}");
            // Refreshes DropFolderName before the state check, so the value follows the controller
            // even when Start is rejected.
            UpdateDropFolder();
            // Syncs State with the controller first; a failed read has already moved the model to
            // Error, and its status is returned as is.
            var result = UpdateCurrentState();
            if (result.IsBad())
            {
                return result;
            }

            switch (State)
            {
                // Wait, Triggered and Writing are not listed, so a Start during a running trace
                // falls through to BadInvalidState below.
                case TraceState.Init:
                case TraceState.Error:
                case TraceState.Result:

                    // The configuration file must exist directly in the folder the environment
                    // returns for PROD_TRACE, not in the drop folder subfolder. A missing name and
                    // a missing file both move the model to Error.
                    if (string.IsNullOrEmpty(configurationFileName))
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("The configurationFileName is null or empty.");
                        TransitionTo(TraceState.Error);
                        return StatusCodes.BadConfigurationError;
                    }

                    var combine =
                        fileSystem.Path.Combine(environment.GetFolderPath(KnownFolder.PROD_TRACE),
                            configurationFileName);
                    if (!fileSystem.File.Exists(combine))
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("The trace configuration file " + configurationFileName +
                                                    " does not exist.");
                        TransitionTo(TraceState.Error);
                        return StatusCodes.BadConfigurationError;
                    }

                    // .Result blocks this call until the write completes. A bad status is only
                    // logged: the run continues, and Configuration is still set to the requested
                    // name.
                    var configResult = ConfigurationWriter.WriteAsync(
                        new DataValue(configurationFileName, clock.UtcNow), NumericRange.Empty).Result;
                    if (configResult.IsBad())
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            $"{configResult} Cannot write {configurationFileName} to {ConfigurationWriter}!");
                    }

                    Configuration = configurationFileName;

                    // An empty drop folder name leaves the controller's drop folder unchanged. A
                    // non-empty one is written only when the binding can be read, and
                    // DropFolderName is updated even if that write fails.
                    if (!string.IsNullOrEmpty(dropFolderName))
                    {
                        var folderReadResult = DropFolderAccessor.ReadValue(TimeSpan.MinValue);
                        if (!folderReadResult.StatusCode.IsBad())
                        {
                            configResult = DropFolderAccessor.WriteAsync(
                                new DataValue(new Variant(dropFolderName), clock.UtcNow), NumericRange.Empty).Result;
                            if (configResult.IsBad())
                            {
                                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                                    $"{configResult} Cannot write {dropFolderName} to {DropFolderAccessor}!");
                            }

                            DropFolderName = dropFolderName;
                        }
                    }

                    // The name is checked only after configuration and drop folder were written,
                    // so an empty name returns BadInvalidArgument with those writes already
                    // applied and no state change.
                    if (!string.IsNullOrEmpty(name))
                    {
                        var nameResult = TraceNameWriter.WriteAsync(new DataValue(name, clock.UtcNow), NumericRange.Empty).Result;
                        if (nameResult.IsBad())
                        {
                            return nameResult;
                        }

                        Name = name;
                    }
                    else
                    {
                        return new StatusCode(StatusCodes.BadInvalidArgument, "Argument Name is null or empty.");
                    }

                    // Sends the start command; a failed write moves to Error through
                    // TransitionToError, which picks the transition from the current state.
                    var writeResult = TraceModeWriter.WriteAsync(new DataValue(
                        (int) TraceValue.KrcTraceMode.T_START, clock.UtcNow), NumericRange.Empty).Result;
                    if (writeResult.IsBad())
                    {
                        TransitionToError(this,
                            $"Cannot write Trace.Mode {TraceValue.KrcTraceMode.T_START} for: {Name}");
                        return writeResult;
                    }

                    // Wait for the reaction of the controller    
                    System.Threading.Thread.Sleep(500);
                    // Re-reads the controller after the pause; this can already move State through
                    // TransitionTo to Wait, Triggered or Writing.
                    var res2 = UpdateCurrentState();
                    if (res2.IsGood())
                    {
                        // CurrentMode holds "#" plus the enum name, so this compares against
                        // "#T_START". A mode value with no enum name, such as 5, would read "#5"
                        // and fail the check.
                        if (CurrentMode == "#" + TraceValue.KrcTraceMode.T_START)
                        {
                            if (State == TraceState.Wait || State == TraceState.Triggered ||
                                State == TraceState.Writing)
                            {
                                // From here the timer polls the controller until it reaches
                                // Writing, then drives the zip and the result lookup in OnTimer.
                                timer.Start();
                                return StatusCodes.Good;
                            }
                        }
                    }

                    // Reached when the re-read failed, the mode is not T_START, or the state is
                    // still Init, Error or Result. A read failure status is returned; otherwise
                    // BadInvalidState.
                    TransitionToError(this, "Cannot Start Trace " + Name + "! Current Mode: " + CurrentMode);
                    return res2.IsBad() ? res2 : (StatusCode) StatusCodes.BadInvalidState;
            }

            return StatusCodes.BadInvalidState;
        }

        /// <summary>
        /// Stops a running trace and is accepted only in Wait or Triggered after syncing. The timer
        /// is halted first, so no tick syncs while the command is pending. After T_STOP and the
        /// pause, the timer restarts only if the controller has moved to Writing, which lets
        /// OnTimer finish the run with a zip and a result.
        /// </summary>
        public StatusCode Stop(RequestContext context, TraceStateMachineModel model)
        {
            var result = UpdateCurrentState();
            if (result.IsBad())
            {
                return result;
            }

            switch (State)
            {
                case TraceState.Wait:
                case TraceState.Triggered:
                    timer.Stop();

                    result = TraceModeWriter.WriteAsync(new DataValue((int) TraceValue.KrcTraceMode.T_STOP, clock.Now), NumericRange.Empty)
                        .Result;
                    if (result.IsBad())
                    {
                        TransitionToError(this,
                            $"Cannot write Trace.Mode {TraceValue.KrcTraceMode.T_STOP} for: {Name}");
                        return result;
                    }

                    // Wait for the reaction of the controller
                    System.Threading.Thread.Sleep(500);
                    // A good re-read with mode T_STOP returns that good status whatever the new
                    // state is; every other outcome ends in Error.
                    var res = UpdateCurrentState();
                    if (res.IsGood())
                    {
                        if (CurrentMode == "#" + TraceValue.KrcTraceMode.T_STOP)
                        {
                            // Only Writing restarts the timer; in any other state polling stays
                            // off after Stop.
                            switch (State)
                            {
                                case TraceState.Writing:
                                    timer.Start();
                                    break;
                                case TraceState.Init:
                                    break;
                                case TraceState.Wait:
                                    break;
                                case TraceState.Triggered:
                                    break;
                                case TraceState.Error:
                                    break;
                                case TraceState.Result:
                                    break;
                            }

                            return res;
                        }
                    }

                    TransitionToError(this, "Cannot Stop Trace " + Name + "! Current Mode: " + CurrentMode);
                    return res.IsBad() ? res : (StatusCode) StatusCodes.BadInvalidState;
            }

            return StatusCodes.BadInvalidState;
        }

        /// <summary>
        /// Sends T_TRIGGER and is valid only when the synced state is Wait. Success requires the
        /// controller to report mode T_TRIGGER after the pause; the state itself need not have
        /// changed, and a later change is picked up by the next sync.
        /// </summary>
        public StatusCode Trigger(RequestContext context, TraceStateMachineModel model)
        {
            var result = UpdateCurrentState();
            if (result.IsBad())
            {
                return result;
            }

            if (State != TraceState.Wait)
            {
                return StatusCodes.BadInvalidState;
            }

            result = TraceModeWriter.WriteAsync(
                new DataValue((int) TraceValue.KrcTraceMode.T_TRIGGER, clock.Now), NumericRange.Empty).Result;
            // Any status that is not good, including uncertain ones, counts as failure here,
            // whereas the reads above only reject bad ones.
            if (!result.IsGood())
            {
                TransitionToError(this,
                    $"Cannot write Trace.Mode {TraceValue.KrcTraceMode.T_TRIGGER} for: {Name}");
                return result;
            }

            // Wait for the reaction of the controller
            System.Threading.Thread.Sleep(500);
            result = UpdateCurrentState();
            if (result.IsGood())
            {
                if (CurrentMode == "#" + TraceValue.KrcTraceMode.T_TRIGGER)
                {
                    return result;
                }
            }

            TransitionToError(this, "Cannot Trigger Trace " + Name + "! Current Mode: " + CurrentMode);

            return result.IsBad() ? result : (StatusCode) StatusCodes.BadInvalidState;
        }

        /// <summary>
        /// Routes method calls by the method node's browse name to Start, Stop or Trigger on
        /// TraceStateMachineMethods if set, otherwise on this instance. A method node that can't be
        /// found gives BadNotImplemented; an unknown name gives BadMethodInvalid.
        /// </summary>
        public override StatusCode DispatchMethod(RequestContext context, MethodHandle methodHandle,
            IList<Variant> inputArguments,
            List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
        {
            var impl = TraceStateMachineMethods ?? this;
            var method = ((IStructureProviderManager) NodeManager).Server.FindNode<MethodNode>((ExpandedNodeId) methodHandle.MethodId);
            StatusCode res;
            if (method == null)
            {
                return StatusCodes.BadNotImplemented;
            }

            switch (method.BrowseName.Name)
            {
                case "Start":
                    // Inputs are name, configuration file name and drop folder name, in that
                    // order. A non-string value becomes null through the as cast and is then
                    // handled by Start's empty-string checks.
                    res = impl.Start(context, this,
                        inputArguments[0].Value as string,
                        inputArguments[1].Value as string,
                        inputArguments[2].Value as string);
                    break;
                case "Stop":
                    res = impl.Stop(context, this);
                    break;
                case "Trigger":
                    res = impl.Trigger(context, this);
                    break;
                default:
                    res = StatusCodes.BadMethodInvalid;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Refreshes the model before the base class reads the mapped property, and chooses the
        /// refresh by the first browse path element.
        /// </summary>
        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            switch (mapping.BrowsePath[0].Name)
            {
                // Only the drop folder is re-read here; the trace record is not.
                case "DropFolderName":
                {
                    UpdateDropFolder();
                    break;
                }
                // While Writing or Init, readers get UncertainInitialValue instead of the stored
                // id; in Writing, ResultId stays Null until OnTimer finds the archive node.
                case "ResultId":
                    if (State == TraceState.Writing || State == TraceState.Init)
                    {
                        return new DataValue(StatusCodes.UncertainInitialValue);
                    }

                    break;
                // Every other property refreshes Name, Configuration and CurrentMode from the
                // controller but leaves State unchanged. A failed read returns its status without
                // moving to Error, unlike UpdateCurrentState.
                default:
                {
                    var status = ReadTrace(out var trace);
                    if (status.IsBad())
                    {
                        return new DataValue(status);
                    }

                    Name = trace.Name;
                    Configuration = trace.Configuration;
                    CurrentMode = "#" + trace.Mode;
                    break;
                }
            }

            return base.GetValue(context, mapping);
        }

        /// <summary>
        /// Detaches OnTimer and stops polling; nothing in this class restarts the timer afterwards.
        /// </summary>
        public void Shutdown()
        {
            timer.Elapsed -= OnTimer;
            timer.Stop();
        }

        /// <summary>
        /// Maps the controller STATE to the local state: T_WAIT to Wait, TRIGGERED to Triggered,
        /// T_WRITING to Writing and T_END to Result. Any other value, such as 0, becomes Error and
        /// is logged with the full record.
        /// </summary>
        private static TraceState ConvertKrlValueToState(TraceValue value)
        {
            var traceState = value.State switch
            {
                TraceValue.KrcTraceState.T_WAIT => TraceState.Wait,
                TraceValue.KrcTraceState.TRIGGERED => TraceState.Triggered,
                TraceValue.KrcTraceState.T_WRITING => TraceState.Writing,
                TraceValue.KrcTraceState.T_END => TraceState.Result,
                _ => TraceState.Error
            };
            if (traceState == TraceState.Error)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Unknown Krl state value: '{value.State}' in {value}");
            }

            return traceState;
        }

        /// <summary>
        /// Reports the shared Event for this node, stamped with the transition time or, when that
        /// is null, the current UTC time. TransitionTo calls it after SetState, so FromState and
        /// ToState already describe the change.
        /// </summary>
        private void FireEvent(TraceStateMachineModelImpl impl)
        {
            impl.Event.Time = impl.Event.Transition.TransitionTime ?? DateTime.UtcNow;
            var event2 =
                impl.Event.CreateEvent(((IStructureProviderManager) impl.NodeManager).Server.FilterManager, true);

            // When the node carries TelbeliaNodeAccessInfo permissions, they are refreshed through
            // the user access manager before the event is reported.
            var inMemoryNode = NodeManager.FindInMemoryNode(impl.NodeId);
            if (inMemoryNode != null && inMemoryNode.Permissions is TelbeliaNodeAccessInfo)
            {
                userAccessManager.UpdatePermissions(inMemoryNode, false);
            }

            ((IStructureProviderManager) NodeManager).Server.ReportEvent(impl.NodeId, event2);
        }

        /// <summary>
        /// Finds the node of the zipped result under the controller's FileSystem/Trace/Traces tree,
        /// with lowercased names. E.g. Name "Run1" and drop folder "Line" give
        /// FileSystem/Trace/Traces/line/run1_result.zip; without a drop folder the "line" level is
        /// left out.
        /// </summary>
        private NodeId GetResultValue()
        {
            var lowerCaseZipName = (Name + ZipSuffix).ToLower();
            var path = string.IsNullOrEmpty(DropFolderName)
                ? new[] {"FileSystem", "Trace", "Traces", lowerCaseZipName}
                : new[] {"FileSystem", "Trace", "Traces", DropFolderName.ToLower(), lowerCaseZipName};
            var nodeResult = NodeManager.FindNodeIdByBrowsePath(ControllerIdentifier, path);
            if (nodeResult != null)
            {
                return nodeResult;
            }

            // Builds "/FileSystem/Trace/Traces/..." only for the warning. Returning NodeId.Null
            // makes OnTimer retry on its next tick until the count reaches 25.
            var name = path.Aggregate(new StringBuilder(),
                (builder, s) => builder.AppendFormat("/{0}", s)).ToString();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Cannot find result {ControllerIdentifier}{name}");
            return NodeId.Null;
        }

        /// <summary>
        /// State-to-id mapping used for CurrentState.Id and for the event's from and to state ids;
        /// it has to match AvailableStates.
        /// </summary>
        private NodeId IdFromState(TraceState state)
        {
            return state switch
            {
                TraceState.Init => new NodeId(15859, landaliaTypeNsIndex),
                TraceState.Wait => new NodeId(15724, landaliaTypeNsIndex),
                TraceState.Triggered => new NodeId(15722, landaliaTypeNsIndex),
                TraceState.Writing => new NodeId(15726, landaliaTypeNsIndex),
                TraceState.Result => new NodeId(15821, landaliaTypeNsIndex),
                TraceState.Error => new NodeId(15862, landaliaTypeNsIndex),
                _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
            };
        }

        /// <summary>
        /// Transition-to-id mapping. Unknown, used by TransitionToError outside Wait and Writing,
        /// shares the WaitToError id but keeps its own number 999.
        /// </summary>
        private NodeId IdFromTransition(TraceTransition state)
        {
            return state switch
            {
                TraceTransition.InitToWait => new NodeId(15882, landaliaTypeNsIndex),
                TraceTransition.ResultToWait => new NodeId(15884, landaliaTypeNsIndex),
                TraceTransition.TriggeredToWriting => new NodeId(15730, landaliaTypeNsIndex),
                TraceTransition.WaitToTriggered => new NodeId(15732, landaliaTypeNsIndex),
                TraceTransition.WaitToWriting => new NodeId(15734, landaliaTypeNsIndex),
                TraceTransition.WritingToResult => new NodeId(15886, landaliaTypeNsIndex),
                TraceTransition.WritingToError => new NodeId(15692, landaliaTypeNsIndex),
                TraceTransition.ErrorToWait => new NodeId(15696, landaliaTypeNsIndex),
                TraceTransition.WaitToInit => new NodeId(15698, landaliaTypeNsIndex),
                TraceTransition.WaitToError => new NodeId(15720, landaliaTypeNsIndex),
                TraceTransition.TriggeredToInit => new NodeId(15728, landaliaTypeNsIndex),
                TraceTransition.Unknown => new NodeId(15720, landaliaTypeNsIndex),
                _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
            };
        }

        /// <summary>
        /// Timer tick. Outside Writing it syncs with the controller, which may move the model into
        /// Writing or elsewhere; a failed read stops polling after an error transition. In Writing
        /// it skips the controller read and counts ticks to drive zipping and the result lookup.
        /// </summary>
        private void OnTimer(object sender, ElapsedEventArgs ea)
        {
            if (State != TraceState.Writing)
            {
                var result = UpdateCurrentState();
                if (result.IsBad())
                {
                    timer.Stop();
                    TransitionToError(this, "Cannot Synchronize State for Trace " + Name + "! Current Mode: " + CurrentMode);
                    return;
                }
            }

            // Wait, Triggered and Result have no case here, so the timer keeps polling in those
            // states; Error stops it.
            switch (State)
            {
                case TraceState.Writing:
                    writingStateCount++;
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                        $"Writing SubState Machine-> count:{writingStateCount}  dropped: {filesAreDropped} zipped: {filesAreZipped} resultId: {ResultId}");

                    // Ticks 1 to 4 only wait, which gives the controller about two seconds at 500
                    // ms to write its files.
                    if (writingStateCount < 5)
                    {
                        break;
                    }

                    // At tick 5 the files are taken as written even without an end report from the
                    // controller; later ticks keep whatever flag is already set.
                    if (writingStateCount == 5 && !filesAreDropped)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                            $"Set filesAreDropped after {writingStateCount} wait cycles!");
                        filesAreDropped = true;
                    }

                    // Stopped while working, so no further ticks are raised during zipping or the
                    // lookup; it is restarted below only to retry.
                    timer.Stop();
                    // Zip and lookup never happen on the same tick: e.g. tick 5 zips, tick 6 looks
                    // up ResultId, and tick 7 onward retries the lookup.
                    if (filesAreDropped && !filesAreZipped)
                    {
                        ZipTrace();
                    }
                    else if (filesAreZipped && ResultId == NodeId.Null)
                    {
                        ResultId = GetResultValue();
                    }

                    // Finding the node ends Writing. The transition stores ResultId on the model
                    // and the event and, because it leaves Writing, clears the counters; the timer
                    // stays stopped.
                    if (ResultId != NodeId.Null)
                    {
                        TransitionTo(this, TraceTransition.WritingToResult, TraceState.Result, ResultId);
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                            $"Writing SubState Machine-> finished resultId: {ResultId}");
                        break;
                    }

                    // Ticks 6 to 24 retry; tick 25 without a result node, about 12.5 s after
                    // entering Writing, ends in Error.
                    if (writingStateCount < 25)
                    {
                        timer.Start();
                        break;
                    }

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Trace State Machine cannot produce a result!");
                    TransitionToError(this, "Cannot produce a trace result! for: " + Name);
                    break;
                // An Error reached by the sync above, or set by ZipTrace, ends polling.
                case TraceState.Error:
                    timer.Stop();
                    break;
            }
        }

        /// <summary>
        /// Reads the controller trace record and copies its NAME, CONFIG, MODE and STATE fields
        /// into a TraceValue; value stays null when the read status is bad.
        /// </summary>
        private StatusCode ReadTrace(out TraceValue value)
        {
            value = null;
            var traceResult = TraceDataAccessor.ReadValue(TimeSpan.MinValue);
            if (traceResult.StatusCode.IsBad())
            {
                return traceResult.StatusCode;
            }

            // The wrapped value is taken as an extension object whose body is a ComplexObject.
            // MODE and STATE are read as unsigned numbers and cast to the enums without range
            // checks; ConvertKrlValueToState turns unknown states into Error.
            var v = ((ComplexObject) traceResult.WrappedValue.ToExtensionObject().Body);
            value = new TraceValue
            {
                Name = v["NAME"].ToString(),
                Configuration = v["CONFIG"].ToString(),
                Mode = (TraceValue.KrcTraceMode) v["MODE"].ToUInt32(),
                State = (TraceValue.KrcTraceState) v["STATE"].ToUInt32()
            };
            return StatusCodes.Good;
        }

        /// <summary>
        /// Moves CurrentState to the given state and records the old and new state in the shared
        /// Event. The old values have to be copied before CurrentState is overwritten.
        /// </summary>
        private TraceState SetState(TraceState state)
        {
            Event.FromState.Value = CurrentState.Value;
            Event.FromState.Id = CurrentState.Id;
            CurrentState.Value = (LocalizedText) state.ToString();
            // The number is the enum value, e.g. Writing gives 300 and Error gives 990.
            CurrentState.Number = (uint) state;
            CurrentState.Id = IdFromState(state);
            // The event source name is the new state's name, e.g. "Writing".
            Event.SourceName = state.ToString();
            Event.ToState.Value = CurrentState.Value;
            Event.ToState.Id = CurrentState.Id;
            return State = state;
        }

        /// <summary>
        /// Performs a named transition and reports it. A move to the current state does nothing, so
        /// no event is sent and the message is dropped. LastTransition and the event transition get
        /// the same id, name and number; e.g. WaitToWriting gives number 5 and the message
        /// "Transition WaitToWriting".
        /// </summary>
        private void TransitionTo(TraceStateMachineModelImpl model,
            TraceTransition transition,
            TraceState newState,
            NodeId currentResultId, string addMessage = "")
        {
            if (model.State == newState)
            {
                return;
            }

            model.LastTransition.TransitionTime = DateTime.UtcNow;
            model.Event.Transition.Id = model.LastTransition.Id = IdFromTransition(transition);
            model.Event.Transition.Value = model.LastTransition.Value = (LocalizedText) transition.ToString();
            var eventTransition = model.Event.Transition;
            var lastTransition = model.LastTransition;
            var val = (uint) transition;
            lastTransition.Number = val;
            eventTransition.Number = val;
            model.Event.Message = (LocalizedText) (string.IsNullOrWhiteSpace(addMessage)
                ? $"Transition {transition}"
                : $"Transition {transition}: {addMessage}");
            // The event gets a cloned result id while the model keeps the given one. Every caller
            // except OnTimer's WritingToResult passes NodeId.Null, so all other transitions clear
            // ResultId.
            model.Event.ResultId = currentResultId.Clone() as NodeId;
            model.ResultId = currentResultId;
            // Entering or leaving Writing resets the writing sub-state, so each Writing phase
            // starts at tick 0 with neither flag set. A caller that needs a flag set has to set it
            // after this call.
            if (model.State == TraceState.Writing || newState == TraceState.Writing)
            {
                filesAreDropped = false;
                filesAreZipped = false;
                writingStateCount = 0;
            }

            // SetState runs after the transition fields are filled and before FireEvent, so the
            // reported event carries both the transition and the from and to states.
            model.SetState(newState);
            FireEvent(model);
        }

        /// <summary>
        /// Maps a requested state onto a named transition from the current state. Pairs without a
        /// direct transition are redirected or reuse another transition's name, logged as
        /// redirects; strict rejects those with BadInvalidState. Some pairs, such as Writing to
        /// Init or Result to Error, are refused even when not strict, and Init to Result changes
        /// nothing.
        /// </summary>
        private StatusCode TransitionTo(TraceState nextState, bool strict = false)
        {
            if (State == nextState)
            {
                return StatusCodes.Good;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"From State {State} to {nextState}!");
            switch (State)
            {
                // From Init only Wait has its own transition; the other targets use the Wait-based
                // transition names even though the model starts from Init.
                case TraceState.Init:
                {
                    switch (nextState)
                    {
                        case TraceState.Wait:
                            TransitionTo(this, TraceTransition.InitToWait, TraceState.Wait, NodeId.Null);
                            break;
                        case TraceState.Triggered:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToTriggered, TraceState.Triggered, NodeId.Null);
                            break;
                        case TraceState.Writing:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToWriting, TraceState.Writing, NodeId.Null);
                            break;
                        // Init to Result leaves the model in Init without an event and returns
                        // Good when not strict.
                        case TraceState.Result: // end state
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            break;
                        case TraceState.Error:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WritingToError, TraceState.Error, NodeId.Null,
                                "Invalid Transition");
                            break;
                    }
                }
                    break;
                case TraceState.Wait:
                {
                    switch (nextState)
                    {
                        case TraceState.Init:
                            TransitionTo(this, TraceTransition.WaitToInit, TraceState.Init, NodeId.Null);
                            break;
                        case TraceState.Triggered:
                            TransitionTo(this, TraceTransition.WaitToTriggered, TraceState.Triggered, NodeId.Null);
                            break;
                        case TraceState.Writing:
                            TransitionTo(this, TraceTransition.WaitToWriting, TraceState.Writing, NodeId.Null);
                            break;
                        // A run that ends between two syncs goes to Writing first instead of
                        // straight to Result, so OnTimer can still zip the files and find the
                        // result.
                        case TraceState.Result:
                            TransitionTo(this, TraceTransition.WaitToWriting, TraceState.Writing, NodeId.Null);
                            break;
                        case TraceState.Error:
                            TransitionTo(this, TraceTransition.WaitToError, TraceState.Error, NodeId.Null);
                            break;
                    }
                }
                    break;
                case TraceState.Triggered:
                {
                    switch (nextState)
                    {
                        case TraceState.Init:
                            TransitionTo(this, TraceTransition.TriggeredToInit, TraceState.Init, NodeId.Null);
                            break;
                        case TraceState.Wait:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            // Triggered back to Wait reuses the ErrorToWait transition, with an
                            // "Invalid Transition" message.
                            TransitionTo(this, TraceTransition.ErrorToWait, TraceState.Wait, NodeId.Null,
                                "Invalid Transition");
                            break;
                        case TraceState.Writing:
                            TransitionTo(this, TraceTransition.TriggeredToWriting, TraceState.Writing, NodeId.Null);
                            break;
                        case TraceState.Result:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"From State {State} redirect to {TraceState.Writing}!");
                            TransitionTo(this, TraceTransition.TriggeredToWriting, TraceState.Writing, NodeId.Null);
                            // Set after the transition, which clears the writing flags, so the
                            // mark survives into the new Writing phase.
                            filesAreDropped = true;
                            break;
                        case TraceState.Error:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WritingToError, TraceState.Error, NodeId.Null,
                                "Unexpected error");
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"redirect from State {TraceState.Writing} to {nextState}!");
                            break;
                    }
                }
                    break;
                case TraceState.Writing:
                {
                    switch (nextState)
                    {
                        case TraceState.Init:
                            return StatusCodes.BadInvalidState;
                        case TraceState.Wait:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.ErrorToWait, TraceState.Wait, NodeId.Null,
                                "Invalid Transition");
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"redirect from State {TraceState.Error} to {nextState}!");
                            break;
                        // The controller reports the end while the model is still Writing: it
                        // stays in Writing and only marks the files as dropped, leaving zip and
                        // result to OnTimer.
                        case TraceState.Result:
                            filesAreDropped = true;
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Stay on {TraceState.Writing}!");
                            break;
                        case TraceState.Error:
                            TransitionTo(this, TraceTransition.WritingToError, TraceState.Error, NodeId.Null,
                                "Invalid Transition");
                            break;
                        case TraceState.Triggered:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToTriggered, TraceState.Triggered, NodeId.Null,
                                "Invalid Transition");
                            break;
                    }
                }
                    break;
                case TraceState.Result:
                {
                    switch (nextState)
                    {
                        // Result and Error refuse Init, and Result also refuses Error, even when
                        // not strict; the model stays put and BadInvalidState is returned.
                        case TraceState.Init:
                            return StatusCodes.BadInvalidState;
                        case TraceState.Wait:
                            // Result to Wait has its own ResultToWait transition, as when Start
                            // syncs after a previous run has ended.
                            TransitionTo(this, TraceTransition.ResultToWait, TraceState.Wait, NodeId.Null);
                            break;
                        case TraceState.Writing:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToWriting, TraceState.Writing, NodeId.Null);
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"redirect from State {TraceState.Wait} to {nextState}!");
                            break;
                        case TraceState.Error:
                            return StatusCodes.BadInvalidState;
                        case TraceState.Triggered:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToTriggered, TraceState.Triggered, NodeId.Null);
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"redirect from State {TraceState.Wait} to {nextState}!");
                            break;
                    }

                    break;
                }
                case TraceState.Error:
                {
                    switch (nextState)
                    {
                        case TraceState.Init:
                            return StatusCodes.BadInvalidState;
                        case TraceState.Wait:
                            TransitionTo(this, TraceTransition.ErrorToWait, TraceState.Wait, NodeId.Null);
                            break;
                        case TraceState.Writing:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToWriting, TraceState.Writing, NodeId.Null);
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"redirect from State {TraceState.Wait} to {nextState}!");
                            break;
                        case TraceState.Result:
                            return StatusCodes.BadInvalidState;
                        case TraceState.Triggered:
                            if (strict)
                            {
                                return StatusCodes.BadInvalidState;
                            }

                            TransitionTo(this, TraceTransition.WaitToTriggered, TraceState.Triggered, NodeId.Null);
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                $"redirect from State {TraceState.Wait} to {nextState}!");
                            break;
                    }
                }
                    break;
                // Reached only for a value outside the six defined states.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return StatusCodes.Good;
        }

        /// <summary>
        /// Moves to Error with the given message, using WaitToError from Wait, WritingToError from
        /// Writing and Unknown otherwise. From Error itself nothing happens, because TransitionTo
        /// ignores same-state moves.
        /// </summary>
        private void TransitionToError(TraceStateMachineModelImpl model, string errorMessage)
        {
            var transition = State == TraceState.Wait
                ? TraceTransition.WaitToError
                : State == TraceState.Writing
                    ? TraceTransition.WritingToError
                    : TraceTransition.Unknown;

            TransitionTo(model, transition, TraceState.Error, NodeId.Null, errorMessage);
        }

        /// <summary>
        /// Central sync used by Start, Stop, Trigger and the timer. It reads the controller record,
        /// copies name, configuration and mode, and maps STATE through TransitionTo; a refused
        /// transition still yields the good read status. A failed read moves to Error and returns
        /// the read status.
        /// </summary>
        private StatusCode UpdateCurrentState()
        {
            var state = ReadTrace(out var trace);
            if (state.IsBad())
            {
                TransitionToError(this, "Cannot read $TRACE");
                return state;
            }

            Name = trace.Name;
            Configuration = trace.Configuration;
            CurrentMode = "#" + trace.Mode;
            TransitionTo(ConvertKrlValueToState(trace));
            return state;
        }

        /// <summary>
        /// A failed read leaves DropFolderName empty; otherwise the value is taken as a string and
        /// trimmed, e.g. " Line " becomes "Line".
        /// </summary>
        private void UpdateDropFolder()
        {
            var dropFolderResult2 = DropFolderAccessor.ReadValue(TimeSpan.MinValue);
            DropFolderName = dropFolderResult2.StatusCode.IsBad() ? string.Empty : ((string) dropFolderResult2.Value).Trim();
        }

        /// <summary>
        /// Collects the trace's result files from the drop folder into &lt;Name&gt;_Result.zip in
        /// that same folder. The archive is built in the temp folder and copied over only when it
        /// has entries, and the temp file is deleted in every case. An exception or an empty
        /// archive moves the model to Error and leaves filesAreZipped false.
        /// </summary>
        private void ZipTrace()
        {
            // The pattern lists four name forms, one each for the .dat, .trc, .r64 and .txt
            // extensions. GetFiles below pre-selects <Name>_*.* case-insensitively, and only files
            // this pattern matches are added.
            var wildcardZipResult =
                new Wildcard(Name + "_*.dat|" + Name + "_*.trc|" + Name + "_*.r64|" + Name + "_*.txt");
            // Trace folder for the current drop folder; a null DropFolderName is passed as an
            // empty string.
            var productionTraceDir = environment.GetFolderPath(KnownFolder.PROD_TRACE, DropFolderName ?? "");
            var zipResultPath = fileSystem.Path.Combine(productionTraceDir, Name + ZipSuffix);
            var intermediateZipPath = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), Name + ZipSuffix);
            try
            {
                // Removes any previous archive first, so a failed or empty run leaves no earlier
                // result in the drop folder.
                fileSystem.File.Delete(zipResultPath);
                using (var zipFile = ZipFile.Open(intermediateZipPath, ZipArchiveMode.Create))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("TraceStateMachine: begin Zip result from " + productionTraceDir +
                                                " to " + fileSystem.Path.GetFileName(zipResultPath) +
                                                " with \"" + wildcardZipResult.WildcardPattern + "\"");
                    foreach (var fileInfo in fileSystem.DirectoryInfo
                        .FromDirectoryName(productionTraceDir)
                        .GetFiles(Name + "_*.*", new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive })
                        .Where(fileInfo => wildcardZipResult.Match(fileInfo.Name).Success))
                    {
                        // Entries are stored flat, under the bare file name.
                        zipFile.CreateEntryFromFile(fileInfo.FullName, fileSystem.Path.GetFileName(fileInfo.Name));
                    }

                    // Disposing writes the archive to disk so it can be reopened for reading just
                    // below.
                    zipFile.Dispose(); // write zipFile
                    using (var zipFile2 = ZipFile.OpenRead(intermediateZipPath))
                    {
                        foreach (var zipFileEntry in zipFile2.Entries)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("TraceStateMachine: added result file " +
                                                        zipFileEntry.FullName);
                        }

                        // An archive without entries counts as failure; the return still runs the
                        // finally block, which deletes the temp file.
                        if (zipFile2.Entries.Count == 0)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("TraceStateMachine No result files for: " + Name);
                            TransitionToError(this, "No result files for: " + Name);
                            return;
                        }

                        // Overwrites any archive at the target; only after this copy does OnTimer
                        // move on to the result lookup.
                        fileSystem.File.Copy(intermediateZipPath, zipResultPath, true);
                        filesAreZipped = true;
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                            $"TraceStateMachine: end Zip {zipFile2.Entries.Count} files from {productionTraceDir} to {zipResultPath}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a drop folder that doesn't exist, is logged and turned into
                // an Error transition instead of propagating out of the timer callback.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"TraceStateMachine ZipTrace() failed: {ex}");
                TransitionToError(this, "Zip result failed for: " + Name + " " + ex.Message);
            }
            finally
            {
                // Runs on success, on an empty archive and after an exception.
                fileSystem.File.Delete(intermediateZipPath);
            }
        }

        /// <summary>
        /// The numeric values become CurrentState.Number, so Result reads 999 and Error 990.
        /// </summary>
        private enum TraceState : uint
        {
            Init = 1,
            Wait = 100,
            Triggered = 200,
            Writing = 300,
            Result = 999,
            Error = 990
        }

        /// <summary>
        /// The values become the Number of both LastTransition and the event transition.
        /// </summary>
        private enum TraceTransition : uint
        {
            InitToWait = 1,
            ResultToWait = 2,
            TriggeredToWriting = 3,
            WaitToTriggered = 4,
            WaitToWriting = 5,
            WritingToResult = 6,
            WritingToError = 7,
            ErrorToWait = 8,
            WaitToInit = 9,
            WaitToError = 10,
            TriggeredToInit = 11,
            Unknown = 999
        }

        /// <summary>
        /// In-memory copy of one controller trace record, as read by ReadTrace.
        /// </summary>
        private class TraceValue
        {
            /// <summary>
            /// Written as int through TraceModeWriter and shown in CurrentMode as "#" plus the
            /// name.
            /// </summary>
            internal enum KrcTraceMode
            {
                T_START = 1,
                T_STOP = 2,
                T_TRIGGER = 3
            }

            /// <summary>
            /// Read from the STATE field; ConvertKrlValueToState maps each value to a TraceState.
            /// </summary>
            internal enum KrcTraceState
            {
                T_WAIT = 1,
                TRIGGERED = 2,
                T_WRITING = 3,
                T_END = 4
            }

            public string Configuration { get; set; }
            public KrcTraceMode Mode { get; set; }

            public string Name { get; set; }
            public KrcTraceState State { get; set; }

            /// <summary>
            /// Used in the error log for an unknown STATE value.
            /// </summary>
            public override string ToString()
            {
                return $"{{Trace: NAME[] {Name}, CONFIG[] {Configuration}, Mode {Mode} State {State} }}";
            }
        }
    }
}
