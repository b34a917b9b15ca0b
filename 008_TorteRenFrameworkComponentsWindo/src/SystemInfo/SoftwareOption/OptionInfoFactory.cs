/*
 * Collects descriptions of the controller's software options from two registry locations, adds
 * data from matching setup log files, and appends one entry for the KSS itself. GetComponents is a
 * lazy iterator. On each enumeration it reads the 64-bit LocalMachine registry again and turns
 * every option into a SoftwareInfo whose properties are bindings made by the data-source
 * repository. For each option it looks up the newest successful setup log through FindSetupLogInfo
 * and Matched. GetComponent reuses the same sequence and takes the first name match. The KSS entry
 * is built last by GetKssBinding, which yields null instead of throwing when any step fails.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Version;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using Microsoft.Win32;
using System.IO.Abstractions;
using Path = System.IO.Path;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components.Windows.SystemInfo.SoftwareOption
{
    /// <summary>
    /// Implementation of <see cref="ISystemInfoFactory"/> leverage a number of source of
    /// Software Option data inside of the KRC.
    /// </summary>
    public class OptionInfoFactory : ISystemInfoFactory
    {
        /// <summary>
        /// Value names read from each option's registry subkey. OptionBuildKey also serves as the
        /// regex group name for the build number in Matched.
        /// </summary>
        private const string OptionBuildKey = "Build";
        private const string OptionCreatorKey = "Creator";
        private const string OptionIntegratedInstallationKey = "IntegratedInstallation";
        /// <summary>
        /// Manufacturer used when an installed option has no Creator value.
        /// </summary>
        private const string OptionLandaliaRoboterGmbHStr = "LANDALIA Roboter GmbH";
        private const string OptionNameKey = "Name";
        private const string OptionVersionKey = "Version";
        private readonly IDataSourceRepository dataSourceRepository;

        private readonly IEnvironment environment;

        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Parses the environment's build-date text. After the literal "Date(MMDDYYYY):" prefix it
        /// expects month-day-year, with a one- or two-digit month and day and a four-digit year.
        /// Then comes "Time:" and a colon-separated hour, minute and second of one or two digits
        /// each. IgnorePatternWhitespace makes the literal spaces in the pattern meaningless, so
        /// only the \s+ tokens require whitespace.
        /// </summary>
        private static readonly Regex DateTimeRegex = new Regex(@"\A Date\(MMDDYYYY\): \s+ ((?<Month>\d{1,2})-(?<Day>\d{1,2})-(?<Year>\d{4})) \s+ Time: \s+ ((?<Hour>\d{1,2}):(?<Minute>\d{1,2}):(?<Second>\d{1,2}))",
            RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Setup log names are V, three numeric parts separated by dot or underscore, an optional
        /// separator, a name of word characters, whitespace, hyphens and dots, then Setup.log,
        /// compared case-insensitively. Because \w includes the underscore, the name group keeps a
        /// trailing separator such as "Tool_", which Matched trims.
        /// </summary>
        private static readonly Regex LogNameRegEx = new Regex(
            @"^V(?<Version>(?<Major>\d+)[\._](?<Minor>\d+)[\._](?<Build>\d+))[\._]? (?<Name>((\w(\w|\s|-|\.)*(?!_Setup))))(Setup)\.log$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline);

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionInfoFactory"/> class.
        /// </summary>
        /// <param name="dataSourceRepository">
        /// Repository for data sources.
        /// </param>
        /// <param name="environment">
        /// Environment settings.
        /// </param>
        /// <param name="fileSystem">
        /// FileSystem access.
        /// </param>
        /// <exception cref="ArgumentNullException">At least one of the given parameters is null.</exception>
        public OptionInfoFactory(
            [NotNull] IDataSourceRepository dataSourceRepository,
            [NotNull] IEnvironment environment,
            [NotNull] IFileSystem fileSystem)
        {
            // Each dependency is checked on its own, so the exception names the exact argument
            // that was null.
            this.dataSourceRepository = dataSourceRepository ?? throw new ArgumentNullException(nameof(dataSourceRepository));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <inheritdoc />
        public ComponentInfo GetComponent(string elementName)
        {
            // Enumerates the whole list again on every call. The null check is needed because the
            // final KSS entry can be null. Names are compared ordinally and case-sensitively.
            // Installed options come before extra ones, so with duplicate names the installed
            // entry wins.
            return GetComponents()
                .FirstOrDefault(info => info != null && info.Name.Equals(elementName));
        }

        /// <inheritdoc />
        public IEnumerable<ComponentInfo> GetComponents()
        {
            // Both sources are lazy iterators, so the registry is read only as this foreach
            // advances.
            var installedOptionData = GetInstalledOptionData();
            var extraOptionData = GetExtraOptionData(this.environment.CompanyName);
            foreach (var opt in installedOptionData.Concat(extraOptionData))
            {
                var o = new SoftwareInfo(opt.Name)
                {
                    Model = this.dataSourceRepository.CreateBinding((LocalizedText)opt.Name, "Model"),
                    SoftwareRevision = this.dataSourceRepository.CreateBinding(
                        opt.Version.ToString(),
                        "SoftwareRevision"),
                    Manufacturer = this.dataSourceRepository.CreateBinding(
                        new LocalizedText(opt.Manufacturer),
                        "Manufacturer"),
                    Description = this.dataSourceRepository.CreateBinding(opt.Description, "Description")
                };
                // InstalledIntegrated is bound only when true. Otherwise the property keeps
                // whatever SoftwareInfo holds by default.
                if (opt.InstalledIntegrated)
                {
                    o.InstalledIntegrated = this.dataSourceRepository.CreateBinding(
                        true,
                        "InstalledIntegrated");
                }

                // Optional values go into the Parameter dictionary only when present, so consumers
                // cannot assume these keys exist.
                if (opt.DisplayName != null)
                {
                    o.Parameter.Add(
                        "DisplayName",
                        this.dataSourceRepository.CreateBinding(opt.DisplayName, "DisplayName"));
                }

                if (opt.SchemaVersion != null)
                {
                    o.Parameter.Add(
                        "SchemaVersion",
                        this.dataSourceRepository.CreateBinding(opt.SchemaVersion, "SchemaVersion"));
                }

                // Scans the install folder once per option, so the cost grows with the number of
                // options times the number of log files.
                var info = this.FindSetupLogInfo(opt);
                if (info != null)
                {
                    // MinValue means no release date was parsed, so the binding is left out.
                    // InstallationType is added whenever a log was found.
                    if (info.ReleaseDate != DateTime.MinValue)
                    {
                        o.ReleaseDate = this.dataSourceRepository.CreateBinding(info.ReleaseDate, "ReleaseDate");
                    }

                    o.Parameter.Add(
                        "InstallationType",
                        this.dataSourceRepository.CreateBinding(info.InstallationType.ToString(), "InstallationType"));
                }

                yield return o;
            }

            // Always the last element, and null when GetKssBinding failed.
            yield return this.GetKssBinding();
        }

        /// <summary>
        /// Reads the 64-bit uninstall list and keeps only subkeys whose LandaliaOption value is
        /// "TRUE" in any case. Subkeys lacking a version or name are skipped.
        /// </summary>
        private static IEnumerable<OptionData> GetExtraOptionData(string landaliaCompanyName)
        {
            // The 64-bit view is requested explicitly, so the same keys are read whether the
            // process runs as 32- or 64-bit.
            using (var parentKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"))
            {
                if (parentKey != null &&
                    parentKey.SubKeyCount > 0)
                {
                    foreach (var currentSubKeyName in parentKey.GetSubKeyNames())
                    {
                        using (var currentSubKey = parentKey.OpenSubKey(currentSubKeyName))
                        {
                            // A missing LandaliaOption value gives the empty default and a
                            // non-string value gives null through as. Neither equals "TRUE", so
                            // both subkeys are skipped.
                            if (currentSubKey != null &&
                                string.Equals(
                                    currentSubKey.GetValue("LandaliaOption", string.Empty) as string,
                                    "TRUE",
                                    StringComparison.OrdinalIgnoreCase))
                            {
                                var version = currentSubKey.GetValue(OptionVersionKey, string.Empty) as string;
                                var build = currentSubKey.GetValue(OptionBuildKey, string.Empty) as string;
                                var name = (string)currentSubKey.GetValue(OptionNameKey, string.Empty);
                                if (!string.IsNullOrEmpty(version) &&
                                    !string.IsNullOrEmpty(name))
                                {
                                    // Unlike installed options, the manufacturer comes from the
                                    // caller's company name, and InstalledIntegrated stays at its
                                    // default.
                                    yield return new OptionData(name, version, build)
                                    {
                                        Manufacturer = landaliaCompanyName
                                    };
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Yields every subkey under the Options key in the 64-bit view that has both a non-empty
        /// Name and a non-empty Version. Build may be empty or null.
        /// </summary>
        private static IEnumerable<OptionData> GetInstalledOptionData()
        {
            using (var parentKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                .OpenSubKey(@"SOFTWARE\LANDALIA Roboter GmbH\Options\"))
            {
                if (parentKey != null &&
                    parentKey.SubKeyCount > 0)
                {
                    foreach (var currentSubKeyName in parentKey.GetSubKeyNames())
                    {
                        using (var currentSubKey = parentKey.OpenSubKey(currentSubKeyName))
                        {
                            if (currentSubKey != null)
                            {
                                var name = (string)currentSubKey.GetValue(OptionNameKey, string.Empty);
                                if (!string.IsNullOrEmpty(name))
                                {
                                    var version =
                                        currentSubKey.GetValue(OptionVersionKey, string.Empty) as string;
                                    if (!string.IsNullOrEmpty(version))
                                    {
                                        var creator =
                                            currentSubKey.GetValue(OptionCreatorKey, string.Empty) as string;
                                        if (string.IsNullOrEmpty(creator))
                                        {
                                            creator = OptionLandaliaRoboterGmbHStr;
                                        }

                                        var integratedInstalled =
                                            currentSubKey.GetValue(OptionIntegratedInstallationKey, string.Empty)
                                                as string;
                                        // Only the string "1" counts as integrated. A missing
                                        // value gives the empty default and a non-string value
                                        // gives null, and both end as false.
                                        var isIntegratedInstalled = integratedInstalled?.Equals("1") ?? false;

                                        var build =
                                            currentSubKey.GetValue(OptionBuildKey, string.Empty) as string;
                                        yield return new OptionData(name, version, build)
                                        {
                                            InstalledIntegrated = isIntegratedInstalled,
                                            Manufacturer = creator
                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches a setup log file name against an option by version and name. For example
        /// "V8_6_12_MyOptionSetup.log" matches an option named "My Option" at version 8.6.12, and
        /// "V8_6_12_ToolSetup.log" also matches an option named "LANDALIA Tool" through the
        /// prefixed retry.
        /// </summary>
        private static bool Matched(string name, OptionData opt)
        {
            var match = LogNameRegEx.Match(name);
            if (!match.Success)
            {
                return false;
            }

            // Version parts are compared as decimal strings, so a log part with a leading zero
            // such as "08" does not match major version 8.
            if (match.Groups["Major"].Value != opt.Version.Major.ToString())
            {
                return false;
            }

            if (match.Groups["Minor"].Value != opt.Version.Minor.ToString())
            {
                return false;
            }

            if (match.Groups[OptionBuildKey].Value != opt.Version.Build.ToString())
            {
                return false;
            }

            // Brings the option name into the log's form by removing spaces and turning dots into
            // underscores, so "My Tool 2.1" becomes "MyTool2_1".
            var optName = opt.Name.Replace(" ", "").Replace('.', '_');
            if (match.Groups["Name"].Captures.Count != 1)
            {
                return false;
            }

            // In "V1_2_3_Tool_Setup.log" the name group holds "Tool_", and trimming makes it
            // "Tool" before the comparison.
            var logName = match.Groups["Name"].Value.TrimEnd('_');
            if (logName.Equals(optName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Fallback for logs without the company prefix. The trimmed log name is tried with
            // "LANDALIA_" and with "LANDALIA" in front, against the normalized option name.
            return ("LANDALIA_" + logName).Equals(optName, StringComparison.OrdinalIgnoreCase)
                || ("LANDALIA" + logName).Equals(optName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the parsed log of this option's most recent successful installation, or null
        /// when none qualifies. Only the top level of the EplanInstall folder is searched; the
        /// wildcard just pre-filters and Matched decides. Logs that parse to null or have a
        /// non-zero ReturnValue are dropped. A log naming a different option is rejected unless its
        /// Name is null. OrderBy is stable, so among equal installation dates the last one
        /// enumerated wins.
        /// </summary>
        private SetupLogInfo FindSetupLogInfo(OptionData opt)
        {
            return this.fileSystem.Directory
                .EnumerateFiles(
                    this.environment.GetFolderPath(KnownFolder.EplanInstall),
                    "V*Setup.log")
                .Where(path => Matched(fileSystem.Path.GetFileName(path), opt))
                .Select(logFile => SetupLogInfo.ParseFile(logFile, this.fileSystem))
                .Where(info => info?.ReturnValue == 0)
                .Where(info => info.Name == null || info.Name.Equals(opt.Name))
                .OrderBy(info => info.InstallationDate)
                .LastOrDefault();
        }

        /// <summary>
        /// Builds the KSS entry from environment data. Any exception during construction is logged
        /// and becomes a null result instead of ending the enumeration in GetComponents.
        /// </summary>
        private SoftwareInfo GetKssBinding()
        {
            try
            {
                // SoftwareRevision combines the KSS version with the vendor-specific version
                // through ExtendedParse and discards its out value. Description is fetched, not
                // created, from a KRL variable address; if GetBinding returns null, Description
                // stays null.
                var o = new SoftwareInfo("KSS")
                {
                    Manufacturer = this.dataSourceRepository.CreateBinding(
                        (LocalizedText)this.environment.CompanyName,
                        "Manufacturer"),
                    SoftwareRevision = this.dataSourceRepository.CreateBinding(
                        VersionStringParser.ExtendedParse(
                            environment.KssVersion,
                            environment.GetVersionInfo(VersionInfoElement.VendorSpecificVersion),
                            out _).ToString(),
                        "SoftwareRevision"),
                    Description = this.dataSourceRepository.GetBinding(new DataAddress(new Uri("krlvar:@#$RCV_Info[]")), "Description")
                                      ?.MaskAccessLevel(DataInfo.AccessLevels.CurrentWrite)
                };

                o.Model = this.dataSourceRepository.CreateBinding(
                    (LocalizedText)this.environment.GetVersionInfo(VersionInfoElement.ProductVariant),
                    "Model");
                o.DeviceManual = this.dataSourceRepository.CreateBinding(this.environment.HotlineUrl, "DeviceManual");
                // Bound even when the build date could not be parsed, in which case it carries
                // DateTime.MinValue.
                o.InstallationDate = this.dataSourceRepository.CreateBinding(
                    this.GetKssInstallationDate(),
                    "InstallationDate");
                return o;
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "WError");
                return null;
            }
        }

        private DateTime GetKssInstallationDate()
        {
            var date = this.environment.GetVersionInfo(VersionInfoElement.BuildDate);
            // A build date that does not fit DateTimeRegex yields MinValue.
            var match = DateTimeRegex.Match(date);
            if (!match.Success)
            {
                return DateTime.MinValue;
            }

            // Values that fit the pattern but are out of range, such as month 13, make the
            // constructor throw. The exception reaches the catch in GetKssBinding, so the whole
            // KSS entry becomes null. The result is marked Local without any conversion.
            var dateTime = new DateTime(
                int.Parse(match.Groups["Year"].Value),
                int.Parse(match.Groups["Month"].Value),
                int.Parse(match.Groups["Day"].Value),
                int.Parse(match.Groups["Hour"].Value),
                int.Parse(match.Groups["Minute"].Value),
                int.Parse(match.Groups["Second"].Value),
                DateTimeKind.Local);
            return dateTime;
        }
    }
}
