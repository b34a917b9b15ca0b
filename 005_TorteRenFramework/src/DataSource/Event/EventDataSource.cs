/*
 * Base for event sources that keeps the typed profile, also exposes it as a plain SourceProfile,
 * and leaves querying, lookup and structure watching to derived types.
 */
using System;
using System.Collections.Generic;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource.Event
{
    public abstract class EventDataSource<TProfile> : IEventSource, IDataSource<TProfile> where TProfile : EventSourceProfile
    {
        public abstract IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth);
        public abstract IDataInfo Get(DataAddress start);
        public abstract IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes = DataSourceChangeTypes.All, string filter = null,
            bool includeSubdirectories = false);

        protected EventDataSource(TProfile profile)
        {

            // A null profile throws before anything else is set.
            SourceProfile = profile ?? throw new ArgumentNullException(nameof(profile));
        }

        public TProfile SourceProfile { get; }
        /// <summary>
        /// Returns the same object as SourceProfile, typed as the base profile.
        /// </summary>
        public SourceProfile Profile => SourceProfile;
        /// <summary>
        /// Each call returns a new EventBinding built from the given event info.
        /// </summary>
        public EventBinding CreateBinding(IEventDataInfo eventDataInfo, NodeId sourceNodeId, IFrameworkNodeManager nodeManager)
        {
            return new EventBinding(eventDataInfo);
        }
    }
}
