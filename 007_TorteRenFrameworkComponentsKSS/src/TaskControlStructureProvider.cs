/*
 * Builds the task-control part of an OPC UA address space for a robot controller, with one
 * TaskControlType object per interpreter task under the controller's TaskControls node. The tasks
 * are robot and submit, plus seven extra submit tasks when that option is set. Each object gets a
 * TaskControlInfo whose properties are repository bindings to the controller variable $PROG_INFO[]
 * and, for the robot task only, $PRO_IP. The static Get… converters turn each raw Variant into a
 * property value by unwrapping ExtensionObject bodies as ProgInfo or ProIP and picking the task's
 * entry by index. Creation runs on a thread-pool task, and its start, duration and any failure are
 * logged through TraceModule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Components.KSS.TaskControl;
using TorteRen.Framework.Components.KSS.TaskControl.Implementation;
using TorteRen.Framework.Components.KSS.TaskControl.Types;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using OpcFoundation.UaRobotics;
using NormeTra.UaBase;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;
using ObjectTypeIds = OpcFoundation.UaRobotics.ObjectTypeIds;
using ReferenceTypeIds = NormeTra.UaBase.ReferenceTypeIds;

namespace TorteRen.Framework.Components.KSS
{
    /// <summary>
    /// Sealed provider on top of InMemoryStructureProvider; apart from the environment it keeps no
    /// state of its own, and the environment only decides how many task controls are created.
    /// </summary>
    [UsedImplicitly]
    public sealed class TaskControlStructureProvider : InMemoryStructureProvider
    {
        #region Fields

        /// <summary>
        /// Read only in CreateInternal, where IsMultiSubmitOptionSet decides whether the seven
        /// extra submit tasks are added.
        /// </summary>
        private readonly IEnvironment environment;

        #endregion

        #region Constructors

        /// <summary>
        /// Repository, clock and configuration go straight to the base class; configuration may be
        /// null, while the other arguments are marked not null.
        /// </summary>
        public TaskControlStructureProvider(
            [NotNull] IDataSourceRepository dataSourceRepository,
            [NotNull] IEnvironment environment,
            [NotNull] IClock clock,
            [CanBeNull] TelbeliaComponentConfig configuration) :
            base(dataSourceRepository, clock, configuration)
        {
            // Failing here means CreateInternal can read the environment later without a null
            // check.
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns at once with a running task that the caller can await; the task does not fault,
        /// because any exception from CreateInternal is caught and traced.
        /// </summary>
        public override Task CreateAsync()
        {
            // Started before Task.Run, so the logged time includes the wait for a thread-pool
            // thread as well as the build itself.
            IStopwatch stopWatch = Clock.StartNewStopwatch();

            TraceModule.ProgramFlow($@"{DisplayName} started.");

            return Task.Run(() =>
                {
                    try
                    {
                        CreateInternal();
                    }
                    catch (Exception exception)
                    {
                        // Objects already created before the exception are not removed here, so a
                        // failure can leave only some task controls in place.
                        TraceModule.Error(exception, $@"Fatal error in {DisplayName}!");
                    }
                    finally
                    {
                        // Runs on both success and failure, so every start message is followed by
                        // a finish message carrying the elapsed milliseconds.
                        TraceModule.ProgramFlow($@"{DisplayName} finished {stopWatch.ElapsedMilliseconds}[ms].", $@"{GetType().Name}.CreateAsync");
                    }
                });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Collects the TaskControlInfo of each interpreter first and then creates and binds the
        /// nodes in list order: Robot, Submit, then SubExt1 to SubExt7.
        /// </summary>
        private void CreateInternal()
        {
            List<TaskControlInfo> taskControlInfos = new List<TaskControlInfo>();

            TaskControlInfo robotTask = GetTaskControlInfo(InterpreterTypes.Robot);
            taskControlInfos.Add(robotTask);

            TaskControlInfo submitTask = GetTaskControlInfo(InterpreterTypes.Submit);
            taskControlInfos.Add(submitTask);

            // Without the option two task controls are created; with it, nine.
            if (environment.IsMultiSubmitOptionSet)
            {
                taskControlInfos.AddRange(new[]
                {
                    GetTaskControlInfo(InterpreterTypes.SubExt1),
                    GetTaskControlInfo(InterpreterTypes.SubExt2),
                    GetTaskControlInfo(InterpreterTypes.SubExt3),
                    GetTaskControlInfo(InterpreterTypes.SubExt4),
                    GetTaskControlInfo(InterpreterTypes.SubExt5),
                    GetTaskControlInfo(InterpreterTypes.SubExt6),
                    GetTaskControlInfo(InterpreterTypes.SubExt7)
                });
            }

            foreach (ComponentInfo component in taskControlInfos)
            {
                // Every task control hangs off the same parent node, resolved through the server's
                // namespace table, and its name is the interpreter type name given to the
                // TaskControlInfo constructor, e.g. "Robot".
                ObjectNode node = NodeManager.CreateObject(
                    ObjectIds
                        .DeviceSet_MotionDeviceSystem_Controllers_KRC_TaskControls
                        .ToNodeId(NodeManager.Server.NamespaceUris),
                    component.Name,
                    ObjectTypeIds.TaskControlType,
                    ReferenceTypeIds.HasComponent);

                // Takes the newly created node together with its TaskControlInfo, so it has to
                // follow CreateObject.
                BindVariables(node, component);
            }
        }

        /// <summary>
        /// Converts $PRO_IP into the approaching-point name and path state; the cast throws if the
        /// Variant does not hold a ProIP, and unlike the other converters this one has no try
        /// block.
        /// </summary>
        private static ApproachingPointInfo GetApproachingPointInfo(Variant value)
        {
            ApproachingPointInfo result;

            ProIP proIp = (ProIP)((ExtensionObject)value.Value).Body;

            // An empty interpreter name reports an empty name and state None, whatever PointName
            // and PointArrived hold.
            if (string.IsNullOrEmpty(proIp.Name))
            {
                result = new ApproachingPointInfo
                {
                    Name = string.Empty,
                    State = PathStates.None.ToString()
                };

                return result;
            }

            string state;

            // Codes 1 and 4 give NotReached; 0, 2 and 3 give Reached; any other value gives None.
            // For example, PointArrived 2 yields "Reached" and 7 yields "None".
            switch (proIp.PointArrived)
            {
                case 1:
                    state = PathStates.NotReached.ToString();
                    break;
                case 4:
                    state = PathStates.NotReached.ToString();
                    break;
                case 0:
                    state = PathStates.Reached.ToString();
                    break;
                case 2:
                    state = PathStates.Reached.ToString();
                    break;
                case 3:
                    state = PathStates.Reached.ToString();
                    break;
                default:
                    state = PathStates.None.ToString();
                    break;
            }

            // A null PointName becomes an empty string, so the bound name is never null.
            result = new ApproachingPointInfo
            {
                Name = proIp.PointName ?? string.Empty,
                State = state
            };

            return result;
        }

        /// <summary>
        /// IStep and CStep map to CYCLE (no continuous run), and GO, MStep, PStep and BStep map to CONTINUOUS.
        /// An unlisted ProMode throws, which fails that binding's conversion.
        /// </summary>
        private static ExecutionModeEnumeration GetExecutionMode(Variant value, int index)
        {
            // The Variant holds the whole $PROG_INFO array and index selects this task's entry; an
            // index past its end throws IndexOutOfRangeException.
            ExecutionModeEnumeration executionModeEnumeration;
            ExtensionObject[] extensionObjects = (ExtensionObject[])value.Value;
            ExtensionObject extensionObject = extensionObjects[index];
            ProgInfo progInfo = (ProgInfo)extensionObject.Body;

            switch (progInfo.ProMode)
            {
                case ProModeEnum.IStep:
                    executionModeEnumeration = ExecutionModeEnumeration.CYCLE;
                    break;
                case ProModeEnum.CStep:
                    executionModeEnumeration = ExecutionModeEnumeration.CYCLE;
                    break;
                case ProModeEnum.GO:
                    executionModeEnumeration = ExecutionModeEnumeration.CONTINUOUS;
                    break;
                case ProModeEnum.MStep:
                    executionModeEnumeration = ExecutionModeEnumeration.CONTINUOUS;
                    break;
                case ProModeEnum.PStep:
                    executionModeEnumeration = ExecutionModeEnumeration.CONTINUOUS;
                    break;
                case ProModeEnum.BStep:
                    executionModeEnumeration = ExecutionModeEnumeration.CONTINUOUS;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return executionModeEnumeration;
        }

        /// <summary>
        /// Builds the call stack with the current position first, taken from the ProIP's own Snr
        /// and Name, followed by the CallerStack entries in their given order.
        /// </summary>
        private static ModuleCallerStackInfo[] GetInstructionCallerStack(Variant value)
        {
            try
            {
                ProIP proIp = (ProIP)((ExtensionObject)value.Value).Body;

                // With no interpreter name an empty array is returned rather than a single blank
                // frame.
                if (string.IsNullOrEmpty(proIp.Name))
                {
                    return Array.Empty<ModuleCallerStackInfo>();
                }

                // The top frame is never marked as an interrupt; only caller-stack entries carry
                // their own Interrupt flag.
                ModuleCallerStackInfo top = new ModuleCallerStackInfo
                {
                    Interrupt = false,
                    Visible = true,
                    Pointer = new ModulePointerInfo
                    {
                        Line = (uint)proIp.Snr,
                        Module = proIp.Name ?? string.Empty
                    }
                };

                List<ModuleCallerStackInfo> result = new List<ModuleCallerStackInfo> { top };

                // With two CallerStack entries the result has three frames, the current one
                // followed by the two callers, and every frame is visible.
                result.AddRange(
                    proIp
                        .CallerStack
                        .Select(
                            d => new ModuleCallerStackInfo
                            {
                                Interrupt = d.Interrupt,
                                Pointer = new ModulePointerInfo
                                {
                                    Line = (uint)d.Snr,
                                    Module = d.Name ?? string.Empty
                                },
                                Visible = true
                            })
                        .ToList());

                return result.ToArray();
            }
            catch (Exception exception)
            {
                // The exception is written to the console and rethrown unchanged, so the binding
                // sees the original error and stack trace.
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Reads the Snr_C and Name_C fields rather than Snr and Name, and does not check for an
        /// empty Name first.
        /// </summary>
        private static ModulePointerInfo GetInstructionCommandPointer(Variant value)
        {
            try
            {
                ProIP proIp = (ProIP)((ExtensionObject)value.Value).Body;

                ModulePointerInfo result = new ModulePointerInfo
                {
                    Line = (uint)proIp.Snr_C,
                    Module = proIp.Name_C ?? string.Empty
                };

                return result;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Takes ProIpSnr and ProIpName from this task's ProgInfo entry, so it works for every
        /// interpreter type that gets this binding, not only the robot task.
        /// </summary>
        private static ModulePointerInfo GetModulePointerInfo(Variant value, int index)
        {
            try
            {
                ExtensionObject[] extensionObjects = (ExtensionObject[])value.Value;
                ExtensionObject extensionObject = extensionObjects[index];
                ProgInfo progInfo = (ProgInfo)extensionObject.Body;

                ModulePointerInfo result = new ModulePointerInfo
                {
                    Line = (uint)progInfo.ProIpSnr,
                    Module = progInfo.ProIpName ?? string.Empty
                };

                return result;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Empty or whitespace names, and names already starting with "/", are returned unchanged,
        /// so a null SelName stays null; any other name gets "/R1/" in front, e.g. "MAIN" becomes
        /// "/R1/MAIN".
        /// </summary>
        private static string GetProgramName(Variant value, int index)
        {
            try
            {
                ExtensionObject[] extensionObjects = (ExtensionObject[])value.Value;
                ExtensionObject extensionObject = extensionObjects[index];
                ProgInfo progInfo = (ProgInfo)extensionObject.Body;

                return string.IsNullOrWhiteSpace(progInfo.SelName) || progInfo.SelName.StartsWith("/")
                           ? progInfo.SelName
                           : $"/R1/{progInfo.SelName}";
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Reports the ProState member name, e.g. P_Free becomes "P_Free".
        /// </summary>
        private static string GetProgramState(Variant value, int index)
        {
            try
            {
                ExtensionObject[] extensionObjects = (ExtensionObject[])value.Value;
                ExtensionObject extensionObject = extensionObjects[index];
                ProgInfo progInfo = (ProgInfo)extensionObject.Body;
                var proStateEnum = progInfo.ProState;

                return proStateEnum.ToString();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// A task counts as loaded in every state except P_Free (no program selected).
        /// </summary>
        private static bool GetTaskProgramLoaded(Variant dsWrappedValue, int progInfoIndex)
        {
            try
            {
                ExtensionObject[] extensionObjects = (ExtensionObject[])dsWrappedValue.Value;
                ExtensionObject progInfoExtensionObject = extensionObjects[progInfoIndex];
                ProgInfo progInfo = (ProgInfo)progInfoExtensionObject.Body;

                bool isLoaded = progInfo.ProState != ProStateEnum.P_Free;

                return isLoaded;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Every ProgInfo-based property binds to the same $PROG_INFO[] address, and the bindings
        /// differ only in the converter that extracts their value from this task's element.
        /// </summary>
        private TaskControlInfo GetTaskControlInfo(InterpreterTypes interpreterType)
        {
            KrlVariableSourceProfile profile = KrlVariableSourceProfile.Instance;

            // Maps the interpreter type to its position in $PROG_INFO[]; every converter lambda
            // below captures this value.
            int progInfoIndex = InterpreterHelper.GetProgInfoIndex(interpreterType);

            IDataSourceRepository repository = DataSourceRepository;

            DataAddress progInfoAddress = profile.CreateAddress("@", "$PROG_INFO[]");

            // The object name and ComponentName both come from the interpreter type name, and
            // ComponentName is a constant binding rather than a value read from the controller.
            TaskControlInfo taskControlInfo = new TaskControlInfo(interpreterType.ToString())
            {
                ComponentName = repository
                    .CreateBinding(
                        new LocalizedText(interpreterType.ToString()),
                        nameof(TaskControlInfo.ComponentName)),

                TaskProgramLoaded = repository
                    .GetBinding(
                        progInfoAddress,
                        (Variant v) => GetTaskProgramLoaded(v, progInfoIndex),
                        nameof(TaskControlInfo.TaskProgramLoaded)),

                TaskProgramName = repository
                    .GetBinding(
                        progInfoAddress,
                        (Variant v) => GetProgramName(v, progInfoIndex),
                        nameof(TaskControlInfo.TaskProgramName)),

                ProgramState = repository.GetBinding(
                    progInfoAddress,
                    (Variant v) => GetProgramState(v, progInfoIndex),
                    nameof(TaskControlInfo.ProgramState)),

                ExecutionMode = repository
                    .GetBinding(
                        progInfoAddress,
                        (Variant v) => GetExecutionMode(v, progInfoIndex),
                        nameof(TaskControlInfo.ExecutionMode))
            };

            // The Expression interpreter gets no ExecutionCommandPointer; every other type does.
            if (interpreterType != InterpreterTypes.Expression)
            {
                taskControlInfo.ExecutionCommandPointer = repository
                    .GetBinding(
                        progInfoAddress,
                        (Variant v) => GetModulePointerInfo(v, progInfoIndex),
                        nameof(TaskControlInfo.ExecutionCommandPointer));
            }

            // Only the robot task gets the $PRO_IP-based properties; for Submit and the SubExt
            // tasks they are not assigned here.
            if (interpreterType != InterpreterTypes.Robot)
            {
                return taskControlInfo;
            }

            // The three remaining bindings all read the single $PRO_IP variable and take no index.
            DataAddress proIpAddress = profile.CreateAddress("@", "$PRO_IP");

            taskControlInfo.InstructionCallerStack = repository
                .GetBinding(
                    proIpAddress,
                    (Variant v) => GetInstructionCallerStack(v),
                    nameof(TaskControlInfo.InstructionCallerStack));

            taskControlInfo.InstructionCommandPointer = repository
                .GetBinding(
                    proIpAddress,
                    (Variant v) => GetInstructionCommandPointer(v),
                    nameof(TaskControlInfo.InstructionCommandPointer));

            taskControlInfo.ApproachingPoint = repository
                .GetBinding(
                    proIpAddress,
                    (Variant v) => GetApproachingPointInfo(v),
                    nameof(TaskControlInfo.ApproachingPoint));

             return taskControlInfo;
        }

        #endregion
    }
}
