/*
 * Publishes the controller's safety state as an OPC UA SafetyStateType object named SafetyState_1
 * and links it from the KRC controller object with a HasSafetyStates reference. CreateAsync runs
 * the build on a worker task. The build binds the object's ParameterSet variables to the KRL
 * variables $MODE_OP, $USER_SAF, $ALARM_STOP and $ALARM_STOP_INTERN and to two attributes of the
 * safety controller's sctlcrc.xml. ProtectiveStop and EnablingDevice are each computed from
 * operation mode and $USER_SAF together. A missing ParameterSet and any exception are logged, not
 * thrown.
 */
using System;
using System.Threading.Tasks;

using JetBrains.Annotations;

using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.SourceProfiles;
using OpcFoundation.UaRobotics;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.KSS
{
  /// <summary>
  /// Provider for safety states
  /// </summary>
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public sealed class SafetyStatesProvider : InMemoryStructureProvider
  {
    #region Fields
    [NotNull]
    private readonly IClock clock;
    private readonly IEnvironment environment;
    private readonly ITelbeliaUserAccessManager userAccessManager;
    #endregion

    #region CTor
    public SafetyStatesProvider(
      [NotNull] IDataSourceRepository dataSourceRepository,
      [NotNull] IClock clock,
      IEnvironment environment,
      ITelbeliaUserAccessManager userAccessManager,
      [CanBeNull] TelbeliaComponentConfig configuration)
      : base(dataSourceRepository, clock, configuration)
    {
      this.clock = clock;
      this.environment = environment;
      this.userAccessManager = userAccessManager;
    }
    #endregion
    #region Overrides
    public override Task CreateAsync()
    {
      // The stopwatch starts before Task.Run, so the logged time includes the wait for the task to
      // be scheduled.
      var sw = Clock.StartNewStopwatch();
      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{DisplayName} started.");
      // Every exception is caught and logged, so the returned task completes normally even when
      // the build fails, and the finally block logs the elapsed time in both cases.
      return Task.Run(() =>
      {
        try
        {
          CreateIntern();
        }
        catch (Exception ex)
        {
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Fatal error in {DisplayName}!");
        }
        finally
        {
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                    $"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].",
                                    GetType().Name + ".CreateAsync");
        }
      });
    }
    #endregion
    #region Implementation
    /// <summary>
    /// Expects the inputs in the order CreateIntern gives them, operation mode first and $USER_SAF
    /// second; any other count raises a Bad status. True only when $USER_SAF is true and the mode
    /// is not a test mode, e.g. mode 3 with true gives true, mode 1 with true gives false.
    /// </summary>
    private static bool EnablingDevice(Variant[] bindings)
    {
      if (bindings.Length != 2)
      {
        throw new StatusException(StatusCodes.Bad);
      }

      return bindings[1].GetValue(false) && !IsInTestMode(bindings[0].GetValue(0));
    }

    /// <summary>
    /// Only operation modes 1 and 2 count as test mode here; every other value, including 0, does
    /// not.
    /// </summary>
    private static bool IsInTestMode(int operationModeValue)
    {
      return operationModeValue == 1 || operationModeValue == 2;
    }

    /// <summary>
    /// In test mode the $USER_SAF value is inverted, otherwise passed through: mode 2 with true
    /// gives false, mode 3 with true gives true.
    /// </summary>
    private static bool OpSafe(Variant[] values)
    {
      if (values.Length != 2)
      {
        throw new StatusException(StatusCodes.Bad);
      }

      bool safe = values[1].GetValue(false);
      return IsInTestMode(values[0].GetValue(0)) ? !safe : safe;
    }
    private void CreateIntern()
    {
      var sourceProfile = KrlVariableSourceProfile.Instance;
      var dsr = DataSourceRepository;

      var safetyState = NodeManager.CreateObject(
                                                 Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_SafetyStates,
                                                 "SafetyState_1",
                                                 OpcFoundation.UaRobotics.ObjectTypeIds.SafetyStateType,
                                                 NormeTra.UaBase.ReferenceTypeIds.HasComponent);

      NodeManager.AddReference(
        NodeManager.Server.DefaultRequestContext,
        Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(NodeManager.Server.NamespaceUris),
        OpcFoundation.UaRobotics.ReferenceTypeIds.HasSafetyStates.ToNodeId(NodeManager.Server.NamespaceUris),
        false,
        safetyState.NodeId,
        true);

      userAccessManager.UpdatePermissions(safetyState);

      // Without a ParameterSet child there is nothing to bind to, so the build stops after logging
      // and the object stays in the address space without bound values.
      var parameterSetNode = NodeManager.FindNodeByBrowsePath<ObjectNode>(
                                          safetyState.NodeId,
                                          new[] { "ParameterSet" },
                                          (uint)(NodeClass.Object | NodeClass.Variable | NodeClass.Method));

      if (parameterSetNode == null)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                                  "The ParameterSet of " + safetyState.BrowseName.Name +
                                  " doesn't exist in " + DisplayName + "!");

        return;
      }

      // This binding is used three times, bound on its own and as the first input of both combined
      // bindings below.
      var operationMode = dsr.GetBinding(sourceProfile.CreateAddress("@", "$MODE_OP"),
                                         "OperationalMode")?.MaskAccessLevel(DataInfo.AccessLevels.CurrentWrite);

      var safetyBinding = dsr.GetBinding(sourceProfile.CreateAddress("@", "$USER_SAF"))
                             ?.MaskAccessLevel(DataInfo.AccessLevels.CurrentWrite);

      TryBindParameterSetVariable(parameterSetNode, operationMode);

      // The converter negates $ALARM_STOP, so a false value there shows EmergencyStop as true.
      TryBindParameterSetVariable(parameterSetNode, dsr.GetBinding(
                                                                   sourceProfile.CreateAddress("@", "$ALARM_STOP"),
                                                                   (Variant v) => !(bool)v.Value,
                                                                   "EmergencyStop"));

      TryBindParameterSetVariable(parameterSetNode, dsr
                                    .GetBinding(sourceProfile
                                                  .CreateAddress("@", "$ALARM_STOP_INTERN"), "InternalEmergencyStop")
                                    ?.MaskAccessLevel(DataInfo.AccessLevels.CurrentWrite).AsBaseVariable());

      // Array order matters: OpSafe and EnablingDevice read index 0 as operation mode and index 1
      // as $USER_SAF.
      TryBindParameterSetVariable(parameterSetNode, new CombinedBinding<bool>(
                                                                              new[] { operationMode, safetyBinding },
                                                                              OpSafe,
                                                                              "ProtectiveStop",
                                                                              clock));

      TryBindParameterSetVariable(parameterSetNode, new CombinedBinding<bool>(
                                                                              new[] { operationMode, safetyBinding },
                                                                              EnablingDevice,
                                                                              "EnablingDevice",
                                                                              clock));

      // Both bindings below read this one file and differ only in the XPath, which takes the
      // ParameterCrc or ActivationCode attribute of SafetyInfo; XPath string() yields an empty
      // string when the attribute is absent.
      var xmlFile = environment.GetFileInfo(KnownFolder.SafetyController, "Common/sctlcrc.xml");
      TryBindParameterSetVariable(parameterSetNode, dsr.GetBinding(
                                                                   XmlVariableSourceProfile.Instance
                                                                                           .CreateAddress(
                                                                                                          xmlFile
                                                                                                            .FullName,
                                                                                                          "ParameterCrc",
                                                                                                          "xp=string(SafetyInfo/@ParameterCrc)")));

      TryBindParameterSetVariable(parameterSetNode, dsr.GetBinding(
                                                                   XmlVariableSourceProfile.Instance
                                                                                           .CreateAddress(
                                                                                                          xmlFile
                                                                                                            .FullName,
                                                                                                          "ActivationCode",
                                                                                                          "xp=string(SafetyInfo/@ActivationCode)")));
    }
    #endregion
  }
}
