using System;
using System.Threading;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    /// <summary>
    /// helper class for async calls
    /// </summary>
    internal abstract class KrcAsyncResultBase : IAsyncResult, IDisposable
    {
        private static readonly object CounterLock = new object();
        private static int nextJobId = 1;
        protected readonly object AsyncState;
        protected readonly AsyncCallback UserCallback;
        protected bool EndXxxCalled;
        protected KrcException Exception;
        protected bool IsCompleted;
        protected readonly ManualResetEvent WaitHandle = new ManualResetEvent(false);

        protected KrcAsyncResultBase(AsyncCallback userCallback, object asyncState)
        {
            UserCallback = userCallback;
            AsyncState = asyncState;
            // The lock keeps job numbers unique across threads, starting at 1.
            lock (CounterLock)
            {
                JobId = nextJobId++;
            }
        }

        ~KrcAsyncResultBase()
        {
            // Passing false leaves the wait handle alone during finalization.
            Dispose(false);
        }

        object IAsyncResult.AsyncState
        {
            get { return AsyncState; }
        }

        WaitHandle IAsyncResult.AsyncWaitHandle
        {
            get { return WaitHandle; }
        }

        bool IAsyncResult.CompletedSynchronously
        {
            // Always false, since completion is only reported through SetCompleted.
            get { return false; }
        }

        bool IAsyncResult.IsCompleted
        {
            get { return IsCompleted; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public int JobId { get; }

        public object[] Results { get; private set; }

        /// <summary>
        /// throws a KrcException if an error had occurred during the async call
        /// </summary>
        /// <exception cref="KrcException"></exception>
        public void ThrowOnError()
        {
            if (Exception != null)
            {
                throw Exception;
            }
        }
        /// <summary>
        /// calls the by the user defined callback 
        /// </summary>
        protected void CallUserCallback()
        {
            UserCallback?.Invoke(this);
        }
        /// <summary>
        /// disposes all used resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) WaitHandle?.Dispose();
        }
        /// <summary>
        /// execute actions when async call is completed
        /// </summary>
        /// <param name="resultsParameter"></param>
        protected void SetCompleted(params object[] resultsParameter)
        {
            // Results must be stored before signalling so waiters see them; they stay null if only
            // the parameterless overload is used.
            Results = resultsParameter;
            SetCompleted();
        }
        /// <summary>
        /// execute actions when async call is completed
        /// </summary>
        protected void SetCompleted()
        {
            // The flag is set before the handle is signalled so a waiter woken by the handle
            // already sees the call as completed; the callback runs last so it can wait or read
            // results without blocking.
            IsCompleted = true;
            WaitHandle.Set();
            CallUserCallback();
        }
    }
}
