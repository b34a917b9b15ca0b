/*
 * Supplies default folder paths as configuration key/value pairs: each key is the section prefix
 * plus a folder name, and each value is a path template. Templates use two placeholder forms:
 * %Name% for a value from outside this table, such as SystemRootDirectory, and $(Name) for another
 * entry of this same section, so entries build on each other. The table holds only templates;
 * nothing here expands the placeholders into real paths. It is a single static property, built
 * once and returned as a plain sequence of pairs.
 */
using System.Collections.Generic;

namespace TorteRen.Core.Configuration.PathMapping
{
    /// <summary>
    /// The default folder layout, loaded as the lowest-priority configuration source. Every
    /// folder lies below the constant SystemRootDirectory (set it in "environmentParameter"),
    /// because only a constant keeps an absolute Linux root; sub-paths use '/' so that they work
    /// on Linux and Windows alike.
    /// </summary>
    public static class PathMapping
    {
        /// <summary>
        /// The trailing colon is the section separator of .NET configuration keys, so
        /// "applicationPaths:Temp" is the key Temp inside the applicationPaths section. Most keys
        /// append a KnownFolder name via nameof. Three append plain names with no KnownFolder
        /// member: UserDataDirectory, TechPackageDirectory and ProConOsDirectory.
        /// </summary>
        private const string Section = "applicationPaths:";

        /// <summary>
        /// Every $(Name) here names an entry whose own value starts with %SystemRootDirectory% and
        /// holds no further $(...), so one substitution plus the root gives a full path. For
        /// example, Components gives $(KrcMirrorPath)/R1, then
        /// %SystemRootDirectory%/Roboter/KRC/R1. Several folders share a target: ConfigCommon,
        /// Configuration, DC_COMMON, Mada, SafetyController and UserConfiguration all equal
        /// $(UserConfigurationDirectory), and Asps and DC_LOG both give
        /// $(SystemLogRootDirectory)/DC. The indexer initializer replaces a repeated key instead of
        /// throwing.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> Default { get; } = new Dictionary<string, string>
        {
            [Section + nameof(KnownFolder.SystemConfigurationDirectory)] = "%SystemRootDirectory%/Roboter/Config/System",
            [Section + nameof(KnownFolder.UserConfigurationDirectory)] = "%SystemRootDirectory%/Roboter/Config/User",
            [Section + nameof(KnownFolder.SystemLogRootDirectory)] = "%SystemRootDirectory%/Roboter/Log",
            [Section + "UserDataDirectory"] = "%SystemRootDirectory%/Roboter",
            [Section + "TechPackageDirectory"] = "%SystemRootDirectory%/Roboter/TechPackages",
            [Section + "ProConOsDirectory"] = "%SystemRootDirectory%/ProConOS",
            [Section + nameof(KnownFolder.Asps)] = "$(SystemLogRootDirectory)/DC",
            [Section + nameof(KnownFolder.CommonDocuments)] = "%SystemRootDirectory%/Documents",
            [Section + nameof(KnownFolder.ConfigCommon)] = "$(UserConfigurationDirectory)",
            [Section + nameof(KnownFolder.Components)] = "$(KrcMirrorPath)/R1",
            [Section + nameof(KnownFolder.Configuration)] = "$(UserConfigurationDirectory)",
            [Section + nameof(KnownFolder.DataLandaliaAppsConfigured)] = "%SystemRootDirectory%/Data/LandaliaApps",
            [Section + nameof(KnownFolder.DC_COMMON)] = "$(UserConfigurationDirectory)",
            [Section + nameof(KnownFolder.DC_LOG)] = "$(SystemLogRootDirectory)/DC",
            [Section + nameof(KnownFolder.DevConfig)] = "%SystemRootDirectory%/DevConfig",
            [Section + nameof(KnownFolder.DiagnosticLogVendorFiles)] = "$(SystemLogRootDirectory)/Diagnosis",
            [Section + nameof(KnownFolder.EplanInstall)] = "$(ProgramFiles)/Eplan",
            [Section + nameof(KnownFolder.KrcMirrorPath)] = "%SystemRootDirectory%/Roboter/KRC",
            [Section + nameof(KnownFolder.KRL_VAR_MIRROR)] = "%SystemRootDirectory%/Roboter/KrlVarMirror",
            [Section + nameof(KnownFolder.LandaliaCommonApplicationData)] = "$(ProgramData)/Landalia",
            [Section + nameof(KnownFolder.LogSystem)] = "$(SystemLogRootDirectory)/System",
            [Section + nameof(KnownFolder.LogUser)] = "$(SystemLogRootDirectory)/User",
            [Section + nameof(KnownFolder.Mada)] = "$(UserConfigurationDirectory)",
            [Section + nameof(KnownFolder.MirrorPath)] = "$(KrcMirrorPath)",
            [Section + nameof(KnownFolder.PROD_TRACE)] = "$(SystemLogRootDirectory)/Trace",
            [Section + nameof(KnownFolder.ProgramData)] = "%SystemRootDirectory%/ProgramData",
            [Section + nameof(KnownFolder.ProgramFiles)] = "%SystemRootDirectory%/ProgramFiles",
            [Section + nameof(KnownFolder.ProgramFilesCommonOpcUa)] = "$(ProgramFiles)/OpcUa",
            [Section + nameof(KnownFolder.RedundantServerConfigFolder)] = "$(UserConfigurationDirectory)/Redundant",
            [Section + nameof(KnownFolder.SafetyController)] = "$(UserConfigurationDirectory)",
            [Section + nameof(KnownFolder.ServiceData)] = "%SystemRootDirectory%/ServiceData",
            [Section + nameof(KnownFolder.SmartKSS)] = "$(ProgramFiles)/SmartKSS",
            [Section + nameof(KnownFolder.SYSTEM)] = "%SystemRootDirectory%/System",
            [Section + nameof(KnownFolder.SystemKrcConfigurationAccessConfigurationFolder)] = "$(SystemConfigurationDirectory)/AccessConfig",
            [Section + nameof(KnownFolder.Temp)] = "%SystemRootDirectory%/Temp",
            // 024 SynchronizeOperateSrc writes the $OPERATE*.SRC copies here when started without arguments.
            [Section + nameof(KnownFolder.UNZIPPED_DOMAIN_FILES)] = "%CommonApplicationData%/LANDALIA/OperateSrcCache",
            [Section + nameof(KnownFolder.UserConfiguration)] = "$(UserConfigurationDirectory)",
            [Section + nameof(KnownFolder.UserConfigurationAccessConfigurationFolder)] = "$(UserConfigurationDirectory)/AccessConfig",
            [Section + nameof(KnownFolder.UserProfile)] = "%SystemRootDirectory%/UserProfile",
            [Section + nameof(KnownFolder.UserProfileRoamingApplicationDataDeliveryPackagesApkg)] = "$(UserProfile)/AppData/Roaming/DeliveryPackages/apkg"
        };
    }
}
