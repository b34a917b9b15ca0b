/*
 * Acts as the single process-wide entry point for creating, sending and removing controller
 * messages and dialogs. Add creates one KRCMessageSender on first use and copies any message that
 * is not already an implementation type before handing it over. Remove goes to the same sender,
 * and the consumer is also created on first use. After Dispose, which releases both, Add returns
 * null, Remove does nothing and Consumer yields null.
 */
namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    using TorteRen.Core.Trace;
    using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
    using System;
    using System.Diagnostics;

    internal class MessageImpl : IMessage, IDisposable
    {
        private MessageImpl()
        {
            TraceModule.ProgramFlow("internal class MessageImpl created!");
        }

        /// <summary>
        /// The private constructor makes this the only instance, and DialogDataImpl reaches it when
        /// answering and removing.
        /// </summary>
        internal static IMessage Instance { get; } = new MessageImpl();

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Created on first access and reused after that. Once disposed, this returns null rather
        /// than creating a new consumer.
        /// </summary>
        public IMessageConsumer Consumer =>
            this.disposed
                ? null
                : this.ConsumerImpl ?? (this.ConsumerImpl = new MessageConsumerImpl());

        public void Remove(MessageData message)
        {
            if (this.disposed)
            {
                return;
            }

            if (this.sender != null)
            {
                this.sender.Remove(message);
            }
            else
            {
                // Reached when no Add has created the sender yet. The message is only traced, not
                // removed.
                Trace.TraceError("MessageImpl IMessage.Remove Failed: No sender!");
            }
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Set first so that a repeated Dispose returns at once and the public methods stop
            // using the fields cleared below.
            this.disposed = true;
            if (disposing)
            {
                if (this.ConsumerImpl != null)
                {
                    this.ConsumerImpl.Dispose();
                    this.ConsumerImpl = null;
                }

                if (this.sender != null)
                {
                    this.sender.Dispose();
                    this.sender = null;
                }
            }
        }

        public MessageData Add(MessageData message)
        {
            if (this.disposed)
            {
                return null;
            }

            // Created on the first Add only, under the lock so that messages added at once share one
            // sender; after Dispose the disposed check above keeps it from being recreated.
            lock (this.senderLock)
            {
                if (this.sender == null)
                {
                    TraceModule.Debug("IMessage.Add CreateSender");
                    this.sender = new KRCMessageSender();
                }
            }

            // Dialog cases come before the message cases because a dialog is also a MessageData.
            // In each pair the implementation case comes first and passes the object through
            // unchanged, while any other implementation is copied into a new DialogDataImpl or
            // MessageDataImpl.
            switch (message)
            {
                case DialogData dlg when message is DialogDataImpl dlgi:
                    this.sender.Add(dlgi);
                    break;
                case DialogData d:
                    {
                        var impl = new DialogDataImpl(d.Type, d.Source, d.MessageNo, d.DBModuleName, d.DBMessage, d.Answers, d.AreAnswersDB, d.Parameter, d.AreParamsDB, d.DateTime);
                        this.sender.Add(impl);
                        break;
                    }
                case MessageData data when message is MessageDataImpl msgi:
                    this.sender.Add(msgi);
                    break;
                default:
                    {
                        var impl = new MessageDataImpl(message.Type, message.Source, message.MessageNo, message.DBModuleName, message.DBMessage, message.Parameter, message.AreParamsDB, message.DateTime);
                        this.sender.Add(impl);
                        break;
                    }
            }

            // The argument is returned as given even when a copy was sent. In that case the
            // returned object is not the one the sender holds.
            return message;
        }

        public DialogData CreateDialog(MessageData.MessageTypes msgtype, string source, int messageNo, string dBModuleName, string dBMessage, string[] answers, bool[] dbAnswers, string[] parameter, bool[] dbParameter, DateTime timestamp)
        {
            return new DialogDataImpl(msgtype, source, messageNo, dBModuleName, dBMessage, answers, dbAnswers, parameter, dbParameter, timestamp);
        }

        public DialogData CreateDialog(string source, int messageNo, string dBModuleName, string dBMessage, DateTime timestamp, params string[] answers)
        {
            // Each answer that differs from the empty string is flagged as a database answer. For
            // answers "Yes" and "" the flags are true and false, and a null entry counts as
            // non-empty.
            var dbAnswers = new bool[answers.Length];
            for (var i = 0; i < dbAnswers.Length; i++)
            {
                if (answers[i] != string.Empty)
                {
                    dbAnswers[i] = true;
                }
            }

            // Delegates as a Dialog with no parameters, so the constructor's type check always
            // passes here.
            return ((IMessage)this).CreateDialog(MessageData.MessageTypes.Dialog, source, messageNo, dBModuleName, dBMessage, answers, dbAnswers, Array.Empty<string>(), Array.Empty<bool>(), timestamp);
        }

        public MessageData CreateMessage(MessageData.MessageTypes msgtype, string source, int messageNo, string dBModuleName, string dBMessage, string[] parameter, bool[] dbParameter, DateTime timestamp)
        {
            return new MessageDataImpl(msgtype, source, messageNo, dBModuleName, dBMessage, parameter, dbParameter, timestamp);
        }

        public MessageData CreateMessage(MessageData.MessageTypes msgtype, string source, int messageNo, string dBModuleName, string dBMessage, DateTime timestamp, params string[] parameter)
        {
            // Every parameter is flagged false, because a new bool array starts with all entries
            // false.
            var dbParameter = new bool[parameter.Length];
            return ((IMessage)this).CreateMessage(msgtype, source, messageNo, dBModuleName, dBMessage, parameter, dbParameter, timestamp);
        }

        internal MessageConsumerImpl ConsumerImpl;
        private bool disposed;
        private KRCMessageSender sender;
        private readonly object senderLock = new object();
    }
}
