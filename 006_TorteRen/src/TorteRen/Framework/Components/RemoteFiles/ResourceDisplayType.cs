/*
 * Lists the display kinds of a remote resource, each with an explicit integer value from 0 to 11.
 */
namespace TorteRen.Framework.Components.RemoteFiles
{
    public enum ResourceDisplayType
    {
        Generic = 0,
        Domain = 1,
        Server = 2,
        Share = 3,
        File = 4,
        Group = 5,
        Network = 6,
        Root = 7,
        Shareadmin = 8,
        Directory = 9,
        Tree = 10,
        Ndscontainer = 11
    }
}
