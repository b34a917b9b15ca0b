/*
 * Runs an external diagnostic program as a server-side state machine and reports each state change
 * as an event. DispatchMethod accepts only a method named "Start". Start refuses to run when a
 * process with that name already exists, finds the executable under Program Files, launches it and
 * moves the state to Running. When the process exits, the exit handler finds the newest zip in
 * KrcDiagPath, polls the node manager for a matching file node, and moves to Result or Error.
 * Every transition fills LastTransition, updates CurrentState through SetState, and fires the one
 * shared Event model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.KSS
{
  public class KrcDiagStateMachineModelImpl : KRCDiagStateMachineModel, IKRCDiagStateMachineMethods
  {
    private readonly IEnvironment environment;
    private readonly ITelbeliaUserAccessManager userAccessManager;

    /// <summary>
    /// Assigned in Start and read, then disposed, in KrcDiagProcess_Exited.
    /// </summary>
    private Process krcDiagProcess;
    private readonly ushort landaliaTypeNsIndex;
    /// <summary>
    /// Set true once a process has started, and cleared only after the exit handler has fired its
    /// transition.
    /// </summary>
    private bool stateMachineRunning;

    public KrcDiagStateMachineModelImpl(IFrameworkNodeManager nodeManager, IEnvironment environment, ITelbeliaUserAccessManager userAccessManager, NodeId nodeId, ushort typeNsIndex)
    {
      this.environment = environment;
      this.userAccessManager = userAccessManager;
      NodeManager = nodeManager;
      landaliaTypeNsIndex = typeNsIndex;
      NodeId = nodeId;

      // The state machine starts with no result, so events before the first run carry a null
      // ResultId.
      ResultId = NodeId.Null;

      LastTransition = new FiniteTransitionVariableModel
      {
        Value = new LocalizedText(""),
        Id = NodeId.Null
      };


      // This single event model is reused for every transition; SetState and FireEvent overwrite
      // its fields each time.
      Event = new KRCDiagResultTransitionEventModel
      {
        Severity = 500,
        EventType = new NodeId(1011, landaliaTypeNsIndex),
        SourceNode = nodeId,
        Message = "Transition"
      };

      // These ids must stay identical to those returned by StateIdFromState.
      AvailableStates = new[]
      {
        new NodeId(15859, landaliaTypeNsIndex), // Init
        new NodeId(15821, landaliaTypeNsIndex), // Result
        new NodeId(15862, landaliaTypeNsIndex), // Error
        new NodeId(15694, landaliaTypeNsIndex), // Running
      };

      // These ids must stay identical to those assigned in the matching Transition* methods.
      AvailableTransitions = new[]
      {
        new NodeId(15868, landaliaTypeNsIndex), // InitToRunning
        new NodeId(15872, landaliaTypeNsIndex), // ErrorToRunning
        new NodeId(15870, landaliaTypeNsIndex), // ResultToRunning
        new NodeId(15829, landaliaTypeNsIndex), // RunningToError
        new NodeId(15874, landaliaTypeNsIndex), // RunningToResult
      };
    }

    public string KrcDiagPath { get; set; }

    public NodeId ControllerIdentifier { get; set; }
    private KRCDiagResultTransitionEventModel Event { get; }
    private NodeId NodeId { get; }
    private IFrameworkNodeManager NodeManager { get; }
    private KrcDiagState State { get; set; }

    public override StatusCode DispatchMethod(
      RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments,
      List<StatusCode> inputArgumentResults, List<Variant> outputArguments)
    {
      // An assigned KRCDiagStateMachineMethods handler takes over Start; otherwise this instance
      // handles it.
      var methodHandler = KRCDiagStateMachineMethods ?? this;

      // An unknown method id gives BadNotImplemented, and any method whose browse name is not
      // exactly "Start" gives BadMethodInvalid.
      var methodNode = NodeManager.Server.FindNode<MethodNode>(methodHandle.MethodId);
      if (methodNode == null)
        return StatusCodes.BadNotImplemented;

      if (!methodNode.BrowseName.Name.Equals("Start"))
        return StatusCodes.BadMethodInvalid;

      return methodHandler.Start(context, this);
    }

    public StatusCode Start(RequestContext context, KRCDiagStateMachineModel model)
    {
      // The check is by process name, so any running KRCDiag process blocks a new start, even one
      // not launched here.
      var processes = Process.GetProcessesByName("KRCDiag");
      if (processes.Any())
        return StatusCodes.BadInvalidState;

      // A missing folder or file gives a warning and BadNotSupported, not an exception.
      var exeInfo = GetExePath();

      if (exeInfo == null || !exeInfo.Exists)
      {
        TraceModule.Warning("The application " + (exeInfo?.FullName ?? "KrcDiag.exe") + " doesn't exist!");
        return StatusCodes.BadNotSupported;
      }

      var processStartInfo = new ProcessStartInfo(exeInfo.FullName, string.Empty);

      try
      {
        // Process.Start returns null when no new process resource was started.
        krcDiagProcess = Process.Start(processStartInfo);
        if (krcDiagProcess == null)
          return StatusCodes.BadUnexpectedError;
        stateMachineRunning = true;
        // Exited is enabled only at the end, after the state has moved to Running, so the Running
        // event is reported before the exit result.
        krcDiagProcess.Exited += KrcDiagProcess_Exited;
        // Only Init, Result and Error have cases; any other value, Running included, leaves the
        // state unchanged and fires no event.
        switch (State)
        {
          case KrcDiagState.Init:
            TransitionInitToRunning(this);
            break;
          case KrcDiagState.Result:
            TransitionResultToRunning(this);
            break;
          case KrcDiagState.Error:
            TransitionErrorToRunning(this);
            break;
        }
        krcDiagProcess.EnableRaisingEvents = true;

        return StatusCodes.Good;
      }
      catch (Exception e)
      {
        TraceModule.Error(e, e.Message);
        return StatusCodes.BadUnexpectedError;
      }
    }

    private IFileInfo GetExePath()
    {
      // With DoNotVerify the folder is returned even if it does not exist. The search is top-level
      // only and yields null when nothing matches.
      var directories = environment.GetDirectoryInfo(KnownFolder.ProgramFiles, Environment.SpecialFolderOption.DoNotVerify);
      return directories.GetFiles(@"KrcDiag.exe").FirstOrDefault();
    }

    /// <summary>
    /// Runs on the thread that raises Exited, and may block it for minutes while SetResultValue
    /// polls.
    /// </summary>
    private void KrcDiagProcess_Exited(object sender, EventArgs e)
    {
      // The exit code is read before Dispose, because it cannot be read after the process object
      // is disposed.
      var exitCode = krcDiagProcess.ExitCode;
      krcDiagProcess.Exited -= KrcDiagProcess_Exited;
      krcDiagProcess.Dispose();

      // Even a zero exit code ends in Error if no result file node was found.
      if (exitCode == 0)
      {
        SetResultValue();
        if (ResultId == null || ResultId == NodeId.Null)
          TransitionRunningToError(this);
        else
          TransitionRunningToResult(this);
      }
      else
      {
        TraceModule.Error("KRCDiag failed with exit code {0}!", exitCode);
        TransitionRunningToError(this);
      }

      stateMachineRunning = false;
    }

    /// <summary>
    /// Picks the newest zip in KrcDiagPath by last write time. A null or unreadable path throws
    /// inside the try, is logged, and is handled as "no file".
    /// </summary>
    private void SetResultValue()
    {
      FileInfo resultFile = null;
      try
      {
        var directoryInfo = new DirectoryInfo(KrcDiagPath);

        resultFile = directoryInfo.GetFiles("*.zip", SearchOption.TopDirectoryOnly)
           .OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
      }
      catch (Exception e)
      {
        TraceModule.Error(e, e.Message);
      }
      if (resultFile == null)
      {
        TraceModule.Error("No krcDiag.zip was found in path " + KrcDiagPath + ".");
        ResultId = NodeId.Null;
        return;
      }

      // Runs 21 attempts (i = 0 to 20) and sleeps 20 s after each miss, so an unfound file blocks
      // for 21 × 20 s = 420 s. ResultId then keeps the null set by the Running transition, which
      // leads to Error.
      for (int i = 0; i <= 20; i++)
      {
        // Looks for FileSystem/KRCDiag/<zip name> beneath ControllerIdentifier.
        var fileNode = NodeManager.FindNodeIdByBrowsePath(ControllerIdentifier, new[] {"FileSystem", "KRCDiag", resultFile.Name}, 7u);

        if (fileNode == null)
          Thread.Sleep(20000);
        else
        {
          ResultId = fileNode;
          return;
        }
      }
    }

    /// <summary>
    /// Throws for any value that is not a defined member, such as default 0.
    /// </summary>
    private NodeId StateIdFromState(KrcDiagState state)
    {
      switch (state)
      {

        case KrcDiagState.Result:
          return new NodeId(15821, landaliaTypeNsIndex);
        case KrcDiagState.Running:
          return new NodeId(15694, landaliaTypeNsIndex);
        case KrcDiagState.Error:
          return new NodeId(15862, landaliaTypeNsIndex);
        case KrcDiagState.Init:
          return new NodeId(15859, landaliaTypeNsIndex);
        default:
          throw new ArgumentOutOfRangeException(nameof(state), state, null);
      }
    }

    /// <summary>
    /// FromState must be copied before CurrentState is overwritten. Number holds the enum's
    /// underlying value, so Result gives 999.
    /// </summary>
    internal KrcDiagState SetState(KrcDiagState state)
    {
      Event.FromState.Value = CurrentState.Value;
      Event.FromState.Id = CurrentState.Id;
      CurrentState.Value = state.ToString();
      CurrentState.Number = (uint)state;
      CurrentState.Id = StateIdFromState(state);
      Event.SourceName = state.ToString();
      Event.ToState.Id = CurrentState.Id;
      Event.ToState.Value = CurrentState.Value;
      Event.ToState.Id = CurrentState.Id;
      return State = state;
    }

    /// <summary>
    /// Every call in this class passes this, so impl and the instance's own members refer to the
    /// same object.
    /// </summary>
    private void FireEvent(KrcDiagStateMachineModelImpl impl)
    {
      impl.Event.Transition.Id = impl.LastTransition.Id.Clone() as NodeId;
      impl.Event.Transition.Value = impl.LastTransition.Value;
      impl.Event.Time = DateTime.UtcNow;
      // The event takes its result id from ResultId at firing time, which is null on every
      // transition except RunningToResult.
      impl.Event.ResultId = ResultId.Clone() as NodeId;

      var genericEvent = impl.Event.CreateEvent(impl.NodeManager.Server.FilterManager, true);

      var impactedNode = NodeManager.FindInMemoryNode(impl.NodeId);
      // Event permissions are taken from the node only when it carries TelbeliaNodeAccessInfo;
      // otherwise the event is sent with no NodeAccessInfo set.
      if (impactedNode != null && impactedNode.Permissions is TelbeliaNodeAccessInfo)
        genericEvent.NodeAccessInfo = userAccessManager.UpdatePermissions(impactedNode, false);

      NodeManager.Server.ReportEvent(impl.NodeId, genericEvent);
    }

    #region KrcDiagTransitions
    #region KrcDiagStates

    /// <summary>
    /// The values are not contiguous, and each one is stored directly in CurrentState.Number.
    /// </summary>
    public enum KrcDiagState : uint
    {
      Init = 1,
      Running = 100,
      Result = 999,
      Error = 990
    }

    /// <summary>
    /// LastTransition.Number stores these values as ushort.
    /// </summary>
    public enum KrcDiagTransition : uint
    {
      InitToRunning = 1,
      ResultToRunning = 2,
      ErrorToRunning = 3,
      RunningToResult = 4,
      RunningToError = 5
    }

    #endregion

    /// <summary>
    /// Each transition into Running clears ResultId after SetState, so its event reports no result
    /// and a new run starts with no result set.
    /// </summary>
    private void TransitionErrorToRunning(KrcDiagStateMachineModelImpl model)
    {
      model.LastTransition.Value = KrcDiagTransition.ErrorToRunning.ToString();
      model.LastTransition.Id = new NodeId(15872, landaliaTypeNsIndex);
      model.LastTransition.Number = (ushort)KrcDiagTransition.ErrorToRunning;
      model.LastTransition.TransitionTime = DateTime.UtcNow;

      model.SetState(KrcDiagState.Running);
      model.ResultId = NodeId.Null;
      FireEvent(model);
    }

    private void TransitionInitToRunning(KrcDiagStateMachineModelImpl model)
    {
      model.LastTransition.Value = KrcDiagTransition.InitToRunning.ToString();
      model.LastTransition.Id = new NodeId(15868, landaliaTypeNsIndex);
      model.LastTransition.Number = (ushort)KrcDiagTransition.InitToRunning;
      model.LastTransition.TransitionTime = DateTime.UtcNow;

      model.SetState(KrcDiagState.Running);
      model.ResultId = NodeId.Null;
      FireEvent(model);
    }

    private void TransitionResultToRunning(KrcDiagStateMachineModelImpl model)
    {
      model.LastTransition.Value = KrcDiagTransition.ResultToRunning.ToString();
      model.LastTransition.Id = new NodeId(15870, landaliaTypeNsIndex);
      model.LastTransition.Number = (ushort)KrcDiagTransition.ResultToRunning;
      model.LastTransition.TransitionTime = DateTime.UtcNow;

      model.SetState(KrcDiagState.Running);
      model.ResultId = NodeId.Null;
      FireEvent(model);
    }

    /// <summary>
    /// Also clears ResultId, so an Error event never carries a result.
    /// </summary>
    private void TransitionRunningToError(KrcDiagStateMachineModelImpl model)
    {
      model.LastTransition.Value = KrcDiagTransition.RunningToError.ToString();
      model.LastTransition.Id = new NodeId(15829, landaliaTypeNsIndex);
      model.LastTransition.Number = (ushort)KrcDiagTransition.RunningToError;
      model.LastTransition.TransitionTime = DateTime.UtcNow;

      model.SetState(KrcDiagState.Error);
      model.ResultId = NodeId.Null;
      FireEvent(model);
    }

    /// <summary>
    /// Unlike the other transitions, this one keeps the ResultId found by SetResultValue, so the
    /// Result event carries the file node.
    /// </summary>
    private void TransitionRunningToResult(KrcDiagStateMachineModelImpl model)
    {
      model.LastTransition.Value = KrcDiagTransition.RunningToResult.ToString();
      model.LastTransition.Id = new NodeId(15874, landaliaTypeNsIndex);
      model.LastTransition.Number = (ushort)KrcDiagTransition.RunningToResult;
      model.LastTransition.TransitionTime = DateTime.UtcNow;

      model.SetState(KrcDiagState.Result);
      FireEvent(model);
    }


    #endregion

  }
}
