using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.DataSource.Object
{
	/// <summary>
	///     Defines an abstract generic implementation of IObjectSource.
	/// </summary>
	/// <typeparam name="TProfile">Profile to configure the source instance.</typeparam>
	public abstract class ObjectSource<TProfile> : IObjectSource, IDataSourceConsumer, IDataSource<TProfile>
		where TProfile : ObjectSourceProfile
	{
		/// <summary>
		///     Initializes the ObjectSource with its profile.
		/// </summary>
		protected ObjectSource([NotNull] TProfile profile)
		{
			// The profile is required.
			SourceProfile = profile ?? throw new ArgumentNullException(nameof(profile));
		}

		/// <summary>
		///     Enumerate all items beloved to <paramref name="startAddress" /> up to max depth <paramref name="maxDepth" />.
		///     Because the dynamic nature of these methods, query start directly
		/// </summary>
		/// <param name="startAddress">Start point of the enumeration.</param>
		/// <param name="maxDepth">Maximal recursive depth starting for <paramref name="startAddress" />.</param>
		/// <returns>All entries beloved to <paramref name="startAddress" />.</returns>
		public abstract IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth);

		/// <summary>
		///     Get the <see cref="IVariableInfo" /> to the <paramref name="start" />.
		/// </summary>
		/// <param name="start">Address for query.</param>
		/// <returns>an info with refers to the address. If address not exists returns null.</returns>
		public abstract IDataInfo Get(DataAddress start);

		public TProfile SourceProfile { get; }
		/// <summary>
		/// Non-generic view of the same profile for callers that do not know TProfile.
		/// </summary>
		public SourceProfile Profile => (SourceProfile)SourceProfile;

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
		public abstract IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes, string filter, bool includeSubdirectories);

		/// <summary>
		///     Registers a data source repository. Only a weak reference to the repository is kept.
		/// </summary>
		/// <param name="dataSourceRepository">The data source repository.</param>
		public void Register(IDataSourceRepository dataSourceRepository)
		{
			var dsRepository = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
			// A weak reference, so this source does not keep the repository alive. Readers must
			// handle a failed TryGetTarget, and it is null until Register is called.
			DataSourceRepository = new WeakReference<IDataSourceRepository>(dsRepository);
		}

		protected WeakReference<IDataSourceRepository> DataSourceRepository { get; private set; }
	}
}
