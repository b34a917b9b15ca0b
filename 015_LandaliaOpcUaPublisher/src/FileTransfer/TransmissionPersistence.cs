using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;

using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.DataSetMessage;

using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace Landalia.OpcUaPublisher.FileTransfer
{
    /// <summary>
    /// Holds, per persistence key and browse name, the last transmission state of a file, and
    /// writes it as indented JSON below the common application data folder. All state access goes
    /// through statesLock; the file is written at most once per change burst via the delay timer or
    /// Flush.
    /// </summary>
    public sealed class TransmissionPersistence
    {
        /// <summary>Die Zeitbasis.</summary>
        private readonly IClock clock;
        /// <summary>Die Lock-Einrichtung für States.</summary>
        private readonly ReaderWriterLockSlim statesLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Ein Timer, der prüft, ob und erforderlichenfalls den aktuellen Status der Übertragungen in die Datei schreibt.
        /// </summary>
        private readonly System.Timers.Timer delayTimer = new System.Timers.Timer(5000) {Enabled = false};
        /// <summary>Der Pfad.</summary>
        private readonly string persistencePath;
        /// <summary>
        /// Die Liste der SourceIds der Quellen und der darin bekannten isntanzen der Persistierung für einen Browsepfad in der über die OPC UA Publisher eingelesenen Konfiguration.
        /// </summary>
        private Dictionary<string, IDictionary<string, FileTransmissionState>> stateList = new Dictionary<string, IDictionary<string, FileTransmissionState>>();
        /// <summary>Ein Flag, welches gesetzt ist, falls die Stati geändert worden sind.</summary>
        private bool changed;
        /// <summary>Ein Flag, der gesetzt ist, falls der Timer freigegeben worden ist.</summary>
        private bool timeDisposed;
        /// <summary>Die Datei Übermittlungsstatus.</summary>
        private static TransmissionPersistence fileTransmission;
        /// <summary>Die ausgelöste Übermittlungsstatus.</summary>
        private static TransmissionPersistence triggeredFileTransmission;

        /// <summary>
        /// Wenn nur ein Teil der Instanzen erfasst werden soll, kann hiernach unterschieden werden.
        /// Beispielsweise für ausgelöste Dateien, die als Muster erfasst werden, aber verschiedene Instanzen haben können.
        /// </summary>
        private TransmissionPersistence(string path, bool onlyLatest = false)
        {
            // OnlyLatest makes GetState ignore the browse name and pick the most recently
            // transmitted entry of the key.
            this.OnlyLatest = onlyLatest;
            var commonAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
            this.persistencePath = Path.Combine(commonAppDataFolder, path);
            // The timer only starts on SetState, so file writes happen 5000 ms after the last
            // change in a burst, not after each change.
            this.delayTimer.Elapsed += this.DelayTimerElapsed;
            // Once the timer is disposed, SetState must no longer restart it, so the disposal is
            // recorded in timeDisposed.
            this.delayTimer.Disposed += this.DelayTimerDisposed;
            this.clock = HighResolutionDateTime.Default;
        }

        /// <summary>
        /// Die Instanz, für periodisch ausgelesene Dateien, die nur nach Änderung gesendet werden.
        /// </summary>
        /// <value>
        /// Die Datei.
        /// </value>
        public static TransmissionPersistence File => fileTransmission ?? (fileTransmission = new TransmissionPersistence(@"Landalia\OpcUaPublisherService\FileTransmissionStates.json"));

        /// <summary>
        /// Die Instanz, für ausgelöste, als Muster gesendete Dateien, die an mehreren Instanzen vorkommen können,
        /// bei denen nur die letzte berücksichtigt werden soll.
        /// </summary>
        /// <value>
        /// Die ausgelöste Datei.
        /// </value>
        public static TransmissionPersistence TriggeredFile => triggeredFileTransmission ?? (triggeredFileTransmission = new TransmissionPersistence(@"Landalia\OpcUaPublisherService\TriggeredTransmissionStates.json", true));

        /// <summary>
        /// Schreibt die Daten in die Datei.
        /// </summary>
        public void Flush()
        {
            Trace.LogProgramFlow(Path.GetFileNameWithoutExtension(this.persistencePath));
            // Writes nothing when no change happened since the last write.
            this.SerializeState();
        }

        /// <summary>
        /// Gibt an, ob nur der zuletzt übertragene Status einer Quelle berücksichtigt wird.
        /// </summary>
        public bool OnlyLatest { get; }

        /// <summary>
        /// Liefert den Übertragungsstatus.
        /// </summary>
        /// <param name="key">Der Schlüssel der Quelle.</param>
        /// <param name="browseName">Der interne Browsename des Knotens.</param>
        /// <returns>Der Übertragungsstatus.</returns>
        public FileTransmissionState GetState(string key, string browseName)
        {
            this.statesLock.EnterReadLock();
            try
            {
                // An unknown key and a key stored with a null inner dictionary are both treated as
                // "no state".
                if (!this.stateList.TryGetValue(key, out var publisherSources) || publisherSources == null)
                {
                    return null;
                }

                if (this.OnlyLatest)
                {
                    // With two entries sent at 10:00 and 10:05, the 10:05 entry is returned
                    // whatever browse name was passed; null when the key has no entries.
                    return publisherSources.Values.OrderByDescending(state => state.LastTransmission).FirstOrDefault();
                }

                    return publisherSources.TryGetValue(browseName, out var result) ? result : null;
            }
            finally
            {
                this.statesLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Löscht alle Übertragungsstati, die nicht in der übergebenen Liste enthalten sind.
        /// </summary>
        /// <param name="key">Der Schlüssel für die Konfiguration.</param>
        /// <param name="browseNames">Die Liste der DataItem-Infomationen.</param>
        public void CleanAllExcept(string key, IEnumerable<string> browseNames)
        {
            if (browseNames == null)
            {
                throw new ArgumentNullException(nameof(browseNames));
            }

            // The upgradeable read lock lets the set of stale names be computed without blocking
            // readers, and the write lock is only taken when something will actually be removed.
            this.statesLock.EnterUpgradeableReadLock();
            try
            {
                if (!this.stateList.TryGetValue(key, out var publisherSources) || publisherSources == null)
                {
                    return;
                }

                // Names of the key that are not in browseNames; an empty browseNames removes every
                // entry of the key.
                var entryList = publisherSources.Keys.Except(browseNames).ToArray();
                if (entryList.Length == 0)
                {
                    return;
                }

                // Entering the write lock from the upgradeable read lock on the same thread is
                // allowed by ReaderWriterLockSlim.
                this.statesLock.EnterWriteLock();
                try
                {
                    foreach (var browseName in entryList)
                    {
                        publisherSources.Remove(browseName);
                        this.changed = true;
                    }
                }
                finally
                {
                    this.statesLock.ExitWriteLock();
                }
            }
            finally
            {
                this.statesLock.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Setzt die Übertragungsstati zurück und liest sie neu.
        /// </summary>
        public void Reset()
        {
            Trace.LogProgramFlow("Reset file transmission persistence!");
            // The write lock is released before DeserializeState, which takes it again itself.
            this.statesLock.EnterWriteLock();
            try
            {
                this.stateList?.Clear();
            }
            finally
            {
                this.statesLock.ExitWriteLock();
            }
            // When the file is missing, DeserializeState returns early, so the list simply stays
            // empty.
            this.DeserializeState();
        }

        /// <summary>
        /// Erstellt oder verändert einen Status.
        /// </summary>
        /// <param name="sample">Der Status.</param>
        /// <returns>Der Status.</returns>
        public FileTransmissionState SetState(FileDataSetSample sample)
        {
            this.statesLock.EnterWriteLock();
            try
            {
                            // Existiert der Status?
                if (this.stateList.TryGetValue(sample.PersistenceKey, out var publisherSources) && publisherSources.TryGetValue(sample.BrowseName, out var result))
                {
                    // Ja: Daten aktualisieren
                                 result = publisherSources[sample.BrowseName] = result.Update(sample);
                }
                else
                {
                                // nein: neu erstellen
                    if (publisherSources == null)
                    {
                        // Reached both for an unknown key and for a known key without this browse
                        // name; in the second case publisherSources is not null and the existing
                        // inner dictionary is kept.
                        this.stateList[sample.PersistenceKey] = new Dictionary<string, FileTransmissionState>();
                    }

                    // The first transmission starts the counter at 1 and stores the write time in
                    // UTC so that later comparisons do not depend on the local zone.
                    result = new FileTransmissionState{LastTransmission = this.clock.UtcNow, FileName = sample.FileName, FileSize = sample.FileSize, LastWriteTime = sample.LastWriteTime.ToUniversalTime(), TransmissionCounter = 1};
                                 this.stateList[sample.PersistenceKey].Add(sample.BrowseName, result);
                }

                // Every call marks the state dirty and restarts the 5000 ms countdown, so
                // continuous calls keep postponing the write.
                this.changed = true;
                if (!this.timeDisposed)
                {
                    this.delayTimer.Stop();
                    this.delayTimer.Start();
                }

                return result;
            }
            finally
            {
                this.statesLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Entfernt den Status.
        /// </summary>
        /// <param name="persistenceKey">Der Persisteriungs-Schlüssel.</param>
        /// <param name="browseName">Der Blättername.</param>
        /// <returns>Das Ergebnis der Entfernung.</returns>
        public bool RemoveState(string persistenceKey, string browseName)
        {
            this.statesLock.EnterWriteLock();
            try
            {
                if (!this.stateList.ContainsKey(persistenceKey))
                {
                    return false;
                }

                // Removing a name does not set changed, so the removal reaches the file only with
                // the next change or a later write.
                if (!this.stateList[persistenceKey].ContainsKey(browseName))
                {
                    return false;
                }

                return this.stateList[persistenceKey].Remove(browseName);
            }
            finally
            {
                this.statesLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Resets the transmission state for testsetting.
        /// </summary>
        internal void ResetTestState()
        {
            // Bypasses the lock and the changed flag; meant only for tests.
            this.stateList.Clear();
        }

        /// <summary>
        /// Sets the transmission state for testpurpose.
        /// </summary>
        /// <param name="pkey">The persistence key.</param>
        /// <param name="browseName">The browse name.</param>
        /// <param name="lastTransmission">The last transmission.</param>
        /// <param name="filePath">The file name.</param>
        /// <param name="size">The size.</param>
        /// <param name="lastWriteTime">The last write time.</param>
        /// <param name="transmissionCounter">The transmission counter.</param>
        internal void SetTestState(string pkey, string browseName, DateTime lastTransmission, string filePath, ulong size, DateTime lastWriteTime, int transmissionCounter = 1)
        {
            // Existiert der Status?
            if (this.stateList.TryGetValue(pkey, out var publisherSources) && publisherSources.TryGetValue(browseName, out var result))
            {
                // Ja: Daten aktualisieren
                publisherSources[browseName] = result.Update(lastTransmission, filePath, size, lastWriteTime);
            }
            else
            {
                // nein: neu erstellen
                if (publisherSources == null)
                {
                    this.stateList[pkey] = new Dictionary<string, FileTransmissionState>();
                }

                result = new FileTransmissionState{LastTransmission = lastTransmission.ToUniversalTime(), FileName = filePath, FileSize = size, LastWriteTime = lastWriteTime.ToUniversalTime(), TransmissionCounter = transmissionCounter};
                this.stateList[pkey].Add(browseName, result);
            }
        }

        /// <summary>
        /// The delay timer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void DelayTimerDisposed(object sender, EventArgs e)
        {
            // Runs on the timer's Disposed event; after this SetState stops touching the timer.
            this.timeDisposed = true;
        }

        /// <summary>
        /// The delay timer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void DelayTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread pool thread, so SerializeState takes the read lock itself.
            this.SerializeState();
        }

        /// <summary>
        /// Deserialisierung des Status
        /// </summary>
        private void DeserializeState()
        {
            // Existiert die Datei nicht? => raus
            if (!System.IO.File.Exists(this.persistencePath))
            {
                // Checked once outside the lock to avoid blocking writers when no file exists, and
                // again inside because the file can disappear in between.
                Trace.LogInfo($"Transmission persistence file {this.persistencePath} does not exist!");
                return;
            }

            // Für Datenkonsistenz alles super-lock
            this.statesLock.EnterWriteLock();
            try
            {
                if (!System.IO.File.Exists(this.persistencePath))
                {
                    Trace.LogInfo($"Transmission persistence file {this.persistencePath} does not exist!");
                    this.stateList?.Clear();
                    return;
                }


                // The loaded dictionary replaces stateList only after reading succeeded, so a
                // failed read leaves the list cleared, never half filled.
                Dictionary<string, IDictionary<string, FileTransmissionState>> result;
                // Laden und interpretieren
                using (var file = System.IO.File.OpenText(this.persistencePath))
                using (var reader = new JsonTextReader(file))
                {
                    var postman = new JsonSerializer();
                    try
                    {
                        result = postman.Deserialize<Dictionary<string, IDictionary<string, FileTransmissionState>>>(reader);
                        if (result == null)
                        {
                            Trace.LogError($"Transmission persistence file {this.persistencePath} invalid!");
                            this.stateList?.Clear();
                            // A file that parses to null is deleted so that the next start does
                            // not read it again; a file that throws while parsing is kept.
                            System.IO.File.Delete(this.persistencePath);
                            return;
                        }

                        int count = result.Aggregate(0, (i, pair) => i + pair.Value.Count);
                        Trace.LogProgramFlow($"Transmission persistence file {this.persistencePath} deserialized! Read {result.Count} states with {count} entries.");
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex, $"Transmission persistence file {this.persistencePath} invalid!");
                        this.stateList?.Clear();
                        return;
                    }
                }

                this.stateList = result;
            }
            finally
            {
                this.statesLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Serialisierung des Status
        /// </summary>
        private void SerializeState()
        {
            // Checked once without the lock to skip locking when nothing changed, and again under
            // the lock because another caller may have written in between.
            if (!this.changed)
            {
                return;
            }

            // Wir bauen eine Consistenz für die Datenverarbeitung.
            this.statesLock.EnterReadLock();
            try
            {
                if (!this.changed)
                {
                    return;
                }

                // The flag is cleared before writing, so a failed write is only logged and not
                // retried until the next change.
                this.changed = false;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(this.persistencePath));
                    // CreateText replaces the whole file each time; a read lock is enough because
                    // only the dictionary is read while writers are held off.
                    using (var file = System.IO.File.CreateText(this.persistencePath))
                    {
                        var serializer = new JsonSerializer {Formatting = Formatting.Indented};
                        serializer.Serialize(file, this.stateList);
                    }

                    var count = this.stateList.Aggregate(0, (i, pair) => i + pair.Value.Count);
                    Trace.LogProgramFlow($"Transmission persistence file {this.persistencePath} serialized! Write {this.stateList?.Count} stateList with {count} entries.");
                              }
                catch (Exception ex)
                {
                    Trace.LogError(ex, $"Error writing transmission persistence file \"{this.persistencePath}\"!");
                }
            }
            finally
            {
                this.statesLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Erstellt einen neuen Transmissionsstatus.
        /// </summary>
        /// <param name="file">Die Dateidaten.</param>
        public void CreateState(FileData file)
        {
            this.statesLock.EnterWriteLock();
            try
            {
                // Only creates a placeholder when none exists; an existing state is left
                // untouched.
                if (!this.stateList.TryGetValue(file.Key, out var publisherSources) || !publisherSources.TryGetValue(file.BrowseName.Name, out var result))
                {
                    if (publisherSources == null)
                    {
                        this.stateList[file.Key] = new Dictionary<string, FileTransmissionState>();
                    }

                    // LastTransmission is DateTime.MinValue and the counter 0 to mark a file that
                    // is known but never sent; changed is not set, so this entry is written only
                    // together with a later change.
                    result = new FileTransmissionState{LastTransmission = DateTime.MinValue, FileName = file.DisplayName, FileSize = 0, LastWriteTime = file.LastWriteTime, TransmissionCounter = 0};
                    this.stateList[file.Key].Add(file.BrowseName.Name, result);
                }
            }
            finally
            {
                this.statesLock.ExitWriteLock();
            }
        }
    }
}
