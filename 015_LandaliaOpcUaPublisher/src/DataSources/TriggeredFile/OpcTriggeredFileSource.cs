/*
 * Publishes files that a server-side state machine produces on request. A trigger loop calls the
 * start method on the server, waits for a transition event whose ToState is Result or Error, and
 * passes the event's ResultId to ReadFileData. Create derives the persistence key from the state
 * machine's browse path. GetMonitoredItems subscribes to that node's transition events, and
 * CreateFileTriggerObservable runs the nested TriggeredFileStateMachine on an Rx scheduler. The
 * state machine reaches the source only through ITriggeredFileSource, for the definition, the
 * start call, the last transmission time and the event stream.
 */
namespace Landalia.OpcUaPublisher.DataSources.TriggeredFile
{
    using Core.PublishedDataSet;
    using FileTransfer;
    using Landalia.Reactive.Logger;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Text;
    using NormeTra.UaBase;
    using NormeTra.UaClient;
    using Wrapper;
    using TorteRen.Core.Trace;

    public class OpcTriggeredFileSource : OpcFileSourceBase<PublishedTriggeredFileDefinition>, ITriggeredFileSource
    {
        public OpcTriggeredFileSource()
        {
            TransmissionPersistence = TransmissionPersistence.TriggeredFile;
        }

        /// <summary>
        /// Calls the trigger method on the state machine object through the subscription's session,
        /// wrapping each configured input argument in a Variant and ignoring the output arguments.
        /// The status is returned as is; the state machine decides from it whether to wait for a
        /// result or retry.
        /// </summary>
        StatusCode ITriggeredFileSource.CallStart(out System.Collections.Generic.List<StatusCode> errors)
        {
            var statusCode = OpcSubscription.Session.Call(DataSetDefinition.StateMachineId, DataSetDefinition.TriggerMethodId,
                    DataSetDefinition.InputArguments.Select(s => new Variant(s)).ToList(), out errors, out var args);

            if (statusCode.IsBad())
            {
                // Arguments and per-argument errors are each joined with a trailing separator, so
                // inputs 1 and 2 appear as "1, 2, ".
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Can not call start method StateMachineId:{0} MethodId:{1} ({2}) with error {3}  and parameter errors: {4}",
                    DataSetDefinition.StateMachineId, DataSetDefinition.TriggerMethodId, DataSetDefinition.InputArguments?.Aggregate(new StringBuilder(), (builder, s) => builder.AppendFormat("{0}, ", s)),
                    statusCode.Message, errors.Aggregate(new StringBuilder(), (builder, s) => builder.AppendFormat("{0}, ", s))
                );
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Call start method StateMachineId:{0} MethodId:{1} ({2}).",
                    DataSetDefinition.StateMachineId, DataSetDefinition.TriggerMethodId, DataSetDefinition.InputArguments?.Aggregate(new StringBuilder(), (builder, s) => builder.AppendFormat("{0}, ", s))
                );
            }

