/*
 * Builds the demo address space at Startup from an imported nodeset plus folders, variables,
 * methods and model objects created in code, then starts a timer-driven simulation. On each timer
 * tick, under simulationLock, Simulate steps the registered value sources and redraws the random
 * ones. It also moves the boiler and machine values one unit toward their targets and counts down
 * the program state machine. The same lock guards reads and writes of data-source variables, the
 * boiler and program methods, and the model links, which receive it through LinkModelToNode.
 * Per-user access applies to variables whose node data holds AccessControlSettings. Writing True
 * to a trigger variable reports a demo event from SampleEventNotifier.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager
{
    using TorteRen.CTT.NodeManager.Demo;
    using TorteRen.CTT.NodeManager.Model;

    /// <summary>
    /// The CTT demo node manager: the DemoServer types and Objects/Demo (simulation, access rights, boiler, countdown program, event triggers), Machine, SampleEventNotifier.
    /// </summary>
    public class DemoNodeManager : BaseNodeManager, IBoilerMethods, ICountdownStateMachineMethods
    {
        /// <summary>
        /// The program counter is set to this at startup and on Reset. A running program reaches 0
        /// after 100 running ticks, which is 100 seconds at the default 1000 ms period, and then
        /// halts.
        /// </summary>
        private const uint CountdownStart = 100;

        // The transitions of the program state machine (OPC UA Part 10) in the order of their TransitionNumber (1..9).
        private static readonly (ProgramState From, ProgramState To, uint Id)[] ProgramTransitions =
        {
            (ProgramState.Halted, ProgramState.Ready, 2408u),
            (ProgramState.Ready, ProgramState.Running, 2410u),
            (ProgramState.Running, ProgramState.Halted, 2412u),
            (ProgramState.Running, ProgramState.Ready, 2414u),
            (ProgramState.Running, ProgramState.Suspended, 2416u),
            (ProgramState.Suspended, ProgramState.Running, 2418u),
            (ProgramState.Suspended, ProgramState.Halted, 2420u),
            (ProgramState.Suspended, ProgramState.Ready, 2422u),
            (ProgramState.Ready, ProgramState.Halted, 2424u)
        };

        /// <summary>
        /// Maps each program state to the NodeId of its state object in namespace 0. GetState
        /// reverses this by comparing CurrentState.Id, so the four ids must stay distinct.
        /// </summary>
        private static readonly Dictionary<ProgramState, NodeId> ProgramStateIds = new Dictionary<ProgramState, NodeId>
        {
            [ProgramState.Ready] = new NodeId(2400u, 0),
            [ProgramState.Running] = new NodeId(2402u, 0),
            [ProgramState.Suspended] = new NodeId(2404u, 0),
            [ProgramState.Halted] = new NodeId(2406u, 0)
        };

        /// <summary>
        /// One lock covers the timer field, every data source, the linked models and the state
        /// machine. C# locks are reentrant, so Reset can call ChangeState while already holding it.
        /// </summary>
        private readonly object simulationLock = new object();
        private readonly DataGenerator generator = new DataGenerator();
        private readonly AccessControlManager accessControlManager = new AccessControlManager();
        /// <summary>
        /// Stepped with GenerateNextValue on every tick. Filled through AddValueSource during
        /// Startup, before StartSimulation creates the timer.
        /// </summary>
        private readonly List<ValueDataSource> valueSources = new List<ValueDataSource>();
        /// <summary>
        /// Redrawn with GenerateRandomValue on every tick, after the value sources.
        /// </summary>
        private readonly List<DataVariableDataSource> randomSources = new List<DataVariableDataSource>();
        private readonly BoilerModel boiler = new BoilerModel();
        private readonly MachineModel machine = new MachineModel();
        private readonly CountdownStateMachineModel program = new CountdownStateMachineModel();
        /// <summary>
        /// Assigned in AddSimulationNodes. StartSimulation reads simulationSpeed, so those nodes
        /// must exist before the first start.
        /// </summary>
        private DataVariableDataSource simulationActive;
        private DataVariableDataSource simulationSpeed;
        /// <summary>
        /// Null while stopped. Start, Stop and Simulate use a non-null value as the running flag.
        /// </summary>
        private Timer simulationTimer;
        private NodeId sampleEventNotifierId;
        private NodeId triggerBaseEventId;
        private NodeId triggerSampleEventId;
        /// <summary>
        /// The first reported event gets number 1.
        /// </summary>
        private int eventCount;

        public DemoNodeManager(ServerManager server) : base(server, Namespaces.Model)
        {
        }

        public override void Startup()
        {
            base.Startup();
            // The nodeset is imported first so that the model types exist before AddModels creates
            // instances of them. The two encodeable types are registered so values of those
            // structures can be encoded.
            ImportUaNodeset(GetType().Assembly, "DemoNodes.xml");
            Server.MessageContext.Factory.AddEncodeableType(typeof(AccessRights));
            Server.MessageContext.Factory.AddEncodeableType(typeof(WorkOrderType));
            accessControlManager.AddUser(AccessControlGroup.John, "john");
            accessControlManager.AddUser(AccessControlGroup.Operators, "operator");

            // Creation order matters: AddSimulationNodes must run before StartSimulation, because
            // the timer period is read from the SimulationSpeed source.
            NodeId demo = AddFolder(NormeTra.UaBase.ObjectIds.ObjectsFolder, Objects.Demo);
            AddSimulationNodes(demo);
            AddAccessRightsNodes(AddFolder(demo, Objects.Demo_AccessRights));
            AddModels(demo);
            AddEventNodes(demo);
            StartSimulation(Server.DefaultRequestContext);
        }

        public override void Shutdown()
        {
            // The timer is stopped before the base shuts down. If it was already stopped, the
            // BadInvalidState result is ignored.
            StopSimulation(Server.DefaultRequestContext);
            base.Shutdown();
        }

        #region Simulation
        public StatusCode StartSimulation(RequestContext context)
        {
            lock (simulationLock)
            {
                // A second start is refused with BadInvalidState, so a second timer is never
                // created.
                if (simulationTimer != null)
                {
                    return StatusCodes.BadInvalidState;
                }

                // The period is in milliseconds. With the default 1000u, the first tick comes
                // after one second and then once every second.
                int period = (int)simulationSpeed.Value.ToUInt32();
                simulationTimer = new Timer(Simulate, null, period, period);
                simulationActive.Value = new Variant(true);
                simulationActive.Timestamp = DateTime.UtcNow;
                return StatusCodes.Good;
            }
        }

        public StatusCode StopSimulation(RequestContext context)
        {
            lock (simulationLock)
            {
                if (simulationTimer == null)
                {
                    return StatusCodes.BadInvalidState;
                }

                // Dispose does not cancel a callback already queued. That callback still enters
                // Simulate, sees null and returns.
                simulationTimer.Dispose();
                simulationTimer = null;
                simulationActive.Value = new Variant(false);
                simulationActive.Timestamp = DateTime.UtcNow;
                return StatusCodes.Good;
            }
        }

        // Sets the period of the simulation in milliseconds.
        public StatusCode SetSimulationSpeed(RequestContext context, uint speed)
        {
            // Zero is refused, and so is anything that does not fit the int the timer takes; for
            // example, 3000000000 gives BadOutOfRange.
            if (speed == 0 || speed > Int32.MaxValue)
            {
                return StatusCodes.BadOutOfRange;
            }

            lock (simulationLock)
            {
                simulationSpeed.Value = new Variant(speed);
                simulationSpeed.Timestamp = DateTime.UtcNow;
                // While running, the new value becomes both the due time and the period. While
                // stopped, it is only stored and is used at the next StartSimulation.
                simulationTimer?.Change((int)speed, (int)speed);
                return StatusCodes.Good;
            }
        }

        private void Simulate(object state)
        {
            lock (simulationLock)
            {
                // Returns early for a tick queued before StopSimulation cleared the timer.
                if (simulationTimer == null)
                {
                    return;
                }

                valueSources.ForEach(source => source.GenerateNextValue(generator));
                randomSources.ForEach(source => source.GenerateRandomValue(generator));

                AnalogItemModel<double> temperature = boiler.TemperatureSensor.Temperature;
                // Heater status is decided from the temperature before this tick's step. For
                // example, with set point 50 and temperature 20 the status is Heating and the
                // temperature becomes 21; the status is Off only when they are equal.
                boiler.HeaterStatus = temperature.Value < boiler.TemperatureSetPoint ? HeaterStatus.Heating : temperature.Value > boiler.TemperatureSetPoint ? HeaterStatus.Cooling : HeaterStatus.Off;
                temperature.Value = Approach(temperature.Value, boiler.TemperatureSetPoint);
                boiler.FillLevelSensor.FillLevel.Value = Approach(boiler.FillLevelSensor.FillLevel.Value, boiler.FillLevelSetPoint);
                // The machine target is 100 while HeaterSwitch is on and 20 otherwise.
                machine.TemperatureSensor.Temperature.Value = Approach(machine.TemperatureSensor.Temperature.Value, machine.HeaterSwitch ? 100 : 20);

                // Because of the short-circuit, the counter is decremented only while Running.
                // When the decrement reaches 0, the program halts without a method call.
                if (GetState(program) == ProgramState.Running && --program.Value == 0)
                {
                    ChangeState(program, ProgramState.Halted);
                }
            }
        }

        /// <summary>
        /// Moves one unit toward the target per call and snaps to it once within 1. For example,
        /// (20, 22.5) gives 21, (22, 22.5) gives 22.5, and (25, 20) gives 24.
        /// </summary>
        private static double Approach(double value, double target)
        {
            return Math.Abs(target - value) <= 1 ? target : value + Math.Sign(target - value);
        }

        private void AddSimulationNodes(NodeId demo)
        {
            // The default period is 1000 ms. Active starts false and becomes true in
            // StartSimulation.
            simulationSpeed = new SimulationSpeedDataSource(this) { TypeInfo = new TypeInfo(BuiltInType.UInt32), Value = new Variant(1000u) };
            simulationActive = new SimulationActiveDataSource(this) { TypeInfo = new TypeInfo(BuiltInType.Boolean), Value = new Variant(false) };
            // Variant.Null is passed because the value is served from the given data source, not
            // from memory.
            AddVariable(demo, Variables.Demo_SimulationSpeed, NormeTra.UaBase.DataTypeIds.UInt32, Variant.Null, true, simulationSpeed);
            AddVariable(demo, Variables.Demo_SimulationActive, NormeTra.UaBase.DataTypeIds.Boolean, Variant.Null, true, simulationActive);
            AddMethod(demo, Methods.Demo_StartSimulation, (context, handle, input, inputResults, output) => StartSimulation(context));
            AddMethod(demo, Methods.Demo_StopSimulation, (context, handle, input, inputResults, output) => StopSimulation(context));
            // The single input is converted to UInt32 and goes through the same range check as a
            // direct call.
            AddMethod(demo, Methods.Demo_SetSimulationSpeed, (context, handle, input, inputResults, output) => SetSimulationSpeed(context, input[0].ToUInt32()),
                new Argument { Name = "Speed", DataType = NormeTra.UaBase.DataTypeIds.UInt32, ValueRank = ValueRanks.Scalar });

            NodeId scalar = AddFolder(AddFolder(demo, Objects.Demo_Dynamic), Objects.Demo_Dynamic_Scalar);
            // Of the three stepped scalars, only the UInt32 one is writable.
            AddValueSource(scalar, Variables.Demo_Dynamic_Scalar_Double, NormeTra.UaBase.DataTypeIds.Double, false, new SineDataSource());
            AddValueSource(scalar, Variables.Demo_Dynamic_Scalar_Byte, NormeTra.UaBase.DataTypeIds.Byte, false, new SawToothDataSource());
            AddValueSource(scalar, Variables.Demo_Dynamic_Scalar_UInt32, NormeTra.UaBase.DataTypeIds.UInt32, true, new IncrementDataSource());
            AddRandomSource(scalar, Variables.Demo_Dynamic_Scalar_Quality_DynamicValue, new QualityDataSourceDynamicValue());
            AddRandomSource(scalar, Variables.Demo_Dynamic_Scalar_Quality_StaticValue, new QualityDataSourceStaticValue());

            NodeId staticFolder = AddFolder(demo, Objects.Demo_Static);
            AddValueSource(AddFolder(staticFolder, Objects.Demo_Static_Scalar), Variables.Demo_Static_Scalar_Structures_OptionSet,
                DataTypeIds.AccessRights.ToNodeId(Server.NamespaceUris), true, new OptionSetDataSource());
            // Served from memory with no data source, as a one-dimensional array that starts
            // empty.
            AddVariable(AddFolder(staticFolder, Objects.Demo_Static_Arrays), Variables.Demo_Static_Arrays_WorkOrder,
                DataTypeIds.WorkOrderType.ToNodeId(Server.NamespaceUris), new Variant(new WorkOrderTypeCollection()), true, null, valueRank: ValueRanks.OneDimension);
        }

        private void AddValueSource(NodeId parentId, string identifier, NodeId dataType, bool writable, ValueDataSource source)
        {
            // The source is registered for ticking before its node is created, and the same object
            // serves the node's reads and writes.
            valueSources.Add(source);
            AddVariable(parentId, identifier, dataType, Variant.Null, writable, source);
        }

        private void AddRandomSource(NodeId parentId, string identifier, DataVariableDataSource source)
        {
            // Random sources are always typed Double, start at 0.0 and are created read-only.
            source.TypeInfo = new TypeInfo(BuiltInType.Double);
            source.Value = new Variant(0.0);
            randomSources.Add(source);
            AddVariable(parentId, identifier, NormeTra.UaBase.DataTypeIds.Double, Variant.Null, false, source);
        }
        #endregion

        #region Access rights
        // Access_All is open to everybody, Access_John and Access_Operators restrict to their group; every node is browsable.
        private void AddAccessRightsNodes(NodeId accessRights)
        {
            NodeId all = AddFolder(accessRights, Objects.Demo_AccessRights_Access_All);
            AddAccessControlled(all, Variables.Demo_AccessRights_Access_All_All_RO, AccessControlGroup.None, AccessPermissions.Read);
            AddAccessControlled(all, Variables.Demo_AccessRights_Access_All_All_RW, AccessControlGroup.None, AccessPermissions.ReadWrite);
            AddAccessControlled(all, Variables.Demo_AccessRights_Access_All_All_WO, AccessControlGroup.None, AccessPermissions.Write);

            NodeId john = AddFolder(accessRights, Objects.Demo_AccessRights_Access_John);
            AddAccessControlled(john, Variables.Demo_AccessRights_Access_John_John_RO, AccessControlGroup.John, AccessPermissions.GroupRead);
            AddAccessControlled(john, Variables.Demo_AccessRights_Access_John_John_RW, AccessControlGroup.John, AccessPermissions.GroupReadWrite);
            AddAccessControlled(john, Variables.Demo_AccessRights_Access_John_John_WO, AccessControlGroup.John, AccessPermissions.GroupWrite);
            AddAccessControlled(john, Variables.Demo_AccessRights_Access_John_All_RO_John_RW, AccessControlGroup.John, AccessPermissions.OtherRead | AccessPermissions.GroupReadWrite);
            AddAccessControlled(john, Variables.Demo_AccessRights_Access_John_All_WO_John_RW, AccessControlGroup.John, AccessPermissions.OtherWrite | AccessPermissions.GroupReadWrite);

            NodeId operators = AddFolder(accessRights, Objects.Demo_AccessRights_Access_Operators);
            AddAccessControlled(operators, Variables.Demo_AccessRights_Access_Operators_Operators_RO, AccessControlGroup.Operators, AccessPermissions.GroupRead);
            AddAccessControlled(operators, Variables.Demo_AccessRights_Access_Operators_Operators_RW, AccessControlGroup.Operators, AccessPermissions.GroupReadWrite);
            AddAccessControlled(operators, Variables.Demo_AccessRights_Access_Operators_Operators_WO, AccessControlGroup.Operators, AccessPermissions.GroupWrite);
            AddAccessControlled(operators, Variables.Demo_AccessRights_Access_Operators_All_RO_Operators_RW, AccessControlGroup.Operators, AccessPermissions.OtherRead | AccessPermissions.GroupReadWrite);
            AddAccessControlled(operators, Variables.Demo_AccessRights_Access_Operators_All_WO_Operators_RW, AccessControlGroup.Operators, AccessPermissions.OtherWrite | AccessPermissions.GroupReadWrite);
        }

        private void AddAccessControlled(NodeId parentId, string identifier, AccessControlGroup group, AccessPermissions permissions)
        {
            // Browse is added to every permission set, so each node is browsable even when reading
            // or writing is denied.
            AccessControlSettings settings = new AccessControlSettings { Group = group, Permissions = permissions | AccessPermissions.Browse };
            // Served from memory as a writable Int32 starting at 0. The settings object is stored
            // as node data, which is where HasAccess looks for it.
            AddVariable(parentId, identifier, NormeTra.UaBase.DataTypeIds.Int32, new Variant(0), true, null, settings);
        }

        // Variables with access control settings answer for the user of the request; all others as the base does.
        public override bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks)
        {
            // A null handle or other node data gives null settings, and then the base decides.
            AccessControlSettings settings = nodeHandle?.NodeData as AccessControlSettings;
            return settings != null ? accessControlManager.HasAccess(context, settings, accessMasks) : base.HasAccess(context, nodeHandle, accessMasks);
        }
        #endregion

        #region Models
        private void AddModels(NodeId demo)
        {
            boiler.BoilerMethods = this;
            // The set point and temperature both start at 20, so the heater starts Off.
            boiler.TemperatureSensor.Temperature.Value = boiler.TemperatureSetPoint = 20;
            ObjectNode boilerNode = AddObject(AddFolder(demo, Objects.Demo_BoilerDemo), new NodeId(Objects.Demo_BoilerDemo_Boiler1, DefaultNamespaceIndex), BrowseNames.Boiler1, ObjectTypes.BoilerType);
            boiler.ModelHandle = LinkModelToNode(boilerNode.NodeId, boiler, simulationLock);

            machine.TemperatureSensor.Temperature.Value = 20;
            ObjectNode machineNode = AddObject(NormeTra.UaBase.ObjectIds.ObjectsFolder, new NodeId(Objects.Machine, DefaultNamespaceIndex), BrowseNames.Machine, ObjectTypes.MachineType);
            machine.ModelHandle = LinkModelToNode(machineNode.NodeId, machine, simulationLock);

            program.CountdownStateMachineMethods = this;
            // The initial state is set directly rather than through ChangeState, so no
            // LastTransition is recorded for it.
            program.CurrentState.Value = new LocalizedText(ProgramState.Ready.ToString());
            program.CurrentState.Id = ProgramStateIds[ProgramState.Ready];
            program.Value = CountdownStart;
            ObjectNode programNode = AddObject(AddFolder(demo, Objects.Demo_StateMachines), new NodeId(Objects.Demo_StateMachines_Program, DefaultNamespaceIndex), BrowseNames.Program, ObjectTypes.CountdownStateMachineType);
            program.ModelHandle = LinkModelToNode(programNode.NodeId, program, simulationLock);
        }

        /// <summary>
        /// Only stores the set point, with no range check. The level then moves one unit per tick
        /// toward it in Simulate.
        /// </summary>
        public StatusCode Fill(RequestContext context, BoilerModel model, double SetPoint)
        {
            lock (simulationLock)
            {
                model.FillLevelSetPoint = SetPoint;
            }
            return StatusCodes.Good;
        }

        public StatusCode Heat(RequestContext context, BoilerModel model, double SetPoint)
        {
            lock (simulationLock)
            {
                model.TemperatureSetPoint = SetPoint;
            }
            return StatusCodes.Good;
        }

        /// <summary>
        /// Each program method names the states it may be called from. ChangeState also requires
        /// the pair to appear in ProgramTransitions, so both must agree.
        /// </summary>
        public StatusCode Start(RequestContext context, CountdownStateMachineModel model)
        {
            return ChangeState(model, ProgramState.Running, ProgramState.Ready);
        }

        public StatusCode Suspend(RequestContext context, CountdownStateMachineModel model)
        {
            return ChangeState(model, ProgramState.Suspended, ProgramState.Running);
        }

        public StatusCode Resume(RequestContext context, CountdownStateMachineModel model)
        {
            return ChangeState(model, ProgramState.Running, ProgramState.Suspended);
        }

        public StatusCode Halt(RequestContext context, CountdownStateMachineModel model)
        {
            // Halt is allowed from Ready, Running or Suspended; calling it while Halted gives
            // BadInvalidState.
            return ChangeState(model, ProgramState.Halted, ProgramState.Ready, ProgramState.Running, ProgramState.Suspended);
        }

        // Back to Ready with the countdown restarted.
        public StatusCode Reset(RequestContext context, CountdownStateMachineModel model)
        {
            // The lock is held across the transition and the counter reset, so no other locked
            // reader sees Ready with the old count.
            lock (simulationLock)
            {
                StatusCode result = ChangeState(model, ProgramState.Ready, ProgramState.Halted);
                if (result.IsGood())
                {
                    model.Value = CountdownStart;
                }
                return result;
            }
        }

        // Takes the transition to the state when the machine is in one of the states the method may leave; BadInvalidState otherwise.
        private StatusCode ChangeState(CountdownStateMachineModel model, ProgramState to, params ProgramState[] from)
        {
            lock (simulationLock)
            {
                ProgramState current = GetState(model);
                // The index of the first matching pair gives TransitionNumber as index + 1. For
                // example, Running to Suspended is index 4, so its number is 5 and its id is 2416.
                int index = Array.FindIndex(ProgramTransitions, transition => transition.From == current && transition.To == to);
                // The call is refused if the table has no such pair, or if the current state is
                // not among the allowed ones. An empty from list skips the second check, as in the
                // call from Simulate.
                if (index < 0 || (from.Length > 0 && Array.IndexOf(from, current) < 0))
                {
                    return StatusCodes.BadInvalidState;
                }

                // The display text is the enum name, and the transition text joins both names,
                // such as RunningToHalted.
                model.CurrentState.Value = new LocalizedText(to.ToString());
                model.CurrentState.Id = ProgramStateIds[to];
                model.LastTransition = new FiniteTransitionVariableModel
                {
                    Value = new LocalizedText(current + "To" + to),
                    Id = new NodeId(ProgramTransitions[index].Id, 0),
                    Number = (uint)index + 1,
                    TransitionTime = DateTime.UtcNow
                };
                return StatusCodes.Good;
            }
        }

        private static ProgramState GetState(CountdownStateMachineModel model)
        {
            // A linear search over the four states. If no id matches, default(ProgramState) is
            // returned.
            foreach (KeyValuePair<ProgramState, NodeId> state in ProgramStateIds)
            {
                if (state.Value == model.CurrentState.Id)
                {
                    return state.Key;
                }
            }
            return default(ProgramState);
        }
        #endregion

        #region Events
        private void AddEventNodes(NodeId demo)
        {
            // A folder-typed object, since typeId is 0, made an event notifier so clients can
            // subscribe to its events.
            sampleEventNotifierId = AddObject(NormeTra.UaBase.ObjectIds.ObjectsFolder, new NodeId(Objects.SampleEventNotifier, DefaultNamespaceIndex), BrowseNames.SampleEventNotifier, 0, EventNotifiers.SubscribeToEvents).NodeId;
            NodeId events = AddFolder(demo, Objects.Demo_Events);
            // Trigger ids are resolved through the server namespace table because Write compares
            // handle NodeIds against them.
            triggerBaseEventId = VariableIds.Demo_Events_Trigger_BaseEvent.ToNodeId(Server.NamespaceUris);
            triggerSampleEventId = VariableIds.Demo_Events_Trigger_SampleEvent.ToNodeId(Server.NamespaceUris);
            // Triggers are served from memory, so writes to them reach the base.Write branch,
            // where the event check happens.
            AddVariable(events, triggerBaseEventId, BrowseNames.Trigger_BaseEvent, NormeTra.UaBase.DataTypeIds.Boolean, new Variant(false), true, null);
            AddVariable(events, triggerSampleEventId, BrowseNames.Trigger_SampleEvent, NormeTra.UaBase.DataTypeIds.Boolean, new Variant(false), true, null);
        }

        // Reports a BaseEvent or a SampleEvent from the SampleEventNotifier.
        private void ReportDemoEvent(bool sampleEvent)
        {
            // The increment is atomic because writes can arrive on several request threads at
            // once. The count numbers both the message and the SampleEvent fields.
            int count = Interlocked.Increment(ref eventCount);
            BaseEventModel e = sampleEvent ? new SampleEventModel { Int32 = count, String = "SampleEvent " + count, DateTime = DateTime.UtcNow } : new BaseEventModel();
            e.EventType = sampleEvent ? new NodeId(ObjectTypes.SampleEventType, DefaultNamespaceIndex) : NormeTra.UaBase.ObjectTypeIds.BaseEventType;
            e.SourceNode = sampleEventNotifierId;
            e.SourceName = BrowseNames.SampleEventNotifier;
            e.Message = new LocalizedText((sampleEvent ? "SampleEvent " : "BaseEvent ") + count);
            e.Severity = 500;
            ReportEvent(sampleEventNotifierId, e.CreateEvent(Server.FilterManager));
        }
        #endregion

        #region IO
        /// <summary>
        /// For each operation: the access check comes first, then the source read under the lock,
        /// then index range and encoding outside the lock. Each result goes to transaction.Callback
        /// on its own.
        /// </summary>
        protected override void Read(RequestContext context, TransactionHandle transaction, IList<NodeAttributeOperationHandle> operationHandles, IList<ReadValueId> settings)
        {
            for (int ii = 0; ii < operationHandles.Count; ii++)
            {
                NodeAttributeHandle nodeHandle = operationHandles[ii].NodeHandle;
                DataValue value;
                if (!HasAccess(context, nodeHandle, UserAccessMask.CurrentRead))
                {
                    value = new DataValue(StatusCodes.BadUserAccessDenied);
                }
                else
                {
                    lock (simulationLock)
                    {
                        // Any UserData that is not a ValueDataSource is read as a
                        // DataVariableDataSource, always at address 0.
                        value = nodeHandle.UserData is ValueDataSource source ? source.Read(0) : ((DataVariableDataSource)nodeHandle.UserData).Read(0);
                    }
                    value = ApplyIndexRangeAndEncoding(nodeHandle, value, settings[ii].IndexRange, settings[ii].DataEncoding);
                }

                transaction.Callback(operationHandles[ii], transaction.CallbackData, value, false);
            }
        }

        // Values of the data sources are written through the source; a True written to a trigger reports its event.
        protected override StatusCode? Write(RequestContext context, NodeAttributeHandle nodeHandle, string indexRange, DataValue value)
        {
            object source = nodeHandle.UserData;
            // Only Value writes to data-source variables are handled here. Everything else,
            // including triggers and access-rights variables, goes to the base.
            if (nodeHandle.AttributeId != Attributes.Value || !(source is ValueDataSource || source is DataVariableDataSource))
            {
                StatusCode? result = base.Write(context, nodeHandle, indexRange, value);
                // An event is reported only after the base write succeeds and only for True. Each
                // True write reports one event even if the value was already True, and False is
                // just stored.
                if (result.HasValue && result.Value.IsGood() && (nodeHandle.NodeId == triggerBaseEventId || nodeHandle.NodeId == triggerSampleEventId) && value.WrappedValue.ToBoolean())
                {
                    ReportDemoEvent(nodeHandle.NodeId == triggerSampleEventId);
                }
                return result;
            }

            // The checks run in a fixed order that decides the status a client sees: the node
            // access level first, then the user's rights, then index ranges. For example, a write
            // to a random Double variable gives BadNotWritable.
            if ((((VariableNode)nodeHandle.BrowseHandle.UserData).AccessLevel & AccessLevels.CurrentWrite) == 0)
            {
                return StatusCodes.BadNotWritable;
            }

            if (!HasAccess(context, nodeHandle, UserAccessMask.CurrentWrite))
            {
                return StatusCodes.BadUserAccessDenied;
            }

            if (!String.IsNullOrEmpty(indexRange))
            {
                return StatusCodes.BadWriteNotSupported;
            }

            lock (simulationLock)
            {
                // The client's status code and source timestamp are passed to the source along
                // with the value.
                return source is ValueDataSource valueSource
                    ? valueSource.Write(0, value.WrappedValue, value.StatusCode, value.SourceTimestamp)
                    : ((DataVariableDataSource)source).Write(0, value.WrappedValue, value.StatusCode, value.SourceTimestamp);
            }
        }
        #endregion

        #region Node creation
        // A folder whose browse name is the last part of the identifier.
        private NodeId AddFolder(NodeId parentId, string identifier)
        {
            // The identifier is a string in the default namespace, and the browse name is taken
            // from it.
            NodeId nodeId = new NodeId(identifier, DefaultNamespaceIndex);
            return AddObject(parentId, nodeId, BrowseNameOf(nodeId), 0).NodeId;
        }

        // An object of the model type (a folder when typeId is 0).
        private ObjectNode AddObject(NodeId parentId, NodeId nodeId, string browseName, uint typeId, byte eventNotifier = EventNotifiers.None)
        {
            // A typeId of 0 selects FolderType; any other value is a numeric type id in the
            // default namespace.
            return CreateObject(Server.DefaultRequestContext, new CreateObjectSettings
            {
                ParentNodeId = parentId,
                RequestedNodeId = nodeId,
                BrowseName = new QualifiedName(browseName, DefaultNamespaceIndex),
                TypeDefinitionId = typeId == 0 ? NormeTra.UaBase.ObjectTypeIds.FolderType : new NodeId(typeId, DefaultNamespaceIndex),
                EventNotifier = eventNotifier
            });
        }

        private void AddVariable(NodeId parentId, string identifier, NodeId dataType, Variant value, bool writable, object source, object nodeData = null, int valueRank = ValueRanks.Scalar)
        {
            NodeId nodeId = new NodeId(identifier, DefaultNamespaceIndex);
            AddVariable(parentId, nodeId, BrowseNameOf(nodeId), dataType, value, writable, source, nodeData, valueRank);
        }

        // A variable served in memory, or through the node manager's Read/Write when a data source is given.
        private void AddVariable(NodeId parentId, NodeId nodeId, string browseName, NodeId dataType, Variant value, bool writable, object source, object nodeData = null, int valueRank = ValueRanks.Scalar)
        {
            // The writable flag chooses between the read-or-write and read-only access levels,
            // which Write checks before user rights.
            CreateVariable(Server.DefaultRequestContext, new CreateVariableSettings
            {
                ParentNodeId = parentId,
                RequestedNodeId = nodeId,
                BrowseName = new QualifiedName(browseName, DefaultNamespaceIndex),
                DataType = dataType,
                ValueRank = valueRank,
                Value = value,
                AccessLevel = writable ? AccessLevels.CurrentReadOrWrite : AccessLevels.CurrentRead,
                ValueType = source == null ? 0u : 1u,
                ValueData = source,
                NodeData = nodeData
            });
        }

        /// <summary>
        /// The callback is stored as node data. Only input arguments are declared, and none are
        /// declared when the list is empty.
        /// </summary>
        private void AddMethod(NodeId parentId, string identifier, CallMethodEventHandler callback, params Argument[] inputArguments)
        {
            NodeId nodeId = new NodeId(identifier, DefaultNamespaceIndex);
            CreateMethod(Server.DefaultRequestContext, new CreateMethodSettings
            {
                ParentNodeId = parentId,
                RequestedNodeId = nodeId,
                BrowseName = new QualifiedName(BrowseNameOf(nodeId), DefaultNamespaceIndex),
                InputArguments = inputArguments,
                NodeData = callback
            });
        }

        private static string BrowseNameOf(NodeId nodeId)
        {
            // The cast assumes a string identifier. Without a dot, LastIndexOf gives -1 and the
            // whole string is kept; for example, "A.B.C" gives "C".
            string identifier = (string)nodeId.Identifier;
            return identifier.Substring(identifier.LastIndexOf('.') + 1);
        }
        #endregion
    }
}
