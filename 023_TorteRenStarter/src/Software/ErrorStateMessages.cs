namespace TorteRen.Core.Software
{
    /// <summary>
    /// Error-state message keys raised by the starter; the name is the key, the value its number.
    /// </summary>
    internal enum ErrorStateMessages
    {
        DevCon_7 = 7
    }
}
