using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Text;
using TorteRen.Framework.DataSource.Event;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.EventLog
{
    /// <summary>
    ///     Stores information about a history event read continuation point.
    /// </summary>
    public class EventLogContinuationPoint : HistoryEventReadRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="EventLogContinuationPoint" /> class.
        /// </summary>
        public EventLogContinuationPoint(IHistoryEventAccessor historyEventAccessor, uint chunkSize, EventFilter detailsFilter,
            string logPath, string query, bool reverseDirection, IList<HistoryEventFieldList> historyEventFieldLists)
            : this(historyEventAccessor, chunkSize, detailsFilter, logPath, PathType.LogName, query,
                reverseDirection, historyEventFieldLists)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="EventLogContinuationPoint" /> class.
        /// </summary>
        public EventLogContinuationPoint(IHistoryEventAccessor historyEventAccessor, uint chunkSize, EventFilter detailsFilter,
            string logPath, PathType pathType, string query, bool reverseDirection, IList<HistoryEventFieldList> historyEventFieldLists)
            : base(historyEventAccessor, chunkSize, detailsFilter, historyEventFieldLists)
        {
            LogPath = logPath;
            PathType = pathType;
            Query = query;
            ReverseDirection = reverseDirection;
        }

        /// <summary>
        ///     Gets or sets the bookmark of the last event returned; the enumeration continues after it (null: from the start).
        /// </summary>
        public EventBookmark Bookmark { get; set; }

        /// <summary>
        ///     Gets the path to a log file or to a "live" channel.
        /// </summary>
        public string LogPath { get; }

        /// <summary>
        /// Gets the type of the log path.
        /// </summary>
        public PathType PathType { get; }

        /// <summary>
        ///     Gets the xml query in the format specified in: http://infocenter.arcsight.com/index.jsp?topic=/com.arcsight.nsm.doc/standard_xpath_subset_for_querying.htm
        ///     (or null for no filtering).
        /// </summary>
        public string Query { get; }

        /// <summary>
        ///     Gets a value indicating whether the log events are enumerated in reverse order. Default value = false.
        /// </summary>
        public bool ReverseDirection { get; }

        /// <summary>
        /// Creates a xml query based on the specified time constraints to filter out events between those boundaries
        /// </summary>
        /// <param name="startTime">Is start time to limit the resulting events. If this is lower or equal than <paramref name="endTime"/> start time is chosen 
        /// and processing of events starts with the start time (<see cref="ReverseDirection"/> will be false). If this is greater than <paramref name="endTime"/> or 
        /// <paramref name="endTime"/> is <see cref="DateTime.MinValue"/>, start and end time are switched and processing of events start with the end time 
        /// (<see cref="ReverseDirection"/> will be true).</param>
        /// <param name="endTime">Can be used to narrow the search criteria.
        /// </param>
        /// <param name="reverse">Is set to true, when the direction should be reversed while processing of the events.</param>
        /// <returns>Xml query which can be used to filter log events.</returns>
        public static string CreateQuery(DateTime startTime, DateTime endTime, out bool reverse)
        {
            var query = new StringBuilder("*");
            reverse = false;
            // With neither bound given, the query is "*", which matches every event in forward
            // order.
            if(startTime == DateTime.MinValue && endTime == DateTime.MinValue)
            {
                return query.ToString();
            }

            // The event log compares SystemTime in UTC, so both bounds are converted. A Kind of
            // Unspecified is treated as local time.
            var startTimeUtc = startTime.ToUniversalTime();
            var endTimeUtc = endTime.ToUniversalTime();

            // Start and end time known and correct direction
            if (startTime <= endTime
                && startTime != DateTime.MinValue)
            {
                query.Append("[System[TimeCreated[");
                // endTimeUTC is default DateTime.MaxValue
                query.Append($@"@SystemTime>='{startTimeUtc:O}' and @SystemTime<'{endTimeUtc:O}'");
                query.Append("]]]");
                reverse = false;
            }
            // Start and end time known, but wrong direction
            else if (startTime > endTime)
            {
                query.Append("[System[TimeCreated[");
                // endTimeUTC is default DateTime.MinValue
                query.Append(endTime == DateTime.MinValue
                    ? $@"@SystemTime>='{startTimeUtc:O}'"
                    : $@"@SystemTime<='{startTimeUtc:O}' and @SystemTime>'{endTimeUtc:O}'");
                query.Append("]]]");
                reverse = true;
            }
            // Start time is unknown
            else if (startTime == DateTime.MinValue)
            {
                query.Append($@"[System[TimeCreated[@SystemTime<'{endTimeUtc:O}']]]");
                reverse = false;
            }
            // End time is unknown
            // Skip if condition, as default query is used then
            return query.ToString();
        }

        /// <summary>
        ///     Creates the event log reader based on the parameters of this instance.
        /// </summary>
        public EventLogReader CreateReader()
        {
            return CreateReader(false);
        }

        /// <summary>
        ///     Creates the event log reader based on the parameters of this instance. When <paramref name="tolerateQueryErrors" /> is set,
        ///     query errors are silently ignored.
        /// </summary>
        public EventLogReader CreateReader(bool tolerateQueryErrors)
        {
            var query = new EventLogQuery(LogPath, PathType, Query);
            query.ReverseDirection = ReverseDirection;
            query.TolerateQueryErrors = tolerateQueryErrors;

            // Without a bookmark the reader starts at the first event in query order. With one, it
            // continues after the bookmarked event.
            return Bookmark == null ? new EventLogReader(query) : new EventLogReader(query, Bookmark);
        }
    }
}
