/*
 * Keeps diagnostic counter settings in memory and saves them as indented JSON in a file under the
 * common application data folder. The settings are a summary enable flag, one entry per data
 * source, and per counter the enable flag, histogram range, bin count and window size. The tree is
 * loaded from the file on first use and cached. Sources must be registered through GetDataSource
 * before their counters are reached. The Update methods change a value only if it differs, then
 * raise Version and arm a 10-second timer, so a burst of changes leads to one write; Flush writes
 * at once. parameterLock guards the tree and fileLock guards the file.
 */
using System;
using System.IO.Abstractions;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Timers;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.Diagnostic.Json;
using TorteRen.Framework.SourceProfiles;
using Landalia.Reactive.LinqStatistics;
using NormeTra.UaBase;
using Range = NormeTra.UaBase.Range;
using Timer = System.Timers.Timer;

namespace TorteRen.Framework.Components.DiagnosticsCounter
{
    [UsedImplicitly]
    public class DiagnosticCounterPersistence : IDiagnosticCounterPersistence
    {
        /// <summary>
        /// WhenWritingNull drops null properties from the file, which is why names are backfilled
        /// with ??= after lookup. Populate makes the reader fill collections already created by the
        /// constructors instead of replacing them.
        /// </summary>
        private static readonly JsonSerializerOptions SerializerSettings = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate,
            WriteIndented = true
        };
        

        // We must not use more than one thread accessing the same file at a time
        private readonly Timer delayTimer = new Timer(10000) {Enabled = false};
        /// <summary>
        /// Deserialize and Serialize both take this only while already holding parameterLock, so
        /// the lock order is always parameterLock, then fileLock.
        /// </summary>
        private readonly object fileLock = new object();
        private readonly IFileSystem fileSystem;
        private readonly string persistenceFilePath;
        private readonly object parameterLock = new object();
        /// <summary>
        /// Set by DataChanged and cleared after a successful load or write; Serialize does nothing
        /// while it is false.
        /// </summary>
        private bool changed;

        // This object holds the in memory parameter
        private DataSourceSummaryParameter summaryParameter;

        public DiagnosticCounterPersistence(IFileSystem fileSystem, IEnvironment environment)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            // The Create option makes the folder exist before the path is built on it.
            var specialFolder = environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
            // GetEntryAssembly can return null, for example when the process is hosted from
            // unmanaged code; the fixed name keeps the path valid then.
            var serviceName = Assembly.GetEntryAssembly()?.GetName().Name ?? "OpcUaService";
            // Lies under the common application data folder, per entry assembly name, e.g.
            // Landalia/OpcUaService/DiagnosticsCounterParameters.json when there is no entry
            // assembly.
            persistenceFilePath = this.fileSystem.Path.Combine(specialFolder, "Landalia", serviceName, "DiagnosticsCounterParameters.json");

