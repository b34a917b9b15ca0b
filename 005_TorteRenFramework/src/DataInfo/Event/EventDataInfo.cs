/*
 * Abstract data info for event sources, exposing event and history accessors that subclasses
 * assign through the protected setters.
 */
using System;
using System.Reactive.Linq;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;

namespace TorteRen.Framework.DataInfo.Event
{
	public abstract class EventDataInfo<TProfile> : DataInfo, IEventDataInfo where TProfile : EventSourceProfile
	{
		protected EventDataInfo(DataAddress address, TProfile eventSourceProfile) : base(address, eventSourceProfile)
		{
		}

		/// <summary>
		/// Ignores the filter and returns a stream that never emits and never completes.
		/// </summary>
		public IObservable<EventData> WatchNotifications(string filter)
		{
			return Observable.Never<EventData>();
		}

		public IEventAccessor EventAccessor { get; protected set; }

		public IHistoryEventAccessor HistoryEventAccessor { get; protected set; }
	}
}
