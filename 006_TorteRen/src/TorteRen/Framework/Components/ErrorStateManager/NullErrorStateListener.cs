/*
 * Implements the error-state listener with no effect: every call does nothing, and AddErrorState
 * returns a new handle whose Release also does nothing, so callers never get null.
 */
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.ErrorStateManager
{
    [UsedImplicitly]
    public class NullErrorStateListener : IErrorStateListener
    {
        private class Handle : ILandaliaMessageHandle
        {
            public void Release()
            {
            }
        }

        public void AddInfoMsg(string key, int num, params string[] args)
        {
        }

        public ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args)
        {
            return new Handle();
        }

        public void ReleaseState(ILandaliaMessageHandle msgData)
        {
        }

        public void CleanupAllErrors()
        {
        }
    }
}
