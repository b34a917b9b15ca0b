// Stand-in for the Windows event log reader (System.Diagnostics.Eventing.Reader in System.Diagnostics.EventLog, which
// throws off Windows): the logs, records and providers of the simulated host in windows-host.json ("eventLogs").
// Nothing writes to the simulated logs, so a watcher never reports a new record. Written from the callers in 008.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using WindowsHostStandIn;

namespace System.Diagnostics.Eventing.Reader
{
    public enum PathType
    {
        LogName = 1,
        FilePath = 2
    }

    public class EventLogException : Exception
    {
        public EventLogException(string message)
            : base(message)
        {
        }
    }

    public class EventLogNotFoundException : EventLogException
    {
        public EventLogNotFoundException(string message)
            : base(message)
        {
        }
    }

    public class EventLogSession : IDisposable
    {
        public IEnumerable<string> GetLogNames()
        {
            return SimulatedEventLogs.Logs.Keys.ToList();
        }

        public IEnumerable<string> GetProviderNames()
        {
            return SimulatedEventLogs.Section.GetProperty("providers").EnumerateObject().Select(provider => provider.Name).ToList();
        }

        public void Dispose()
        {
        }
    }

    public class EventLogLink
    {
        internal EventLogLink(string logName)
        {
            LogName = logName;
        }

        public string LogName { get; }
    }

    public class ProviderMetadata : IDisposable
    {
        public ProviderMetadata(string providerName)
        {
            if (!SimulatedEventLogs.Section.GetProperty("providers").TryGetProperty(providerName, out JsonElement links))
            {
                throw new EventLogNotFoundException("The system cannot find the file specified.");
            }

            LogLinks = links.EnumerateArray().Select(link => new EventLogLink(link.GetString())).ToList();
        }

