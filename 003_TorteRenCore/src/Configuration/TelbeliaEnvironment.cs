using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;
using JetBrains.Annotations;
using TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig;
using TorteRen.Core.Trace;
using Microsoft.Extensions.Configuration;
using Microsoft.Win32;
using ModuleInfo = TorteRen.Core.Trace.TraceModule.ModuleInfo;
using IFileSystem = System.IO.Abstractions.IFileSystem;
using IFileInfo = System.IO.Abstractions.IFileInfo;
using IDirectoryInfo = System.IO.Abstractions.IDirectoryInfo;


namespace TorteRen.Core.Configuration
{
    public class TelbeliaEnvironment : IEnvironment
    {
        [NotNull] private readonly IConfigurationRoot config;

        private const string MultiSubmitXmlNavigationPath = "string(/KRC/MultiSubmit/@Enable)";

        /// <summary>
        /// Accepts either "$(Variable)" or "%Constant%" as an optional leading macro, then an
        /// optional separator and a remaining path with no '%' or parentheses. For example,
        /// "$(UserDataDirectory)\Data" gives Variable "UserDataDirectory" and Path "Data", and
        /// "%ApplicationDirectory%\Resources" gives Constant "ApplicationDirectory" and Path
        /// "Resources". A plain path with no macro matches only the Path group.
        /// </summary>
        private static readonly Regex MacroRegex = new Regex(@"^((\$\((?<Variable>\S+)\))|(%(?<Constant>\S+)%))?[\\/]?(?<Path>[^%()]+)?$", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);

        private readonly object robotDataLock = new object();
        private readonly object versionInfoLock = new object();

        private string krcReleaseVersion;
        private string krcSoftwareVersion;

        private IDictionary<RobotDataElement, string> robotData = new Dictionary<RobotDataElement, string>();

        private KrcPlatformType platformType;

        private System.Net.IPAddress sharedMemoryVxWorksIp;

        private System.Net.IPAddress sharedMemoryWindowsIp;

        private IDictionary<VersionInfoElement, string> versionInfo;

