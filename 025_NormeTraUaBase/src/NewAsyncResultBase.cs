using System;
using System.Threading;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Provides lightweight implementation of IAsyncResult.
    /// </summary>
    /// <seealso cref="System.IAsyncResult" />
    /// <seealso cref="System.IDisposable" />
    public class NewAsyncResultBase : IAsyncResult, IDisposable
    {
        private Timer m_timeoutTimer;
        private ManualResetEvent m_waitHandle;
        private AsyncCallback m_callback;
        private Exception m_exception;
        private bool m_disposed;
        private object m_lock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="NewAsyncResultBase"/> class.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <param name="timeout"></param>
        public NewAsyncResultBase(AsyncCallback callback, object state, int timeout = Timeout.Infinite)
        {
            if (timeout != Timeout.Infinite)
            {
                // This is a one-shot timer; if it fires first, the operation completes with a
                // TimeoutException.
                m_timeoutTimer = new Timer(OnTimerExpired, 0, timeout, Timeout.Infinite);
            }

            m_callback = callback;
            AsyncState = state;
        }

        private void OnTimerExpired(Object state)
        {
            try
            {
                Completed(new TimeoutException("Async operation timer expired."));
            }
            catch (Exception e)
            {
                // Exceptions from the completion callback are stored as the result, so a later
                // WaitForCompletion throws them.
                m_exception = e;
            }
        }

        #region IAsyncResult Members

        /// <summary>
        /// Returns a user-defined object that qualifies or contains information about an asynchronous operation.
        /// </summary>
        public object AsyncState { get; private set; }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation completed synchronously.
        /// </summary>
        public bool CompletedSynchronously { get; private set; }

        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_waitHandle != null)
                    {
                        m_waitHandle.Close();
                        m_waitHandle = null;
                    }

                    if (m_timeoutTimer != null)
                    {
                        m_timeoutTimer.Dispose();
                        m_timeoutTimer = null;
                    }
                }

                m_disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation has completed.
        /// </summary>
        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Gets a WaitHandle that is used to wait for an asynchronous operation to complete.
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // The handle is created lazily; if Completed has already run, the new handle
                // starts set.
                lock (m_lock)
                {
                    if (m_waitHandle == null)
                    {
                        m_waitHandle = new ManualResetEvent(IsCompleted);
                    }
                }

                return m_waitHandle;
            }
        }

        /// <summary>
        /// Set the result and fires the callback and signals the wait handle.
        /// </summary>
        public void Completed(Exception fault = null)
        {
            lock (m_lock)
            {
                // Only the first completion counts; later calls, such as a timer firing after
                // normal completion, do nothing.
                if (IsCompleted)
                {
                    return;
                }

                IsCompleted = true;
                m_exception = fault;

                if (m_waitHandle != null)
                {
                    m_waitHandle.Set();
                }
            }

            // The callback runs outside the lock, so it may call back into this object without
            // deadlocking.
            if (m_callback != null)
            {
                m_callback(this);
            }
        }

        /// <summary>
        /// Waits for the operation to complete and propagates any exception.
        /// </summary>
        public void WaitForCompletion(int timeout = Timeout.Infinite)
        {
            WaitHandle waitHandle = null;
            lock (m_lock)
            {
                if (IsCompleted)
                {
                    if (m_exception != null)
                    {
                        throw m_exception;
                    }

                    return;
                }

                waitHandle = AsyncWaitHandle;
            }

            // A timeout here leaves the operation running; only the wait gives up.
            if (!waitHandle.WaitOne(timeout))
            {
                throw new TimeoutException();
            }

            lock (m_lock)
            {
                if (m_exception != null)
                {
                    throw m_exception;
                }
            }
        }
        #endregion
    }
}
