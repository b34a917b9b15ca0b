/*
 * Defines the abstract item that both the sender and the consumer work with, a flags enum of
 * message kinds, and the event args that carry a converted KrcEventData to subscribers.
 */
using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    public abstract class MessageData
    {
        /// <summary>
        /// Each kind is a separate bit so values can be combined: AllVisible is 1+2+4+8+16 = 31 and
        /// All is 31+32 = 63.
        /// </summary>
        [Flags]
        public enum MessageTypes
        {
            Info    = 1,
            State   = 2,
            Quitt   = 4,
            Wait    = 8,
            Dialog  = 16,
            Event   = 32,
            AllVisible = Info | State | Quitt | Wait | Dialog,
            All = AllVisible | Event,
        }

        public object Tag;

        public abstract bool[] AreParamsDB { get; }

        public abstract int Bias { get; }

        public abstract System.DateTime DateTime { get; }

        public abstract string DBMessage { get; }

        public abstract string DBModuleName { get; }

        public abstract event EventHandler<MessageEventArgs> Confirmed;

        public abstract event EventHandler<MessageEventArgs> Removed;

        public abstract int Handle { get; }

        /// <summary>
        /// Only derived types in this assembly can set it; the consumer sets it on every item it
        /// builds from a notification.
        /// </summary>
        public bool IsConsumerProxy { get; protected internal set;  }

        public abstract bool IsSourceDB { get; }
        
        public abstract int MessageNo { get; }
        
        public abstract string[] Parameter { get; }
        
        public abstract string Source { get; }
        
        public abstract MessageTypes Type { get; }

        public abstract void Confirm();

        /// <summary>
        /// The base version throws NotSupportedException, so only derived types that override it
        /// accept parameters.
        /// </summary>
        internal virtual void AppendParameter (string parameter)
        {
            throw new NotSupportedException();
        }

        public abstract void Remove();
    }

    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the item already converted by CrossMessagesSource.ConvertToKrcEventData, together
        /// with whether it was added or removed.
        /// </summary>
        public readonly KrcEventData MsgData;

        public MessageEventArgs (KrcEventData msgData)
        {
            this.MsgData = msgData;
        }
    }
}
