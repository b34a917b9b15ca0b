/*
 * Wraps an interop TKMessage as a MessageData, either adopting a received TKMessage or filling a
 * new one from managed values. The read-only properties read straight from that message, so later
 * changes to TkMsg show through them. Confirm and Remove go through MessageImpl.Instance.
 * SetConfirmed and SetRemoved set local flags and raise the public Confirmed and Removed events
 * through private backing events.
 */
using System;
using System.Collections.Generic;
using PrimaryInterOp.Cross3Krc;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    public class MessageDataImpl : MessageData
    {
        internal TKMessage TkMsg;

        #region Fields

        private bool isConfirmed;
        private bool isRemoved;

        #endregion

        #region Constructors

        public MessageDataImpl(TKMessage tkMsg)
        {
            // The interop enum is widened to Int32 and then narrowed to Int16, because that is the
            // form MessageConvert.ItemType takes here. Type is a get-only auto-property, so it is
            // fixed at construction.
            Type = MessageConvert.ItemType((Int16)(Int32)tkMsg.eMessageType);
            TkMsg = tkMsg;
        }

        public MessageDataImpl(
            MessageTypes msgType,
            String source,
            Int32 messageNo,
            String dBModuleName,
            String dBMessage,
            String[] parameter,
            Boolean[] dbParameter,
            DateTime timestamp)
        {
            Type = msgType;
            TkMsg = new TKMessage();
            // Applies the reverse ItemType mapping so the interop message type matches Type.
            TkMsg.eMessageType = (EKMessageType)MessageConvert.ItemType(msgType);
            TkMsg.bstrCause = source;
            TkMsg.bstrDBModule = dBModuleName;
            TkMsg.bstrDBMessage = dBMessage;
            TkMsg.nMessage = messageNo;
            TkMsg.varDBParams = dbParameter;
            TkMsg.varParams = parameter;
            // Splits the timestamp into high, low and bias parts stored in the message; the
            // DateTime property recombines those same three fields.
            MessageConvert.MessageTime(timestamp, out TkMsg.nHighTimeStamp, out TkMsg.nLowTimeStamp, out TkMsg.nBiasTimeStamp);
            // A message built from managed values starts with handle 0.
            TkMsg.nMessageHandle = 0;
        }

        #endregion

        #region Events

        private event EventHandler<MessageEventArgs> ConfirmedEvent = null;

        private event EventHandler<MessageEventArgs> RemovedEvent = null;

        public override event EventHandler<MessageEventArgs> Confirmed
        {
            add
            {
                ConfirmedEvent += value;
            }
            remove
            {
                ConfirmedEvent -= value;
            }
        }

        public override event EventHandler<MessageEventArgs> Removed
        {
            add
            {
                RemovedEvent += value;
            }
            remove
            {
                RemovedEvent -= value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The cast throws InvalidCastException if varDBParams holds something other than a Boolean
        /// array.
        /// </summary>
        public override Boolean[] AreParamsDB => (Boolean[])TkMsg.varDBParams;

        public override Int32 Bias => TkMsg.nBiasTimeStamp;

        public override DateTime DateTime => MessageConvert.MessageTime(TkMsg.nHighTimeStamp, TkMsg.nLowTimeStamp, TkMsg.nBiasTimeStamp);

        public override String DBMessage => TkMsg.bstrDBMessage;

        public override String DBModuleName => TkMsg.bstrDBModule;

        public override Int32 Handle => TkMsg.nMessageHandle;

        /// <summary>
        /// Any nonzero value counts as true.
        /// </summary>
        public override Boolean IsSourceDB => TkMsg.bDBCause != 0;

        public override Int32 MessageNo => TkMsg.nMessage;

        public override String[] Parameter => (String[])TkMsg.varParams;

        public override String Source => TkMsg.bstrCause;

        public override MessageTypes Type { get; }

        #endregion

        #region Methods

        public override void Confirm()
        {
            MessageImpl.Instance.Consumer.Confirm(this);
        }

        public override void Remove()
        {
            MessageImpl.Instance.Remove(this);
        }

        internal override void AppendParameter(string parameter)
        {
            // The List constructors copy both arrays and throw ArgumentNullException if either is
            // null.
            var strList = new List<String>((String[])TkMsg.varParams);
            var blnList = new List<Boolean>((Boolean[])TkMsg.varDBParams);
            strList.Add(parameter);
            TkMsg.varParams = strList.ToArray();
            // Adds a true flag alongside the new parameter so both arrays grow together and
            // indices stay aligned.
            blnList.Add(true);
            TkMsg.varDBParams = blnList.ToArray();
        }

        internal void SetConfirmed()
        {
            isConfirmed = true;
            // The flag is set before handlers run, and the event is raised only if something has
            // subscribed.
            ConfirmedEvent?.Invoke(this, new MessageEventArgs(null));
        }

        internal void SetRemoved()
        {
            isRemoved = true;
            RemovedEvent?.Invoke(this, new MessageEventArgs(null));
        }

        #endregion
    }
}
