using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataSource.Variable
{
	/// <summary>
	///     Defines an abstract generic implementation of IVariableSource.
	/// </summary>
	public abstract class VariableSource<TProfile> : IVariableSource, IDataSource<TProfile>
		where TProfile : VariableSourceProfile
	{
		/// <summary>
		///     Initializes the VariableSerivce with a already initialized IVariableReader and IVariableWriter.
		/// </summary>
		protected VariableSource([NotNull] TProfile profile, IMonitoringGroup<TProfile> monitoringGroup, [NotNull] IVariableReader<TProfile> reader, [NotNull] IVariableWriter<TProfile> writer)
		{
			// Reader, writer and profile are required; the monitoring group may be null.
			Reader = reader ?? throw new ArgumentNullException(nameof(reader));
			Writer = writer ?? throw new ArgumentNullException(nameof(writer));
			SourceProfile = profile ?? throw new ArgumentNullException(nameof(profile));
			MonitoringGroup = monitoringGroup;
		}

		public TProfile SourceProfile { get; }
		/// <summary>
		/// Non-generic view of the same profile for callers that do not know TProfile.
		/// </summary>
		public SourceProfile Profile => (SourceProfile)SourceProfile;

		/// <summary>
		///     Enumerate all entries beloved to <paramref name="startAddress" /> up to max depth <paramref name="maxDepth" />.
		/// </summary>
		/// <param name="startAddress">Start point of the enumeration.</param>
		/// <param name="maxDepth">Maximal recursive depth starting for <paramref name="startAddress" />.</param>
		/// <returns>All entries beloved to <paramref name="startAddress" />.</returns>
		public abstract IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth);

		/// <summary>
		///     Get the <see cref="IVariableInfo" /> to the <paramref name="address" />.
		/// </summary>
		/// <param name="address">Address for query.</param>
		/// <returns>an info with refers to the address. If address not exists returns null.</returns>
		public abstract IDataInfo Get(DataAddress address);

		/// <summary>
		///     This method returns an IObservable providing structure change information
		///     for any kind a structure change in a source. If the watched source doesn't support structure changes, the
		///     a NoOpObservable is returned otherwise an IObservable which does dispatch on each onto the event provider.
		/// </summary>
		/// <param name="startAddress">
		///     The <see cref="DataAddress" /> of the starting point to watch.
		///     Changes are only watched if this address is in reach of <paramref name="includeSubdirectories" />.
		/// </param>
		/// <param name="changeTypes">
		///     The changes to watch from value <see cref="DataSourceChangeTypes.Add" /> or
		///     <see cref="DataSourceChangeTypes.Delete" />
		/// </param>
		/// <param name="filter">
		///     A filter to reduce the watching and observing file structure changes. The filter language is
		///     equal to the filter language defined db the DirectoryInfo
		/// </param>
		/// <param name="includeSubdirectories">
		///     Watch also changes in subdirectories. In case of true, changes in all
		///     subdirectories of the active <paramref name="startAddress" /> are also observed.
		/// </param>
		public virtual IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes, string filter, bool includeSubdirectories)
		{
			// Arguments are still validated even though the base never emits changes, so overrides
			// and callers see the same contract.
			if (startAddress == null)
				throw new ArgumentNullException(nameof(startAddress));
			// Any combination of the declared flags is valid.
			if ((changeTypes & ~(DataSourceChangeTypes.All | DataSourceChangeTypes.Changed)) != 0)
				throw new InvalidEnumArgumentException(nameof(changeTypes), (int)changeTypes, typeof(DataSourceChangeTypes));
			// Base sources have no structure changes, so the sequence never completes and never
			// emits.
			return Observable.Never<DataSourceChange>();
		}

		/// <summary>
		/// No-op hooks; sources override them only if they supply data types.
		/// </summary>
		public virtual void AddGenericDataTypes(IStructureProviderManager nodeManager) { }
		public IMonitoringGroup MonitoringGroup { get; }
		public virtual void ManageDataTypeChanges(IStructureProviderManager nodeManager, DataAddress rootAddress) { }
		/// <summary>
		/// Sources that can create or delete entries override these; the base changes nothing and answers null.
		/// </summary>
		public virtual Task<IVariableInfo> AddVariable<T>(DataAddress dataAddress, T value) => Task.FromResult<IVariableInfo>(null);
		public virtual Task<IFolderInfo> DeleteFolder(DataAddress dataAddress) => Task.FromResult<IFolderInfo>(null);
		public virtual Task<IVariableInfo> DeleteVariable(DataAddress dataAddress) => Task.FromResult<IVariableInfo>(null);
		/// <summary>
		/// Stored as the non-generic interfaces although typed ones are required in the
		/// constructor.
		/// </summary>
		protected IVariableReader Reader { get; }
		protected IVariableWriter Writer { get; }
	}
}
