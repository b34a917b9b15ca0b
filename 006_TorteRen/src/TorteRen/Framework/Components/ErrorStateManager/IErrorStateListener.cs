namespace TorteRen.Framework.Components.ErrorStateManager
{
    /// <summary>
    /// Implement on a state listener
    /// </summary>
    public interface IErrorStateListener
    {
        /// <summary>
        /// Creates an information message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="num">The number.</param>
        /// <param name="args">the arguments.</param>
        void AddInfoMsg(string key, int num, params string[] args);

        /// <summary>
        /// Creates an error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="num">The number.</param>
        /// <param name="args">the arguments.</param>
        /// <returns>The handle of the created message.</returns>
        ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args);

        /// <summary>
        /// Resets the message with the associated <paramref name="msgData"/>.
        /// </summary>
        void ReleaseState(ILandaliaMessageHandle msgData);

        /// <summary>
        /// Cancel all potential pending error messages.
        /// </summary>
        void CleanupAllErrors();
    }
}
