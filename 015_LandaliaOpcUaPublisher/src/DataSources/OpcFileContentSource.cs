/*
 * Schedules transmissions of OPC UA file nodes in a server directory whose display names match a
 * wildcard. GetMonitoredItems subscribes to the directory's NodeVersion value.
 * CreateFileTriggerObservable turns good changes of that value, sampled once a second, into a
 * fresh browse by MatchingFiles and a new schedule from the multi-file CreateFileTrigger, which
 * ends at the next directory change. A schedule pairs an optional first send, timed from the last
 * persisted transmission, with a periodic timer of at least 10 seconds whose ticks refresh write
 * times and may pass only changed files. Create must run first, since it sets the persistence key
 * and the wildcard that the browse uses.
 */
using TorteRen.Core.String;
using TorteRen.Core.Trace;
using Landalia.Reactive.Logger;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.FileTransfer;
using Landalia.OpcUaPublisher.Wrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.RegularExpressions;
using System.Threading;
using NormeTra.UaBase;
using NormeTra.UaClient;
using static TorteRen.Core.Trace.LandaliaLoggerTemplate<Landalia.OpcUaPublisher.TraceModule.ModuleInfo>;

namespace Landalia.OpcUaPublisher.DataSources
{
    using Landalia.OpcUaPublisher.Core.Configuration;
    using Reactive;

    public class OpcFileContentSource : OpcFileSourceBase<PublishedFileDefinition>
    {
        /// <summary>
        /// Set by GetMonitoredItems and read by the filter in CreateFileTriggerObservable, so
        /// GetMonitoredItems must have run before the first data change is evaluated.
        /// </summary>
        private MonitoredItem directoryNodeVersionMonitoredItem;
        /// <summary>
        /// Built from DataSetDefinition.FileName in Create and matched against each browsed node's
        /// display name text in MatchingFiles.
        /// </summary>
        private Wildcard wildcard;
        public OpcFileContentSource()
        {
            TransmissionPersistence = TransmissionPersistence.File;
        }

        /// <summary>
        /// base.Create runs first because the steps below read DataSetDefinition, which is only
        /// available afterwards; the key combines the directory browse path, the configuration name
        /// and the file name pattern.
        /// </summary>
        public override OpcDataSource<PublishedFileDefinition> Create(IOpcSession session, PublishedFileDefinition dataSetDefinition, TimeSpan publishingInterval)
        {
            base.Create(session, dataSetDefinition, publishingInterval);

            var directoryBrowsePath = ConstructFileBrowsePath(DataSetDefinition.DirectoryId);
            PersistenceKey          = CreateKey(directoryBrowsePath, ((PublishedConfigurationDefinition)DataSetDefinition).Name, DataSetDefinition.FileName);
            wildcard                = new Wildcard(DataSetDefinition.FileName);

            return this;
        }

