/*
 * Exposes one Windows event log as OPC UA events, both live through an EventLogWatcher and as
 * paged history reads through EventLogContinuationPoint objects. Bind must run before any event is
 * built: on its first call it stores the node manager and lets Init fill the shared Filter and the
 * qualified field names that CreateOpcEvent uses as keys. Each record becomes a GenericEvent in
 * one of two ways. Descriptions starting with "<LE>" are parsed as a LogEntry and translated
 * through the resource managers; all others use the formatted Windows description. History pages
 * are read lazily, filtered by the request's where clause, and cut to the requested page size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Components.UserAccess;
using TorteRen.Framework.DataInfo.Event;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;
using NormeTra.UaBase;
using NormeTra.UaServer;
using RoboticsObjectTypeIds = Landalia.UaLandaliaRobotics.ObjectTypeIds;
using Trace = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.Components.Windows.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.Components.Windows.EventLog
{
    /// <summary>
    /// The constructor registers the instance as both its EventAccessor and its
    /// HistoryEventAccessor, so every live and history access on this data info ends up in this
    /// class's own methods.
    /// </summary>
    public class WinEventDataDataInfo : EventDataInfo<WinEventSourceProfile>, IHistoryEventAccessor
    {
        /// <summary>
        /// Counts StartLogWatcher calls not yet matched by StopLogWatcher. The watcher is created
        /// when the count goes from 0 to 1 and disposed when it returns to 0.
        /// </summary>
        public int LogWatcherCount = 0;
        /// <summary>
        /// Inserted between module and message number in translation keys, but only for the
        /// CrossMeld module, giving keys such as "CrossMeld#M_17".
        /// </summary>
        private const string KeyPrefix = "M_";
        private const string KssModuleName = "CrossMeld";
        /// <summary>
        /// Stands in as the module shortcut for CrossMeld when the resource manager has none.
        /// Notification ids starting with it are returned without the source prefix.
        /// </summary>
        private const string KssShortCut = "KSS";
        /// <summary>
        /// Removes the leading run of letters and spaces together with the zeros right after it.
        /// For example, "AB0042" matches "AB00" and leaves "42".
        /// </summary>
        private readonly Regex regex = new Regex(@"^[a-z A-Z]+[0]*");
        private readonly IClock clock;
        private readonly IKxrResourceManager kxrResourceManager;
        /// <summary>
        /// Serializes the creation of history read requests, which all share this instance's state.
        /// </summary>
        private readonly object sync = new object();
        private readonly ITelbeliaUserAccessManager userAccessManager;
        private readonly NormeTra.UaServer.ServerManager serverManager;
        /// <summary>
        /// These names are set by Init from AddField and serve as keys for GenericEvent.Set. They
        /// stay null until the first Bind.
        /// </summary>
        private QualifiedName notificationCategoryName;
        private QualifiedName notificationIdName;
        private NodeId notificationTypeId;
        private QualifiedName parameterName;
        private QualifiedName receiveTimeName;
        private QualifiedName severityName;
        private QualifiedName timeName;
        private QualifiedName translationKeyName;

        public WinEventDataDataInfo([NotNull] DataAddress address, [NotNull] IKxrResourceManager kxrResourceManager,
            IClock clock, string logName, ITelbeliaUserAccessManager userAccessManager, NormeTra.UaServer.ServerManager serverManager)
            : base(address, WinEventSourceProfile.Instance)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            LogName = logName;
            this.clock = clock;
            this.userAccessManager = userAccessManager;
            this.serverManager = serverManager;
            // Starts empty; Init appends all select clauses on the first Bind.
            Filter = new EventFilter();

            EventAccessor = this;
            HistoryEventAccessor = this;
            // Only this dependency and address are checked for null; clock, userAccessManager and
            // serverManager are stored as passed.
            this.kxrResourceManager = kxrResourceManager ?? throw new ArgumentNullException(nameof(kxrResourceManager));
        }

        /// <summary>
        /// Builds a continuation point from the request's time range, page size and filter, then
        /// reads the first page into it. The empty events list is replaced by
        /// CalculateEventLogContinuationPoint.
        /// </summary>
        public HistoryEventReadRequest CreateHistoryReadRequest(RequestContext context, ReadEventDetails details,
            HistoryEventHandle handle)
        {
            IList<HistoryEventFieldList> events = new List<HistoryEventFieldList>();

            lock (sync)
            {
                bool found;
                // The query and its found flag are handed unchanged to the continuation point,
                // which later creates the reader from them.
                var query = EventLogContinuationPoint.CreateQuery(details.StartTime, details.EndTime, out found);

                var eventLogContinuationPoint = new EventLogContinuationPoint(this, details.NumValuesPerNode,
                    details.Filter, LogName, query, found, events);
                return CalculateEventLogContinuationPoint(context, eventLogContinuationPoint);
            }
        }

        /// <summary>
        /// Only continuation points made by this class can be continued; any other request type
        /// yields null. The same object is read again, starting from the Bookmark that the previous
        /// page stored on it.
        /// </summary>
        public HistoryEventReadRequest ContinueHistoryReadRequest(RequestContext context,
            HistoryEventReadRequest request)
        {
            if (!(request is EventLogContinuationPoint eventLogContinuationPoint))
            {
                return null;
            }

            return CalculateEventLogContinuationPoint(context, eventLogContinuationPoint);
        }

        /// <summary>
        /// Created by Init. It is used for events built without an explicit filter manager, which
        /// is the case for history reads.
        /// </summary>
        public FilterManager EventFilterManager { get; set; }

        /// <summary>
        /// Binds the log to its node. Only the first call sets the node manager and builds the
        /// filter; later calls only change SourceId. The provider binds each log when it creates
        /// its node, so history reads work without a watcher.
        /// </summary>
        public void Bind(BaseNodeManager nodeManager, NodeId sourceNodeId)
        {
            SourceId = sourceNodeId;
            if (NodeManager is null)
            {
                NodeManager = nodeManager;
                Init();
            }
        }

        /// <summary>
        /// Binding first guarantees that NodeManager and the select clauses exist before the first
        /// record arrives. Only the first caller creates the watcher; later callers only raise the
        /// count.
        /// </summary>
        public void StartLogWatcher(BaseNodeManager nodeManager, NodeId sourceNodeId)
        {
            Bind(nodeManager, sourceNodeId);

            LogWatcherCount++;
            if (LogWatcherCount == 1)
            {
                LogWatcher = new EventLogWatcher(LogName);
                // Records that are not EventLogRecord are ignored. Live events use the server's
                // FilterManager rather than EventFilterManager.
                LogWatcher.EventRecordWritten += (sender, e) =>
                {
                    if (e.EventRecord is EventLogRecord record)
                    {

                            var opcEvent = CreateOpcEvent(record, NodeManager.Server.FilterManager);
                            // The node is looked up from the event's own SourceNode, which
                            // Initialize set from SourceId.
                            var sourceNode = NodeManager.FindInMemoryNode(opcEvent.SourceNode);
                            // Nodes carrying TelbeliaNodeAccessInfo go through UpdatePermissions
                            // before their permissions are attached to the reported event.
                            if (sourceNode.Permissions is TelbeliaNodeAccessInfo)
                            {
                                userAccessManager.UpdatePermissions(sourceNode, false);
                            }
                            opcEvent.NodeAccessInfo = sourceNode.Permissions;
                            NodeManager.ReportEvent(opcEvent.SourceNode, opcEvent);
                    }
                };

                // The handler is attached before enabling, so the first record written after this
                // point already reaches it.
                LogWatcher.Enabled = true;
            }
        }

        public void StopLogWatcher()
        {
            // The watcher is disposed only when the last outstanding start is undone. The
            // LogWatcher property keeps its reference after disposal.
            LogWatcherCount--;
            if (LogWatcherCount == 0)
            {
                LogWatcher?.Dispose();
            }
        }

        public EventFilter Filter { get; }
        public string LogName { get; set; }
        public EventLogWatcher LogWatcher { get; set; }
        public NodeId SourceId { get; set; }
        private BaseNodeManager NodeManager { get; set; }

        /// <summary>
        /// Returns a new array holding arrayA followed by arrayB. For example, 6 bytes and 8 bytes
        /// give 14 bytes, with arrayB starting at index 6.
        /// </summary>
        private static byte[] ConcatByteArrays(byte[] arrayA, byte[] arrayB)
        {
            var arrayC = new byte[arrayA.Length + arrayB.Length];
            Buffer.BlockCopy(arrayA, 0, arrayC, 0, arrayA.Length);
            Buffer.BlockCopy(arrayB, 0, arrayC, arrayA.Length, arrayB.Length);
            return arrayC;
        }

        /// <summary>
        /// Produces one field per select clause, in the filter's clause order, by evaluating each
        /// clause against the event with e.Get.
        /// </summary>
        private static HistoryEventFieldList GetEventFields(EventFilter filter, GenericEvent e)
        {
            var result = new HistoryEventFieldList();
            foreach (var variant in filter.SelectClauses.Select(e.Get))
            {
                result.EventFields.Add(variant);
            }

            return result;
        }

        /// <summary>
        /// The event id is the ASCII bytes of the log name followed by the 8 bytes of the record id
        /// in machine byte order; a missing record id counts as 0. For example, "System" with any
        /// id gives 6 + 8 = 14 bytes.
        /// </summary>
        private static byte[] GetEventId(EventLogRecord record)
        {
            var sourceArray = Encoding.ASCII.GetBytes(record.LogName);
            var bytes = BitConverter.GetBytes(record.RecordId.GetValueOrDefault());

            var buffer = ConcatByteArrays(sourceArray, bytes);
            return buffer;
        }

        private static string GetMessage(IKxrResourceManager rc, string messageDataDbModuleName, string messageDataDbMessage, string[] usedParameters, string languageId)
        {
            // The looked-up text is returned whatever the success flag of TryGetString says.
            rc.TryGetString(messageDataDbModuleName, messageDataDbMessage, languageId, usedParameters, null, out var text, true);

            return text;
        }

        /// <summary>
        /// Falls back to joining all string-valued properties when the description cannot be
        /// formatted. With no such properties it returns a fixed placeholder text.
        /// </summary>
        private static LocalizedText GetMessage(EventLogRecord record)
        {
            try
            {
                return new LocalizedText(record.FormatDescription());
            }
            catch (EventLogException)
            {
                var strProperties =
                    record.Properties.Where(property => property.Value is string).ToList();

                return strProperties.Count > 0
                    ? new LocalizedText(strProperties.Aggregate("", (s, property) => s + property.Value)
                        .ToString())
                    : new LocalizedText("<No Message defined>");
            }
        }

        /// <summary>
        /// Works like GetMessage, but returns null instead of a placeholder and tolerates a null
        /// Properties list. Its result only decides whether the record holds a LogEntry.
        /// </summary>
        private static string GetRawMessage(EventRecord record)
        {
            try
            {
                return record.FormatDescription();
            }
            catch (EventLogException)
            {
                var strProperties =
                    record.Properties?.Where(property => property.Value is string).ToList();

                return strProperties?.Count > 0
                    ? strProperties.Aggregate("", (s, property) => s + property.Value).ToString()
                    : null;
            }
        }

        private static NotificationInfoEventArgs.NotificationSeverity GetSeverity(EventRecord record)
        {
            // A missing Level becomes -1 and lands in the default case, Medium. Under the standard
            // Windows levels, Critical (1) maps to Max, Error (2) to MediumHigh, Warning (3) to
            // Medium, Informational (4) and LogAlways (0) to Low, and Verbose (5) to Min.
            switch ((int)(record.Level ?? -1))
            {
                case 0:
                case 4:
                    return NotificationInfoEventArgs.NotificationSeverity.Low;
                case 1:
                    return NotificationInfoEventArgs.NotificationSeverity.Max;
                case 2:
                    return NotificationInfoEventArgs.NotificationSeverity.MediumHigh;
                case 3:
                    return NotificationInfoEventArgs.NotificationSeverity.Medium;
                case 5:
                    return NotificationInfoEventArgs.NotificationSeverity.Min;
                default:
                    return NotificationInfoEventArgs.NotificationSeverity.Medium;
            }
        }

        /// <summary>
        /// Returns one string per parameter. Text database keys are resolved in the given language;
        /// all other parameters are copied as they are.
        /// </summary>
        private static string[] GetUsedParameters(IKxrResourceManager rc, LogEntry msgData, string languageId)
        {
            var usedParameter = new string[msgData.Parameters.Length];
            for (var i = 0; i < msgData.Parameters.Length; ++i)
            {
                if (msgData.Parameters[i].IsTextDatabaseKey)
                {
                    // The leading '%' is dropped and the key is split at the first '#'. For
                    // example, "%Core#Ready" looks up "Ready" in module "Core", while "%Ready"
                    // looks up "Ready" in the entry's own module.
                    var param = msgData.Parameters[i].Text.TrimStart('%');
                    var keyIndex = param.IndexOf('#');

                    var paramModul = keyIndex >= 0 ? param.Substring(0, keyIndex) : msgData.Module;
                    var paramText = keyIndex >= 0 ? param.Substring(keyIndex + 1) : param;

                    string returnText;
                    if (!rc.TryGetString(paramModul, paramText, languageId, out returnText, false))
                    {
                        // If the lookup fails, the untouched original text, including any '%', is
                        // kept.
                        usedParameter[i] = msgData.Parameters[i].Text;
                    }
                    else
                    {
                        usedParameter[i] = returnText;
                    }
                }
                else
                {
                    usedParameter[i] = msgData.Parameters[i].Text;
                }
            }

            return usedParameter;
        }

        /// <summary>
        /// Normalizes key parameters to the "Module#Key" form without resolving them. For example,
        /// "%Ready" in module "Arm" becomes "Arm#Ready", and "%Core#Ready" becomes "Core#Ready".
        /// </summary>
        private static string[] GetParameters(LogEntry msgData)
        {
            var usedParameter = new string[msgData.Parameters.Length];
            for (var i = 0; i < msgData.Parameters.Length; ++i)
            {
                if (msgData.Parameters[i].IsTextDatabaseKey)
                {
                    var param = msgData.Parameters[i].Text.TrimStart('%');
                    var keyIndex = param.IndexOf('#');

                    usedParameter[i] = keyIndex >= 0 ? param : $"{msgData.Module}#{param}";
                }
                else
                {
                    usedParameter[i] = msgData.Parameters[i].Text;
                }
            }


            return usedParameter;
        }

        /// <summary>
        /// Appends one select clause to Filter and returns the name to use with GenericEvent.Set.
        /// An empty browse path adds a NodeId clause on ConditionType and returns null. Any other
        /// path adds a Value clause with a one-step browse path in the namespace of the event type.
        /// </summary>
        private QualifiedName AddField(RequestContext context, string browsePath, ExpandedNodeId exEventType)
        {
            // The expanded id is resolved against the server's namespace table, so the browse name
            // gets that namespace's index.
            var typeDefinitionId = exEventType.ToNodeId(context.Server.NamespaceUris);

            var clause = new SimpleAttributeOperand
            {
                TypeDefinitionId = typeDefinitionId,
                AttributeId = string.IsNullOrEmpty(browsePath) ? Attributes.NodeId : Attributes.Value
            };

            if (string.IsNullOrEmpty(browsePath))
            {
                clause.TypeDefinitionId = ObjectTypeIds.ConditionType;
                Filter.SelectClauses.Add(clause);
                return null;
            }

            try
            {
                var relativePath = new QualifiedName(browsePath, typeDefinitionId.NamespaceIndex);
                clause.BrowsePath.Add(relativePath);
                Filter.SelectClauses.Add(clause);
                return relativePath;
            }
            catch (Exception e)
            {
                // On failure the error is logged and null is returned in place of a name.
                Trace.Error(e, "Unexpected error parsing BrowsePath in event history file. BrowsePath='{0}'",
                    browsePath);
                return null;
            }
        }

        private HistoryEventReadRequest CalculateEventLogContinuationPoint(RequestContext context,
            EventLogContinuationPoint eventLogContinuationPoint)
        {
            // Events are turned into field lists with the request's own filter, not with the class
            // Filter, so the fields follow the client's select clauses.
            var wrappers = GetEventRecords(context, eventLogContinuationPoint);

            eventLogContinuationPoint.Events = wrappers.Select(ge => GetEventFields(eventLogContinuationPoint.Filter, ge)).ToList();

            return eventLogContinuationPoint;
        }

        private GenericEvent CreateOpcEvent(EventLogRecord record)
        {
            return CreateOpcEvent(record, null);
        }

        /// <summary>
        /// When filterManager is null, EventFilterManager is used. Both paths set Time, ReceiveTime
        /// and Severity through the names Init stored.
        /// </summary>
        private GenericEvent CreateOpcEvent(EventLogRecord record, FilterManager filterManager)
        {
            var genericEvent = new GenericEvent(filterManager ?? EventFilterManager);
            var rawMessage = GetRawMessage(record);
            LogEntry eventMessageData = null;
            // Only descriptions starting with "<LE>" are parsed as a LogEntry; everything else
            // takes the plain path below.
            if (!string.IsNullOrEmpty(rawMessage) && rawMessage.StartsWith("<LE>"))
            {
                eventMessageData = LogEntry.Parse(rawMessage);
            }

            if (eventMessageData is null)
            {
                genericEvent.Initialize(GetEventId(record),
                    notificationTypeId,
                    SourceId,
                    LogName,
                    EventSeverity.Medium,
                    GetMessage(record));
                genericEvent.Time = GetSourceTime(record);

                genericEvent.Set(timeName.ToString(), genericEvent.Time);
                // ReceiveTime falls back to the clock when the record has no creation time.
                genericEvent.Set(receiveTimeName.ToString(), record.TimeCreated ?? clock.UtcNow);
                genericEvent.Set(severityName.ToString(), (ushort)GetSeverity(record));
            }
            else
            {
                // For each active locale that has no translation yet, the format text from
                // kxrResourceManager is added to the server's resource manager under the
                // translation key.
                var translationKey = GetTranslationKey(eventMessageData);
                if (serverManager is TelbeliaServerManager telbeliaServerManager)
                {
                    foreach (var langageId in telbeliaServerManager.ActiveLocals)
                    {
                        var cultureInfo = CultureInfo.GetCultureInfo(langageId);
                        // A neutral culture such as "de" is replaced by the first specific culture
                        // with the same two-letter language, and the text is stored under that
                        // culture's name.
                        if (cultureInfo.IsNeutralCulture)
                        {
                            cultureInfo =
                                CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault(info =>
                                    info.TwoLetterISOLanguageName == cultureInfo.TwoLetterISOLanguageName);
                        }

                        var message = telbeliaServerManager.ResourceManager
                            .Translate(new[] { langageId }, translationKey, string.Empty);
                        // Locales that already translate the key are skipped, and so are neutral
                        // cultures with no specific match.
                        if (!string.IsNullOrEmpty(message.Text) || cultureInfo is null)
                        {
                            continue;
                        }

                        var logMessage =
                            GetMessageFormat(kxrResourceManager, cultureInfo.Name, eventMessageData);

                        telbeliaServerManager.ResourceManager.Add(translationKey, cultureInfo.Name,
                            logMessage);
                    }
                }


                // The event's message itself is always built in en-US: resolved parameters are
                // filled into the en-US format, and the text carries the translation key and the
                // parameters with it.
                var usedParameterFromResourceManager = GetUsedParameters(kxrResourceManager, eventMessageData, "en-US").ToArray();
                var localizedTextFromResourceManager = new LocalizedText(translationKey, "en-US",
                   GetMessage(kxrResourceManager, eventMessageData.Module, eventMessageData.DataBaseKey, usedParameterFromResourceManager, "en-US"), usedParameterFromResourceManager.Cast<object>().ToArray());

                genericEvent.Initialize(GetEventId(record),
                    notificationTypeId,
                    SourceId,
                    LogName,
                    EventSeverity.Medium,
                    localizedTextFromResourceManager);
                genericEvent.Time = GetSourceTime(record, eventMessageData);
                genericEvent.Set(timeName.ToString(), genericEvent.Time);
                genericEvent.Set(receiveTimeName.ToString(), record.TimeCreated ?? clock.UtcNow);
                genericEvent.Set(severityName.ToString(), (ushort)GetSeverity(record));
                genericEvent.Set(notificationIdName.ToString(), GetNotificationId(kxrResourceManager, eventMessageData));
                genericEvent.Set(notificationCategoryName.ToString(),
                    "Information");
                genericEvent.Set(translationKeyName.ToString(), translationKey);
                // The Parameter field holds the raw parameter texts, not the values resolved for
                // the message.
                genericEvent.Set(parameterName.ToString(),
                    eventMessageData.Parameters.Select(parameter => parameter.Text).ToArray());
            }

            // This needs Init to have set NodeManager, which Bind does.
            var node = NodeManager.FindInMemoryNode(SourceId);
            if (node.Permissions is TelbeliaNodeAccessInfo)
            {
                userAccessManager.UpdatePermissions(node, false);
            }

            genericEvent.NodeAccessInfo = node.Permissions;
            return genericEvent;
        }

        private static string GetMessageFormat(IKxrResourceManager kxrResourceManager, string languageId, LogEntry record)
        {
            // The format text is returned whatever the success flag of TryGetString says.
            kxrResourceManager.TryGetString(record.Module, record.DataBaseKey, languageId, out string logMessage, true);

            return logMessage;
        }

        /// <summary>
        /// Records are pulled lazily from a reader that Observable.Using disposes when the sequence
        /// ends; ReadEvent returning null ends reading. TakeWhile counts only events that passed
        /// the where clause. With NumValuesPerNode 10, the eleventh match stops the page, and 0
        /// means no limit. ToList blocks until the page is complete.
        /// </summary>
        private IList<GenericEvent> GetEventRecords(RequestContext context,
            EventLogContinuationPoint continuationPoint)
        {
            try
            {
                return Observable.Using(
                        continuationPoint.CreateReader,
                        reader => Observable.Generate(
                                reader.ReadEvent(),
                                record => record != null,
                                record => reader.ReadEvent(),
                                record => record as EventLogRecord)
                            .Select(record => (record, genericEvent: CreateOpcEvent(record)))
                            .Where(read =>
                                FilterManager.Evaluate(context, continuationPoint.Filter.WhereClause, read.genericEvent))
                            .TakeWhile((read, count) =>
                                count < continuationPoint.NumValuesPerNode ||
                                continuationPoint.NumValuesPerNode == 0)
                            // Only events that are returned move the bookmark, so the next page
                            // continues right after the last one returned.
                            .Do(read => continuationPoint.Bookmark = read.record.Bookmark)
                            .Select(read => read.genericEvent))
                    .ToEnumerable()
                    .ToList();
            }
            catch (EventLogNotFoundException e)
            {
                // A missing log yields an empty page; any other exception reaches the caller.
                Trace.Error(e, "Error while reading the history events from log {0}", continuationPoint.LogPath);
                return new List<GenericEvent>();
            }
        }

        /// <summary>
        /// The id is built from the module shortcut and the message number. Shortcuts starting with
        /// KSS are returned whole. Any other result has its letter prefix and leading zeros
        /// stripped and the entry's source put in front. For example, shortcut "AB", number "0042"
        /// and source "R1" give "R142".
        /// </summary>
        private string GetNotificationId(IKxrResourceManager rc, LogEntry logEntry)
        {
            if (!rc.TryGetModuleShortcut(logEntry.Module, out var modulShortCut))
            {
                modulShortCut = logEntry.Module == KssModuleName ? KssShortCut : logEntry.Module;
            }

            var messageNumber = modulShortCut + logEntry.MessageNumber;
            if (messageNumber.StartsWith(KssShortCut, StringComparison.InvariantCulture))
            {
                return messageNumber;
            }

            return logEntry.Source + regex.Replace(messageNumber, string.Empty);
        }

        /// <summary>
        /// Without a LogEntry, or with a kernel stamp that is empty or cannot be parsed under the
        /// current culture, the receive time is returned unchanged.
        /// </summary>
        private DateTime GetSourceTime(EventRecord record, LogEntry logEntry = null)
        {
            var receiveTime = record.TimeCreated ?? clock.UtcNow;

            var dateTimeString = logEntry?.KernelTimeStamp;

            if (string.IsNullOrEmpty(dateTimeString) || !DateTime.TryParse(dateTimeString, out var dateTime))
            {
                return receiveTime;
            }

            var currentOffset = TimeZoneInfo.Local.GetUtcOffset(receiveTime);

            // The kernel time stamp is parsed as local time, put on the local date of the receive
            // time and shifted by the local offset at the receive time, e.g. 00:30:00 on 15 March
            // at an offset of +02:00 becomes 22:30:00 on 14 March (UTC).
            var corrigedTime = receiveTime.ToLocalTime().Date.Add(dateTime.TimeOfDay).Add(-currentOffset);

            // Only the time of day is taken from the kernel stamp; the local date always comes from
            // the receive time, so a stamp from just before local midnight combined with a receive
            // time just after local midnight lands on the later day.
            return new DateTime(corrigedTime.Year, corrigedTime.Month, corrigedTime.Day, corrigedTime.Hour,
                corrigedTime.Minute, corrigedTime.Second, corrigedTime.Millisecond, DateTimeKind.Utc);
        }

        /// <summary>
        /// Builds keys such as "CrossMeld#M_17" for the CrossMeld module and "Arm#17" for every
        /// other module.
        /// </summary>
        private string GetTranslationKey(LogEntry messageData)
        {
            if (messageData.Module == KssModuleName)
            {
                return string.Format("{0}#{1}{2}", messageData.Module, KeyPrefix, messageData.MessageNumber);
            }

            return string.Format("{0}#{1}", messageData.Module, messageData.MessageNumber);
        }

        /// <summary>
        /// The select clauses are added in a fixed order, and history results list their fields in
        /// the order of the request's own filter. Calling Init a second time would add the clauses
        /// again, which is why Bind only calls it while NodeManager is unset.
        /// </summary>
        private void Init()
        {
            // Field names are resolved with the server's default request context, so they are the
            // same for every later request.
            var context = NodeManager.Server.DefaultRequestContext;
            EventFilterManager = new FilterManager(NodeManager.Server);

            notificationTypeId = RoboticsObjectTypeIds.NotificationType.ToNodeId(context.Server.NamespaceUris);

            // Because the fields are added in a fixed order, the class Filter always lists Time
            // first and TranslationKey last.
            timeName = AddField(context, "Time", ObjectTypeIds.BaseEventType);
            receiveTimeName = AddField(context, "ReceiveTime", ObjectTypeIds.BaseEventType);
            AddField(context, "EventId", ObjectTypeIds.BaseEventType);
            AddField(context, "EventType", ObjectTypeIds.BaseEventType);
            AddField(context, "SourceName", ObjectTypeIds.BaseEventType);
            AddField(context, "SourceNode", ObjectTypeIds.BaseEventType);
            severityName = AddField(context, "Severity", ObjectTypeIds.BaseEventType);
            AddField(context, "Message", ObjectTypeIds.BaseEventType);
            notificationIdName = AddField(context, "NotificationId", RoboticsObjectTypeIds.NotificationType);
            notificationCategoryName =
                AddField(context, "NotificationCategory", RoboticsObjectTypeIds.NotificationType);
            parameterName = AddField(context, "Parameter", RoboticsObjectTypeIds.NotificationType);
            translationKeyName = AddField(context, "TranslationKey", RoboticsObjectTypeIds.NotificationType);
        }


        /// <summary>
        /// Maps a parameter to the XML attributes "K" (whether the text is a text database key) and
        /// "S" (the text).
        /// </summary>
        public class Parameter
        {
            [XmlAttribute(AttributeName = "K")]
            public bool IsTextDatabaseKey { get; set; }

            [XmlAttribute(AttributeName = "S")]
            public string Text { get; set; }
        }
    }
}
