using System.Collections.Concurrent;

namespace TorteRen.Framework.Components.UserRightsManagement
{
    /// <summary>
    /// Interface wrapper of UserRightsConfigurationManager in order to achieve loose
    /// coupling wherever it is needed.
    /// </summary>
    public interface IUserRightsConfigurationManager
    {
        /// <summary>
        /// Get AccessConfigs version.
        /// </summary>
        int AccessConfigsVersion { get; }

        /// <summary>
        /// Gets the list of all in memory user rights.
        /// </summary>
        ConcurrentDictionary<string, UserRightsFile> UserRightsList { get; }

        /// <summary>
        /// Shutdown UserRightsExtension.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Start UserRightsExtension.
        /// </summary>
        void Startup();
    }
}
