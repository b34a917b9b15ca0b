/*
 * Receives controller messages and dialogs from a COM advise service that is created on first use,
 * and republishes them as events. Add notifications and error callbacks wrap the native struct in
 * a consumer proxy and pass it to OnAddMessageIntern. That method stores State, Quitt, Wait and
 * Dialog items in MessageTable by handle and raises the event for the item's type on a thread-pool
 * task. A removal notification takes the item out of the table, marks it removed and raises
 * SubMessage; if the removal arrives before its add, it is parked so the later add is dropped.
 * InitMessagesAdvise subscribes, and Confirm, ConfirmAll and AnswerDialog send replies back
 * through the same service.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using JetBrains.Annotations;

using TorteRen.Core;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

using PrimaryInterOp.Cross3Krc;
using NormeTra.UaServer;

using DialogDataImpl = TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc.DialogDataImpl;
using MessageDataImpl = TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc.MessageDataImpl;


namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    using static TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>;

    /// <summary>
    /// After Advise, the service calls the ICKConsumeMessage methods of this instance with each add
    /// and removal.
    /// </summary>
    public class KrcMessageConsumer : ICKConsumeMessage, IKCallbackError, IDisposable
    {
        private readonly IKxrResourceManager kxrResourceManager;
        /// <summary>
        /// Created by the AdviseMessage property on first use and released in Dispose.
        /// </summary>
        private ICKAdviseMessage adviseMessage;
        /// <summary>
        /// Holds the filter last passed to Advise, or 0 when not subscribed; InitMessagesAdvise
        /// compares against it to avoid advising twice with the same filter.
        /// </summary>
        private int currentAdviseFilter;
        private bool disposed;
        private readonly NormeTra.UaServer.ServerManager serverManager;
        /// <summary>
        /// Holds the handles whose removal arrived before their add; the value repeats the key, so
        /// the dictionary serves as a concurrent set.
        /// </summary>
        private readonly ConcurrentDictionary<int, int> pendingSubTable =
            new ConcurrentDictionary<int, int> ();

        // # Konstruktion -------------------------------------------------------------------------

        public KrcMessageConsumer(
            [NotNull] IKxrResourceManager resourceManager,
            [NotNull] NormeTra.UaServer.ServerManager manager)
        {
            ProgramFlow ("KRCMessageConsumer()");
            this.MessageTable = new ConcurrentDictionary<int, MessageData> ();
            // Both dependencies are required because every raised event converts its item with
            // them.
            this.serverManager = manager
                ?? throw new ArgumentNullException (nameof(manager));
            this.kxrResourceManager = resourceManager
                ?? throw new ArgumentNullException (nameof (resourceManager));
        }


        // # Eigenschaften und Events -------------------------------------------------------------

        internal event EventHandler<MessageEventArgs> AddDialog;
        internal event EventHandler<MessageEventArgs> AddEventMsg;
        internal event EventHandler<MessageEventArgs> AddInfoMsg;
        internal event EventHandler<MessageEventArgs> AddQuittMsg;
        internal event EventHandler<MessageEventArgs> AddStateMsg;
        /// <summary>
        /// Raised when the service removes an item that MessageTable holds.
        /// </summary>
        internal event EventHandler<MessageEventArgs> SubMessage;

        void ICKConsumeMessage.OnAddDialog (ref TKDialog dialog)
        {
            try
            {
                Data (string.Format ("ICKConsumeMessage.OnAddDialog! {0}-{1}",
                    dialog.bstrCause, dialog.nMessage));
                // IsConsumerProxy marks the item as built from a notification rather than created
                // for sending.
                this.OnAddMessageIntern (
                    new DialogDataImpl (dialog) { IsConsumerProxy = true });
            }
            catch (Exception ex)
            {
                Error (ex, string.Format (
                    "KRCMessageConsumer OnAddDialog: {0}", ex));
            }
        }

        void ICKConsumeMessage.OnAddMessage (ref TKMessage message)
        {
            try
            {
                Data (string.Format ("KRCMessageConsumer OnAddMessage: {0}-{1}-{2}",
                    message.nMessageHandle, message.nMessage, message.bstrDBMessage));
                this.OnAddMessageIntern (
                    new MessageDataImpl (message) { IsConsumerProxy = true});
            }
            catch (Exception ex)
            {
                Error (ex, string.Format (
                    "KRCMessageConsumer OnAddMessage: {0}", ex));
            }
        }

        void ICKConsumeMessage.OnSubMessage (int messageHandle)
        {
            try
            {
                if (this.MessageTable.TryRemove (messageHandle, out var messageData))
                { 
                    // there was no error during add notification
                    if (messageData is MessageDataImpl messageDataImpl)
                        messageDataImpl.SetRemoved ();
                    
                    else if (messageData is DialogDataImpl dialogdataImpl)
                        dialogdataImpl.SetRemoved();

                    Data(string.Format("KRCMessageConsumer OnSubMessage: {0}-{1}-{2}",
                        messageData.Handle, messageData.MessageNo, messageData.DBMessage));
                    // Handlers run on a thread-pool task, so the COM callback returns without
                    // waiting for them; events from separate tasks may reach subscribers in any
                    // order.
                    Task.Run(() => this.SubMessage?.Invoke (this,
                        new MessageEventArgs (CrossMessagesSource.ConvertToKrcEventData (
                            messageData, MessageEventTypes.Removed,
                            this.kxrResourceManager, this.serverManager))));                        
                }
                else
                {
                    // the message may not be in the table if the sub notification is faster
                    // then the add notification
                    pendingSubTable [messageHandle] = messageHandle;
                }            
            }
            catch (Exception ex)
            {
                Error (ex, string.Format (
                    "KRCMessageConsumer ICKConsumeMessage.OnSubMessage: {0}", ex));
            }
        }


        // # Methoden -----------------------------------------------------------------------------

        public void Dispose()
        {
            // Skips the work when the service was never created or when Dispose already ran.
            if (this.adviseMessage == null || this.disposed) 
                return;

            ProgramFlow (string.Format ("KRCMessageConsumer Dispose! Filter: {0}",
                this.currentAdviseFilter));
            // The flag is set first so the AdviseMessage property cannot recreate the service
            // during teardown.
            this.disposed = true;
            if (this.currentAdviseFilter != 0)
            {
                try
                {
                    // An Unadvise failure is logged and the COM object is still released.
                    this.adviseMessage.Unadvise();
                }
                catch (Exception ex)
                {
                    Error (ex, string.Format (
                        "KRCMessageConsumer Unadvised: {0}", ex));
                }
                this.currentAdviseFilter = 0;
            }

            if (Marshal.IsComObject(this.adviseMessage)) Marshal.ReleaseComObject(this.adviseMessage);
            this.adviseMessage = null;
        }

        void IKCallbackError.OnDialog (int nId,
            [MarshalAs (UnmanagedType.Struct), In, Out] ref TKDialog pDialogData)
        {
         // do nothing
        }

        void IKCallbackError.OnError (int nId,
            [MarshalAs (UnmanagedType.Struct), In, Out] ref TKMessage pErrorData)
        {
            try
            {
                // An error callback is treated as one more added message and takes the same path
                // as OnAddMessage.
                var message = new MessageDataImpl (pErrorData) { IsConsumerProxy = true };
                Warning(
                    string.Format ("KRCMessageConsumer OnError: {0} {1}",
                        message.MessageNo, message.DBMessage));
                OnAddMessageIntern (message);
            }
            catch (Exception ex)
            {
                Error (ex, string.Format (
                    "KRCMessageConsumer IKCallbackError.OnError: {0}", ex));
            }
        }

        // # Hilfsmittel --------------------------------------------------------------------------
       
        internal ConcurrentDictionary<int, MessageData> MessageTable { get; }

        private ICKAdviseMessage AdviseMessage
        {
            get
            {
                try
                {
                    // The service is created once on demand and not after Dispose.
                    if ((this.adviseMessage == null) && (!this.disposed))
                    {
                        ProgramFlow ("KRCMessageConsumer AdviseMessage Create Enter");

                        KrcServiceFactory serviceFactory 
                            = new KrcServiceFactoryClass();
                        ProgramFlow ("KRCMessageConsumer Cross Advise.");
                        this.adviseMessage = (ICKAdviseMessage) serviceFactory
                            .GetService( "WBC_KrcLib.AdviseMessage",
                                "OpcUaService");
                        if (Marshal.IsComObject(serviceFactory)) Marshal.ReleaseComObject(serviceFactory);

                        Debug("KRCMessageConsumer AdviseMessage Create Leave");
                    }
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and null is returned.
                    Error (ex, string.Format (
                        "KRCMessageConsumer AdviseMessage {0}", ex));
                }

                return this.adviseMessage;
            }
        }

        internal void AnswerDialog (DialogDataImpl dialog, int answer)
        {
            // A reply is sent only for a dialog still in the table; the advise object must also
            // implement IKAsyncError, or the cast throws.
            if (this.MessageTable.ContainsKey (dialog.Handle))
            {
                ((IKAsyncError) this.AdviseMessage).Answer (
                    this, dialog.GetHashCode (), dialog.Handle, (short) answer);
            }
            else
            {
                Error ("AnswerDialog: Dialog handle={0} is not in the table!",
                    dialog.Handle);
            }
        }

        internal void Confirm (MessageData message)
        {
            if (this.MessageTable.ContainsKey (message.Handle))
            {
                try
                {
                    ((IKAsyncError) this.AdviseMessage).Confirm (
                        this, message.GetHashCode(), message.Handle);
                }
                catch (COMException ex)
                {
                    // Unlike the sender, which logs COM errors, this method converts them through
                    // ComError.Handling and throws them to the caller.
                    throw ComError.Handling ((IKSyncError) this.AdviseMessage,
                        ex);
                }
            }
            else
            {
                Error ("Confirm: Message handle={0} is not in the table!",
                    message.Handle);
            }
        }

        internal void ConfirmAll()
        {
            // Passes 0 as both id and handle and does no table check.
            try
            {
                ((IKAsyncError)this.AdviseMessage).Confirm (this, 0, 0);
            }
            catch (COMException ex)
            {
                throw ComError.Handling ((IKSyncError)this.AdviseMessage, ex);
            }
        }

        internal void InitMessagesAdvise()
        {
            this.InitMessagesAdvise (true);
        }

        /// <summary>
        /// Does nothing after Dispose or when the filter is unchanged. For example, a second call
        /// with getBuffer true returns early, while a later call with false unadvises and advises
        /// again with the other filter.
        /// </summary>
        internal void InitMessagesAdvise (bool getBuffer)
        {
            if (this.disposed) return;

            var filter = this.CreateMsgFilter (getBuffer);
            if (this.currentAdviseFilter == filter) return;

            if (this.currentAdviseFilter != 0)
                this.adviseMessage?.Unadvise();

            this.currentAdviseFilter = filter;
            if (this.currentAdviseFilter != 0)
                this.AdviseMessage?.Advise (this, this.currentAdviseFilter);
        }

        private int CreateMsgFilter (bool getBuffer)
        {
            // The base mask is 311; with getBuffer the extra bit makes it 311 | 4096 = 4407.
            var crossFilter = 311;
            if (getBuffer) crossFilter |= 4096;
            return crossFilter;
        }

        private void OnAddMessageIntern (MessageData messageData)
        {
            // A parked removal consumes this add, so the item is neither stored nor reported.
            if (this.pendingSubTable.TryRemove (messageData.Handle, out _))
            {
                // this is the case when sub notification is faster then and notification
                // and no entry to this has been made in this.MessagesTable
                return;
            }

            switch (messageData.Type)
            {
                // Event and Info items are not stored, so Confirm, AnswerDialog and OnSubMessage
                // cannot find their handles.
                case MessageData.MessageTypes.Event:
                    Task.Run(() => this.AddEventMsg?.Invoke (this,
                        new MessageEventArgs (CrossMessagesSource.ConvertToKrcEventData (
                            messageData, MessageEventTypes.Add,
                            this.kxrResourceManager, this.serverManager))));

                    break;

                case MessageData.MessageTypes.Info:
                    Task.Run(() => this.AddInfoMsg?.Invoke(this,
                        new MessageEventArgs(
                            CrossMessagesSource.ConvertToKrcEventData(
                            messageData, MessageEventTypes.Add, this.kxrResourceManager, this.serverManager))));
                    
                    break;

                case MessageData.MessageTypes.State:
                    // The item is stored before its task starts, so a handler that calls Confirm
                    // finds the handle in the table.
                    this.MessageTable [messageData.Handle] = messageData;
                    Task.Run(() => this.AddStateMsg?.Invoke (this,
                        new MessageEventArgs (CrossMessagesSource.ConvertToKrcEventData (
                            messageData, MessageEventTypes.Add,
                            this.kxrResourceManager, this.serverManager))));
                    
                    break;

                case MessageData.MessageTypes.Quitt:
                    this.MessageTable [messageData.Handle] = messageData;
                    Task.Run(() => this.AddQuittMsg?.Invoke (this,
                        new MessageEventArgs (CrossMessagesSource.ConvertToKrcEventData (
                            messageData, MessageEventTypes.Add,
                            this.kxrResourceManager, this.serverManager))));
                    
                    break;

                // Wait items take the dialog path and raise AddDialog.
                case MessageData.MessageTypes.Wait:
                case MessageData.MessageTypes.Dialog:
                    this.MessageTable [messageData.Handle] = messageData;
                    Task.Run(() => this.AddDialog?.Invoke (this,
                        new MessageEventArgs (CrossMessagesSource.ConvertToKrcEventData(
                            messageData, MessageEventTypes.Add,
                            this.kxrResourceManager, this.serverManager))));

                    break;
                // Because MessageTypes is a flags enum, a combined value such as AllVisible lands
                // here.
                default:
                    Error("KRCMessageConsumer OnAddMessageIntern: Unknown Message Type");
                    break;

            }


        }

    }
}