        /// <summary>
        /// Both dependencies are required, and all path and settings lookups go through them.
        /// </summary>
        public TelbeliaEnvironment([NotNull] IFileSystem fileSystem, [NotNull] IConfigurationRoot config)
        {
            this.config = config ?? throw new ArgumentNullException(nameof(config));
            FileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <summary>
        /// Selects a KssConfig subdirectory on the order:
        /// 1) UserConfigurationDirectory/Cabinet/<paramref name="directoryName"/>
        /// 2) UserConfigurationDirectory/Common/<paramref name="directoryName"/>
        /// 3) SystemConfigurationDirectory/Cabinet/<paramref name="directoryName"/>
        /// 4) SystemConfigurationDirectory/Common/<paramref name="directoryName"/>
        /// </summary>
        /// <param name="directoryName">The subdirectory below the Kss config folders.</param>
        /// <returns></returns>
        [CanBeNull]
        public IDirectoryInfo SelectKssConfigSubDirectory([NotNull] string directoryName)
        {
            // The candidates are built with DoNotVerify, so nothing is created, and the first one
            // that exists on disk wins. This lets user settings override system settings, and
            // Cabinet override Common. Returns null when none exist.
            return new[]
                {
                    GetDirectoryInfo(PathMapping.KnownFolder.UserConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Cabinet", directoryName),
                    GetDirectoryInfo(PathMapping.KnownFolder.UserConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Common", directoryName),
                    GetDirectoryInfo(PathMapping.KnownFolder.SystemConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Cabinet", directoryName),
                    GetDirectoryInfo(PathMapping.KnownFolder.SystemConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Common", directoryName)
                }.FirstOrDefault(directoryInfo => directoryInfo?.Exists ?? false);
        }

        /// <summary>
        /// Selects a KssConfig file on the order:
        /// 1) UserConfigurationDirectory/Cabinet/<paramref name="fileName"/>
        /// 2) UserConfigurationDirectory/Common/<paramref name="fileName"/>
        /// 3) SystemConfigurationDirectory/Cabinet/<paramref name="fileName"/>
        /// 4) SystemConfigurationDirectory/Common/<paramref name="fileName"/>
        /// </summary>
        /// <param name="fileName">The file belonging to a kss configuration.</param>
        /// <returns></returns>
        [CanBeNull]
        public IFileInfo SelectKssConfigFile([NotNull] string fileName)
        {
            // Same precedence as SelectKssConfigSubDirectory, but the test is for the file itself,
            // so a folder holding the file can be chosen over a higher-ranked folder that lacks
            // it.
            return new[]
                {
                    GetFolderPath(PathMapping.KnownFolder.UserConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Cabinet"),
                    GetFolderPath(PathMapping.KnownFolder.UserConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Common"),
                    GetFolderPath(PathMapping.KnownFolder.SystemConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Cabinet"),
                    GetFolderPath(PathMapping.KnownFolder.SystemConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, @"Common")
                }
                .Select(dir => FileSystem.Path.Combine(dir, fileName))
                .Select(filePath => FileSystem.FileInfo.FromFileName(filePath))
                .FirstOrDefault(fileInfo => fileInfo.Exists);
        }

        /// <summary>
        /// The result is cached only once it differs from Unknown, so an Unknown result is
        /// recomputed on every access. The value is a bitwise OR of the type derived from version
        /// info and board addresses with the type derived from the EnvPath in ConfigXML.xml, so
        /// KrcPlatformType is combined as flags.
        /// </summary>
        public KrcPlatformType PlatformType
        {
            get
            {
                if (platformType != KrcPlatformType.Unknown)
                {
                    return platformType;
                }

                var configFilePath = GetFileInfo(PathMapping.KnownFolder.SystemConfigurationDirectory, @"Common\ConfigXML.xml");
                platformType = GetApplicationType() | ParseKrcConfigFile(configFilePath);
                return platformType;
            }
        }

        public string RobotSerialNumber => GetRobotData(RobotDataElement.SerialNumber);

        /// <summary>
        /// Uses the computer SID on Windows and the machine name elsewhere.
        /// </summary>
        public string SystemId
        {
            get
            {
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return Environment.MachineName;
                }

                return Win32SidHelper.GetComputerSID();
            }
        }

        /// <summary>
        /// Expands each entry through ResolveVariablesInPath. Entries that cannot be resolved come
        /// back as null elements in the array.
        /// </summary>
        public string[] GetKxrDirectories()
        {
            return new[]
                {
                    @"%ApplicationDirectory%\Resources",
                    @"$(UserDataDirectory)\Data",
                    @"$(SystemRootDirectory)\Data",
                    "$(TechPackageDirectory)"
                }.Select(ResolveVariablesInPath)
                .ToArray();
        }

        /// <summary>
        /// Returns an empty string for elements that are not present. ProductName is special: its
        /// stored value is ignored apart from the customer check, and one of two fixed labels is
        /// returned instead.
        /// </summary>
        public string GetVersionInfo(VersionInfoElement element)
        {
            ReadVersionInfos();
            string rc;
            lock (versionInfoLock)
            {
                rc = versionInfo != null && versionInfo.ContainsKey(element) ? versionInfo[element] : string.Empty;
            }
            if (element == VersionInfoElement.ProductName)
            {
                return IsCustomerVw(rc) ? "VSS (Teltara System Software)" : "KSS (LANDALIA System Software)";
            }
            return rc;
        }

        /// <summary>
        /// Loads lazily. An empty result leads to a fresh read on every call, and a missing element
        /// returns an empty string.
        /// </summary>
        public string GetRobotData(RobotDataElement robotDataElement)
        {
            if (robotData.Count == 0)
            {
                ReadRobotData();
            }
            if (!robotData.ContainsKey(robotDataElement))
            {
                return string.Empty;
            }
            return robotData[robotDataElement];
        }

        /// <summary>
        /// Matches the bus instance by name, ignoring case. An address is returned only for devices
        /// with Type 0 and a non-empty Ip, and null otherwise. The Ip text is returned without
        /// being parsed.
        /// </summary>
        public string GetIpAddressFromBusInstance(string busInstance)
        {
            var busInstanceConfig = GetBusInstances().FirstOrDefault(device => string.Equals(device.IfConfig.Name, busInstance, StringComparison.OrdinalIgnoreCase));
            if (busInstanceConfig != null && busInstanceConfig.IfConfig.Type == 0 && !string.IsNullOrEmpty(busInstanceConfig.IfConfig.Ip))
            {
                return busInstanceConfig.IfConfig.Ip;
            }
            return null;
        }

        /// <summary>
        /// Builds "&lt;KRCVersion&gt; &lt;Version&gt; B&lt;Build&gt;" and caches it after the first
        /// call. For example, KRCVersion "KR C4", Version "V8.6.3" and Build "12" give "KR C4
        /// V8.6.3 B12". When the first two are empty, only "B12" remains, with no leading space.
        /// </summary>
        public string KrcReleaseVersion
        {
            get
            {
                if (krcReleaseVersion != null)
                {
                    return krcReleaseVersion;
                }

                var krcReleaseVersionBuilder = new StringBuilder();

                // Trim removes the single joining space when either part is empty.
                krcReleaseVersionBuilder.Append(
                    $"{this.GetVersionInfo(VersionInfoElement.KRCVersion)} {this.GetVersionInfo(VersionInfoElement.Version)}"
                        .Trim());
                string kssVersionString = this.GetVersionInfo(VersionInfoElement.Build);
                if (!string.IsNullOrEmpty(kssVersionString))
                {
                    if (krcReleaseVersionBuilder.Length > 0)
                    {
                        krcReleaseVersionBuilder.Append(' ');
                    }

                    krcReleaseVersionBuilder.AppendFormat("B{0}", kssVersionString);
                }

                krcReleaseVersion = krcReleaseVersionBuilder.ToString();
                return krcReleaseVersion;
            }
        }

        /// <summary>
        /// Extracts the bare number from the Version entry. It drops a leading "V" and everything
        /// from the first space on. For example, "V8.6.3 B12" has its first space at index 6, so
        /// endIndex is 5 and startIndex is 1, giving Substring(1, 5) = "8.6.3". An empty Version
        /// gives endIndex -1 and an empty result, which is then cached like any other value.
        /// </summary>
        public string KssVersion
        {
            get
            {
                if (krcSoftwareVersion != null)
                {
                    return krcSoftwareVersion;
                }

                var versionString = this.GetVersionInfo(VersionInfoElement.Version);
                var startIndex = 0;
                // IndexOf returns -1 when there is no space. That makes endIndex -2, so the whole
                // string is kept by the branch below.
                var endIndex = versionString.IndexOf(" ", StringComparison.OrdinalIgnoreCase) - 1;
                if (endIndex < 0)
                {
                    endIndex = versionString.Length - 1;
                }

                if (versionString.StartsWith("V", StringComparison.Ordinal))
                {
                    startIndex = 1;
                }

                krcSoftwareVersion = versionString.Substring(startIndex, endIndex - startIndex + 1);
                return krcSoftwareVersion;
            }
        }

        public string CompanyName => "Landalia Deutschland GmbH";
        public string HotlineUrl => "https://www.support.example/en-de/services/technical-hotline-consulting";

        /// <summary>
        /// Missing or unreadable settings count as disabled.
        /// </summary>
        public bool IsMultiSubmitOptionSet
        {
            get
            {
                var cfgFilePath = GetFileInfo(PathMapping.KnownFolder.SystemConfigurationDirectory, @"Common\KRC.xml");
                if (cfgFilePath?.Exists ?? false)
                {
                    if (TryReadBooleanFromXmlConfig(cfgFilePath, MultiSubmitXmlNavigationPath, out bool isMultiSubmitOptionSet))
                    {
                        return isMultiSubmitOptionSet;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Lazily loaded from knet.config. It stays null when the entry is absent or invalid.
        /// </summary>
        public IPAddress SharedMemoryVxWorksIp
        {
            get
            {
                if (sharedMemoryVxWorksIp == null)
                {
                    ReadIpAddressFromKnet();
                }

                return sharedMemoryVxWorksIp;
            }
        }

        public IPAddress SharedMemoryWindowsIp
        {
            get
            {
                if (sharedMemoryWindowsIp == null)
                {
                    ReadIpAddressFromKnet();
                }

                return sharedMemoryWindowsIp;
            }
        }

        /// <summary>
        /// Uses the first bus device whose Unit is 5. It returns null when there is no such device
        /// or its Ip does not parse. The KLI config file is read again on every access.
        /// </summary>
        public IPAddress KliInterfaceIp
        {
            get
            {
                const int klIUnit = 5;
                var kliConfigDevice = GetBusInstances().FirstOrDefault(device => device.IfConfig.Unit == klIUnit);

                if (kliConfigDevice != null)
                {
                    if (!IPAddress.TryParse(kliConfigDevice.IfConfig.Ip, out var ipAddress))
                    {
                        return null;
                    }
                    return ipAddress;
                }

                return null;
            }
        }

        /// <summary>
        /// Reads an XPath string expression and accepts only "true" or "false", trimmed and
        /// ignoring case. It returns false with val false when the file is missing, the value is
        /// empty or other text, or an IOException occurs. Other exceptions, such as malformed XML,
        /// propagate to the caller.
        /// </summary>
        public bool TryReadBooleanFromXmlConfig(IFileInfo krcXmlConfigFilePath, string xmlNavigationPath,
            out bool val)
        {
            val = false;
            try
            {
                if (!(krcXmlConfigFilePath?.Exists ?? false))
                {
                    return false;
                }

                using (var stream = krcXmlConfigFilePath.OpenRead())
                {
                    var xPathDocument = new XPathDocument(stream);
                    // An XPath string() of a missing attribute evaluates to an empty string, so an
                    // absent setting ends in the "return false" below.
                    if (xPathDocument.CreateNavigator().Evaluate(xmlNavigationPath) is string booleanString)
                    {
                        if (!string.IsNullOrEmpty(booleanString))
                        {
                            switch (booleanString.Trim().ToUpper(CultureInfo.InvariantCulture))
                            {
                                case "TRUE": val = true; return true;
                                case "FALSE": return true;
                                default: return false;
                            }
                        }
                    }
                }
            }
            catch (IOException)
            {
                //More or less silent exception handling since a missing file is not an exceptional condition.
            }

            return false;
        }

        private IFileSystem FileSystem { get; }

        /// <summary>
        /// Checks the User and Data folders under the root with the default option, which returns
        /// an empty path for folders that do not exist.
        /// </summary>
        public bool IsKrcDirectoryTreeValid()
        {
            return (GetDirectoryInfo(PathMapping.KnownFolder.SystemRootDirectory, @"User")?.Exists ?? false)
                   && (GetDirectoryInfo(PathMapping.KnownFolder.SystemRootDirectory, @"Data")?.Exists ?? false);
        }

        /// <summary>
        /// True only for major version 8 with minor version 6 or higher. For example, "V8.6.3"
        /// parses to 8.6.3 and gives true, while "V9.0" and "V8.5" give false. Text that
        /// Version.Parse rejects, such as "8.6.3 B12" with its space, gives false.
        /// </summary>
        public bool IsMultiVarEnabled()
        {
            var versionString = this.GetVersionInfo(VersionInfoElement.Version).TrimStart('V');
            if (string.IsNullOrEmpty(versionString))
            {
                return false;
            }

            try
            {
                var version = System.Version.Parse(versionString);
                return version.Major == 8 && version.Minor >= 6;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null for a missing file, so that callers can tell it apart from a file without
        /// the section.
        /// </summary>
        private static IDictionary<string, string> ReadIniSection(IFileInfo fileInfo, string section)
        {
            if (!fileInfo.Exists)
            {
                return null;
            }
            return IniReader.Parse(fileInfo, section);
        }

        /// <summary>
        /// Decides the platform from version info in this order: a KRCVersion of "Sunrise.OS", then
        /// the product name, then the operating system. For KSS and VSS products, both
        /// shared-memory board addresses must be present in knet.config for KssWin; otherwise the
        /// result is KssLx.
        /// </summary>
        private KrcPlatformType GetApplicationType()
        {
            var versionString = GetVersionInfo(VersionInfoElement.KRCVersion);
            if (!string.IsNullOrEmpty(versionString) &&
                versionString.Equals("Sunrise.OS", StringComparison.OrdinalIgnoreCase))
            {
                return KrcPlatformType.SunRise;
            }

            // Reading these properties triggers the knet.config read when the addresses are not
            // yet known.
            bool vxBoardExists =
                SharedMemoryVxWorksIp != null;
            bool windowsBoardExists =
                SharedMemoryWindowsIp != null;

            // ProductName is never read raw here. GetVersionInfo replaces it with a fixed "KSS
            // ..." or "VSS ..." label, so one of these two branches is always taken, and the OS
            // branch below is reached only if those labels change.
            if (GetVersionInfo(VersionInfoElement.ProductName).Contains("KSS"))
            {
                if (vxBoardExists && windowsBoardExists)
                {
                    return KrcPlatformType.KssWin;
                }
                return KrcPlatformType.KssLx;
            }
            else if (GetVersionInfo(VersionInfoElement.ProductName).Contains("VSS"))
            {
                if (vxBoardExists && windowsBoardExists)
                {
                    return KrcPlatformType.KssWin;
                }
                return KrcPlatformType.KssLx;
            }
            else
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    return KrcPlatformType.RoX;
                }
                return KrcPlatformType.Unknown;
            }

        }

        /// <summary>
        /// Gives an empty sequence when the KLI config is missing, when bus config is absent or
        /// inactive, or when there is no physical device, so callers can enumerate without null
        /// checks.
        /// </summary>
        private IEnumerable<VirtualNetworkDevice> GetBusInstances()
        {
            var kagaConfig = ReadKliConfig();
            if (kagaConfig?.BusConfig?.IsActive != true)
            {
                return new List<VirtualNetworkDevice>();
            }
            if (kagaConfig.BusConfig.PhysicalNetworkDevice == null)
            {
                return new List<VirtualNetworkDevice>();
            }
            return kagaConfig.BusConfig.PhysicalNetworkDevice.VirtualNetworkDevices;
        }

        /// <summary>
        /// Resolves a named constant. A non-blank value from the "environmentParameter" section
        /// wins. Otherwise a built-in default is used, and names without a default give an empty
        /// string.
        /// </summary>
        private string GetEnvironmentConstant(string value)
        {
            var cfgSection = config.GetSection("environmentParameter");
            string res = null;
            if (cfgSection.Exists())
            {
                // The three root-directory names are aliases. The configured value is taken in the
                // order SystemRootDirectory, KrcInstallationDir, InstallationDir, whichever name
                // was requested.
                if (value == "KrcInstallationDir" || value == "InstallationDir" || value == "SystemRootDirectory")
                {
                    res = cfgSection["SystemRootDirectory"] ?? cfgSection["KrcInstallationDir"] ?? cfgSection["InstallationDir"];
                }
                else
                {
                    res = cfgSection[value];
                }
            }

            if (!string.IsNullOrWhiteSpace(res))
            {
                return res;
            }

            switch (value)
            {
                case "KrcInstallationDir":
                case "InstallationDir":
                case "SystemRootDirectory":
                    {
                        // Uses the InstallationDir from version info before the fixed default, so
                        // a registry- or config-provided installation path takes precedence.
                        var installationDir = GetVersionInfo(VersionInfoElement.InstallationDir);
                        res = string.IsNullOrWhiteSpace(installationDir) ? @"C:\KRC" : installationDir;
                        break;
                    }
                case "ApplicationDirectory":
                    // This is the folder of this assembly, not of the process entry point.
                    res = FileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    break;
                case "LandaliaDirectory": res = @"C:\Landalia"; break;
                case "CommonApplicationData":
                    res = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                    break;
                case "OpcApplicationConfiguration":
                    res = "./OpcUaService.ApplicationSettings.xml";
                    break;
            }

            return res ?? string.Empty;
        }

        /// <summary>
        /// Treats the installation as VSS when the given value is "VSS" (ignoring case), or when
        /// the Customer version entry equals "MELLETOR" (ignoring case).
        /// </summary>
        private bool IsCustomerVw(string version)
        {
            if (!string.IsNullOrEmpty(version) && version.Equals("VSS", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            ReadVersionInfos();
            lock (versionInfoLock)
            {
                return versionInfo != null
                       && versionInfo.ContainsKey(VersionInfoElement.Customer)
                       && versionInfo[VersionInfoElement.Customer].Equals("MELLETOR", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Maps the EnvPath attribute, including its trailing slash, to a platform type. Any other
        /// value, a missing file or a parse error gives Unknown, and parse errors are only logged.
        /// </summary>
        private KrcPlatformType ParseKrcConfigFile(IFileInfo configFilePath)
        {
            if (!(configFilePath?.Exists ?? false))
            {
                return KrcPlatformType.Unknown;
            }

            try
            {
                using (var stream = configFilePath.OpenRead())
                {
                    var xpath = new XPathDocument(stream);
                    if (xpath.CreateNavigator().Evaluate(@"string(/ConfigList/Environment/@EnvPath)") is string envPathString
                        && !string.IsNullOrEmpty(envPathString))
                    {
                        switch (envPathString.Trim().ToUpper(CultureInfo.InvariantCulture))
                        {
                            case "CABINET/": return KrcPlatformType.Cabinet;
                            case "OFFICE/": return KrcPlatformType.Office;
                            case "OFFICELITE/": return KrcPlatformType.Virtual;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<ModuleInfo>.Warning(ex, $"The '{configFilePath}' can not be parsed!");
            }

            return KrcPlatformType.Unknown;
        }

        /// <summary>
        /// Reads the VXWORKS and WINDOWS entries of the HostTable section in knet.config. An entry
        /// is assigned only when its key exists, and unparsable text becomes null. Because the
        /// getters retry while the value is null, a missing file or entry means the file is read
        /// again on every access.
        /// </summary>
        private void ReadIpAddressFromKnet()
        {
            var knetDir = GetDirectoryInfo(PathMapping.KnownFolder.UserConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify, "Common", "VxWin");
            if (knetDir == null)
            {
                return;
            }

            var knetPath = FileSystem.Path.Combine(knetDir.FullName, "knet.config");
            var iniSection = ReadIniSection(FileSystem.FileInfo.FromFileName(knetPath), "HostTable");
            if (iniSection != null)
            {
                if (iniSection.ContainsKey("VXWORKS"))
                {
                    var ipAddress = iniSection["VXWORKS"];
                    sharedMemoryVxWorksIp = IPAddress.TryParse(ipAddress, out IPAddress ip) ? ip : null;
                }

                if (iniSection.ContainsKey("WINDOWS"))
                {
                    var ipAddress = iniSection["WINDOWS"];
                    sharedMemoryWindowsIp = IPAddress.TryParse(ipAddress, out IPAddress ip) ? ip : null;
                }
            }
        }

        /// <summary>
        /// Takes KLIConfig.xml from the highest-priority config folder that contains it. Returns
        /// null when it is not found, while XML errors propagate.
        /// </summary>
        private KagaConfig ReadKliConfig()
        {
            var configFilePath = SelectKssConfigFile("KLIConfig.xml");
            if (!(configFilePath?.Exists ?? false))
            {
                return null;
            }

            using (var reader = configFilePath.OpenText())
            {
                return KagaConfig.Parse(XDocument.Load(reader));
            }
        }

        /// <summary>
        /// Reloads robot data from the "robotData" section, or from the registry on Windows. The
        /// dictionary is replaced, not cleared. On other platforms without the section it stays
        /// empty.
        /// </summary>
        private void ReadRobotData()
        {
            lock (robotDataLock)
            {
                robotData = new Dictionary<RobotDataElement, string>();
                var cfgSection = config.GetSection("robotData");
                if (cfgSection.Exists())
                {
                    foreach (RobotDataElement elem in Enum.GetValues(typeof(RobotDataElement)))
                    {
                        string tmpVal;
                        // A missing key yields null, which differs from string.Empty and is stored
                        // as a null value. Only an explicitly empty setting is left out.
                        if ((tmpVal = cfgSection[elem.ToString()]) != string.Empty)
                        {
                            robotData[elem] = tmpVal;
                        }
                    }
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    try
                    {
                        robotData = Win32.GetRobotDataFromReg();
                    }
                    catch (Exception ex)
                    {
                        LandaliaLoggerTemplate<ModuleInfo>.Warning(ex, "The robot data can not be read!");
                    }
                }
            }
        }

        /// <summary>
        /// Loads version info once, from the "systemInfo" config section when it exists, and
        /// otherwise from the Windows registry. Because the guard tests for a non-empty dictionary,
        /// an empty or failed read is retried on the next call.
        /// </summary>
        private void ReadVersionInfos()
        {
            lock (versionInfoLock)
            {
                if ((versionInfo?.Count ?? 0) > 0)
                {
                    return;
                }

                var cfgSection = config.GetSection("systemInfo");
                if (cfgSection.Exists())
                {
                    versionInfo = new Dictionary<VersionInfoElement, string>();
                    foreach (VersionInfoElement elem in Enum.GetValues(typeof(VersionInfoElement)))
                    {
                        string tmpVal;
                        // A key that is missing from the section comes back as null, not as an
                        // empty string. It is therefore stored, converted to an empty string. An
                        // explicitly empty value is skipped.
                        if ((tmpVal = cfgSection[elem.ToString()]) != string.Empty)
                        {
                            versionInfo[elem] = tmpVal ?? string.Empty;
                        }
                    }
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    try
                    {
                        versionInfo = Win32.GetVersionIniFromReg();
                    }
                    catch (Exception ex)
                    {
                        LandaliaLoggerTemplate<ModuleInfo>.Warning(ex, "The version info can not be read!");
                    }
                }
            }
        }

        /// <summary>
        /// Expands a single leading macro. A "%Constant%" is looked up through
        /// GetEnvironmentConstant. A "$(Variable)" is first looked up in the "applicationPaths"
        /// section, and that value is expanded again recursively, so configured variables may refer
        /// to other variables or constants. Returns null for empty input, for a missing
        /// "applicationPaths" section, or for text the regex rejects. Callers treat null and empty
        /// as "unresolved".
        /// </summary>
        private string ResolveVariablesInPath(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var applicationPaths = this.config.GetSection("applicationPaths");
            // Without an "applicationPaths" section, nothing is resolved, not even "%Constant%"
            // macros. Every GetFolderPath overload based on a known folder then yields an empty
            // string.
            if (!applicationPaths.Exists())
            {
                return null;
            }

            var match = MacroRegex.Match(name);
            if (!match.Success)
            {
                return null;
            }

            var path = string.Empty;
            if (match.Groups["Path"].Success)
            {
                path = match.Groups["Path"].Value;
            }

            if (match.Groups["Constant"].Success)
            {
                return System.IO.Path.Combine(this.GetEnvironmentConstant(match.Groups["Constant"].Value), path);

            }

            // No macro was present, so the text is returned as a relative path, unchanged.
            if (!match.Groups["Variable"].Success)
            {
                return path;
            }

            var variableVal = applicationPaths[match.Groups["Variable"].Value];
            // A variable missing from "applicationPaths" falls back to the environment constants
            // of the same name. This lets "$(SystemRootDirectory)" work without an explicit entry.
            var rootpath = variableVal == null
                ? this.GetEnvironmentConstant(match.Groups["Variable"].Value)
                : this.ResolveVariablesInPath(variableVal);

            if (rootpath != null)
            {
                return System.IO.Path.Combine(rootpath, path);
            }

            return null;
        }

        /// <summary>
        /// Similar to <see cref="M:System.Environment.GetFolderPath(System.Environment.SpecialFolder)"/>
        /// but returns the directory as specified in the krc core config file
        /// instead of the windows original ones.
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <returns>see <see cref="M:System.Environment.GetFolderPath(System.Environment.SpecialFolder)"/></returns>
        public string GetFolderPath(PathMapping.KnownFolder folder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.None);
        }

        /// <summary>
        /// Similar to <see cref="M:System.Environment.GetFolderPath(System.Environment.SpecialFolder)"/>
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <returns>see <see cref="M:System.Environment.GetFolderPath(System.Environment.SpecialFolder)"/></returns>
        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.None);
        }

        /// <summary>
        /// Similar to <see cref="M:System.Environment.GetFolderPath(System.Environment.SpecialFolder)"/>
        /// but also supports using symbols.
        /// 
        /// Valid symbols are:
        /// 1) UserConfigurationDirectory
        /// 2) SystemConfigurationDirectory
        /// 3) UserRootDirectory
        /// 4) SystemRootDirectory
        /// 5) UserDataDirectory
        /// 6) SystemDataDirectory
        /// 7) TechPackageDirectory
        /// </summary>
        /// <param name="folder">The string value referencing a directory.</param>
        /// <returns>see <see cref="M:System.Environment.GetFolderPath(System.Environment.SpecialFolder)"/></returns>
        public string GetFolderPath(string folder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.None);
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(PathMapping.KnownFolder)"/>
        /// but additionally appends the the <paramref name="subFolder"/> to the return value.
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <param name="subFolder">additonal names</param>
        /// <returns>see <see cref="GetFolderPath(PathMapping.KnownFolder)"/></returns>
        public string GetFolderPath(PathMapping.KnownFolder folder, params string[] subFolder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.None, subFolder);
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(Environment.SpecialFolder)"/>
        /// but additionally appends the the <paramref name="subFolder"/> to the return value.
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <param name="subFolder">additonal names</param>
        /// <returns>see <see cref="GetFolderPath(Environment.SpecialFolder)"/></returns>
        public string GetFolderPath(Environment.SpecialFolder folder, params string[] subFolder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.None, subFolder);
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(string)"/>
        /// but additionally appends the the <paramref name="subFolder"/> to the return value.
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <param name="subFolder">additonal names</param>
        /// <returns>see <see cref="GetFolderPath(string)"/></returns>
        public string GetFolderPath(string folder, params string[] subFolder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.None, subFolder);
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(PathMapping.KnownFolder)"/>
        /// but uses the <paramref name="option"/> parameter to either make sure
        /// the returned path does represent an existing file or system folder
        /// or to create the folders, if they don't exist.
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <returns>see <see cref="GetFolderPath(PathMapping.KnownFolder)"/></returns>
        public string GetFolderPath(PathMapping.KnownFolder folder, Environment.SpecialFolderOption option)
        {
            return GetFolderPath(folder, option, Array.Empty<string>());
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(Environment.SpecialFolder)"/>
        /// but uses the <paramref name="option"/> parameter to either make sure
        /// the returned path does represent an existing file or system folder
        /// or to create the folders, if they don't exist.
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <returns>see <see cref="GetFolderPath(Environment.SpecialFolder)"/></returns>
        public string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option)
        {
            return GetFolderPath(folder, option, Array.Empty<string>());
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(string)"/>
        /// but uses the <paramref name="option"/> parameter to either make sure
        /// the returned path does represent an existing file or system folder
        /// or to create the folders, if they don't exist.
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <returns>see <see cref="GetFolderPath(string)"/></returns>
        public string GetFolderPath(string folder, Environment.SpecialFolderOption option)
        {
            return GetFolderPath(folder, option, Array.Empty<string>());
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(PathMapping.KnownFolder)"/>
        /// but appends the the <paramref name="subFolder"/> to the return value,
        /// and uses the <paramref name="option"/> parameter to either make sure
        /// the returned path does represent an existing file or system folder
        /// or to create the folders, if they don't exist.
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <param name="subFolder">additonal names</param>
        /// <returns>see <see cref="GetFolderPath(PathMapping.KnownFolder)"/></returns>
        public string GetFolderPath(PathMapping.KnownFolder folder, Environment.SpecialFolderOption option, params string[] subFolder)
        {
            // The enum name is used as the variable name, so each KnownFolder needs a matching
            // "applicationPaths" entry or environment constant.
            var expandedPath = ResolveVariablesInPath($"$({folder})");
            return GetFolderPathIntern(expandedPath, option, subFolder);
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(Environment.SpecialFolder)"/>
        /// but appends the the <paramref name="subFolder"/> to the return value,
        /// and uses the <paramref name="option"/> parameter to either make sure
        /// the returned path does represent an existing file or system folder
        /// or to create the folders, if they don't exist.
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <param name="subFolder">additional names</param>
        /// <returns>see <see cref="GetFolderPath(Environment.SpecialFolder)"/></returns>
        public string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option, params string[] subFolder)
        {
            // CommonApplicationData can be redirected through the "environmentParameter" section.
            // Other special folders come from the OS without being checked for existence, and the
            // option is applied afterwards.
            var rootPath = folder == System.Environment.SpecialFolder.CommonApplicationData
                ? GetEnvironmentConstant(nameof(System.Environment.SpecialFolder.CommonApplicationData))
                : Environment.GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify);
            return GetFolderPathIntern(rootPath, option, subFolder);
        }

        /// <summary>
        /// Similar to <see cref="GetFolderPath(string)"/>
        /// but appends the the <paramref name="subFolder"/> to the return value,
        /// and uses the <paramref name="option"/> parameter to either make sure
        /// the returned path does represent an existing file or system folder
        /// or to create the folders, if they don't exist.
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <param name="subFolder">additonal path segments</param>
        /// <returns>see <see cref="GetFolderPath(string)"/></returns>
        public string GetFolderPath([NotNull] string folder, Environment.SpecialFolderOption option, params string[] subFolder)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder));
            }

            var expandedPath = folder.StartsWith("%") || folder.StartsWith("$(")
                ? this.ResolveVariablesInPath(folder)
                : this.ResolveVariablesInPath($"$({folder})");

            return GetFolderPathIntern(string.IsNullOrEmpty(expandedPath)
                    ? folder : expandedPath, option, subFolder);
        }

        /// <summary>
        /// Resolves without checking existence, so the path is returned even when it does not exist
        /// yet.
        /// </summary>
        public string GetPath([NotNull] string folder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify);
        }

        public string GetPath([NotNull] string folder, params string[] subFolder)
        {
            return GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify, subFolder);
        }

        /// <summary>
        /// Creates a <see cref="IFileInfo"/> from the <paramref name="filePath"/>
        /// using <see cref="GetFolderPath(string)"/>.
        /// </summary>
        /// <param name="filePath">string argument as used in <see cref="GetFolderPath(string)"/></param>
        /// <returns><see cref="IFileInfo"/></returns>
        [CanBeNull]
        public IFileInfo GetFileInfo(string filePath)
        {
            // Returns null only when the path cannot be resolved at all. The file itself may not
            // exist.
            var expandedPath = this.GetFolderPath(filePath, Environment.SpecialFolderOption.DoNotVerify);
            return !string.IsNullOrEmpty(expandedPath)
                ? FileSystem.FileInfo.FromFileName(expandedPath)
                : null;
        }

        /// <summary>
        /// Creates a <see cref="IFileInfo"/> from the <paramref name="folder"/>
        /// and <paramref name="relativePath"/> using <see cref="GetFolderPath(PathMapping.KnownFolder, string[])"/>.
        /// </summary>
        /// <param name="folder">argument as used in <see cref="GetFolderPath(PathMapping.KnownFolder, string[])"/></param>
        /// <param name="relativePath">argument as used in <see cref="GetFolderPath(PathMapping.KnownFolder, string[])"/></param>
        /// <returns><see cref="IFileInfo"/></returns>
        [CanBeNull]
        public IFileInfo GetFileInfo(PathMapping.KnownFolder folder, string relativePath)
        {
            var expandedPath = this.GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify, relativePath);
            return !string.IsNullOrEmpty(expandedPath)
                ? FileSystem.FileInfo.FromFileName(expandedPath)
                : null;
        }

        /// <summary>
        /// Creates a <see cref="IFileInfo"/> from the <paramref name="folder"/>
        /// and <paramref name="relativePath"/> using <see cref="GetFolderPath(Environment.SpecialFolder, string[])"/>.
        /// </summary>
        /// <param name="folder">argument as used in <see cref="GetFolderPath(Environment.SpecialFolder, string[])"/></param>
        /// <param name="relativePath">argument as used in <see cref="GetFolderPath(Environment.SpecialFolder, string[])"/></param>
        /// <returns><see cref="IFileInfo"/></returns>
        [CanBeNull]
        public IFileInfo GetFileInfo(Environment.SpecialFolder folder, string relativePath)
        {
            var expandedPath = this.GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify, relativePath);
            return !string.IsNullOrEmpty(expandedPath)
                ? FileSystem.FileInfo.FromFileName(expandedPath)
                : null;
        }

        /// <summary>
        /// Shared tail of all GetFolderPath overloads. An unresolved root gives an empty string
        /// whatever the option. DoNotVerify returns the combined path as is. Create makes the
        /// directory tree and returns its full name. None returns the path only if a directory or a
        /// file with that name exists, and an empty string otherwise.
        /// </summary>
        private string GetFolderPathIntern(string expandedPath, Environment.SpecialFolderOption option,
            string[] subFolder)
        {
            if (string.IsNullOrEmpty(expandedPath))
            {
                return string.Empty;
            }

            // Path.Combine restarts at any rooted segment, so an absolute subFolder entry replaces
            // the root.
            var folderPath = (subFolder.Length == 0)
                ? expandedPath
                : FileSystem.Path.Combine(new[] {expandedPath}.Concat(subFolder).ToArray());

            switch (option)
            {
                case Environment.SpecialFolderOption.DoNotVerify:
                    return folderPath;
                case Environment.SpecialFolderOption.Create:
                    return FileSystem.Directory.CreateDirectory(folderPath).FullName;
                case Environment.SpecialFolderOption.None:
                    return (FileSystem.Directory.Exists(folderPath) || FileSystem.File.Exists(folderPath))
                        ? folderPath
                        : string.Empty;
                default:
                    return folderPath;
            }
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> string value and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder)
        {
            // Uses the default option, so a folder that does not exist gives null rather than an
            // IDirectoryInfo.
            var directoryPath = this.GetFolderPath(folder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder)
        {
            var directoryPath = this.GetFolderPath(folder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> string value and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(string folder)
        {
            var directoryPath = this.GetFolderPath(folder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="subFolder"/> strings
        /// and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <param name="subFolder"></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder, params string[] subFolder)
        {
            // With the default option, null is also returned when the combined subfolder path does
            // not exist.
            var directoryPath = this.GetFolderPath(folder, subFolder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="subFolder"/> strings
        /// and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <param name="subFolder"></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder, params string[] subFolder)
        {
            var directoryPath = this.GetFolderPath(folder, subFolder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="subFolder"/> strings
        /// and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <param name="subFolder"></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(string folder, params string[] subFolder)
        {
            var directoryPath = this.GetFolderPath(folder, subFolder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> string value and <paramref name="option"/>
        /// creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder,
            Environment.SpecialFolderOption option)
        {
            var directoryPath = this.GetFolderPath(folder, option);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="option"/> and creates  
        /// an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder,
            Environment.SpecialFolderOption option)
        {
            var directoryPath = this.GetFolderPath(folder, option);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> string value and <paramref name="option"/>
        /// creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(string folder, Environment.SpecialFolderOption option)
        {
            var directoryPath = this.GetFolderPath(folder, option);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="option"/> and 
        /// <paramref name="subFolder"/> strings and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="PathMapping.KnownFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <param name="subFolder"></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder,
            Environment.SpecialFolderOption option, params string[] subFolder)
        {
            var directoryPath = this.GetFolderPath(folder, option, subFolder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="option"/> and
        /// <paramref name="subFolder"/> strings and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="System.Environment.SpecialFolder"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <param name="subFolder"></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder,
            Environment.SpecialFolderOption option, params string[] subFolder)
        {
            var directoryPath = this.GetFolderPath(folder, option, subFolder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }

        /// <summary>
        /// Evaluates by <paramref name="folder"/> and <paramref name="option"/> and
        /// <paramref name="subFolder"/> strings and creates an <see cref="IDirectoryInfo"/> object
        /// </summary>
        /// <param name="folder">see <see cref="string"/></param>
        /// <param name="option">see <see cref="Environment.SpecialFolderOption"/></param>
        /// <param name="subFolder"></param>
        /// <returns><see cref="IDirectoryInfo"/></returns>
        [CanBeNull]
        public IDirectoryInfo GetDirectoryInfo(string folder, Environment.SpecialFolderOption option,
            params string[] subFolder)
        {
            var directoryPath = this.GetFolderPath(folder, option, subFolder);
            return !string.IsNullOrEmpty(directoryPath)
                ? FileSystem.DirectoryInfo.FromDirectoryName(directoryPath)
                : null;
        }
    }
}
