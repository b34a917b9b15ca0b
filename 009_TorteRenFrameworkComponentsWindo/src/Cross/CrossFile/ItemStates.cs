namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// Type for item channel state. 
    /// </summary>
    public enum ItemStates
    {
        /// <summary>
        /// Unknown = 0,
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// ItemState.Free - item channel 
        /// is not seleceted by the interpreter
        /// </summary>
        Free = 1,
        /// <summary>
        /// ItemState.Selected - item channel
        /// has read or write flag, but interpreter can't execute.
        /// </summary>
        Selected = 2,
        /// <summary>
        /// ItemState.Active - item channel has
        /// a flag and the interpreter execution is possible.
        /// </summary>
        Active = 3
    }
}
