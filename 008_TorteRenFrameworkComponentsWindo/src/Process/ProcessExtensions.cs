namespace TorteRen.Framework.Components.Windows.Process
{
    /// <summary>
    /// Win32 error codes of the process API.
    /// </summary>
    internal static class ProcessExtensions
    {
        /// <summary>ERROR_ACCESS_DENIED.</summary>
        public const int AccessDenied = 5;
    }
}
