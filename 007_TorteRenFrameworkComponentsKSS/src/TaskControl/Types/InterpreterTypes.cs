namespace TorteRen.Framework.Components.KSS.TaskControl.Types
{
    /// <summary>
    /// The program interpreters of the controller: the robot interpreter, the submit interpreter, the seven extended
    /// submit interpreters and the expression interpreter.
    /// </summary>
    public enum InterpreterTypes
    {
        Robot,
        Submit,
        SubExt1,
        SubExt2,
        SubExt3,
        SubExt4,
        SubExt5,
        SubExt6,
        SubExt7,
        Expression
    }
}