        /// <summary>
        /// Builds the trigger for one file: a null file yields an empty sequence, and a file
        /// without a PublishedFileDefinition throws, because every later decision reads that
        /// definition's flags and interval.
        /// </summary>
        internal IObservable<FileData> CreateFileTrigger(FileData fileData, IScheduler scheduler, IRxLogger logger, Func<FileData, FileData> getLastWriteTime)
        {
            if (fileData == null) return Observable.Empty<FileData>();

            var schedulerInstance = scheduler ?? DefaultScheduler.Instance;
            ProgramFlow($"CreateFileTrigger: {fileData.BrowseName.Name}");

            var publishedDataSet = fileData.PublishedDataSet as PublishedFileDefinition;
            if (publishedDataSet == null) throw new InvalidOperationException($"The PublishedFileDefinition is unknown for {fileData.NodeId}!");

            // A configured interval of zero or less selects the first group of branches below;
            // either way the effective period is clamped to at least 10 seconds.
            var cyclicTransmission = publishedDataSet.TransmissionInterval <= TimeSpan.Zero;
            var lastTransmission = LastTransmission(fileData);
            var transmissionInterval = publishedDataSet.TransmissionInterval < TimeSpan.FromSeconds(10) ? TimeSpan.FromSeconds(10) : publishedDataSet.TransmissionInterval;
            var timeLastTransmission = schedulerInstance.Now.UtcDateTime - lastTransmission;
            // Delay before the first tick: with a 30 s interval and a last transmission 12 s ago
            // it is 18 s; if 30 s or more have passed, or nothing was ever sent
            // (DateTime.MinValue), it is zero.
            var firstTransmission = timeLastTransmission >= transmissionInterval || lastTransmission == DateTime.MinValue ? TimeSpan.Zero : transmissionInterval - timeLastTransmission;

            if (cyclicTransmission)
            {
                // With both flags set, a file for which IsFirst holds is emitted at once and then
                // followed by the change-filtered timer; otherwise only the timer runs.
                if (publishedDataSet.TransmitAtLeastOnce && publishedDataSet.TransmitOnlyChanges)
                {
                    return IsFirst(fileData)
                               ? Observable.Concat(Observable.Return(fileData), CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime)).Log(logger, "fileTrigger_ALO_C_First", LogLevel.Debug, null, data => $"{data.DisplayName} @ {schedulerInstance.Now}")
                               : CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_ALO_C", LogLevel.Debug, null, data => $"{data.DisplayName} @ {schedulerInstance.Now}");
                }

                if (publishedDataSet.TransmitOnlyChanges)
                    return CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_C", LogLevel.Debug, null, data => data.DisplayName ?? "");

                // At-least-once alone emits the file a single time if IsFirst holds, and never
                // schedules a timer.
                if (publishedDataSet.TransmitAtLeastOnce)
                    return Observable.Return(fileData).Where(IsFirst).Log(logger, "fileTrigger_ALO", LogLevel.Debug, null, data => data.DisplayName ?? "");

                return Observable.Empty<FileData>().Log(logger, "fileTrigger_", LogLevel.Debug, null, data => data.DisplayName ?? "");
            }

            if (publishedDataSet.TransmitAtLeastOnce && publishedDataSet.TransmitOnlyChanges)
            {
                return IsFirst(fileData)
                           ? Observable.Concat(Observable.Return(fileData), CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime)).Log(logger, "fileTrigger_ALO_C_D_First", LogLevel.Debug, null, data => $"{data.DisplayName} @ {schedulerInstance.Now}")
                           : CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_ALO_C_D", LogLevel.Debug, null, data => $"{data.DisplayName} @ {schedulerInstance.Now}");
            }

            if (publishedDataSet.TransmitOnlyChanges)
                return CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_C_D", LogLevel.Debug, null, data => data.DisplayName ?? "");

