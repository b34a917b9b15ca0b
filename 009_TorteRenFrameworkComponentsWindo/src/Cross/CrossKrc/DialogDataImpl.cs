/*
 * Represents a dialog or wait message as a DialogData backed by a TKDialog record, which most
 * properties read directly. One constructor builds that record from separate values with a zero
 * handle, and the other adopts an existing record as it is. Setting Answer passes the choice to
 * MessageImpl.Instance.Consumer, and the internal Set methods store the incoming state and raise
 * the matching public events. Remove hands the instance to MessageImpl.Instance.
 */
namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
    using PrimaryInterOp.Cross3Krc;
    using System;
    using System.Collections.Generic;

    public class DialogDataImpl : DialogData
    {
        /// <summary>
        /// Holds -1 until an answer is set; IsAnswered and the Answer setter both test against -1.
        /// </summary>
        protected int answer;
        private bool isConfirmed;
        private bool isRemoved;
        /// <summary>
        /// Backing record whose fields supply most property values, including the handle that
        /// decides CanAnswer.
        /// </summary>
        internal TKDialog tkDialog;

        /// <summary>
        /// Each public event forwards add and remove to a private event, so the internal Set
        /// methods can raise it.
        /// </summary>
        public override event EventHandler<MessageEventArgs> Answered {
            add => this.AnsweredEvent += value;
            remove => this.AnsweredEvent -= value;
        }

        public override event EventHandler<MessageEventArgs> Confirmed {
            add => this.ConfirmedEvent += value;
            remove => this.ConfirmedEvent -= value;
        }

        public override event EventHandler<MessageEventArgs> Removed {
            add => this.RemovedEvent += value;
            remove => this.RemovedEvent -= value;
        }

        public DialogDataImpl(MessageData.MessageTypes msgType, string source, int messageNo, string dBModuleName, string dBMessage, string[] answers, bool[] dbAnswers, string[] parameter, bool[] dbParameter, DateTime timestamp)
        {
            this.answer = -1;
            // Rejects every other message type before any state is built.
            if (msgType != MessageTypes.Dialog && msgType != MessageTypes.Wait)
            {
                throw new ArgumentOutOfRangeException(nameof(msgType), msgType, "Only dialog or wait!");
            }

            this.Type = msgType;
            this.tkDialog = new TKDialog() {
                eDialogType = (EKDialogType) MessageConvert.ItemType(msgType),
                bstrCause = source,
                bstrDBModule = dBModuleName,
                bstrDBMessage = dBMessage,
                nMessage = messageNo,
                varDBParams = dbParameter,
                varParams = parameter,
                varDBAnswers = dbAnswers,
                varAnswers = answers
            };

            // Splits the timestamp into high, low and bias parts in the record; the DateTime
            // property rebuilds it from these three values.
            MessageConvert.MessageTime(timestamp, out this.tkDialog.nHighTimeStamp, out this.tkDialog.nLowTimeStamp, out this.tkDialog.nBiasTimeStamp);
            // With a zero handle, CanAnswer is false, so setting Answer has no effect while the
            // handle stays zero.
            this.tkDialog.nMessageHandle = 0;
        }

        internal DialogDataImpl(TKDialog dlg)
        {
            this.answer = -1;
            // Takes the type from the record's dialog type, and unlike the public constructor does
            // not check for Dialog or Wait.
            this.Type = MessageConvert.ItemType((short)dlg.eDialogType);
            this.tkDialog = dlg;
        }

        public override int Answer {
            get => this.answer;
            set
            {
                // Assignments are dropped without notice when there is no handle or an answer
                // exists; for example, after Answer is set to 2, setting it to 3 leaves 2 and
                // makes no consumer call.
                if (this.CanAnswer && !this.IsAnswered)
                {
                    this.answer = value;
                    MessageImpl.Instance.Consumer.AnswerDialog(this, value);
                }
            }
        }

        /// <summary>
        /// Casts the record's stored value to the array type; a null field gives null.
        /// </summary>
        public override string[] Answers => (string[])this.tkDialog.varAnswers;

        public override bool[] AreAnswersDB => (bool[])this.tkDialog.varDBAnswers;

        public override bool[] AreParamsDB => (bool[])this.tkDialog.varDBParams;

        public override int Bias => this.tkDialog.nBiasTimeStamp;

        public override bool CanAnswer => this.Handle != 0;

        public override DateTime DateTime => MessageConvert.MessageTime(this.tkDialog.nHighTimeStamp, this.tkDialog.nLowTimeStamp, this.tkDialog.nBiasTimeStamp);

        public override string DBMessage => this.tkDialog.bstrDBMessage;

        public override string DBModuleName => this.tkDialog.bstrDBModule;

        public override int Handle => this.tkDialog.nMessageHandle;

        public override bool IsAnswered => this.answer != -1;

        public override bool IsSourceDB => this.tkDialog.bDBCause != 0;

        public override int MessageNo => this.tkDialog.nMessage;

        public override string[] Parameter => (string[])this.tkDialog.varParams;

        public override string Source => this.tkDialog.bstrCause;

        public override MessageTypes Type { get; }

        private event EventHandler<MessageEventArgs> AnsweredEvent;

        private event EventHandler<MessageEventArgs> ConfirmedEvent;

        private event EventHandler<MessageEventArgs> RemovedEvent;

        public override void Confirm()
        {
        }

        public override void Remove()
        {
            MessageImpl.Instance.Remove(this);
        }

        /// <summary>
        /// Stores the answer without calling the consumer and raises Answered; passing -1 makes
        /// IsAnswered false again.
        /// </summary>
        internal void SetAnswered(int setAnswer)
        {
            this.answer = setAnswer;
            this.AnsweredEvent?.Invoke(this, new MessageEventArgs(null));
        }

        /// <summary>
        /// Marks the dialog confirmed and raises Confirmed with empty arguments.
        /// </summary>
        internal void SetConfirmed()
        {
            this.isConfirmed = true;
            this.ConfirmedEvent?.Invoke(this, new MessageEventArgs(null));
        }

        /// <summary>
        /// Marks the dialog removed and raises Removed with empty arguments.
        /// </summary>
        internal void SetRemoved()
        {
            this.isRemoved = true;
            this.RemovedEvent?.Invoke(this, new MessageEventArgs(null));
        }
    }
}
