/*
 * Wraps a KrcMessageConsumer that is assigned from outside and passes confirms, dialog answers and
 * handler subscriptions on to it. Advise maps each flag in a message-type filter onto the matching
 * event of the wrapped consumer, and Unadvise detaches a handler from all of those events. Once
 * the object is disposed, every public method except MessageTable returns without doing anything.
 * Dispose also disposes the wrapped consumer and drops the reference to it.
 */
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using PrimaryInterOp.Cross3Krc;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    /// <summary>
    /// Impl
    /// </summary>
    internal class MessageConsumerImpl : IMessageConsumer
    {
        /// <summary>
        /// Null until the Consumer setter runs, and null again after Dispose(true).
        /// </summary>
        private KrcMessageConsumer consumer;
        /// <summary>
        /// Set only by Dispose(bool) and never cleared, so every later call becomes a no-op.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// ctor
        /// </summary>
        public MessageConsumerImpl()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("internal class MessageConsumerImpl created!");
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the wrapped consumer, so the runtime is told not
            // to finalize this object.
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc cref="IMessageConsumer.AnswerDialog(DialogData, int)"/>
        public void AnswerDialog(DialogData dialog, int answer)
        {
            if (disposed) 
                return;
            // The cast requires the dialog to be a DialogDataImpl; any other DialogData subtype
            // throws InvalidCastException here.
            this.consumer.AnswerDialog((DialogDataImpl)dialog, answer);
        }

        /// <inheritdoc cref="IMessageConsumer.Confirm(MessageData)"/>
        public void Confirm(MessageData message)
        {
            if (disposed)
                return;
            this.consumer.Confirm(message);
        }

        /// <summary>
        /// The consumer that receives the controller's messages; the message source sets it when it
        /// creates one, so confirms and answers reach the messages it holds.
        /// </summary>
        internal KrcMessageConsumer Consumer { set => this.consumer = value; }

        /// <inheritdoc cref="IMessageConsumer.MessageTable"/>
        public ConcurrentDictionary<int, MessageData> MessageTable => this.consumer?.MessageTable;

        #region Implementation Details

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls stop here, so the wrapped consumer is disposed at most once.
            if (disposed)
                return;
            disposed = true;

            // When disposing is false, only the flag is set and the wrapped consumer is left
            // untouched.
            if (disposing && this.consumer != null)
            {
                this.consumer.Dispose();
                this.consumer = null;
            }
        }

        /// <inheritdoc cref="IMessageConsumer.Advise(MessageData.MessageTypes, EventHandler{MessageEventArgs}, Boolean)"/>
        public void Advise(MessageData.MessageTypes typeFilter, EventHandler<MessageEventArgs> messageHandler, bool getBuffer)
        {
            if (disposed) return;
            Trace.TraceInformation("IMessageConsumer.Advise {0}", typeFilter);

            // If no consumer has been set, no events are subscribed and InitMessagesAdvise is not
            // called.
            if (this.consumer == null) return;

            // Each flag is tested on its own. For example, Event|State subscribes the handler to
            // AddEventMsg and AddStateMsg, and because State is present, also to SubMessage below.
            if ((typeFilter & MessageData.MessageTypes.Event) != 0)
                consumer.AddEventMsg += messageHandler;
            if ((typeFilter & MessageData.MessageTypes.Info) != 0)
                consumer.AddInfoMsg += messageHandler;
            if ((typeFilter & MessageData.MessageTypes.State) != 0)
                consumer.AddStateMsg += messageHandler;
            if ((typeFilter & MessageData.MessageTypes.Quitt) != 0)
                consumer.AddQuittMsg += messageHandler;
            // Wait and Dialog share the AddDialog event, so setting either flag or both subscribes
            // the handler only once.
            if ((typeFilter & (MessageData.MessageTypes.Wait | MessageData.MessageTypes.Dialog)) != 0)
                consumer.AddDialog += messageHandler;
            // The removal of State, Quitt, Wait and Dialog messages comes through the SubMessage
            // event.
            if ((typeFilter & (MessageData.MessageTypes.State | MessageData.MessageTypes.Quitt | MessageData.MessageTypes.Wait | MessageData.MessageTypes.Dialog)) != 0)
                consumer.SubMessage += messageHandler;

            // This runs only after all the chosen subscriptions are attached, and getBuffer is
            // passed through unchanged.
            consumer.InitMessagesAdvise(getBuffer);

        }

        /// <inheritdoc cref="IMessageConsumer.Advise(MessageData.MessageTypes, EventHandler{MessageEventArgs})"/>
        public void Advise(MessageData.MessageTypes typeFilter, EventHandler<MessageEventArgs> messageHandler)
            => Advise(typeFilter, messageHandler, true);


        /// <inheritdoc cref="IMessageConsumer.ConfirmAll()"/>
        public void ConfirmAll()
        {
            if (disposed)
                return;
            this.consumer.ConfirmAll();
        }

        /// <inheritdoc cref="IMessageConsumer.Unadvise(EventHandler{MessageEventArgs})"/>
        public void Unadvise(EventHandler<MessageEventArgs> messageHandler)
        {
            if (disposed)
                return;

            if (this.consumer != null)
            {
                // The handler is removed from all six events, whatever filter it was advised with.
                this.consumer.SubMessage -= messageHandler;
                this.consumer.AddEventMsg -= messageHandler;
                this.consumer.AddInfoMsg -= messageHandler;
                this.consumer.AddStateMsg -= messageHandler;
                this.consumer.AddQuittMsg -= messageHandler;
                this.consumer.AddDialog -= messageHandler;
                this.consumer.InitMessagesAdvise();
            }
        }
        #endregion

    }
}
