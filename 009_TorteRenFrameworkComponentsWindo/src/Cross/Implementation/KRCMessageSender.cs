/*
 * Sends messages and dialogs to the controller through a COM asynchronous message service that is
 * created on first use. It tracks the items that await a reply in a table keyed by the handle the
 * service returns. Add sends an item, writes that handle into the item's native struct, and stores
 * the item unless it is an Event or Info message. The OnAnswer and OnConfirm callbacks later take
 * the item out of the table and mark it answered or confirmed. Remove drops a tracked item and
 * withdraws it from the service. After Dispose releases the COM object, Add, Remove and both
 * callbacks return without doing anything.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

using TorteRen.Core;
using TorteRen.Framework.Components.KSS;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

using PrimaryInterOp.Cross3Krc;

using DialogDataImpl = TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc.DialogDataImpl;
using MessageDataImpl = TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc.MessageDataImpl;


namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    /// <summary>
    /// Implements the callback interfaces because this instance passes itself as the callback to
    /// AddMessage, AddDialog and SubMessage.
    /// </summary>
    public sealed class KRCMessageSender : ICKCallbackMessage, IKCallbackError,
        IDisposable
    {
        /// <summary>
        /// Null until the AsyncMessage property first creates it, and null again after Dispose.
        /// </summary>
        private ICKAsyncMessage asyncMessage;
        private bool disposed;

        /// <summary>
        /// Maps the handle the service returned to the item that was sent, so a later callback that
        /// carries only the handle can find the item; entries leave through the callbacks or
        /// through Remove.
        /// </summary>
        private readonly
            ConcurrentDictionary<int, MessageData> sendMessageTable =
                new ConcurrentDictionary<int, MessageData> ();

        // # Konstruktion ------------------------------------------------------
        public KRCMessageSender()
        {
            Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("KRCMessageSender()");
        }


        // # Eigenschaften und Ereignisse ---------------------------------------
        void ICKCallbackMessage.OnAnswer (int nID, int nMessageHandle,
            short nAnswer)
        {
            if (this.disposed)
                return;

            try
            {
                // TryRemove consumes the entry, so a repeated or unknown handle finds nothing and
                // is ignored.
                if (this.sendMessageTable.TryRemove (nMessageHandle,
                    out MessageData message))
                {
                    // Only a dialog records an answer; any other item taken out here is dropped
                    // without a state change.
                    if (message is DialogDataImpl dialog)
                        dialog.SetAnswered (nAnswer);
                }
            }
            catch (Exception ex)
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("KRCMessageSender ICKCallbackMessage.OnAnswer: {0}", ex);
            }
        }

        void ICKCallbackMessage.OnConfirm (int nID, int nMessageHandle)
        {
            if (this.disposed)
                return;

            try
            {
                if (this.sendMessageTable.TryRemove(nMessageHandle, out MessageData message))
                {
                    // Only a MessageDataImpl is marked confirmed; other entry types are just
                    // removed from the table.
                    if (message is MessageDataImpl messageData)
                        messageData.SetConfirmed ();
                }
            }
            catch (Exception ex)
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "KRCMessageSender ICKCallbackMessage.OnConfirm: {0}");
            }
        }


        // # Methoden -----------------------------------------------------------------------------
        public void Dispose()
        {
            // The object is released only if it is a runtime-callable wrapper; a managed
            // implementation is simply dropped.
            if (this.asyncMessage != null)
            {
                if (Marshal.IsComObject(this.asyncMessage)) Marshal.ReleaseComObject(this.asyncMessage);
                this.asyncMessage = null;
            }

            // Once this is set, the AsyncMessage property no longer recreates the service.
            disposed = true;
        }

        /// <summary>
        /// Called by KRC if a dialog error occurs. Derived from the
        /// IKCallbackError interface. Not used here.
        /// </summary>
        void IKCallbackError.OnDialog (int nID,
            [MarshalAs (UnmanagedType.Struct), In, Out] ref TKDialog pDialogData)
        {
         // do nothing
        }

        void IKCallbackError.OnError (int nID,
            [MarshalAs (UnmanagedType.Struct), In, Out] ref TKMessage pErrorData)
        {
         // do nothing
        }

        // ## Hilfsmittel ---------------------------------------------------------------------
        private ICKAsyncMessage AsyncMessage 
        {
            get
            {
                try
                {
                    // The service is created on first access; after Dispose the property returns
                    // null instead.
                    if ((this.asyncMessage == null) && (!this.disposed))
                    {
                        KrcServiceFactory serviceFactory
                            = new KrcServiceFactoryClass();
                        this.asyncMessage = ( ICKAsyncMessage ) serviceFactory
                            .GetService("WBC_KrcLib.AsyncMessage", "OpcUaService");
                        // The factory is needed only to obtain the service, so its COM reference
                        // is released at once.
                        if (Marshal.IsComObject(serviceFactory)) Marshal.ReleaseComObject(serviceFactory);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and the property returns null, so callers
                    // that use ?. skip their COM call.
                    System.Diagnostics.Trace.TraceError(
                        "KRCMessageSender AsyncMessage: {0}", ex);
                }

                return this.asyncMessage;
            }
        }

        internal MessageData Add (MessageDataImpl message)
        {
            if (this.disposed)
                return null;

            try
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug (string.Format("Add Message! {0}-{1}", message.Source, message.MessageNo));

                // The item's hash code is passed as its id; if the service is unavailable, the
                // null-conditional chain stores 0 as the handle.
                message.TkMsg.nMessageHandle = this.AsyncMessage
                    ?.AddMessage (this, message.GetHashCode(),
                        ref message.TkMsg) ?? 0;
            }
            catch (COMException ex)
            {
                // If the call throws, the assignment is skipped, so the handle keeps the value it
                // had before.
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ComError.Handling((IKSyncError) this.AsyncMessage, ex), "KRCMessageSender Add: {0}");
            }
            catch (Exception ex)
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, string.Format("KRCMessageSender Add: {0}-{1}", message.Source, message.MessageNo));
            }

            // Only items with a nonzero handle that are neither Event nor Info are tracked. For
            // example, a State message with handle 17 is stored under 17, while an Info message is
            // sent but never stored. A duplicate handle leaves the existing entry in place and
            // logs a warning.
            if (message.TkMsg.nMessageHandle != 0)
                if (message.Type != MessageData.MessageTypes.Event
                    && message.Type != MessageData.MessageTypes.Info)
                    if (this.sendMessageTable.TryAdd(message.TkMsg.nMessageHandle, message) == false)
                        Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("Cannot add Message! {0}-{1}", message.Source, message.MessageNo));

            // The message is returned even when sending failed; its handle is then 0 or unchanged.
            return message;
        }

        internal DialogData Add (DialogDataImpl dialog)
        {
            if (this.disposed)
                return null;

            try
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug(string.Format("Add Dialog! {0}-{1}", dialog.Source, dialog.MessageNo));
                // Every dialog that gets a handle back is tracked, so OnAnswer can find it; an
                // exception here skips the TryAdd.
                dialog.tkDialog.nMessageHandle = this.AsyncMessage.AddDialog(this, dialog.GetHashCode(), ref dialog.tkDialog);
                if (!this.sendMessageTable.TryAdd(dialog.tkDialog.nMessageHandle, dialog))
                    Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("Cannot add Dialog! {0}-{1}", dialog.Source, dialog.MessageNo));
            }
            catch (COMException ex)
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ComError.Handling((IKSyncError)this.AsyncMessage, ex), string.Format("KRCMessageSender Add: {0}-{1}", dialog.Source, dialog.MessageNo));
            }
            catch (Exception ex)
            {
                Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, string.Format("KRCMessageSender Add: {0}-{1}", dialog.Source, dialog.MessageNo));
            }

            return dialog;
        }

        internal void Remove (MessageData message)
        {
            RemoveIntern (message);
        }

       

        /// <summary>
        /// Only items still in the table are withdrawn from the service. Items already answered or
        /// confirmed, and Event or Info items that were never stored, are skipped. The call passes
        /// the stored entry's hash code, the same id given at Add.
        /// </summary>
        private void RemoveIntern(MessageData message)
        {
            if (this.disposed) 
                return;

            
            if (this.sendMessageTable.TryRemove(message.Handle, out MessageData entry))
            {
                try
                {
                    this.AsyncMessage?.SubMessage(
                        this, entry.GetHashCode(), entry.Handle);
                }
                catch (COMException ex)
                {
                    Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ComError.Handling((IKSyncError)this.AsyncMessage, ex), string.Format("KRCMessageSender Remove: {0}-{1}", message.Source, message.MessageNo));
                }
                catch (Exception ex)
                {
                    Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, string.Format("KRCMessageSender Remove: {0}-{1}", message.Source, message.MessageNo));
                }
            }
        }
    }
}
