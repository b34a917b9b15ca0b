namespace TorteRen.Framework.Components.ErrorStateManager
{
    /// <summary>
    /// Generic interface of a message handle
    /// </summary>
    public interface ILandaliaMessageHandle
    {

        /// <summary>
        /// Releases the message this handle refers to.
        /// </summary>
        void Release();
    }
}
