/*
 * Publishes ProConOS controller variables as data infos. Init resets the value cache, connects the
 * channel and reads the variable list sr.zsv, plus the optional project archive coprj.zip, into
 * definitions, cache lists, a type repository and resources. Get resolves an address to one
 * definition, picks an access level and builds a ProConOSVariableInfo typed as a structure, an
 * array or a plain value; each info it returns is kept so AddElementNodes can add child nodes for
 * it later. Query runs Get over every loaded definition, ChangedDataInfos signals boot-file
 * changes or channel errors, and Close tears the state down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.ProConOS.Channel;
using TorteRen.ProConOS.Configuration;
using Landalia.Reactive;
using Landalia.Reactive.FileSystem;
using System.IO.Abstractions;
using ModuleInfo = TorteRen.ProConOS.TraceModule.ModuleInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.ProConOS.DataSource
{
    [UsedImplicitly]
    public class ProConOSVariableSource :
        VariableSource<ProConOSVariableSourceProfile>
    {
        /// <summary>
        /// Holds the channel, the value cache and the mapping. Init resets it and Close clears it
        /// and disposes its channel.
        /// </summary>
        private readonly ProConOSValueCache cache;
        private readonly IEnvironment env;
        /// <summary>
        /// Filled by Init, searched by Get and enumerated by Query; Init and Close both empty it.
        /// </summary>
        private readonly List<ProConOsVariableDefinition> allVariableDefinitions = new List<ProConOsVariableDefinition>();
        /// <summary>
        /// Every info that Get returns is appended here, and AddElementNodes searches it by
        /// address; repeated Get calls for one address append again, and lookups take the first
        /// match.
        /// </summary>
        private readonly List<ProConOSVariableInfo> proConOsVariableInfos = new List<ProConOSVariableInfo>();

        /// <summary>
        /// Creates a new <see cref="VariableSource{TDataSourceProfile}"/>.
        /// </summary>
        /// <param name="cache">The <see cref="ProConOSValueCache"/>.</param>
        /// <param name="env"><see cref="IEnvironment"/>.</param>
        /// <param name="monitoring">The monitoring.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="userAcc"><see cref="ITelbeliaUserAccessManager"/>.</param>
        public ProConOSVariableSource([NotNull] ProConOSValueCache cache,
                                      [NotNull] IEnvironment env,
                                      IMonitoringGroup<ProConOSVariableSourceProfile> monitoring,
                                      [NotNull] IVariableReader<ProConOSVariableSourceProfile> reader,
                                      [NotNull] IVariableWriter<ProConOSVariableSourceProfile> writer,
                                      ITelbeliaUserAccessManager userAcc)
            : base(ProConOSVariableSourceProfile.Instance, monitoring, reader, writer)
        {
            this.env = env ?? throw new ArgumentNullException(nameof(env));
            this.cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        /// <summary>
        /// Stays null until Init finds the project archive, and again after Close.
        /// </summary>
        public PlcResource Resources { get; private set; }

        /// <summary>
        /// Null when the project archive is missing; Get then skips its structure and array
        /// handling and falls back to plain types.
        /// </summary>
        public PlcTypeRepository TypeRepository { get; private set; }

        /// <summary>
        /// Adds one child variable under variableNodeId for each element binding of the matching
        /// info, so element 2 of "Speed" is browsed as "Speed[2]".
        /// </summary>
        public void AddElementNodes(IFrameworkNodeManager nodeManager, IDataInfo dataInfo, VariableNode variableNodeId)
        {
            // Addresses are matched by their string form, not by reference.
            var pcosVarInfo = proConOsVariableInfos.FirstOrDefault(pi => pi.Address.ToString().Equals(dataInfo.Address.ToString()));
            if (pcosVarInfo == null)
            {
                // No info was recorded for this address, either because Get was not called or
                // because it returned null, so no element nodes are created.
                return;
            }

            var elements = pcosVarInfo.CreateBinding().GetElementBindings(variableNodeId.DataType);
            for (int i = 0; i < elements.Length; i++)
            {
                var elementSettings = elements[i].CreateVariableSettings(nodeManager)
                                                 .WithParentId(variableNodeId.NodeId)
                                                 .WithBrowseName($"{dataInfo.BrowseName}[{i}]")
                                                 .Build();
                nodeManager.CreateVariable(elementSettings);
            }
        }

        public IObservable<Unit> ChangedDataInfos()
        {
            // Watches the ProConOS directory, which is created if missing, for Bootfile.pro, and
            // keeps only file creations or changes; directory events, deletions and renames are
            // dropped.
            var fileChanged = ObservableFileSystemWatcher.ObserveFileChanges(env.GetFolderPath("$(ProConOsDirectory)",
                    Environment.SpecialFolderOption.Create), BootFileFilter,
                                                                              TimeSpan.FromMilliseconds(500), false, 4, scheduler: DefaultScheduler.Instance)
                                                         .Where(c => !c.IsDirectory && (c.ChangeType.HasFlag(WatcherChangeTypes.Created) || c.ChangeType.HasFlag(WatcherChangeTypes.Changed)))
                                                         .Select(x => Unit.Default);

            // Subscribing attaches a ConnectionError handler to the current channel, and disposing
            // the subscription detaches it.
            var channelDisconnects = Observable
                .FromEventPattern(ev => cache.Channel.ConnectionError += ev, ev => cache.Channel.ConnectionError -= ev)
                .Select(x => Unit.Default);

            // Emits a Unit for either cause without saying which one fired.
            return Observable.Merge(fileChanged, channelDisconnects);
        }

        /// <summary>
        /// The channel is logged out, then closed, then disposed, in that order; the
        /// null-conditional calls let Close run even when parts of the cache were never created.
        /// </summary>
        public void Close()
        {
            TypeRepository = null;
            Resources = null;
            cache?.Cache?.Clear();
            cache?.Channel?.Logout();
            cache?.Channel?.Close();
            cache?.Channel?.Dispose();
            cache?.Mapping?.Clear();
            allVariableDefinitions.Clear();
            proConOsVariableInfos?.Clear();
        }

        /// <summary>
        /// Finds the "Configuration" object under parentNodeId, then parses four fixed XML files
        /// from the common config folder in the order listed and concatenates their results.
        /// </summary>
        public List<PlcConfigParser.PlcXmlConfig> CreatePcosConfig(IFrameworkNodeManager nodeManager, NodeId parentNodeId)
        {
            var parentNode = nodeManager.FindNodeByBrowsePath<ObjectNode>(parentNodeId, new[] { "Configuration" }, 7u);
            string folderpath = env.GetFolderPath(KnownFolder.ConfigCommon, "Common");
            var parser = new PlcConfigParser();
            var pcosConfigs = new List<string>();
            pcosConfigs.Add("ProConOS.xml");
            pcosConfigs.Add("ProConOS_IO.xml");
            pcosConfigs.Add("ProConOS_PDD.xml");
            pcosConfigs.Add("ProConOS_NCO.xml");

            var plcConfigs = new List<PlcConfigParser.PlcXmlConfig>();
            foreach (string pcosConfig in pcosConfigs)
            {
                plcConfigs.AddRange(parser.CreateConfig(folderpath, pcosConfig, nodeManager, parentNode));
            }

            return plcConfigs;
        }

        public override IDataInfo Get(DataAddress address)
        {
            if (allVariableDefinitions == null)
            {
                throw new ArgumentNullException(nameof(allVariableDefinitions));
            }

            // The fragment carries the variable name, so an address without one is rejected.
            if (!address.HasFragment)
            {
                throw new ArgumentException(nameof(address.Fragment));
            }

            string group = string.Empty;
            for (int i = 1; i < address.Uri.Segments.Length; i++)
            {
                group += address.Uri.Segments[i];
            }

            // Drops the last character of group before comparing, so "IO3" is compared with Group
            // "IO" and Name "Speed". With no path after the root group is empty and Remove(-1)
            // throws; a missing definition throws ArgumentException.
            var legacyVariable = allVariableDefinitions.FirstOrDefault(pcosVariable => pcosVariable.Group.Equals(group.Remove(group.Length - 1)) && pcosVariable.Name.Equals(address.Fragment))
                                 ?? throw new ArgumentException("allVariableDefinitions.FirstOrDefault(pcosVariable => pcosVariable.Group.Equals(group) && pcosVariable.Name.Equals(varName))");
            string dataType = legacyVariable.DataType;

            AccessLevels accessLevel;
            // The variable is read-only when its IEC location contains "SR" or its status opID is
            // 'I' or 'D', and read-write otherwise.
            if (legacyVariable.VarIecLocation.Contains("SR") || legacyVariable.StatusList.opID == 'I' || legacyVariable.StatusList.opID == 'D')
            {
                accessLevel = AccessLevels.CurrentRead; //Read-only
            }
            else
            {
                accessLevel = AccessLevels.CurrentRead | AccessLevels.CurrentWrite; //Read-write
            }

            if (TypeRepository != null)
            {
                var typeByName = TypeRepository.GetByName(dataType);
                if (typeByName is PlcStructType plcType)
                {
                    // Builds one dimension per structure element: an element with ArrayLength 9
                    // gives 10, and a scalar element gives 0.
                    var dimensions = new List<uint>();
                    foreach (PlcTypeElement plcTypeElement in plcType.Elements)
                    {
                        if (plcTypeElement.ArrayLength > 0)
                        {
                            dimensions.Add((uint)(plcTypeElement.ArrayLength + 1));
                        }
                        else
                        {
                            dimensions.Add(0);
                        }
                    }

                    // A structure whose generic type was never generated returns null, which Query
                    // filters out.
                    if (TypeRepository.GenericTypes.ContainsKey(dataType))
                    {
                        // The generic data type is attached after construction, before the info is
                        // recorded and returned.
                        var infoStructure = new ProConOSVariableInfo(address, address.Fragment, dimensions.ToArray(), (IVariableReader<ProConOSVariableSourceProfile>)Reader, (IVariableWriter<ProConOSVariableSourceProfile>)Writer, accessLevel);
                        infoStructure.SetGenericDataType(TypeRepository.GenericTypes[dataType]);
                        proConOsVariableInfos.Add(infoStructure);
                        return infoStructure;
                    }

                    return null;
                }
                else if (typeByName is PlcArrayType arrayType)
                {
                    // An array whose element type is not built in falls through to the plain-type
                    // conversion below.
                    var builtInType = GenericTypeGenerator.ConvertInBuiltInType(arrayType.DataType);
                    if (builtInType.HasValue)
                    {
                        var sysType = TypeUtils.GetSystemType(builtInType.Value, 1);
                        // A single dimension of ArrayLength + 1 is used, for example 10 for
                        // ArrayLength 9, together with the array's own start index.
                        uint[] dimensions = new uint[] { (uint)(arrayType.ArrayLength + 1) };
                        uint startIndex = arrayType.StartIndex;
                        var info = CreateVariableInfo(address, address.Fragment, sysType, accessLevel, dimensions, startIndex);
                        proConOsVariableInfos.Add(info);
                        return info;
                    }
                }
            }

            // Reached for scalars and for the fall-through cases above; an unknown type name
            // yields null.
            var reactiveVariableSystemType = GenericTypeGenerator.ConvertType(dataType);
            if (reactiveVariableSystemType == null)
            {
                return null;
            }

            var varInfo = CreateVariableInfo(address, address.Fragment, reactiveVariableSystemType, accessLevel);
            proConOsVariableInfos.Add(varInfo);
            return varInfo;
        }

        /// <summary>
        /// Clears every piece of derived state first, so calling Init again rebuilds everything
        /// from the files.
        /// </summary>
        public void Init()
        {
            this.TypeRepository = null;
            this.Resources = null;
            cache.Reset();
            allVariableDefinitions.Clear();
            proConOsVariableInfos?.Clear();
            // An already connected channel is reconnected rather than connected a second time.
            if (cache.Channel.IsConnected)
            {
                cache.Channel?.Reconnect();
            }
            else
            {
                cache.Channel?.Connect();
            }

            IFileInfo projectFile = env.GetFileInfo("$(ProConOsDirectory)\\coprj.zip");
            IFileInfo varListFile = env.GetFileInfo("$(ProConOsDirectory)\\sr.zsv");
            // Whether the project archive exists is passed to the parser as a flag.
            IList<ProConOsVariableDefinition> varDefinitions = VariableListParser.CreateVarListFromFile(varListFile, !projectFile.Exists);
            // An empty variable list returns early, leaving TypeRepository and Resources null, so
            // Get then uses plain types only.
            if (varDefinitions.Count == 0)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Debug("No variableDefinitions found in " + varListFile.FullName);
                return;
            }

            // Definitions sharing (Group, GroupIndex) form one cache list; allVariableDefinitions
            // receives all of them in group order.
            var groupedDefinitionList =
                varDefinitions.GroupBy(definition => new ValueTuple<string, int>(definition.Group, definition.GroupIndex), (key, list) => new { key, list });
            foreach (var definitionList in groupedDefinitionList)
            {
                cache.CreateList(definitionList.list.ToList(), definitionList.key.Item1, definitionList.key.Item2);
                allVariableDefinitions.AddRange(definitionList.list.ToList());
            }

            // Both the types and the resources come from the same archive, and each is null, with
            // a warning logged, when the archive is missing.
            this.TypeRepository = CreateTypes(projectFile);
            this.Resources = CreateResource(projectFile);
        }

        /// <summary>
        /// Queries the specified start address.
        /// </summary>
        /// <param name="startAddress">The start address.</param>
        /// <param name="maxDepth">The maximum depth.</param>
        /// <returns>List of VariableInfos.</returns>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            // Builds each address as the start URI plus Group, GroupIndex, "#" and Name, for
            // example "IO" and 3 with "Speed" giving "...IO3#Speed", and resolves it through Get.
            // ToList runs the query at once, so each call records its info and any exception from
            // Get surfaces here.
            return allVariableDefinitions
                   .Select(pcosVariable => new DataAddress(new Uri(startAddress.Uri?.ToString() + pcosVariable.Group + pcosVariable.GroupIndex + "#" + pcosVariable.Name)))
                   .Select(this.Get)
                   .Where((dataInfo) => dataInfo != null)
                   .ToList();
        }

        #region Private Methods

        /// <summary>
        /// Filter to filter for ProConOs project changes.
        /// </summary>
        private static readonly Wildcard BootFileFilter = new Wildcard("Bootfile.pro", RegexOptions.Compiled);

        /// <summary>
        /// Generates a generic structure type for each parsed structure and stores it under its own
        /// name; Get later looks it up by the variable's data type name.
        /// </summary>
        private static PlcTypeRepository CreateTypes(IFileInfo projectFile)
        {
            if (projectFile.Exists)
            {
                PlcTypeRepository typeRepository = new TypeParser().GetPlcTypes(projectFile);
                foreach (var plcType in typeRepository.PlcTypes)
                {
                    if (plcType is PlcStructType plcStructType)
                    {
                        var structureDataType = GenericTypeGenerator.CreateGenericStructureDataType(typeRepository, plcStructType);
                        // On a duplicate name the first generated type is kept and a warning is
                        // logged.
                        if (typeRepository.GenericTypes.ContainsKey(structureDataType.Name.Name))
                        {
                            LandaliaLoggerTemplate<ModuleInfo>.Warning("Duplicate name in typeRepository. " + structureDataType.Name.Name);
                        }
                        else
                        {
                            typeRepository.GenericTypes.Add(structureDataType.Name.Name, structureDataType);
                        }
                    }
                }

                return typeRepository;
            }

            LandaliaLoggerTemplate<ModuleInfo>.Warning("file did not exist:{0}", projectFile);
            return null;
        }

        /// <summary>
        /// Parses the controller resources from the project archive; it returns null, with a
        /// warning, when the archive is missing.
        /// </summary>
        private PlcResource CreateResource(IFileInfo projectFile)
        {
            if (projectFile.Exists)
            {
                return new ResourceParser().GetPlcResources(projectFile);
            }

            LandaliaLoggerTemplate<ModuleInfo>.Warning("file didn't exist:{0}", projectFile);
            return null;
        }

        /// <summary>
        /// Null indices become an empty array, marking a scalar; Reader and Writer are cast to
        /// their profile-specific interfaces for the info.
        /// </summary>
        private ProConOSVariableInfo CreateVariableInfo(DataAddress address, string varName,
                                                        Type systemType, AccessLevels accessLevel,
                                                        uint[] indices = null, uint startIndex = 0)
        {
            return new ProConOSVariableInfo(address, varName, systemType,
                                            indices ?? Array.Empty<uint>(),
                                            startIndex, (IVariableReader<ProConOSVariableSourceProfile>)Reader, (IVariableWriter<ProConOSVariableSourceProfile>)Writer, accessLevel);
        }

        #endregion
    }
}
