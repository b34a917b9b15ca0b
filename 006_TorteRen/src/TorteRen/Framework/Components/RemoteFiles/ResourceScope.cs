/*
 * Lists resource scopes, with explicit values numbered from one to five.
 */
namespace TorteRen.Framework.Components.RemoteFiles
{
    public enum ResourceScope
    {
        Connected = 1,
        GlobalNetwork = 2,
        Remembered = 3,
        Recent = 4,
        Context = 5
    }
}
