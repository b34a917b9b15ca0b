/*
 * Turns the event notifications of one OPC UA subscription into a stream of
 * NotificationDataSetSample values for a published events definition. Create passes the session
 * and definition to the base class and derives a persistence key from the host, the data set name
 * and the notifier's log name. It then asks the server for a ConditionRefresh. ToObservable puts
 * start samples ahead of the live events and shares the resulting stream. The start samples are
 * either history events read since the last stored send time or a single reset sample. In history
 * mode each emitted sample moves the send time stored in the LogBookPersistence singleton, and
 * Dispose flushes that store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using Landalia.Reactive.Logger;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.LogBook;
using Newtonsoft.Json;
using NormeTra.UaBase;
using NormeTra.UaClient;
using JetBrains.Annotations;
using Landalia.OpcUaPublisher.Wrapper;

namespace Landalia.OpcUaPublisher.DataSources
{
    public sealed class OpcNotificationSource : OpcDataSource<PublishedEventsDefinition>
    {
        public OpcNotificationSource()
        {
            // The clock supplies the end of the history read window in GetHistoricalOrResetEvents.
            clock = HighResolutionDateTime.Default;
        }

        /// <summary>
        /// A positive DaysToPast switches the start samples from one reset sample to a history
        /// read.
        /// </summary>
        private bool IsHistoricalEventSubscription => DataSetDefinition.DaysToPast > 0;

        /// <summary>
        /// Returns null when there is no connection, when history is off, or when any part is
        /// missing (an error is logged for the last case). Example: host "plc1", name "Events" and
        /// notifier identifier "Logs.Alarm" give "plc1--Events--Alarm". An identifier without '.'
        /// is used whole, because LastIndexOf returns -1. A non-string identifier yields null.
        /// </summary>
        private static string GetPersistenceKey(PublishedEventsDefinition publishedEventsDefinition)
        {
            if (publishedEventsDefinition?.Connections?.Any() != true || publishedEventsDefinition.DaysToPast <= 0)
            {
                return null;
            }

            string hostname = publishedEventsDefinition.Connections.First().ConnectionParameter?.Address?.Host;
            string fullLogName = publishedEventsDefinition.Notifier.Identifier as string;
            string logName = fullLogName?.Substring(fullLogName.LastIndexOf('.') + 1);

            string dataSetName=publishedEventsDefinition.Name;

            if (hostname == null || logName == null || dataSetName == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("hostname = {0}, logname = {1}, dataSetName = {2}", hostname, logName, dataSetName);
                return null;
            }

            return $"{hostname}--{dataSetName}--{logName}";
        }
        private readonly IClock clock;
        /// <summary>
        /// A null key stops UpdatePersistenceState from storing send times.
        /// </summary>
        private string persistenceKey;

        /// <summary>
        /// The key is computed only after base.Create has run. ConditionRefresh is requested only
        /// when the base returned an object. The method returns this in either case.
        /// </summary>
        public override OpcDataSource<PublishedEventsDefinition> Create(Landalia.OpcUaPublisher.Wrapper.IOpcSession session, PublishedEventsDefinition dataSetDefinition, TimeSpan publishingInterval)
        {
            // The parameter is passed on; the PublishingInterval property is still unset here.
            var result = base.Create(session, dataSetDefinition, publishingInterval);
            persistenceKey = GetPersistenceKey(DataSetDefinition);
            if (persistenceKey != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("created NotificationSubscription with persistenceKey \"{0}\"", persistenceKey);
            }

            if (result != null)
            {
                CallConditionRefresh();
            }

            return this;
        }

        /// <summary>
        /// Call ConditionRefresh on OPC server to receive a refresh events
        /// </summary>
        private void CallConditionRefresh()
        {
            // The only input argument of ConditionRefresh is the subscription id, so the server
            // resends the current condition states to this subscription.
            List<Variant> inputArguments = new List<Variant>
            {
                new Variant(OpcSubscription.SubscriptionId)
            };

            // A missing connection is only logged, and the call is still made.
            if (Session.ConnectionStatus != NormeTra.UaClient.ServerConnectionStatus.Connected)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("ConditionRefresh cannot be called because related session is not connected.");
            }
            StatusCode status = Session.Call(
                ObjectTypeIds.ConditionType,
                MethodIds.ConditionType_ConditionRefresh,
                inputArguments,
                out _,
                out _);

            // A bad status is logged and not thrown, so Create goes on.
            if (status.IsBad())
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("ConditionRefresh() failed: " + status.Message);
                return;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Call ConditionRefresh().");
        }

        /// <summary>
        /// The start samples come from GetHistoricalOrResetEvents, which runs once while the
        /// pipeline is built, not once per subscriber. Each batch of events is flattened into one
        /// sample per event. Publish().RefCount() shares one underlying subscription among all
        /// subscribers while at least one is attached.
        /// </summary>
        public override IObservable<DataSetSample> ToObservable(IScheduler scheduler, IRxLogger logger)
        {
            CheckInitialized();

            if (Session.ConnectionStatus != NormeTra.UaClient.ServerConnectionStatus.Connected)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(GetType().Name + " " + DataSetDefinition.Name
                                   + ": The session is not connected!");
            }

            if (OpcSubscription == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(GetType().Name + " " + DataSetDefinition.Name
                                   + ": The subscription is not initialized!");
                // Never emits nothing and never completes, so subscribers simply wait.
                return Observable.Never<DataSetSample>();
            }

            var publishedEvents = OpcSubscription
                .ToEventsObservable(scheduler)
                .Log(logger, "Received events", Landalia.Reactive.Logger.LogLevel.Trace, null, d => "fields: " + string.Join(";", d.Select(b => string.Join(",", b.Event.EventFields.Select(c => c.Value)))))
                .SelectMany(newEvents =>
                    newEvents.Select(newEvent => new NotificationDataSetSample(DataSetDefinition, GetSelectedFields(newEvent))))
                .StartWith(GetHistoricalOrResetEvents())
                .Log(logger, "NotificationDataSetMessage", Landalia.Reactive.Logger.LogLevel.Debug, null, d => "Fields.Keys: " + String.Join(";", d.Fields.Keys) + " values: " + string.Join(";", d.Fields.Values.Select(a => a.Value)))
                .Do(sample =>
                {
                    // This sits before Publish, so it runs once per sample however many
                    // subscribers there are. It also covers the history samples, moving the stored
                    // send time forward to each sample's Time.
                    if (IsHistoricalEventSubscription && persistenceKey != null)
                    {
                        UpdatePersistenceState(sample);
                    }
                })
                .Publish()
                .RefCount();

            return publishedEvents;
        }

        protected override void Dispose(bool disposing)
        {
            // Pending send times are written out before the base class tears the subscription
            // down.
            LogBookPersistence.Instance.Flush();
            base.Dispose(disposing);
        }

        protected override IList<MonitoredItem> GetMonitoredItems()
        {
            CheckInitialized();

            // One event item, reported immediately, with a queue of 1000 notifications. When that
            // queue is full the oldest notification is dropped.
            var monitoredItem = new EventMonitoredItem(DataSetDefinition.Notifier)
            {
                MonitoringMode = MonitoringMode.Reporting,
                SamplingInterval = 0,
                QueueSize = 0x3E8,
                DiscardOldest = true,
                Filter = new ItemEventFilter(Session.NamespaceUris)
            };

            // GetSelectedFields pairs select clause i with FieldNames[i], so the select clauses
            // keep the order of SelectedFields.
            DataSetDefinition.Filter.Elements.ForEach(el => monitoredItem.Filter.WhereClauses.Add(el));

            DataSetDefinition.SelectedFields.ToList()
                .ForEach(sf => monitoredItem.Filter.SelectClauses.Add(sf.TypeDefinitionId, sf.BrowsePath.ToArray()));

            return new[] { monitoredItem };
        }

        /// <summary>
        /// Returns the samples that ToObservable emits before any live event. An empty list is
        /// returned when there is no "Time" field, when the read finds nothing, or when it fails.
        /// </summary>
        private IList<NotificationDataSetSample> GetHistoricalOrResetEvents()
        {
            var startEvents = new List<NotificationDataSetSample>();
            var daysToPast = DataSetDefinition.DaysToPast;
            if (IsHistoricalEventSubscription)
            {
                string[] fieldNames = DataSetDefinition.FieldNames.ToArray();

                int timeFieldIndex = -1;
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    if (fieldNames[i] == "Time")
                    {
                        timeFieldIndex = i;
                        break;
                    }
                }

                // Without a Time field, read events cannot be compared to the start time, so no
                // history is read.
                if (timeFieldIndex == -1)
                {
                    return startEvents;
                }

                try
                {
                    var logName = DataSetDefinition.Notifier;

                    DateTime endTime = clock.UtcNow;
                    // Example: DaysToPast 2 at day 5 10:00 gives a start of day 3 10:00. A stored
                    // send time of day 4 08:00 is later, so the window narrows to start there.
                    DateTime startTime = endTime - TimeSpan.FromDays(daysToPast);
                    if (LogBookPersistence.Instance.RestoreSendTime(persistenceKey, out DateTime prevSendTime))
                    {
                        if (prevSendTime > startTime)
                        {
                            startTime = prevSendTime;
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("startTime restored (key=" + persistenceKey + ")");
                        }
                    }

                    // The history filter carries only the select clauses. The where clauses of the
                    // live monitored item are not applied to history.
                    var filter = new EventFilter { SelectClauses = new SimpleAttributeOperandCollection(DataSetDefinition.SelectedFields) };

                    var nodesToRead = new HistoryReadValueIdCollection
                    {
                        new HistoryReadValueId
                        {
                            NodeId = logName
                        }
                    };

                    // A NumValuesPerNode of 0 means no limit on the number of events returned for
                    // the node.
                    var details = new ReadEventDetails
                    {
                        StartTime = startTime,
                        EndTime = endTime,
                        NumValuesPerNode = 0u,
                        Filter = filter
                    };

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"HistoryReadEvent with StartTime={JsonConvert.SerializeObject(startTime)} (span={endTime - startTime}) ({persistenceKey})");
                    
                    ((NormeTra.UaClient.Session)Session.Session).DefaultRequestSettings.OperationTimeout = 60*1000;
                    // The timeout of 60 000 ms is set on the session's default request settings
                    // just before this read. The read is tried up to three times.
                    List<HistoryEventReadResult> readResults = HistoryEventRead(nodesToRead, details, 3);


                    // Only one node was requested, so only the first result is examined.
                    if (readResults == null || readResults.Count == 0 || readResults.First().Events == null || readResults.First().Events.Count == 0)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("no HistoryReadEvent (" + persistenceKey + ")");
                        return startEvents;
                    }

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"read {readResults.First().Events.Count} history events");

                    foreach (var historyEvent in readResults.First().Events)
                    {
                        var dict = new Dictionary<string, DataValue>();

                        var fields = historyEvent.EventFields.ToArray();
                        // A field count mismatch stops the whole loop. The samples built so far
                        // are returned and no send time is stored.
                        if (fieldNames.Length != fields.Length)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("fieldNames do not match EventFields (" + persistenceKey + ")");
                            return startEvents;
                        }

                        // Events at or before the start time are skipped, so an event whose Time
                        // equals the stored send time is not sent again. A Time value that is not
                        // a DateTime throws here and lands in the catch.
                        if (startTime >= (DateTime)fields[timeFieldIndex].Value)
                        {
                            continue;
                        }

                        for (int i = 0; i < fieldNames.Length; i++)
                        {
                            var dataValue = new DataValue(fields[i]);
                            dict.Add(fieldNames[i], dataValue);
                        }
                        startEvents.Add(new NotificationDataSetSample(DataSetDefinition, dict));
                    }

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"generated {startEvents.Count} start events (key=\"{persistenceKey}\")");

                    // The stored send time moves to the end of the read window only when at least
                    // one sample was produced.
                    if (startEvents.Count > 0)
                    {
                        LogBookPersistence.Instance.UpdateSendTime(persistenceKey, endTime);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged with the key, and the samples collected before it are
                    // still returned.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, persistenceKey??"");
                    return startEvents;
                }
            }
            else
            {
                // reset event
                var messageIdFieldName = DataSetDefinition.FindMessageFieldName("NotificationId", "MessageId");
                var messageCategoryFieldName = DataSetDefinition.FindMessageFieldName("NotificationCategory", "Category");
                // The reset sample has only two fields: id -1 and category "Reset".
                var resetValues = new Dictionary<string, DataValue>
                {
                    { messageIdFieldName, new DataValue(-1) },
                    { messageCategoryFieldName, new DataValue("Reset") }
                };
                var resetSample = new NotificationDataSetSample(DataSetDefinition, resetValues);
                startEvents.Add(resetSample);
            }

            return startEvents;
        }

        /// <summary>
        /// Only TimeoutException causes a retry. Other exceptions propagate to the caller's catch.
        /// If every attempt times out the result is null, which the caller treats as no events.
        /// Example with maxTries 3: timeouts on attempts 1 and 2 and a success on attempt 3 return
        /// that result.
        /// </summary>
        private List<HistoryEventReadResult> HistoryEventRead(HistoryReadValueIdCollection nodesToRead, ReadEventDetails details, int maxTries)
        {
            List<HistoryEventReadResult> readResults = null;

            for (int i = 0; i < maxTries; i++)
            {
                try
                {
                    readResults = Session.HistoryReadEvent(nodesToRead, details);
                }
                catch (TimeoutException)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"HistoryEventRead of {string.Join(";", nodesToRead.Select(d => d.NodeId))} timed out. Number of attempts: {i + 1}. Max attempts: {maxTries}");
                    continue;
                }

                break;
            }

            return readResults;
        }


        /// <summary>
        /// Event field i is matched by position to select clause i and FieldNames[i]. FieldNames
        /// therefore needs at least as many entries as there are select clauses.
        /// </summary>
        private IDictionary<string, DataValue> GetSelectedFields([NotNull] NewEvent notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            var selectedFields = new Dictionary<string, DataValue>();
            var selectClause = notification.MonitoredItem.Filter.SelectClauses;
            var fieldNames = DataSetDefinition.FieldNames.ToList();
            for (int i = 0; i < selectClause.Count; i++)
            {
                var uaVariant = notification.Event.EventFields[i];
                // A null field of null type is left out, so the sample has no key for it at all.
                if (uaVariant.IsNull && uaVariant.DataType == BuiltInType.Null)
                {
                    continue;
                }

                // A Message field of type LocalizedText is reduced to its plain text.
                if (selectClause[i].BrowsePath.Count > 0 && selectClause[i].BrowsePath[0].Name == "Message"
                    && notification.Event.EventFields[i].DataType == BuiltInType.LocalizedText)
                {
                    uaVariant = ((LocalizedText)notification.Event.EventFields[i].Value).Text;
                }
                else if (selectClause[i].BrowsePath.Count == 0
                         && notification.Event.EventFields[i].DataType == BuiltInType.NodeId && (NodeId)notification.Event.EventFields[i].Value is NodeId id)
                {
                    // look for a handle behind a '?'
                    if (id.IdType == IdType.String && id.Identifier is string s)
                    {
                        // A string identifier such as "3:Plant/Tank1?H17" becomes "H17". Because
                        // ".*" is greedy, the handle is the text after the last '?'. Strings that
                        // do not match are kept whole.
                        var match = NodeIdPattern.Match(s);
                        uaVariant = match.Success ? match.Groups["handle"].ToString() : s;
                    }
                    else
                    {
                        // NodeIds that are not string identifiers are passed on in their ToString
                        // form.
                        uaVariant = id.ToString();
                    }
                }
                
                // Each field carries the filter's result for its select clause when the server
                // reported one, and Good otherwise.
                StatusCode statusCode = notification.MonitoredItem.FilterErrors?.SelectClauseResults?[i] ?? StatusCodes.Good;
                selectedFields[fieldNames[i]] = new DataValue(uaVariant) { StatusCode = statusCode };
            }
            return selectedFields;
        }


        /// <summary>
        /// ExplicitCapture keeps only the named "handle" group, and Compiled suits the per-event
        /// matching.
        /// </summary>
        private static readonly Regex NodeIdPattern = new Regex(@"^\d+\:.*\?(?<handle>.+)$", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture);



        /// <summary>
        /// Samples without a Time field holding a DateTime leave the stored send time unchanged.
        /// </summary>
        private void UpdatePersistenceState(NotificationDataSetSample sample)
        {
            if (persistenceKey == null)
            {
                return;
            }

            if (!sample.Fields.TryGetValue("Time", out DataValue timeField))
            {
                return;
            }

            if (!(timeField?.Value is DateTime dateTime))
            {
                return;
            }

            LogBookPersistence.Instance.UpdateSendTime(persistenceKey, dateTime);
        }
    }
}
