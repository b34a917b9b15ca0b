namespace TorteRen.Framework.Components.Windows
{
    /// <summary>
    /// The operating system the sources of this assembly serve: Windows, or Linux where the build stands in for the
    /// Windows host APIs with the simulated host of stubs/ (WINDOWS_HOST_STANDIN).
    /// </summary>
    internal static class WindowsHost
    {
#if WINDOWS_HOST_STANDIN
        public const SourceProfile.OsDependency OperatingSystem = SourceProfile.OsDependency.Linux;
#else
        public const SourceProfile.OsDependency OperatingSystem = SourceProfile.OsDependency.Windows;
#endif
    }
}
