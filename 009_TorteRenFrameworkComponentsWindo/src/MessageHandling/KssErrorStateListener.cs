using System;
using System.Collections.Generic;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components.Windows.KSS.MessageHandling
{
    /// <summary>
    /// Represents the interface used by error state handling to manage errors for KSS.
    /// </summary>
    public class KssErrorStateListener : IErrorStateListener
    {

        /// <summary>
        /// Returns null when the message cannot be created or added, so callers must check before
        /// releasing the handle.
        /// </summary>
        public ILandaliaMessageHandle AddErrorState(string key, int num, params string[] args) => AddMessage(key, num, args);

        /// <summary>
        /// Clears an error.
        /// </summary>
        /// <param name="msgData">The error to be cleared.</param>
        public void ReleaseState(ILandaliaMessageHandle msgData)
        {
            // Handles from other listeners are ignored, because only a KssHandle carries the
            // message that is stored in this listener's list.
            if (!(msgData is KssHandle kssHandle)) return;

            lock (lockObject)
            {
                // Release runs only when the handle was still in the open list, so releasing it
                // twice, or after CleanupAllErrors, does nothing more.
                if (allKssErrorHandles.Remove(kssHandle.MsgdHandle))
                {
                    msgData.Release();
                }
            }
        }
        /// <summary>
        /// Adds an information message with the given key and arguments to the message handling
        /// system
        /// </summary>
        /// <param name="key">The key to be used for this message.</param>
        /// <param name="num">Is a the number of the message from messages.txt</param>
        /// <param name="args">An array of placeholder replacements used in the message</param>
        public void AddInfoMsg(string key, int num, string[] args)
        {
            try
            {
                // Info messages are never stored in the open error list, so ReleaseState and
                // CleanupAllErrors do not affect them.
                MessageData message = MessageImpl.Instance.CreateMessage(MessageData.MessageTypes.Info, "DeviceConnector", num, "DeviceConnector", key, System.DateTime.Now, args);

                if (message == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("failed to create message (==null)");
                    return;
                }

                // Add may hand back a different instance than the one created, so the returned
                // value replaces the local one.
                message = MessageImpl.Instance.Add(message);
                if (message == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("failed to add message (==null)");
                    return;
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"add hmi meld {key} ok");
            }
            catch (Exception e)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("add hmi meld exception:" + e);
            }
        }

        public void CleanupAllErrors()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Cleanup all errors");
            lock (lockObject)
            {
                // Removing from the display must happen before the list is cleared, or the open
                // messages would stay shown with nothing left to track them.
                foreach (MessageData message in allKssErrorHandles)
                {
                    message.Remove();
                }
                allKssErrorHandles.Clear();
            }
        }

        /// <summary>
        /// Handles the case that DeviceConnector (=us) just started
        /// </summary>
        public void EnsureCreation()
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("KssHmiMeldStateKss");
        }

        /// <summary>
        /// Removes the given message from the list of error states
        /// </summary>
        public void RemoveErrorFromList(MessageData md)
        {
            lock (lockObject)
            {
                // Does not remove the message from the display; it only stops tracking it, so
                // later release or cleanup will skip it.
                allKssErrorHandles.Remove(md);
            }
        }


        /// <summary>
        /// List of all KSS error that have been sent to the KSS so far and which have not yet been confirmed.
        /// </summary>
        private readonly List<MessageData> allKssErrorHandles = new List<MessageData>();

        /// <summary>
        /// Lock variable for the list of KSS errors.
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// Adds a HMI message to the HMI. The provided arguments are replaced in the message as they are provided in the correct order.
        /// </summary>
        /// <param name="key"> The HMI message key to be used.</param>
        /// <param name="num"> Is a the number of the message from messages.txt </param>
        /// <param name="paras"> An array of placeholder replacements used in the message </param>
        /// <returns> The added message in the KSS or null in case of an error. </returns>
        private MessageData AddHmiMessage(string key, int num, params string[] paras)
        {
            try
            {
                // Errors are raised as State messages, unlike the Info type used for information
                // messages, so they stay open until removed.
                MessageData message = MessageImpl.Instance.CreateMessage(MessageData.MessageTypes.State, "DeviceConnector", num, "DeviceConnector", key, DateTime.Now, paras);

                if (message == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("failed to create message (==null)");
                    return null;
                }

                message = MessageImpl.Instance.Add(message);
                if (message == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("failed to add message (==null)");
                    return null;
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"add hmi meld {key} ok => handle = {message.Handle}");
                return message;
            }
            catch (Exception e)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("add hmi meld exception:\n" + e);
                return null;
            }
        }

        private ILandaliaMessageHandle AddMessage(string key, int num, string[] args)
        {
            var md = AddHmiMessage(key, num, args);
            if (md == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("failed to add HMI msg for " + key);
                return null;
            }

            // string.Join puts empty text in place of null entries, so a null argument does not
            // stop the message from being tracked.
            string argsLine = string.Join(",", args);

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"key={key}, args=[{argsLine}]");
            lock (lockObject)
            {
                // The message is only tracked after it was added to the display, so the list never
                // holds a message the display did not accept.
                allKssErrorHandles.Add(md);
            }
            // The handle keeps this listener so that releasing it can remove the message from this
            // list.
            return new KssHandle(md, this);
        }
    }
}
