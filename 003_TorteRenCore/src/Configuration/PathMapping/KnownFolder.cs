// ReSharper disable InconsistentNaming

namespace TorteRen.Core.Configuration.PathMapping
{
    /// <summary>
    /// Folders resolved by IEnvironment. Each name is also the "applicationPaths" key that
    /// holds the folder, so renaming a member changes the configuration key.
    /// </summary>
    public enum KnownFolder
    {
        SystemRootDirectory,
        SystemConfigurationDirectory,
        UserConfigurationDirectory,
        SystemLogRootDirectory,
        Asps,
        CommonDocuments,
        ConfigCommon,
        Components,
        Configuration,
        DataLandaliaAppsConfigured,
        DC_COMMON,
        DC_LOG,
        DevConfig,
        DiagnosticLogVendorFiles,
        EplanInstall,
        KrcMirrorPath,
        KRL_VAR_MIRROR,
        LandaliaCommonApplicationData,
        LogSystem,
        LogUser,
        Mada,
        MirrorPath,
        PROD_TRACE,
        ProgramData,
        ProgramFiles,
        ProgramFilesCommonOpcUa,
        RedundantServerConfigFolder,
        SafetyController,
        ServiceData,
        SmartKSS,
        SYSTEM,
        SystemKrcConfigurationAccessConfigurationFolder,
        Temp,
        UNZIPPED_DOMAIN_FILES,
        UserConfiguration,
        UserConfigurationAccessConfigurationFolder,
        UserProfile,
        UserProfileRoamingApplicationDataDeliveryPackagesApkg
    }
}
