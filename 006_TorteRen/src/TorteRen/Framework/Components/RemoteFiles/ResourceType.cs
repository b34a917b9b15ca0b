/*
 * Lists resource types; the explicit values jump from 2 to 8.
 */
namespace TorteRen.Framework.Components.RemoteFiles
{
    public enum ResourceType
    {
        Any = 0,
        Disk = 1,
        Print = 2,
        Reserved = 8
    }
}
