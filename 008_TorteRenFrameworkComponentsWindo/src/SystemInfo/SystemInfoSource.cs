/*
 * Exposes system information as a fixed, read-only tree: a root with /Hardware and /Software
 * folders, whose leaf folders /Hardware/Disk, /Hardware/MainBoard, /Software/Option and
 * /Software/OperatingSystem are each backed by an ISystemInfoFactory. Get maps an address to a
 * folder entry, or, when the address carries a fragment, to one component taken from the matching
 * factory. Query builds on Get and walks the folder entries through Iterate. Leaf folders list
 * their components by creating a fresh factory per call, which reads the data source repository
 * target and the injected clock, environment and file system. The structure never changes, so
 * watching it yields nothing.
 */
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Framework.Components.Windows.SystemInfo.Disk;
using TorteRen.Framework.Components.Windows.SystemInfo.MainBoard;
using TorteRen.Framework.Components.Windows.SystemInfo.OperatingSystem;
using TorteRen.Framework.Components.Windows.SystemInfo.SoftwareOption;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Object;
using TorteRen.Framework.SourceProfiles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Linq;

namespace TorteRen.Framework.Components.Windows.SystemInfo
{
    /// <summary>
    /// Tree source bound to the single shared SystemInfoSourceProfile instance; every entry it
    /// creates uses that same profile.
    /// </summary>
    [UsedImplicitly]
    public class SystemInfoSource
      : ObjectSource<SystemInfoSourceProfile>
    {
        /// <summary>
        /// Each dependency is checked here and throws ArgumentNullException when null, so the
        /// factories built later can rely on them.
        /// </summary>
        public SystemInfoSource(
          [NotNull] IFileSystem fileSystem,
          [NotNull] Core.Configuration.IEnvironment environment,
          [NotNull] IClock clock)
          : base(SystemInfoSourceProfile.Instance)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }

