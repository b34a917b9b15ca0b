/*
 * Keeps, per key, the time a log book message was last sent, both in memory and in a JSON file
 * under the common application data folder. One lazily created instance loads the file when it is
 * constructed and drops entries older than 100 days. UpdateSendTime records a time, marks the
 * state dirty and starts a 10 second timer. Each timer tick, or a call to Flush, writes a snapshot
 * of the whole dictionary, but only when something changed since the last write. RestoreSendTime
 * reads a stored time back and falls back to the current UTC time.
 */
using TorteRen.Core.Time;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using TorteRen.Core.Trace;

namespace Landalia.OpcUaPublisher.LogBook
{
    /// <summary>
    /// This class persists the last send time. The send time is entered into a dictionary: key==persistenceKey, value==lastSendMessageTime.
    /// </summary>
    public class LogBookPersistence : ILogBookPersistence
    {
        private static LogBookPersistence instance;


        private readonly string persistenceFilePath;

        /// <summary>
        /// Shared by callers and the timer thread, so it is touched only under entriesLock.
        /// </summary>
        private readonly Dictionary<string, DateTime> entries = new Dictionary<string, DateTime>();
        private readonly object entriesLock = new object();
        private readonly object fileLock = new object();
        /// <summary>
        /// Created disabled and started by the first UpdateSendTime. With the default AutoReset it
        /// keeps firing every 10 seconds, and ticks with no new entry write nothing.
        /// </summary>
        private readonly Timer delayTimer = new Timer(delayToWriteFileInMs) { Enabled = false };
        private readonly IClock clock = HighResolutionDateTime.Default;
        /// <summary>
        /// Dirty flag, set on each update and cleared when a snapshot is taken for writing. It is
        /// accessed only under entriesLock.
        /// </summary>
        private bool newEntryAdded;
        private const int delayToWriteFileInMs = 10000;

        private LogBookPersistence()
        {
            // The Create option makes sure the base folder exists; the Landalia subfolders are
            // created later by Serialize.
            var persistableDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
            persistenceFilePath = Path.Combine(persistableDir, "Landalia\\OpcUaPublisherService\\LogBookTransmissionState.json");
            Deserialize();
            delayTimer.Elapsed += DelayTimerElapsed;
        }

        private void DelayTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Serialize();
        }

        public static ILogBookPersistence Instance => instance ?? (instance = new LogBookPersistence());


        public void UpdateSendTime(string persistenceKey, DateTime dateTime)
        {
            if (persistenceKey == null)
            {
                return;
            }

            lock (entriesLock)
            {
                // Replaces any earlier time for the same key, even when the new time is older.
                entries[persistenceKey] = dateTime;
                newEntryAdded = true;
                if (!delayTimer.Enabled)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("LogBookPersistence timer started");
                    delayTimer.Start();
                }
            }
        }


        public bool RestoreSendTime(string persistenceKey, out DateTime dateTime)
        {
            lock (entriesLock)
            {
                if (entries.TryGetValue(persistenceKey, out var foundDateTime))
                {
                    dateTime = foundDateTime;
                    return true;
                }
            }

            // On a miss the caller gets the current UTC time, so a key seen for the first time
            // starts from now.
            dateTime = clock.UtcNow;
            return false;
        }

        public void Flush()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("LogBookPersistence => Serialize()");
            // Writes only when an update happened since the last write.
            Serialize();
        }


        private void Serialize()
        {
            Dictionary<string, DateTime> serEntries;
            lock (entriesLock)
            {
                if (!newEntryAdded)
                {
                    return;
                }

                // The copy is taken under the lock so the file I/O below does not block
                // UpdateSendTime or RestoreSendTime.
                serEntries = new Dictionary<string, DateTime>(entries);
                newEntryAdded = false;
            }

            try
            {
                lock (fileLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(persistenceFilePath));
                    // Overwrites the whole file with every key and its time as indented JSON.
                    File.WriteAllText(persistenceFilePath, JsonConvert.SerializeObject(serEntries, Formatting.Indented));
                }
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "Serialize LogBookPersistence entries failed!");
            }
        }

        private void Deserialize()
        {
            try
            {
                Dictionary<string, DateTime> deserialized;
                lock (fileLock)
                {
                    if (!File.Exists(persistenceFilePath))
                    {
                        return;
                    }

                    deserialized = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(File.ReadAllText(persistenceFilePath));
                }

                // The comparison below is strict, so if now is day 150, an entry from day 50 or
                // earlier is dropped.
                var oldestToKeep = clock.UtcNow - TimeSpan.FromDays(100d);
                lock (entriesLock)
                {
                    // A file holding only JSON null deserializes to null, and entries then stays
                    // empty.
                    if (deserialized == null)
                    {
                        return;
                    }

                    foreach (var storedValue in deserialized)
                    {
                        if (oldestToKeep < storedValue.Value)
                        {
                            entries.Add(storedValue.Key, storedValue.Value);
                        }
                        else
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("filtered out entry (too old) " + storedValue.Key);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing folder, unreadable file or malformed JSON is only logged, and the
                // instance keeps whatever entries were added before the failure.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "could not deserialize " + persistenceFilePath);
            }
        }
    }
}
