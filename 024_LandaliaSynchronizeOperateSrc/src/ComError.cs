using System;
using System.Runtime.InteropServices;
using PrimaryInterOp.Cross3Krc;

// ReSharper disable once CheckNamespace
namespace Landalia.SynchronizeOperateSrc
{
    /// <summary>
    ///     Utilities for handling HResult
    /// </summary>
    internal static class ComError
    {
        /// <summary>
        /// Generic failure HRESULT; the controller reports its own errors through it, with details
        /// kept separately.
        /// </summary>
        private const uint E_FAIL = 0x80004005;

        /// <summary>
        ///     Handling the <see cref="COMException" /> by it's error code.
        /// </summary>
        /// <param name="err">The error.</param>
        /// <param name="ex">The ex.</param>
        /// <returns></returns>
        /// <exception cref="Exception">
        ///     If the error is not <see cref="E_FAIL" />, then ex is thrown.
        ///     Otherwise the <see cref="IKSyncError.GetLastError" /> is called and a <see cref="KrcException" />
        ///     with detailed information is thrown.
        /// </exception>
        public static Exception Handling(IKSyncError err, COMException ex)
        {
            // The unchecked cast lets the signed ErrorCode be compared with the unsigned constant;
            // other HRESULTs carry no controller message and are passed back unchanged.
            if (unchecked((uint)ex.ErrorCode) != E_FAIL)
            {
                return ex;
            }
            // Only the generic E_FAIL is resolved through GetLastError, giving the module, number
            // and text of the controller message.
            MessageData data = new MessageDataImpl(err.GetLastError());
            return new KrcException(data, $"{data.DBModuleName}#{data.MessageNo}: {data.DBMessage}", ex);
        }
    }
}
