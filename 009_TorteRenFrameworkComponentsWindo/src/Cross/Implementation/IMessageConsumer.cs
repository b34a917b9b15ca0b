namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    using System;

    /// <summary>
    /// Interface for the consumer of the messages
    /// </summary>
    public interface IMessageConsumer
    {
        /// <summary>
        /// Register as a messageConsumer
        /// </summary>
        /// <param name="typeFilter">Filter for specific messages</param>
        /// <param name="messageHandler">Handler for the received messages</param>
        void Advise(MessageData.MessageTypes typeFilter, EventHandler<MessageEventArgs> messageHandler);

        /// <summary>
        /// Register as a messageConsumer
        /// </summary>
        /// <param name="typeFilter">Filter for specific messages</param>
        /// <param name="messageHandler">Handler for the received messages</param>
        /// <param name="getBuffer">if true the message buffer of all sessions is returned</param>
        void Advise(MessageData.MessageTypes typeFilter, EventHandler<MessageEventArgs> messageHandler, bool getBuffer);

        /// <summary>
        /// Answer a dialog
        /// </summary>
        /// <param name="dialog">Dialog to be answered</param>
        /// <param name="answer">Answer to be given</param>
        void AnswerDialog(DialogData dialog, int answer);

        /// <summary>
        /// Confirm a message
        /// </summary>
        /// <param name="message">Message to confirm</param>
        void Confirm(MessageData message);

        /// <summary>
        /// Confirm all messages
        /// </summary>
        void ConfirmAll();

        /// <summary>
        /// Unregister as a messageConsumer
        /// </summary>
        /// <param name="messageHandler">Handler for the received messages</param>
        void Unadvise(EventHandler<MessageEventArgs> messageHandler);
    }
}
