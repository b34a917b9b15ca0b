/*
 * Turns messages from a message source into events reported through the framework node manager.
 * Startup finds the KRC controller node and marks it as an event notifier. It registers the
 * provider, subscribes AddNewMessage to the message stream and then makes one blocking ShowVar
 * call. Stateless messages go out once as plain events. Stateful ones are kept as condition models
 * in a concurrent dictionary: reported enabled on Add, and disabled and dropped on Revoke.
 * ConditionRefresh replays the source's currently active messages as enabled conditions, and a
 * static lock serializes every change to a condition model together with the event built from it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.Windows.KSS.Cross;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using TorteRen.Framework.DataInfo.Event;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using NormeTra.UaServer;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;
using ObjectTypeIds = Landalia.UaLandaliaRobotics.ObjectTypeIds;

namespace TorteRen.Framework.Components.Windows.KSS
{
    /// <summary>The event provider for KRC signals.</summary>
    [UsedImplicitly]
    public class KrcEventProvider : IStructureProvider, IConditionRefresh
    {
        /// <summary>
        /// Static, so it is shared by every instance of the provider. It keeps the field changes in
        /// CreateGenericEvent and the event snapshot taken from them in one critical section.
        /// </summary>
        private static readonly object MessageLock = new object();

        private readonly Cross.CrossMessagesSource messagesSource;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        
        /// <summary>
        /// Holds stateful messages that were added and not yet revoked. The key is the node id
        /// built from handle and message id, so an Add and its Revoke meet on the same entry.
        /// </summary>
        private readonly ConcurrentDictionary<NodeId, ConditionModel> conditionMessages = new ConcurrentDictionary<NodeId, ConditionModel>();
        
        /// <summary>
        /// Subscription to the message stream created in Startup; disposing it in Shutdown stops
        /// AddNewMessage from being fed.
        /// </summary>
        private IDisposable disposable;
        private IFrameworkNodeManager nodeManager;
        private ObjectNode sourceNode;

        /// <summary>Initializes a new instance of the <see cref="KrcEventProvider" /> class.</summary>
        /// <param name="messagesSource">The message source.</param>
        /// <param name="userAccessManager">The user access manager.</param>
        public KrcEventProvider(
            Cross.CrossMessagesSource messagesSource,
            ITelbeliaUserAccessManager userAccessManager)
        {
            this.messagesSource = messagesSource;
            this.userAccessManager = userAccessManager;
        }

        /// <inheritdoc />
        public void ConditionRefresh(RequestContext context, NodeId notifierId, MonitoredItemHandle itemHandle, EventNotificationEventHandler callback)
        {
            // A refresh that arrives before Startup, or when no controller node was found, reports
            // nothing.
            if (this.sourceNode == null)
            {
                return;
            }

            // Builds fresh condition models from the source's active list rather than reading
            // conditionMessages, so the refresh mirrors what the source currently holds.
            foreach (var messageArgs in this.messagesSource.GetActiveMessages())
            {
                // Same name and node id construction as AddNewMessage, so a refreshed condition
                // carries the id it was first reported with; for example, handle 7 with message id
                // "X" gives the name "7_X".
                var name = string.Format("{0}_{1}", messageArgs.MsgData.Handle, messageArgs.MsgData.MessageId);
                NodeId messageId = ParsedNodeId.Construct(1, this.sourceNode.NodeId.Identifier.ToString(), this.nodeManager.DefaultNamespaceIndex, name);

                GenericEvent genericEvent = CreateGenericEvent(this.nodeManager, CreateConditionalMessage(this.sourceNode, messageId, messageArgs.MsgData), true);
                callback(context, itemHandle, genericEvent, false);
            }
        }

        /// <inheritdoc />
        public void Startup(IStructureProviderManager frameworkNodeManager)
        {
            // The cast-or-throw raises ArgumentNullException for a null manager and also for one
            // that does not implement IFrameworkNodeManager.
            this.nodeManager = frameworkNodeManager as IFrameworkNodeManager ?? throw new ArgumentNullException(nameof(frameworkNodeManager));
            
            // This may be null when the address space has no KRC controller node. Only the
            // notifier setup below is skipped then, and message handling later skips messages
            // and refreshes.
            this.sourceNode = this.nodeManager.Server.FindNode<ObjectNode>(ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC);

            if (this.sourceNode != null)
            {
                // Marks the node as an event notifier. The HasNotifier reference then ties it to
                // the Server object so that events reported on it can be subscribed to from there.
                this.sourceNode.EventNotifier = 1;
                this.nodeManager.AddReference(this.nodeManager.Server.DefaultRequestContext, this.sourceNode.NodeId, ReferenceTypeIds.HasNotifier, true, NormeTra.UaBase.ObjectIds.Server, true);
            }

            // Registration and the subscription both come after nodeManager and sourceNode are
            // set, because AddNewMessage and ConditionRefresh read both fields.
            this.nodeManager.Register(this);
            this.disposable = this.messagesSource.InitializeMessages().Subscribe(this.AddNewMessage);
            
            // Blocks Startup until the ShowVar call returns or fails; the two caught failure types
            // are only logged, so startup still completes.
            this.WaitForCross();
        }

        /// <inheritdoc />
        public void BeforeReconfig()
        {
        }

        /// <inheritdoc />
        public string DisplayName => nameof(KrcEventProvider);

        /// <inheritdoc />
        public void AfterReconfig()
        {
        }

        /// <inheritdoc />
        public System.Threading.Tasks.Task CreateAsync()
        {
            // Does no work of its own; the elapsed time in the log is the fixed text 0[ms].
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(this.DisplayName + " started.");
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(this.DisplayName + " finished 0[ms].");

            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <inheritdoc />
        public void Shutdown()
        {
            // Unregisters before disposing the subscription. A null subscription is tolerated, but
            // nodeManager must have been set by Startup.
            this.nodeManager.UnRegister(this);
            this.disposable?.Dispose();
        }

        /// <summary>
        /// When enable is false the condition is reported with severity 100 and disabled. Retain is
        /// cleared only if EnabledState reads as disabled after Disable. Time is read first
        /// and written back after Enable or Disable, so the event keeps the message's own
        /// timestamp.
        /// </summary>
        private static GenericEvent CreateGenericEvent(IStructureProviderManager nodeManager, ConditionModel message, bool enable)
        {
            GenericEvent genericEvent;
            DateTime time = message.Time;
            lock (MessageLock)
            {
                // LastSeverity takes the current severity before the disable branch overwrites it,
                // so a disable event still carries the message's previous severity there.
                message.LastSeverity.Value = message.Severity;
                message.LastSeverity.SourceTimestamp = message.Time;

                if (enable)
                {
                    message.Retain = true;
                    message.Enable(nodeManager.Server.DefaultRequestContext);
                    message.Time = time;
                }
                else
                {
                    message.Severity = 100;
                    message.Disable(nodeManager.Server.DefaultRequestContext);
                    if (!message.EnabledState.Id)
                    {
                        message.Retain = false;
                    }

                    message.Time = time;
                }

                // The event is created inside the lock, so it reflects exactly the state written
                // above.
                genericEvent = message.CreateEvent(nodeManager.Server.FilterManager);
            }

            return genericEvent;
        }

        private static string GetNotificationId(EventData eventData)
        {
            // Ids beginning with "KSS" (culture-invariant, case-sensitive) are used as they are.
            // Any other id is prefixed with its Source, and every match of
            // CrossMessagesSource.Regex is removed from it.
            if (!eventData.MessageId.StartsWith("KSS", StringComparison.InvariantCulture))
            {
                return eventData.Source + CrossMessagesSource.Regex.Replace(eventData.MessageId, string.Empty);
            }

            return eventData.MessageId;
        }

        private static TimeZoneDataType GetTimeZoneData(DateTime dateTime)
        {
            // The offset is the local UTC offset in minutes at that time, truncated by the cast; a
            // one-hour offset gives 60.
            return new TimeZoneDataType
            {
                Offset = (short)TimeZoneInfo.Local.GetUtcOffset(dateTime).TotalMinutes,
                DaylightSavingInOffset = dateTime.IsDaylightSavingTime()
            };
        }

        private void AddNewMessage(MessageEventArgs args)
        {
            if (this.sourceNode == null)
            {
                return;
            }

            // Stateless messages are not stored and have no revoke; each is reported once as a
            // plain event.
            if (args.MsgData.IsStateLess())
            {
                var genericEvent = this.CreateEvent(this.sourceNode, args.MsgData);
                this.nodeManager.ReportEvent(this.sourceNode.NodeId, genericEvent);
                return;
            }

            var name = string.Format("{0}_{1}", args.MsgData.Handle, args.MsgData.MessageId);
            NodeId messageId = ParsedNodeId.Construct(1, this.sourceNode.NodeId.Identifier.ToString(), this.nodeManager.DefaultNamespaceIndex, name);

            // Mode carries both the event kind and the message category as flags. This mask keeps
            // only the kind, while CreateConditionalMessage uses the other mask for the category.
            var eventMode = args.MsgData.Mode & KrcEventData.EventMode.FilterEventType;
            switch (eventMode)
            {
                case KrcEventData.EventMode.Add:
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Add MessageId=" + args.MsgData.MessageId + ", Message=" + args.MsgData.Message);
                    var conditionMessage = this.CreateConditionalMessage(this.sourceNode, messageId, args.MsgData);
                    // A second Add for a key that is already present is ignored without any event,
                    // so each condition is reported enabled only once.
                    if (this.conditionMessages.TryAdd(messageId, conditionMessage))
                    {
                        this.ReportMessageEnabledState(conditionMessage, true);
                    }
                    break;
                case KrcEventData.EventMode.Revoke:
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Revoke MessageId=" + args.MsgData.MessageId + ", Message=" + args.MsgData.Message);
                    // Revoking a key that is unknown only logs a line; no event is raised.
                    this.RemoveMessage(messageId);
                    break;
                default:
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Notification with id " + args.MsgData.MessageId + " is invalid!");
                    break;
            }
        }

        private ConditionModel CreateConditionalMessage(ObjectNode eventSourceNode, NodeId messageId, KrcEventData krcEventData)
        {
            // The model starts with EnabledState Disabled (Id false). CreateGenericEvent with
            // enable true then calls Enable, which turns it into an active condition. Time is
            // converted to UTC, while LocalTime records the offset of the original local time.
            var conditionMessage = new NotificationConditionModel
            {
                NodeId = messageId,
                EventType = ObjectTypeIds.NotificationConditionType.ToNodeId(this.nodeManager.Server.NamespaceUris),
                SourceNode = eventSourceNode.NodeId,
                SourceName = eventSourceNode.BrowseName.Name,
                Severity = (ushort) krcEventData.Severity,
                ConditionName = krcEventData.MessageId,
                ConditionClassId = NormeTra.UaBase.ObjectTypeIds.ProcessConditionClassType,
                ConditionClassName = "ProcessConditionClassType",
                Retain = true,
                EnabledState =
                {
                    Value = "Disabled",
                    Id = false
                },
                TranslationKey = krcEventData.LocalizedText.Key,
                NotificationId = GetNotificationId(krcEventData),
                NotificationCategory = (krcEventData.Mode & KrcEventData.EventMode.FilterMessageType).ToString(),
                Message = krcEventData.LocalizedText,
                Parameter = krcEventData.Parameter,
                Time = krcEventData.LocalTime.ToUniversalTime(),
                LocalTime = GetTimeZoneData(krcEventData.LocalTime),
                BlockReaction = krcEventData.BlockReaction,
                StopReaction = krcEventData.StopReaction,
                NodeAccessInfo = eventSourceNode.Permissions
            };
            
            return conditionMessage;
        }

        private GenericEvent CreateEvent(ObjectNode eventSourceNode, KrcEventData krcEventData)
        {
            // Looks up the namespace index by its URI on each call; it qualifies the event type
            // and the custom fields below.
            var robot = (ushort) this.nodeManager.Server.NamespaceUris.IndexOf(@"http://landalia.com/UA/Robotics/");

            var genericEvent = new GenericEvent(this.nodeManager.Server.FilterManager);
            var eventType = new NodeId(1000u, robot);
            // The event source is the fixed KRC object id, not the parameter node, and the
            // severity is always Medium whatever severity the message carries.
            genericEvent.Initialize(null, eventType, ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(this.nodeManager.Server.NamespaceUris), "KRC", EventSeverity.Medium, krcEventData.LocalizedText);
            // Time and LocalTime use unqualified names, unlike the fields below, which are
            // qualified with the robot namespace index.
            genericEvent.Set(genericEvent.ToPath(new QualifiedName("Time")), new Variant(krcEventData.LocalTime.ToUniversalTime()));

            genericEvent.Set(genericEvent.ToPath(new QualifiedName("LocalTime")), new Variant(GetTimeZoneData(krcEventData.LocalTime)));

            genericEvent.Set(genericEvent.ToPath(new QualifiedName("NotificationId", robot)), new Variant(GetNotificationId(krcEventData)));

            genericEvent.Set(genericEvent.ToPath(new QualifiedName("TranslationKey", robot)), new Variant(krcEventData.LocalizedText.Key));

            genericEvent.Set(genericEvent.ToPath(new QualifiedName("Parameter", robot)), new Variant(krcEventData.Parameter));

            genericEvent.Set(genericEvent.ToPath(new QualifiedName("NotificationCategory", robot)), new Variant((krcEventData.Mode & KrcEventData.EventMode.FilterMessageType).ToString()));

            // Permissions are only refreshed when they are of this type; either way, the node's
            // current permissions are attached to the event.
            if (eventSourceNode.Permissions is TorteRen.Framework.Components.UserAccess.TelbeliaNodeAccessInfo)
            {
                this.userAccessManager.UpdatePermissions(eventSourceNode);
            }
                
            genericEvent.NodeAccessInfo = eventSourceNode.Permissions;
            return genericEvent;
        }

        private void RemoveMessage(NodeId messageId)
        {
            // TryRemove lets only one of several Revokes for the same key raise the disabled
            // event.
            if (this.conditionMessages.TryRemove(messageId, out var conditionMessage))
            {
                this.ReportMessageEnabledState(conditionMessage, false);
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"UaRoboticsNodeManager RemoveMessage: Message {messageId} could not be removed.");
            }
        }

        private void ReportMessageEnabledState(ConditionModel message, bool enable)
        {
            if (this.sourceNode.Permissions is TorteRen.Framework.Components.UserAccess.TelbeliaNodeAccessInfo)
            {
                this.userAccessManager.UpdatePermissions(this.sourceNode);
            }
                
            // Enabling or disabling goes through the shared lock in CreateGenericEvent; the
            // event's access info is then set from the source node's permissions, refreshed just
            // above.
            GenericEvent genericEvent = CreateGenericEvent(this.nodeManager, message, enable);
            genericEvent.NodeAccessInfo = this.sourceNode.Permissions;
            // Reports on the event's own SourceNode, which is the source node id set when the
            // condition model was created.
            this.nodeManager.ReportEvent(genericEvent.SourceNode, genericEvent);
        }

        private void WaitForCross()
        {
            // Measures how long the first call takes, for the log lines below.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.System("Cross connecting ... (ShowVar $MODE_OP)");
                // The result is discarded; the call only serves to show that the connection works.
                Cross.CrossKrc.KrcVariableCommands.ShowVar("$MODE_OP", new NullObjects.NullKrlCounter());
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.System($"*********** Cross Connected after {stopwatch.ElapsedMilliseconds} [ms] ***********");

            }
            catch (COMException e)
            {
                // Only COMException and KrcException are caught here; any other exception
                // propagates out of Startup.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, $"Cannot connect to Cross Service after {stopwatch.ElapsedMilliseconds}!");
            }
            catch (KrcException e)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, $"Cannot connect to Cross Service after {stopwatch.ElapsedMilliseconds}!");
            }
            finally
            {
                stopwatch.Stop();
            }
        }
    }
}
