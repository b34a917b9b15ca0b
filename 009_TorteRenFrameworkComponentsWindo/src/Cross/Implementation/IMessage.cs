namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    using System;

    /// <summary>
    /// Interface for handling messages and dialogs
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Property for the messages of the Krc
        /// </summary>
        IMessageConsumer Consumer { get; }

        /// <summary>
        /// Add a message to this Session
        /// </summary>
        /// <param name="message">Message to be added</param>
        /// <returns>Added message</returns>
        MessageData Add(MessageData message);

        /// <summary>
        /// Create a dialog which is already added to this Session
        /// </summary>
        /// <param name="msgtype">Type of the message</param>
        /// <param name="source">Source of the message</param>
        /// <param name="messageNo">Nunber of the message</param>
        /// <param name="dBModuleName">References which PLC database is used for the texts. Should be set to "PlcDatenbank";@or the database name of the PLC caller.</param>
        /// <param name="dBMessage">Random parameter for DB texts "$1xlk" contained in the message parameter list; unused parameters can be set to "".</param>
        /// <param name="answers">List of answer strings</param>
        /// <param name="dbAnswers">DB strings if true</param>
        /// <param name="parameter">Texst replacing parameters "$1 $2 ..." in message text</param>
        /// <param name="dbParameter">text is taken from DB if dbParameter is true</param>
        /// <param name="timestamp">Time of message</param>
        /// <returns>Dialog data</returns>
        DialogData CreateDialog(MessageData.MessageTypes msgtype, string source, int messageNo, string dBModuleName, string dBMessage, string[] answers, bool[] dbAnswers, string[] parameter, bool[] dbParameter, DateTime timestamp);

        /// <summary>
        /// Create a dialog which is already added to this Session
        /// </summary>
        /// <param name="source">Source of the message</param>
        /// <param name="messageNo">Nunber of the message</param>
        /// <param name="answers">List of answer strings</param>
        /// <param name="dBModuleName">References which PLC database is used for the texts. Should be set to "PlcDatenbank";@or the database name of the PLC caller.</param>
        /// <param name="dBMessage">Random parameter for DB texts "$1xlk" contained in the message parameter list; unused parameters can be set to "".</param>
        /// <param name="timestamp">Time of message</param>
        /// <returns>Dialog data</returns>
        DialogData CreateDialog(string source, int messageNo, string dBModuleName, string dBMessage, DateTime timestamp, params string[] answers);

        /// <summary>
        /// Create a message which is already added to this Session
        /// </summary>
        /// <param name="msgtype">Type of the message</param>
        /// <param name="source">Source of the message</param>
        /// <param name="messageNo">Nunber of the message</param>
        /// <param name="dBModuleName">References which PLC database is used for the texts. Should be set to "PlcDatenbank";@or the database name of the PLC caller.</param>
        /// <param name="dBMessage">Random parameter for DB texts "$1xlk" contained in the message parameter list; unused parameters can be set to "".</param>
        /// <param name="parameter">Texst replacing parameters "$1 $2 ..." in message text</param>
        /// <param name="dbParameter">text is taken from DB if dbParameter is true</param>
        /// <param name="timestamp">Time of message</param>
        /// <returns>Message data</returns>
        MessageData CreateMessage(MessageData.MessageTypes msgtype, string source, int messageNo, string dBModuleName, string dBMessage, string[] parameter, bool[] dbParameter, DateTime timestamp);

        /// <summary>
        /// Create a message with pameters as a string  
        /// </summary>
        /// <param name="msgtype">Type of the message</param>
        /// <param name="source">Source of the message</param>
        /// <param name="messageNo">Nunber of the message</param>
        /// <param name="dBModuleName">References which PLC database is used for the texts. Should be set to "PlcDatenbank";@or the database name of the PLC caller.</param>
        /// <param name="dBMessage">Random parameter for DB texts "$1xlk" contained in the message parameter list; unused parameters can be set to "".</param>
        /// <param name="timestamp">Time of message</param>
        /// <param name="parameter">Parameters for the message</param>
        /// <returns>	Message data</returns>
        MessageData CreateMessage(MessageData.MessageTypes msgtype, string source, int messageNo, string dBModuleName, string dBMessage, DateTime timestamp, params string[] parameter);

        /// <summary>
        /// Remove a Dialog or message
        /// </summary>
        /// <param name="dialogDataImpl">DialogDataImpl to remove</param>
        void Remove(MessageData dialogDataImpl);
    }
}
