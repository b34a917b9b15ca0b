namespace TorteRen.Framework.Components.PubSubConfiguration
{
    /// <summary>
    /// Interface that implemented in PubSubConfigurationFile.
    /// </summary>
    public interface IPubSubSaveTimer
    {
        /// <summary>
        /// Starts the save timer.
        /// </summary>
        void StartSaveTimer();

        /// <summary>
        /// Stops the save timer.
        /// </summary>
        void StopSaveTimer();
    }
}
