/*
 * Serves controller diagnosis metadata and values to the framework's data-repository base class
 * through an IMonitoringFacade, which is either the real MonitoringFacade or TestMonitoringFacade,
 * chosen by configuration. InitializeRepository creates a facade when none is live and fills two
 * case-insensitive dictionaries, one for sources and one for their points, both keyed by source
 * Name, by walking the sources under the diagnosis root. The DataPointDescriptions getter reloads
 * them when they are empty. Reconfiguration, release and Dispose dispose the facade, so the next
 * InitializeRepository builds a new one. ReadData forwards reads to the current facade and turns
 * any failure into a BadDataUnavailable status. Loading retries service faults and stops for good
 * after 15 failed attempts.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using TorteRen.Core;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.Windows.KSS;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation;
using NormeTra.UaBase;
using JetBrains.Annotations;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
using DataValue = TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess.DataValue;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Implementation
{
    [UsedImplicitly]
    public class KssDiagnosisDataRepository : DataRepository<KssDiagnosisVariableSourceProfile>, System.IDisposable
    {
        #region private fields

        /// <summary>
        /// Root of the controller's diagnosis tree; sources are requested under this URI, and its
        /// trailing backslash is part of the value.
        /// </summary>
        private const string UriSystemDiagnosisManager = @"krc.diag:\SystemDiagnosisManager\";
        /// <summary>
        /// Point lists per data source, keyed by the source's Name ignoring case; filled together
        /// with dataSourceDescriptions, so both hold the same keys.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<DataPointDescription>> dataPointDescriptions =
            new ConcurrentDictionary<string, IList<DataPointDescription>>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Source metadata keyed by Name ignoring case; during loading, a second source with an
        /// equal name is dropped.
        /// </summary>
        private readonly ConcurrentDictionary<string, DataSourceDescription> dataSourceDescriptions =
            new ConcurrentDictionary<string, DataSourceDescription>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Serializes the lazy load in the DataPointDescriptions getter, so two readers do not both
        /// start Initialize on an empty cache.
        /// </summary>
        private readonly object initLock = new object();
        /// <summary>
        /// Set once 15 load attempts have ended in service faults; after that Initialize returns at
        /// once, and nothing in this class sets it back to false.
        /// </summary>
        private bool initializeFailed = false;
        /// <summary>
        /// Replaced only in InitializeRepository, when it is null or disposed; the other lifecycle
        /// paths only dispose it in place.
        /// </summary>
        private IMonitoringFacade monitoringFacade;
        private readonly bool useTestMonitoringFacade;

        #endregion


        // ctor
        public KssDiagnosisDataRepository([NotNull] IClock clock, IServerShutDownNotifier serverShutDownNotifier,
            IReconfigNotifier reconfigNotifier, IConfigurationRoot configuration)
            : base(KssDiagnosisVariableSourceProfile.Instance, serverShutDownNotifier, reconfigNotifier, clock)
        {
            // "kssDiagnosis:testMonitoringFacade" = true serves the built-in TestMonitoringFacade in place of the
            // controller's monitoring service; without it the real service is used.
            useTestMonitoringFacade = bool.TryParse(configuration["kssDiagnosis:testMonitoringFacade"], out bool test) && test;
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(nameof(KssDiagnosisDataRepository), ".ctor");
        }

        #region Overrides of DataRepository

        /// <inheritdoc />
        protected override void ReconfigEndEventReceived(object sender, System.EventArgs e)
        {
            // after reconfig the backend will be reinitialized and the datasource meta data will be discarded. 
            // That requires a fresh initialization here.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("End of Reconfig monitoringFacade?.Dispose");
            // Because InitializeRepository checks IsDisposed, disposing here makes its next run
            // build a new facade and reload.
            monitoringFacade?.Dispose();
            IsInitialized = false;
        }

        public IDictionary<string, IList<DataPointDescription>> DataPointDescriptions
        {
            get
            {
                lock (initLock)
                {
                    // An empty cache means it was never loaded or was cleared by a failed attempt.
                    // The load blocks this caller for up to 15 attempts with 5 seconds between
                    // them, or returns at once if initializeFailed is set.
                    if (dataPointDescriptions.Count == 0)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Initialize called from DataPointDescriptions!");
                        Initialize().Wait();
                    }

                    // The wrapper is read-only for callers but views the live dictionary, so a
                    // later Reset or reload shows through it.
                    return new System.Collections.ObjectModel.ReadOnlyDictionary
                        <string, IList<DataPointDescription>>(
                            dataPointDescriptions);
                }
            }
        }

        /// <summary>
        /// Unlike DataPointDescriptions, this neither locks nor starts a load, so it stays empty
        /// until something has initialized the repository.
        /// </summary>
        public IDictionary<string, DataSourceDescription> DataSourceDescriptions =>
            new System.Collections.ObjectModel.ReadOnlyDictionary
                <string, DataSourceDescription>(
                    dataSourceDescriptions);

        public IEnumerable<DataValue> ReadData(IEnumerable<DataIdentifier> dataItems)
        {
            // A disposed facade fails fast. A null facade passes this check, and the exception
            // that follows is converted below.
            if (monitoringFacade?.IsDisposed ?? false)
                throw new StatusException(StatusCodes.BadDataUnavailable);
            try
            {
                return monitoringFacade.ReadData(dataItems.ToList());
            }
            catch (System.Exception ex)
            {
                // Any exception from the facade reaches callers as BadDataUnavailable, with the
                // original exception passed along.
                throw new StatusException(ex, StatusCodes.BadDataUnavailable);
            }
        }

        /// <inheritdoc />
        protected override void InitializeRepository()
        {
            // A live facade means initialization has already happened, so repeated calls do
            // nothing; only a missing or disposed facade leads to a new one and a reload.
            if (!(monitoringFacade?.IsDisposed ?? true))
                return;
            monitoringFacade = useTestMonitoringFacade ? new TestMonitoringFacade() : new MonitoringFacade(new ProxyFactoryImpl());
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("-> " + GetType().Name);
            // Blocks until the load finishes or gives up. Initialize logs its failures instead of
            // throwing them, so this returns normally even with empty caches.
            Initialize().Wait();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("<- " + GetType().Name + ".");
        }
        
        /// <inheritdoc />
        protected override void ReleaseRepository()
        {
            monitoringFacade?.Dispose();
        }

        #endregion

        #region IDisposable Support

        public void Dispose()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("DiagnosisManagerDataRepository monitoringFacade?.Dispose");
            monitoringFacade?.Dispose();
            IsInitialized = false;
        }
        
        #endregion

        #region private methods

        private async Task Initialize()
        {
            // Once the retry limit has been reached, loading is not attempted again.
            if (initializeFailed)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Return because initializeFailed");
                return;
            }

            // reset all again because we got reconfig and we need to check online service again
            if (dataSourceDescriptions.Count > 0 && dataPointDescriptions.Count > 0)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(GetType().Name +
                                                                       ": Reset dataPoint and sourceDescriptions.");
                // Entries from an earlier load are cleared first; otherwise TryAdd would reject
                // every source as a duplicate and keep the stale points.
                Reset();
            }
            
            // The retry loop runs on a pool thread, but callers wait on the returned task with
            // Wait, so the delays and retries still block them.
            await Task.Run(() =>
            {
                int numberOfRetries = 0;
                bool initialized = false;
                // Allows up to 15 attempts, and only OnlineServiceFaultException counts as a
                // reason to retry.
                while(numberOfRetries < 15 && !initialized)
                {
                    try
                    {
                        InitializeDataSources(monitoringFacade, dataSourceDescriptions, dataPointDescriptions);
                        initialized = true;
                    }
                    catch (OnlineServiceFaultException faultEx)
                    {
                        numberOfRetries++;
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(faultEx,
                            $"{GetType().Name}.Initialize failed. Retries:{numberOfRetries}",
                            nameof(Initialize));
                        // Waits 5 seconds before the next attempt. Clearing the caches drops the
                        // partial result of the failed pass, since InitializeDataSources may have
                        // added some sources before the fault.
                        Task.Delay(System.TimeSpan.FromSeconds(5)).Wait();
                        Reset();
                    }
                    catch (System.Exception ex)
                    {
                        // Any other error ends loading at once with empty caches and leaves
                        // initializeFailed unset, so a later call tries again.
                        Reset();
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, GetType().Name + ".Initialize UnknownError", nameof(Initialize));
                        return;
                    }
                }

                // Reached only when all 15 attempts faulted. For example, a service that faults on
                // every call costs 15 waits of 5 seconds, about 75 seconds, before the flag is
                // set.
                if (numberOfRetries == 15)
                    initializeFailed = true;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Public and static, so it can fill any pair of dictionaries from any facade. For each
        /// source under the diagnosis root it fetches the points, makes their display names unique,
        /// and adds the source and points under the source Name. A name already present is logged
        /// and its points discarded; exceptions from GetDataSources or GetDataPoints propagate to
        /// the caller.
        /// </summary>
        public static void InitializeDataSources(IMonitoringFacade facade, ConcurrentDictionary<string, DataSourceDescription> dataSources, ConcurrentDictionary<string, IList<DataPointDescription>> dataPoints)
        {
            foreach (var dataSource in facade.GetDataSources(UriSystemDiagnosisManager))
            {
                // The point lookup id is the source path joined with its name by the controller's
                // separator '\', which is inserted when the path does not end with one.
                string id = (dataSource.Path.EndsWith(@"\") ? dataSource.Path : dataSource.Path + @"\") + dataSource.Name;
                var points = facade.GetDataPoints(id);
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Found DataSource {id} with {points.Count} points. DisplayName: {dataSource.DisplayName}; " +
                                                 $"Group: '{dataSource.Group}' Name: '{dataSource.Name}'", nameof(Initialize));
                try
                {
                    CreateUniqueDisplayNames(points);
                    // Points are added only when the source key was new, so the two dictionaries
                    // keep the same key set.
                    if (dataSources.TryAdd(dataSource.Name, dataSource))
                        dataPoints.TryAdd(dataSource.Name, points);
                    else
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Duplicate key: {id}, new dataPoints count {points.Count} " +
                                                        $"old dataPoints count: {dataPoints.Values.Count}",
                            nameof(Initialize));
                }
                catch (System.Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"Key {dataSource.Name} exist. {ex.Message}", nameof(Initialize));
                }
            }
        }

        /// <summary>
        /// Renames in place each point whose DisplayName is shared within the list, appending the
        /// part of Name from its first '#', or '#' plus the whole Name when Name has no '#'. For
        /// example, two points shown as 'testPoint_DCM' with names '1' and '2' become
        /// 'testPoint_DCM#1' and 'testPoint_DCM#2'. Names 'Axis#3' and 'Axis#4' with one shared
        /// display name get '#3' and '#4' appended. The results are unique only when these suffixes
        /// differ.
        /// </summary>
        private static void CreateUniqueDisplayNames(IEnumerable<DataPointDescription> points)
        {
            var duplicateNames =
                System.Linq.Enumerable.Where(
                    points.GroupBy(pointDescription => pointDescription.DisplayName),
                    grouping => grouping.Count() > 1);
            foreach (var grouping in duplicateNames)
            {
                foreach (var pointDescription in grouping)
                {
                    int lastHash = pointDescription.Name.IndexOf('#');
                    pointDescription.DisplayName +=
                        lastHash > -1 ? pointDescription.Name.Substring(lastHash) : "#" + pointDescription.Name;
                }
            }
        }

        /// <summary>
        /// Runs before a reload and after each failed attempt, so neither dictionary holds a
        /// partial or stale set.
        /// </summary>
        private void Reset()
        {
            dataSourceDescriptions.Clear();
            dataPointDescriptions.Clear();
        }

        #endregion
    }
}
