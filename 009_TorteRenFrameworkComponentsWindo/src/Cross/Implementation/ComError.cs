using System;
using System.Runtime.InteropServices;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using PrimaryInterOp.Cross3Krc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    internal static class ComError
    {
        /// <summary>
        /// A COM error that contains no information.
        /// </summary>
        private static readonly uint E_FAIL = 2147500037u;

        /// <summary>
        /// Converts a COM exception into an exception that carries the controller's last error.
        /// </summary>
        /// <param name="err">The source of the controller's last error.</param>
        /// <param name="ex">The COM exception.</param>
        public static Exception Handling(IKSyncError err, COMException ex)
        {
            // Only the generic failure code is replaced; any other COM error is returned unchanged
            // as it carries its own meaning.
            if (ex.ErrorCode != (int)E_FAIL)
            {
                return ex;
            }

            // The controller's last error is read only here, so it must be queried right after the
            // failing call before another call overwrites it.
            MessageData messageData = new MessageDataImpl(err.GetLastError());
            return new KrcException(messageData, $"{messageData.DBModuleName}#{messageData.MessageNo}: {messageData.DBMessage}", ex);
        }
    }
}
