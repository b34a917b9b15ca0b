/*
 * Exposes KSS diagnosis data sources and their data points as a browsable tree of folders and
 * variables. Get resolves a single address in three steps: the last browse-path segment picks a
 * source description, the path is checked against the folder address rebuilt from that source's
 * Group chain, and the fragment selects a data point. Query walks every source in key order and
 * emits folders and variables up to the requested depth below a start address, dropping duplicate
 * folders. Both methods bracket their repository access with AddReference and ReleaseReference,
 * and both rely on CreateFolderAddress to turn a source into its path and folder name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
using TorteRen.Framework.Components.Windows.KSS;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.KssDiagnosisMonitorSource.Implementation;

namespace TorteRen.Framework.KssDiagnosisMonitorSource
{
    [UsedImplicitly]
    public class KssDiagnosisVariableSource : VariableSource<KssDiagnosisVariableSourceProfile>
    {
        /// <summary>
        /// Typed repository that holds the source and data point description dictionaries read by
        /// Get, Query and CreateFolderAddress.
        /// </summary>
        private readonly KssDiagnosisDataRepository dataRepository;
        /// <summary>
        /// Returned as-is for root requests, so the root never needs a repository lookup.
        /// </summary>
        private readonly VariableFolderInfo rootFolder = new VariableFolderInfo(KssDiagnosisVariableSourceProfile.Instance.CreateAddress("/"), KssDiagnosisVariableSourceProfile.Instance);

        public KssDiagnosisVariableSource([NotNull] IDataRepository<KssDiagnosisVariableSourceProfile> dataRepository, IMonitoringGroup<KssDiagnosisVariableSourceProfile> monitoring, IVariableReader<KssDiagnosisVariableSourceProfile> reader, IVariableWriter<KssDiagnosisVariableSourceProfile> writer)
            : base(KssDiagnosisVariableSourceProfile.Instance, monitoring, reader, writer)
        {
            // The cast and the null check share one outcome: a null argument and a repository of
            // any other implementation both end in ArgumentNullException.
            this.dataRepository = dataRepository as KssDiagnosisDataRepository ?? throw new ArgumentNullException(nameof(dataRepository));
        }

        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);

            if (address.IsRoot)
            {
                return this.rootFolder;
            }

            try
            {
                // Paired with the ReleaseReference in finally, so each early null return still
                // releases the reference taken here.
                dataRepository.AddReference();

                string variableName = address.Fragment;

                var variableInfoHasEngineeringUnits = false;

                // A fragment such as "Temp.EngineeringUnits" becomes the variable name "Temp" with
                // the flag set. The plain and the suffixed fragment therefore resolve to the same
                // data point and differ only in the flag passed to CreateBinding.
                if (address.Fragment.EndsWith(".EngineeringUnits"))
                {
                    variableInfoHasEngineeringUnits = true;
                    variableName = address.Fragment.Substring(0, address.Fragment.Length - ".EngineeringUnits".Length);
                }

                var variableInfoAddress = address.NormalizedLocalPath;
                // The source is chosen by the last browse-path segment alone, so the rest of the
                // path has to be validated separately below.
                var sourceName = address.GetBrowsePath().LastOrDefault() ?? "";

                if (!dataRepository.DataSourceDescriptions.TryGetValue(sourceName, out var source))
                {
                    return null;
                }
                
                DataAddress folderAddressCheck = CreateFolderAddress(source, out var folderName);
                // Rejects any address whose last segment names a known source but whose full path
                // differs, ignoring case, from the path built by walking that source's parent
                // groups.
                if (!folderAddressCheck.NormalizedLocalPath.Equals(variableInfoAddress, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }

                // An address with no fragment denotes the source folder itself.
                if (string.IsNullOrEmpty(variableName))
                {
                    return new KssDiagnosisFolderDataInfo(folderAddressCheck, source, folderName);
                }

                // Data points are keyed by the same source name as the descriptions, so a source
                // without a data point list has no variables.
                if (!dataRepository.DataPointDescriptions.TryGetValue(sourceName, out var dataPoints))
                {
                    return null;
                }

                // The first data point whose name matches, ignoring case, wins; later duplicates
                // cannot be reached through Get.
                var dataPoint = dataPoints.FirstOrDefault(dp =>
                {
                    return (dp.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase));
                });

                if (dataPoint != null)
                {
                    var dataPointInfo = new KssDiagnosisVariableDataInfo(address, dataPoint, Reader);
                    return dataPointInfo.CreateBinding(variableInfoHasEngineeringUnits);
                }

                return null;
            }
            finally
            {
                dataRepository.ReleaseReference();
            }
        }

        /// <summary>
        /// This is a lazy iterator. AddReference runs only when enumeration starts, and the finally
        /// runs when enumeration finishes or the enumerator is disposed, so the reference is held
        /// for the whole walk.
        /// </summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int depth)
        {
            try
            {
                dataRepository.AddReference();

                // Get takes and releases its own nested reference. A start address that is itself
                // a variable yields only that variable.
                IDataInfo dataInfo = Get(startAddress);

                if (dataInfo is IVariableInfo)
                {
                    yield return dataInfo;
                    yield break;
                }

                // One duplicate filter serves both kinds of folder. Intermediate folders are
                // stored as paths relative to the start address, and source folders as full paths
                // without the leading slash.
                var dataAddresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                foreach (var source in dataRepository.DataSourceDescriptions.OrderBy(pair => pair.Key))
                {
                    DataAddress folderAddressRaw = CreateFolderAddress(source.Value, out string folderName);

                    // Sources outside the start address are skipped, so one query walks only the
                    // subtree below it.
                    if (!folderAddressRaw.IsSubFolder(startAddress))
                    {
                        continue;
                    }

                    /*
                    In the xml: 
                    <source name="root">
                        <source name="AAA">
                            <variable name="BBB"/>     //BBB
                        </source name="AAA">
                        <variable name="EEE" />     //EEE
                    </root>
                    <source name="root#001">
                        <source name="CCC">
                            <source name="DDD">
                        </source name="CCC">
                    </source root#001>

                    relativeBrowsePath of root         = new string[0]
                                                       folderAddressRaw = "/root"
                                                       relativeDepth = 0
                    relativeBrowsePath of root/AAA     = new string[0]
                                                       folderAddressRaw = "/root/AAA"
                                                       relativeDepth = 0
                    relativeBrowsePath of root/AAA/BBB = new string[] { "variableInfo" }
                                                       folderAddressRaw = "/root/AAA/variableInfo"
                                                       relativeDepth = 1
                    relativeBrowsePath of root/EEE     = new string[] { "variableInfo" }
                                                       folderAddressRaw = "/root/variableInfo"
                                                       relativeDepth = 1

                    relativeBrowsePath of root#001        = new string[] { "CCC" }
                                                          folderAddressRaw = "/root/CCC"
                                                          relativeDepth = 1
                    relativeBrowsePath of root#001/CCC    = new string[] { "DDD" }
                                                          folderAddressRaw = "/root/CCC/DDD"
                                                          relativeDepth = 1
                    */
                    var relativeBrowsePath = folderAddressRaw.RelativeBrowsePath(startAddress);
                    var relativeDepth = relativeBrowsePath.Length;

                    // The source lies deeper than the requested depth, so only its ancestor at
                    // that depth is emitted, as a plain folder. For example, depth 1 with relative
                    // path ["CCC", "DDD"] emits the folder start/CCC once, however many sources
                    // sit beneath CCC.
                    if (depth < relativeDepth)
                    {
                        var variableFolder = string.Join("/", relativeBrowsePath.Take(depth));
                        
                        if (!dataAddresses.Contains(variableFolder))
                        {
                            dataAddresses.Add(variableFolder);
                            var folderAddress = Profile.CreateAddress(startAddress.NormalizedLocalPath + "/" + variableFolder);
                            yield return new VariableFolderInfo(folderAddress, SourceProfile, null, true);
                        }
                        continue;  
                    }

                    // The source folder itself is emitted when depth equals its relative depth or
                    // exceeds it by two or more. When depth is exactly one more, only its
                    // variables follow.
                    if ((depth == relativeDepth || depth > relativeDepth + 1))
                    {
                        //In the xml: 
                        //<source name="CCC">
                        //    <source name="DDD">

                        //relativeBrowsePath of root#001/CCC  = new string[] { "DDD" }
                        //                                      folderAddressRaw = "/root/CCC/DDD"
                        //                                      relativeDepth = 1

                        var addressRaw0 = folderAddressRaw.NormalizedLocalPath.TrimStart('/');

                        // If this folder path was already emitted, the whole source is skipped,
                        // including its variables.
                        if (dataAddresses.Contains(addressRaw0))
                        {
                            continue;
                        }

                        dataAddresses.Add(addressRaw0);
                        yield return new KssDiagnosisFolderDataInfo(folderAddressRaw, source.Value, folderName);
                    }

                    if (dataRepository.DataPointDescriptions.TryGetValue(source.Key, out IList<PRIDERIA.Contracts.Monitoring.DataPointDescription> dataPointDescriptions))
                    {
                        // Variables sit one level below their folder, so they appear only once
                        // depth reaches relativeDepth + 1.
                        if (depth < relativeDepth + 1)
                        {
                            continue;
                        }

                        foreach (PRIDERIA.Contracts.Monitoring.DataPointDescription descriptionChild in dataPointDescriptions)
                        {
                            // Each variable address is the source folder's absolute path with the
                            // data point name as fragment, which is the form Get parses.
                            var address = Profile.CreateAddress(folderAddressRaw.Uri.AbsolutePath, descriptionChild.Name, "");

                            var minUpdateRate = source.Value.MinUpdateRate;
                            // Raises the sampling interval to at least 500 ms: a MinUpdateRate of
                            // 200 gives 500 ms, and 1000 gives 1000 ms. The value is written onto
                            // the description object taken from the repository list.
                            descriptionChild.MinimumSamplingInterval = TimeSpan.FromMilliseconds(Math.Max(minUpdateRate, 500));
                               
                            yield return new KssDiagnosisVariableDataInfo(address, descriptionChild, Reader);
                        }
                    }
                }
            }
            finally
            {
                dataRepository.ReleaseReference();
            }
        }

        /// <summary>
        /// Builds a source's absolute folder path by following its Group references upward. It also
        /// returns, separately, the folder name that the folder info is created with.
        /// </summary>
        private DataAddress CreateFolderAddress(PRIDERIA.Contracts.Monitoring.DataSourceDescription source, out string folderName)
        {
            Stack<PRIDERIA.Contracts.Monitoring.DataSourceDescription> stack = new Stack<PRIDERIA.Contracts.Monitoring.DataSourceDescription>();

            stack.Push(source);

            // Each Group value is looked up as a key of the source dictionary. The walk stops at
            // the first source whose group is not a key, and that source becomes the top segment.
            while (dataRepository.DataSourceDescriptions.TryGetValue(stack.Peek().Group, out var parentSource))
            {
                stack.Push(parentSource);
            }
            
            var sb = new StringBuilder();
            // Popping reverses the stack, so the segments run from the topmost ancestor down to
            // the source.
            while (stack.Count > 0)
            {
                PRIDERIA.Contracts.Monitoring.DataSourceDescription parentSource = stack.Pop();
                // Each name is URI-escaped and any slash becomes an underscore, so one name never
                // splits into two path segments.
                sb.Append("/" + Uri.EscapeUriString(parentSource.Name).Replace("/", "_"));
            }
                    
            // If the name contains '#', the suffix from the last '#' is kept: "NextGenSupply#002"
            // becomes "Supply#002", "NextGenAxis#001" becomes "Axis#001", and any other prefix is
            // replaced by DisplayName. Without '#', a stored UniqueName is reused. Otherwise a
            // name is chosen and stored on the source: Name when DisplayName is empty, DisplayName
            // when Group is empty, and in all other cases Name if DisplayName is "Device" or
            // repeated within the group, else DisplayName. Because the choice is stored, later
            // calls return it unchanged.
            int i = source.Name.LastIndexOf('#');
            folderName = i > -1 ? source.Name.Substring(0, i) switch
            {
                "NextGenSupply" => "Supply" + source.Name.Substring(i),
                "NextGenAxis" => "Axis" + source.Name.Substring(i),
                _ => source.DisplayName + source.Name.Substring(i)
            } 
            : !string.IsNullOrEmpty(source.UniqueName) 
                ? source.UniqueName 
                : string.IsNullOrEmpty(source.DisplayName) 
                    ? source.UniqueName = source.Name  
                    : string.IsNullOrEmpty(source.Group) 
                        ? source.UniqueName = source.DisplayName  
                        : source.UniqueName = dataRepository.DataSourceDescriptions.Values
                            .Where(description => description.Group.Equals(source.Group, StringComparison.OrdinalIgnoreCase))
                            .Count(description => description.DisplayName == source.DisplayName) > 1 || source.DisplayName == "Device" 
                                ? source.Name 
                                : source.DisplayName;
   
            // The returned address is built from the chain of Names, not from folderName.
            return Profile.CreateAddress(sb.ToString());
        }
    }
}
