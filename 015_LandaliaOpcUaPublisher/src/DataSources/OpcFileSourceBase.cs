/*
 * Turns files held on an OPC UA server into a merged stream of data-set samples and keeps a
 * persisted transmission record for each file. A derived class supplies the trigger stream of
 * FileData; each item is opened with an OpcFileReader, read chunk by chunk, passed through
 * Compress and mapped to samples, and failed reads drop the file's persisted record. Samples with
 * sequence -1 or -2 then write that record back. The remaining helpers build browse paths and keys
 * and decide which files are first-time or changed by comparing server write times with the
 * record. PersistenceKey and TransmissionPersistence are not assigned here, so derived code must
 * set them before the stream or the helpers run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using LandaliaLog = Landalia.OpcUaPublisher.TraceModule;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.FileTransfer;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher.DataSources
{
    public abstract class OpcFileSourceBase<TDataSetDefinition> : OpcDataSource<TDataSetDefinition>
        where TDataSetDefinition : PublishedFileDefinitionBase
    {
        /// <summary>
        /// Handed to FileData.CreateFileData by ReadFileData as each file's key, which later
        /// selects its persisted record together with the file's browse name.
        /// </summary>
        protected string PersistenceKey;

        /// <summary>
        /// Per-file record store addressed by key and browse name; it is read, created, set and
        /// removed in this class and flushed on dispose.
        /// </summary>
        protected TransmissionPersistence TransmissionPersistence;

        /// <summary>
        /// SelectMany merges the per-file streams, so samples of different files can interleave;
        /// Publish().RefCount() shares one subscription to the trigger among all subscribers and
        /// drops it when the last one leaves.
        /// </summary>
        public override IObservable<DataSetSample> ToObservable(IScheduler scheduler, IRxLogger logger)
        {
            CheckInitialized();

            return CreateFileTriggerObservable(scheduler, logger)
                .SelectMany(fileData => OpcFileToObservable(fileData, createFileReader: data => new OpcFileReader(Session, data.Update(Session))))
                .Log(logger, "file_" + DataSetDefinition.Name, selector: sample => $"{sample.FileName} seq:{sample.Sequence} buf:{sample.Buffer?.Length}")
                .Publish()
                .RefCount();
        }

        /// <summary>
        /// Decides when and which files are read; every FileData it emits starts one complete file
        /// read.
        /// </summary>
        protected abstract IObservable<FileData> CreateFileTriggerObservable(IScheduler scheduler, IRxLogger logger);

        /// <summary>
        /// ToObservable passes no scheduler, so results are observed on the thread pool.
        /// </summary>
        private IObservable<FileDataSetSample> OpcFileToObservable(FileData fileData, IScheduler scheduler = null, Func<FileData, OpcFileReader> createFileReader = null)
        {
            var activeScheduler = scheduler ?? ThreadPoolScheduler.Instance;

            // Using creates the reader on subscription and disposes it when the stream ends or is
            // cancelled. Open runs once as the Generate state, then Read runs while
            // FinishedReading is false; the check comes before each Read, so the chunk that sets
            // FinishedReading is still emitted. reader.Compressed is read when the pipeline is
            // built, before Open.
            return Observable.Using(() => createFileReader(fileData), reader => Observable.Generate(reader.Open(), ignored => !reader.FinishedReading, x => x, ignored => reader.Read())
                    .Compress(reader.Compressed)
                    .Select(reader.GetDataSetSample)
                    .Do(sample =>
                        {
                            // Only the sample produced after an errored read has finished is
                            // handled. Setting Sequence to -3 here, before the sample reaches
                            // UpdateTransmissionState, keeps a failed file from being recorded.
                            if (!reader.Error || !reader.FinishedReading)
                                return;
                            LandaliaLog.Warning(
                                $"Error reading file {fileData.BrowseName.Name}. Removing it from TransmissionPersistence.");
                            TransmissionPersistence.RemoveState(fileData.Key, fileData.BrowseName.Name);
                            sample.Sequence = -3;
                        })
                    .Catch<FileDataSetSample, Exception>(ex =>
                        {
                            // Any exception in reading, compressing or mapping ends that file's
                            // stream with one error sample instead of failing the merged stream.
                            // The file's record is removed, so it counts as new again.
                            LandaliaLog.Error(ex, $"Error reading file {fileData.DisplayName}.");
                            TransmissionPersistence.RemoveState(fileData.Key, fileData.BrowseName.Name);
                            return Observable.Return(reader.GetErrorSample());
                        }))
                .ObserveOn(activeScheduler)
                .Do(UpdateTransmissionState);
        }

        /// <summary>
        /// Runs on the observing scheduler after each sample.
        /// </summary>
        private void UpdateTransmissionState(FileDataSetSample fileSample)
        {
            // Every other sequence value, including -3 from failed reads, passes through
            // unrecorded.
            if (fileSample.Sequence != -1 && fileSample.Sequence != -2)
                return;
            var state = TransmissionPersistence.SetState(fileSample);
            LandaliaLog.ProgramFlow($"Transfer file \"{fileSample.BrowseName}\" ct:{state.TransmissionCounter} size:{state.FileSize}B, last: {state.LastWriteTime:O}");
        }

        /// <summary>
        /// Returns names from the topmost reachable ancestor down to the node. For example, node B
        /// with parent A, where A has no qualifying parent, yields [A, B].
        /// </summary>
        protected IEnumerable<QualifiedName> ConstructBrowsePath(NodeId nodeId)
        {
            var path = new List<QualifiedName>();

            // With no connected session, an empty list is returned after a warning.
            if (Session?.ConnectionStatus == ServerConnectionStatus.Connected)
            {
                // ReadNode returns null when any attribute read is bad; such a node adds no
                // name of its own to the path.
                var node = ReadNode(nodeId);
                if (node != null)
                    path.Add(node.BrowseName);

                var parentId = nodeId;
                while (true)
                {
                    // Only the first inverse HasComponent or Organizes reference is followed, so a
                    // node with several parents yields a single chain.
                    var parent = Session.Browse(parentId, ReferenceTypeIds.HierarchicalReferences, BrowseDirection.Inverse, BrowseResultMask.All)
                        .FirstOrDefault(r => ((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.HasComponent) || ((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.Organizes));
                    if (parent == null)
                        break;
                    // The browse result holds an expanded id; it is resolved against the session's
                    // namespace table so that the next Browse can use it.
                    parentId = parent.NodeId.ToNodeId(Session.NamespaceUris);
                    path.Insert(0, parent.BrowseName);
                }

                return path;
            }

            LandaliaLog.Warning("Cannot call ConstructBrowsePath because session is null or session is not connected.");
            return path;
        }

        /// <summary>
        /// Same walk as ConstructBrowsePath, but parents are accepted only if IsFolder,
        /// IsFileDirectoryType or IsParent matches. The walk therefore stops at the first parent
        /// that is not a Folder, FileDirectory or base object reached by those references.
        /// </summary>
        protected IEnumerable<QualifiedName> ConstructFileBrowsePath(NodeId nodeId)
        {
            var path = new List<QualifiedName>();
            var parentId = nodeId;

            
            if (Session?.ConnectionStatus == ServerConnectionStatus.Connected)
            {
                // The node's own name is read directly; an empty result or a value that is not a
                // QualifiedName puts null at the front.
                path.Insert(0, Session.Read(new List<ReadValueId>() { new ReadValueId() { AttributeId = Attributes.BrowseName, NodeId = parentId } }).FirstOrDefault()?.WrappedValue.Value as QualifiedName);
                
                while (true)
                {
                    var parent = Session.Browse(parentId, ReferenceTypeIds.HierarchicalReferences, BrowseDirection.Inverse, BrowseResultMask.All)
                        .FirstOrDefault(r=> IsFolder(r) || IsFileDirectoryType(r) || IsParent(r) //here we chek, if in the browsing of the parents results, there is another directory, as indication of a new level. If yes also check if it's a folder or filedirectory
                        );
                    if (parent == null)
                        break;
                    parentId = parent.NodeId.ToNodeId(Session.NamespaceUris);
                    path.Insert(0, parent.BrowseName);
                }

                return path;
            }

            LandaliaLog.Warning("Cannot call ConstructBrowsePath because session is null or session is not connected.");
            return path;
        }

        /// <summary>
        /// For example, definition "Def", path [A, B] and file "log.csv" give "DEF:A/B/LOG.CSV"; an
        /// empty path gives "DEF:LOG.CSV". Upper-casing makes keys differing only in case match.
        /// </summary>
        protected string CreateKey(IEnumerable<QualifiedName> browsePath, string definitionName, string fileName)
        {
            var key = new System.Text.StringBuilder();

            key.Append(definitionName);
            key.Append(':');
            foreach (var node in browsePath)
            {
                key.Append(node.Name);
                key.Append('/');
            }
            key.Append(fileName);

            return key.ToString().ToUpperInvariant();
        }

        protected override void Dispose(bool disposing)
        {
            // The records are flushed before base disposal, whatever the value of disposing.
            TransmissionPersistence.Flush();

            base.Dispose(disposing);
        }

        protected FileTransmissionState GetFileTransmissionState(FileData file) => GetFileTransmissionState(file.Key, file.BrowseName.Name);

        protected FileTransmissionState GetFileTransmissionState(string key, string name)
        {
            // Null means no record exists yet for this key and name.
            FileTransmissionState fileTransmissionState = TransmissionPersistence.GetState(key, name);
            LandaliaLog.ProgramFlow($"GetFileTransmissionState: {fileTransmissionState?.FileName} size: {fileTransmissionState?.FileSize} lastTransmission: {fileTransmissionState?.LastTransmission} lastWriteTime: {fileTransmissionState?.LastWriteTime}");
            return fileTransmissionState;
        }

        /// <summary>
        /// Resolves the child named LastWriteTime, in the management namespace, beneath each given
        /// file node.
        /// </summary>
        protected NodeId[] GetLastWriteTimeId(NodeId[] fileNodeId)
        {
            return Session.TranslateToNodeId(fileNodeId, new[]
            {
                new QualifiedName("LastWriteTime", Session.LandaliaManagementNamespaceIndex)
            }).ToArray();
        }

        /// <summary>
        /// True only when a record exists and its stored LastWriteTime differs from the file's. An
        /// unknown file gets a new record and reports false, so its first sighting is not a change.
        /// </summary>
        protected bool IsChanged(FileData file)
        {
            var fileTransmissionState = GetFileTransmissionState(file);
            var isChanged = fileTransmissionState != null && fileTransmissionState.LastWriteTime != file.LastWriteTime;
            if (fileTransmissionState == null)
            {
                TransmissionPersistence.CreateState(file);
            }
            LandaliaLog.ProgramFlow($"IsChanged: {isChanged} file: {file.DisplayName} fileTransmissionState.LastWriteTime: {fileTransmissionState?.LastWriteTime} file.LastWriteTime: {file.LastWriteTime}");

            return isChanged;
        }

        /// <summary>
        /// Compares the reference's type definition with the file type, both resolved through the
        /// session namespace table.
        /// </summary>
        protected bool IsFile(ReferenceDescription r) => ((NodeId)r.TypeDefinition.ToNodeId(Session.NamespaceUris)).Equals(UaLandaliaManagement.ObjectTypeIds.LandaliaFileType.ToNodeId(Session.NamespaceUris));
        protected bool IsFileDirectoryType(ReferenceDescription r) => ((NodeId)r.TypeDefinition.ToNodeId(Session.NamespaceUris)).Equals(ObjectTypeIds.FileDirectoryType) && (((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.Organizes) || ((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.HasComponent));

        /// <summary>
        /// A file is first when it has no record or its TransmissionCounter is below 1.
        /// </summary>
        protected bool IsFirst(FileData file)
        {
            var fileTransmissionState = GetFileTransmissionState(file);
            var isFirst = fileTransmissionState == null || fileTransmissionState.TransmissionCounter < 1;
            LandaliaLog.ProgramFlow($"IsFirst {isFirst} file {file.BrowseName.Name}");
            return isFirst;
        }

        /// <summary>
        /// Calling HasChanged also creates records for files not seen before.
        /// </summary>
        protected IEnumerable<FileData> GetChangedFiles(IEnumerable<FileData> files, DateTime now, TimeSpan transmissionInterval)
        {
            var changedFiles = new List<FileData>();
            foreach (var fileData in files)
            {
                if (HasChanged(fileData, now, transmissionInterval))
                {
                    changedFiles.Add(fileData);
                }
            }

            return changedFiles;
        }

        /// <summary>
        /// Needs a write after the last transmission and a write or creation inside the window. For
        /// example, with last transmission 10:00, write 10:05, now 10:20 and a 30-minute window: 5
        /// &gt; 0 and 15 &lt; 30, so true. With now 10:40 and creation 10:00, both ages reach 30 or
        /// more, so false.
        /// </summary>
        protected bool HasChanged(FileData file, DateTime now, TimeSpan transmissionTime)
        {
            var fileTransmissionState = GetFileTransmissionState(file);
            if (fileTransmissionState == null)
            {
                TransmissionPersistence.CreateState(file);
                fileTransmissionState = GetFileTransmissionState(file);
            }

            // TotalMinutes > 0.0 counts any positive gap, even one under a minute.
            var isChanged =
                (file.LastWriteTime - fileTransmissionState.LastTransmission).TotalMinutes > 0.0 &&
                (now - file.LastWriteTime < transmissionTime || now - file.CreationTime < transmissionTime);
            LandaliaLog.ProgramFlow($"HasChanged {isChanged} file {file.BrowseName.Name} now:{now} file.LastWriteTime: {file.LastWriteTime} file.LastTransmission: {fileTransmissionState.LastTransmission} now: {now} now -lastWriteTime: {(now - file.LastWriteTime).Duration()}  now - creation time: {(now - file.CreationTime).Duration()}");
            return isChanged;
        }

        protected IEnumerable<FileData> GetFirstFiles(IEnumerable<FileData> files, bool considerChangedFiles, DateTime now, TimeSpan transmissionTime)
        {
            var firstFiles = new List<FileData>();
            foreach (var fileData in files)
            {
                // Short-circuiting means HasChanged, and the record it may create, runs only for
                // files that are not first and only when considerChangedFiles is set.
                if (IsFirst(fileData) || (considerChangedFiles && HasChanged(fileData, now, transmissionTime)))
                {
                    firstFiles.Add(fileData);
                }
            }

            return firstFiles;
        }

        protected bool IsFolder(ReferenceDescription r) => ((NodeId)r.TypeDefinition.ToNodeId(Session.NamespaceUris)).Equals(ObjectTypeIds.FolderType) && ((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.Organizes);
        protected bool IsParent(ReferenceDescription r) => ((NodeId)r.TypeDefinition.ToNodeId(Session.NamespaceUris)).Equals(ObjectTypeIds.BaseObjectType) && (((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.HasComponent) || ((NodeId)r.ReferenceTypeId).Equals(ReferenceTypeIds.Organizes));

        /// <summary>
        /// DateTime.MinValue for an unknown file makes any real time compare as later.
        /// </summary>
        protected DateTime LastTransmission(FileData file)
        {
            FileTransmissionState fileTransmissionState = this.GetFileTransmissionState(file);
            if (fileTransmissionState == null)
            {
                return DateTime.MinValue;
            }
            else
                return fileTransmissionState.LastTransmission;
        }

        protected FileData ReadFileData([NotNull]NodeId fileObjectNodeId)
        {
            // The cast is valid because TDataSetDefinition is constrained to
            // PublishedFileDefinitionBase.
            var fileDefinition = (PublishedFileDefinitionBase)this.DataSetDefinition;
            return FileData.CreateFileData(
                fileObjectNodeId: fileObjectNodeId, 
                session: this.Session, 
                fileDefinition: fileDefinition, 
                key: this.PersistenceKey);
        }

        /// <summary>
        /// The three reads come back in request order, so indexes 0 to 2 map to BrowseName,
        /// DisplayName and Description. A single null or bad value makes the whole result null.
        /// </summary>
        protected Node ReadNode(NodeId id)
        {
            var readValueIds = new[]
            {
                new ReadValueId { NodeId = id, AttributeId = Attributes.BrowseName },
                new ReadValueId { NodeId = id, AttributeId = Attributes.DisplayName },
                new ReadValueId { NodeId = id, AttributeId = Attributes.Description }
            };

            var dataValues = Session.Read(readValueIds);

            if (dataValues.Any(value => value == null || value.StatusCode.IsBad()))
            {
                return null;
            }

            return new Node
            {
                BrowseName = dataValues[0].GetValue(QualifiedName.Null),
                DisplayName = dataValues[1].GetValue(LocalizedText.Null),
                Description = dataValues[2].GetValue(LocalizedText.Null)
            };
        }

        protected FileData UpdateLastWriteTime(FileData fileData)
        {
            var dataValue = Session.ReadSingleValue(fileData.LastWriteTimeId);
            // The status is checked before the value is cast, so a bad read falls back to the
            // old FileData.
            if (dataValue.StatusCode.IsBad())
                return fileData;
            var lastWriteTime = (DateTime)dataValue.Value;
            LandaliaLog.ProgramFlow($"LastWriteTime {lastWriteTime} file {fileData.BrowseName.Name}");
            return fileData.SetLastWriteTime(lastWriteTime);
        }

        /// <summary>
        /// All write times are fetched in one Read. Zip pairs results by position, so it relies on
        /// the reply order matching the request order and stops at the shorter sequence. The Read
        /// runs at call time, but the pairing is deferred until the result is enumerated.
        /// </summary>
        protected IEnumerable<FileData> UpdateLastWriteTimes(IEnumerable<FileData> fileData)
        {
            var fileDataList = fileData.ToList();
            var nodes = fileDataList.Select(d => new ReadValueId()
            {
                AttributeId = Attributes.Value,
                NodeId = d.LastWriteTimeId,
            });
            var values = Session.Read(nodes.ToList());

            // Only good statuses replace the time; uncertain or bad results keep the existing
            // FileData.
            return fileDataList.Zip(values, (fData, value) => value.StatusCode.IsGood() ? fData.SetLastWriteTime((DateTime)value.Value) : fData);
        }
    }
}
