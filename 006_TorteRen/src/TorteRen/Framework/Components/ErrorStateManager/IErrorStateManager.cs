namespace TorteRen.Framework.Components.ErrorStateManager
{
    /// <summary>
    /// <para>Errorstate manager interface for TELBELIA components.</para>
    /// <para>Implementing components will be notified when a client acknowledge and confirm a message. This also applies to clients which subscribe after the message was confirm or acknowledged.</para>
    /// </summary>
    public interface IErrorStateManager
    {
        /// <summary>
        /// <para>Register an error state listener.</para>
        /// <para>Implementing listeners will be notified when a client acknowledge and confirm a message. This also applies to clients which subscribe after the message was confirm or acknowledged.</para>
        /// </summary>
        /// <param name="errorStateListener">The listener your component implement.</param>
        void Register(IErrorStateListener errorStateListener);
    }
}