            // delayed serialization
            delayTimer.Elapsed += (sender, e) => Serialize();
        }

        /// <summary>
        /// Writes only if something changed and the tree was loaded; otherwise Serialize returns at
        /// once.
        /// </summary>
        public void Flush()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("DiagnosticCounterPersistence => Serialize()");
            Serialize();
        }

        public DataSourceSummaryParameter Restore()
        {
            lock (parameterLock)
            {
                // Loads from disk only once; later calls return the same instance, so callers
                // share and mutate one tree.
                return summaryParameter ?? (summaryParameter = Deserialize());
            }
        }

        /// <summary>
        /// An existing counter is returned as stored, so the enabled argument only seeds a new
        /// entry. Creating an entry does not set changed, so it reaches the file with the next
        /// change. The source must already be registered or GetExistingCounterParameter throws.
        /// </summary>
        public CounterParameter GetCounter(SourceProfile source, string name, bool enabled)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out var dataSourceParameter, out var counter))
                {
                    dataSourceParameter.Counter[name] = counter = new CounterParameter(name, source.DisplayName, enabled);
                }

                return counter;
            }
        }

        public CounterParameter GetCounter(SourceProfile source, string name, bool enabled, Range range, byte binCount, double windowSize)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out var dataSourceParameter, out var counter))
                {
                    // The caller's Range (Low/High) is converted to the statistics library's
                    // Range<double> (Min/Max).
                    dataSourceParameter.Counter[name] = counter = new CounterParameter(name, source.DisplayName, enabled)
                    {
                        HistogramRange = new Landalia.Reactive.LinqStatistics.Range<double>(range.Low, range.High),
                        BinCount = binCount,
                        WindowSize = windowSize
                    };
                }

                return counter;
            }
        }

        public CounterParameter GetCounter(SourceProfile source, string name, bool enabled, double windowSize)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out var dataSourceParameter, out var counter))
                {
                    dataSourceParameter.Counter[name] = counter = new CounterParameter(name, source.DisplayName, enabled)
                    {
                        WindowSize = windowSize
                    };
                }

                return counter;
            }
        }

        public CounterParameter GetCounter(SourceProfile source, string name, bool enabled, Range range, byte binCount)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out var dataSourceParameter, out var counter))
                {
                    dataSourceParameter.Counter[name] = counter = new CounterParameter(name, source.DisplayName, enabled)
                    {
                        HistogramRange = new Landalia.Reactive.LinqStatistics.Range<double>(range.Low, range.High),
                        BinCount = binCount
                    };
                }

                return counter;
            }
        }
        
        /// <summary>
        /// Entries are keyed by source.Name, while the stored Name is the DisplayName shown in
        /// messages.
        /// </summary>
        public DataSourceParameter GetDataSource(SourceProfile source, bool enabled)
        {
            lock (parameterLock)
            {
                if (!GetExistingDataSource(source, out var dataSourceParameter))
                {
                    summaryParameter.DataSources[source.Name] = dataSourceParameter = new DataSourceParameter
                    {
                        Name = source.DisplayName,
                        Enabled = enabled
                    };
                }

                return dataSourceParameter;
            }
        }

        public DataSourceSummaryParameter GetDataSourceSummery(bool enabled)
        {
            // Lazy load runs outside the lock; Deserialize takes parameterLock itself.
            summaryParameter ??= Deserialize();
            lock (parameterLock)
            {
                // The caller's flag is applied only while Version is still 0, that is, while no
                // DataChanged has been counted in the loaded or fresh tree. After any recorded
                // update the persisted flag wins.
                if (summaryParameter.Version == 0)
                {
                    summaryParameter.Enabled = enabled;
                }
            }

            return summaryParameter;
        }

        public void UpdateDataSourceSummary(bool enabled)
        {
            summaryParameter ??= Deserialize();
            lock (parameterLock)
            {
                // An equal value returns without touching Version or the timer, so repeated calls
                // cause no file writes.
                if (summaryParameter.Enabled == enabled)
                {
                    return;
                }

                summaryParameter.Enabled = enabled;
                DataChanged();
            }
        }

        public void UpdateDataSource(SourceProfile source, bool enabled)
        {
            lock (parameterLock)
            {
                // Unlike GetDataSource, this never creates the entry, so GetDataSource must be
                // called for the source first.
                if (!GetExistingDataSource(source, out var dataSourceParameter))
                {
                    throw new InvalidOperationException($"DataSource {source.DisplayName} is not initialized!");
                }

                if (dataSourceParameter.Enabled == enabled)
                {
                    return;
                }

                dataSourceParameter.Enabled = enabled;
                DataChanged();
            }
        }

        public void UpdateCounter(SourceProfile source, string name, bool enabled)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out _, out var counterParameter))
                {
                    throw new InvalidOperationException($"Counter {source.DisplayName}.{name} is not initialized!");
                }

                if (counterParameter.Enabled == enabled)
                {
                    return;
                }

                counterParameter.Enabled = enabled;
                DataChanged();
            }
        }

        public void UpdateCounter(SourceProfile source, string name, Range histogramRange)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out _, out var counterParameter))
                {
                    throw new InvalidOperationException($"Counter {source.DisplayName}.{name} is not initialized!");
                }

                // Both bounds within 0.01 count as unchanged, e.g. stored 0..100 and new
                // 0.005..100.004 is ignored, while 0..100.02 is saved.
                if (Math.Abs(counterParameter.HistogramRange.Min - histogramRange.Low) < 0.01 &&
                    Math.Abs(counterParameter.HistogramRange.Max - histogramRange.High) < 0.01)
                {
                    return;
                }

                counterParameter.HistogramRange = new Landalia.Reactive.LinqStatistics.Range<double>(histogramRange.Low, histogramRange.High);
                DataChanged();
            }
        }

        public void UpdateCounter(SourceProfile source, string name, byte binCount)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out _, out var counterParameter))
                {
                    throw new InvalidOperationException($"Counter {source.DisplayName}.{name} is not initialized!");
                }

                if (counterParameter.BinCount == binCount)
                {
                    return;
                }

                counterParameter.BinCount = binCount;
                DataChanged();
            }
        }

        public void UpdateCounter(SourceProfile source, string name, double windowSize)
        {
            lock (parameterLock)
            {
                if (!GetExistingCounterParameter(source, name, out _, out var counterParameter))
                {
                    throw new InvalidOperationException($"Counter {source.DisplayName}.{name} is not initialized!");
                }

                // Differences under 1.0 are ignored, e.g. stored 60 and new 60.9 keeps 60, but 61
                // is stored and saved.
                if (Math.Abs(counterParameter.WindowSize - windowSize) < 1.0)
                {
                    return;
                }

                counterParameter.WindowSize = windowSize;
                DataChanged();
            }
        }

        /// <summary>
        /// Callers hold parameterLock. The timer starts only if idle, so the first change of a
        /// burst fixes the deadline; later changes do not push the write further out.
        /// </summary>
        private void DataChanged()
        {
            changed = true;
            summaryParameter.Version += 1;
            if (!delayTimer.Enabled)
            {
                delayTimer.Start();
            }
        }

        private DataSourceSummaryParameter Deserialize()
        {
            lock (parameterLock)
            {
                // Stops any pending delayed write while the tree is being replaced from disk.
                delayTimer.Stop();

                try
                {
                    DataSourceSummaryParameter counterParameter;
                    lock (fileLock)
                    {
                        // A missing file yields an empty tree, with Version and flags at their
                        // defaults.
                        if (!fileSystem.File.Exists(persistenceFilePath))
                        {
                            return new DataSourceSummaryParameter();
                        }

                        counterParameter = JsonSerializer.Deserialize<DataSourceSummaryParameter>(fileSystem.File.ReadAllText(persistenceFilePath), SerializerSettings);
                    }

                    changed = false;
                    // A file containing just JSON null deserializes to null and is replaced by an
                    // empty tree.
                    return counterParameter ?? new DataSourceSummaryParameter();
                }
                catch (Exception e)
                {
                    // Unreadable or invalid JSON is logged and an empty tree is used; the file
                    // itself is left as it is until the next write.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("could not deserialize {0}, Exception: \"{1}\"", persistenceFilePath, e.Message);
                    return new DataSourceSummaryParameter();
                }
            }
        }

        /// <summary>
        /// Returns false only when the counter is missing; a missing data source is an error and
        /// throws.
        /// </summary>
        private bool GetExistingCounterParameter(SourceProfile source, string name, out DataSourceParameter dataSourceParameter, out CounterParameter counterParameter)
        {
            if (!GetExistingDataSource(source, out dataSourceParameter))
            {
                throw new InvalidOperationException($"The {nameof(DiagnosticCounterPersistence)} is not initialized! DataSource {source.DisplayName} is missing!");
            }

            if (!dataSourceParameter.Counter.TryGetValue(name, out counterParameter))
            {
                return false;
            }

            // Names are omitted from the file when null, so they are restored from the owning
            // entry and key.
            counterParameter.SourceName ??= dataSourceParameter.Name;
            counterParameter.Name ??= name;
            return true;
        }

        private bool GetExistingDataSource(SourceProfile source, out DataSourceParameter dataSourceParameter)
        {
            // Every caller already holds parameterLock; the re-entrant lock inside Deserialize is
            // then taken again on the same thread.
            summaryParameter ??= Deserialize();

            if (!summaryParameter.DataSources.TryGetValue(source.Name, out dataSourceParameter))
            {
                return false;
            }

            dataSourceParameter.Name ??= source.DisplayName;
            return true;
        }

        private void Serialize()
        {
            // Checked before locking so idle timer ticks and flushes return cheaply;
            // summaryParameter is null if nothing was ever loaded.
            if (!changed || summaryParameter == null)
            {
                return;
            }

            // Acquire lock because table parameter could still be changed
            lock (parameterLock)
            {
                // Stopping here turns the auto-resetting timer into a single write per burst.
                delayTimer.Stop();
                try
                {
                    // Serialize while holding the lock for maximum safety
                    lock (fileLock)
                    {
                        var data = summaryParameter.ToJson(SerializerSettings);
                        // Creates the service folder below the application data folder in case it
                        // does not exist yet.
                        fileSystem.Directory.CreateDirectory(fileSystem.Path.GetDirectoryName(persistenceFilePath));
                        fileSystem.File.WriteAllText(persistenceFilePath, data);

                        // Cleared only after a successful write; on failure changed stays true, so
                        // the next Flush or timer tick tries again.
                        changed = false;
                    }
                }
                catch (Exception e)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, $"Serialize {nameof(DiagnosticCounterPersistence)} failed!");
                }
            }
        }
        
    }
}