        /// <summary>
        /// Returns the entry for an address after the profile has verified it, or null when the
        /// path is not part of the fixed tree.
        /// </summary>
        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);
            var localPath = address.LocalPath;
            // Only plain paths and fragments are addressable; any query string is rejected rather
            // than ignored.
            if (address.HasQuery)
            {
                throw new ArgumentException("Queries are not supported for Get: " + address.Query + "!");
            }

            // With a fragment, e.g. /Hardware/Disk#X, the fragment names one component of the leaf
            // folder's factory. If no factory applies, either because the path is not a leaf or
            // the repository is gone, the address is treated like one without a fragment.
            if (address.HasFragment)
            {
                var systemInfoFactory = GetSystemInfoFactory(address);
                if (systemInfoFactory != null)
                {
                    var fragment = address.Fragment;
                    return new ObjectDataInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance, systemInfoFactory.GetComponent(fragment));
                }
            }

            // Folder paths are compared case-insensitively, so /hardware and /HARDWARE resolve to
            // the same folder.
            if (SoftwarePath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance);
            }

            if (HardwarePath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance);
            }

            if (FullMainBoardPath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance);
            }

            if (FullDiskPath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance);
            }

            if (FullOperatingSystemPath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance);
            }

            if (FullOptionPath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance);
            }

            // The root "/" is the last folder checked; any other path yields null.
            return localPath.ToLowerInvariant() == "/" ? new ObjectFolderInfo<SystemInfoSourceProfile>(address, SystemInfoSourceProfile.Instance) : (IDataInfo)null;
        }

        /// <summary>
        /// A leaf component yields just itself, a folder yields all its descendants without the
        /// folder itself, and an unknown address yields an empty sequence.
        /// </summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            Profile.VerifyAddress(startAddress);
            var dataInfo = Get(startAddress);
            return dataInfo is not ObjectDataInfo<SystemInfoSourceProfile> currentNode
                ? dataInfo is ObjectFolderInfo<SystemInfoSourceProfile> currentNode2
                  ? Iterate(currentNode2)
                  : Array.Empty<DataInfo.DataInfo>()
                : Enumerable.Repeat(currentNode, 1);
        }

        /// <summary>
        /// Both arguments are validated, but no change is ever reported because the tree is fixed.
        /// </summary>
        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes, string filter, bool includeSubdirectories)
        {
            if (startAddress == null)
            {
                throw new ArgumentNullException(nameof(startAddress));
            }

            // Enum.IsDefined accepts only values declared in the enum, so a combination of flags
            // without its own member would be rejected here.
            if (!Enum.IsDefined(typeof(DataSourceChangeTypes), changeTypes))
            {
                throw new InvalidEnumArgumentException(
                    nameof(changeTypes),
                    (int)changeTypes,
                    typeof(DataSourceChangeTypes));
            }

            // Never emits and never completes; subscribers simply wait.
            return Observable.Never<DataSourceChange>();
        }

        /// <summary>
        /// Yields the folder first and then its subtree, giving a pre-order listing when used with
        /// SelectMany.
        /// </summary>
        private IEnumerable<DataInfo.DataInfo> DataInfos(ObjectFolderInfo<SystemInfoSourceProfile> objectFolder)
        {
            yield return objectFolder;
            foreach (var dataInfo in Iterate(objectFolder))
            {
                yield return dataInfo;
            }
        }

        /// <summary>
        /// Turns every component of the factory into an entry addressed as path#componentName.
        /// </summary>
        private IEnumerable<ObjectDataInfo<SystemInfoSourceProfile>> GetObjectDataInfos(ISystemInfoFactory systemInfoFactory, string path)
        {
            try
            {
                return systemInfoFactory.GetComponents().Select(componentBinding => new
                {
                    componentBinding,
                    dataAddress = Profile.CreateAddress(path, componentBinding.Name)
                }).Select(a => new ObjectDataInfo<SystemInfoSourceProfile>(a.dataAddress, SystemInfoSourceProfile.Instance, a.componentBinding));
            }
            catch (Exception exception)
            {
                // Exceptions raised when requesting the components are logged and replaced by an
                // empty sequence, so one failing factory does not stop a walk over the whole tree.
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exception, $"Cannot iterate over the components of {systemInfoFactory} with path {path}!");
                return Array.Empty<ObjectDataInfo<SystemInfoSourceProfile>>();
            }
        }

        /// <summary>
        /// Chooses the factory by the normalized path of the address and builds a new one on every
        /// call, each given only the dependencies it needs. Returns null for non-leaf paths.
        /// </summary>
        private ISystemInfoFactory GetSystemInfoFactory(DataAddress address)
        {
            var normalizedLocalPath = address.NormalizedLocalPath;
            // The repository is held through TryGetTarget; if it is no longer available, no
            // factory can be built and callers see no components.
            if (!DataSourceRepository.TryGetTarget(out var dataSourceRepository))
            {
                return null;
            }

            if (FullDiskPath.Equals(normalizedLocalPath, StringComparison.OrdinalIgnoreCase))
            {
                return new DiskInfoFactory(dataSourceRepository, clock);
            }

            if (FullMainBoardPath.Equals(normalizedLocalPath, StringComparison.OrdinalIgnoreCase))
            {
                return new MainBoardInfoFactory(dataSourceRepository, environment);
            }

            if (FullOptionPath.Equals(normalizedLocalPath, StringComparison.OrdinalIgnoreCase))
            {
                return new OptionInfoFactory(dataSourceRepository, environment, fileSystem);
            }

            return FullOperatingSystemPath.Equals(normalizedLocalPath, StringComparison.OrdinalIgnoreCase) ? new OperatingSystemFactory(dataSourceRepository, environment) : (ISystemInfoFactory)null;
        }

        /// <summary>
        /// Yields all entries below a folder, recursing through DataInfos. For "/" the order is:
        /// Hardware, Disk, disk components, MainBoard, mainboard components, Software, Option,
        /// option components, OperatingSystem, operating system components.
        /// </summary>
        private IEnumerable<DataInfo.DataInfo> Iterate(IDataInfo currentNode)
        {
            if (currentNode == null)
            {
                yield break;
            }

            var localPath = currentNode.Address.LocalPath;
            // Three URI segments mark a leaf folder. For /Hardware/Disk the segments are "/",
            // "Hardware/" and "Disk", while /Hardware has two and "/" has one.
            if (currentNode.Address.Uri.Segments.Length == 3)
            {
                var systemInfoFactory = GetSystemInfoFactory(currentNode.Address);
                foreach (var dataInfo in GetObjectDataInfos(systemInfoFactory, localPath))
                {
                    yield return dataInfo;
                }
            }
            else if (SoftwarePath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                // Option is listed before OperatingSystem, and each child is followed by its own
                // components.
                var optionObjectFolderInfo = new ObjectFolderInfo<SystemInfoSourceProfile>(Profile.CreateAddress(FullOptionPath), SystemInfoSourceProfile.Instance);
                var operatingSystemObjectFolderInfo = new ObjectFolderInfo<SystemInfoSourceProfile>(Profile.CreateAddress(FullOperatingSystemPath), SystemInfoSourceProfile.Instance);
                foreach (var dataInfo in new[]
                  {
                  optionObjectFolderInfo,
                  operatingSystemObjectFolderInfo
                }.SelectMany(DataInfos))
                {
                    yield return dataInfo;
                }
            }
            else if (HardwarePath.Equals(localPath, StringComparison.OrdinalIgnoreCase))
            {
                var diskObjectFolderInfo = new ObjectFolderInfo<SystemInfoSourceProfile>(Profile.CreateAddress(FullDiskPath), SystemInfoSourceProfile.Instance);
                var mainBoardObjectFolderInfo = new ObjectFolderInfo<SystemInfoSourceProfile>(Profile.CreateAddress(FullMainBoardPath), SystemInfoSourceProfile.Instance);
                foreach (var dataInfo in new[]
                  {
                  diskObjectFolderInfo,
                  mainBoardObjectFolderInfo
                }.SelectMany(DataInfos))
                {
                    yield return dataInfo;
                }
            }
            else if (localPath == "/")
            {
                // Hardware is listed before Software; this order decides the order of a Query from
                // the root.
                var hardwareObjectFolderInfo = new ObjectFolderInfo<SystemInfoSourceProfile>(Profile.CreateAddress(HardwarePath), SystemInfoSourceProfile.Instance);
                var softwareObjectFolderInfo = new ObjectFolderInfo<SystemInfoSourceProfile>(Profile.CreateAddress(SoftwarePath), SystemInfoSourceProfile.Instance);
                foreach (var dataInfo in new[]
                  {
                  hardwareObjectFolderInfo,
                  softwareObjectFolderInfo
                }.SelectMany(DataInfos))
                {
                    yield return dataInfo;
                }
            }
        }

        private const string DiskPath = "/Disk";

        /// <summary>
        /// The const concatenations resolve at compile time, e.g. HardwarePath + DiskPath gives
        /// "/Hardware/Disk", so their declaration order does not matter.
        /// </summary>
        private const string FullDiskPath = HardwarePath + DiskPath;

        private const string FullMainBoardPath = HardwarePath + MainBoardPath;

        private const string FullOperatingSystemPath = SoftwarePath + OperatingSystemPath;

        private const string FullOptionPath = SoftwarePath + OptionPath;

        private const string HardwarePath = "/Hardware";

        private const string MainBoardPath = "/MainBoard";

        private const string OperatingSystemPath = "/OperatingSystem";

        private const string OptionPath = "/Option";

        private const string SoftwarePath = "/Software";

        /// <summary>
        /// Only DiskInfoFactory receives the clock.
        /// </summary>
        [NotNull]
        private readonly IClock clock;

        [NotNull]
        private readonly Core.Configuration.IEnvironment environment;
        /// <summary>
        /// Only OptionInfoFactory receives the file system.
        /// </summary>
        [NotNull]
        private readonly IFileSystem fileSystem;
    }
}
