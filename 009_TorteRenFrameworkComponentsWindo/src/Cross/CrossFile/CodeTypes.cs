/*
 * Kinds of code content, with Unknown as the zero default value.
 */
namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public enum CodeTypes
    {
        Unknown = 0,
        Source = 1,
        Data = 2,
        RawSource = 3,
        RawData = 4,
        Text = 5
    }
}
