using System;
using TorteRen.Framework.DataInfo.Event;
using TorteRen.Framework.DataSource.Event;

namespace TorteRen.Framework.DataInfo
{
    /// <summary>
    /// Describes an event node, with live and history access to its events.
    /// </summary>
    public interface IEventDataInfo : IDataInfo
    {
        /// <summary>
        ///     Gets an object to access the events.
        /// </summary>
        /// <value>The event accessor.</value>
        IEventAccessor EventAccessor { get; }

        /// <summary>
        /// Accessor for historical events; adds filter management and history read requests to
        /// IEventAccessor.
        /// </summary>
        IHistoryEventAccessor HistoryEventAccessor { get; }

        /// <summary>
        ///     Returns an observable to watch event notifications.
        /// </summary>
        /// <param name="filter">The filter can contain more information to send, and can narrow the observed events down. Alarm &amp; Event reuses an XPath-like</param>
        /// <returns>
        ///     The <see cref="IObservable{T}" />.
        /// </returns>
        IObservable<EventData> WatchNotifications(string filter);
    }
}
