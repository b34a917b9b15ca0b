/*
 * Keeps an in-memory model of KRL variables, signals and types parsed from the files under a
 * mirror directory, and exposes it as data points, data sets and change notifications.
 * Initialization can run an external synchronizer to fill the cache directory, then parses the
 * whole mirror once. FindDataPoint and FindStartNodes read that model by module path and name, and
 * FilterParameter matches wildcard patterns for them. Update turns file-system events into
 * DataSourceChange entries: deletions remove a module's definitions, creations parse a file,
 * renames do both, and a changed file is snapshotted, removed, re-parsed and diffed to report
 * altered types, variables and signals. KrlModel and VariableModel are shared mutable state that
 * only InitializeRepository creates, so it must have found the mirror directory before lookups or
 * updates run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using Landalia.Reactive.FileSystem;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    /// <summary>
    /// The base class supplies Profile, whose CreateAddress builds every variable and signal
    /// address from a module path plus a name; type addresses are instead built directly as
    /// "krlTypes:/" URIs.
    /// </summary>
    [ UsedImplicitly ]
    public sealed class KrlVariablesDataRepository : DataRepository< global::TorteRen.Framework.Components.KSS.KrlVariables.KrlVariableSourceProfile >
    {
        /// <summary>
        /// Pairs a module-path pattern with a variable-name pattern. Only the exact string "*"
        /// keeps the shared match-all regex; any other value is handed to Wildcard with
        /// case-insensitive matching.
        /// </summary>
        public class FilterParameter
        {
            /// <summary>
            /// Matches any string, including an empty one, and Singleline lets the dot cross line
            /// breaks, so it serves as the default for both patterns.
            /// </summary>
            private static readonly Regex FilterAllRegex = new Regex(
                "^.*$",
                RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline
            );

            private Regex PathFilterRegex { get; } = FilterAllRegex;

            private Regex VariableNameRegex { get; } = FilterAllRegex;

            public FilterParameter(string pathFilter, string variableName)
            {
                if (pathFilter != "*")
                {
                    PathFilterRegex = new Wildcard(
                        pathFilter,
                        RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline
                    );
                }

                if (variableName != "*")
                {
                    VariableNameRegex = new Wildcard(
                        variableName,
                        RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline
                    );
                }
            }

            public bool IsMatch(KrlDefinitionBase declaration)
            {
                if (!VariableNameRegex.IsMatch(declaration.Name))
                {
                    return false;
                }

                return PathFilterRegex.IsMatch(declaration.Scope.Module.ModulePath);
            }
        }

        private readonly IEnvironment environment;

        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Set in InitializeRepository and passed to the full parse; whether it holds any files
        /// decides if the synchronizer is started.
        /// </summary>
        private IDirectoryInfo cacheDirectory;

        /// <summary>
        /// Update strips this directory's FullName from every event path, so it must be set before
        /// Update runs and each event path must lie beneath it.
        /// </summary>
        private IDirectoryInfo mirrorDirectory;

        public KrlVariablesDataRepository([NotNull] IEnvironment environment,
            [NotNull] IFileSystem fileSystem, [NotNull] IServerShutDownNotifier serverShutDownNotifier,
            IReconfigNotifier reconfigNotifier, [NotNull] IClock clock)
            : base(KrlVariableSourceProfile.Instance, serverShutDownNotifier, reconfigNotifier, clock)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <summary>
        /// Null until InitializeRepository finds the mirror directory. Update then changes it in
        /// place through Remove and the re-parse of single modules.
        /// </summary>
        public KrlDefinitionRepository KrlModel { get; private set; }

        /// <summary>
        /// Parser that built KrlModel. After each ParseModule call, KrlModel is read again for the
        /// definitions of that module.
        /// </summary>
        private KrlVariableModel VariableModel { get; set; }

        /// <summary>
        /// The address's local path becomes the module scope and its fragment the name. A variable
        /// is looked up first and a signal only when no variable matched; if neither exists, null
        /// is returned.
        /// </summary>
        public KrlVariableDataInfo FindDataPoint(
            [NotNull] DataAddress address,
            IVariableReader< KrlVariableSourceProfile > reader,
            IVariableWriter< KrlVariableSourceProfile > writer)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            // An address without a fragment names a module, not a data point, so it is rejected
            // rather than looked up with an empty name.
            if (!address.HasFragment)
            {
                throw new ArgumentException(
                    $"The address {address} is not valid for a data point! The fragment is empty.",
                    nameof(address)
                );
            }

            var scope = new Scope { Module = new ModuleScope(address.LocalPath) };

            KrlDefinitionBase definition = KrlModel.GetVariable(address.Fragment, scope);
            if (definition == null)
            {
                definition = KrlModel.GetSignal(address.Fragment, scope);
            }

            return CreateKrlVariableDataInfo(definition, reader, writer);
        }

        public IEnumerable< KrlDataSet > FindStartNodes(DataAddress address, IVariableReader< KrlVariableSourceProfile > reader,
            IVariableWriter< KrlVariableSourceProfile > writer)
        {
            string path = address.NormalizedLocalPath.Trim('@');
            var fillParameter = new FilterParameter(string.IsNullOrWhiteSpace(path) ? "*" : path + "/*|" + path, "*");

            return CreateDataSets(fillParameter, reader, writer);
        }

        public IEnumerable< DataSourceChange > Update(IEnumerable< FileSystemChanged > changes)
        {
            // Materialized so the input is enumerated once. An empty batch returns an empty array
            // without touching the model.
            var changesList = changes.ToList();
            if (!changesList.Any())
            {
                return Array.Empty< DataSourceChange >();
            }

            // Regrouping by kind runs all deletions first, then creations, then content changes,
            // then renames, and each kind keeps its arrival order. Events of any other change type
            // are dropped here.
            var deletedChanges = changesList.Where(d => d.ChangeType == WatcherChangeTypes.Deleted).ToList();
            var createdChanges = changesList.Where(d => d.ChangeType == WatcherChangeTypes.Created).ToList();
            var changedChanges = changesList.Where(d => d.ChangeType == WatcherChangeTypes.Changed).ToList();
            var renamedChanges = changesList.Where(d => d.ChangeType == WatcherChangeTypes.Renamed).ToList();

            IEnumerable< FileSystemChanged > changesToConsider = deletedChanges.Concat(createdChanges)
                .Concat(changedChanges)
                .Concat(renamedChanges);
            var result = new List< DataSourceChange >();

            foreach (FileSystemChanged change in changesToConsider)
            {
                LandaliaLoggerTemplate< TraceModule.ModuleInfo >.Info(
                    $"File {change.FullPath} has been {change.ChangeType}",
                    Array.Empty< object >()
                );

                // With mirror "C:\Mirror" and event "C:\Mirror\R1\Program\foo.dat", the directory
                // loses its first 9 characters to give "\R1\Program", which becomes "/R1/Program".
                // With module name "foo", fullModuleName is "/R1/Program/foo".
                var fullModulePath = fileSystem.Path.GetDirectoryName(change.FullPath)
                    .Substring(mirrorDirectory.FullName.Length)
                    .Replace('\\', '/');
                string moduleName = fileSystem.Path.GetFileNameWithoutExtension(change.FullPath);
                string fullModuleName = fullModulePath + "/" + moduleName;
                var scope = new ModuleScope(fullModulePath, moduleName);
                switch (change.ChangeType)
                {
                    // A rename is handled as a deletion of the scope built from the old path,
                    // followed by a creation from the file at the new path.
                    case WatcherChangeTypes.Renamed:
                        // The old path goes through the same prefix stripping to find the scope to
                        // remove, and only then is the file at the new path parsed.
                        string oldFullPath = ((FileSystemRenamed) change).OldFullPath;
                        result.AddRange(GenerateDeleteDataSourceChanges(new ModuleScope(
                            fileSystem.Path.GetDirectoryName(oldFullPath).Substring(mirrorDirectory.FullName.Length).Replace('\\', '/'),
                            fileSystem.Path.GetFileNameWithoutExtension(oldFullPath))));
                        result.AddRange(GenerateCreateDataSourceChanges(change, fullModuleName));
                        break;

                    case WatcherChangeTypes.Changed:
                        HandleChangedDatFile(fullModuleName, scope, change, result);
                        break;

                    case WatcherChangeTypes.Created:
                        result.AddRange(GenerateCreateDataSourceChanges(change, fullModuleName));
                        break;

                    case WatcherChangeTypes.Deleted:
                        result.AddRange(GenerateDeleteDataSourceChanges(scope));
                        break;

                    case WatcherChangeTypes.All:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Each generated change is logged as its type and address, separated by semicolons.
            LandaliaLoggerTemplate< TraceModule.ModuleInfo >.ProgramFlow(
                "Generated changes: " + string.Join(";", result.Select(d => $"{d.ChangeType} address: {d.Address}")),
                Array.Empty< object >()
            );
            return result;
        }

        protected override void InitializeRepository()
        {
            // An existing model that reports itself initialized is kept, so repeating the call
            // neither restarts the synchronizer nor re-parses everything.
            if (KrlModel != null && KrlModel.IsInitialized)
            {
                return;
            }

            mirrorDirectory = environment.GetDirectoryInfo(KnownFolder.KRL_VAR_MIRROR);
            cacheDirectory = environment.GetDirectoryInfo(KnownFolder.UNZIPPED_DOMAIN_FILES);
            IFileInfo synchronizeOperateSrc = environment.GetFileInfo(
                KnownFolder.SYSTEM,
                "SynchronizeOperateSrc.exe"
            );

            // The synchronizer runs only if its executable exists in the system folder and the
            // cache directory is missing or has no files. WaitForExit blocks initialization until
            // the process ends, so the parse sees whatever it produced.
            if (synchronizeOperateSrc.Exists)
            {
                if (cacheDirectory == null || !cacheDirectory.EnumerateFiles().Any())
                {
                    LandaliaLoggerTemplate< TraceModule.ModuleInfo >.Info(
                        "Calling SynchronizeOperateSrc to obtain all operate.src files.",
                        Array.Empty< object >()
                    );
                    Process process = Process.Start(synchronizeOperateSrc.FullName);
                    if (process != null)
                    {
                        process.WaitForExit();
                    }
                    else
                    {
                        // Process.Start returning null is only logged, and initialization
                        // continues with whatever the cache already holds.
                        LandaliaLoggerTemplate< TraceModule.ModuleInfo >.Warning(
                            "Failed to start SynchronizeOperateSrc.exe.",
                            Array.Empty< object >()
                        );
                    }
                }
            }

            // Without a mirror directory, KrlModel and VariableModel stay unset. The lookup and
            // update methods dereference both, so they depend on this path having been found.
            if (!mirrorDirectory.Exists)
            {
                return;
            }

            // A fresh parser reads all modules under the mirror together with the cache directory;
            // the cache directory may be null at this point.
            VariableModel = new KrlVariableModel(fileSystem);
            KrlModel = VariableModel.ParseAllPublic(mirrorDirectory.FullName, cacheDirectory);
            VariableModel.PrintStatistic();
        }

        protected override void ReleaseRepository()
        { }

        /// <summary>
        /// Returns the pre-parse entries of types whose key survives the re-parse but which
        /// KeyValuePairComparer judges different, followed by the types that use them. Example:
        /// before {A:a1, B:b1} and after {A:a2, B:b1, C:c1} give sameKey {A:a2, B:b1}, and A:a1
        /// remains if the comparer finds a1 and a2 unequal. New key C and keys that disappeared are
        /// left to the added and deleted lookups.
        /// </summary>
        private static IEnumerable< KeyValuePair< string, KrlTypeDefinition > > GetChangedDataTypes(
            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > afterUpdateModel,
            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > typesInChangedDatFileBefore)
        {
            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > sameKey = afterUpdateModel.Where(
                d => typesInChangedDatFileBefore.Select(a => a.Key).Contains(d.Key)
            );

            var changedTypes = typesInChangedDatFileBefore.Where(
                d => sameKey.Select(a => a.Key).Contains(d.Key)
            ).Except(sameKey, new KeyValuePairComparer()).ToList();

            // Users of each changed type are collected under the key from their CreateUniqueName
            // and deduplicated with the same comparer before being appended.
            var typesFound = new List< KeyValuePair< string, KrlTypeDefinition > >();

            foreach (KeyValuePair< string, KrlTypeDefinition > changedType in changedTypes)
            {
                typesFound.AddRange(
                    changedType.Value.UsedBy.Select(
                        d => new KeyValuePair< string, KrlTypeDefinition >( d.CreateUniqueName(), d )
                    )
                );
            }

            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > distinctTypesFound =
                typesFound.Distinct( new KeyValuePairComparer() );
            changedTypes.AddRange( distinctTypesFound );

            return changedTypes;
        }

        /// <summary>
        /// ImplementedBy of each changed type gives the variables declared with it. Each distinct
        /// scope among them that lies outside the updated module triggers a re-parse of that
        /// module's file.
        /// </summary>
        private void AddAffectedVariablesToResult(string fullModulePath, ModuleScope scope, List< DataSourceChange > result,
            List< KeyValuePair< string, KrlTypeDefinition > > changedDataTypes)
        {
            List< KrlDefinitionBase > affectedVariables =
                changedDataTypes.SelectMany( d => d.Value.ImplementedBy ).ToList();

            // Variables of the updated module are excluded here because their module was just
            // re-parsed. Other modules go through a recursive UpdateModel call, which appends its
            // own changes to the same result list.
            IEnumerable< IGrouping< Scope, KrlDefinitionBase > > groupings = affectedVariables.GroupBy( d => d.Scope )
                .Where( a => a.Key.Module.ModulePath != scope.ModulePath );

            // Update other files, which import the dat file in which variables has been changed
            foreach (IGrouping< Scope, KrlDefinitionBase > group in groupings)
            {
                // The file path joins the mirror root, the module path and ".dat", for example
                // "C:\Mirror" + "/R1/Program/foo" + ".dat".
                UpdateModel(
                    group.Key.Module,
                    mirrorDirectory.FullName + group.Key.Module.ModulePath + ".dat",
                    group.Key.Module.ModulePath,
                    result
                );
            }

            // Every affected variable, including those of the updated module, is reported as
            // Deleted and then as Created, and all the deletions precede all the creations.
            result.AddRange(
                affectedVariables.Select(
                    d => new DataSourceChange(
                        DataSourceChangeTypes.Deleted,
                        Profile.CreateAddress( d.Scope.Module.ModulePath, d.Name )
                    )
                )
            );
            result.AddRange(
                affectedVariables.Select(
                    d => new DataSourceChange(
                        DataSourceChangeTypes.Created,
                        Profile.CreateAddress( d.Scope.Module.ModulePath, d.Name )
                    )
                )
            );
        }

        /// <summary>
        /// Diffs the module's declarations before and after the re-parse. For before {X, Y} and
        /// after {Y, Z}, X is reported Deleted and Z Created. An entry the comparer treats as
        /// different on each side appears once as Deleted and once as Created.
        /// </summary>
        private void AddChangedVariablesInDatFilesToResult(string fullModulePath, List< DataSourceChange > result,
            IReadOnlyCollection< KeyValuePair< string, KrlVariableDeclaration > > variablesInChangedDatFileBefore,
            IReadOnlyCollection< KeyValuePair< string, KrlSignalDeclaration > > signalsInChangedDatFileBefore)
        {
            // After-snapshots are read from KrlModel by case-insensitive module path, in the same
            // way the before-snapshots were taken in UpdateModel.
            List< KeyValuePair< string, KrlVariableDeclaration > > variablesInChangedDatFileAfterUpdate =
                KrlModel.Variables.Where( pair =>
                    pair.Value.Scope.Module.ModulePath.Equals( fullModulePath, StringComparison.OrdinalIgnoreCase )
                ).ToList();
            List< KeyValuePair< string, KrlSignalDeclaration > > signalsInChangedDatFileAfterUpdate =
                KrlModel.Signals.Where( pair =>
                    pair.Value.Scope.Module.ModulePath.Equals( fullModulePath, StringComparison.OrdinalIgnoreCase )
                ).ToList();

            IEnumerable< DataSourceChange > variableDeletesFromDatFile = variablesInChangedDatFileBefore.Except(
                variablesInChangedDatFileAfterUpdate,
                new KeyValuePairKrlDeclarationComparer()
            ).Select(
                d => new DataSourceChange(
                    DataSourceChangeTypes.Deleted,
                    Profile.CreateAddress( fullModulePath, d.Value.Name )
                )
            );

            IEnumerable< DataSourceChange > variableCreatesFromDatFile = variablesInChangedDatFileAfterUpdate.Except(
                variablesInChangedDatFileBefore,
                new KeyValuePairKrlDeclarationComparer()
            ).Select(
                d => new DataSourceChange(
                    DataSourceChangeTypes.Created,
                    Profile.CreateAddress( fullModulePath, d.Value.Name )
                )
            );

            IEnumerable< DataSourceChange > signalDeletesFromDatFile = signalsInChangedDatFileBefore.Except(
                signalsInChangedDatFileAfterUpdate,
                new KeyValuePairKrlSignalDeclarationComparer()
            ).Select(
                d => new DataSourceChange(
                    DataSourceChangeTypes.Deleted,
                    Profile.CreateAddress( fullModulePath, d.Value.Name )
                )
            );

            IEnumerable< DataSourceChange > signalCreateFromDatFile = signalsInChangedDatFileAfterUpdate.Except(
                signalsInChangedDatFileBefore,
                new KeyValuePairKrlSignalDeclarationComparer()
            ).Select(
                d => new DataSourceChange(
                    DataSourceChangeTypes.Created,
                    Profile.CreateAddress( fullModulePath, d.Value.Name )
                )
            );

            // The result order is variable deletions, variable creations, signal deletions, then
            // signal creations. ToList runs each query while the model is in its post-update
            // state.
            result.AddRange( variableDeletesFromDatFile.ToList() );
            result.AddRange( variableCreatesFromDatFile.ToList() );
            result.AddRange( signalDeletesFromDatFile.ToList() );
            result.AddRange( signalCreateFromDatFile.ToList() );
        }

        private IEnumerable< KrlDataSet > CreateDataSets(FilterParameter fillParameter,
            IVariableReader< KrlVariableSourceProfile > reader,
            IVariableWriter< KrlVariableSourceProfile > writer)
        {
            // Variables and signals must pass the filter and belong to a public module. Type
            // definitions are not part of data sets.
            IEnumerable< KrlDefinitionBase > variables =
                KrlModel.Variables.Values.Cast< KrlDefinitionBase >().Where( fillParameter.IsMatch ).Where(
                    declaration => declaration.Scope.Module.IsPublic
                );

            IEnumerable< KrlDefinitionBase > signals =
                KrlModel.Signals.Values.Cast< KrlDefinitionBase >().Where( fillParameter.IsMatch ).Where(
                    declaration => declaration.Scope.Module.IsPublic
                );

            // Builds one data set per module path. The query is deferred, so KrlModel is read when
            // the caller enumerates it, and data sets that failed to build come back null and are
            // dropped.
            return variables.Concat( signals ).GroupBy( declaration => declaration.Scope.Module.ModulePath )
                .Where( mg => mg.Any() ).Select( bases => CreateVariableDataSet( bases, reader, writer ) )
                .Where( @set => @set != null );
        }

        private KrlVariableDataInfo CreateKrlVariableDataInfo(KrlDefinitionBase definition,
            IVariableReader< KrlVariableSourceProfile > reader, IVariableWriter< KrlVariableSourceProfile > writer)
        {
            if (definition == null)
            {
                return null;
            }

            // The address is built before the type check, so any subtype other than a signal or
            // variable declaration reaches the default branch and throws.
            DataAddress address = Profile.CreateAddress( definition.Scope.Module.ModulePath, definition.Name );

            KrlVariableDataInfo variableData;
            switch (definition)
            {
                case KrlSignalDeclaration signalDeclaration:
                    variableData = new KrlVariableDataInfo( address, reader, writer, signalDeclaration );
                    break;

                case KrlVariableDeclaration variableDeclaration:
                    variableData = new KrlVariableDataInfo( address, reader, writer, variableDeclaration );
                    break;

                default:
                    throw new ArgumentOutOfRangeException( nameof( definition ) );
            }

            return variableData;
        }

        [CanBeNull]
        private KrlDataSet CreateVariableDataSet(
            [NotNull] IGrouping< string, KrlDefinitionBase > moduleGroup,
            IVariableReader< KrlVariableSourceProfile > reader,
            IVariableWriter< KrlVariableSourceProfile > writer)
        {
            if (moduleGroup == null)
            {
                throw new ArgumentNullException(nameof(moduleGroup));
            }

            // ToList evaluates every data info inside the try, so a failure for a single
            // definition discards the whole module's data set, writes the exception to the console
            // and returns null.
            try
            {
                return new KrlDataSet( moduleGroup.Key )
                {
                    Variables = moduleGroup.Where( point => point != null ).Select(
                        krlDefinitionBase => CreateKrlVariableDataInfo( krlDefinitionBase, reader, writer )
                    ).ToList()
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine( ex );
                return null;
            }
        }

        private IEnumerable< DataSourceChange > GenerateCreateDataSourceChanges(FileSystemChanged change,
            string fullModulePath)
        {
            // Parses the new file. KrlModel is then read for definitions whose module path equals
            // fullModulePath, ignoring case; definitions without a module scope are skipped.
            VariableModel.ParseModule( mirrorDirectory.FullName, change.FullPath );

            // The module's own Created entry comes first, followed by the entries for its
            // variables, signals and types.
            var result = new List< DataSourceChange >
            {
                new DataSourceChange( DataSourceChangeTypes.Created, Profile.CreateAddress( fullModulePath ) )
            };

            result.AddRange(
                KrlModel.Variables.Values.Where(
                        @var => @var.Scope.Module != null && @var.Scope.Module.ModulePath.Equals(
                            fullModulePath,
                            StringComparison.OrdinalIgnoreCase
                        )
                    )
                    .Select( GetCreateChange )
            );
            result.AddRange(
                KrlModel.Signals.Values.Where(
                        d => d.Scope.Module != null && d.Scope.Module.ModulePath.Equals(
                            fullModulePath,
                            StringComparison.OrdinalIgnoreCase
                        )
                    )
                    .Select( GetCreateChange )
            );
            result.AddRange(
                KrlModel.Types.Values.Where(
                        d => d.Scope.Module != null && d.Scope.Module.ModulePath.Equals(
                            fullModulePath,
                            StringComparison.OrdinalIgnoreCase
                        )
                    )
                    .Select( GetCreateChange )
            );

            // A count of exactly 1 means only the module entry exists, so the parse yielded no
            // definitions for that path, and nothing is reported, not even the module.
            return result.Count != 1 ? result : new List< DataSourceChange >();
        }

        private IEnumerable< DataSourceChange > GenerateDeleteDataSourceChanges(ModuleScope scope)
        {
            try
            {
                // Remove takes the module's definitions out of KrlModel. The definitions it
                // returns become Deleted entries: types as "krlTypes:/" plus name, everything else
                // by module path and name.
                return KrlModel.Remove( scope ).Select(
                    d => new DataSourceChange(
                        DataSourceChangeTypes.Deleted,
                        d is KrlTypeDefinition
                            ? new DataAddress( new Uri( "krlTypes:/" + d.Name ) )
                            : Profile.CreateAddress( d.Scope.Module.ModulePath, d.Name )
                    )
                );
            }
            catch (Exception ex)
            {
                // An exception from Remove is written to the console and an empty list is
                // returned, so Update continues with the remaining events.
                Console.WriteLine( ex );
                return new List< DataSourceChange >();
            }
        }

        /// <summary>
        /// Address rule shared by the Created entries: a type named "MyStruct" becomes
        /// "krlTypes:/MyStruct", while variables and signals use the profile address of their
        /// module path and name.
        /// </summary>
        private DataSourceChange GetCreateChange(KrlDefinitionBase @var)
        {
            return new DataSourceChange(
                DataSourceChangeTypes.Created,
                @var is KrlTypeDefinition
                    ? new DataAddress( new Uri( "krlTypes:/" + @var.Name ) )
                    : Profile.CreateAddress( @var.Scope.Module.ModulePath, @var.Name )
            );
        }

        /// <summary>
        ///     <para>
        ///         1. Det er lettere at fjerne alle modulets variabler og ændringerne og tilføjer dem bagefter (når filen er opdateret).
        ///     </para>
        ///     <para>
        ///         2. Variabler som importerer det ændret modul bliver også opdateret.
        ///     </para>
        /// </summary>
        private void HandleChangedDatFile(string fullModulePath, ModuleScope scope, FileSystemChanged change,
            List<DataSourceChange> result)
        {
            // scope decides what KrlModel.Remove drops, fullModulePath decides which definitions
            // are snapshotted and diffed, and change.FullPath is the file that is re-parsed.
            UpdateModel( scope, change.FullPath, fullModulePath, result );
        }

        /// <summary>
        /// Types that differ after the re-parse are reported as Changed. Types that only exist
        /// afterwards are reported as Created, and types that only existed before as Deleted. All
        /// of them use the "krlTypes:/" + key address.
        /// </summary>
        private void AddDataTypeChangesToResult(List< KeyValuePair< string, KrlTypeDefinition > > typesAfterUpdateModel,
            List< KeyValuePair< string, KrlTypeDefinition > > typesBeforeUpdate,
            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > changedDataTypes,
            List< DataSourceChange > result)
        {
            // Because changedDataTypes comes from GetChangedDataTypes, the Changed entries also
            // cover types that merely use an altered type.
            result.AddRange(
                changedDataTypes.Select(
                    d => new DataSourceChange(
                        DataSourceChangeTypes.Changed,
                        new DataAddress( new Uri( "krlTypes:/" + d.Key ) )
                    )
                )
            );

            // Add data types to result
            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > addedTypes =
                GetAddedDataTypes( typesAfterUpdateModel, typesBeforeUpdate );
            result.AddRange(
                addedTypes.Select(
                    d => new DataSourceChange(
                        DataSourceChangeTypes.Created,
                        new DataAddress( new Uri( "krlTypes:/" + d.Key ) )
                    )
                )
            );

            // Delete data types from result
            IEnumerable< KeyValuePair< string, KrlTypeDefinition > > deletedTypes =
                GetDeletedDataTypes( typesAfterUpdateModel, typesBeforeUpdate );
            result.AddRange(
                deletedTypes.Select(
                    d => new DataSourceChange(
                        DataSourceChangeTypes.Deleted,
                        new DataAddress( new Uri( "krlTypes:/" + d.Key ) )
                    )
                )
            );
        }

        /// <summary>
        /// Before keys {A, B} and after keys {B, C} give {A}, returned with its pre-parse
        /// definition.
        /// </summary>
        private IEnumerable< KeyValuePair< string, KrlTypeDefinition > > GetDeletedDataTypes(
            List< KeyValuePair< string, KrlTypeDefinition > > typesAfterUpdateModel,
            List< KeyValuePair< string, KrlTypeDefinition > > typesBeforeUpdate)
        {
            IEnumerable< string > typeNamesToDelete = typesBeforeUpdate.Select( t => t.Key )
                .Except( typesAfterUpdateModel.Select( t => t.Key ) );
            return typesBeforeUpdate.Where( d => typeNamesToDelete.Contains( d.Key ) );
        }

        /// <summary>
        /// Before keys {A, B} and after keys {B, C} give {C}, returned with its post-parse
        /// definition.
        /// </summary>
        private IEnumerable< KeyValuePair< string, KrlTypeDefinition > > GetAddedDataTypes(
            List< KeyValuePair< string, KrlTypeDefinition > > typesAfterUpdateModel,
            List< KeyValuePair< string, KrlTypeDefinition > > typesBeforeUpdate)
        {
            IEnumerable< string > addedTypeNames =
                typesAfterUpdateModel.Select( d => d.Key ).Except( typesBeforeUpdate.Select( d => d.Key ) );
            return typesAfterUpdateModel.Where( t => addedTypeNames.Contains( t.Key ) );
        }

        private void UpdateModel(ModuleScope scope, string filePath, string fullModulePath, List< DataSourceChange > result)
        {
            // Only relevant for the update changes, where the old types should be compared with updated types (i.e. to find types whose content has changed).
            List< KeyValuePair< string, KrlTypeDefinition > > typesBeforeUpdate = KrlModel.Types.Where(
                AreKeysEqual()
            ).ToList();
            // Variable and signal snapshots are taken before Remove because the diff in
            // AddChangedVariablesInDatFilesToResult needs the declarations that Remove takes out
            // of the model.
            List< KeyValuePair< string, KrlVariableDeclaration > > variablesInChangedDatFileBefore =
                KrlModel.Variables.Where( AreValuesEqual() ).ToList();

            List< KeyValuePair< string, KrlSignalDeclaration > > signalsInChangedDatFileBefore =
                KrlModel.Signals.Where( AreSignalEqual() ).ToList();
            // Remove has to run before ParseModule so the module is rebuilt only from the current
            // file. The after-snapshot below then reads the re-parsed types.
            KrlModel.Remove( scope );
            VariableModel.ParseModule( mirrorDirectory.FullName, filePath );

            List< KeyValuePair< string, KrlTypeDefinition > > afterUpdateModel = KrlModel.Types.Where(
                AreKeysEqual()
            ).ToList();

            List< KeyValuePair< string, KrlTypeDefinition > > changedDataTypes =
                GetChangedDataTypes( afterUpdateModel, typesBeforeUpdate ).ToList();

            // The result order for one module is type Changed, Created and Deleted entries, then
            // affected variables together with any recursive module updates, then the module's own
            // variable and signal differences.
            AddDataTypeChangesToResult( afterUpdateModel, typesBeforeUpdate, changedDataTypes, result );
            AddAffectedVariablesToResult( fullModulePath, scope, result, changedDataTypes );
            AddChangedVariablesInDatFilesToResult(
                fullModulePath,
                result,
                variablesInChangedDatFileBefore,
                signalsInChangedDatFileBefore
            );

            // For each type key present both before and after, the re-parsed definition receives
            // the earlier DataTypeId, so its identifier stays the same across the re-parse.
            Dictionary< string, KrlTypeDefinition > typesDict = afterUpdateModel.ToDictionary( d => d.Key, d => d.Value );
            foreach (KeyValuePair< string, KrlTypeDefinition > keyValuePair in typesBeforeUpdate.Where(
                d => typesDict.ContainsKey( d.Key )
            ))
            {
                typesDict[ keyValuePair.Key ].GenericDataType.DataTypeId =
                    keyValuePair.Value.GenericDataType.DataTypeId;
                // The pattern variable oldType binds the re-parsed definition from typesDict and
                // newType the earlier one. The XML and binary encoding node ids are therefore
                // copied from the earlier structure onto the re-parsed one.
                if (typesDict[ keyValuePair.Key ].GenericDataType is GenericStructureDataType oldType &&
                    keyValuePair.Value.GenericDataType is GenericStructureDataType newType)
                {
                    oldType.XmlEncodingNodeId = newType.XmlEncodingNodeId;
                    oldType.BinaryEncodingNodeId = newType.BinaryEncodingNodeId;
                }

                // Matches variables in every module by exact, case-sensitive type name and gives
                // their type definition the earlier DataTypeId.
                foreach (KeyValuePair< string, KrlVariableDeclaration > pair in KrlModel.Variables.Where(
                    d => d.Value.TypeDefinition.Name.Equals( keyValuePair.Key )
                ))
                {
                    pair.Value.TypeDefinition.GenericDataType.DataTypeId =
                        keyValuePair.Value.GenericDataType.DataTypeId;
                }
            }

            // Statistics are printed after each single-module update; the return separates the
            // body from the local predicate builders below.
            VariableModel.PrintStatistic();
            return;

            // Selects types whose module path equals fullModulePath, ignoring case. Types without
            // a module scope are excluded.
            Func< KeyValuePair< string, KrlTypeDefinition >, bool > AreKeysEqual()
            {
                return pair => pair.Value.Scope.Module != null && pair.Value.Scope.Module.ModulePath.Equals(
                    fullModulePath,
                    StringComparison.OrdinalIgnoreCase
                );
            }

            // Variables are matched by the same case-insensitive module path, but without a null
            // check on Module.
            Func< KeyValuePair< string, KrlVariableDeclaration >, bool > AreValuesEqual()
            {
                return pair => pair.Value.Scope.Module.ModulePath.Equals(
                    fullModulePath,
                    StringComparison.OrdinalIgnoreCase
                );
            }

            // Signals use the same module-path predicate as variables.
            Func< KeyValuePair< string, KrlSignalDeclaration >, bool > AreSignalEqual()
            {
                return pair => pair.Value.Scope.Module.ModulePath.Equals(
                    fullModulePath,
                    StringComparison.OrdinalIgnoreCase
                );
            }
        }
    }
}
