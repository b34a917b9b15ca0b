using System;
using System.Threading;

namespace NormeTra.UaBase
{
    /// <summary>
    /// A base class that implements the IAsyncResult interface.
    /// </summary>
    public class AsyncResultBase : IAsyncResult, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with a callback timeout.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <param name="timeout">The timeout.</param>
        public AsyncResultBase(AsyncCallback callback, object callbackData, int timeout)
        {
            m_callback = callback;
            m_asyncState = callbackData;

            // DateTime.MinValue means there is no deadline. A timeout of zero or less waits
            // indefinitely.
            m_deadline = DateTime.MinValue;

            if (timeout > 0)
            {
                m_deadline = DateTime.UtcNow.AddMilliseconds(timeout);
                m_timeout = timeout;

                if (m_callback != null)
                {
                    // The timer fires once, since its period is Infinite. It is only created when
                    // there is a callback to invoke. Without one, the deadline is enforced only
                    // inside WaitForComplete.
                    m_timer = new Timer(OnTimeout, null, timeout, Timeout.Infinite);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Releases the wait handle allocated for the async operation.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        /// <param name="disposing">If true all managed resources should be released.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The field is cleared before disposing, so later null checks skip the timer.
                Timer timer = m_timer;
                m_timer = null;

                if (timer != null)
                {
                    timer.Dispose();
                }

                if (m_waitHandle != null)
                {
                    // A thread blocked in WaitOne then gets ObjectDisposedException, which
                    // WaitForComplete reports as false.
                    m_waitHandle.Close();
                    m_waitHandle = null;
                }
                
                m_callback = null;
                m_innerResult = null;
                m_asyncState = null;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the object used to synchronize access to the object.
        /// </summary>
        public object Lock { get { return m_lock; } }

        /// <summary>
        /// Gets the callback.
        /// </summary>
        public AsyncCallback Callback { get { return m_callback; } }

        /// <summary>
        /// Gets the inner result.
        /// </summary>
        public IAsyncResult InnerResult { get { return m_innerResult; } set { m_innerResult = value; } }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public StatusCode Error { get { return m_error; } }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        public Exception Exception { get { return m_exception; } }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Waits for complete.
        /// </summary>
        /// <param name="ar">An instance of the IAsyncResult object returned by the call to Begin.</param>
        public static void WaitForComplete(IAsyncResult ar)
        {
            // validate parameters.
            AsyncResultBase result = ar as AsyncResultBase;

            // A null result or any other IAsyncResult type is rejected here.
            if (!(ar is AsyncResultBase))
            {
                throw new ArgumentException("IAsyncResult passed to the call is not the one returned from the Begin method.");
            }

            // waitd for complete.
            if (!result.WaitForComplete())
            {
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// Waits for the operation to complete or until a timeout (if specified) expires.
        /// </summary>
        /// <returns>Returns false if the operation timed out.</returns>
        public bool WaitForComplete()
        {
            WaitHandle waitHandle = null;
            int timeout = -1;

            try
            {
                // check if already completed.
                lock (m_lock)
                {
                    // A faulted operation throws here even if it has already completed.
                    ThrowOnError();

                    if (m_deadline != DateTime.MinValue)
                    {
                        // The deadline is checked before completion, so a completed operation
                        // still returns false once its deadline has passed. For example, 250 ms
                        // remaining makes WaitOne wait 250 ms, while -1 waits forever.
                        timeout = (int)(m_deadline - DateTime.UtcNow).TotalMilliseconds;

                        if (timeout <= 0)
                        {
                            return false;
                        }
                    }

                    if (m_isCompleted)
                    {
                        return true;
                    }

                    // The handle is created under the same lock that OperationCompleted takes
                    // before setting it. A completion therefore either is seen as m_isCompleted
                    // above or signals this handle, and is never missed.
                    if (m_waitHandle == null)
                    {
                        m_waitHandle = new ManualResetEvent(false);
                    }

                    waitHandle = m_waitHandle;
                }

                // wait for completion outside of a lock.
                if (waitHandle != null)
                {
                    try
                    {
                        if (!waitHandle.WaitOne(timeout))
                        {
                            return false;
                        }
                        else
                        {
                            lock (m_lock)
                            {
                                // Faults set m_error before completing, so the error is checked
                                // again after the signal.
                                ThrowOnError();
                            }
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        // do nothing - did not have the lock at the time to dispose of the wait handle.
                        return false;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including throws, so the timer and the handle returned by
                // AsyncWaitHandle are released once any wait returns.
                lock (m_lock)
                {
                    if (m_timer != null)
                    {
                        try
                        {
                            m_timer.Dispose();
                            m_timer = null;
                        }
                        catch (Exception)
                        {
                            // not required to do anything after this call.
                            // ignores exception.
                        }
                    }

                    if (m_waitHandle != null)
                    {
                        m_waitHandle.Dispose();
                        m_waitHandle = null;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Throws an exception if the operation faulted.
        /// </summary>
        private void ThrowOnError()
        {
            // BadTimeout maps to TimeoutException. A stored exception is wrapped with the status
            // code bits, and any other bad code becomes a StatusException.
            if (m_error != StatusCodes.Good)
            {
                if (m_error == StatusCodes.BadTimeout)
                {
                    throw new TimeoutException();
                }

                if (m_exception != null)
                {
                    throw new StatusException(m_exception, m_error.CodeBits);
                }

                throw new StatusException(m_error);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Signals the event that marks the operation as complete and invokes the callback.
        /// </summary>
        public void OperationCompleted()
        {
            lock (m_lock)
            {
                // Only the first completion counts. For example, if the timeout fires first, a
                // later completion neither signals again nor invokes the callback a second time.
                if (m_isCompleted)
                {
                    return;
                }

                m_isCompleted = true;

                if (m_timer != null)
                {
                    // Disposing the timer here stops OnTimeout from firing after a normal
                    // completion.
                    m_timer.Dispose();
                    m_timer = null;
                }

                if (m_waitHandle != null)
                {
                    try
                    {
                        m_waitHandle.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                        // do nothing - must have called dispose.
                    }
                }
            }

            // invoke the callback.
            if (m_callback != null)
            {
                // The callback is called outside the lock, so a blocking callback does not hold
                // m_lock for other threads.
                m_callback(this);
            }
        }

        /// <summary>
        /// Completes the async operation with an error.
        /// </summary>
        public void Fault(StatusCode statusCode)
        {
            m_error = statusCode;
            m_exception = null;
            OperationCompleted();
        }

        /// <summary>
        /// Completes the async operation with an error.
        /// </summary>
        public void Fault(Exception e)
        {
            m_error = StatusCodes.BadUnexpectedError;
            m_exception = e;
            OperationCompleted();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Called when the timeout expires.
        /// </summary>
        private void OnTimeout(object state)
        {
            try
            {
                // The error is set before completing, so waiters woken by the signal see
                // BadTimeout and throw TimeoutException.
                m_error = StatusCodes.BadTimeout;
                m_exception = null;

                OperationCompleted();

                lock (m_lock)
                {
                    if (m_timer != null)
                    {
                        m_timer.Dispose();
                        m_timer = null;
                    }
                }
            }
            catch (Exception e)
            {
                // This runs on a timer thread, where an unhandled exception would end the process.
                // Errors from the callback are logged here instead.
                TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error handling timeout for AsyncResult operation.");
            }
        }
        #endregion

        #region IAsyncResult Members
        /// <summary>
        /// Gets an object that was passed used to initialize the async operation.
        /// </summary>
        public object AsyncState
        {
            get { return m_asyncState; }
            set { m_asyncState = value; }
        }

        /// <summary>
        /// Gets a WaitHandle instance that is used to wait for the asynchronous operation to complete.
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                lock (m_lock)
                {
                    if (m_waitHandle == null)
                    {
                        // The handle is created lazily and shared with WaitForComplete, which
                        // disposes it when its wait ends.
                        m_waitHandle = new ManualResetEvent(m_isCompleted);
                    }

                    return m_waitHandle;
                }
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the completed synchronously.
        /// </summary>
        public bool CompletedSynchronously
        {
            // Always false. Completion is only ever signalled through OperationCompleted.
            get { return false; }
        }

        /// <summary>
        /// Gets a value that indicates whether the inner result is completed.
        /// </summary>
        public bool IsCompleted
        {
            get { return m_isCompleted; }
        }
        #endregion

        #region Private Fields
        private AsyncCallback m_callback;
        private object m_asyncState;
        private object m_lock = new object();
        private ManualResetEvent m_waitHandle;
        private bool m_isCompleted;
        private IAsyncResult m_innerResult;
        private DateTime m_deadline;
        private int m_timeout;
        private Timer m_timer;
        private StatusCode m_error;
        private Exception m_exception;
        #endregion
    }
}
