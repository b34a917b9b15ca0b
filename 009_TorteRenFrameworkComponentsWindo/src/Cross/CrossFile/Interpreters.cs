/*
 * Interpreter selector where None is -1, so the default zero value is Submit.
 */
namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public enum Interpreters
    {
        None = -1,
        Submit = 0,
        Robot = 1
    }
}
