using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Wrapper;

using NormeTra.UaBase;

// ReSharper disable once CheckNamespace
namespace Landalia.OpcUaPublisher.DataSources
{
    /// <summary>
    /// Shares one live source per NodeId, kept separately for standard and advanced access, so
    /// several users reuse the same source until it is disposed.
    /// </summary>
    public class DataSourcesCash:IDisposable
    {
        /// <summary>Der Koordinationsschlüssel.</summary>
        private readonly object dataSourceCashLock = new object();
        /// <summary>
        /// Die Liste der Standard-Schnittstellen.
        /// </summary>
        private readonly ConcurrentDictionary<NodeId, IDisposable> standard = new ConcurrentDictionary<NodeId, IDisposable>();
        /// <summary>
        /// Die Liste der Erweiterten Schnittstellen.
        /// </summary>
        private readonly ConcurrentDictionary<NodeId, IDisposable> advanced = new ConcurrentDictionary<NodeId, IDisposable>();

        /// <summary>
        /// Leert den Cache.
        /// </summary>
        public void Dispose()
        {
            this.Reset();
        }

        /// <summary>
        /// Liefert eine vorhandene oder neu erstellte Datenquelle.
        /// </summary>
        /// <typeparam name="TOpcDataSource">Der Typ der Datenquelle.</typeparam>
        /// <typeparam name="TDataSetDefinition">Der Typ der Datensatzdefinition.</typeparam>
        /// <param name="dataSetDefinition">Die Datensatzdefinition.</param>
        /// <param name="advancedAccess">Der OPC UA Verbindungsstrang (busy oder rechenoptimiert zugeschnitten).</param>
        /// <param name="session">Die Sitzung.</param>
        /// <param name="publishingInterval">Das Veröffentlichungsintervall.</param>
        /// <returns>Die Datenquelle oder <c>null</c>.</returns>
        public TOpcDataSource GetDataSource<TOpcDataSource, TDataSetDefinition>(TDataSetDefinition dataSetDefinition, bool advancedAccess, IOpcSession session, TimeSpan publishingInterval)
            where TOpcDataSource : OpcDataSource<TDataSetDefinition>, new()
            where TDataSetDefinition : PublishedDataSetDefinition
        {
            // Standard and advanced use separate dictionaries, so the same NodeId can have one
            // source in each.
            var sources = advancedAccess ? this.advanced : this.standard;

            // Zur Ermittlung muss die betreffende Liste gesperrt werden.
            lock (this.dataSourceCashLock)
            {
                // A disposed source is replaced by a new one; a live one is returned as it is. If
                // creation returned null or the stored source has another type, the entry is
                // removed and null is returned.
                if (!(sources.AddOrUpdate(
                    dataSetDefinition.NodeId,
                    id => this.CreateOpcDataSource<TOpcDataSource, TDataSetDefinition>(session, dataSetDefinition, publishingInterval),
                    (id, current) => current is TOpcDataSource existing && existing.IsDisposed ? this.CreateOpcDataSource<TOpcDataSource, TDataSetDefinition>(session, dataSetDefinition, publishingInterval) : current)
                    is TOpcDataSource reuseableOpcDataSource))
                {
                    Trace.LogInfo($"removing {dataSetDefinition.NodeId}");
                    sources.TryRemove(dataSetDefinition.NodeId, out _);
                    return default;
                }

                Trace.LogInfo($"Returning dataSource {reuseableOpcDataSource} initialized: {reuseableOpcDataSource.IsInitialized}");
                return reuseableOpcDataSource;
            }
        }
        /// <summary>
        /// Liefert eine vorhandene oder neu erstellte Datenquelle.
        /// </summary>
        /// <typeparam name="TDataSource">Der Typ der Datenquelle.</typeparam>
        /// <typeparam name="TDataSetDefinition">Der Typ der Datensatzdefinition.</typeparam>
        /// <param name="dataSetDefinition">Die Datensatzdefinition.</param>
        /// <param name="advancedAccess">Der OPC UA Verbindungsstrang (busy oder rechenoptimiert zugeschnitten).</param>
        /// <param name="publishingInterval">Das Veröffentlichungsintervall.</param>
        /// <returns>Die Datenquelle oder <c>null</c>.</returns>
        public TDataSource GetDataSource<TDataSource, TDataSetDefinition>(TDataSetDefinition dataSetDefinition, bool advancedAccess, TimeSpan publishingInterval)
            where TDataSource : DataSource<TDataSetDefinition>, new()
            where TDataSetDefinition : PublishedDataSetDefinition
        {
            var sources = advancedAccess ? this.advanced : this.standard;

            // Zur Ermittlung muss die betreffende Liste gesperrt werden.
            lock (this.dataSourceCashLock)
            {
                // Same rules as the session based overload, but without a session.
                if (!(sources.AddOrUpdate(
                        dataSetDefinition.NodeId,
                        id => this.CreateDataSource<TDataSource, TDataSetDefinition>(dataSetDefinition, publishingInterval),
                        (id, current) => current is TDataSource existing && existing.IsDisposed ? this.CreateDataSource<TDataSource, TDataSetDefinition>(dataSetDefinition, publishingInterval) : current)
                    is TDataSource reuseableOpcDataSource))
                {
                    Trace.LogInfo($"removing {dataSetDefinition.NodeId}");
                    sources.TryRemove(dataSetDefinition.NodeId, out _);
                    return default;
                }

                Trace.LogInfo($"Returning dataSource {reuseableOpcDataSource} initialized: {reuseableOpcDataSource.IsInitialized}");
                return reuseableOpcDataSource;
            }
        }

