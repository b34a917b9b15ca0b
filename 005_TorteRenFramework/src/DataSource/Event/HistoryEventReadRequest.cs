using System;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataSource.Event
{
    /// <summary>
    /// Continuation state for paged event history reads.
    /// </summary>
    public class HistoryEventReadRequest : HistoryContinuationPoint
    {
        public HistoryEventReadRequest(IHistoryEventAccessor accessor, uint numValuesPerNode, EventFilter filter,
            IList<HistoryEventFieldList> events)
        {
            Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
            NumValuesPerNode = numValuesPerNode;
            Filter = filter ?? throw new ArgumentNullException(nameof(filter));
            Events = events ?? throw new ArgumentNullException(nameof(events));
        }

        public IHistoryEventAccessor Accessor { get; }

        public IList<HistoryEventFieldList> Events { get; set; }

        public EventFilter Filter { get; }
        public uint NumValuesPerNode { get; }
        public bool CanContinue()
        {
            // A full page means more events may follow; a short page ends the read. With
            // NumValuesPerNode of 0, all events were returned and the read ends.
            return NumValuesPerNode != 0 && Events.Count == NumValuesPerNode;
        }
    }
}
