using System;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Additional delegate defines for Transport Channel
    /// </summary>    
    public class TransportMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs an instance of the event arguments.
        /// </summary>
        public TransportMessageEventArgs(ITransportListenerMessage message)
        {
            // Message is read-only and set only here.
            Message = message;
        }

        /// <summary>
        /// The request that was made by the client.
        /// </summary>
        public ITransportListenerMessage Message { get; }
    }
}