            return statusCode;
        }

        /// <summary>
        /// Reads the last transmission time stored under PersistenceKey. With nothing stored it
        /// returns DateTime.MinValue, which makes the Paused state trigger without waiting.
        /// </summary>
        System.DateTime ITriggeredFileSource.GetLastTime(IScheduler scheduler)
        {
            return GetFileTransmissionState(PersistenceKey, "")?.LastTransmission ?? DateTime.MinValue;
        }

        /// <summary>
        /// Hands out the subscription's event batches, which WaitForResult flattens into single
        /// events.
        /// </summary>
        IObservable<System.Collections.Generic.IList<NewEvent>> ITriggeredFileSource.ToEventsObservable(IScheduler scheduler)
        {
            return OpcSubscription.ToEventsObservable(scheduler);
        }

        /// <summary>
        /// Runs the base Create first, then keys the persisted transmission state by the state
        /// machine's browse path, the dataset name and the suffix "Result", and returns itself.
        /// </summary>
        public override OpcDataSource<PublishedTriggeredFileDefinition> Create(IOpcSession session, PublishedTriggeredFileDefinition dataSetDefinition, TimeSpan publishingInterval)
        {
            base.Create(session, dataSetDefinition, publishingInterval);

            var browsePath = ConstructBrowsePath(dataSetDefinition.StateMachineId).ToList();

            PersistenceKey = CreateKey(browsePath, dataSetDefinition.Name, "Result");

            return this;
        }

        /// <summary>
        /// Each final transition event carries the id of the produced file in ResultId, and events
        /// where it is NodeId.Null are dropped before any read. The 10-second due time is the wait
        /// in Init before the first trigger.
        /// </summary>
        protected override IObservable<FileData> CreateFileTriggerObservable(IScheduler scheduler, IRxLogger logger)
        {
            return TriggeredFileStateMachine.CreateObservable(this, scheduler, logger, TimeSpan.FromSeconds(10))
                .Select(trEv => trEv.Get<NodeId>(new QualifiedName("ResultId", Session.LandaliaRoboticsNamespaceIndex)))
                .Where(resultId => resultId != NormeTra.UaBase.NodeId.Null)
                .Select(ReadFileData);
        }

        /// <summary>
        /// Builds one event item on the state machine node. Its filter selects the fields that
        /// ResultMessage and the state machine read, and admits only one event type.
        /// </summary>
        protected override System.Collections.Generic.IList<MonitoredItem> GetMonitoredItems()
        {
            CheckInitialized();

            // With a queue of 100 and DiscardOldest, the newest events are kept when more arrive
            // than are delivered.
            var emi = new EventMonitoredItem(DataSetDefinition.StateMachineId)
            {
                MonitoringMode = MonitoringMode.Reporting,
                SamplingInterval = 0,
                QueueSize = 100,
                DiscardOldest = true
            };

            var filter = new ItemEventFilter(Session.NamespaceUris);
            filter.SelectClauses.Add(new QualifiedName("Time"));
            filter.SelectClauses.Add(new QualifiedName("EventType"));
            filter.SelectClauses.Add(new QualifiedName("Message"));
            filter.SelectClauses.Add(new QualifiedName("EventId"));
            filter.SelectClauses.Add(new QualifiedName("SourceNode"));
            filter.SelectClauses.Add(new QualifiedName("SourceName"));
            filter.SelectClauses.Add(new QualifiedName("FromState"));
            filter.SelectClauses.Add(new QualifiedName("ToState"));
            filter.SelectClauses.Add(new QualifiedName("Transition"));
            // The ResultId field lives in the LandaliaRobotics namespace; the other fields use the
            // default namespace.
            filter.SelectClauses.Add(new QualifiedName("ResultId", Session.LandaliaRoboticsNamespaceIndex));

            // Only events of the type with numeric id 1010 in the LandaliaRobotics namespace pass
            // this filter.
            filter.WhereClauses.Add(new ContentFilterElement
            {
                FilterOperator = FilterOperator.OfType,
                FilterOperands = new ExtensionObjectCollection(new[]
                    {
                        new ExtensionObject(new LiteralOperand
                        {
                            Value = new Variant(new NodeId(1010, Session.LandaliaRoboticsNamespaceIndex))
                        })
                    })
            });

            emi.Filter = filter;

            return new[] {emi};
        }

        /// <summary>
        /// Runs the trigger loop as a chain of state objects driven by Observable.Generate. Each
        /// state supplies the event stream for its step, the delay before that step is emitted, and
        /// the successor chosen in Iterate. Successors are set both by Iterate and by OnNewEvent in
        /// the event pipeline, so CurrentState is read and written under tsmLock.
        /// </summary>
        public sealed class TriggeredFileStateMachine
        {
            private readonly object tsmLock = new object();
            private TriggeredFileState currentState;
            /// <summary>
            /// Time of the last trigger, seeded from the persisted last transmission and reset only
            /// by a start call from Paused; Paused measures TriggerInterval from it.
            /// </summary>
            private DateTime lastTriggerTime;
            public enum States
            {
                Init,
                Paused,
                Retry,
                WaitForResult
            }
            /// <summary>
            /// Instances come only from CreateObservable. The machine starts in Init, so DueTime
            /// passes before the first trigger.
            /// </summary>
            private TriggeredFileStateMachine(ITriggeredFileSource triggeredFileSource, IScheduler scheduler, IRxLogger logger, System.TimeSpan dueTime)
            {
                Scheduler = scheduler;
                Logger = logger;
                DueTime = dueTime;
                TriggeredFileSource = triggeredFileSource;
                lastTriggerTime = triggeredFileSource.GetLastTime(scheduler);
                CurrentState = new InitTriggeredFileState(this);
            }

            public TriggeredFileState CurrentState
            {
                get { lock (tsmLock) { return currentState; } }
                private set { lock (tsmLock) { currentState = value; } }
            }

            public TimeSpan DueTime { get; }

            private IRxLogger Logger { get; }

            private IScheduler Scheduler { get; }

            private PublishedTriggeredFileDefinition TriggeredFileDefinition => TriggeredFileSource.DataSetDefinition;

            private ITriggeredFileSource TriggeredFileSource { get; }

            /// <summary>
            /// Generate computes GetTriggerEvent and TimeSelect for the current state, waits that
            /// time, emits the stream, then calls Iterate. The condition is always true, so the
            /// loop runs until unsubscribed. Null results are filtered out so Switch keeps its
            /// current stream, while a Never from Init, Paused or Retry replaces that stream and
            /// ends it.
            /// </summary>
            public static IObservable<NewEvent> CreateObservable(ITriggeredFileSource opcTriggeredFileSource, IScheduler scheduler, IRxLogger logger, TimeSpan dueTime)
            {
                // First create a state machine and with each next iteration the observer that should emit the event until the Result state is passed.
                var obs = Observable.Generate(new TriggeredFileStateMachine(opcTriggeredFileSource, scheduler, logger, dueTime), tsm => true, tsm => tsm.Iterate(), tsm => tsm.GetTriggerEvent(), tsm => tsm.TimeSelect(), scheduler)
                    .Where(observable => observable != null)

                // Switch to the observer and the emitted event to the next subscriber.
                // SwitchFirst() uses only the first message from the outer observable.
                // Because we need every message instead .Switch() is used. 
                    .Switch()

                // Log the emitted event (UaEvent)
                    .Log(logger, "Switched_tsm", LogLevel.Verbose, null, newEvent => ToStateText(newEvent).Text, scheduler);

                return obs;
            }

            /// <summary>
            /// Returns null when the state has no new stream. Otherwise each event first runs
            /// OnNewEvent, which may replace CurrentState, and only then is tested for a final
            /// state. The OnNewEvent used is that of the state current when this method runs.
            /// </summary>
            public IObservable<NewEvent> GetTriggerEvent()
            {
                var observable = CurrentState.GetTriggerEvent(Scheduler, Logger);

                if (observable == null) return null;

                // After receiving the trigger event, the state machine will update its current (inner) state.
                return observable
                    .Do(CurrentState.OnNewEvent)

                // We don't care about intermediate states.
                // We want to stay in the WaitForResult state until we have received the event to Result or Error.
                    .Where(IsFinalState);
            }

            /// <summary>
            /// Delegates the move to the current state and returns the same machine, so Generate
            /// keeps one shared object as its state.
            /// </summary>
            public TriggeredFileStateMachine Iterate()
            {
                var state = CurrentState.State;
                CurrentState.Iterate();
                return this;
            }

            public TimeSpan TimeSelect()
            {
                return CurrentState.TimeSelect();
            }

            /// <summary>
            /// Compares the ToState text exactly with "Result" and "Error".
            /// </summary>
            private static bool IsFinalState(NewEvent trEv)
            {
                var text = ToStateText(trEv);
                return text == "Result" || text == "Error";
            }

            private static LocalizedText ToStateText(NewEvent trEv)
            {
                return trEv.Get<LocalizedText>(new QualifiedName("ToState"));
            }

            /// <summary>
            /// Only the start from Paused passes true. Retries keep the earlier time, so the next
            /// interval is counted from the first attempt.
            /// </summary>
            private StatusCode CallStart(bool setTriggerTime)
            {
                if (setTriggerTime) lastTriggerTime = Scheduler.Now.UtcDateTime;

                return TriggeredFileSource.CallStart(out var errors);
            }

            private DateTime GetLastTriggerTime() => lastTriggerTime;

            /// <summary>
            /// Calls are dropped from builds without the DEBUG symbol. With a scheduler, its time
            /// is appended, e.g. "msg@9:05:03.1234567".
            /// </summary>
            [System.Diagnostics.Conditional("DEBUG")]
            private void DebugLog(string message)
            {
                string logMessage = Scheduler == null ? message : $"{message}@{Scheduler.Now.DateTime.ToString("H:mm:ss.fffffff", CultureInfo.InvariantCulture)}";

                Logger?.Write(LogLevel.Debug, "triggerFile", logMessage);
            }

            /// <summary>
            /// By default a state yields Never and ignores events, so only WaitForResult forwards
            /// anything.
            /// </summary>
            public abstract class TriggeredFileState
            {
                protected TriggeredFileState(TriggeredFileStateMachine stateMachine)
                {
                    StateMachine = stateMachine;
                }

                public States State { get; protected set; }

                protected TriggeredFileStateMachine StateMachine { get; }

                public virtual IObservable<NewEvent> GetTriggerEvent(IScheduler scheduler, IRxLogger logger)
                {
                    return Observable.Never<NewEvent>();
                }

                public abstract void Iterate();

                public virtual void OnNewEvent(NewEvent newEvent)
                {
                }

                public abstract TimeSpan TimeSelect();
            }

            /// <summary>
            /// Init lasts one step of DueTime and then always hands over to Paused.
            /// </summary>
            private class InitTriggeredFileState : TriggeredFileState
            {
                public InitTriggeredFileState(TriggeredFileStateMachine stateMachine) : base(stateMachine)
                {
                    State = States.Init;
                    StateMachine.Logger?.Write(LogLevel.Info, nameof(InitTriggeredFileState), $"Create Init State for {StateMachine.TriggeredFileDefinition.StateMachineId}");
                }

                public override void Iterate()
                {
                    StateMachine.CurrentState = new PausedTriggeredFileState(StateMachine);
                }

                public override TimeSpan TimeSelect()
                {
                    return StateMachine.DueTime;
                }
            }

            /// <summary>
            /// isMyTime stays false until this state's own TimeSelect has run. When OnNewEvent
            /// creates a Paused state while Generate is waiting, the Iterate that ends that wait
            /// lands here first and must not trigger before the interval delay has been computed.
            /// </summary>
            private class PausedTriggeredFileState : TriggeredFileState
            {
                private bool isMyTime;
                private int iterationCount;

                public PausedTriggeredFileState(TriggeredFileStateMachine stateMachine) : base(stateMachine)
                {
                    State = States.Paused;
                }

                public override void Iterate()
                {
                    iterationCount++;
                    if (!isMyTime) return;
                    if (iterationCount < 1) return;
                    if (StateMachine.CallStart(true).IsGood())
                    {
                        StateMachine.CurrentState = new WaitForResultTriggeredFileState(StateMachine);
                    }
                    else
                    {
                        StateMachine.CurrentState = new RetryTriggeredFileState(StateMachine);
                    }
                }

                /// <summary>
                /// Delay until the next trigger, counted from the last trigger time. Example with a
                /// TriggerInterval of 60 s: a last trigger 20 s ago gives 40 s. A trigger 90 s ago
                /// or no stored time gives zero, and a last trigger not in the past gives the full
                /// 60 s.
                /// </summary>
                public override TimeSpan TimeSelect()
                {
                    isMyTime = true;
                    var lastTriggerTime = StateMachine.GetLastTriggerTime();
                    if (lastTriggerTime == DateTime.MinValue) return TimeSpan.Zero;
                    var delta = StateMachine.Scheduler.Now.UtcDateTime - lastTriggerTime;
                    if (delta > StateMachine.TriggeredFileDefinition.TriggerInterval) return TimeSpan.Zero;
                    if (delta > TimeSpan.Zero) return StateMachine.TriggeredFileDefinition.TriggerInterval - delta;
                    return StateMachine.TriggeredFileDefinition.TriggerInterval;
                }
            }

            private class RetryTriggeredFileState : TriggeredFileState
            {
                private int retryCount;

                public RetryTriggeredFileState(TriggeredFileStateMachine stateMachine) : base(stateMachine)
                {
                    State = States.Retry;
                    StateMachine.Logger?.Write(LogLevel.Info, ".ctor", $"Create Retry State for {StateMachine.TriggeredFileDefinition.StateMachineId}");
                }

                /// <summary>
                /// Each step makes one more start call until RetryCount calls are used, then falls
                /// back to Paused. Example with RetryCount 2: calls happen at counts 0 and 1, then
                /// the third step moves to Paused. A failed call stays in Retry for another
                /// RetryDelay.
                /// </summary>
                public override void Iterate()
                {
                    if (retryCount++ < StateMachine.TriggeredFileDefinition.RetryCount)
                    {
                        if (StateMachine.CallStart(false).IsGood())
                        {
                            StateMachine.CurrentState = new WaitForResultTriggeredFileState(StateMachine);
                            return;
                        }
                    }
                    else
                    {
                        StateMachine.CurrentState = new PausedTriggeredFileState(StateMachine);
                    }
                }

                public override TimeSpan TimeSelect()
                {
                    return StateMachine.TriggeredFileDefinition.RetryDelay;
                }
            }

            /// <summary>
            /// Waits for a final transition event; this state is left only through OnNewEvent.
            /// </summary>
            private class WaitForResultTriggeredFileState : TriggeredFileState
            {
                private int iterationCount;
                private IObservable<NewEvent> triggerEvent;

                public WaitForResultTriggeredFileState(TriggeredFileStateMachine stateMachine) : base(stateMachine)
                {
                    State = States.WaitForResult;
                }

                /// <summary>
                /// The first call returns the flattened event stream of the subscription. Later
                /// calls return null, so Switch keeps that one subscription instead of opening a
                /// new one at each re-check.
                /// </summary>
                public override IObservable<NewEvent> GetTriggerEvent(IScheduler scheduler, IRxLogger logger)
                {
                    var guid = Guid.NewGuid();

                    // Only one subscription is alowed, else retry
                    if (triggerEvent != null) return null;

                    return triggerEvent = StateMachine.TriggeredFileSource.ToEventsObservable(scheduler)
                        .SelectMany(e => e)
                        .Where(newEvent => newEvent != null)
                        .Log(logger, $"TriggerEvent_{guid}", LogLevel.Verbose, null, newEvent => ToStateText(newEvent).Text, scheduler);
                }

                public override void Iterate()
                {
                    iterationCount++;
                }

                /// <summary>
                /// Result and Error, compared without case, both lead back to Paused, and Error is
                /// traced first. Other transitions leave the state unchanged.
                /// </summary>
                public override void OnNewEvent(NewEvent newEvent)
                {
                    var state = State;
                    var trigger = ToStateText(newEvent);
                    switch (trigger.Text.ToLowerInvariant())
                    {
                        case "result":
                            StateMachine.CurrentState = new PausedTriggeredFileState(StateMachine);
                            break;
                        case "error":
                            TraceBase<TraceClientModuleInfo>.Error("TriggeredFileStateMachine doesn't produce a result!");
                            StateMachine.CurrentState = new PausedTriggeredFileState(StateMachine);
                            break;
                    }
                }


                /// <summary>
                /// The first step emits the event stream at once. Later steps re-check every half
                /// TriggerInterval, or every 60 s when it is not positive; a 60 s interval, for
                /// example, gives 30 s.
                /// </summary>
                public override TimeSpan TimeSelect()
                {
                    var waitTime = StateMachine.TriggeredFileDefinition.TriggerInterval.TotalMilliseconds > 0
                        ? StateMachine.TriggeredFileDefinition.TriggerInterval.TotalMilliseconds / 2
                        : 60_000;
                    return iterationCount < 1 ? TimeSpan.Zero : TimeSpan.FromMilliseconds(waitTime);
                }
            }
        }
    }
}
