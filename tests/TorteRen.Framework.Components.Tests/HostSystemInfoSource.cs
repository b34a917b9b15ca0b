/*
 * Serves a fixed object structure to the data-source framework. An address without a fragment is a
 * folder, and one with a fragment is an object whose component CreateComponent builds from
 * bindings that the data-source repository creates. Query always yields the same two objects,
 * whatever the start and depth, and no structure change is ever reported. The bindings are
 * constants, a value read from an XML file through the XML variable source, and a delegate over
 * CpuUsage.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using NormeTra.UaBase;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Object;
using TorteRen.Framework.SourceProfiles;

namespace TorteRen.Framework.Components.Tests
{
    /// Stands in for the host's system info source (008's SystemInfoSource, Windows only): under "/Software" the
    /// controller software "KSS" and the operating system "Linux", bound as the host factories bind them, to a value
    /// of the controller's XML file Version.xml and to values the host computes in memory.
    public sealed class HostSystemInfoSource : ObjectSource<SystemInfoSourceProfile>
    {
        private readonly IEnvironment environment;

        public HostSystemInfoSource(IEnvironment environment)
            : base(SystemInfoSourceProfile.Instance)
        {
            this.environment = environment;
        }

        /// <summary>
        /// The TotalCpuUsage binding's delegate reads this property, so setting it changes what the
        /// next read of that node gives.
        /// </summary>
        public double CpuUsage { get; set; } = 12.5;

        public override IDataInfo Get(DataAddress address)
        {
            if (address.HasFragment)
            {
                return new ObjectDataInfo<SystemInfoSourceProfile>(address, SourceProfile, CreateComponent(address.Fragment));
            }

            return new ObjectFolderInfo<SystemInfoSourceProfile>(address, SourceProfile);
        }

        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            yield return Get(SourceProfile.CreateAddress("/Software", "KSS"));
            yield return Get(SourceProfile.CreateAddress("/Software", "Linux"));
        }

        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress, DataSourceChangeTypes changeTypes, string filter, bool includeSubdirectories)
        {
            return Observable.Never<DataSourceChange>();
        }

        private ComponentInfo CreateComponent(string name)
        {
            DataSourceRepository.TryGetTarget(out IDataSourceRepository repository);
            // Only this name becomes a software object; every other fragment, including the second
            // one that Query yields, becomes an operating system object.
            if (name == "KSS")
            {
                string versionFile = environment.GetFileInfo(KnownFolder.SYSTEM, "Version.xml").FullName;
                // The XPath reads the Build attribute of the root Version element as a string, so
                // Build="8.7.3" gives the value 8.7.3.
                return new SoftwareInfo(name)
                {
                    Manufacturer = repository.CreateBinding(new LocalizedText("Landalia"), "Manufacturer"),
                    SoftwareRevision = repository.GetBinding(XmlVariableSourceProfile.Instance.CreateAddress(versionFile, "SoftwareRevision", "xp=string(/Version/@Build)")),
                    InstallationDate = repository.CreateBinding(new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), "InstallationDate")
                };
            }

            // Memory is 8UL << 30 = 8 × 2^30 = 8589934592 bytes, kept as ulong, and TotalCpuUsage
            // calls back into CpuUsage on each read.
            return new OperatingSystemInfo(name)
            {
                Manufacturer = repository.CreateBinding(new LocalizedText("Linux Foundation"), "Manufacturer"),
                Memory = repository.CreateBinding(8UL << 30, "Memory"),
                TotalCpuUsage = repository.CreateBinding(() => CpuUsage, "TotalCpuUsage", 0.0)
            };
        }
    }
}
