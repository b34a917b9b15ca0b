// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the message list of the simulated
// controller and the services AsyncMessage and AdviseMessage. Any client adds messages and dialogs and gets their
// handles; state, acknowledgement ("Quitt"), wait messages and dialogs stay in the list, info and event messages
// are only passed on. Every advised consumer whose filter holds the message type hears each add (with filter bit
// 4096 also the messages already in the list) and each removal. A message leaves the list when its sender removes
// it, an acknowledgement message when it is confirmed (handle 0 confirms all), a dialog when it is answered with the
// index of one of its answers; the sender then hears OnConfirm or OnAnswer. Callbacks run on the calling thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrimaryInterOp.Cross3Krc
{
    internal static class ControllerMessages
    {
        private const int BufferFilter = 4096;
        private static readonly object Sync = new object();
        private static readonly List<Entry> Open = new List<Entry>();
        private static readonly Dictionary<object, (ICKConsumeMessage Consumer, int Filter)> Consumers =
            new Dictionary<object, (ICKConsumeMessage Consumer, int Filter)>();
        private static int lastHandle;

        public static int Add(TKMessage message, TKDialog? dialog, ICKCallbackMessage sender, int senderId)
        {
            var entry = new Entry { Message = message, Dialog = dialog, Sender = sender, SenderId = senderId };
            List<ICKConsumeMessage> consumers;
            lock (Sync)
            {
                entry.SetHandle(++lastHandle);
                if (entry.Type != (int)EKMessageType.ek_MsgType_Info && entry.Type != (int)EKMessageType.ek_MsgType_Event)
                {
                    Open.Add(entry);
                }

                consumers = Consumers.Values.Where(c => (c.Filter & entry.Type) != 0).Select(c => c.Consumer).ToList();
            }

            consumers.ForEach(entry.TellAdded);
            return entry.Handle;
        }

        public static void Advise(object owner, ICKConsumeMessage consumer, int filter)
        {
            List<Entry> buffered;
            lock (Sync)
            {
                Consumers[owner] = (consumer, filter);
                buffered = (filter & BufferFilter) != 0 ? Open.Where(e => (filter & e.Type) != 0).ToList() : new List<Entry>();
            }

            buffered.ForEach(e => e.TellAdded(consumer));
        }

        public static void Unadvise(object owner)
        {
            lock (Sync)
            {
                Consumers.Remove(owner);
            }
        }

        /// <summary>Takes the message with the handle off the list and tells the consumers; null when no such message may go.</summary>
        public static Entry Remove(int handle, Func<Entry, bool> allowed)
        {
            Entry entry;
            List<ICKConsumeMessage> consumers;
            lock (Sync)
            {
                entry = Open.FirstOrDefault(e => e.Handle == handle && allowed(e));
                if (entry == null)
                {
                    return null;
                }

                Open.Remove(entry);
                consumers = Consumers.Values.Where(c => (c.Filter & entry.Type) != 0).Select(c => c.Consumer).ToList();
            }

            consumers.ForEach(c => c.OnSubMessage(handle));
            return entry;
        }

        public static int[] Handles(int type)
        {
            lock (Sync)
            {
                return Open.Where(e => e.Type == type).Select(e => e.Handle).ToArray();
            }
        }

        internal sealed class Entry
        {
            public TKMessage Message;
            public TKDialog? Dialog;
            public ICKCallbackMessage Sender;
            public int SenderId;

            public int Handle => Dialog?.nMessageHandle ?? Message.nMessageHandle;

            public int Type => (int)(Dialog?.eDialogType ?? (EKDialogType)Message.eMessageType);

            public string[] Answers => Dialog?.varAnswers as string[] ?? Array.Empty<string>();

            public void SetHandle(int handle)
            {
                if (Dialog is TKDialog dialog)
                {
                    dialog.nMessageHandle = handle;
                    Dialog = dialog;
                }

                Message.nMessageHandle = handle;
            }

            public void TellAdded(ICKConsumeMessage consumer)
            {
                if (Dialog is TKDialog dialog)
                {
                    consumer.OnAddDialog(ref dialog);
                }
                else
                {
                    var message = Message;
                    consumer.OnAddMessage(ref message);
                }
            }
        }
    }

    internal sealed class AsyncMessageService : KrcService, ICKAsyncMessage
    {
        public AsyncMessageService(string client) : base(client)
        {
        }

        public int AddMessage(ICKCallbackMessage pCallback, int nID, ref TKMessage pMessage)
        {
            if (pMessage.nHighTimeStamp == 0 && pMessage.nLowTimeStamp == 0)
            {
                Stamp(DateTime.UtcNow, out pMessage.nHighTimeStamp, out pMessage.nLowTimeStamp, out pMessage.nBiasTimeStamp);
            }

            pMessage.nMessageHandle = ControllerMessages.Add(pMessage, null, pCallback, nID);
            return pMessage.nMessageHandle;
        }

        public int AddDialog(ICKCallbackMessage pCallback, int nID, ref TKDialog pDialog)
        {
            if (pDialog.nHighTimeStamp == 0 && pDialog.nLowTimeStamp == 0)
            {
                Stamp(DateTime.UtcNow, out pDialog.nHighTimeStamp, out pDialog.nLowTimeStamp, out pDialog.nBiasTimeStamp);
            }

            pDialog.nMessageHandle = ControllerMessages.Add(default, pDialog, pCallback, nID);
            return pDialog.nMessageHandle;
        }

        public void SubMessage(ICKCallbackMessage pCallback, int nID, int nMessageHandle) => Sync(() =>
        {
            if (ControllerMessages.Remove(nMessageHandle, e => true) == null)
            {
                throw new ControllerError("KrcMsgLib", "MessageUnknown", 1, nMessageHandle.ToString());
            }
        });
    }

    internal sealed class AdviseMessageService : KrcService, ICKAdviseMessage, IKAsyncError
    {
        public AdviseMessageService(string client) : base(client)
        {
        }

        public void Advise(ICKConsumeMessage pConsumer, int nFilter) => ControllerMessages.Advise(this, pConsumer, nFilter);

        public void Unadvise() => ControllerMessages.Unadvise(this);

        public void Answer(IKCallbackError pCallback, int nID, int nMessageHandle, short nAnswer)
        {
            var entry = ControllerMessages.Remove(nMessageHandle, e => e.Dialog != null && nAnswer >= 0 && nAnswer < e.Answers.Length);
            if (entry == null)
            {
                Report(pCallback, nID, new ControllerError("KrcMsgLib", "AnswerNotPossible", 2, nMessageHandle.ToString(), nAnswer.ToString()));
                return;
            }

            entry.Sender?.OnAnswer(entry.SenderId, nMessageHandle, nAnswer);
        }

        public void Confirm(IKCallbackError pCallback, int nID, int nMessageHandle)
        {
            var quitt = (int)EKMessageType.ek_MsgType_Quitt;
            foreach (var handle in nMessageHandle == 0 ? ControllerMessages.Handles(quitt) : new[] { nMessageHandle })
            {
                var entry = ControllerMessages.Remove(handle, e => e.Type == quitt);
                if (entry == null)
                {
                    Report(pCallback, nID, new ControllerError("KrcMsgLib", "ConfirmNotPossible", 3, handle.ToString()));
                    continue;
                }

                entry.Sender?.OnConfirm(entry.SenderId, handle);
            }
        }

        private void Report(IKCallbackError callback, int id, ControllerError error)
        {
            var message = error.ToMessage(Client);
            callback?.OnError(id, ref message);
        }
    }
}
