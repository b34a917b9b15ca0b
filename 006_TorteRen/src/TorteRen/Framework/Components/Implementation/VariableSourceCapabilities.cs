namespace TorteRen.Framework.Components.Implementation
{
    /// <summary>
    /// Capabilities of variable source profiles beyond SourceProfile.SourceCapabilities.
    /// </summary>
    public static class VariableSourceCapabilities
    {
        /// <summary>The monitoring group reads all due variables of the profile in one batch.</summary>
        public const SourceProfile.SourceCapabilities PreferParallelRead = (SourceProfile.SourceCapabilities)(1 << 7);
    }
}
