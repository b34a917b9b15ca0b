using System;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    /// <summary>
    /// A message that may require a user's acknowledgment.
    /// </summary>
    public abstract class DialogData : MessageData
    {
        /// <summary>
        /// This event is fired when a dialog is acknowledged.
        /// </summary>
        public abstract event EventHandler<MessageEventArgs> Answered;

        /// <summary>
        /// A value of the dialog.
        /// </summary>
        public abstract int Answer { get; set; }

        /// <summary>
        /// The possible answers of the dialog.
        /// </summary>
        public abstract string[] Answers { get; }

        /// <summary>
        /// Are the answers database values?
        /// </summary>
        public abstract bool[] AreAnswersDB { get; }

        /// <summary>
        /// Is it allowed to answer this dialog?
        /// </summary>
        public abstract bool CanAnswer { get; }

        /// <summary>
        /// Has this dialog been answered yet?
        /// </summary>
        public abstract bool IsAnswered { get; }
    }
}
