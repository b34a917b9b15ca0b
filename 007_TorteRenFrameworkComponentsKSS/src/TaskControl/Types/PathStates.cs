namespace TorteRen.Framework.Components.KSS.TaskControl.Types
{
    /// <summary>
    /// Whether the robot has reached the point it approaches ($PRO_IP).
    /// </summary>
    public enum PathStates
    {
        None,
        NotReached,
        Reached
    }
}