        public IList<EventLogLink> LogLinks { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>Marks a record; a reader given a bookmark starts after the marked record.</summary>
    public class EventBookmark
    {
        internal EventBookmark(long recordId)
        {
            RecordId = recordId;
        }

        internal long RecordId { get; }
    }

    public class EventProperty
    {
        internal EventProperty(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public abstract class EventRecord : IDisposable
    {
        public EventBookmark Bookmark => new EventBookmark(RecordId.GetValueOrDefault());

        public int Id { get; internal set; }

        public byte? Level { get; internal set; }

        public string LogName { get; internal set; }

        public IList<EventProperty> Properties { get; internal set; }

        public string ProviderName { get; internal set; }

        public long? RecordId { get; internal set; }

        /// <summary>In local time, as on Windows.</summary>
        public DateTime? TimeCreated { get; internal set; }

        internal string Description { get; set; }

        /// <summary>Throws when the record has no message text, as Windows does when the provider's message cannot be found.</summary>
        public string FormatDescription()
        {
            return Description ?? throw new EventLogException("The description for the event cannot be found.");
        }

        public void Dispose()
        {
        }
    }

    public class EventLogRecord : EventRecord
    {
    }

    public class EventLogQuery
    {
        public EventLogQuery(string path, PathType pathType)
            : this(path, pathType, null)
        {
        }

        public EventLogQuery(string path, PathType pathType, string query)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
            PathType = pathType;
            Query = query;
        }

        public bool ReverseDirection { get; set; }

        public bool TolerateQueryErrors { get; set; }

        internal string Path { get; }

        internal PathType PathType { get; }

        internal string Query { get; }
    }

    public class EventLogReader : IDisposable
    {
        private static readonly Regex TimeCondition = new Regex(@"@SystemTime\s*(?<op>>=|<=|>|<)\s*'(?<time>[^']*)'", RegexOptions.Compiled);

        private readonly IEnumerator<EventLogRecord> records;

        public EventLogReader(EventLogQuery eventQuery)
            : this(eventQuery, null)
        {
        }

        /// <summary>Reads the records of a log that match the query (XPath on System/TimeCreated/@SystemTime), in record order or reversed.</summary>
        public EventLogReader(EventLogQuery eventQuery, EventBookmark bookmark)
        {
            // Only a log name is accepted here, so a PathType.FilePath query always throws
            // EventLogNotFoundException in this stub, whereas Windows answers it by reading the
            // given .evtx file.
            if (eventQuery.PathType != PathType.LogName || !SimulatedEventLogs.Logs.TryGetValue(eventQuery.Path, out List<EventLogRecord> log))
            {
                throw new EventLogNotFoundException("The specified channel could not be found.");
            }

            IEnumerable<EventLogRecord> selected = log.Where(Matches(eventQuery));
            selected = eventQuery.ReverseDirection ? selected.OrderByDescending(record => record.RecordId) : selected.OrderBy(record => record.RecordId);
            if (bookmark != null)
            {
                selected = selected.SkipWhile(record => eventQuery.ReverseDirection ? record.RecordId >= bookmark.RecordId : record.RecordId <= bookmark.RecordId);
            }

            records = selected.ToList().GetEnumerator();
        }

        /// <summary>The next record, or null at the end.</summary>
        public EventRecord ReadEvent()
        {
            return records.MoveNext() ? records.Current : null;
        }

        public void Dispose()
        {
        }

        private static Func<EventLogRecord, bool> Matches(EventLogQuery eventQuery)
        {
            string query = eventQuery.Query ?? "*";
            string rest = Regex.Replace(TimeCondition.Replace(query, string.Empty), @"\s|\band\b", string.Empty);
            // Only conditions on System/TimeCreated/@SystemTime joined by "and" are understood
            // here. Any other XPath is treated as an invalid query, such as a filter on Level,
            // EventID or Provider, which Windows evaluates. Such a query throws, or with
            // TolerateQueryErrors it matches no record.
            if (rest != "*" && rest != "*[System[TimeCreated[]]]")
            {
                if (!eventQuery.TolerateQueryErrors)
                {
                    throw new EventLogException("The specified query is invalid.");
                }

                return record => false;
            }

            var conditions = TimeCondition.Matches(query).Select(match => (Operator: match.Groups["op"].Value,
                Time: DateTime.Parse(match.Groups["time"].Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal))).ToList();
            return record =>
            {
                DateTime created = record.TimeCreated.GetValueOrDefault().ToUniversalTime();
                return conditions.All(condition => condition.Operator switch
                {
                    ">=" => created >= condition.Time,
                    "<=" => created <= condition.Time,
                    ">" => created > condition.Time,
                    _ => created < condition.Time
                });
            };
        }
    }

    public class EventRecordWrittenEventArgs : EventArgs
    {
        public EventRecord EventRecord { get; internal set; }
    }

    public class EventLogWatcher : IDisposable
    {
        private readonly string path;
        private bool enabled;

        public EventLogWatcher(string path)
        {
            this.path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public event EventHandler<EventRecordWrittenEventArgs> EventRecordWritten;

        /// <summary>Subscribing to a log that does not exist throws, as on Windows.</summary>
        public bool Enabled
        {
            get => enabled;
            set
            {
                if (value && !SimulatedEventLogs.Logs.ContainsKey(path))
                {
                    throw new EventLogNotFoundException("The specified channel could not be found.");
                }

                enabled = value;
            }
        }

        public void Dispose()
        {
            enabled = false;
            EventRecordWritten = null;
        }
    }

    /// <summary>The "eventLogs" section: "logs" (log name -> records) and "providers" (provider name -> its log links).</summary>
    internal static class SimulatedEventLogs
    {
        public static JsonElement Section => SimulatedWindowsHost.Section("eventLogs");

        public static IDictionary<string, List<EventLogRecord>> Logs => LoadedLogs.Value;

        /// <summary>
        /// Every event property value is read as a string, whereas Windows gives each value the
        /// type that the provider's event template declares, such as an integer. The logs are read
        /// from the JSON once and then cached for the life of the process.
        /// </summary>
        private static readonly Lazy<IDictionary<string, List<EventLogRecord>>> LoadedLogs = new Lazy<IDictionary<string, List<EventLogRecord>>>(() =>
            Section.GetProperty("logs").EnumerateObject().ToDictionary(
                log => log.Name,
                log => log.Value.EnumerateArray().Select(record => new EventLogRecord
                {
                    LogName = log.Name,
                    RecordId = record.GetProperty("recordId").GetInt64(),
                    Id = record.GetProperty("id").GetInt32(),
                    Level = record.GetProperty("level").GetByte(),
                    ProviderName = record.GetProperty("providerName").GetString(),
                    TimeCreated = record.GetProperty("timeCreated").GetDateTime().ToLocalTime(),
                    Description = record.TryGetProperty("description", out JsonElement description) ? description.GetString() : null,
                    Properties = record.TryGetProperty("properties", out JsonElement properties)
                        ? properties.EnumerateArray().Select(property => new EventProperty(property.GetString())).ToList()
                        : new List<EventProperty>()
                }).ToList(),
                StringComparer.OrdinalIgnoreCase));
    }
}