        /// <summary>
        /// Erstellt eine neue OPC-Datenquelle und meldet sich für deren Freigabe an.
        /// </summary>
        /// <typeparam name="TOpcDataSource">Der Typ der Datenquelle.</typeparam>
        /// <typeparam name="TDataSetDefinition">Der Typ der Datensatzdefinition.</typeparam>
        /// <param name="session">Die Sitzung.</param>
        /// <param name="dataSetDefinition">Die Datensatzdefinition.</param>
        /// <param name="publishingInterval">Das Veröffentlichungsintervall.</param>
        /// <returns>Die neue Datenquelle.</returns>
        private OpcDataSource<TDataSetDefinition> CreateOpcDataSource<TOpcDataSource, TDataSetDefinition>(IOpcSession session, TDataSetDefinition dataSetDefinition, TimeSpan publishingInterval)
            where TOpcDataSource : OpcDataSource<TDataSetDefinition>, new()
            where TDataSetDefinition : PublishedDataSetDefinition
        {
            var dataSource = new TOpcDataSource().Create(session, dataSetDefinition, publishingInterval);
            if (dataSource != null)
            {
                // Subscribing lets the cache remove the source as soon as it is disposed
                // elsewhere.
                dataSource.Disposing += this.OnDataSourceDisposing;
            }

            return dataSource;
        }

        /// <summary>
        /// Erstellt eine neue Datenquelle und meldet sich für deren Freigabe an.
        /// </summary>
        /// <typeparam name="TDataSource">Der Typ der Datenquelle.</typeparam>
        /// <typeparam name="TDataSetDefinition">Der Typ der Datensatzdefinition.</typeparam>
        /// <param name="dataSetDefinition">Die Datensatzdefinition.</param>
        /// <param name="publishingInterval">Das Veröffentlichungsintervall.</param>
        /// <returns>Die neue Datenquelle.</returns>
        private DataSource<TDataSetDefinition> CreateDataSource<TDataSource, TDataSetDefinition>(TDataSetDefinition dataSetDefinition, TimeSpan publishingInterval)
            where TDataSource : DataSource<TDataSetDefinition>, new()
            where TDataSetDefinition : PublishedDataSetDefinition
        {
            // Unlike the OPC variant, there is no null check, because Create returns the instance
            // itself.
            var dataSource = new TDataSource().Create(dataSetDefinition, publishingInterval);
            dataSource.Disposing += this.OnDataSourceDisposing;
            return dataSource;
        }

        /// <summary>
        /// Handle the data source disposing.
        /// </summary>
        /// <param name="sender">The sender <seealso cref="DataSource"/>.</param>
        /// <param name="e">Unused.</param>
        /// <remarks>If a <seealso cref="DataSource"/> is no longer in use it has to be unregistered.</remarks>
        private void OnDataSourceDisposing(object sender, EventArgs e)
        {
            Trace.LogProgramFlow($"-> Disposing {sender}.");
            // Only DataSource senders have a Key to remove by.
            if (!(sender is DataSource source))
            {
                return;
            }

            // Removal matches key and instance, so a different source stored under the same NodeId
            // stays cached.
            var entry = new KeyValuePair<NodeId, IDisposable>(source.Key, sender as IDisposable);
            var removedStd = ((ICollection<KeyValuePair<NodeId, IDisposable>>)this.standard).Remove(entry);
            if (removedStd)
            {
                // Datenquelle benuzt nicht mehr
                source.Disposing -= this.OnDataSourceDisposing;
            }

            var removedAdv = ((ICollection<KeyValuePair<NodeId, IDisposable>>)this.advanced).Remove(entry);
            if (removedAdv)
            {
                // Datenquelle benuzt nicht mehr
                source.Disposing -= this.OnDataSourceDisposing;
            }

            // A non-short-circuit or; both removals already ran above, so it only decides whether
            // to log.
            if (removedStd | removedAdv)
            {
                Trace.LogProgramFlow($"Remove DataSource {source.Key} from cash!");
            }

            Trace.LogProgramFlow($"<- Disposing {sender}.");
        }

        /// <summary>
        /// Wird ausgelöst, wenn ein neuer Status geladen und eine Datenerhebung initialisiert wird.
        /// </summary>
        public void Reset()
        {
            Trace.LogProgramFlow("Reset DataSourceCash.");
            // Entries are dropped without disposing the sources or removing their Disposing
            // handlers; a source disposed later still calls OnDataSourceDisposing, which then
            // finds nothing to remove.
            lock (this.dataSourceCashLock)
            {
                this.standard.Clear();
                this.advanced.Clear();
            }
        }
    }
}
