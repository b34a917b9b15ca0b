/*
 * An exception that carries a MessageData record, with a default message built from that record's
 * module name, number and text.
 */
using System;
using System.Runtime.Serialization;

namespace Landalia.SynchronizeOperateSrc
{
    [Serializable]
    public class KrcException : Exception
    {
        /// <summary>
        /// For example, module "DB", number 12 and text "x" give "DB#12: x"; a null msg throws
        /// while this message is built.
        /// </summary>
        public KrcException(MessageData msg, Exception innerException = null) : this(msg, string.Format("{0}#{1}: {2}", msg.DBModuleName, msg.MessageNo, msg.DBMessage), innerException)
        {
        }

        public KrcException(MessageData msg, string message, Exception innerException = null) : base(message, innerException)
        {
            MessageData = msg;
        }

        protected KrcException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Set only by the constructors that take a MessageData.
        /// </summary>
        public MessageData MessageData { get; }
    }
}
