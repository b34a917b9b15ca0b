using System.IO.Abstractions;

namespace TorteRen.Framework.Components.PubSubConfiguration
{
    /// <summary>
    /// Interface of the PubSub configuration.
    /// </summary>
    public interface IPubSubConfiguration
    {
        /// <summary>
        /// Get Framework Node Manager
        /// </summary>
        /// <param name="nodeManager">The framework node manager.</param>
        void Initialize(IFrameworkNodeManager nodeManager);

        /// <summary>
        /// Gets or sets the PubSub queue name prefix.
        /// </summary>
        /// <value>
        /// The PubSub queue name prefix.
        /// </value>
        string QueueNamePrefix { get; set; }

        /// <summary>
        /// Stops the PubSub configuration KRL variable synchronize.
        /// </summary>
        void StopPubSubConfigKrlVarSync();

        /// <summary>
        /// Gets the PubSub configuration structure provider.
        /// </summary>
        /// <param name="configFile">The config file.</param>
        /// <returns>The PubSub configuration structure provider.</returns>
        PubSubConfigurationFile GetPubSubConfigStructureProvider(IFileInfo configFile);

        /// <summary>
        /// Removes the PubSub configuration.
        /// </summary>
        /// <param name="configFileName">Name of the configuration file.</param>
        void RemovePubSubConfiguration(string configFileName);

        /// <summary>
        /// Configurations the name of the file name changed.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        void ConfigFileNameChanged(string oldName, string newName);

        /// <summary>
        /// Adds the PubSub configuration.
        /// </summary>
        /// <param name="configProvider">The configuration provider.</param>
        void AddPubSubConfiguration(PubSubConfigurationFile configProvider);
    }
}
