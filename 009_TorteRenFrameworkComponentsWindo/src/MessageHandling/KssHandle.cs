using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;

namespace TorteRen.Framework.Components.Windows.KSS.MessageHandling
{
    /// <summary>
    /// Base for KSS and KSSext notification handles.
    /// </summary>
    public class KssHandle : ILandaliaMessageHandle
    {
        private readonly IErrorStateListener errorStateListener;

        /// <summary>
        /// Message data from KRC.
        /// </summary>
        public MessageData MsgdHandle { get; private set; }

        /// <summary>
        /// KRC handle for a diagnosis message.
        /// </summary>
        /// <param name="msgdHandle">Message data.</param>
        /// <param name="errorStateListener">Error state listener.</param>
        public KssHandle(MessageData msgdHandle, IErrorStateListener errorStateListener)
        {
            this.MsgdHandle = msgdHandle;
            this.errorStateListener = errorStateListener;
        }

        /// <summary>
        /// The error state listener is notified before the underlying message data is removed, so
        /// the listener can still see MsgdHandle while it releases this state.
        /// </summary>
        public void Release()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"key={this.MsgdHandle.DBMessage}");
            this.errorStateListener.ReleaseState(this);
            this.MsgdHandle.Remove();
        }
    }
}
