/*
 * Gives minimal implementations of the framework's monitoring group, event source, data
 * repository, file source and deviation counter contracts, so code that expects these types can
 * hold an object that yields no data. The event and file sources return null for every lookup and
 * an empty sequence for every query. Their structure watches return an observable that never
 * signals. The monitoring group and the file source build their profile through the generic
 * parameter's parameterless constructor. The file source also logs a warning each time it is
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Reactive.Linq;
using JetBrains.Annotations;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.File;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;
using TorteRen.Framework.DataSource.File;
using TorteRen.Framework.DataSource.Object;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Diagnostic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.NullObjects
{
    public class NullMonitoringGroup<TProfile> : IMonitoringGroup<TProfile>
        where TProfile : VariableSourceProfile, new()
    {
        /// <summary>
        /// Each group creates its own profile through the new() constraint. The property is typed
        /// as the base profile, so callers see only VariableSourceProfile members.
        /// </summary>
        public VariableSourceProfile Profile { get; } = new TProfile();

        /// <summary>
        /// The reader is only stored and exposed through Reader. The constructor does not check it,
        /// so a null reader is accepted as is.
        /// </summary>
        public NullMonitoringGroup(IVariableReader<TProfile> reader)
        {
            Reader = reader;
        }

        public bool ModifyMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoredItemModifyRequest request)
        {
            throw new System.NotImplementedException();
        }

        public bool SetMonitoringMode(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoringMode monitoringMode)
        {
            throw new System.NotImplementedException();
        }

        public void Shutdown()
        {
            throw new System.NotImplementedException();
        }

        public void StartMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoredItemCreateRequest request, DataChangeEventHandler callback)
        {
            throw new System.NotImplementedException();
        }

        public bool StopMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle)
        {
            throw new System.NotImplementedException();
        }

        public IVariableReader<TProfile> Reader { get; }
        public void Startup()
        {
            throw new System.NotImplementedException();
        }
    }

    [UsedImplicitly]
    public class NullEventDataSource<TProfile> : EventDataSource<TProfile>
        where TProfile : EventSourceProfile
    {
        public NullEventDataSource(TProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Null is returned for any address, including one that a real source would resolve, so
        /// callers must handle a missing item.
        /// </summary>
        public override IDataInfo Get(DataAddress start)
        {
            return null;
        }

        /// <summary>
        /// The yield break makes this an iterator that produces an empty sequence. Neither argument
        /// is inspected, so any start address or maxDepth, negative or zero, gives the same empty
        /// result.
        /// </summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            yield break;
        }

        /// <summary>
        /// Observable.Never emits no change and never completes or errors, so a subscription stays
        /// open until the subscriber disposes it. The change types, filter and subdirectory flag
        /// are ignored.
        /// </summary>
        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes,
            string filter, bool includeSubdirectories)
        {
            return Observable.Never<DataSourceChange>();
        }
    }

    /// <summary>
    /// Both reference-count methods have empty bodies, so any number of calls in any order leaves
    /// no state behind.
    /// </summary>
    public class NullDataRepository<TProfile> : IDataRepository<TProfile>
        where TProfile : VariableSourceProfile
    {
        public void AddReference()
        {
        }

        public void ReleaseReference()
        {
        }
    }

    [UsedImplicitly]
    public sealed class NullFileSource<TProfile> : FileSource<TProfile>
        where TProfile : FileSourceProfile, new()
    {
        /// <summary>
        /// One static profile is shared by every NullFileSource with the same TProfile. It is
        /// passed to the base constructor and to each data item created below, so they all carry
        /// the same profile object.
        /// </summary>
        private static TProfile FileProfile { get; } = new TProfile();

        public NullFileSource(IFileSystem fileSystem) : base(FileProfile, fileSystem)
        {
            // Written once per constructed instance and naming the profile held by the base class,
            // so an unintended use shows up in the trace.
            TraceModule.Warning($"The NullFileSource for {Profile} is used! If this is not intended, check your configuration.");
        }

        public override IDataInfo Get(DataAddress address)
        {
            return null;
        }

        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            yield break;
        }

        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes,
            string filter, bool includeSubdirectories)
        {
            return Observable.Never<DataSourceChange>();
        }

        protected override DataInfo.DataInfo GetDirectoryDataInfo(DataAddress dataAddress, IDirectoryInfo directoryInfo)
        {
            // Wraps the directory info and its address in a folder data item bound to the shared
            // static profile instead of a per-call one.
            return new FolderDataInfo<TProfile>(dataAddress, FileProfile, directoryInfo);
        }

        protected override DataInfo.DataInfo GetFileDataInfo(DataAddress dataAddress, IFileInfo fileInfo)
        {
            // Mirrors the folder case for files, again using the shared static profile.
            return new FileDataInfo<TProfile>(dataAddress, FileProfile, fileInfo);
        }
    }

    public class NullDeviationCounter : IDeviationCounter
    {
        /// <summary>
        /// Name and SourceName are empty strings rather than null, so callers can format or compare
        /// them without a null check. Start and NextValue discard all input.
        /// </summary>
        public string Name { get; } = String.Empty;

        public string SourceName { get; } = String.Empty;

        public void Start()
        {        
        }

        public void NextValue(long value)
        {
        }
    }
}
