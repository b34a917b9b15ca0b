namespace TorteRen.Framework.Components.Files
{
    /// <summary>
    /// Namespace URIs of the file model's type and instance declarations.
    /// </summary>
    internal static class LandaliaDataCollectorNamespace
    {
        public const string LandaliaManagementNamespaceUri = "http://landalia.com/UA/Management/";

        public const string UaNamespaceUri = "http://opcfoundation.org/UA/";
    }
}
