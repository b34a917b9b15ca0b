/*
 * Builds one shared KRL definition repository and returns it. It first parses system data from
 * three cached .src files, or from embedded resources when the cache does not hold exactly three.
 * It then scans a root folder recursively for .dat files and sorts them into system, config and
 * work groups, which are parsed in that order. Work files are then parsed again, pass by pass, for
 * modules the repository still reports as missing types. Every parse writes into the static
 * KrlDataListParserFactory.Repo, so results build up until the next ParseAllPublic resets it.
 */
namespace TorteRen.Framework.Components.KSS.KrlVariables.Converter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Antlr4.Runtime;
    using JetBrains.Annotations;
    using TorteRen.Core;
    using TorteRen.Core.String;
    using TorteRen.Core.Trace;
    using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
    using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
    using System.IO.Abstractions;
    using System.Reactive.Concurrency;
    using System.Reflection;
    using System.Threading;

    public class KrlVariableModel
    {
        private readonly IFileSystem fileSystem;

        public KrlVariableModel([NotNull] IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <summary>
        /// Returns KrlDataListParserFactory.Repo itself, not a copy, so a later call resets the
        /// object that earlier callers hold.
        /// </summary>
        public KrlDefinitionRepository ParseAllPublic(string rootPath, IDirectoryInfo cacheDirectory)
        {
            KrlDataListParserFactory.Repo.Reset();
            // One error strategy instance serves every system data parse below.
            DefaultErrorStrategy defaultErrorStrategy = new DefaultErrorStrategy();

            // A null or missing cache directory gives an empty array, which sends control to the
            // embedded resources. The extra Where keeps only files whose extension is exactly
            // ".src", in any casing.
            var operateFiles = cacheDirectory != null && cacheDirectory.Exists
                ? cacheDirectory.EnumerateFiles("*.src", new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive }).Where(info => info.Extension.Equals(".src", StringComparison.OrdinalIgnoreCase)).ToArray()
                : Array.Empty<IFileInfo>();

            // The cache is used only when exactly three .src files exist; two or four fall back to
            // the resources.
            if (operateFiles.Length == 3)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.System("Current systemData (i.e. $OPERATE.SRC) will be read from CacheDirectory.");
                foreach (var operateFile in operateFiles)
                {
                    var fileName = operateFile.Name;
                    // System modules get a name-only scope, unlike the path-and-name scope that
                    // GetModuleScope builds for .dat files.
                    var moduleScope = new ModuleScope(fileSystem.Path.GetFileNameWithoutExtension(fileName));
                    using (var stream = operateFile.Open(FileMode.Open))
                    {
                        KrlDataListParserFactory.ParseSystemDataList(stream, moduleScope, defaultErrorStrategy);
                    }
                }
            }
            else
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Manifest resource names are matched against the prefix ignoring case, but
                // Substring below only cuts by length. For example, "<prefix>X.SRC" gives file
                // name "X.SRC" and module "X".
                var operatesNames = assembly.GetManifestResourceNames().Where(s => s.StartsWith("TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.Operates.", StringComparison.OrdinalIgnoreCase));

                const string separator = "TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.Operates.";
                foreach (var operatesName in operatesNames)
                {
                    var fileName = operatesName.Substring(separator.Length);
                    var moduleScope = new ModuleScope(fileSystem.Path.GetFileNameWithoutExtension(fileName));
                    using (var stream = assembly.GetManifestResourceStream(operatesName))
                    {
                        KrlDataListParserFactory.ParseSystemDataList(stream, moduleScope, defaultErrorStrategy);
                    }
                }
            }

            // A missing root is not an error: the repository is returned holding only the system
            // data parsed above.
            var rootDirectory = fileSystem.DirectoryInfo.FromDirectoryName(rootPath);
            if (!rootDirectory.Exists)
            {
                return KrlDataListParserFactory.Repo;
            }

            // Each pattern has a backslash before the file name and is tested against full paths.
            // The pipe joins four alternatives in one matcher.
            var optionMachineCustomRobcorfileMatcher = new Wildcard("*\\$OPTION.DAT|*\\$MACHINE.DAT|*\\$CUSTOM.DAT|*\\$ROBCOR.DAT");
            var configFileMatcher = new Wildcard("*\\$CONFIG.DAT");
            var systemFiles = new List<string>();
            var configFiles = new List<string>();
            var workFiles = new List<string>();

            // Each .dat file lands in exactly one list. The if/else order means a file matching a
            // system pattern never reaches the config check.
            foreach (var dat in rootDirectory.EnumerateFiles("*.dat", new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive, RecurseSubdirectories = true }).Where(info => info.Extension.Equals(".dat", StringComparison.OrdinalIgnoreCase)))
            {
                if (optionMachineCustomRobcorfileMatcher.IsMatch(dat.FullName))
                {
                    systemFiles.Add(dat.FullName);
                }
                else if (configFileMatcher.IsMatch(dat.FullName))
                {
                    configFiles.Add(dat.FullName);
                }
                else
                {
                    workFiles.Add(dat.FullName);
                }
            }

            if (configFiles.Count != 2)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Found only {systemFiles.Count} system DAT-files in {rootDirectory.FullName}! Expected are exactly 5 files!");
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.System($"Found {systemFiles.Count} system DAT-files in {rootDirectory.FullName}");
            }

            foreach (var dat in systemFiles)
            {
                this.ParseModule(rootPath, dat);
            }

            if (configFiles.Count != 2)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Found only {configFiles.Count} config DAT-files in {rootDirectory.FullName}! Expected are exactly 2 files!");
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.System($"Found {configFiles.Count} config DAT-files in {rootDirectory.FullName}");
            }

            foreach (var dat in configFiles)
            {
                this.ParseModule(rootPath, dat);
            }

            if (workFiles.Count == 0)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Found no custom DAT-files in " + rootDirectory.FullName + "!");
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.System($"Found {workFiles.Count} custom DAT-files in {rootDirectory.FullName}");
            }

            // An empty set means "no filter", so the first pass parses every work file.
            var modules = new HashSet<ModuleScope>();

            while (true)
            {
                var missingModules = new HashSet<ModuleScope>();
                // The lambda below captures this local, so each pass filters against the set from
                // the previous pass.
                var definedModules = modules;

                foreach (var file in workFiles
                                     .Select(file => new { file, moduleScope = GetModuleScope(rootPath, file) })
                                     .Where(a => definedModules.Contains(a.moduleScope) || definedModules.Count == 0)
                                     .Select(a => a.file))
                {
                    this.ParseModule(rootPath, file);

                    // After each file, every module scope in the repository's current MissingTypes
                    // values is added to this pass's set.
                    foreach (var moduleScopes in KrlDataListParserFactory.Repo.MissingTypes.Values)
                    {
                        missingModules.UnionWith(moduleScopes);
                    }
                }

                // Stops when nothing is missing or when a pass ends with the same missing set it
                // started with. For example, pass 1 parses all files and finds {A,B} missing. Pass
                // 2 reparses only A's and B's files; if {A,B} is still missing, the loop ends.
                if (missingModules.Count == 0 || modules.SetEquals(missingModules))
                {
                    break;
                }

                modules = missingModules;
            }

            return KrlDataListParserFactory.Repo;
        }

        /// <summary>
        /// Derives the path-and-name scope from rootPath and parses the file into the shared
        /// repository.
        /// </summary>
        public void ParseModule(string rootPath, string file)
        {
            this.ParseModule(this.GetModuleScope(rootPath, file), file);
        }

        /// <summary>
        /// Reads counts from the shared repository, so it reflects everything parsed since the last
        /// reset.
        /// </summary>
        public void PrintStatistic()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Krl Types: {KrlDataListParserFactory.Repo.Types.Keys.Count}");
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Krl Vars: {KrlDataListParserFactory.Repo.Variables.Keys.Count}");
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Krl Signals: {KrlDataListParserFactory.Repo.Signals.Keys.Count}");
        }

        private ModuleScope GetModuleScope(string rootPath, string file)
        {
            // The full form of rootPath must be a prefix of the file's directory. For example, root "C:\R" with
            // file "C:\R\KRC\A.dat" gives path "/KRC" and name "A"; a file placed directly in the
            // root gives the path "".
            string fullRoot = fileSystem.Path.GetFullPath(rootPath).TrimEnd(fileSystem.Path.DirectorySeparatorChar, fileSystem.Path.AltDirectorySeparatorChar);
            string modulePath = fileSystem.Path.GetDirectoryName(file).Substring(fullRoot.Length).Replace('\\', '/');
            string moduleName = fileSystem.Path.GetFileNameWithoutExtension(file);

            return new ModuleScope(modulePath, moduleName);
        }

        /// <summary>
        /// Makes up to five attempts. Each IOException is logged as a warning and followed by a
        /// one-second wait, including after the fifth attempt, so a locked file can cost about five
        /// seconds. Any other exception leaves the loop at once, is logged as an error and is not
        /// rethrown. Either way the caller goes on with the next file.
        /// </summary>
        private void ParseModule(ModuleScope moduleScope, string file)
        {
            try
            {
                DefaultErrorStrategy defaultErrorStrategy = new DefaultErrorStrategy();
                for (var attempt = 0; attempt < 5;)
                {
                    try
                    {
                        // The counter is only advanced here, before the open, so failed attempts
                        // also count toward the limit of five.
                        attempt++;
                        using (var stream = fileSystem.File.OpenRead(file))
                        {
                            KrlDataListParserFactory.ParsePublicDataList(stream, moduleScope, defaultErrorStrategy);
                            // Leaves the retry loop only after a parse completes without an
                            // IOException.
                            break;
                        }
                    }
                    catch (IOException e)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "KRL parser error "+e.Message+" in \"" + file + "\"");
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "KRL parser error "+ex.Message+" in \"" + file + "\"");
            }
        }
    }
}
