/*
 * Contract for an address-based source: get one item by address, query items below a start address
 * up to a depth, or watch structural changes.
 */
namespace TorteRen.Framework
{
    using System;
    using System.Collections.Generic;

    using DataInfo;
    using DataSource;

    public interface IDataSource
    {
        SourceProfile Profile { get; }

        IDataInfo Get(DataAddress address);

        IEnumerable<IDataInfo> Query(DataAddress startAddress, Int32 maxDepth);

        IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes, String filter, Boolean includeSubdirectories);
    }
}
