/*
 * Forwards error states and info messages to one listener, which each Register call replaces.
 * Until a listener is registered, every call does nothing and AddErrorState returns null.
 * AddInfoMsg and Register are explicit interface members, reachable only through the interface
 * types.
 */
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.ErrorStateManager
{
    [UsedImplicitly]
    public class TelbeliaErrorStateManager : IErrorStateManager, IErrorStateListener
    {
        private IErrorStateListener listener;

        public ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args)
        {
            return listener?.AddErrorState(key, num, args);
        }

        public void ReleaseState(ILandaliaMessageHandle msgData)
        {
            listener?.ReleaseState(msgData);
        }

        public void CleanupAllErrors()
        {
            listener?.CleanupAllErrors();
        }

        void IErrorStateListener.AddInfoMsg(string key, int num, params string[] args)
        {
            listener?.AddInfoMsg(key, num, args);
        }

        void IErrorStateManager.Register(IErrorStateListener errorStateListener)
        {
            listener = errorStateListener;
        }
    }
}
