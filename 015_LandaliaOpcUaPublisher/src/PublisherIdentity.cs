namespace Landalia.OpcUaPublisher
{
    /// <summary>
    /// Identifier for special user.
    /// </summary>
    public enum PublisherIdentity
    {
        /// <summary>
        /// The three built-in local users.
        /// </summary>
        LocalLandalia,
        LocalObserver,
        LocalPublisher
    }
}
