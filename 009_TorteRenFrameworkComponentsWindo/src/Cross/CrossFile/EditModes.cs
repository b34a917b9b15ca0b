/*
 * Edit modes for opening controller file content; None is -1, not zero.
 */
namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public enum EditModes
    {
        None = -1,
        FullEdit = 0,
        ProCor = 2,
        ReadOnly = 3
    }
}
