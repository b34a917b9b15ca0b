/*
 * Exposes KRL variables held by a KrlVariablesDataRepository as folder and variable data infos,
 * and keeps them current as .dat files change. Get resolves one address to a folder, a variable
 * binding or a raw-value binding. Query walks the repository's start nodes down to a depth.
 * WatchStructureChanges builds one shared observable that batches file changes into repository
 * updates. ManageDataTypeChanges and AddGenericDataTypes mirror the model's KRL types into the
 * node manager, and server shutdown resets the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using Landalia.Reactive;
using Landalia.Reactive.FileSystem;
using Landalia.Reactive.Logger;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    [UsedImplicitly]
    public class KrlVariableSource : VariableSource<KrlVariableSourceProfile>
    {
        [NotNull] private readonly IEnvironment environment;
        private readonly KrlVariablesDataRepository krlVariablesDataRepository;
        private readonly IServerShutDownNotifier serverShutDownNotifier;

        /// <summary>
        /// Holds the one structure-change stream per instance. It is set by WatchStructureChanges
        /// and may be replaced by ManageDataTypeChanges with a type-syncing wrapper; later callers
        /// get whichever version was stored last.
        /// </summary>
        private IObservable<DataSourceChange> structureChangeObservable;
        /// <summary>
        /// Read and written only under typesRegisterLock, so the model's types are registered once
        /// per instance.
        /// </summary>
        private bool TypesRegistered { get; set; }

        private readonly object typesRegisterLock = new object();

        // The base keeps the reader and writer untyped; the repository takes the typed ones the constructor was given.
        private new IVariableReader<KrlVariableSourceProfile> Reader => (IVariableReader<KrlVariableSourceProfile>)base.Reader;
        private new IVariableWriter<KrlVariableSourceProfile> Writer => (IVariableWriter<KrlVariableSourceProfile>)base.Writer;

        public KrlVariableSource(
            [NotNull] IFileSystem fileSystem,
            [NotNull] IEnvironment environment,
            IDataRepository<KrlVariableSourceProfile> dataRepository,
            IMonitoringGroup<KrlVariableSourceProfile> monitoring,
            IVariableReader<KrlVariableSourceProfile> reader,
            IVariableWriter<KrlVariableSourceProfile> writer,
            [NotNull] IServerShutDownNotifier serverShutDownNotifier)
            : base(KrlVariableSourceProfile.Instance, monitoring, reader, writer)
        {
            if (fileSystem == null)
                throw new ArgumentNullException(nameof(fileSystem));

            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.serverShutDownNotifier = serverShutDownNotifier ?? throw new ArgumentNullException(nameof(serverShutDownNotifier));

            // On shutdown the handler resets the repository's KRL model.
            this.serverShutDownNotifier.ServerShuttingDown += OnServerShuttingDown;

            // The repository must be a KrlVariablesDataRepository; any other implementation makes
            // this cast throw InvalidCastException.
            krlVariablesDataRepository = (KrlVariablesDataRepository) dataRepository;
        }

        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);
            // The root is answered without touching the repository, as a folder with no
            // description and the flag false.
            if (address.IsRoot)
                return new VariableFolderInfo(address, KrlVariableSourceProfile.Instance, null, false);

            try
            {
                // Each path out of the try, including the early returns and the caught
                // FormatException, releases this reference in the finally.
                krlVariablesDataRepository.AddReference();
                if (!address.HasFragment)
                {
                    // Return variable folder information
                    KrlDataSet krlDataSet = krlVariablesDataRepository.FindStartNodes(address, Reader, Writer).FirstOrDefault();
                    // With no fragment the address is a folder. If the first start node is exactly
                    // this address, it is a data set folder carrying its description. A different
                    // first node means the address is an intermediate folder. No start nodes gives
                    // null.
                    return krlDataSet == null
                        ? null
                        : krlDataSet.Address.Equals(address)
                            ? CreateVariableFolderInfo(krlDataSet)
                            : new VariableFolderInfo(address, KrlVariableSourceProfile.Instance, null, true);
                }

                VariableName variableName = VariableName.Parse(address.Fragment);
                // The lookup uses only the variable's base access name with an empty fragment, so
                // it finds the whole variable. The index and sub-elements are applied afterwards
                // by the binding.
                DataAddress variableDataSetAddress = Profile.CreateAddress(address.AbsolutePath, variableName.GetBaseAccessName(), "");
                KrlVariableDataInfo dataInfo = krlVariablesDataRepository.FindDataPoint(variableDataSetAddress, Reader, Writer);
                if (dataInfo == null)
                    return null;

                // Sub-elements are joined with dots, so ["A", "B"] becomes "A.B". A raw-value name
                // instead wraps a plain binding of the whole variable.
                IDataInfo result = variableName.IsRawValue
                    ? new RawValueBinding(new KrlVariableBinding(dataInfo))
                    : (IDataInfo) dataInfo.CreateBinding(variableName.Index, String.Join(".", variableName.SubElements));

                return result;
            }
            catch (FormatException ex)
            {
                // A fragment that VariableName.Parse rejects is logged and treated as not found
                // rather than rethrown.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex, $"The address {address} doesn't include a valid krl variable name!");
                return null;
            }
            finally
            {
                krlVariablesDataRepository.ReleaseReference();
            }
        }

        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            Profile.VerifyAddress(startAddress);

            try
            {
                krlVariablesDataRepository.AddReference();
                return Iterate(krlVariablesDataRepository.FindStartNodes(startAddress, Reader, Writer), startAddress, maxDepth);
            }
            finally
            {
                krlVariablesDataRepository.ReleaseReference();
            }
        }

        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes, string filter, bool includeSubdirectories)
        {
            // The arguments are ignored. The first call builds the pipeline and every later call
            // returns the cached stream. Non-directory .dat changes under the components folder,
            // minus system modules, are collected for 10 seconds. Empty batches are dropped, and
            // each batch goes to the repository's Update. Publish/RefCount lets all subscribers
            // share one watcher.
            return structureChangeObservable ??
                (structureChangeObservable =
                    ObservableFileSystemWatcher.ObserveFileChanges(
                        environment.GetFolderPath(KnownFolder.Components),
                        new Wildcard("*.dat"), TimeSpan.FromMilliseconds(500), true, 4, DefaultScheduler.Instance)
                        .Where(changed => !changed.IsDirectory)
                        .Where(IsNoSystemModule)
                        .Log(DebugRxLogger.Instance, "krlFileEventStream")
                        .Buffer(TimeSpan.FromSeconds(10), DefaultScheduler.Instance)
                        .Where(changes => changes.Any())
                        .SelectMany((fsc, idx) => krlVariablesDataRepository.Update(fsc))
                        .Select(change => new DataSourceChange(change.ChangeType, change.Address))
                        .Publish()
                        .RefCount()
                        .Log(DebugRxLogger.Instance, "krlVariablesStream", LogLevel.Debug, null, change => $"Changes: changeType: {change.ChangeType} address: {change.Address} oldAddress: {change.OldAddress}"));
        }

        public override void ManageDataTypeChanges(IStructureProviderManager nodeManager, DataAddress rootAddress)
        {
            // Does nothing once any stream exists, including one created by an earlier
            // WatchStructureChanges call; in that case types are not synced through this path.
            if (this.structureChangeObservable != null)
                return;

            IObservable<DataSourceChange> structureObservable = this.WatchStructureChanges(rootAddress, DataSourceChangeTypes.Created | DataSourceChangeTypes.Deleted | DataSourceChangeTypes.Changed, "*", true);

            // Overwrites the cached stream, so later WatchStructureChanges callers receive this
            // wrapped version, filtered to this profile's scheme.
            this.structureChangeObservable = structureObservable
                .Do(change => UpdateTypeSystem(change, nodeManager))
                .Where(change => this.Profile.Scheme == change.Address.Scheme);

            // This subscription connects the RefCount stream, so file watching and type updates
            // run even with no other subscriber.
            this.structureChangeObservable.Subscribe();
        }

        private void UpdateTypeSystem(DataSourceChange change, IStructureProviderManager nodeManager)
        {
            // Only changes addressed to a krltypes scheme describe types. Variable changes pass
            // through untouched.
            if(!change.Address.Uri.Scheme.StartsWith("krltypes"))
                return;

            // The type name is the local path without its leading slash, for example "/MYTYPE"
            // becomes "MYTYPE".
            string typeName = change.Address.LocalPath.TrimStart('/');
            switch (change.ChangeType)
            {
                case DataSourceChangeTypes.Created:
                    // Created and Changed act only for types the model already knows. A missing
                    // type is skipped, not an error.
                    if (!krlVariablesDataRepository.KrlModel.Types.ContainsKey(typeName))
                        break;

                    nodeManager.RegisterType(krlVariablesDataRepository.KrlModel.Types[typeName].GenericDataType, Profile.Scheme);
                    break;
                case DataSourceChangeTypes.Deleted:
                    // Removal does not consult the model, because a deleted type may already be
                    // gone from it.
                    nodeManager.RemoveDataType(typeName, Profile.Scheme);
                    break;
                case DataSourceChangeTypes.Changed:
                    if (!krlVariablesDataRepository.KrlModel.Types.ContainsKey(typeName))
                        break;

                    // A changed type is removed before it is registered again, so the node manager
                    // holds the new definition.
                    nodeManager.RemoveDataType(typeName, Profile.Scheme);
                    nodeManager.RegisterType(krlVariablesDataRepository.KrlModel.Types[typeName].GenericDataType, Profile.Scheme);
                    break;
                default:
                    // Any other value, including combined flags, throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void AddGenericDataTypes(IStructureProviderManager nodeManager)
        {
            try
            {
                krlVariablesDataRepository.AddReference();

                // The lock and flag keep concurrent or repeated calls from registering the types
                // twice. The early return still runs the finally and releases the reference.
                lock (typesRegisterLock)
                {
                    if(TypesRegistered)
                        return;

                    foreach (KeyValuePair<string, KrlTypeDefinition> keyValuePair in krlVariablesDataRepository.KrlModel.Types)
                    {
                        nodeManager.RegisterType(keyValuePair.Value.GenericDataType, Profile.Scheme);
                    }

                    this.TypesRegistered = true;
                }
            }
            finally
            {
                krlVariablesDataRepository.ReleaseReference();
            }
        }

        private static VariableFolderInfo CreateVariableFolderInfo(KrlDataSet krlDataSet)
        {
            return new VariableFolderInfo(krlDataSet.Address, KrlVariableSourceProfile.Instance, krlDataSet.Description, true);
        }

        /// <summary>
        /// Matches the $MACHINE, $CUSTOM, $ROBCOR and $OPTION data files in any case, with or
        /// without a leading directory path. For example, "KRC/R1/$machine.dat" matches.
        /// </summary>
        private static readonly Regex SystemModulePattern = new Regex(@"(.*[\\/])*(?<name>\$(MACHINE|CUSTOM|ROBCOR|OPTION))\.dat", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled | RegexOptions.ExplicitCapture);
        
        /// <summary>
        /// Predicate which determines whether a system file was changed.
        /// </summary>
        /// <param name="fce">The file changed event.</param>
        /// <returns><c>true</c> if the file name is not system module, otherwise <c>false</c>.</returns>
        private static bool IsNoSystemModule(FileSystemChanged fce)
        {
            return !SystemModulePattern.IsMatch(fce.Name);
        }

        private static IEnumerable<DataInfo.DataInfo> Iterate(IEnumerable<KrlDataSet> dataSets, DataAddress startAddress, int depth)
        {
            if (dataSets == null)
                yield break;

            HashSet<string> dataAddresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Sorting by normalized path gives a stable output order.
            foreach (KrlDataSet dataSet in dataSets.OrderBy(set => set.Address.NormalizedLocalPath))
            {
                // The root data set is never listed.
                if (dataSet.Address.IsRoot)
                    continue;

                string[] relativeBrowsePath = dataSet.Address.RelativeBrowsePath(startAddress, false);
                int relativeDepth = relativeBrowsePath.Length;
                // The data set lies deeper than requested, so only its ancestor folder at the
                // requested depth is yielded. For example, from start /a with depth 1, the data
                // set /a/b/c has the relative path [b, c]. That yields the folder /a/b once, and
                // the set suppresses duplicates from its siblings.
                if (depth < relativeDepth)
                {
                    // return file names
                    string relativeAddress = String.Join("/", relativeBrowsePath.Take(depth));
                    if (dataAddresses.Contains(relativeAddress))
                        continue;

                    dataAddresses.Add(relativeAddress);
                    DataAddress address = KrlVariableSourceProfile.Instance.CreateAddress(startAddress.NormalizedLocalPath + "/" + relativeAddress);
                    yield return new VariableFolderInfo(address, KrlVariableSourceProfile.Instance, null, true);
                    continue;
                }

                // The data set is listed as a folder when it lies exactly at the requested depth,
                // or when depth is one or more levels past it.
                if (depth == relativeDepth || (depth >= relativeDepth + 1))
                {
                    // return folder content
                    string strAddress = dataSet.Address.NormalizedLocalPath.TrimStart('/');
                    if (dataAddresses.Contains(strAddress))
                        continue;

                    dataAddresses.Add(strAddress);
                    yield return CreateVariableFolderInfo(dataSet);
                }

                // Variables are listed only when depth exceeds the data set's relative depth by at
                // least one. From start /a, the data set /a/x yields only its folder at depth 1,
                // and its folder plus its variables at depth 2.
                if (depth < relativeDepth + 1)
                    continue;

                foreach (KrlVariableDataInfo variable in dataSet.Variables)
                {
                    yield return variable;
                }
            }
        }
        
        private void OnServerShuttingDown(object sender, EventArgs e)
        {
            // Clears the KRL model held by the repository.
            krlVariablesDataRepository.KrlModel.Reset();
        }
    }
}
