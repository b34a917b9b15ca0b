/*
 * Builds one Windows operating-system component whose properties are bindings to data sources:
 * registry values, performance counters, process information, WMI queries and the injected
 * environment. GetComponent checks the requested name and the platform, then delegates to
 * GetWindowsOperatingSystemBinding. GetComponents calls that same builder without any checks. The
 * three WMI searchers are static, so every instance shares them. The query helpers are handed to
 * the repository as delegates rather than as values, except the installation date, which is read
 * once while the component is being built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.DataInfo.Object;
using Landalia.UaLandaliaManagement;
using Microsoft.Win32;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.SystemInfo.OperatingSystem
{
    /// <summary>
    /// Implements ISystemInfoFactory for the Windows operating system only; the constructor just
    /// stores its two dependencies, and all data access happens when a component is built.
    /// </summary>
    public class OperatingSystemFactory : ISystemInfoFactory
    {
        /// <summary>
        /// Windows registry key holding the version information of the operating system
        /// </summary>
        private const string CurrentVersion = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// Win32_OperatingSystem reports FreePhysicalMemory and TotalVisibleMemorySize in kilobytes
        /// and InstallDate as a DMTF date string. The bindings below multiply the sizes by 1024 and
        /// convert the date.
        /// </summary>
        private static readonly ManagementObjectSearcher MemorySearcher =
            new ManagementObjectSearcher("SELECT FreePhysicalMemory, TotalVisibleMemorySize, InstallDate FROM Win32_OperatingSystem");

        /// <summary>
        /// DriveType 3 limits the query to local fixed disks, so removable, network and optical
        /// drives never appear in the partition list.
        /// </summary>
        private static readonly ManagementObjectSearcher PartitionSearcher =
            new ManagementObjectSearcher("SELECT Name,FileSystem,FreeSpace,Size,VolumeName,VolumeSerialNumber from Win32_LogicalDisk where DriveType = 3");

        /// <summary>
        /// No filter is applied, so every installed service is returned regardless of its state or
        /// start mode.
        /// </summary>
        private static readonly ManagementObjectSearcher ServiceSearcher =
            new ManagementObjectSearcher("SELECT Description,DisplayName,Name,ProcessId,ServiceType,Started,StartMode,StartName from Win32_Service");

        private readonly IDataSourceRepository dataSourceRepository;
        /// <summary>
        /// Supplies the platform flags checked in GetComponent and the company name used for the
        /// Manufacturer binding.
        /// </summary>
        private readonly IEnvironment environment;

        public OperatingSystemFactory(IDataSourceRepository dataSourceRepository, IEnvironment environment)
        {
            this.dataSourceRepository = dataSourceRepository;
            this.environment = environment;
        }

        /// <summary>
        /// Returns null unless three conditions all hold: the name equals "Windows" under an
        /// ordinal, case-sensitive comparison; the environment's platform flags include KssWin; and
        /// the process is actually running on Windows. For example, "windows" in lower case yields
        /// null rather than an exception.
        /// </summary>
        public ComponentInfo GetComponent([NotNull] string elementName)
        {
            // An empty string is rejected here as well as null, so callers get an
            // ArgumentException instead of a null result.
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(elementName));
            }

            if (!elementName.Equals("Windows")
                || (environment.PlatformType & KrcPlatformType.KssWin) == 0
                || !RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return null;
            }

            return GetWindowsOperatingSystemBinding();
        }

        /// <summary>
        /// Unlike GetComponent, this applies no name or platform check and always returns a
        /// one-element array.
        /// </summary>
        public IEnumerable<ComponentInfo> GetComponents()
        {
            return new[] { GetWindowsOperatingSystemBinding() };
        }

        /// <summary>
        /// Builds one entry per WMI disk row. A missing volume label or file system becomes an
        /// empty string. Convert.ToUInt64 turns a null Size or FreeSpace into 0.
        /// </summary>
        private static PartitionInformation[] GetPartitionData()
        {
            return PartitionSearcher.Get().OfType<ManagementObject>()
                                    .Select(m => new PartitionInformation
                                                 {
                                                     Name = m["Name"].ToString(),
                                                     VolumeLabel = m["VolumeName"]?.ToString() ?? string.Empty,
                                                     FileSystem = m["FileSystem"]?.ToString() ?? string.Empty,
                                                     Size = Convert.ToUInt64(m["Size"], CultureInfo.InvariantCulture),
                                                     FreeSpace = Convert.ToUInt64(m["FreeSpace"], CultureInfo.InvariantCulture)
                                                 })
                                    .ToArray();
        }

        /// <summary>
        /// Registry.GetValue returns null when the CurrentVersion key itself does not exist, even
        /// for the LANDALIA_SUP lookup with its empty-string default. The trailing ?? therefore
        /// still yields an empty string in that case.
        /// </summary>
        private static string GetSecurityUpdate()
        {
            // The LANDALIA_SecurityUpdate value takes precedence; LANDALIA_SUP is only read when
            // the first is absent. A non-string registry value makes the cast throw.
            return (string)(global::Microsoft.Win32.Registry.GetValue(CurrentVersion, "LANDALIA_SecurityUpdate", null)
                            ?? global::Microsoft.Win32.Registry.GetValue(CurrentVersion, "LANDALIA_SUP", string.Empty))
                   ?? string.Empty;
        }

        /// <summary>
        /// ProcessId and Started are unboxed directly to uint and bool. Started true maps to
        /// "Running" and anything else to "Stopped". A missing StartName or Description is shown as
        /// "n/a".
        /// </summary>
        private static ServiceResource[] GetServiceInfo()
        {
            return ServiceSearcher.Get().Cast<ManagementObject>()
                                  .Select(mo => new ServiceResource
                                                {
                                                    Name = mo["Name"].ToString(),
                                                    PID = (uint)mo["ProcessId"],
                                                    DisplayName = mo["DisplayName"].ToString(),
                                                    StartType = mo["StartMode"].ToString(),
                                                    Status = (bool)mo["Started"] ? "Running" : "Stopped",
                                                    User = mo["StartName"]?.ToString() ?? "n/a",
                                                    Description = mo["Description"]?.ToString() ?? "n/a"
                                                })
                                  .ToArray();
        }

        /// <summary>
        /// Takes only the first Win32_OperatingSystem row. FirstOrDefault gives null when the query
        /// returns no rows. Each call reruns the query, so the delegate-based memory bindings see
        /// fresh values.
        /// </summary>
        private static OSData GetSystemMemory()
        {
            return MemorySearcher.Get().OfType<ManagementObject>()
                                 .Select(m => new OSData
                                              {
                                                  FreePhysicalMemory = Convert.ToUInt64(m["FreePhysicalMemory"], CultureInfo.InvariantCulture),
                                                  TotalVisibleMemorySize = Convert.ToUInt64(m["TotalVisibleMemorySize"], CultureInfo.InvariantCulture),
                                                  InstallationDate = ManagementDateTimeConverter.ToDateTime((string)m["InstallDate"])
                                              })
                                 .FirstOrDefault();
        }

        /// <summary>
        /// Property values come from two kinds of binding. GetBinding binds to addresses from the
        /// registry, performance-counter and process-info singletons, optionally with a converter
        /// for the raw value. CreateBinding wraps either a fixed value or a delegate, and the
        /// delegate form takes a fallback value.
        /// </summary>
        private OperatingSystemInfo GetWindowsOperatingSystemBinding()
        {
            // Short alias only, to keep the long initializer below readable.
            IDataSourceRepository dsr = dataSourceRepository;
            var registry = WinRegistrySourceProfile.Instance;
            var perfMon = WinPerfMonVariableSourceProfile.Instance;
            var processInfo = WinProcessInfoSourceProfile.Instance;

            // ComponentName and Model both bind to the same ProductName registry value.
            // Description is captured from System.Environment.OSVersion at build time.
            // InstallationDate calls GetSystemMemory immediately, so it runs a WMI query during
            // construction. Memory and TotalPhysicalMemory convert kilobytes to bytes; for
            // example, 8388608 KB times 1024 gives 8589934592 bytes. The Parameter entries add
            // KSSProcesses, watching a fixed list of process names, and TotalPhysicalMemory to the
            // component's extra parameters.
            var content = new OperatingSystemInfo("Windows")
                          {
                              ComponentName = dsr.GetBinding(registry.CreateAddress(CurrentVersion, "ProductName"),
                                  v => new LocalizedText((string)v.Value), "ComponentName"),
                              Description = dsr.CreateBinding(System.Environment.OSVersion.VersionString, "Description").AsProperty(),
                              Processes = dsr.GetBinding(processInfo.CreateAddress("/Process(*)", "Processes")),
                              SecurityUpdate = dsr.CreateBinding<string>(GetSecurityUpdate, "SecurityUpdate", string.Empty),
                              PartitionInformation = dsr.CreateBinding<PartitionInformation[]>(GetPartitionData, "PartitionInformation",
                                  Array.Empty<PartitionInformation>()),
                              SystemProcesses = dsr.GetBinding(perfMon.CreateAddress("/System", "Processes"),
                                  v => Convert.ToInt32(v.Value), "SystemProcesses"),
                              IdleTime = dsr.GetBinding(perfMon.CreateAddress("/Processor(_Total)", "% Idle Time"),
                                  variant => variant.ToDouble(), "IdleTime"),
                              InstallationDate = dsr.CreateBinding(GetSystemMemory().InstallationDate, "InstallationDate"),
                              AvailableMemory = dsr.GetBinding(perfMon.CreateAddress("/Memory", "Available Bytes"),
                                  val => Convert.ToUInt64(val.Value), "AvailableMemory"),
                              Services = dsr.CreateBinding<ServiceResource[]>(GetServiceInfo, "Services", Array.Empty<ServiceResource>()),
                              TotalCpuUsage = dsr.GetBinding(perfMon.CreateAddress("/Processor(_Total)", "% Processor Time"),
                                  variant => variant.ToDouble(), "TotalCpuUsage"),
                              TotalMemoryUse = dsr.GetBinding(perfMon.CreateAddress("/Process(_Total)", "Working Set"),
                                  v => Convert.ToUInt64(v.Value), "TotalMemoryUse"),
                              Manufacturer = dsr.CreateBinding<LocalizedText>(() => new LocalizedText(environment.CompanyName),
                                  "Manufacturer", string.Empty),
                              Memory = dsr.CreateBinding<ulong>(() => GetSystemMemory().FreePhysicalMemory * 1024UL, "Memory", 0UL)
                                          .SetDescription("Number of bytes of physical memory currently unused and available"),
                              Model = dsr.GetBinding(registry.CreateAddress(CurrentVersion, "ProductName"),
                                  v => new LocalizedText((string)v.Value), "Model"),
                              SoftwareRevision = dsr.GetBinding(registry.CreateAddress(CurrentVersion, "LANDALIA_Build"), "SoftwareRevision"),

                              // additional parameter
                              Parameter =
                              {
                                  ["KSSProcesses"] =
                                      dsr.GetBinding(processInfo.CreateAddress(
                                          "/Process(Cross3,LandaliaPMService,LANDALIA.FirmwareUpdateService,OpcUaService,OpcUaPublisherService,SmartHMI,SmartPadService,WorkVisualServiceHost)",
                                          "KSSProcesses")),
                                  ["TotalPhysicalMemory"] =
                                      dsr.CreateBinding<ulong>(() => GetSystemMemory().TotalVisibleMemorySize * 1024UL, "TotalPhysicalMemory", 0UL)
                                         .SetDescription("The total amount of physical memory (in bytes) available to the OperatingSystem. This value does not necessarily indicate the true amount of physical memory, but what is reported to the OperatingSystem as available to it.")
                              }
                          };
            // The finished component is returned without being cached, so each call builds new
            // bindings.
            return content;
        }

        /// <summary>
        /// Holds one Win32_OperatingSystem row: the two memory sizes stay in kilobytes as WMI
        /// reports them, and the install date is already converted to DateTime.
        /// </summary>
        private class OSData
        {
            public ulong FreePhysicalMemory { get; set; }

            public DateTime InstallationDate { get; set; }

            public ulong TotalVisibleMemorySize { get; set; }
        }
    }
}
