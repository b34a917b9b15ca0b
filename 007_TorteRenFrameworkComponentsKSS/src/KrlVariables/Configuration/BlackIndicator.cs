/*
 * Decides whether a KRL variable identifier is black-listed for the running controller by
 * combining a JSON black list with the architecture and version read from the environment. The
 * constructor loads the list and captures the target. IsBlack picks the entry whose key ends the
 * identifier, then the customer rule for the architecture. MatchVersion checks the target version
 * against that rule's range, and any failure along the way yields false.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;
using TorteRen.Core.Version;
using KnownFolder = TorteRen.Core.Configuration.PathMapping.KnownFolder;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Configuration
{
    public class BlackIndicator
    {
        public BlackIndicator(IFileSystem fileSystem, IEnvironment environment)
        {
            // BlackList stays null when the file is missing or invalid, in which case every
            // IsBlack call returns false.
            BlackList = BlackListParser.CreateBlackList(
                fileSystem.FileInfo.FromFileName(
                    fileSystem.Path.Combine(
                        environment.GetFolderPath(KnownFolder.DevConfig),
                        "etc",
                        "BlackList.json")));
            Initialize(environment);
        }

        private BlackListConfiguration BlackList { get; }
        private string Target { get; set; }
        private Version TargetVersion { get; set; }

        public bool IsBlack(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }

            try
            {
                // Keys are matched as case-insensitive suffixes, and the first match in dictionary
                // enumeration wins; with no match the default pair has a null Value.
                var blackData = BlackList
                    ?.BlackData
                    .FirstOrDefault(d => identifier.EndsWith(d.Key, StringComparison.OrdinalIgnoreCase))
                    .Value;

                if (blackData == null || !blackData.Any())
                {
                    return false;
                }

                // An architecture containing "KSS" selects the LANDALIA rule, any other
                // architecture the MELLETOR rule.
                var vwRule = Target.ToUpperInvariant().Contains("KSS")
                    ? blackData.FirstOrDefault(vd => vd.Customer.ToUpperInvariant() == "LANDALIA")
                    : blackData.FirstOrDefault(vd => vd.Customer.ToUpperInvariant() == "MELLETOR");

                return MatchVersion(vwRule);
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"BlackIndicator failed: {ex.Message}");
                return false;
            }
        }

        private void Initialize(IEnvironment applicationEnvironment)
        {
            Target = applicationEnvironment.GetVersionInfo(VersionInfoElement.Arch);
            var versionMajor = applicationEnvironment.GetVersionInfo(VersionInfoElement.Major);
            var versionMinor = applicationEnvironment.GetVersionInfo(VersionInfoElement.Minor);
            TargetVersion = VersionStringParser.ExtendedParse(versionMajor, versionMinor, out _);
        }

        private bool MatchVersion(VersionData listedVersion)
        {
            if (listedVersion == null)
            {
                return false;
            }

            var parsedListedVersion = NuGetVersionParser.Parse(listedVersion.Version);

            // The Version constructor throws on a null or malformed bound, which ends up in the
            // catch in IsBlack.
            var minVersion = new Version(parsedListedVersion.MinimumVersion);
            var maxVersion = new Version(parsedListedVersion.MaximumVersion);

            var minimumVersionCompare = TargetVersion.CompareTo(minVersion);
            // Example: a target of 5.4 against a minimum of 5.4 compares to 0, so it passes if
            // that minimum is included and fails if it is excluded.
            if (!(parsedListedVersion.MinimumIncluded ? minimumVersionCompare >= 0 : minimumVersionCompare > 0))
            {
                return false;
            }

            var maximumVersionCompare = maxVersion.CompareTo(TargetVersion);
            return parsedListedVersion.MaximumIncluded ? maximumVersionCompare >= 0 : maximumVersionCompare > 0;
        }
    }
}