            // With a positive interval, this branch and the final one pass changeOnly false, so
            // every timer tick emits the refreshed file whether it changed or not; they differ
            // only in the log name.
            if (publishedDataSet.TransmitAtLeastOnce)
                return CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime, false).Log(logger, "fileTrigger_ALO_D", LogLevel.Debug, null, data => data.DisplayName ?? "");

            return CreateCyclicTrigger(fileData, logger, firstTransmission, transmissionInterval, schedulerInstance, getLastWriteTime, false).Log(logger, "fileTrigger_D", LogLevel.Debug, null, data => data.DisplayName ?? "");
        }

        /// <summary>
        /// Multi-file variant: the first file's PublishedFileDefinition governs the whole list, so
        /// an empty list throws InvalidOperationException here.
        /// </summary>
        private IObservable<FileData> CreateFileTrigger(IEnumerable<FileData> files, IScheduler scheduler, IRxLogger logger, Func<IEnumerable<FileData>, IEnumerable<FileData>> getLastWriteTime)
        {
            IObservable<FileData> result = Observable.Empty<FileData>();
            var schedulerInstance = scheduler ?? DefaultScheduler.Instance;

            var fileList = files.ToList();
            var publishedDataSet = (fileList.FirstOrDefault()?.PublishedDataSet as PublishedFileDefinition) ?? throw new InvalidOperationException("The PublishedFileDefinition is unknown!");

            var cyclicTransmission = publishedDataSet.TransmissionInterval <= TimeSpan.Zero;
            var transmissionInterval = publishedDataSet.TransmissionInterval < TimeSpan.FromSeconds(10) ? TimeSpan.FromSeconds(10) : publishedDataSet.TransmissionInterval;

            // Stamps every file with an absolute FirstTransmission time before any branch runs,
            // since CreateCyclicTriggerForAllFiles schedules the first sends at those times.
            SetFirstTransmissionTime(fileList, schedulerInstance, transmissionInterval);

            if (cyclicTransmission)
            {
                if (publishedDataSet.TransmitAtLeastOnce)
                {
                    // GetFirstFiles and GetChangedFiles receive the wall clock and the unclamped
                    // configured interval, not the scheduler time and the clamped period used by
                    // the timers.
                    if (publishedDataSet.TransmitOnlyChanges) return CreateCyclicTriggerForAllFiles(GetFirstFiles(fileList, true, DateTime.UtcNow, publishedDataSet.TransmissionInterval), fileList, logger, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_ALO_C", LogLevel.Debug, null, data => $"{data.DisplayName} @ {schedulerInstance.Now}");
                }
                else if (publishedDataSet.TransmitOnlyChanges) return CreateCyclicTriggerForAllFiles(GetChangedFiles(fileList, DateTime.UtcNow, publishedDataSet.TransmissionInterval), fileList, logger, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_C", LogLevel.Debug, null, data => data.DisplayName ?? "");

                // Reached with at-least-once set and only-changes cleared: each file in the list
                // for which IsFirst holds is emitted once, with no timer.
                if (publishedDataSet.TransmitAtLeastOnce)
                    return Observable.Return(fileList).SelectMany(d => d).Where(IsFirst).Log(logger, "fileTrigger_ALO", LogLevel.Debug, null, data => data.DisplayName ?? "");

                if (!publishedDataSet.TransmitOnlyChanges)
                    return Observable.Empty<FileData>().Log(logger, "fileTrigger_", LogLevel.Debug, null, data => data.DisplayName ?? "");
            }
            else
            {
                if (publishedDataSet.TransmitAtLeastOnce)
                {
                    if (publishedDataSet.TransmitOnlyChanges) return CreateCyclicTriggerForAllFiles(GetFirstFiles(fileList, true, DateTime.UtcNow, publishedDataSet.TransmissionInterval), fileList, logger, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_ALO_C_D", LogLevel.Debug, null, data => $"{data.DisplayName} @ {schedulerInstance.Now}");
                }
                else if (publishedDataSet.TransmitOnlyChanges) return CreateCyclicTriggerForAllFiles(GetChangedFiles(fileList, DateTime.UtcNow, publishedDataSet.TransmissionInterval), fileList, logger, transmissionInterval, schedulerInstance, getLastWriteTime).Log(logger, "fileTrigger_C_D", LogLevel.Debug, null, data => data.DisplayName ?? "");

                if (publishedDataSet.TransmitAtLeastOnce)
                    return CreateCyclicTriggerForAllFiles(GetFirstFiles(fileList, false, DateTime.UtcNow, publishedDataSet.TransmissionInterval), fileList, logger, transmissionInterval, schedulerInstance, getLastWriteTime, false).Log(logger, "fileTrigger_ALO_D", LogLevel.Debug, null, data => data.DisplayName ?? "");

                // No first files are passed, so the periodic timer alone runs and, with changeOnly
                // false, emits every file on each tick.
                if (!publishedDataSet.TransmitOnlyChanges)
                    return CreateCyclicTriggerForAllFiles(new List<FileData>(), fileList, logger, transmissionInterval, schedulerInstance, getLastWriteTime, false).Log(logger, "fileTrigger_D", LogLevel.Debug, null, data => data.DisplayName ?? "");
            }

            return result;
        }

        /// <summary>
        /// For each file, the delay follows the same rule as in the single-file trigger and is
        /// turned into an absolute time: at scheduler time 12:00:00 with an 18 s delay,
        /// FirstTransmission becomes 12:00:18 UTC.
        /// </summary>
        private void SetFirstTransmissionTime(IEnumerable<FileData> fileDatas, IScheduler schedulerInstance, TimeSpan transmissionInterval)
        {
            foreach (var f in fileDatas)
            {
                var lastTransmission     = LastTransmission(f);
                var timeLastTransmission = schedulerInstance.Now.UtcDateTime - lastTransmission;
                var firstTransmission    = timeLastTransmission >= transmissionInterval || lastTransmission == DateTime.MinValue ? TimeSpan.Zero : transmissionInterval - timeLastTransmission;
                f.FirstTransmission      = schedulerInstance.Now.UtcDateTime + firstTransmission;
            }
        }

        /// <summary>
        /// Only good-status changes of the directory's NodeVersion item count. Publish shares one
        /// subscription, so the same changes feed both Sample and TakeUntil. Sample lets through at
        /// most the latest change per second, and each sample re-browses the directory. Empty
        /// results are dropped. CleanAllExcept keeps persisted state only for the names matched
        /// now, keyed by the newest file. Each new schedule ends at the next directory change, so a
        /// stale file list does not keep firing.
        /// </summary>
        protected override IObservable<FileData> CreateFileTriggerObservable(IScheduler scheduler, IRxLogger logger) =>
            OpcSubscription.ToDataChangedObservable(scheduler)
                           .SelectMany(c => c)
                           .Where(c => c.MonitoredItem.NodeId == directoryNodeVersionMonitoredItem.NodeId && c.Value.StatusCode.IsGood())
                           .Log(logger, "dirNodeVersion change received", LogLevel.Trace, null, c => $"Value:{c.Value} status:{c.MonitoredItem.LastError} dataSetFileName: {DataSetDefinition.FileName}")
                           .Publish(dc => Observable.Merge(dc.Sample(TimeSpan.FromMilliseconds(1000), scheduler).Log(logger, $"before matching files dataSetFileName: {DataSetDefinition.FileName} ", LogLevel.Trace, null, l=>  $"val of dataChange: {l.Value.Value} monitoredItem: {l.MonitoredItem.NodeId}")
                                                             .Select(_ => MatchingFiles()).Log(logger, $"triggerFileList_{((PublishedConfigurationDefinition)DataSetDefinition).Name}", LogLevel.Trace, null, c => $"Count:{c.Length} {DataSetDefinition.FileName}")
                                                             .Where(files => files.Any())
                                                             .Do(files => TransmissionPersistence.CleanAllExcept(files[0].Key, files.Select(data => data.BrowseName.Name)))
                                                             .Select(files => CreateFileTrigger(files, scheduler, logger, UpdateLastWriteTimes)
                                                                              .TakeUntil(dc)
                                                 )));

        /// <summary>
        /// CheckInitialized runs before the session and definition are used. The item watches the
        /// directory's NodeVersion child, found by translating the browse path
        /// DirectoryId/NodeVersion, and reports with a 1000 ms sampling interval and a queue of 2.
        /// </summary>
        protected override IList<MonitoredItem> GetMonitoredItems()
        {
            CheckInitialized();
            // Neither source nor server timestamps are requested for this subscription; only the
            // value and status are used by the trigger.
            OpcSubscription.DefaultTimestampsToReturn =  TimestampsToReturn.Neither;

            directoryNodeVersionMonitoredItem = new DataMonitoredItem(Session.TranslateToNodeId(DataSetDefinition.DirectoryId, new IList<QualifiedName>[] { new[] { new QualifiedName("NodeVersion") } }).First(), Attributes.Value) { MonitoringMode = MonitoringMode.Reporting,
                                                                       QueueSize      = 2,
                                                                       SamplingInterval = 1000, UserData = "dirVersion"
                                                                   };
            return new[] { directoryNodeVersionMonitoredItem };
        }

        /// <summary>
        /// Observable.Timer fires first after firstInterval and then every transmissionInterval.
        /// Each tick refreshes the captured fileData through getLastWriteTime and writes it back,
        /// so the next tick and IsChanged see the latest write time.
        /// </summary>
        private IObservable<FileData> CreateCyclicTrigger(FileData fileData, IRxLogger logger, TimeSpan firstInterval, TimeSpan transmissionInterval, IScheduler schedulerInstance, Func<FileData, FileData> getLastWriteTime, bool changeOnly = true)
        {
            return Observable.Timer(firstInterval, transmissionInterval, schedulerInstance)
                             .Select(_ => fileData = getLastWriteTime(fileData))
                             .Where(data => !changeOnly || IsChanged(data));
        }

        private IObservable<FileData> CreateCyclicTriggerForAllFiles(IEnumerable<FileData> firstFiles, IEnumerable<FileData> files, IRxLogger logger, TimeSpan transmissionInterval, IScheduler schedulerInstance, Func<IEnumerable<FileData>, IEnumerable<FileData>> getLastWriteTime, bool changeOnly = true)
        {
            // Materialized once so the Any check and the index-based Generate below do not
            // enumerate the source again.
            var fileDatas = firstFiles as FileData[] ?? firstFiles.ToArray();
            if(fileDatas.Any())
            {
                var fileList = fileDatas.ToList();

                // Generate emits each first file at its own absolute FirstTransmission, in list
                // order. Concat starts the periodic timer only after that sequence completes, so
                // the first periodic tick comes one interval after the last first send.
                return Observable.Concat(Observable.Generate(0, i => i < fileList.Count, i => i + 1, i => fileList.ElementAt(i), i => fileList.ElementAt(i).FirstTransmission)
                                                    .Log(logger, "GenerateFirstTransmissions: ", LogLevel.Debug, null, data => $"{data.BrowseName.Name} @ {schedulerInstance.Now}"),
                                 Observable.Timer(transmissionInterval, transmissionInterval, schedulerInstance)
                                           .SelectMany(_ => getLastWriteTime(files))
                                           .Where(data => !changeOnly || IsChanged(data)));
            }

            // Without first files, the timer starts at once: the first tick comes one full
            // interval later, and each tick refreshes the write times of every file in the list.
            return Observable.Timer(transmissionInterval, transmissionInterval, schedulerInstance)
                             .SelectMany(_ => getLastWriteTime(files))
                             .Where(data => !changeOnly || IsChanged(data));
        }

        /// <summary>
        /// Browses forward hierarchical references of the directory, keeps file nodes whose display
        /// name matches the wildcard, and drops entries for which no FileData could be created.
        /// </summary>
        private FileData[] MatchingFiles()
        {
            try
            {
                var fileDataList = Session.Browse(DataSetDefinition.DirectoryId, ReferenceTypeIds.HierarchicalReferences, BrowseDirection.Forward, BrowseResultMask.BrowseName | BrowseResultMask.DisplayName | BrowseResultMask.TypeDefinition)
                                 .Where(IsFile)
                                 .Where(r => wildcard.Match(r.DisplayName.Text).Success)
                                 .Select(r => FileData.CreateFileData(r.NodeId.ToNodeId(Session.NamespaceUris), Session, DataSetDefinition, PersistenceKey))
                                 .Where(fileData => fileData != null)
                                 .OrderByDescending(fileData => fileData.LastWriteTime)
                                 .ToArray();

                if(fileDataList.Length > 0) ProgramFlow($"fileDataList: dataSetFileName: {DataSetDefinition.FileName} directory: {DataSetDefinition.DirectoryId}  " +
                                                                            "[" + string.Join("   ;\r\n", fileDataList.Select(d => d.BrowseName.Name)) + "]");
                else Debug($"Returning an empty fileData list. dataSetFileName: {DataSetDefinition.FileName} directory: {DataSetDefinition.DirectoryId} wildCard: {wildcard}");

                return fileDataList;
            }
            catch(Exception ex)
            {
                TraceBase<TraceClientModuleInfo>.Warning(ex, $"Can not find matching files for {DataSetDefinition.FileName}!");
                return Array.Empty<FileData>();
            }
        }
    }
}
